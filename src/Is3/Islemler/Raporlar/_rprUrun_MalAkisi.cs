/*
 * Builds product-flow report rows from vwHarytHereketi movement records and writes them to Excel
 * workbooks. Each _rprUrun_MalAkisi instance wraps one movement in AkisBu and exposes read-through
 * values and display strings that look up names, units and prices through Kesh. The static
 * fnHesapla filters movements in the local SQLite database by a vmRapor_TEK_Par_Urun_MalAkisi,
 * optionally groups them, compares sale prices with a card reference price, adds zero rows for
 * products without movements and attaches per-product average prices. fnAsgBingoAkislar runs
 * fnHesapla with a fixed list of invoice types and writes one flat sheet. fnHakikiSatislar reads
 * sales and refunds itself, nets them per product, book and customer through _SatisIadeFarki and
 * writes several summary sheets.
 */
using SQLite;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Is3.Dil;
using Is3.JenerikExcelExport;
using Evletec.JenerikExcelExport;
using static Is3.IkonFont;
using Syncfusion.XlsIO;
using Is3.VMler;
using Is3.EkObjeler;
using Obnero.Ortak;
using Is3.Tipler;

namespace Is3.Islemler.Raporlar
{
    /// <summary>
    /// One report row. Most members read from the wrapped movement AkisBu; the price-comparison,
    /// median and average-purchase members are filled by fnHesapla after construction, so a row
    /// built directly from the constructor shows their defaults.
    /// </summary>
    public class _rprUrun_MalAkisi : _rprBase
    {
        /// <summary>
        /// Backing cache for urnBu; it is passed by ref to Kesh.Get.FreshObjeTek, which receives
        /// the current value and the product id and returns the product object that urnBu hands
        /// out.
        /// </summary>
        Urun _urnBu = null;
        public String urunId
        {
            // Pass-through getter: it dereferences AkisBu directly, as do the other pass-through
            // getters down to BellikFat, so a row must always be built around a non-null movement.
            get { return AkisBu.UrunId; }
        }
        public String fatId
        {
            get { return AkisBu.FaturaId; }
        }
        public String depoDAN
        {
            get { return AkisBu.depoDAN; }
        }
        public String depoYA
        {
            get { return AkisBu.depoYA; }
        }
        public String mustId
        {
            get { return AkisBu.MustId; }
        }
        public String must2Id
        {
            get { return AkisBu.id_must2; }
        }
        public String terminalId
        {
            get { return AkisBu.TerminalId; }
        }
        public String olcuId
        {
            get { return AkisBu.ekOlcu_Id; }
        }
        public String hesapId
        {
            get { return AkisBu.hesapId; }
        }
        public Int64 fatTipi
        {
            get { return AkisBu.FaturaTipi; }
        }
        public DateTime Tarihi
        {
            get { return AkisBu.FaturaTarihi; }
        }
        public Decimal sayisi
        {
            get { return AkisBu.ekOlcu_Sayisi; }
        }
        public Decimal olcuTemeleOrani
        {
            get { return AkisBu.ekOlcu_TemeleOrani; }
        }
        public decimal fiyat_Biri
        {
            // Unit price in the row's own measure unit: the base-unit price times the ratio of
            // that unit to the base unit. For a base price of 2.50 and a ratio of 12, the value is
            // 30.00.
            get { return AkisBu.esasOlcu_FiyatBiri * AkisBu.ekOlcu_TemeleOrani; }
        }
        public decimal fiyat_Toplam
        {
            get { return AkisBu.Fiyat_Toplam; }
        }
        public decimal kart_satish_fiayti
        {
            get { return AkisBu.kart_urun_satish_fiyati; }
        }
        public decimal kart_alish_fiyati
        {
            get { return AkisBu.kart_urun_alish_fiyati; }
        }
        public decimal kart_mimium_satish_fiyati
        {
            get { return AkisBu.kart_urun_minimum_satish_fiyati; }
        }
        public String Bellik
        {
            // SafeString is applied to both note fields, while the id getters above return the raw
            // values.
            get { return AkisBu.Bellik.SafeString(); }
        }
        public String BellikFat
        {
            get { return AkisBu.FaturaBellik.SafeString(); }
        }
        public Decimal gramdaAgramy1esasyOlcegin
        {
            // Reads from the cached product object through urnBu, not from the movement.
            get { return urnBu.agramyGramda1esasyOlcegin; }
        }
        public decimal prosent
        {
            // Looks the product up through Kesh.Get.Tek on every read instead of using the cached
            // urnBu, so prosentSumma and sluj_prosent each trigger their own lookup.
            get { return Kesh.Get.Tek<Urun>(urunId).dostawkaProsent; }
        }
        public decimal prosentSumma
        {
            // Applies prosent to the line total through UzantilarOrtak.fnPercent_Calculate,
            // passing 4 as the last argument.
            get { return UzantilarOrtak.fnPercent_Calculate(AkisBu.Fiyat_Toplam, prosent, 4); }
        }
        /// <summary>
        /// The wrapped movement. It is set only by the constructor; the object itself can still be
        /// changed, and fnHesapla rewrites unit fields on it when par.isAnaOlcude is set.
        /// </summary>
        public vwHarytHereketi AkisBu { get; private set; }
        /// <summary>
        /// Stores the movement without copying or validating it; every getter below depends on it.
        /// </summary>
        public _rprUrun_MalAkisi(vwHarytHereketi buAkis)
        {
            AkisBu = buAkis;
        }
        public Urun urnBu
        {
            // Product of this row, resolved by urunId and kept in _urnBu between reads.
            get { return Kesh.Get.FreshObjeTek<Urun>(ref _urnBu, urunId); }
        }
        public string sluj_prosent
        {
            get
            {
                // Formats the percent with no decimals, adds a space and then appends the YUZDE
                // suffix.
                return prosent.FormatlaGenel(0).Anx_SPC() + Obnero.Ortak.OrtElz.YUZDE;
            }
        }
        public string sluj_prosentSumma
        {
            get
            {
                return prosentSumma.ParayiFormatla();
            }
        }
        public string sluj_UrunAdi
        {
            get
            {
                // SafeString is applied to the product's display name before it is shown.
                return urnBu.I_sluj_Adi.SafeString();
            }
        }
        public string sluj_FaturaTipi
        {
            get
            {
                // Casts the stored Int64 type code back to enFatTipi so the localized type name
                // can be looked up.
                return Dil.klYazi.FatTipi((Tipler.enFatTipi)fatTipi, false);
            }
        }
        /// <summary>
        /// Signed money difference between the sale price and the reference price times the
        /// quantity; only fnHesapla sets it, and only for CIKAN_SATILAN rows whose reference price
        /// is above zero and differs from the sale price.
        /// </summary>
        public decimal temelSatisFiyataGoreFark_Toplam { get; set; }
        /// <summary>
        /// Signed percentage difference against the reference price; it stays 0 whenever fnHesapla
        /// skips the comparison, and both sluj_YuzdeFark and sluj_SummaFark use that 0 to decide
        /// whether to show anything.
        /// </summary>
        public decimal temelSatisFiyataGoreFark_Yuzde { get; set; }
        /// <summary>
        /// Starts as the localized unknown-marker text and is replaced by fnHesapla with a discount
        /// or surcharge text when a difference is found.
        /// </summary>
        public string sluj_temelSatisFiyataGore_FarkYuzde { get; set; } = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false);
        public string sluj_YuzdeFark
        {
            get
            {
                string _sonuc = OrtElz.BOSH;

                // A zero percentage means no comparison was made or the prices matched, so the
                // cell stays empty rather than showing the placeholder text.
                if (temelSatisFiyataGoreFark_Yuzde != 0.M())
                {
                    _sonuc = sluj_temelSatisFiyataGore_FarkYuzde;
                }

                return _sonuc;
            }
        }
        public string sluj_SummaFark
        {
            get
            {
                string _sonuc = OrtElz.BOSH;

                // Shows the absolute money difference, so the sign is only visible through the
                // percentage text; it is gated on the percentage, not on the money value.
                if (temelSatisFiyataGoreFark_Yuzde != 0.M())
                {
                    _sonuc = Math.Abs(temelSatisFiyataGoreFark_Toplam).ParayiFormatla();
                }

                return _sonuc;
            }
        }
        public String sluj_Fatura
        {
            get { return AkisBu.FaturaKoduTxt; }
        }
        public String sluj_Depo
        {
            // The warehouse text depends on the invoice type, which is passed along with both the
            // source and target warehouse ids.
            get { return Kesh.From_To_Ambar(fatTipi, depoDAN, depoYA); }
        }
        public String sluj_Hesap
        {
            get { return Kesh.Get._iSlujAdi<Hesap>(hesapId); }
        }
        public String sluj_Musteri
        {
            // Customer display text for the first customer id; sluj_Musteri_2 below does the same
            // for the second customer.
            get { return Kesh.Get._iSlujKAg(mustId); }
        }
        public String sluj_Musteri_2 
        {
            get { return Kesh.Get._iSlujKAg(this.must2Id); }
        }
        public String sluj_Terminal
        {
            get { return Kesh.Get._iSlujAdi<Terminal>(terminalId); }
        }
        public decimal sluj_Sayisi_ForFilter
        {
            get
            {
                // Starts from ekOlcu_Sayisi; when the row's unit differs from the product's main
                // unit it reads the same field again from AkisBu, so both branches yield the row's
                // own-unit quantity.
                decimal _sonuc = sayisi;
                if (AkisBu != null)
                {
                    if (olcuId != urnBu.OlcuBirimi)
                    {
                        _sonuc = AkisBu.ekOlcu_Sayisi;
                    }
                }
                return _sonuc;
            }
        }
        public String sluj_Sayisi
        {
            get
            {
                // Default text is the quantity with no decimals, a space and the unit name of
                // olcuId.
                String _sonuc = sayisi.FormatlaGenel(0).Anx_SPC() + Kesh.Get._name<Olcu_Birimi>(olcuId);

                if (AkisBu != null)
                {
                    // When the row is in an extra unit, the text comes from _UrunSayisi built from
                    // the whole movement, which receives the base-unit data along with the
                    // extra-unit data.
                    if (olcuId != urnBu.OlcuBirimi)
                    {
                        _sonuc = Is3.EkObjeler._UrunSayisi.ver_bundan(AkisBu).fnFormatla_EskiUsulde();
                    }
                }

                return _sonuc;
            }
        }
        public String sluj_Fiyat_Biri
        {
            get
            {
                // Starts from the per-unit price in the row's own unit, computed by fiyat_Biri.
                String _sonuc = fiyat_Biri.ParayiFormatla();
                if (AkisBu != null)
                {
                    if (olcuId != urnBu.OlcuBirimi)
                    {
                        // Builds a conversion hint from 1, the main unit's name, the EQUAL sign
                        // and the base-unit price; with a base price of 2.50 the hint pairs one
                        // main unit with 2.50, and it is shown after a 30.00 pack price.
                        String nbt = 1 + Kesh.Get._name<Olcu_Birimi>(urnBu.OlcuBirimi) + Obnero.Ortak.OrtElz.EQUAL + AkisBu.esasOlcu_FiyatBiri.ParayiFormatla();
                        String bt2 = nbt.inProbel().inBrackets();
                        // The hint is appended after a space, so the main figure stays first in
                        // the cell.
                        _sonuc = _sonuc.Anx_SPC() + bt2;
                    }
                }
                return _sonuc;
            }
        }
        public String sluj_fiyat_kart_satish
        {
            get
            {
                return kart_satish_fiayti.ParayiFormatla();
            }
        }
        public String sluj_fiyat_kart_alish
        {
            get
            {
                return kart_alish_fiyati.ParayiFormatla();
            }
        }
        public String sluj_fiyat_kart_minimumsatish
        {
            get
            {
                return kart_mimium_satish_fiyati.ParayiFormatla();
            }
        }
        public String sluj_Fiyat_Toplam
        {
            get { return fiyat_Toplam.ParayiFormatla(); }
        }
        public String sluj_isPromo
        {
            // Converts the promo flag to the Excel yes/no form that Helper_Excel uses.
            get { return Helper_Excel.Bool_To_Excel(AkisBu.IsPromo); }
        }
        public String sluj_oz1
        {
            get { return urnBu.OzelKod1; }
        }
        public String sluj_oz2
        {
            get { return urnBu.OzelKod2; }
        }
        public String sluj_oz3
        {
            get { return urnBu.OzelKod3; }
        }
        public String sluj_oz4
        {
            get { return urnBu.OzelKod4; }
        }
        public String sluj_oz5
        {
            get { return urnBu.OzelKod5; }
        }
        public string sluj_averagePurchasePriceStr
        {
            get
            {
                // Null means fnHesapla found no purchases for this product, or the row was not
                // produced by fnHesapla, so the unknown marker is shown.
                if (sluj_averagePurchasePrice == null)
                    return Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false);

                decimal am3 = sluj_averagePurchasePrice.Value;
                if (AkisBu != null)
                {
                    // The stored average is per base unit; rows in another unit scale it by
                    // olcuTemeleOrani before formatting.
                    if (olcuId != urnBu.OlcuBirimi)
                    {
                        // Example: an average of 2.5 per base unit with a ratio of 12 becomes 30,
                        // is rounded to 4 decimals and is formatted in the currency id stored as
                        // the Key.
                        return (am3 * olcuTemeleOrani).fnRoundTheNumber(4).WalyutanyFormatla(sluj_averagePurchasePrice.Key);
                    }
                }
                return am3.WalyutanyFormatla(sluj_averagePurchasePrice.Key);
            }
        }
        /// <summary>
        /// Unrounded quantity-weighted average unit price of the product, copied from fnHesapla's
        /// per-product table; it stays null when median prices were not requested or the product
        /// had no rows to average.
        /// </summary>
        public decimal? sluj_medianUnitPriceForFilter { get; set; }
        /// <summary>
        /// Formatted form of the same average, defaulting to the SORAG placeholder.
        /// </summary>
        public string sluj_medianUnitPrice { get; set; } = Obnero.Ortak.OrtElz.SORAG;
        /// <summary>
        /// Pair of currency id (Key) and average purchase unit price (Value) for this row's
        /// product, filled from fnHesapla's purchase table.
        /// </summary>
        public Ikili<string, decimal> sluj_averagePurchasePrice { get; set; } = null;
        /// <summary>
        /// Background colour name for the row, set only for sales that are cheaper or pricier than
        /// the reference price; empty otherwise.
        /// </summary>
        public string sluj_fon_rengi { get; set; } = Obnero.Ortak.OrtElz.BOSH;

        #region Statik
        /// <summary>
        /// Returns the report rows for the given parameters. Rows are read and filtered inside one
        /// YerliDb.DoDatabaseJob call, together with an average purchase price per product. After
        /// the database work they are converted to the main unit if requested, given median prices,
        /// grouped or sorted, compared against a reference price and extended with zero rows. The
        /// optional filtre_tiplerFatura overrides the invoice-type choice in par; when null or
        /// empty it is derived from par.FaturaTipi.
        /// </summary>
        public static List<_rprUrun_MalAkisi> fnHesapla(vmRapor_TEK_Par_Urun_MalAkisi par, List<Int64> filtre_tiplerFatura = null)
        {
            List<_rprUrun_MalAkisi> netije = new List<_rprUrun_MalAkisi>();

            // Per product id: the unrounded average unit price (Key) and its formatted text
            // (Value), filled only when a median option is chosen and copied onto the rows at the
            // end.
            var sc11_medianPrice = new Dictionary<string, Ikili<decimal?, string>>(); //Key: ürün ID

            HashSet<String> hsUrunler = new HashSet<string>();
            HashSet<String> hsMustler = new HashSet<string>();
            HashSet<String> hsIkinjiMustler = new HashSet<string>();
            HashSet<String> hsTerminal = new HashSet<string>();

            // The second-customer and terminal sets stay empty when the selection is null; an
            // empty set means that filter is not applied.
            par.IkinjiMusderiler.DoIfNotNull(grk => hsIkinjiMustler = new HashSet<string>(grk.GenelSonucListesi));
            par.Terminallar.DoIfNotNull(grk => hsTerminal = new HashSet<string>(grk.GenelSonucListesi));

            // Customer ids come from Terminal.fnVer_izinliListeyi for the chosen customers; the
            // set is replaced only when that list has elements.
            List<string> _m = Terminal.fnVer_izinliListeyi(neAraniyor.Musteri, par.Musderiler);
            if (_m.isVarElemanBunda())
            {
                hsMustler = new HashSet<string>(_m);
            }

            // Products are required: hsUrunler stays empty when par.Urunler is null or the list
            // for it is empty, and the method then returns an empty list.
            if (par.Urunler != null)
            {
                List<string> _u = Terminal.fnVer_izinliListeyi(neAraniyor.Urun, par.Urunler);
                if (_u.isVarElemanBunda())
                {
                    hsUrunler = new HashSet<string>(_u);
                }
            }

            if (hsUrunler.isYokElemanBunda())
                return netije;

            // The chosen reference price for the cheaper/pricier check falls back to the base sale
            // price when this terminal's permissions do not show the minimum sale price or the
            // base purchase price. par itself is changed, so the caller sees the fallback
            // afterwards.
            if (par.referansFiyatUcuzPahaliIcin == Tipler.enUrunHangiFiyati.minimum_satis_fiyati.Degeri() && !OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
            {
                par.referansFiyatUcuzPahaliIcin = Tipler.enUrunHangiFiyati.temel_satis_fiyati.Degeri();
            }
            if (par.referansFiyatUcuzPahaliIcin == Tipler.enUrunHangiFiyati.temel_alis_fiyati.Degeri() && !OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
            {
                par.referansFiyatUcuzPahaliIcin = Tipler.enUrunHangiFiyati.temel_satis_fiyati.Degeri();
            }
            List<vwHarytHereketi> lstAkislar = new List<vwHarytHereketi>();

            Dictionary<string, Ikili<string, decimal>> dic_purchases = new Dictionary<string, Ikili<string, decimal>>();

            YerliDb.DoDatabaseJob(dCon =>
            {
                // Main query, ordered newest first; the later Where calls keep that order, and the
                // AsIs grouping relies on it.
                var srg = dCon.Table<vwHarytHereketi>().OrderByDescending(bir => bir.FaturaTarihi);

                #region Alış Hareketlerini Vermek (median fiyatı bulmak için)

                // Separate query for purchase lines, used only for the average purchase price. It
                // always takes purchases (GIREN_SATINALINAN) with valid status, whatever
                // par.fYanlislariHesapla selects for the main query.
                var purchases = dCon.Table<vwHarytHereketi>();
                {
                    var type_purchase = Tipler.enFatTipi.GIREN_SATINALINAN.Degeri();
                    var _validStatus = Tipler.enStatusFatKasa.Dogry.Degeri();

                    purchases = purchases.Where(uno => uno.FaturaTipi == type_purchase);
                    purchases = purchases.Where(bir => bir.isYanlis == _validStatus);
                }
                #endregion

                // Empties tbl_IdlerTmp on the same connection before the product and customer
                // filter helpers below receive it.
                YerliDb.tbl_IdlerTmp.fnDeleteAll(dCon);

                var _statusGerek = Tipler.enStatusFatKasa.Dogry.Degeri();
                // par.fYanlislariHesapla switches the report to records with the Yalnys status
                // instead of the Dogry status; the two are never mixed.
                if (par.fYanlislariHesapla)
                {
                    _statusGerek = Tipler.enStatusFatKasa.Yalnys.Degeri();
                }
                srg = srg.Where(bir => bir.isYanlis == _statusGerek);

                // filtre_tiplerFatura is a parameter captured by this lambda, so assigning it here
                // also changes the list that the zero-row code after the database job reads.
                // CIKAN_HEPSI and GIREN_HEPSI are not stored types; they expand to the lists of
                // all outgoing or all incoming types.
                if (filtre_tiplerFatura.isYokElemanBunda())
                {
                    if (par.FaturaTipi == Tipler.enFatTipi.CIKAN_HEPSI.Degeri())
                    {
                        filtre_tiplerFatura = new List<Int64>(Isl_Fatura.lstTipler_Cikan);
                    }
                    else if (par.FaturaTipi == Tipler.enFatTipi.GIREN_HEPSI.Degeri())
                    {
                        filtre_tiplerFatura = new List<Int64>(Isl_Fatura.lstTipler_Giren);
                    }
                    else
                    {
                        filtre_tiplerFatura = new List<long>() { par.FaturaTipi };
                    }
                }
                srg = srg.Where(birAdet => filtre_tiplerFatura.Contains(birAdet.FaturaTipi));

                // The payment-type filter applies only when the single requested type is
                // CIKAN_SATILAN and the payment-type selection is partial with at least one entry;
                // selecting everything leaves sales of every payment type in.
                if (filtre_tiplerFatura.isVarElemanBunda() && filtre_tiplerFatura.Count == 1 && filtre_tiplerFatura[0] == Is3.Tipler.enFatTipi.CIKAN_SATILAN.Degeri()
                && par.parOdemeTipleri != null && par.parOdemeTipleri.sonucTipi != enAramaSonucu.hepsiSecildi && par.parOdemeTipleri.lstSonuc.isVarElemanBunda())
                {
                    // Payment types arrive as strings and are parsed to Int64 to match
                    // FaturaOdemeTipi; a string that is not a number makes Int64.Parse throw.
                    var odemetipler = par.parOdemeTipleri.lstSonuc.Select(bir => Int64.Parse(bir)).ToList().DerinKopyaJson();
                    srg = srg.Where(bir => odemetipler.Contains(bir.FaturaOdemeTipi));
                }
                // Both date bounds are inclusive. The purchase query is limited to the same period
                // only when isAveragePurchasePriceForSelectedPeriod is set; otherwise the average
                // covers all purchases on record.
                OrtElz.TarihleriSirala(par.TarihBas, par.TarihSon).DoIfNotNull(trh =>
                {
                    srg = srg.Where(bir => bir.FaturaTarihi >= trh.Item1 && bir.FaturaTarihi <= trh.Item2);

                    if (par.isAveragePurchasePriceForSelectedPeriod)
                    {
                        purchases = purchases.Where(uno => uno.FaturaTarihi >= trh.Item1 && uno.FaturaTarihi <= trh.Item2);
                    }
                });

                #region Ambarlar, Deftarler, Promo
                var ay = Tipler.enFatTipi.DEPOLARARASI.Degeri();
                // The source-warehouse filter always applies when its list has elements; the
                // target-warehouse filter applies only to transfers between warehouses
                // (DEPOLARARASI).
                List<string> ambars_dan = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.parAmbardan);
                if (ambars_dan.isVarElemanBunda()) srg = srg.Where(akis => ambars_dan.Contains(akis.depoDAN));
                if (par.FaturaTipi == ay)
                {
                    List<string> ambars_ya = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.parAmbara);
                    if (ambars_ya.isVarElemanBunda()) srg = srg.Where(akis => ambars_ya.Contains(akis.depoYA));
                }

                List<string> depderler = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.parDepder);
                if (depderler.isVarElemanBunda()) srg = srg.Where(bir => depderler.Contains(bir.hesapId));

                if (par.fPromoOnly) srg = srg.Where(bir => bir.IsPromo == true);
                #endregion

                #region Ürünler / Müşteriler
                // Purchases are narrowed by product only, so a product's average purchase price
                // ignores the customer, book, warehouse and promo filters of the main query.
                srg = Helper_Sqlite._fn_vwMalAkishi_Filtre_Urun(dCon, srg, hsUrunler.ToList());
                purchases = Helper_Sqlite._fn_vwMalAkishi_Filtre_Urun(dCon, purchases, hsUrunler.ToList());

                srg = Helper_Sqlite._fn_vwMalAkishi_Filtre_Must(dCon, srg, hsMustler.ToList());
                srg = Helper_Sqlite._fn_vwMalAkishi_Filtre_Must2(dCon, srg, hsIkinjiMustler.ToList());

                #endregion
                // Runs the query; the terminal and hour filters below are applied in memory to
                // this list.
                List<vwHarytHereketi> bl = srg.ToList();
                // Starts with every hour from 0 to 23. When hour filtering is on, the set is
                // replaced by the inclusive range between sagatBas and sagatSon, swapped if given
                // in reverse: 18 and 9 yield hours 9 to 18. The range never wraps past midnight.
                var _sagatlar = new HashSet<int>(System.Linq.Enumerable.Range(0, 24));
                {
                    if (!par.fSagadaGaramazdan)
                    {
                        int _bas = (int)par.sagatBas;
                        int _sond = (int)par.sagatSon;
                        if (_bas > _sond)
                        {
                            var gecici = _bas;
                            _bas = _sond;
                            _sond = gecici;
                        }
                        _sagatlar.Clear();


                        for (int i = _bas; i <= _sond; i++)
                        {
                            _sagatlar.Add(i);
                        }
                    }
                }
                foreach (var akis in bl)
                {
                    // Checks the product again in memory against hsUrunler; the terminal set is
                    // applied only when it has elements, and the hour test uses the hour of
                    // FaturaTarihi.
                    if (hsUrunler.Contains(akis.UrunId))
                    {
                        if (hsTerminal.isVarElemanBunda() && !hsTerminal.Contains(akis.TerminalId)) continue;

                        if (!par.fSagadaGaramazdan)
                        {
                            if (!_sagatlar.Contains(akis.FaturaTarihi.Hour)) continue;
                        }

                        lstAkislar.Add(akis);
                    }
                }

                #region Ortalama Alış Fiyatlaryny Almak
                var prc = purchases.ToList();
                if (prc.isVarElemanBunda())
                {
                    // Maps every cached book id to its currency id; a purchase whose hesapId is
                    // missing from this map makes the lookup below throw KeyNotFoundException.
                    var dicAllBooksWithCurrencies = Kesh.Core.ver_LST_yi<Hesap>().Select(uno => new Ikili<string, string>(uno.Id, Isl_Hesap.ver_id_defterWalyutasinin(uno.Id))).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    // Quantity-weighted average per product: 10 units at 2.00 and 30 at 3.00 give
                    // (20 + 90) / 40 = 2.75, rounded to 4 decimals. A group whose quantities sum
                    // to zero raises DivideByZeroException.
                    prc.GroupBy(uno => uno.UrunId).DoForEach(grp =>
                    {
                        var walyutayLiss = grp.Select(topar => dicAllBooksWithCurrencies[topar.hesapId]).Distinct().ToList();
                        Decimal Overall_average_buying_unit_cost;

                        // When all purchases of a product share one currency, that currency's
                        // prices are averaged: esasOlcu_FiyatBiri when it is
                        // OrtElz.IdSluj.Walyuta, orj_fyt_biri_anaolc otherwise. With several
                        // currencies, esasOlcu_FiyatBiri is averaged and the first currency found
                        // is stored.
                        if (walyutayLiss.Count == 1)
                        {
                            if (walyutayLiss[0] == OrtElz.IdSluj.Walyuta)
                            {
                                Overall_average_buying_unit_cost = (grp.Sum(topar => topar.esasOlcu_FiyatBiri * topar.esasOlcu_SayisiToplam) / grp.Sum(topar => topar.esasOlcu_SayisiToplam)).fnRoundTheNumber(4);

                                dic_purchases.Add(grp.Key, new Ikili<string, decimal>(walyutayLiss[0], Overall_average_buying_unit_cost));

                                return;
                            }

                            Overall_average_buying_unit_cost = (grp.Sum(topar => topar.orj_fyt_biri_anaolc * topar.esasOlcu_SayisiToplam) / grp.Sum(topar => topar.esasOlcu_SayisiToplam)).fnRoundTheNumber(4);

                            dic_purchases.Add(grp.Key, new Ikili<string, decimal>(walyutayLiss[0], Overall_average_buying_unit_cost));

                            return;
                        }

                        Overall_average_buying_unit_cost = (grp.Sum(topar => topar.esasOlcu_FiyatBiri * topar.esasOlcu_SayisiToplam) / grp.Sum(topar => topar.esasOlcu_SayisiToplam)).fnRoundTheNumber(4);
                        dic_purchases.Add(grp.Key, new Ikili<string, decimal>(walyutayLiss[0], Overall_average_buying_unit_cost));
                    });
                }
                #endregion
            });

            // Starts with all requested product ids; each product that yields a row is removed, so
            // what remains are the products without movements that feed the zero rows.
            var h = new HashSet<string>(hsUrunler.DerinKopyaJson());

            // Rewrites extra-unit rows in place to the main unit: the id becomes the main unit,
            // the quantity becomes the base-unit total and the ratio becomes 1. Rows already at
            // ratio 1 are left alone.
            if (par.isAnaOlcude)
            {
                foreach (var ai in lstAkislar)
                {
                    if (ai.ekOlcu_TemeleOrani == 1.M())
                        continue;

                    ai.ekOlcu_Id = Kesh.Get._anaOlcId(ai.UrunId);
                    ai.ekOlcu_Sayisi = ai.esasOlcu_SayisiToplam;
                    ai.ekOlcu_TemeleOrani = 1.M();
                }
            }

            // The "median" is computed as a quantity-weighted mean of unit prices per product,
            // over all rows or only non-promo rows. A product whose rows are all promos then gets
            // no entry, and its rows keep the SORAG placeholder.
            if (par.medianUnitPriceOption != Tipler.enMalAkisi_MedianUnitPrice.NoMedianUnitPrice.Degeri())
            {
                var _akishier = lstAkislar.Select(akish => akish);
                if (par.medianUnitPriceOption == Tipler.enMalAkisi_MedianUnitPrice.MedianUniPriceWithoutPromos.Degeri())
                {
                    _akishier = lstAkislar.Where(akish => akish.IsPromo == false);
                }
                var _groupsByUrun = _akishier.GroupBy(akish => akish.UrunId).Select(g => g);

                foreach (var MEDIANING in _groupsByUrun)
                {
                    // Adds a placeholder entry, which the branches below always overwrite.
                    if (!sc11_medianPrice.ContainsKey(MEDIANING.Key))
                    {
                        sc11_medianPrice.Add(MEDIANING.Key, new Ikili<decimal?, string>(null, OrtElz.SORAG));
                    }
                    // If any row's base price differs from its original-currency price, the
                    // original prices are averaged and formatted with OrtElz.IdSluj.Defter.
                    // Otherwise base prices are used and formatted with the first row's book. The
                    // stored decimal stays unrounded; only the text is rounded to 4 decimals.
                    if (MEDIANING.Any(akish => akish.esasOlcu_FiyatBiri != akish.orj_fyt_biri_anaolc))
                    {
                        var _basahySummasy = MEDIANING.Sum(akish => akish.orj_fyt_biri_anaolc * akish.esasOlcu_SayisiToplam);
                        var _sayysySummasy = MEDIANING.Sum(akish => akish.esasOlcu_SayisiToplam);
                        String foBam = (_basahySummasy / _sayysySummasy).fnRoundTheNumber(4).ParayiFormatla(OrtElz.IdSluj.Defter);
                        sc11_medianPrice[MEDIANING.Key] = new Ikili<decimal?, string>(_basahySummasy / _sayysySummasy, foBam);
                    }
                    else
                    {
                        var _basahySummasy = MEDIANING.Sum(akish => akish.esasOlcu_FiyatBiri * akish.esasOlcu_SayisiToplam);
                        var _sayysySummasy = MEDIANING.Sum(akish => akish.esasOlcu_SayisiToplam);
                        String foBam = (_basahySummasy / _sayysySummasy).fnRoundTheNumber(4).ParayiFormatla(MEDIANING.First().hesapId);
                        sc11_medianPrice[MEDIANING.Key] = new Ikili<decimal?, string>(_basahySummasy / _sayysySummasy, foBam);
                    }
                }
            }

            if (par.isGruplaUrunleriIsteniyor)
            {
                List<Ikili<string, List<vwHarytHereketi>>> _grup_akishlar = new List<Ikili<string, List<vwHarytHereketi>>>();
                // Only HarytBahasynaGora (product and unit price) and HarydaGora (product) fill
                // _grup_akishlar; any other value leaves it empty, so no grouped rows are
                // produced.
                Tipler.enAkisGroupByTipi _gerek = (Tipler.enAkisGroupByTipi)par.groupByWhat;
                if (_gerek == Tipler.enAkisGroupByTipi.HarytBahasynaGora)
                {
                    lstAkislar.
                    GroupBy(akish => new { akish.UrunId, akish.esasOlcu_FiyatBiri }).
                    Select(g => g).DoForEach(g =>
                    {
                        _grup_akishlar.Add(new Ikili<string, List<vwHarytHereketi>>(g.Key.UrunId, g.ToList()));
                    });
                }
                else if (_gerek == Tipler.enAkisGroupByTipi.HarydaGora)
                {
                    lstAkislar.
                    GroupBy(akish => akish.UrunId).
                    Select(g => g).DoForEach(g =>
                    {
                        _grup_akishlar.Add(new Ikili<string, List<vwHarytHereketi>>(g.Key, g.ToList()));
                    });
                }

                foreach (var akishca in _grup_akishlar)
                {
                    String urun_yerinde = akishca.Key;
                    h.Remove(urun_yerinde);
                    // One synthetic movement per group: quantities and totals are summed and the
                    // unit price is total over quantity. Example: quantities 2, 3 and 5 with
                    // totals 5, 7.5 and 12.5 give 10 units at 25 / 10 = 2.5. Terminal, warehouses,
                    // type and book are copied from the first row.
                    vwHarytHereketi _grpUnit = new vwHarytHereketi
                    {
                        UrunId = urun_yerinde,
                        esasOlcu_SayisiToplam = akishca.Value.Sum(bir => bir.esasOlcu_SayisiToplam)
                    };
                    _grpUnit.ekOlcu_Sayisi = _grpUnit.esasOlcu_SayisiToplam;
                    _grpUnit.Fiyat_Toplam = akishca.Value.Sum(bir => bir.Fiyat_Toplam);
                    _grpUnit.esasOlcu_FiyatBiri = (_grpUnit.Fiyat_Toplam / _grpUnit.esasOlcu_SayisiToplam).fnRoundTheNumber(4);
                    _grpUnit.TerminalId = akishca.Value.First().TerminalId;
                    // The customer is set to OrtElz.IdSluj.Kontragent and the date to
                    // yaramlylykTarihYok, because a grouped row mixes customers and dates.
                    _grpUnit.MustId = OrtElz.IdSluj.Kontragent;
                    _grpUnit.depoDAN = akishca.Value.First().depoDAN;
                    _grpUnit.depoYA = akishca.Value.First().depoYA;
                    _grpUnit.ekOlcu_Id = Kesh.Get._anaOlcId(urun_yerinde);
                    _grpUnit.ekOlcu_TemeleOrani = 1.M();
                    _grpUnit.FaturaTipi = akishca.Value.First().FaturaTipi;
                    _grpUnit.FaturaTarihi = OrtElz.yaramlylykTarihYok;
                    _grpUnit.hesapId = akishca.Value.First().hesapId;

                    // For product-only grouping with a non-main unit requested, the quantity is
                    // expressed in the product's extra unit nearest to par.Id_Olcu. A unit with
                    // ratio 1 or a ratio of zero or below is ignored. Example: 10 base units with
                    // a ratio of 12 become 10 / 12 = 0.8333... of that unit.
                    if (_gerek == Tipler.enAkisGroupByTipi.HarydaGora && par.Id_Olcu != Tipler.enOlcuTipleri.AnaOlcu.Degeri())
                    {
                        var _ek = Isl_Urun.sluj_EkOlcuyuVer_BunaEnYakinOlani(Kesh.Get.Kopyasi<Urun>(_grpUnit.UrunId), par.Id_Olcu);
                        if (_ek.temeleOrani != 1.M() && _ek.temeleOrani > 0.M())
                        {
                            _grpUnit.ekOlcu_Id = _ek.olcuId;
                            _grpUnit.ekOlcu_TemeleOrani = _ek.temeleOrani;
                            _grpUnit.ekOlcu_Sayisi = _grpUnit.esasOlcu_SayisiToplam / _ek.temeleOrani;
                        }
                    }

                    var bala_urun = new _rprUrun_MalAkisi(_grpUnit);
                    netije.Add(bala_urun);
                }
                // Orders by the product order from Kesh._Sirala, then by unit price. For
                // product-only grouping the order is replaced: largest base quantity first, with
                // product order breaking ties.
                var lstUrunler_Sirali = Kesh._Sirala(netije.Select(tek => tek.urunId).Distinct(), neAraniyor.Urun);
                netije = netije.OrderBy(tek => lstUrunler_Sirali.IndexOf(tek.urunId)).ThenBy(tek => tek.fiyat_Biri).ToList();
                if (_gerek == Tipler.enAkisGroupByTipi.HarydaGora)
                {
                    netije = netije.OrderByDescending(bir => bir.AkisBu.esasOlcu_SayisiToplam).ThenBy(bir => lstUrunler_Sirali.IndexOf(bir.urunId)).ToList();
                }
            }
            else
            {
                // Ungrouped rows are sorted by invoice (newest first, then code), by book name or
                // by customer list order, then by date. For any other value, including AsIs, the
                // newest-first order of the query is kept. Ids missing from an index list get -1
                // and come first.
                if (par.groupByWhat == Tipler.enAkisGroupByTipi.FakturaGora.Degeri())
                {
                    lstAkislar = lstAkislar.OrderByDescending(bir => bir.FaturaTarihi).ThenBy(bir => bir.FaturaKoduTxt).ToList();
                }
                else if (par.groupByWhat == Tipler.enAkisGroupByTipi.DepdereGora.Degeri())
                {
                    var ind_liste = Kesh.Core.ver_LST_yi<Hesap>().OrderBy(bir => bir.Adi).Select(bir => bir.Id).ToList();
                    lstAkislar = lstAkislar.OrderBy(bir => ind_liste.IndexOf(bir.hesapId)).ThenBy(bir => bir.FaturaTarihi).ToList();
                }
                else if (par.groupByWhat == Tipler.enAkisGroupByTipi.MusderaGora.Degeri())
                {
                    var ind_liste = Kesh.Core.ver_LST_yi<Kontragent>().Select(bir => bir.Id).ToList();
                    lstAkislar = lstAkislar.OrderBy(bir => ind_liste.IndexOf(bir.MustId)).ThenBy(bir => bir.FaturaTarihi).ToList();
                }
                foreach (var akish in lstAkislar)
                {
                    // The product is removed from the zero-row candidates before the
                    // cheaper/pricier filter, so a product whose rows are all filtered out gets no
                    // zero row either.
                    h.Remove(akish.UrunId);
                    _rprUrun_MalAkisi bu = new _rprUrun_MalAkisi(akish);
                    bool _chk = true;
                    // Only sales (CIKAN_SATILAN) are compared with a reference price; every other
                    // row is always kept.
                    if (akish.FaturaTipi == Tipler.enFatTipi.CIKAN_SATILAN.Degeri())
                    {
                        Tipler.enSalePricePricierCheaper vurgu = Tipler.enSalePricePricierCheaper.SamePrice;
                        // The reference is the card sale price unless the minimum sale price or
                        // the base purchase price was chosen (after the permission fallback
                        // above). A reference of zero or below leaves the row at SamePrice with no
                        // difference values.
                        decimal refPrice = akish.kart_urun_satish_fiyati;
                        if (par.referansFiyatUcuzPahaliIcin == Tipler.enUrunHangiFiyati.minimum_satis_fiyati.Degeri())
                        {
                            refPrice = akish.kart_urun_minimum_satish_fiyati;
                        }
                        else if (par.referansFiyatUcuzPahaliIcin == Tipler.enUrunHangiFiyati.temel_alis_fiyati.Degeri())
                        {
                            refPrice = akish.kart_urun_alish_fiyati;
                        }
                        if (refPrice > 0.M())
                        {
                            decimal a = akish.esasOlcu_FiyatBiri;
                            if (a == refPrice) vurgu = Tipler.enSalePricePricierCheaper.SamePrice;
                            else if (a > refPrice) vurgu = Tipler.enSalePricePricierCheaper.Pricier;
                            else if (a < refPrice) vurgu = Tipler.enSalePricePricierCheaper.Cheaper;

                            if (akish.esasOlcu_FiyatBiri != refPrice)
                            {
                                // Example: reference 10, sale price 8, quantity 5 gives (8 - 10) *
                                // 5 = -10. The percentage is taken from the absolute difference
                                // against refPrice and made negative when the sale is cheaper, so
                                // the subtract form of the discount text is chosen.
                                bu.temelSatisFiyataGoreFark_Toplam = (akish.esasOlcu_FiyatBiri - refPrice) * akish.esasOlcu_SayisiToplam;
                                bu.temelSatisFiyataGoreFark_Yuzde = YrdStrFormat.fnToPercentage(Math.Abs(akish.esasOlcu_FiyatBiri - refPrice), refPrice, 2);
                                if (refPrice > akish.esasOlcu_FiyatBiri)
                                {
                                    bu.temelSatisFiyataGoreFark_Yuzde = YrdStrFormat.fnNegate(bu.temelSatisFiyataGoreFark_Yuzde);
                                }

                                if (bu.temelSatisFiyataGoreFark_Yuzde < 0.M())
                                {
                                    bu.sluj_temelSatisFiyataGore_FarkYuzde = Isl_Fatura.toSlujDiscount(Math.Abs(bu.temelSatisFiyataGoreFark_Yuzde), Tipler.enAddSubtract.subtract.Degeri());
                                }
                                else
                                {
                                    bu.sluj_temelSatisFiyataGore_FarkYuzde = Isl_Fatura.toSlujDiscount(Math.Abs(bu.temelSatisFiyataGoreFark_Yuzde), Tipler.enAddSubtract.add.Degeri());
                                }
                            }
                        }

                        #region Vurgular
                        // Cheaper sales get renk_kirmizi and pricier ones renk_sari; same-price
                        // sales keep the empty colour.
                        if (vurgu == Tipler.enSalePricePricierCheaper.Cheaper)
                        {
                            bu.sluj_fon_rengi = OrtElz.renk_kirmizi;
                        }
                        else if (vurgu == Tipler.enSalePricePricierCheaper.Pricier)
                        {
                            bu.sluj_fon_rengi = OrtElz.renk_sari;
                        }

                        // When a specific class is requested, only sales of that class are kept;
                        // SamePrice rows include sales whose reference price was zero or below.
                        var gerek = (Tipler.enSalePricePricierCheaper)par.ucuzPahaliSatishHangilerGosterilsin;
                        if (gerek != Tipler.enSalePricePricierCheaper.All)
                        {
                            _chk = (gerek == vurgu);
                        }
                        #endregion
                    }
                    if (_chk) netije.Add(bu);
                }
            }

            // YoklarGosterilsinAs0 appends a zero row for every requested product without rows, in
            // Kesh._Sirala order. The zero rows use the first invoice type in the filter, which
            // the lambda above may have derived, or CIKAN_BASKA when the filter is empty.
            if (par.hareketiVarlarYoklar == Tipler.enMalAkisiVarlarYoklar.YoklarGosterilsinAs0.Degeri())
            {
                if (h.isVarElemanBunda())
                {
                    Int64 tip = Tipler.enFatTipi.CIKAN_BASKA.Degeri();

                    if (filtre_tiplerFatura.isVarElemanBunda())
                    {
                        tip = filtre_tiplerFatura.First();
                    }
                    Kesh._Sirala(h, neAraniyor.Urun).ForEach(
                        urun_id =>
                        {
                            vwHarytHereketi akis = Isl_MalAkisi.fnVer0hareketi(urun_id, tip);
                            netije.Add(new _rprUrun_MalAkisi(akis));
                        });
                }
            }
            else if (par.hareketiVarlarYoklar == Tipler.enMalAkisiVarlarYoklar.SadeceYokOlanlar.Degeri())
            {
                // SadeceYokOlanlar drops all real rows and returns only the zero rows for products
                // without movements.
                netije.Clear();
                if (h.isVarElemanBunda())
                {
                    Int64 tip = Tipler.enFatTipi.CIKAN_BASKA.Degeri();

                    if (filtre_tiplerFatura.isVarElemanBunda())
                    {
                        tip = filtre_tiplerFatura.First();
                    }
                    Kesh._Sirala(h, neAraniyor.Urun).ForEach(
                        urun_id =>
                        {
                            vwHarytHereketi akis = Isl_MalAkisi.fnVer0hareketi(urun_id, tip);
                            netije.Add(new _rprUrun_MalAkisi(akis));
                        });
                }
            }

            // The median and purchase averages are looked up by product for every row, zero rows
            // included, so a product without movements in the period can still show an average
            // purchase price.
            foreach (var ich in netije)
            {
                if (sc11_medianPrice.ContainsKey(ich.urunId))
                {
                    ich.sluj_medianUnitPriceForFilter = sc11_medianPrice[ich.urunId].Key;
                    ich.sluj_medianUnitPrice = sc11_medianPrice[ich.urunId].Value;
                }

                if (dic_purchases.ContainsKey(ich.urunId))
                {
                    ich.sluj_averagePurchasePrice = dic_purchases[ich.urunId];
                }
            }

            return netije;
        }
        #endregion

        /// <summary>
        /// Writes the real-sales workbook. It reads valid sales and refunds for the chosen
        /// products, nets each product, book and customer group through _SatisIadeFarki and then
        /// builds, in order: a detail sheet, a pivot sheet, a per-book price breakdown, optional
        /// customer blocks, a product sheet with book and customer columns, customer totals, per
        /// book and customer product totals, and one block per invoice. Each stage reports
        /// progress, and processing stops on the error results shown.
        /// </summary>
        public static async Task fnHakikiSatislar(vmRapor_TEK_Par_Urun_MalAkisi parBunlar)
        {
            #region Netijelik Ürünleri Tassyklamak
            List<String> liste_urun_istenen = new List<string>();
            // Requested product ids in Kesh._Sirala order; that order also drives the zero rows
            // and the product order on the book sheet.
            parBunlar.Urunler.DoIfNotNull(_par => liste_urun_istenen = Kesh._Sirala(_par.GenelSonucListesi, neAraniyor.Urun));

            if (parBunlar.Urunler == null || liste_urun_istenen.isYokElemanBunda())
            {
                // Without products nothing is read: the error goes through isHaltProcessingNeeded
                // and the method returns.
                await UzantilarOrtak.isHaltProcessingNeeded(Obnero.Ortak._IslemSonucu.fnCiktiHata(Dil.klYazi.ilkBilenSaylan(neAraniyor.Urun)), true);
                return;
            }
            #endregion

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            #region PRE Sale/Refund Difference Hareketleri Vermek
            List<vwHarytHereketi> lstAkislar = null;
            List<_SatisIadeFarki> _lst_satisIadeFarki = null;
            // Read before any work is done: with YoklarGosterilsinAs0, requested products that end
            // up with no rows still get a zero row.
            bool do_count_sifir_olanlari = parBunlar.hareketiVarlarYoklar == Tipler.enMalAkisiVarlarYoklar.YoklarGosterilsinAs0.Degeri();
            #endregion

            #region 1 - Barlary Getirmek

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.common_nowReadingDataFromDb);
            lstAkislar = await Task.Run(() =>
            {
                var okunan_hareketler = new List<vwHarytHereketi>();
                // The database read runs on a worker thread. A date bound is applied only when it
                // is not DateTime.MinValue or MaxValue, so an open-ended period filters on one
                // side only.
                YerliDb.DoDatabaseJob(dCon =>
                {
                    var srg = dCon.Table<vwHarytHereketi>();
                    YerliDb.tbl_IdlerTmp.fnDeleteAll(dCon);
                    OrtElz.TarihleriSirala(parBunlar.TarihBas, parBunlar.TarihSon).DoIfNotNull(tarihler =>
                    {
                        if (!tarihler.Item1.isMaxOrMinDateTime())
                        {
                            srg = srg.Where(bir => bir.FaturaTarihi >= tarihler.Item1);
                        }
                        if (!tarihler.Item2.isMaxOrMinDateTime())
                        {
                            srg = srg.Where(bir => bir.FaturaTarihi <= tarihler.Item2);
                        }
                    });
                    // Only rows with isYanlis equal to 0 are read, and only the two types that
                    // _SatisIadeFarki nets against each other: sales (CIKAN_SATILAN) and refunds
                    // (GIREN_IADEEDILEN).
                    srg = srg.
                    Where(bir => bir.isYanlis == 0).
                    Where(bir => bir.FaturaTipi == (long)Tipler.enFatTipi.CIKAN_SATILAN || bir.FaturaTipi == (long)Tipler.enFatTipi.GIREN_IADEEDILEN);
                    {
                        List<String> depderler = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, parBunlar.parDepder);
                        if (depderler.isVarElemanBunda()) srg = srg.Where(bir => depderler.Contains(bir.hesapId));
                    }
                    {
                        List<String> ambars = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, parBunlar.parAmbardan);
                        if (ambars.isVarElemanBunda()) srg = srg.Where(akis => ambars.Contains(akis.depoDAN));
                    }
                    srg = Helper_Sqlite._fn_vwMalAkishi_Filtre_Urun(dCon, srg, liste_urun_istenen);
                    // The customer filter applies only when a customer selection exists; a null
                    // selection keeps every customer.
                    parBunlar.Musderiler.DoIfNotNull(msd => srg = Helper_Sqlite._fn_vwMalAkishi_Filtre_Must(dCon, srg, msd.GenelSonucListesi));

                    okunan_hareketler = srg.OrderBy(bir => bir.FaturaTarihi).ToList();

                    // A positive threshold turns every non-promo row priced below it into a promo
                    // row. This changes the loaded objects only, not the database, and every later
                    // stage sees them as promos.
                    if (parBunlar.par_HakikiSatis_BundanUcuzlariPromoSayi > 0.M())
                    {
                        var li = parBunlar.par_HakikiSatis_BundanUcuzlariPromoSayi;
                        foreach (var saty in okunan_hareketler)
                        {
                            if (saty.IsPromo == false && saty.esasOlcu_FiyatBiri < li) saty.IsPromo = true;
                        }
                    }
                });
                return okunan_hareketler;
            });
            #endregion

            // With no rows the error goes through isHaltProcessingNeeded, and processing continues
            // unless it returns true.
            if (lstAkislar.Count == 0)
            {
                if (await UzantilarOrtak.isHaltProcessingNeeded(Obnero.Ortak._IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_SPC(enYazilar.rpr_Excele_KayitEdilecekBilgiYok) + Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_shertlereGabatGelyanSatyshTapylmady, false)), false))
                {
                    return;
                }
            }
            await Obnero.Ortak.OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.UI_Rpr_MalAkisi_hakykySatys_satisIadeFarklariHesaplaniyor);

            #region 2 - Sale-Refund Fark Hesaplama

            // Groups by product, book and customer so each _SatisIadeFarki can net the refunds of
            // one customer on one book against that customer's sales; groups are ordered by
            // product id.
            _lst_satisIadeFarki = await Task.Run(() =>
            {
                return lstAkislar.DerinKopyaJson_PagedListMethod(300).
                GroupBy(tek => new _SatisIadeFarki.Anahtar(tek.UrunId, tek.hesapId, tek.MustId)).OrderBy(bir => bir.Key.Id_Urun).
                Select(tekGrup => new _SatisIadeFarki(tekGrup.Key, tekGrup.ToList())).ToList();
            });
            #endregion

            if (_lst_satisIadeFarki.isYokElemanBunda())
            {
                if (await UzantilarOrtak.isHaltProcessingNeeded(Obnero.Ortak._IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_SPC(enYazilar.rpr_Excele_KayitEdilecekBilgiYok) + Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_shertlereGabatGelyanSatyshTapylmady, false)), false))
                {
                    return;
                }
            }

            #region 4 - Faýl Açmak
            // A null file name means no file was chosen; the wait window is stopped and nothing is
            // written.
            var dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
            if (dosya_adi == null)
            {
                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                return;
            }

            #endregion

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.UI_RprOrtak_raporHazirlaniyor);

            #region 5 - Bildiryş
            var _progressReporter = Obnero.Ortak.OrtElz.verIProgressReporter;
            #endregion

            #region 6 - Excele Kayýt

            // The whole workbook is built on a worker thread, and its result, a save result or an
            // error, is passed to isHaltProcessingNeeded.
            await UzantilarOrtak.isHaltProcessingNeeded(await Task.Run(async () =>
                {
                    // The using block disposes the workbook helper once the file has been saved or
                    // an error has been returned.
                    using (Helper_Epp.ForSyncfusionExel temel = Helper_Epp.verBlankSyncfusionXlsIO(true))
                    {
                        var _lstSatirlar = new List<vwHarytHereketi>();
                        // fnHesapla must run on each difference object before its sale and promo
                        // result lists are read; the two lists together form the rows of every
                        // summary sheet.
                        foreach (var bir in _lst_satisIadeFarki)
                        {
                            bir.fnHesapla();
                            _lstSatirlar.AddRange(bir.Netije_Satys_Tapawudy);
                            _lstSatirlar.AddRange(bir.Netije_Promo_Tapawudy);
                        }

                        if (_lstSatirlar.isYokElemanBunda())
                        {
                            return Obnero.Ortak._IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_SPC(enYazilar.rpr_Excele_KayitEdilecekBilgiYok) + Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_shertlereGabatGelyanSatyshTapylmady, false));
                        }

                        // Zero rows are added only for requested products that have no netted row;
                        // they use CIKAN_BASKA as their type.
                        if (do_count_sifir_olanlari)
                        {
                            HashSet<String> olan_urunler = new HashSet<String>(_lstSatirlar.Select(tek => tek.UrunId));
                            liste_urun_istenen.Where(tek => !olan_urunler.Contains(tek)).DoForEach(urun_id =>
                            {
                                vwHarytHereketi urun_sifir = Isl_MalAkisi.fnVer0hareketi(urun_id, Tipler.enFatTipi.CIKAN_BASKA.Degeri());
                                _lstSatirlar.Add(urun_sifir);
                            });
                        }

                        List<String> lstUrunler_Sirali = Kesh._Sirala(_lstSatirlar.Select(bir => bir.UrunId), neAraniyor.Urun);
                        List<String> lstMustler_Sirali = Kesh._Sirala(_lstSatirlar.Select(bir => bir.MustId), neAraniyor.Musteri);
                        List<String> lstDepderler_Sirali = Kesh._Sirala(_lstSatirlar.Select(bir => bir.hesapId), neAraniyor.Hesap);
                        List<String> lstAmbarlar_Sirali = Kesh._Sirala(_lstSatirlar.Select(bir => bir.depoDAN), neAraniyor.Depo);

                        #region Maģetka
                        // Detail sheet, one line per netted row. Quantities are split into
                        // non-promo and promo columns by IsPromo. The total column counts only
                        // non-promo rows, so promo quantity carries no value.
                        var _buRapor = new TekExcelRaporu<vwHarytHereketi>(2, 1, false);
                        _buRapor.fnEkleStatikBilgi(Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_hemmeSatyshlarWePromolar_Satys_Wozwrat, false), 1, 1, true, false);

                        // This column writes the SORAG placeholder on every row.
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytKody1, "UI_Rpr_MalAkisi_hakykySatys_harytKody1", (vwHarytHereketi x) => OrtElz.SORAG);
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytKody2, "UI_Rpr_MalAkisi_hakykySatys_harytKody2", (vwHarytHereketi x) => Kesh.Get._code<Urun>(x.UrunId)).formatAsText();
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytBarkody, "UI_Rpr_MalAkisi_hakykySatys_harytBarkody", (vwHarytHereketi x) => Kesh.Get._barcode(x.UrunId)).formatAsText();
                        // thu_00 to thu_04 are kept because the pivot below refers to their
                        // headers.
                        var thu_00 = _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytAdy, "UI_Rpr_MalAkisi_hakykySatys_harytAdy", (vwHarytHereketi x) => Kesh.Get._name<Urun>(x.UrunId)).formatAsText();
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_promomy, "UI_Rpr_MalAkisi_hakykySatys_promomy", (vwHarytHereketi x) => Helper_Excel.Bool_To_Excel(x.IsPromo));

                        // Adds one text column per special product code, numbered 1 to 5, each
                        // read through Kesh.Get._ozelKod.
                        OrtElz.DoForEach(Enumerable.Range(1, 5), ind =>
                        {
                            _buRapor.fnEkleBilgiOkuyucu(Dil.klYazi.fnOzelKodAdi(ind), "UI_Frm_Urun_OzelKodlar_Genel" + ind, (vwHarytHereketi x) => Kesh.Get._ozelKod(x.UrunId, ind)).formatAsText();
                        });

                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, "date_dateOfEvent_generally", (vwHarytHereketi x) => x.FaturaTarihi.Date).formatAsDate_dd_MM_yyyy();
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.time_timeOfEvent, "time_timeOfEvent", (vwHarytHereketi x) => x.FaturaTarihi.ToString("HH:mm")).formatAsText();
                        _buRapor.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Kodu<Hesap>(), "common_label_codeOfcommon_bookSingular", (vwHarytHereketi x) => Kesh.Get._code<Hesap>(x.hesapId)).formatAsText();
                        var thu_01 = _buRapor.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Adi<Hesap>(), "common_label_namecommon_bookSingular", (vwHarytHereketi tekAkis) => Kesh.Get._name<Hesap>(tekAkis.hesapId)).formatAsText();
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, "common_warehouseSingular", (vwHarytHereketi tekAkis) => Kesh.Get._name<Depo>(tekAkis.depoDAN).SafeString());
                        _buRapor.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Adi<Kontragent>(), "common_label_namecommon_customerSingular", (vwHarytHereketi tekAkis) => Kesh.Get._name<Kontragent>(tekAkis.MustId)).formatAsText();
                        _buRapor.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Kodu<Kontragent>(), "common_label_codeOfcommon_customerSingular", (vwHarytHereketi tekAkis) => Kesh.Get._code<Kontragent>(tekAkis.MustId)).formatAsText();
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Agent_rayony, "UI_Frm_Agent_rayony", (vwHarytHereketi tekAkish) => Kesh.Get.Tek<Kontragent>(tekAkish.MustId).rayon_ozi.SafeString()).formatAsText();
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Agent_SynpyKlasy, "UI_Frm_Agent_SynpyKlasy", (vwHarytHereketi tekAkish) => Kesh.Get.Tek<Kontragent>(tekAkish.MustId).customer_class.SafeString()).formatAsText();
                        var thu_02 = _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_satyshSany, "UI_Rpr_MalAkisi_hakykySatys_satyshSany", (vwHarytHereketi tekAkis) => tekAkis.IsPromo == false ? tekAkis.sluj_raporActualMiktar : 0.M());
                        var thu_03 = _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_promoSany, "UI_Rpr_MalAkisi_hakykySatys_promoSany", (vwHarytHereketi tekAkis) => tekAkis.IsPromo == true ? tekAkis.sluj_raporActualMiktar : 0.M());
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.common_measureUnitOf, "common_measureUnitOf", (vwHarytHereketi tekAkis) => Kesh.Get._name<Olcu_Birimi>(Kesh.Get._anaOlcId(tekAkis.UrunId)));
                        var thu_04 = _buRapor.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_unitPrice, "price_priceSingular_unitPrice", (vwHarytHereketi tekAkis) => tekAkis.esasOlcu_FiyatBiri);
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.price_totalPrice_generally, "price_totalPrice_generally", (vwHarytHereketi tekAkis) => tekAkis.IsPromo == false ? tekAkis.esasOlcu_FiyatBiri * tekAkis.sluj_raporActualMiktar : 0.M());

                        #region ikili info
                        _buRapor.fnEkleBilgiOkuyucu(OrtElz.paraAdi + OrtElz.Baska.sutunParaAdi, "paraAdisutunParaAdi", (vwHarytHereketi tekAkis) => OrtElz.paraAdi.SafeString());
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_bellikFaturanin, "UI_Rpr_MalAkisi_bellikFaturanin", (vwHarytHereketi tekAkis) => tekAkis.FaturaBellik.SafeString());
                        _buRapor.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_bellikBuKalemin, "UI_Rpr_MalAkisi_bellikBuKalemin", (vwHarytHereketi tekAkis) => tekAkis.Bellik.SafeString());
                        #endregion

                        // The range written here is the data source of the pivot cache below.
                        Syncfusion.XlsIO.IRange rng = Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(_buRapor, temel.worksheet, _lstSatirlar, true, true, true);
                        #endregion

                        #region Pivot sahypa
                        // Pivot sheet with products on rows and the summed non-promo and promo
                        // quantities as data. With par_HakikiSatis_SatisFiyataGoreGrupla, unit
                        // prices become a second row level and books become columns; otherwise
                        // books are the second row level.
                        var jcps = temel.fnEkleSayfa(Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_jemlenenGornushi, false));

                        var jemsebot_jemlenen = temel.workbook.PivotCaches.Add(rng);

                        var jcps_jemlenen = jcps.PivotTables.Add(OrtElz.EXCEL_PIVOT_TABLENAME, jcps[1, 1], jemsebot_jemlenen);

                        jcps_jemlenen.BuiltInStyle = PivotBuiltInStyles.PivotStyleDark20;

                        jcps_jemlenen.Fields[thu_00.Header].Axis = PivotAxisTypes.Row;
                        if (parBunlar.par_HakikiSatis_SatisFiyataGoreGrupla)
                        {
                            jcps_jemlenen.Fields[thu_04.Header].Axis = PivotAxisTypes.Row;
                            jcps_jemlenen.Fields[thu_01.Header].Axis = PivotAxisTypes.Column;
                        }
                        else
                        {
                            jcps_jemlenen.Fields[thu_01.Header].Axis = PivotAxisTypes.Row;
                        }
                        jcps_jemlenen.DataFields.Add(jcps_jemlenen.Fields[thu_02.Header], thu_02.Header, PivotSubtotalTypes.Sum);
                        jcps_jemlenen.DataFields.Add(jcps_jemlenen.Fields[thu_03.Header], thu_03.Header, PivotSubtotalTypes.Sum);

                        #endregion

                        _progressReporter.Report(Dil.klYazi.Anx(Dil.klYazi.Anx(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.common_wasProcessed), enYazilar.sahypa_01nji), OrtElz.VIRGUL), enYazilar.sahypa_02nji));

                        #region Defterlerin Raportý
                        Int32 SAHY = 2;
                        var jogab_jemleme = temel.fnEkleSayfa(Dil.klYazi.ToYazi(enYazilar.sahypa_03nji, false));
                        // Per book, product and unit price: non-promo rows with non-zero quantity
                        // are summed. Two rows of 3 and 2 units at 4 give toplamSayisi 5 and
                        // toplamTutar 20. Results are ordered by book id, then requested product
                        // order, then price.
                        var jamm_netije = _lstSatirlar.Where(tekFark => tekFark.IsPromo == false).Where(tekFark => tekFark.sluj_raporActualMiktar != 0).
                        GroupBy(tekFark => new { id_mususu = tekFark.hesapId, tekFark.UrunId, tekFark.esasOlcu_FiyatBiri }).
                        Select(g => new _DefterBazliHakikiSatis()
                        {
                            hesapId = g.Key.id_mususu,
                            urunId = g.Key.UrunId,
                            birimFiyati = g.Key.esasOlcu_FiyatBiri,
                            toplamSayisi = g.Sum(x => x.sluj_raporActualMiktar),
                            toplamTutar = g.Sum(x => x.sluj_raporActualMiktar * x.esasOlcu_FiyatBiri)
                        }).OrderBy(bir => bir.hesapId).
                        ThenBy(bir => liste_urun_istenen.IndexOf(bir.urunId)).ThenBy(bir => bir.birimFiyati).ToList();
                        // Same aggregation restricted to rows whose book passes isSlujId, but
                        // grouped by customer; the customer id is stored in the hesapId field of
                        // _DefterBazliHakikiSatis, which the customer blocks read back.
                        var jinslar_netije = _lstSatirlar.Where(tekFark => tekFark.IsPromo == false).Where(tekFark => tekFark.sluj_raporActualMiktar != 0)
                            .Where(tekFark => tekFark.hesapId.isSlujId())
                                .GroupBy(tekFark => new { id_mususu = tekFark.MustId, tekFark.UrunId, tekFark.esasOlcu_FiyatBiri }).
                        Select(g => new _DefterBazliHakikiSatis()
                        {
                            hesapId = g.Key.id_mususu,
                            urunId = g.Key.UrunId,
                            birimFiyati = g.Key.esasOlcu_FiyatBiri,
                            toplamSayisi = g.Sum(x => x.sluj_raporActualMiktar),
                            toplamTutar = g.Sum(x => x.sluj_raporActualMiktar * x.esasOlcu_FiyatBiri)
                        }).OrderBy(bir => bir.hesapId).
                        ThenBy(bir => liste_urun_istenen.IndexOf(bir.urunId)).ThenBy(bir => bir.birimFiyati).ToList();

                        // Keeps only ids present in the cached book and customer lists and orders
                        // them by display name, which sets the order of the blocks on the sheets.
                        List<String> _hesaplar = jamm_netije.Select(bir => bir.hesapId).Distinct().ToList();
                        _hesaplar = Kesh.Core.ver_LST_yi<Hesap>().Where(bir => _hesaplar.Contains(bir.Id)).OrderBy(bir => bir.I_sluj_Adi).Select(bir => bir.Id).ToList();

                        List<String> _mustler = jinslar_netije.Select(bir => bir.hesapId).Distinct().ToList();
                        _mustler = Kesh.Core.ver_LST_yi<Kontragent>().Where(bir => _mustler.Contains(bir.Id)).OrderBy(bir => bir.I_sluj_Adi).Select(bir => bir.Id).ToList();
                        #region sahypa
                        // The separate customer sheet is created only when requested and when at
                        // least one such row exists.
                        if (parBunlar.par_HakikiSatis_NagtDepderdakiMusderileriAyriSayfadaGoster && jinslar_netije.isVarElemanBunda())
                        {
                            var jhpma = temel.fnEkleSayfa(Dil.klYazi.Anx_SPC(enYazilar.sahypa_03nji) + Dil.klYazi.inBrackets(2));
                            // Each customer gets a block at row SAHY, and its grand total is
                            // written one row below the block in the total column. SAHY then moves
                            // three rows past the block so the next block leaves a gap.
                            foreach (var mustBir in _mustler)
                            {
                                var dff = jinslar_netije.Where(bir => bir.hesapId == mustBir);
                                var _logrv = new TekExcelRaporu<_DefterBazliHakikiSatis>(SAHY, 1, true);
                                _logrv.fnEkleStatikBilgi(Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytlarNagtDepderdeHaysyBahalarBilenSatylypdyr, false), 1, 1, true, false);
                                _logrv.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Kodu<Kontragent>(), "common_label_codeOfcommon_customerSingular", (_DefterBazliHakikiSatis x) => Kesh.Get._code<Kontragent>(x.hesapId));
                                _logrv.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Adi<Kontragent>(), "common_label_namecommon_customerSingular", (_DefterBazliHakikiSatis x) => Kesh.Get._name<Kontragent>(x.hesapId));
                                _logrv.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytKody, "UI_Rpr_MalAkisi_hakykySatys_harytKody", (_DefterBazliHakikiSatis x) => Kesh.Get._code<Urun>(x.urunId));
                                _logrv.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytBarkody, "UI_Rpr_MalAkisi_hakykySatys_harytBarkody", (_DefterBazliHakikiSatis x) => Kesh.Get._barcode(x.urunId)).formatAsText();
                                _logrv.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytAdy, "UI_Rpr_MalAkisi_hakykySatys_harytAdy", (_DefterBazliHakikiSatis x) => Kesh.Get._name<Urun>(x.urunId));
                                _logrv.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, "common_quantity_generally", (_DefterBazliHakikiSatis x) => x.toplamSayisi);
                                _logrv.fnEkleBilgiOkuyucu(enYazilar.common_measureUnitOf, "common_measureUnitOf", (_DefterBazliHakikiSatis x) => Kesh.Get._name<Olcu_Birimi>(Kesh.Get._anaOlcId(x.urunId)));
                                _logrv.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_unitPrice, "price_priceSingular_unitPrice", (_DefterBazliHakikiSatis x) => x.birimFiyati);
                                TekExcelRaporu_Temel.TekExcelSutunu_Temel toplamTutarSutunu = _logrv.fnEkleBilgiOkuyucu(
                                    enYazilar.price_totalPrice_generally, "price_totalPrice_generally", (_DefterBazliHakikiSatis x) => x.toplamTutar);
                                _logrv.fnEkleBilgiOkuyucu(enYazilar.common_money_generally, "common_money_generally", (_DefterBazliHakikiSatis x) => OrtElz.paraAdi);

                                IRange rogs = Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(_logrv, jhpma, dff, true, true, true);
                                jhpma[rogs.End.Row + 1, toplamTutarSutunu.sutun_bunun].Value2 = dff.Sum(bir => bir.toplamTutar);
                                SAHY = rogs.End.Row + 3;
                            }
                        }
                        #endregion

                        #region Defterler
                        // SAHY is reset because the book blocks go to a different sheet than the
                        // customer blocks above.
                        SAHY = 2;
                        foreach (var depderBir in _hesaplar)
                        {
                            var dff = jamm_netije.Where(bir => bir.hesapId == depderBir);
                            var _logrv = new TekExcelRaporu<_DefterBazliHakikiSatis>(SAHY, 1, true);
                            _logrv.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, "common_bookSingular", (_DefterBazliHakikiSatis x) => Kesh.Get._iSlujAdi<Hesap>(x.hesapId));
                            _logrv.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytKody, "UI_Rpr_MalAkisi_hakykySatys_harytKody", (_DefterBazliHakikiSatis x) => Kesh.Get._code<Urun>(x.urunId));
                            _logrv.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytBarkody, "UI_Rpr_MalAkisi_hakykySatys_harytBarkody", (_DefterBazliHakikiSatis x) => Kesh.Get._barcode(x.urunId)).formatAsText();
                            _logrv.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytAdy, "UI_Rpr_MalAkisi_hakykySatys_harytAdy", (_DefterBazliHakikiSatis x) => Kesh.Get._name<Urun>(x.urunId));
                            _logrv.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, "common_quantity_generally", (_DefterBazliHakikiSatis x) => x.toplamSayisi);
                            _logrv.fnEkleBilgiOkuyucu(enYazilar.common_measureUnitOf, "common_measureUnitOf", (_DefterBazliHakikiSatis x) => Kesh.Get._name<Olcu_Birimi>(Kesh.Get._anaOlcId(x.urunId)));
                            _logrv.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_unitPrice, "price_priceSingular_unitPrice", (_DefterBazliHakikiSatis x) => x.birimFiyati);
                            TekExcelRaporu_Temel.TekExcelSutunu_Temel toplamTutarSutunu = _logrv.fnEkleBilgiOkuyucu(
                                enYazilar.price_totalPrice_generally, "price_totalPrice_generally", (_DefterBazliHakikiSatis x) => x.toplamTutar);
                            _logrv.fnEkleBilgiOkuyucu(enYazilar.common_money_generally, "common_money_generally", (_DefterBazliHakikiSatis x) => OrtElz.paraAdi);

                            IRange rng4 = Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(_logrv, jogab_jemleme, dff, true, true, true);
                            jogab_jemleme[rng4.End.Row + 1, toplamTutarSutunu.sutun_bunun].Value2 = dff.Sum(bir => bir.toplamTutar);
                            SAHY = rng4.End.Row + 3;
                        }

                        // The sheet title goes into cell 1,1 after the blocks are written, with
                        // wrapping turned off so it spans across columns.
                        Helper_Epp.YazString(jogab_jemleme[1, 1], Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytlarBuDepderlerdeHaysyBahalarBilenSatylypdyr, false), true);
                        jogab_jemleme[1, 1].CellStyle.WrapText = false;
                        #endregion

                        #endregion

                        _progressReporter.Report(Dil.klYazi.Anx(Dil.klYazi.Anx(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.common_wasProcessed), enYazilar.sahypa_03nji), OrtElz.VIRGUL), enYazilar.sahypa_03nji) + Dil.klYazi.inBrackets(2));

                        #region Hażirki Harytlara Toplumalar

                        Int32 sahy = 3, sütün = 1;
                        List<_HakikiSatis_TekUrun> lstUrunler_Toplumalii = new List<_HakikiSatis_TekUrun>();

                        var uddtin = temel.fnEkleSayfa(Dil.klYazi.ToYazi(enYazilar.sahypa_04nji, false));
                        List<String> lstUrun_Sirali = Kesh._Sirala(_lstSatirlar.Select(bir => bir.UrunId), neAraniyor.Urun);
                        List<String> lstHesap_Sirali = Kesh._Sirala(_lstSatirlar.Select(bir => bir.hesapId), neAraniyor.Hesap);

                        var daillir = new TekExcelRaporu<String>(sahy, sütün, true);
                        daillir.fnEkleStatikBilgi(Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytlardaNaceSatysVePromoBolupdyrMustVeDepdereGora, false), 1, 1, true, false);
                        daillir.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytKody, "UI_Rpr_MalAkisi_hakykySatys_harytKody", (String x) => Kesh.Get._code<Urun>(x)).formatAsText();
                        daillir.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytBarkody, "UI_Rpr_MalAkisi_hakykySatys_harytBarkody", (String x) => Kesh.Get._barcode(x)).formatAsText();
                        daillir.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_harytAdy, "UI_Rpr_MalAkisi_hakykySatys_harytAdy", (String x) => Kesh.Get._name<Urun>(x)).formatAsText();

                        // Collects one _HakikiSatis_TekUrun per product by feeding it every row of
                        // that product, then lists them in requested product order.
                        Dictionary<Object, _HakikiSatis_TekUrun> bunlar = new Dictionary<object, _HakikiSatis_TekUrun>();
                        foreach (vwHarytHereketi akis in _lstSatirlar)
                        {
                            String urun_id = akis.UrunId;
                            if (!bunlar.ContainsKey(urun_id))
                            {
                                bunlar.Add(urun_id, new _HakikiSatis_TekUrun(urun_id));
                            }
                            bunlar[urun_id].fnOlusturBundan(akis);
                        }
                        foreach (string urun_sira in lstUrunler_Sirali)
                        {
                            if (bunlar.ContainsKey(urun_sira))
                            {
                                lstUrunler_Toplumalii.Add(bunlar[urun_sira]);
                            }
                        }

                        #region Abstrakt Sütünler Açmak
                        // Nested map book, customer, product, rows. Each row is also filed under
                        // the CouchNoId customer key of its book, which gives a per-book total
                        // bucket. Levels are fetched through fnGetValMandatory and, as the Add
                        // calls show, created when missing.
                        var jales_by_DepBy_Must = new Dictionary<String, Dictionary<String, Dictionary<String, List<vwHarytHereketi>>>>();

                        foreach (var arak in _lstSatirlar)
                        {
                            jales_by_DepBy_Must.fnGetValMandatory(arak.hesapId).
                            fnGetValMandatory(arak.MustId).
                            fnGetValMandatory(arak.UrunId).Add(arak);

                            jales_by_DepBy_Must.fnGetValMandatory(arak.hesapId).fnGetValMandatory(OrtElz.CouchNoId).fnGetValMandatory(arak.UrunId).Add(arak);
                        }
                        foreach (var r1 in lstHesap_Sirali)
                        {
                            var jales_by_Must = jales_by_DepBy_Must[r1];

                            // Customers of this book in Kesh._Sirala order, with the CouchNoId
                            // total bucket placed first.
                            var x2 = Kesh._Sirala(jales_by_Must.Keys, neAraniyor.Musteri);
                            x2.Insert(0, OrtElz.CouchNoId);

                            TekExcelRaporu_Temel.TekExcelSutunu_Temel jag = null;

                            for (int i = 0; i < x2.Count; i++)
                            {
                                var elerr = x2[i];
                                var jesab_by_urün_deren = jales_by_Must[elerr];

                                // Created inside the loop so each column's lambda captures its own
                                // customer's product map; a single shared map would make every
                                // column show the last customer's figures.
                                var varOlanUrunler = new Dictionary<String, _HakikiSatis_Jemlenen_TekMust_TekUrun>();
                                // False only for the first block, the book total, and true for
                                // every customer block; the value goes to fnHide on each of the
                                // block's five columns.
                                bool yok_bolsa_0 = i != 0;

                                foreach (var jales_by in jesab_by_urün_deren)
                                {
                                    varOlanUrunler.Add(jales_by.Key, new _HakikiSatis_Jemlenen_TekMust_TekUrun(jales_by.Value));
                                }

                                var jad = daillir.fnEkleBilgiOkuyucu(Dil.klYazi.toAyriSatirlara(enYazilar.UI_Rpr_MalAkisi_hakykySatys_toplamSatisSayisi), "UI_Rpr_MalAkisi_hakykySatys_toplamSatisSayisi", (String x) =>
                                {
                                    // A missing product or a zero figure gives an empty cell
                                    // instead of 0. The promo amount column checks the promo
                                    // quantity rather than the amount.
                                    var jbk = varOlanUrunler.fnGetVal(x, null);
                                    if (jbk == null || jbk.Satis_Sayisi == 0.M()) return OrtElz.BOSH;
                                    return jbk.Satis_Sayisi;
                                }).fnHide(yok_bolsa_0);

                                daillir.fnEkleBilgiOkuyucu(
                                    Dil.klYazi.toAyriSatirlara(enYazilar.UI_Rpr_MalAkisi_hakykySatys_ortacaBaha), "UI_Rpr_MalAkisi_hakykySatys_ortacaBaha", (String x) =>
                                    {
                                        var jnew = varOlanUrunler.fnGetVal(x, null);
                                        if (jnew == null || jnew.Satis_FiyatOrtalama == 0.M()) return OrtElz.BOSH;
                                        return jnew.Satis_FiyatOrtalama;
                                    }).fnHide(yok_bolsa_0);
                                daillir.fnEkleBilgiOkuyucu(
                                    Dil.klYazi.toAyriSatirlara(enYazilar.UI_Rpr_MalAkisi_hakykySatys_summaSatysh), "UI_Rpr_MalAkisi_hakykySatys_summaSatysh", (String x) =>
                                    {
                                        var jnew = varOlanUrunler.fnGetVal(x, null);
                                        if (jnew == null || jnew.Satis_FiyatToplam == 0.M()) return OrtElz.BOSH;
                                        return jnew.Satis_FiyatToplam;
                                    }).fnHide(yok_bolsa_0);
                                daillir.fnEkleBilgiOkuyucu(
                                    enYazilar.common_promoSingular, "common_promoSingular", (String x) =>
                                    {
                                        var jnew = varOlanUrunler.fnGetVal(x, null);
                                        if (jnew == null || jnew.Promo_Sayisi == 0.M()) return OrtElz.BOSH;
                                        return jnew.Promo_Sayisi;
                                    }).fnHide(yok_bolsa_0);
                                daillir.fnEkleBilgiOkuyucu(Dil.klYazi.toAyriSatirlara(enYazilar.UI_Rpr_MalAkisi_hakykySatys_summaPromo), "UI_Rpr_MalAkisi_hakykySatys_summaPromo", (String x) =>
                                {
                                    var jnew = varOlanUrunler.fnGetVal(x, null);
                                    if (jnew == null || jnew.Promo_Sayisi == 0.M()) return OrtElz.BOSH;
                                    return jnew.Promo_FiyatToplam;
                                }).fnHide(yok_bolsa_0);

                                // The first column of the book-total block, held in jag, carries
                                // the two-level header: the book name merged across all of this
                                // book's blocks, five columns each.
                                if (i == 0)
                                {
                                    jag = jad;
                                }


                                // Every block's first column gets a header merged across its five
                                // columns: the book-total text for the CouchNoId block, the
                                // customer name otherwise.
                                jad.birUstununMergeSayisi = 5;
                                if (OrtElz.isNoId(elerr)) jad.birUstununYazisi = Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_buDefterinToplami, false);
                                else jad.birUstununYazisi = Kesh.Get._iSlujKAg(elerr);
                            }
                            jag.ikiUstununYazisi = Kesh.Get._iSlujAdi<Hesap>(r1);
                            jag.ikiUstununMergeSayisi = x2.Count * 5;
                        }
                        #endregion

                        // Writes one line per product in Kesh._Sirala order, then wraps and
                        // vertically centres row sahy - 1 of the Rows collection.
                        Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(daillir, uddtin, lstUrun_Sirali, true, true, true);
                        uddtin.Rows[sahy - 1].CellStyle.WrapText = true;
                        uddtin.Rows[sahy - 1].CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;

                        #endregion

                        _progressReporter.Report(Dil.klYazi.Anx_CLN(enYazilar.common_wasProcessed) + Dil.klYazi.ToYazi(enYazilar.sahypa_04nji, false));

                        #region Kliýentler Hakda Mälim

                        Int32 axmo = 2;
                        var jaboof = temel.fnEkleSayfa(Dil.klYazi.ToYazi(enYazilar.sahypa_05nji, false));

                        List<String> lstMust_Sirali_2 = Kesh._Sirala(_lstSatirlar.Select(bir => bir.MustId), neAraniyor.Musteri);

                        // One aggregate per customer over all netted rows, sale and promo alike,
                        // keyed by customer id for the two amount columns.
                        var dic_aralyk_urdusic_must = _lstSatirlar.GroupBy(bir => bir.MustId).Select(bir => new { Anahtar = bir.Key, Ozi = new _HakikiSatis_Jemlenen_TekMust_TekUrun(bir.ToList()) }).ToDictionary(iki => iki.Anahtar);

                        TekExcelRaporu<String> bidny = new TekExcelRaporu<String>(axmo, 1, true);
                        bidny.fnEkleStatikBilgi(Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_mustlereSummadaNaceSatysWePromoBolupdyr, false), 1, 1, true, false);
                        bidny.fnEkleBilgiOkuyucu(enYazilar.common_customerSingular, "common_customerSingular", (String x) => Kesh.Get._iSlujKAg(x));
                        bidny.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Agent_rayony, "UI_Frm_Agent_rayony", (String x) => Kesh.Get.Tek<Kontragent>(x).rayon_ozi.SafeString());
                        bidny.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Agent_SynpyKlasy, "UI_Frm_Agent_SynpyKlasy", (String x) => Kesh.Get.Tek<Kontragent>(x).customer_class.SafeString());
                        bidny.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_summaSatysh, "UI_Rpr_MalAkisi_hakykySatys_summaSatysh", (String x) => dic_aralyk_urdusic_must[x].Ozi.Satis_FiyatToplam);
                        bidny.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_summaPromo, "UI_Rpr_MalAkisi_hakykySatys_summaPromo", (String x) => dic_aralyk_urdusic_must[x].Ozi.Promo_FiyatToplam);
                        Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(bidny, jaboof, lstMust_Sirali_2, true, true, true);

                        #endregion

                        _progressReporter.Report(Dil.klYazi.Anx_CLN(enYazilar.common_wasProcessed) + Dil.klYazi.ToYazi(enYazilar.sahypa_05nji, false));
                        #region Faktura hereketleri

                        var janded = temel.fnEkleSayfa(Dil.klYazi.ToYazi(enYazilar.sahypa_06njy, false));
                        // Key per book and customer, with CouchNoId in the product slot; each
                        // value lists one aggregate per product in Kesh._Sirala product order.
                        var jesselu_sir_bunlar = new Dictionary<_SatisIadeFarki.Anahtar, List<_HakikiSatis_Jemlenen_TekMust_TekUrun>>();

                        List<String> _hesaps = Kesh._Sirala(_lstSatirlar.Select(bir => bir.hesapId), neAraniyor.Hesap);
                        List<String> _musts = Kesh._Sirala(_lstSatirlar.Select(bir => bir.MustId), neAraniyor.Musteri);
                        List<String> _urns = Kesh._Sirala(_lstSatirlar.Select(bir => bir.UrunId), neAraniyor.Urun);
                        foreach (var jdeof in _lstSatirlar.GroupBy(bir => bir.hesapId).ToList())
                        {
                            foreach (var jdel in jdeof.GroupBy(bir => bir.MustId).ToList())
                            {
                                var key = new _SatisIadeFarki.Anahtar(OrtElz.CouchNoId, jdeof.Key, jdel.Key);

                                var jesab_by_urün = jdel.GroupBy(bir => bir.UrunId).Select(grp => new _HakikiSatis_Jemlenen_TekMust_TekUrun(grp.ToList()) { UrunId = grp.Key }).OrderBy(bir => _urns.IndexOf(bir.UrunId)).ToList();

                                jesselu_sir_bunlar.fnGetValMandatory(key).AddRange(jesab_by_urün);
                            }
                        }

                        // Blocks follow the sorted book order, then the sorted customer order.
                        var jesselu_gows = jesselu_sir_bunlar.OrderBy(bir => _hesaps.IndexOf(bir.Key.Id_Hesap)).ThenBy(bir => _musts.IndexOf(bir.Key.Id_Must)).ToList();

                        Int32 naw = 3;
                        foreach (var jalaily in jesselu_gows)
                        {
                            var key = jalaily.Key;
                            var lstFats = jalaily.Value;

                            // Book and customer names go through the _IzinBazli lookups here,
                            // unlike the other sheets, which use the plain lookups.
                            var adiHesabin = Kesh.Get._iSlujAdi_IzinBazli<Hesap>(key.Id_Hesap);
                            var adiMustynyn = Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(key.Id_Must);

                            var jeni = new TekExcelRaporu<_HakikiSatis_Jemlenen_TekMust_TekUrun>(naw, 1, true);
                            var jurdu_hest = jeni.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, "common_bookSingular", (_HakikiSatis_Jemlenen_TekMust_TekUrun x) => adiHesabin);
                            jeni.fnEkleBilgiOkuyucu(enYazilar.common_skuProductSingular, "common_skuProductSingular", (_HakikiSatis_Jemlenen_TekMust_TekUrun x) => Kesh.Get._iSlujAdi<Urun>(x.UrunId));
                            jeni.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_satyshSany, "UI_Rpr_MalAkisi_hakykySatys_satyshSany", (_HakikiSatis_Jemlenen_TekMust_TekUrun x) => x.Satis_Sayisi);
                            jeni.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_ortacaBaha, "UI_Rpr_MalAkisi_hakykySatys_ortacaBaha", (_HakikiSatis_Jemlenen_TekMust_TekUrun x) => x.Satis_FiyatOrtalama);
                            jeni.fnEkleBilgiOkuyucu(enYazilar.UI_Rpr_MalAkisi_hakykySatys_promoSany, "UI_Rpr_MalAkisi_hakykySatys_promoSany", (_HakikiSatis_Jemlenen_TekMust_TekUrun x) => x.Promo_Sayisi);
                            TekExcelRaporu_Temel.TekExcelSutunu_Temel hses = jeni.fnEkleBilgiOkuyucu(
                                enYazilar.price_totalPrice_generally, "price_totalPrice_generally", (_HakikiSatis_Jemlenen_TekMust_TekUrun x) => x.Satis_FiyatToplam);

                            // The book column's upper header shows the customer, and the total
                            // column's upper header shows the sum of the block's sale totals.
                            jurdu_hest.birUstununYazisi = adiMustynyn;
                            jurdu_hest.birUstununMergeSayisi = 5;

                            hses.birUstununYazisi = lstFats.Sum(bir => bir.Satis_FiyatToplam);
                            Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(jeni, janded, lstFats, true, true, true);
                            // Moves past the block's lines plus four rows of headers and spacing.
                            naw += lstFats.Count + 4;
                        }

                        Helper_Epp.YazString(janded[1, 1], Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_mustlereDefterlerdeKacSatisOlmus, false), true);
                        janded[1, 1].CellStyle.WrapText = false;

                        #endregion

                        _progressReporter.Report(Dil.klYazi.Anx_CLN(enYazilar.common_wasProcessed) + Dil.klYazi.ToYazi(enYazilar.sahypa_06njy, false));

                        #region Aýry Fakturalar
                        var jeilki = temel.fnEkleSayfa(Dil.klYazi.ToYazi(enYazilar.sahypa_07nji, false));
                        Int32 jbweh = 3;

                        // The invoice sheet uses the raw sales and refunds, not the netted rows,
                        // including the promo flags set by the price threshold. They are ordered
                        // by book, customer, date, promo flag and product.
                        List<String> lstUrun_Fat = Kesh._Sirala(lstAkislar.Select(bir => bir.UrunId), neAraniyor.Urun);
                        List<String> lstHesap_Fat = Kesh._Sirala(lstAkislar.Select(bir => bir.hesapId), neAraniyor.Hesap);
                        List<String> lstMust_Fat = Kesh._Sirala(lstAkislar.Select(bir => bir.MustId), neAraniyor.Musteri);
                        var lstAkislar_Sirali = lstAkislar.OrderBy(bir => lstHesap_Fat.IndexOf(bir.hesapId)).ThenBy(bir => lstMust_Fat.IndexOf(bir.MustId)).ThenBy(bir => bir.FaturaTarihi).ThenBy(bir => bir.IsPromo).ThenBy(bir => lstUrun_Fat.IndexOf(bir.UrunId)).ToList();

                        // Book, customer, invoice, movements; SiraliSozluk keeps the order in
                        // which keys were first seen, so the sort above sets the order of the
                        // blocks.
                        var fatlar = new SiraliSozluk<String, SiraliSozluk<String, SiraliSozluk<String, List<vwHarytHereketi>>>>();
                        foreach (var fatAkis in lstAkislar_Sirali)
                        {
                            fatlar.verHokman(fatAkis.hesapId).verHokman(fatAkis.MustId).verHokman(fatAkis.FaturaId).Add(fatAkis);
                        }

                        int sayDefter = 0, toplamDefter = fatlar.Values.Count;
                        foreach (var defterFatlar in fatlar.Values)
                        {
                            sayDefter++;
                            int sayMust = 0, toplamMust = defterFatlar.Values.Count;
                            foreach (var mustFatlar in defterFatlar.Values)
                            {
                                sayMust++;
                                int sayFat = 0, toplamFat = mustFatlar.Values.Count;
                                foreach (var jasel in mustFatlar.Values)
                                {
                                    sayFat++;
                                    // The block header is built from the first movement of the
                                    // invoice: customer, date, type and payment type in brackets,
                                    // then the invoice note.
                                    var rabc = jasel.First();

                                    String belluá = Dil.klYazi.Anx_SPC(Kesh.Get._iSlujKAg(rabc.MustId)) +
                                                    Dil.klYazi.Anx_SPC(UzantilarOrtak.FormatlaTarihi(rabc.FaturaTarihi, false)) +
                                                    Dil.klYazi.Anx_SPC(OrtElz.inSqBrackets(OrtElz.PROBEL + Dil.klYazi.Anx_SPC(Dil.klYazi.FatTipi(rabc.FaturaTipi, false)) + Dil.klYazi.Anx_SPC(OrtElz.inBrackets(Dil.klYazi.FatOdemeTipi(rabc.FaturaOdemeTipi, false))))) +
                                                    Dil.klYazi.Anx_CLN(enYazilar.common_noteSingular_generally) + rabc.FaturaBellik;

                                    var jewslu_bilki = new TekExcelRaporu<vwHarytHereketi>(jbweh, 1, true);
                                    var jeweg_mal = jewslu_bilki.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, "common_bookSingular", (vwHarytHereketi x) => Kesh.Get._iSlujAdi<Hesap>(x.hesapId));
                                    jewslu_bilki.fnEkleBilgiOkuyucu(enYazilar.common_skuProductSingular, "common_skuProductSingular", (vwHarytHereketi x) =>
                                    {
                                        var jim = Kesh.Get._iSlujAdi<Urun>(x.UrunId);
                                        if (x.IsPromo) jim = Dil.klYazi.Anx_CLN(enYazilar.common_promoSingular) + jim;
                                        return jim;
                                    });
                                    // Refund quantities and line totals are shown negative: a
                                    // refund of 2 at 5 shows -2 and -10.
                                    jewslu_bilki.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, "common_quantity_generally", (vwHarytHereketi x) => x.FaturaTipi != Tipler.enFatTipi.GIREN_IADEEDILEN.Degeri() ? x.esasOlcu_SayisiToplam : x.esasOlcu_SayisiToplam * (-1).M());
                                    jewslu_bilki.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_unitPrice, "price_priceSingular_unitPrice", (vwHarytHereketi x) => x.esasOlcu_FiyatBiri);
                                    var jemts_mal = jewslu_bilki.fnEkleBilgiOkuyucu(
                                        enYazilar.price_totalPrice_generally, "price_totalPrice_generally", (vwHarytHereketi x) => x.FaturaTipi != Tipler.enFatTipi.GIREN_IADEEDILEN.Degeri() ? (x.esasOlcu_SayisiToplam * x.esasOlcu_FiyatBiri) : (-1).M() * x.esasOlcu_FiyatBiri * x.esasOlcu_SayisiToplam);

                                    // The invoice sum is taken over all its movements and negated
                                    // when the first movement is a refund; it is placed above the
                                    // total column.
                                    Decimal jemeels_summa = jasel.Sum(bir => bir.esasOlcu_FiyatBiri * bir.esasOlcu_SayisiToplam);
                                    if (rabc.FaturaTipi == Tipler.enFatTipi.GIREN_IADEEDILEN.Degeri()) jemeels_summa = jemeels_summa * (-1).M();

                                    jeweg_mal.birUstununMergeSayisi = 4;
                                    jeweg_mal.birUstununYazisi = belluá;
                                    jemts_mal.birUstununYazisi = jemeels_summa;

                                    Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(jewslu_bilki, jeilki, jasel, true, true, true);

                                    // Each invoice block takes its lines plus three rows; progress
                                    // is reported after every invoice with the book, customer and
                                    // invoice counters.
                                    jbweh += jasel.Count + 3;
                                    var jards = Dil.klYazi.Anx_CLN(enYazilar.common_bookSingular) + $"{sayDefter} / {toplamDefter}" + OrtElz.NEWLINE +
                                                    Dil.klYazi.Anx_CLN(enYazilar.common_customerSingular) + $"{sayMust} / {toplamMust}" + OrtElz.NEWLINE +
                                                    Dil.klYazi.Anx_CLN(enYazilar.common_invoiceSingular_generally) + $"{sayFat} / {toplamFat}";
                                    _progressReporter.Report(Dil.klYazi.Anx_NL(Dil.klYazi.Anx_NL(enYazilar.sahypa_07nji)) + jards);
                                }
                            }
                        }

                        Helper_Epp.YazString(jeilki[1, 1], Dil.klYazi.ToYazi(enYazilar.UI_Rpr_MalAkisi_hakykySatys_ayriFaturalarSatisVeIade, false), true);
                        jeilki[1, 1].CellStyle.WrapText = false;

                        #endregion

                        _progressReporter.Report(Dil.klYazi.Anx_CLN(enYazilar.common_wasProcessed) + Dil.klYazi.ToYazi(enYazilar.sahypa_07nji, false));
                        var workbook = temel.workbook;
                        // Opens the chosen file and hands the workbook and stream to
                        // OrtRpr.fnDosyayiKaydet, whose result becomes the task result.
                        var stream = await dosya_adi.OpenWriteAsync();
                        return OrtRpr.fnDosyayiKaydet(workbook, stream);
                    }
                }), true);
            #endregion
        }

        /// <summary>
        /// Exports fnHesapla's rows for the fixed TiplerCols.lst_fatAsgBinoAkislar invoice types as
        /// one flat sheet. Quantities carry a sign, and the gross, discount and net amounts come
        /// from the static helpers at the end of the class.
        /// </summary>
        public static async Task fnAsgBingoAkislar(vmRapor_TEK_Par_Urun_MalAkisi parNormal)
        {
            // Parameters that fnIsHesaplanabilir rejects stop the export before a file is
            // requested.
            if (await UzantilarOrtak.isHaltProcessingNeeded(parNormal.fnIsHesaplanabilir(), true))
            {
                return;
            }

            #region Faýl Açmak
            var dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
            if (dosya_adi == null)
            {
                return;
            }
            #endregion

            // AsIs keeps the newest-first order in the ungrouped path. If
            // par.isGruplaUrunleriIsteniyor is set, AsIs matches neither grouping branch in
            // fnHesapla, so no grouped rows come back.
            parNormal.groupByWhat = Tipler.enAkisGroupByTipi.AsIs.Degeri();

            #region  Weýsi Getirmek
            
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            
            #endregion

            // The fixed type list overrides par.FaturaTipi; its first entry also becomes the type
            // of any zero rows.
            List<_rprUrun_MalAkisi> liste_netije = fnHesapla(parNormal, TiplerCols.lst_fatAsgBinoAkislar.Select(bir => bir.Degeri()).ToList());
            if (liste_netije.isYokElemanBunda())
            {
                await UzantilarOrtak.isHaltProcessingNeeded(Obnero.Ortak._IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok), true);
                return;
            }

            await UzantilarOrtak.isHaltProcessingNeeded(await Task.Run(async () =>
            {
                using (Helper_Epp.ForSyncfusionExel temel = Helper_Epp.verBlankSyncfusionXlsIO(true))
                {
                    Syncfusion.XlsIO.IWorksheet jewou1 = temel.worksheet;
                    // The header block holds the company name, the text from
                    // joined_asgBingoTiplerFat and the report date in the first three lines, and
                    // vmRapor_TEK._ekleCompanyCode adds the company code.
                    var jewou = new TekExcelRaporu<_rprUrun_MalAkisi>(5, 1, true);
                    jewou.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1, true, true);
                    jewou.fnEkleStatikBilgi(joined_asgBingoTiplerFat, 2, 1, true, true);
                    jewou.fnEkleStatikBilgi(Dil.klYazi.Anx_CLN(enYazilar.rpr_raporTarihi) + DateTime.Now.FormatlaTarihi(true), 3, 1, true, true);
                    vmRapor_TEK._ekleCompanyCode(jewou);
                    jewou.fnEkleBilgiOkuyucu(enYazilar.date_generally_month, "date_generally_month", (_rprUrun_MalAkisi x) => x.Tarihi.Month);
                    jewou.fnEkleBilgiOkuyucu(enYazilar.date_dateOfEvent_generally, "date_dateOfEvent_generally", (_rprUrun_MalAkisi bir) => bir.Tarihi.Date, Tipler._enCellDataFormat.Date_dd_MM_yyyy);
                    // Several values are written twice, once readable and once as a hidden column:
                    // the time, the type code converted by fatTipiToLogoTipi, the promo flag as 1
                    // or 0, and the barcode.
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_time_generally, "common_time_generally", (_rprUrun_MalAkisi bir) => UzantilarOrtak.FormatlaSaati(bir.Tarihi, false)).formatAsText().HideColumn();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, "common_type_generally", (_rprUrun_MalAkisi bir) => Dil.klYazi.FatTipi(bir.fatTipi, false)).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, "common_type_generallycommon_type_generally", (_rprUrun_MalAkisi bir) => bir.fatTipi.fatTipiToLogoTipi()).HideColumn();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.productFlow_title_isApromotion, "productFlow_title_isApromotion", (_rprUrun_MalAkisi bir) => bir.sluj_isPromo);
                    jewou.fnEkleBilgiOkuyucu(enYazilar.productFlow_title_isApromotion, "productFlow_title_isApromotionproductFlow_title_isApromotion", (_rprUrun_MalAkisi bir) => bir.AkisBu.IsPromo ? 1 : 0).HideColumn();
                    jewou.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Kodu<Kontragent>(), "common_label_codeOfcommon_customerSingular", (_rprUrun_MalAkisi x) => Kesh.Get._code<Kontragent>(x.mustId)).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Adi<Kontragent>(), "common_label_namecommon_customerSingular", (_rprUrun_MalAkisi x) => Kesh.Get._name<Kontragent>(x.mustId)).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Kodu<Hesap>(), "common_label_codeOfcommon_bookSingular", (_rprUrun_MalAkisi x) => Kesh.Get._code<Hesap>(x.hesapId)).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Adi<Hesap>(), "common_label_namecommon_bookSingular", (_rprUrun_MalAkisi x) => Kesh.Get._name<Hesap>(x.hesapId)).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, "common_warehouseSingular", (_rprUrun_MalAkisi bir) => Kesh.Get._name<Depo>(bir.AkisBu.depoDAN)).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_generally, "common_invoiceSingular_generally", (_rprUrun_MalAkisi bir) => bir.AkisBu.FaturaKoduTxt.SafeString()).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Urun_OzelKod1, "UI_Frm_Urun_OzelKod1", (_rprUrun_MalAkisi bir) => bir.sluj_oz1).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Urun_OzelKod2, "UI_Frm_Urun_OzelKod2", (_rprUrun_MalAkisi bir) => bir.sluj_oz2).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Urun_OzelKod3, "UI_Frm_Urun_OzelKod3", (_rprUrun_MalAkisi bir) => bir.sluj_oz3).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Urun_OzelKod4, "UI_Frm_Urun_OzelKod4", (_rprUrun_MalAkisi bir) => bir.sluj_oz4).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Urun_OzelKod5, "UI_Frm_Urun_OzelKod5", (_rprUrun_MalAkisi bir) => bir.sluj_oz5).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Kodu<Urun>(), "common_label_codeOfcommon_skuProductSingular", (_rprUrun_MalAkisi x) => Kesh.Get._code<Urun>(x.urunId)).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel_Adi<Urun>(), "common_label_namecommon_skuProductSingular", (_rprUrun_MalAkisi x) => Kesh.Get._name<Urun>(x.urunId)).formatAsText();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_barcode_barcodeOfSelf, "common_barcode_barcodeOfSelf", (_rprUrun_MalAkisi x) => x.urnBu.sluj_Barkod_Bir).formatAsText().HideColumn();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, "common_noteSingular_generally", (_rprUrun_MalAkisi bir) => bir.AkisBu.FaturaBellik.SafeString());
                    // Quantity, unit price, sum, discount and net columns all use the helpers
                    // below, so refunds come out negative in each of them.
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_quantity_generally, "common_quantity_generally", (_rprUrun_MalAkisi bir) => _sayisiBingo(bir.AkisBu)).formatAsDecimal2Decimals();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_measureUnitSingular, "common_measureUnitSingular", (_rprUrun_MalAkisi bir) => Kesh.Get._name<Olcu_Birimi>(Kesh.Get._anaOlcId(bir.urunId)));
                    jewou.fnEkleBilgiOkuyucu(enYazilar.price_priceSingular_unitPrice, "price_priceSingular_unitPrice", (_rprUrun_MalAkisi bir) => _bolmalyBahaBiriBingo(bir.AkisBu)).formatAsDecimal2Decimals();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_sum, "common_sum", (_rprUrun_MalAkisi bir) => _tutarBingo(bir.AkisBu)).formatAsDecimal2Decimals();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.common_discount_general, "common_discount_general", (_rprUrun_MalAkisi bir) => _iskontoBingo(bir.AkisBu)).formatAsDecimal2Decimals();
                    jewou.fnEkleBilgiOkuyucu(enYazilar.generic_amount_netAmount, "generic_amount_netAmount", (_rprUrun_MalAkisi bir) => _tutarNetBingo(bir.AkisBu)).formatAsDecimal2Decimals();
                    // The region column returns null when the customer is not found in the cache,
                    // instead of failing on the missing object.
                    jewou.fnEkleBilgiOkuyucu(Dil.klYazi._guiLabel<Kontragent>(Dil.klYazi.ToYazi(enYazilar.common_region_generally, false)), "common_region_generallycommon_customerSingular", (_rprUrun_MalAkisi bir) =>
                    {
                        var feka = Kesh.Get.Tek<Kontragent>(bir.mustId);
                        if (feka == null)
                        {
                            return null;
                        }
                        else
                        {
                            return feka.rayon_ozi.SafeString();
                        }
                    }).formatAsText();

                    // Data rows are written in fnHesapla's order, one line per report row.
                    Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(jewou, jewou1, liste_netije, true, true, true);

                    var workbook = temel.workbook;
                    var stream = await dosya_adi.OpenWriteAsync();
                    return OrtRpr.fnDosyayiKaydet(workbook, stream);
                }
            }), true);
        }
        /// <summary>
        /// Base-unit quantity, negated for refunds: a refund of 3 gives -3, a sale of 3 gives 3.
        /// </summary>
        static Decimal _sayisiBingo(vwHarytHereketi akisBu)
        {
            Decimal _sonuc = akisBu.esasOlcu_SayisiToplam;
            if (akisBu.FaturaTipi == Tipler.enFatTipi.GIREN_IADEEDILEN.Degeri())
            {
                _sonuc = _sonuc * (-1).M();
            }
            return _sonuc;
        }
        /// <summary>
        /// The export's unit price is always the product card's sale price, not the price actually
        /// charged.
        /// </summary>
        static Decimal _bolmalyBahaBiriBingo(vwHarytHereketi akisBu)
        {
            return akisBu.kart_urun_satish_fiyati;
        }
        /// <summary>
        /// Gross amount at the card price: 4 units at a card price of 10 give 40, and a refund of 4
        /// gives -40.
        /// </summary>
        static Decimal _tutarBingo(vwHarytHereketi akisBu)
        {
            return _sayisiBingo(akisBu) * _bolmalyBahaBiriBingo(akisBu);
        }
        /// <summary>
        /// Net amount at the price charged, except for promo rows, which use the card price so
        /// their discount comes out as zero. Example: 4 units sold at 8 give 32.
        /// </summary>
        static Decimal _tutarNetBingo(vwHarytHereketi akisBu)
        {
            Decimal _bahaSun = akisBu.esasOlcu_FiyatBiri;

            if (akisBu.IsPromo) _bahaSun = akisBu.kart_urun_satish_fiyati;

            return _sayisiBingo(akisBu) * _bahaSun;
        }
        /// <summary>
        /// Discount is gross minus net: 4 units with a card price of 10 sold at 8 give 40 - 32 = 8;
        /// the same refund gives -8, and a promo row gives 0.
        /// </summary>
        static Decimal _iskontoBingo(vwHarytHereketi akisBu)
        {
            return _tutarBingo(akisBu) - _tutarNetBingo(akisBu);
        }
    }
}
