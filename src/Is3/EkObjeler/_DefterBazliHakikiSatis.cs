/*
 * Totals sales quantities and amounts per product. fnHesapla sums invoice lines by product in the
 * base measure and converts amounts by an exchange rate. _HakikiSatis_TekUrun files each movement
 * of one product into an account → customer tree, where the CouchNoId key at each level collects
 * the movements of every account or customer. Each customer leaf lazily sums its movements into a
 * _HakikiSatis_Jemlenen_TekMust_TekUrun, which reads sluj_raporActualMiktar, so it depends on that
 * value being set beforehand, as _SatisIadeFarki.fnHesapla does.
 */
using Is3.Islemler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;

namespace Is3.EkObjeler
{
    public class _DefterBazliHakikiSatis
    {
        public string hesapId { get; set; }
        public string urunId { get; set; }
        public decimal birimFiyati { get; set; }
        public decimal toplamSayisi { get; set; }
        public decimal toplamTutar { get; set; }
    }

    public class _SayiVeToplamFytUrnFat
    {
        public string IdUrun { get; set; }
        public decimal SayisiEsasOlcde { get; set; }
        public decimal FiyatToplam { get; set; }

        /// <summary>
        /// Creates the shared Bosh instance once, with the no-id product and zero totals; its
        /// properties are settable, so a change made through Bosh is seen by every user of it.
        /// </summary>
        static _SayiVeToplamFytUrnFat()
        {
            Bosh = new _SayiVeToplamFytUrnFat();
        }

        public _SayiVeToplamFytUrnFat()
        {
            IdUrun = OrtElz.CouchNoId;
            SayisiEsasOlcde = decimal.Zero;
            FiyatToplam = decimal.Zero;
        }
        public static _SayiVeToplamFytUrnFat Bosh { get; private set; }

        public static Dictionary<string, _SayiVeToplamFytUrnFat> fnHesapla(IEnumerable<FaturaKalemi> liste, decimal kursWalyuta)
        {
            Dictionary<string, _SayiVeToplamFytUrnFat> dcReturn = new Dictionary<string, _SayiVeToplamFytUrnFat>();
            foreach (FaturaKalemi birKalem in liste)
            {
                string _idUrun = birKalem.Id_Urun;
                if (!dcReturn.ContainsKey(_idUrun)) dcReturn.Add(_idUrun, new _SayiVeToplamFytUrnFat() { IdUrun = _idUrun });
                _SayiVeToplamFytUrnFat _urnFat = dcReturn[_idUrun];
                _urnFat.SayisiEsasOlcde += birKalem.esasOlc_SayisiToplam;
                _urnFat.FiyatToplam += birKalem.esasOlc_SayisiToplam * birKalem.esasOlc_FiyatBiri / kursWalyuta;
            }
            return dcReturn;
        }
    }

    public class _HakikiSatis_TekUrun
    {
        public string IdUrun { get; private set; }
        public Dictionary<string, _00_TekHesap> dicHesapdakiler { get; private set; }

        public _HakikiSatis_TekUrun(string urunId)
        {
            IdUrun = urunId;
            dicHesapdakiler = new Dictionary<string, _00_TekHesap>();
        }

        /// <summary>
        /// Files the movement under its own account and under the CouchNoId all-accounts node, and
        /// each of those nodes files it again by its customer and by CouchNoId. One movement
        /// therefore lands in four leaf lists: its account and customer, its account and all
        /// customers, all accounts and its customer, and all accounts and all customers.
        /// </summary>
        public void fnOlusturBundan(vwHarytHereketi hereket)
        {
            if (dicHesapdakiler == null) dicHesapdakiler = new Dictionary<string, _00_TekHesap>();
            string _hesapId = hereket.hesapId;
            if (!dicHesapdakiler.ContainsKey(_hesapId)) { dicHesapdakiler.Add(_hesapId, new _00_TekHesap(_hesapId)); }
            if (!dicHesapdakiler.ContainsKey(OrtElz.CouchNoId)) { dicHesapdakiler.Add(OrtElz.CouchNoId, new _00_TekHesap(OrtElz.CouchNoId)); }
            dicHesapdakiler[_hesapId].fnOlusturBundan(hereket);
            dicHesapdakiler[OrtElz.CouchNoId].fnOlusturBundan(hereket);
        }

        public class _00_TekHesap
        {
            public string IdHesap { get; private set; }
            public Dictionary<string, _01_TekMust> dicMustdekiler { get; private set; }

            public _00_TekHesap(string hesapId)
            {
                IdHesap = hesapId;
            }

            public void fnOlusturBundan(vwHarytHereketi hereket)
            {
                if (dicMustdekiler == null) dicMustdekiler = new Dictionary<string, _01_TekMust>();
                string _mustId = hereket.MustId;
                if (!dicMustdekiler.ContainsKey(_mustId)) { dicMustdekiler.Add(_mustId, new _01_TekMust(_mustId)); }
                if (!dicMustdekiler.ContainsKey(OrtElz.CouchNoId)) { dicMustdekiler.Add(OrtElz.CouchNoId, new _01_TekMust(OrtElz.CouchNoId)); }
                dicMustdekiler[_mustId].lstAkislarTekHesapTekMustTekUrun.Add(hereket);
                dicMustdekiler[OrtElz.CouchNoId].lstAkislarTekHesapTekMustTekUrun.Add(hereket);
            }
        }

        public class _01_TekMust
        {
            public string IdMust { get; private set; }
            public List<vwHarytHereketi> lstAkislarTekHesapTekMustTekUrun { get; private set; }

            public _01_TekMust(string mustId)
            {
                IdMust = mustId;
                lstAkislarTekHesapTekMustTekUrun = new List<vwHarytHereketi>();
            }

            /// <summary>
            /// Cache for Netije, built on first read from the list as it is at that moment, so
            /// movements added afterwards are not counted.
            /// </summary>
            _HakikiSatis_Jemlenen_TekMust_TekUrun _Netije;

            /// <summary>
            /// hesap ve must bazında ustuneki olcekleri jemliyor
            /// </summary>
            public _HakikiSatis_Jemlenen_TekMust_TekUrun Netije
            {
                get
                {
                    if (_Netije == null) _Netije = new _HakikiSatis_Jemlenen_TekMust_TekUrun(this.lstAkislarTekHesapTekMustTekUrun);
                    return _Netije;
                }
            }
        }
    }

    public class _HakikiSatis_Jemlenen_TekMust_TekUrun
    {
        public decimal Satis_Sayisi { get; set; }
        public decimal Satis_FiyatOrtalama { get; set; }
        public decimal Satis_FiyatToplam { get; set; }
        public decimal Promo_Sayisi { get; set; }
        public decimal Promo_FiyatToplam { get; set; }
        public _HakikiSatis_Jemlenen_TekMust_TekUrun()
        {
            Satis_Sayisi = decimal.Zero;
            Satis_FiyatOrtalama = decimal.Zero;
            Satis_FiyatToplam = decimal.Zero;
            Promo_Sayisi = decimal.Zero;
            Promo_FiyatToplam = decimal.Zero;
            UrunId = OrtElz.CouchNoId;
        }

        /// <summary>
        /// An empty list leaves every total at zero. A promo movement adds its quantity, valued at
        /// the card sale price; when that price is zero or negative, the cached product's
        /// base-currency sales price is used instead. Any other movement adds quantity ×
        /// base-measure unit price.
        /// </summary>
        public _HakikiSatis_Jemlenen_TekMust_TekUrun(List<vwHarytHereketi> liste)
            : this()
        {
            if (liste.isYokElemanBunda()) return;

            foreach (vwHarytHereketi birAkis in liste)
            {
                decimal _sayisi = birAkis.sluj_raporActualMiktar;
                if (birAkis.IsPromo)
                {
                    Promo_Sayisi += _sayisi;
                    decimal _promoFyt = birAkis.kart_urun_satish_fiyati;
                    if (_promoFyt <= decimal.Zero) _promoFyt = Islemler.Kesh.Get.Tek<Islemler.Urun>(birAkis.UrunId).slujFytStsTemelAnaDovuzde;
                    Promo_FiyatToplam += _sayisi * _promoFyt;
                }
                else
                {
                    Satis_Sayisi += _sayisi;
                    Satis_FiyatToplam += _sayisi * birAkis.esasOlcu_FiyatBiri;
                }
            }

            // The average is set only when the normal quantity is non-zero, which avoids dividing
            // by zero. Example: 2 at 3.00 and 1 at 4.00 total 10.00 over 3, so the average is
            // 3.3333.
            if (Satis_Sayisi != decimal.Zero)
            {
                Satis_FiyatOrtalama = Math.Round((Satis_FiyatToplam / Satis_Sayisi), 4);
            }
        }

        /// <summary>
        /// The list constructor leaves this at the no-id default set by the parameterless
        /// constructor.
        /// </summary>
        public string UrunId { get; set; }
    }
}
