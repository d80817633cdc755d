/*
 * Holds a product quantity in its main measure together with one extra measure and that measure's
 * ratio to the main one, and renders the quantity as text. The static ver_bundan overloads build
 * it from raw values, a movement, report rows or a product, taking the main measure id from the
 * cached product. TamCarpanVeModulaKalintisi splits the total into whole extra units and a
 * main-measure remainder for fnFormatla_EskiUsulde, while the two static formatters work directly
 * on a movement or an invoice line.
 */
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Obnero.Ortak;
using System;
using System.Runtime.CompilerServices;

namespace Is3.EkObjeler
{
    public class _UrunSayisi
    {
        public string id_olc_ana { get; private set; }
        public string id_olc_ek { get; private set; }
        public decimal ToplamSayiAnaOlcde { get; private set; }
        /// <summary>
        /// Number of main-measure units in one extra unit; the split check rebuilds the total as
        /// whole count × this ratio + remainder.
        /// </summary>
        public decimal Olc_Ek_TemeleOrani { get; private set; }
        /// <summary>
        /// Read by the measure-name properties; fnFormatla_EskiUsulde sets it, and it stays set for
        /// later reads.
        /// </summary>
        public bool doFormatForPutevoyList { get; set; }

        private Tuple<decimal, decimal> _TamCarpanVeModulaKalani;

        public string Adi_Olc_Ana
        {
            get { return _ver_olc_adini(id_olc_ana); }
        }
        public string Adi_Olc_Ek
        {
            get { return _ver_olc_adini(id_olc_ek); }
        }

        public _UrunSayisi(decimal toplamSayiAnaOlce, string idOlcAna, string idOlcEk, decimal temeleOrani)
        {
            id_olc_ana = idOlcAna;
            id_olc_ek = idOlcEk;
            ToplamSayiAnaOlcde = toplamSayiAnaOlce;
            Olc_Ek_TemeleOrani = temeleOrani;
            doFormatForPutevoyList = false;
        }

        /// <summary>
        /// Cuts the cached measure name to 100 characters. When formatting for a putevoy list and
        /// the configured print length is zero or more, that length is used instead. A non-empty
        /// result gets a leading space so it can follow a number directly, and an empty name adds
        /// nothing.
        /// </summary>
        static string _ver_olc_adini(string idOlc, bool doFormatForPutevoyList)
        {
            int _harpLen = 100;
            if (doFormatForPutevoyList && OrtElzNonStatic.Instance.ToparFaktura_PrintdeOlceginHarpSany >= 0L)
                _harpLen = (int)OrtElzNonStatic.Instance.ToparFaktura_PrintdeOlceginHarpSany;
            string _kisa = UzantilarOrtak.fnGetFromBeginning(Kesh.Get._name<Olcu_Birimi>(idOlc), _harpLen).SafeString();
            if (_kisa != OrtElz.BOSH) _kisa = OrtElz.PROBEL + _kisa;
            return _kisa;
        }

        string _ver_olc_adini(string idOlc)
        {
            return _ver_olc_adini(idOlc, doFormatForPutevoyList);
        }

        /// <summary>
        /// Recomputes the split when none is cached or when whole × ratio + remainder no longer
        /// equals the total. For example, a cached (2, 1) with ratio 12 is reused only while the
        /// total is 25.
        /// </summary>
        public Tuple<decimal, decimal> TamCarpanVeModulaKalintisi
        {
            get
            {
                if ((_TamCarpanVeModulaKalani == null) ||
                       ((_TamCarpanVeModulaKalani.Item1 * Olc_Ek_TemeleOrani + _TamCarpanVeModulaKalani.Item2) != ToplamSayiAnaOlcde))
                {
                    _TamCarpanVeModulaKalani = UzantilarOrtak.ver_TamCarpani_ve_ModuladanKalintiyi(ToplamSayiAnaOlcde, Olc_Ek_TemeleOrani).ToTuple();
                }
                return _TamCarpanVeModulaKalani;
            }
        }



        /// <summary>
        /// The price shown is the movement's orj_fyt_biri_anaolc. With a ratio of exactly one, the
        /// text is the main quantity and main measure, then the price. Otherwise it is the extra
        /// count and extra measure, the ratio and main measure, then the price.
        /// </summary>
        public static string fnFormatla_Normal(vwHarytHereketi hereket)
        {
            _UrunSayisi _netije = ver_bundan(hereket);
            string _formatlanmisHal = OrtElz.BOSH;
            decimal _fyt = hereket.esasOlcu_FiyatBiri;
            _fyt = hereket.orj_fyt_biri_anaolc;
            if (hereket.ekOlcu_TemeleOrani == decimal.One)
            {
                _formatlanmisHal = Dil.klYazi.Anx_SPC(hereket.esasOlcu_SayisiToplam.FormatlaGenel()) + _netije.Adi_Olc_Ana
                    + OrtElz.IKS.inProbel() + _fyt.ParayiFormatla(hereket.hesapId);
            }
            else
            {
                _formatlanmisHal = Dil.klYazi.Anx_SPC(hereket.ekOlcu_Sayisi.FormatlaGenel()) + _netije.Adi_Olc_Ek
                    + OrtElz.IKS.inProbel() + Dil.klYazi.Anx_SPC(hereket.ekOlcu_TemeleOrani.FormatlaGenel()) + _netije.Adi_Olc_Ana
                    + OrtElz.IKS.inProbel() + _fyt.ParayiFormatla(hereket.hesapId);
            }

            return _formatlanmisHal;
        }

        public static string fnFormatla_GrupFatIcin(FaturaKalemi bu, FaturaKalemi sablon = null, bool forPutevoyList = false, string idDefter = null, bool forceNoCurrencyName = false)
        {
            if (idDefter.isBosh()) idDefter = OrtElz.IdSluj.Defter;
            string _formatlanmis = OrtElz.BOSH;
            string _olcuBuAna = _ver_olc_adini(bu.Id_EsasOlcu, forPutevoyList);
            string _olcuBuEk = _ver_olc_adini(bu.Id_ekOlcu, forPutevoyList);
            string _sayiBuEk = bu.ekOlcu_Sayisi.FormatlaGenel();
            string _temeleOranBuEk = bu.ekOlcu_TemeleOrani.FormatlaGenel();
            string _fytBu = bu.esasOlc_FiyatBiri.ParayiFormatla(idDefter);
            // The price loses its currency name when forceNoCurrencyName is set, or for a putevoy
            // list when showing currency names is turned off.
            if (forceNoCurrencyName || ((forPutevoyList) && (!OrtElzNonStatic.Instance.ToparFaktura_ParaAdiGorunsun)))
            {
                _fytBu = bu.esasOlc_FiyatBiri.FormatlaGenel();
            }
            // A template line with the same extra measure, ratio and price means only the count
            // and extra measure are printed.
            if (sablon != null
                && bu.Id_ekOlcu == sablon.Id_ekOlcu
                && bu.ekOlcu_TemeleOrani == sablon.ekOlcu_TemeleOrani
                && bu.esasOlc_FiyatBiri == sablon.esasOlc_FiyatBiri)
            {
                _formatlanmis = _sayiBuEk.EkleBunaBoshDegilse(_olcuBuEk);
            }
            else if ((sablon == null) || (bu.esasOlc_FiyatBiri != sablon.esasOlc_FiyatBiri))
            {
                if (!bu.slujGrupFatura_IsEkOlcuFarkli)
                {
                    _formatlanmis = _sayiBuEk
                        .EkleBunaBoshDegilse(_olcuBuAna)
                        .EkleBunaBoshDegilse(OrtElz.IKS.SafeString())
                        .EkleBunaBoshDegilse(_fytBu);
                }
                else
                {
                    _formatlanmis = _sayiBuEk
                        .EkleBunaBoshDegilse(_olcuBuEk)
                        .EkleBunaBoshDegilse(OrtElz.IKS.SafeString())
                        .EkleBunaBoshDegilse(_temeleOranBuEk)
                        .EkleBunaBoshDegilse(_olcuBuAna)
                        .EkleBunaBoshDegilse(OrtElz.IKS.SafeString())
                        .EkleBunaBoshDegilse(_fytBu);
                }
            }
            else
            {
                // The price matches the template but the extra measure or ratio differs, so only
                // the measure part is printed.
                if (!bu.slujGrupFatura_IsEkOlcuFarkli)
                {
                    _formatlanmis = _sayiBuEk.EkleBunaBoshDegilse(_olcuBuAna);
                }
                else
                {
                    _formatlanmis = _sayiBuEk
                        .EkleBunaBoshDegilse(_olcuBuEk)
                        .EkleBunaBoshDegilse(OrtElz.IKS.SafeString())
                        .EkleBunaBoshDegilse(_temeleOranBuEk)
                        .EkleBunaBoshDegilse(_olcuBuAna);
                }
            }

            return _formatlanmis.SafeString();
        }

        public string fnFormatla_EskiUsulde(bool forPutevoyList = false)
        {
            string _formatlanmis = OrtElz.BOSH;
            var _anaCarpi0Larda = TamCarpanVeModulaKalintisi;
            // Set before the measure names are read, so the choice applies to this text and to
            // later name reads on this instance.
            doFormatForPutevoyList = forPutevoyList;
            // With no whole extra units, only the remainder and main measure are printed; with no
            // remainder, only the whole count and extra measure; otherwise both. A zero total
            // takes the first case.
            if ((_anaCarpi0Larda.Item1 == decimal.Zero) || (_anaCarpi0Larda.Item2 == decimal.Zero))
            {
                if (_anaCarpi0Larda.Item1 == decimal.Zero)
                {
                    _formatlanmis =
                        string.Format(Dil.klYazi.ToYazi(enYazilar.sablonUrunSayisi_tekOlcde)
                        , _anaCarpi0Larda.Item2.FormatlaGenel(), Adi_Olc_Ana);
                }
                else
                {
                    _formatlanmis =
                        string.Format(Dil.klYazi.ToYazi(enYazilar.sablonUrunSayisi_tekOlcde)
                        , _anaCarpi0Larda.Item1.FormatlaGenel(), Adi_Olc_Ek);
                }
            }
            else
            {
                _formatlanmis =
                    string.Format(Dil.klYazi.ToYazi(enYazilar.sablonUrunSayisi_ekOlcu_arti_kalanAnaOlcu)
                    , _anaCarpi0Larda.Item1.FormatlaGenel(), Adi_Olc_Ek, _anaCarpi0Larda.Item2.FormatlaGenel(), Adi_Olc_Ana);
            }

            _formatlanmis = _formatlanmis.SafeString();
            if (ToplamSayiAnaOlcde < decimal.Zero)
                _formatlanmis = _formatlanmis.inBrackets();

            return _formatlanmis;
        }

        public static _UrunSayisi ver_bundan(decimal sayisiToplamEsasOlc, string idOlcEsas, string idOlcEk, decimal temeleOrani)
        {
            _UrunSayisi _yeni = new _UrunSayisi(sayisiToplamEsasOlc, idOlcEsas, idOlcEk, temeleOrani);
            return _yeni;
        }

        /// <summary>
        /// Both report-row overloads pass the row's product id and olcBu on to the EkOlcu overload.
        /// </summary>
        public static _UrunSayisi ver_bundan(decimal sayisiToplamEsasOlc, _rprUrun_OstatokStukda bu)
        {
            return ver_bundan(sayisiToplamEsasOlc, bu.Id_Urun, bu.olcBu);
        }

        public static _UrunSayisi ver_bundan(decimal sayisiToplamEsasOlc, _rprUrun_OstatokKarsilastirTekUrun bu)
        {
            return ver_bundan(sayisiToplamEsasOlc, bu.Id_Urun, bu.olcBu);
        }

        /// <summary>
        /// The main measure comes from the cached product; the extra measure id and ratio come from
        /// the movement itself.
        /// </summary>
        public static _UrunSayisi ver_bundan(vwHarytHereketi akisBu)
        {
            return ver_bundan(akisBu.esasOlcu_SayisiToplam, Kesh.Get.Tek<Urun>(akisBu.UrunId).OlcuBirimi, akisBu.ekOlcu_Id, akisBu.ekOlcu_TemeleOrani);
        }

        public static _UrunSayisi ver_bundan(decimal sayisiToplamEsasOlc, string idUrun, Islemler.EkOlcu olcEk)
        {
            return ver_bundan(sayisiToplamEsasOlc, Kesh.Get.Tek<Urun>(idUrun).OlcuBirimi, olcEk.olcuId, olcEk.temeleOrani);
        }

        /// <summary>
        /// Uses the extra measure that Isl_Urun.sluj_EkOlcuyuVer_DefaEnYakinOlani picks for the
        /// cached product.
        /// </summary>
        public static _UrunSayisi ver_bundan_enYakinDefOlcuyle(decimal sayisiToplamEsasOlc, string idUrun)
        {
            return ver_bundan(sayisiToplamEsasOlc, idUrun, Islemler.Isl_Urun.sluj_EkOlcuyuVer_DefaEnYakinOlani(Kesh.Get.Tek<Urun>(idUrun)));
        }

        public static _UrunSayisi ver_bundan_enYakinDefOlcuyle(decimal sayisiToplamEsasOlc, Urun urn)
        {
            var _olc = Islemler.Isl_Urun.sluj_EkOlcuyuVer_DefaEnYakinOlani(urn);
            return ver_bundan(sayisiToplamEsasOlc, urn.OlcuBirimi, _olc.olcuId, _olc.temeleOrani);
        }
    }
}
