/*
 * Compares warehouse stock with the quantities on one invoice, product by product, and prices the
 * difference. fnHesapla totals the invoice lines per product and gets stock as of a cutoff date
 * from _rprUrun_OstatokStukda. It then builds one row per product, either only for invoice
 * products or for every product in stock. Each row keeps its two quantities and a price choice,
 * and its display and money properties are computed from these on each read.
 */
using Avalonia.Media;
using Is3.EkObjeler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using static Is3.Islemler.Kesh;
using SQLitePCL;
using System;
using System.Collections.Generic;
using System.Linq;
using static Is3.YrdStrFormat;

namespace Is3.Islemler.Raporlar
{
    /// <summary>
    /// One report row: sayi_OlmasiGereken holds the warehouse stock and sayi_VarOlan the invoice
    /// quantity, both as fnHesapla fills them.
    /// </summary>
    public class _rprUrun_OstatokKarsilastirTekUrun
    {
        public string Id_Urun { get;  set; }
        public string Id_Depo { get;  set; }
        public long Id_Olcu { get;  set; }
        public decimal sayi_OlmasiGereken { get;  set; }
        public decimal sayi_VarOlan { get;  set; }
        /// <summary>
        /// Stock minus invoice quantity: stock 10 and invoice 7 give 3, and a negative value means
        /// the invoice holds more than the warehouse.
        /// </summary>
        public decimal sayi_Fark { get { return sayi_OlmasiGereken - sayi_VarOlan; } }


        public string Renk { get; set; }

        public Is3.Tipler.enUrunHangiFiyati referansFiyat { get;  set; }

        public string AnaSatisFiayti_yaziyla { get { return urnBu.slujFytStsTemelAnaDovuzde.ParayiTmParayaCevir(); } }

        /// <summary>
        /// Defaults give an empty product id, the default depot, the main unit and the base sale
        /// price, so a row made without an initializer can still be read.
        /// </summary>
        public _rprUrun_OstatokKarsilastirTekUrun()
        {
            Id_Urun = OrtElz.CouchNoId;
            Id_Depo = OrtElz.IdSluj.Depo;
            Id_Olcu = Is3.Tipler.enOlcuTipleri.AnaOlcu.Degeri();
            sayi_OlmasiGereken = 0;
            sayi_VarOlan = 0;
            referansFiyat = enUrunHangiFiyati.temel_satis_fiyati;
        }

        /// <summary>
        /// Price of one main unit under referansFiyat, checked again per row against the current
        /// terminal's permissions.
        /// </summary>
        public decimal FiyatAnaOlcuBiri
        {
            get
            {
                var _speed = referansFiyat;
                // A base purchase or minimum sale price that the terminal may not show falls back
                // to the base sale price, so the row never reveals it.
                if (_speed == enUrunHangiFiyati.temel_alis_fiyati && OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy == false)
                    _speed = enUrunHangiFiyati.temel_satis_fiyati;
                if (_speed == enUrunHangiFiyati.minimum_satis_fiyati && OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy == false)
                    _speed = enUrunHangiFiyati.temel_satis_fiyati;

                if (_speed == enUrunHangiFiyati.temel_alis_fiyati)
                    return urnBu.slujFytAlsTemelAnaDovuzde;
                if (_speed == enUrunHangiFiyati.minimum_satis_fiyati)
                    return urnBu.slujFytMinimumStsAnaDovuzde;
                return urnBu.slujFytStsTemelAnaDovuzde;
            }
        }
        private Urun _urnBu;
        /// <summary>
        /// Get.FreshObjeTek is handed the backing field by ref along with Id_Urun, and every price
        /// and name property reads the product through here.
        /// </summary>
        public Urun urnBu { get { return Get.FreshObjeTek<Urun>(ref _urnBu, Id_Urun); } }
        private EkOlcu _olcBu;
        public EkOlcu olcBu { get { return OrtElz.IfNull_New(ref _olcBu, () => { return Isl_Urun.sluj_EkOlcuyuVer_BunaEnYakinOlani(urnBu, Id_Olcu); }); } }
        public string sluj_urunAdi { get { return Get._iSlujAdi<Urun>(Id_Urun).SafeString(); } }
        public string sluj_Depo { get { return Get._iSlujAdi<Depo>(Id_Depo).SafeString(); } }
        public string sluj_Sayi_OlmasiGereken { get { return _UrunSayisi.ver_bundan(sayi_OlmasiGereken, this).fnFormatla_EskiUsulde(false); } }
        public string sluj_Sayi_VarOlan { get { return _UrunSayisi.ver_bundan(sayi_VarOlan, this).fnFormatla_EskiUsulde(false); } }
        public string sluj_Sayi_Fark { get { return _UrunSayisi.ver_bundan(sayi_Fark, this).fnFormatla_EskiUsulde(false); } }
        /// <summary>
        /// Money value of the difference: a price of 2.5 and a difference of 3 give 7.5, and a
        /// negative difference gives a negative amount.
        /// </summary>
        public decimal FiyatFark { get { return FiyatAnaOlcuBiri * sayi_Fark; } }
        public string FiyatFark_yaziyla { get { return FiyatFark.ParayiTmParayaCevir(); } }

        public static List<_rprUrun_OstatokKarsilastirTekUrun> fnHesapla(vmRapor_TEK_Par_Urun_OstatokKarsilastir par)
        {
            List<_rprUrun_OstatokKarsilastirTekUrun> sN = new List<_rprUrun_OstatokKarsilastirTekUrun>();
            // Distinct product ids on the invoice; in invoice-only mode these alone become rows.
            var buntaVarOlanlarinListesi = par.buFat.lstKalems.Select(bir => bir.Id_Urun).Distinct().ToList();
            Dictionary<string, _rprUrun_OstatokStukda> butunleriniHesaplayan = new Dictionary<string, _rprUrun_OstatokStukda>();
            Dictionary<string, FaturaKalemi> buntaVarOlanlarinidahiListeleyen = new Dictionary<string, FaturaKalemi>();
            // With the date parameter switched off the cutoff stays at DateTime.MaxValue, so stock
            // includes every movement.
            DateTime __HangiTarihSonunda = DateTime.MaxValue;
            if (!par.parHangiTarihSonunda.doNotRespectParameter)
                __HangiTarihSonunda = par.parHangiTarihSonunda.Par_1.toTarihSon();
            foreach (var bir in par.buFat.lstKalems)
            {
                // The first line seen for a product is kept as its entry, and each later line of
                // that product has its quantity passed to it through sluj_Fn_EsasOlceGoreSayi_ADD.
                if (!buntaVarOlanlarinidahiListeleyen.ContainsKey(bir.Id_Urun))
                    buntaVarOlanlarinidahiListeleyen.Add(bir.Id_Urun, bir);
                else
                    buntaVarOlanlarinidahiListeleyen[bir.Id_Urun].sluj_Fn_EsasOlceGoreSayi_ADD(bir.esasOlc_SayisiToplam);
            }

            // A single permitted depot is used for every row's stock figure; with none or several,
            // CouchNoId is passed to sluj_fnVerStokDurumunu instead.
            var __var_Depolar = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.Depolar);
            string _depoMuOlacakki = OrtElz.CouchNoId;
            if (__var_Depolar.isVarElemanBunda() && __var_Depolar.Count == 1)
                _depoMuOlacakki = __var_Depolar[0];
            // Same permission fallback as FiyatAnaOlcuBiri, applied to the parameter before it is
            // cast into the rows' referansFiyat.
            if (par.referansUrunFiyati == Is3.Tipler.enUrunHangiFiyati.minimum_satis_fiyati.Degeri() && OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy == false)
                par.referansUrunFiyati = enUrunHangiFiyati.temel_satis_fiyati.Degeri();
            if (par.referansUrunFiyati == Is3.Tipler.enUrunHangiFiyati.temel_alis_fiyati.Degeri() && OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy == false)
                par.referansUrunFiyati = enUrunHangiFiyati.temel_satis_fiyati.Degeri();

            var DacHangiFiyatUygulansin = (enUrunHangiFiyati)par.referansUrunFiyati;
            if (par.fSadeceFaturadaOlanKalemleriKarsilastir)
            {
                // Stock is computed only for the invoice's products, and one with no stock entry
                // gets 0 in the warehouse.
                butunleriniHesaplayan = _rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(__HangiTarihSonunda, true, buntaVarOlanlarinListesi, __var_Depolar);
                foreach (string _1 in buntaVarOlanlarinListesi)
                {
                    decimal ambardakyMiktarym = 0;
                    decimal fakturadyMiktarym = buntaVarOlanlarinidahiListeleyen[_1].esasOlc_SayisiToplam;
                    if (butunleriniHesaplayan.ContainsKey(_1))
                        ambardakyMiktarym = butunleriniHesaplayan[_1].sluj_fnVerStokDurumunu(_depoMuOlacakki);

                    var xb = new _rprUrun_OstatokKarsilastirTekUrun { Id_Depo = _depoMuOlacakki, Id_Olcu = par.Id_Olcu, Id_Urun = _1, referansFiyat = DacHangiFiyatUygulansin };
                    xb.sayi_OlmasiGereken = ambardakyMiktarym;
                    xb.sayi_VarOlan = fakturadyMiktarym;
                    sN.Add(xb);
                }
            }
            else
            {
                // Stock is computed for all products and each entry becomes a row, with 0 invoice
                // quantity when the product is not on the invoice; an invoice product with no
                // stock entry gets no row here.
                butunleriniHesaplayan = _rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(__HangiTarihSonunda, true, null, __var_Depolar);
                foreach (var keyValuePair in butunleriniHesaplayan)
                {
                    decimal ambardakyMiktarym = keyValuePair.Value.sluj_fnVerStokDurumunu(_depoMuOlacakki);
                    decimal fakturadyMiktarym = 0;
                    if (buntaVarOlanlarinidahiListeleyen.ContainsKey(keyValuePair.Key))
                        fakturadyMiktarym = buntaVarOlanlarinidahiListeleyen[keyValuePair.Key].esasOlc_SayisiToplam;

                    var xb = new _rprUrun_OstatokKarsilastirTekUrun { Id_Depo = _depoMuOlacakki, Id_Olcu = par.Id_Olcu, Id_Urun = keyValuePair.Key, referansFiyat = DacHangiFiyatUygulansin };
                    xb.sayi_OlmasiGereken = ambardakyMiktarym;
                    xb.sayi_VarOlan = fakturadyMiktarym;
                    sN.Add(xb);
                }
            }
            // Rows whose stock equals the invoice quantity are dropped only when
            // fEsitOlanlariGosterme is set.
            if (par.fEsitOlanlariGosterme == true)
                sN = sN.Where(bir => bir.sayi_Fark != 0).ToList();

            // Ascending difference puts products with more on the invoice than in stock first, and
            // ties are sorted by product name.
            return sN.OrderBy(bir => bir.sayi_Fark).ThenBy(bir => bir.sluj_urunAdi).ToList();
        }
    }
}
