/*
 * Splits one group's movements into normal and promo sales and returns, then nets each returns
 * list against its sales list. fnHesapla must run before the Netije lists are read, because they
 * are null until then. It writes the netted quantity into sluj_raporActualMiktar, so the caller's
 * movement objects change; _HakikiSatis_Jemlenen_TekMust_TekUrun later sums those values.
 */
using Is3.Islemler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Is3.EkObjeler
{
    public class _SatisIadeFarki
    {
        public Anahtar GrupAnahtari { get; private set; }
        List<vwHarytHereketi> lst_Satislar_Normal, lst_Satislar_Promo, lst_Iadeler_Normal, lst_Iadeler_Promo;
        public _SatisIadeFarki(List<vwHarytHereketi> hereketler)
        {
            lst_Iadeler_Normal = new List<vwHarytHereketi>();
            lst_Iadeler_Promo = new List<vwHarytHereketi>();
            lst_Satislar_Normal = new List<vwHarytHereketi>();
            lst_Satislar_Promo = new List<vwHarytHereketi>();
            if (hereketler.isVarElemanBunda())
            {
                hereketler
                    .ForEach(tekHereket =>
                    {
                        Ekle_Hareket(tekHereket);
                    });
            }
        }

        /// <summary>
        /// GrupAnahtari is assigned after the list constructor has run; that constructor, when used
        /// on its own, leaves it null.
        /// </summary>
        public _SatisIadeFarki(string urunId, string hesapId, string mustId, List<vwHarytHereketi> lstHereketler)
            : this(lstHereketler)
        {
            //* anahtarı düzelt:
            GrupAnahtari = new Anahtar(urunId, hesapId, mustId);
        }

        public _SatisIadeFarki(Anahtar _grupAnahtari, List<vwHarytHereketi> lstHereketler)
            : this(lstHereketler)
        {
            //* anahtarı düzelt:
            GrupAnahtari = _grupAnahtari;
        }

        /// <summary>
        /// A movement counts as a return only when FaturaTipi equals the string value of
        /// GIREN_IADEEDILEN. Every other type goes to the sales lists, and IsPromo splits both
        /// kinds.
        /// </summary>
        void Ekle_Hareket(vwHarytHereketi bunu)
        {
            var Liste = lst_Satislar_Normal;
            if (bunu.FaturaTipi == YrdStrFormat.Degeri(Tipler.enFatTipi.GIREN_IADEEDILEN))
            {
                Liste = lst_Iadeler_Normal;
                if (bunu.IsPromo) Liste = lst_Iadeler_Promo;
            }
            else if (bunu.IsPromo)
            {
                Liste = lst_Satislar_Promo;
            }
            Liste.Add(bunu);
        }
        public List<vwHarytHereketi> Netije_Satys_Tapawudy { get; private set; }
        public List<vwHarytHereketi> Netije_Promo_Tapawudy { get; private set; }

        public void fnHesapla()
        {
            Netije_Satys_Tapawudy = _verFarklari(lst_Satislar_Normal, lst_Iadeler_Normal);
            Netije_Promo_Tapawudy = _verFarklari(lst_Satislar_Promo, lst_Iadeler_Promo);

        }
        /// <summary>
        /// Takes the larger side's movements in list order until the net quantity is covered,
        /// trimming the last one taken. Example: sales 4, 3, 5 against returns totalling 6 leave 6.
        /// The first movement gets 4 (2 still needed), the second gets 3 − 1 = 2, and the loop
        /// stops, leaving the 5 untouched. When returns exceed sales, the chosen return quantities
        /// are negated. Equal totals give an empty list.
        /// </summary>
        static List<vwHarytHereketi> _verFarklari(List<vwHarytHereketi> satis, List<vwHarytHereketi> iade)
        {
            List<vwHarytHereketi> Netije = new List<vwHarytHereketi>();
            decimal jemSatis = satis.Sum(bir => bir.esasOlcu_SayisiToplam);
            decimal jemIade = iade.Sum(bir => bir.esasOlcu_SayisiToplam);
            decimal KalanSayisi = jemSatis - jemIade;
            if (KalanSayisi == decimal.Zero) return Netije;
            var ListeKalan = satis;
            if (KalanSayisi < decimal.Zero) ListeKalan = iade;
            decimal dinle = Math.Abs(KalanSayisi);

            foreach (vwHarytHereketi tekHereket in ListeKalan)
            {
                Netije.Add(tekHereket);
                tekHereket.sluj_raporActualMiktar = tekHereket.esasOlcu_SayisiToplam;
                dinle = dinle - tekHereket.esasOlcu_SayisiToplam;
                if (dinle < 0) tekHereket.sluj_raporActualMiktar += dinle;
                if (dinle <= 0) break;
            }
            if (KalanSayisi < decimal.Zero) Netije.ForEach(bir => bir.sluj_raporActualMiktar *= -1);

            return Netije;
        }

        public class Anahtar
        {
            public Anahtar(string urunId, string hesapId, string mustId)
            {
                Id_Urun = urunId;
                Id_Must = mustId;
                Id_Hesap = hesapId;
            }

            public string Id_Urun { get; private set; }

            public string Id_Must { get; private set; }

            public string Id_Hesap { get; private set; }
        }
    }
}
