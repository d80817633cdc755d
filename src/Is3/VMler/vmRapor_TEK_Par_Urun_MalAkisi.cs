/*
 * Holds the filter and option values for a product report whose rows are _rprUrun_MalAkisi values,
 * and turns those rows into a one-line totals text. The values are serialized to JSON and bound to
 * a view through OnPropertyChanged. The constructor fills defaults from enum values and from the
 * current terminal. The search command handler fills the product, customer and terminal
 * selections, and fnIsHesaplanabilir checks the selections before the report runs. Several
 * read-only flags are derived from FaturaTipi and groupByWhat, so the setters of those two raise
 * extra notifications to keep bound views in step.
 */
using System.Data;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Linq;
using Is3.Islemler.Raporlar;

namespace Is3.VMler;

/// <summary>
/// Opt-in serialization writes only members marked JsonProperty, so the derived flags such as
/// fGorunsunHangiDepoya and isGruplaUrunleriIsteniyor are never serialized and are always
/// recomputed from the stored values.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class vmRapor_TEK_Par_Urun_MalAkisi : vmRapor_Base
{


    private bool _par_HakikiSatis_SatisFiyataGoreGrupla;
    [JsonProperty]
    public bool par_HakikiSatis_SatisFiyataGoreGrupla
    {
        get { return this._par_HakikiSatis_SatisFiyataGoreGrupla; }
        set { this._par_HakikiSatis_SatisFiyataGoreGrupla = value; OnPropertyChanged(); }
    }


    private bool _par_HakikiSatis_NagtDepderdakiMusderileriAyriSahyplardaGorkez;
    [JsonProperty]
    public bool par_HakikiSatis_NagtDepderdakiMusderileriAyriSayfadaGoster
    {
        get { return this._par_HakikiSatis_NagtDepderdakiMusderileriAyriSahyplardaGorkez; }
        set { this._par_HakikiSatis_NagtDepderdakiMusderileriAyriSahyplardaGorkez = value; OnPropertyChanged(); }
    }


    private decimal _par_HakikiSatis_BundanUcuzlariPromoSayi;
    [JsonProperty]
    public decimal par_HakikiSatis_BundanUcuzlariPromoSayi
    {
        get { return this._par_HakikiSatis_BundanUcuzlariPromoSayi; }
        set { this._par_HakikiSatis_BundanUcuzlariPromoSayi = value;OnPropertyChanged(); }
    }



    /// <summary>
    /// These Zenvelix values are plain auto-properties that raise no change notification. The date
    /// range defaults to the two months ending at construction time, and the four Kesh-based values
    /// are read from the cache once, when the object is created.
    /// </summary>
    [JsonProperty]
    public string par_Zenvelix_CountryCode { get; set; } = "TKM";
    [JsonProperty]
    public string par_Zenvelix_BranchCode { get; set; } = "17";
    [JsonProperty]
    public string par_Zenvelix_CurrencyCode { get; set; } = "TMT";
    [JsonProperty]
    public string par_Zenvelix_FileNameCode { get; set; } = "15209834";
    [JsonProperty]
    public string par_Zenvelix_Edara { get; set; } = OrtElz.CouchNoId;
    [JsonProperty]
    public DateTime par_Zenvelix_TarihBas { get; set; } = DateTime.Now.AddMonths(-2);
    [JsonProperty]
    public DateTime par_Zenvelix_TarihSon { get; set; } = DateTime.Now;
    [JsonProperty]
    public string par_Zenvelix_SellerName { get; private set; } = Kesh.Basga.key_zenvelix_seller_name;
    [JsonProperty]
    public string par_Zenvelix_SellerCode { get; private set; } = Kesh.Basga.key_zenvelix_seller_code;
    [JsonProperty]
    public string par_Zenvelix_SubClass { get; private set; } = Kesh.Basga.key_subclass;
    [JsonProperty]
    public string par_Zenvelix_SubSubClass { get; private set; } = Kesh.Basga.key_subsubclass;




    /// <summary>
    /// TarihBas and TarihSon are separate from the Zenvelix range; the constructor sets both to the
    /// construction time.
    /// </summary>
    [JsonProperty]
    public DateTime TarihBas { get; set; }
    [JsonProperty]
    public DateTime TarihSon { get; set; }

    [JsonProperty]
    public long sagatBas { get; set; }
    [JsonProperty]
    public long sagatSon { get; set; }
    /// <summary>
    /// Starts true and is not changed by the constructor.
    /// </summary>
    private bool _fSagadaGaramazdan = true;
    [JsonProperty]
    public bool fSagadaGaramazdan
    { get { return this._fSagadaGaramazdan; } set { this._fSagadaGaramazdan = value; OnPropertyChanged(); } }


    /// <summary>
    /// The selection lists start null. Whatever they hold, null included, is passed as is to
    /// IsVarIzin in fnIsHesaplanabilir, and IsVarIzin decides whether that counts as a failure.
    /// </summary>
    private Bulunanlar<AraPar_Urun> _Urunler;
    [JsonProperty]
    public Bulunanlar<AraPar_Urun> Urunler
    {
        get { return this._Urunler; }
        set { this._Urunler = value; OnPropertyChanged(); }
    }

    private Bulunanlar<AraPar_KAgent> _Musderiler;
    [JsonProperty]
    public Bulunanlar<AraPar_KAgent> Musderiler
    {
        get { return this._Musderiler; }
        set { this._Musderiler = value; OnPropertyChanged(); }
    }
    private Bulunanlar<AraPar_KAgent> _IkinjiMusderiler;
    [JsonProperty]
    public Bulunanlar<AraPar_KAgent> IkinjiMusderiler
    {
        get { return this._IkinjiMusderiler; }
        set { this._IkinjiMusderiler = value; OnPropertyChanged(); }
    }

    private Bulunanlar<AraPar_Terminal> _Terminallar;
    [JsonProperty]
    public Bulunanlar<AraPar_Terminal> Terminallar
    {
        get { return this._Terminallar; }
        set { this._Terminallar = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// parDepder and parAmbardan are always checked before calculation; parAmbara is checked only
    /// when FaturaTipi is DEPOLARARASI.
    /// </summary>
    private Bulunanlar<AraPar_Depder> _parDepder;
    [JsonProperty]
    public Bulunanlar<AraPar_Depder> parDepder
    {
        get { return this._parDepder; }
        set { this._parDepder = value; OnPropertyChanged(); }
    }

    private Bulunanlar<AraPar_Ambar> _parAmbardan;
    [JsonProperty]
    public Bulunanlar<AraPar_Ambar> parAmbardan
    {
        get { return this._parAmbardan; }
        set { this._parAmbardan = value; OnPropertyChanged(); }
    }
    private Bulunanlar<AraPar_Ambar> _parAmbara;
    [JsonProperty]
    public Bulunanlar<AraPar_Ambar> parAmbara
    {
        get { return this._parAmbara; }
        set { this._parAmbara = value; OnPropertyChanged(); }
    }



    private Bulunanlar<AraPar_Temel_OnlyName> _parOdemeTipleri;
    [JsonProperty]
    public Bulunanlar<AraPar_Temel_OnlyName> parOdemeTipleri
    {
        get { return this._parOdemeTipleri; }
        set { this._parOdemeTipleri = value; OnPropertyChanged(); }
    }



    private long _groupByWhat;
    [JsonProperty]
    public long groupByWhat
    {
        get
        {
            return this._groupByWhat;
        }
        set
        {
            this._groupByWhat = value;
            OnPropertyChanged();

            // This assignment stores nothing, because that property's setter only raises a change
            // notification. It makes bound views re-read the flag, which is derived from
            // groupByWhat; without it the flag would stay stale in the view.
            this.fGorunsunGruplaUruneGoreHangiOlcude = false;
        }
    }
    private long _FaturaTipi;
    [JsonProperty]
    public long FaturaTipi
    {
        get
        {
            return this._FaturaTipi;
        }
        set
        {
            this._FaturaTipi = value;

            OnPropertyChanged();
            // fGorunsunHangiDepoya and isVisibleOdemeTipi are computed from FaturaTipi and have no
            // setters, so their notifications have to be raised here.
            OnPropertyChanged(nameof(fGorunsunHangiDepoya));
            OnPropertyChanged(nameof(isVisibleOdemeTipi));
        }
    }
    [JsonProperty]
    public bool fYanlislariHesapla { get; set; }
    [JsonProperty]
    public bool fPromoOnly { get; set; }
    /// <summary>
    /// Uses the backing field declared further down. fnJemSetiriHasapla casts this value to
    /// enHarytGymmatlygy to choose which amount the totals text shows.
    /// </summary>
    [JsonProperty]
    public long harytSummasyNamede
    {
        get { return this._harytSummasyNamede; }
        set { this._harytSummasyNamede = value; OnPropertyChanged(); }
    }
    [JsonProperty]
    public bool isAnaOlcude { get; set; }
    /// <summary>
    /// In fnJemSetiriHasapla this selects the label of the price-difference part: main purchase
    /// price, minimum sale price, or otherwise main sale price.
    /// </summary>
    [JsonProperty]
    public long referansFiyatUcuzPahaliIcin { get; set; }
    private long _ucuzPahaliSatishHangilerGosterilsin = OrtElz.LongNoId;
    [JsonProperty]
    public long ucuzPahaliSatishHangilerGosterilsin
    {
        get { return this._ucuzPahaliSatishHangilerGosterilsin; }
        set { this._ucuzPahaliSatishHangilerGosterilsin = value; OnPropertyChanged(); }
    }

    private long _hareketiVarlarYoklar;
    [JsonProperty]
    public long hareketiVarlarYoklar
    {
        get { return this._hareketiVarlarYoklar; }
        set { this._hareketiVarlarYoklar = value; OnPropertyChanged(); }
    }
    private long _medianUnitPriceOption;
    [JsonProperty]
    public long medianUnitPriceOption
    {
        get { return this._medianUnitPriceOption; }
        set { this._medianUnitPriceOption = value; OnPropertyChanged(); }
    }
    [JsonProperty]
    public bool isAveragePurchasePriceForSelectedPeriod { get; set; }


    /// <summary>
    /// Defaults are assigned through the property setters, so each one raises its notification, and
    /// setting groupByWhat also refreshes the derived grouping flag. Id_Olcu is read from
    /// OrtElz.terminalCur, so the current terminal has to be set before an instance is created.
    /// </summary>
    public vmRapor_TEK_Par_Urun_MalAkisi()
        : base()
    {
        FaturaTipi = enFatTipi.CIKAN_HEPSI.Degeri();
        fYanlislariHesapla = false;
        fPromoOnly = false;
        Terminallar = null;
        Musderiler = null;
        IkinjiMusderiler = null;
        TarihBas = DateTime.Now;
        TarihSon = DateTime.Now;
        Urunler = null;
        // sagatBas and sagatSon default to the bounds 0 and 23.
        sagatSon = 23;
        sagatBas = 0;
        harytSummasyNamede = enHarytGymmatlygy.FakturaGora.Degeri();
        isAnaOlcude = false;

        this.Id_Olcu = OrtElz.terminalCur.izinler_Fatura.def_OlcuBirimi;
        this.referansFiyatUcuzPahaliIcin = enUrunHangiFiyati.temel_satis_fiyati.Degeri();
        this.groupByWhat = enAkisGroupByTipi.AsIs.Degeri();
        this.hareketiVarlarYoklar = enMalAkisiVarlarYoklar.SadeceVarOlanlar.Degeri();
        this.medianUnitPriceOption = enMalAkisi_MedianUnitPrice.NoMedianUnitPrice.Degeri();
        this.isAveragePurchasePriceForSelectedPeriod = false;
    }
    public bool fGorunsunHangiDepoya
    {
        get
        {
            return FaturaTipi == enFatTipi.DEPOLARARASI.Degeri();
        }
    }
    /// <summary>
    /// The setter ignores the assigned value and only raises a notification. The groupByWhat setter
    /// uses it to signal that this getter's result may have changed.
    /// </summary>
    public bool fGorunsunGruplaUruneGoreHangiOlcude
    {
        get
        {
            return groupByWhat == enAkisGroupByTipi.HarydaGora.Degeri();
        }
        set
        {
            OnPropertyChanged();
        }
    }


    /// <summary>
    /// True for both HarydaGora and HarytBahasynaGora, whereas fGorunsunGruplaUruneGoreHangiOlcude
    /// is true only for HarydaGora. When this is true, fnJemSetiriHasapla leaves out the
    /// per-currency breakdown.
    /// </summary>
    public bool isGruplaUrunleriIsteniyor
    {
        get
        {
            return groupByWhat == enAkisGroupByTipi.HarydaGora.Degeri() || groupByWhat == enAkisGroupByTipi.HarytBahasynaGora.Degeri();
        }
    }

    public bool isVisibleOdemeTipi
    {
        get
        {
            return this.FaturaTipi == enFatTipi.CIKAN_SATILAN.Degeri();
        }
    }

    /// <summary>
    /// Only the three search commands are handled; any other command returns without effect. Each
    /// runs a simple search for one kind with every optional filter null. The callback casts the
    /// result to the matching Bulunanlar type and stores it through the setter, which raises the
    /// change notification.
    /// </summary>
    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            case enKomutIslet.Ara_Urun:
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap
                (neAraniyor.Urun, true, null, null, null, null, null, null, null, null, null), gzl => { this.Urunler = (Bulunanlar<AraPar_Urun>)gzl; });
                break;
            case enKomutIslet.Ara_Musteri:
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap
                (neAraniyor.Musteri, true, null, null, null, null, null, null, null, null, null), gzl => { this.Musderiler = (Bulunanlar<AraPar_KAgent>)gzl; });
                break;
            case enKomutIslet.Ara_Terminal:
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap
                (neAraniyor.Terminal, true, null, null, null, null, null, null, null, null, null), gzl => { this.Terminallar = (Bulunanlar<AraPar_Terminal>)gzl; });
                break;
            default:
                break;
        }
    }

    private long _harytSummasyNamede;
    /// <summary>
    /// Checks run in a fixed order and the first failure is returned: products, then accounts, then
    /// source warehouses, then destination warehouses, the last only for the DEPOLARARASI invoice
    /// type. Products are checked with false as the third argument, the others with true.
    /// </summary>
    public override _IslemSonucu fnIsHesaplanabilir()
    {
        _IslemSonucu isSonucu = IsVarIzin(neAraniyor.Urun, this.Urunler, false);
        if (isSonucu.IsFailure) { return isSonucu; }
        isSonucu = IsVarIzin(neAraniyor.Hesap, this.parDepder, true);
        if (isSonucu.IsFailure) { return isSonucu; }
        isSonucu = IsVarIzin(neAraniyor.Depo, this.parAmbardan, true);
        if (isSonucu.IsFailure) { return isSonucu; }
        if (this.FaturaTipi == enFatTipi.DEPOLARARASI.Degeri())
        {
            isSonucu = IsVarIzin(neAraniyor.Depo, this.parAmbara, true);
            if (isSonucu.IsFailure) { return isSonucu; }
        }

        return _IslemSonucu.verOlumluCevap();
    }

    /// <summary>
    /// Builds the totals text from the result rows and the options in parBu. Parts are added in
    /// this order: an optional quantity with unit, the amount, a bracketed per-currency list when
    /// products are not grouped, and for admin terminals a percentage line and a price-difference
    /// part.
    /// </summary>
    public static string fnJemSetiriHasapla(IEnumerable<Islemler.Raporlar._rprUrun_MalAkisi> liste_netije, vmRapor_TEK_Par_Urun_MalAkisi parBu)
    {
        string jemSetiri = OrtElz.BOSH;

        // With no rows the initial OrtElz.BOSH value is returned, and neither parBu nor the
        // current terminal is read.
        if (liste_netije.isYokElemanBunda()) { return jemSetiri; }


        // sayisi
        if (liste_netije.Select(bir => bir.urunId).Distinct().Count() == 1)
        {
            // A quantity is shown only when every row has the same urunId.
            string sayi = OrtElz.BOSH;
            string olcu = OrtElz.IdSluj.Olcu;
            // With one unit, the raw quantities are summed in that unit. With mixed units, each
            // quantity is multiplied by its olcuTemeleOrani and the total is shown in the
            // product's main unit from the cache. Example: 3 in a unit with ratio 12 plus 5 in a
            // unit with ratio 1 gives 3×12 + 5×1 = 41 main units.
            if (liste_netije.Select(bir => bir.olcuId).Distinct().Count() == 1)
            {
                sayi = liste_netije.Sum(bir => bir.sayisi).MiktariFormatla();
                olcu = liste_netije.First().olcuId;
            }
            else
            {
                sayi = liste_netije.Sum(bir => bir.sayisi * bir.olcuTemeleOrani).MiktariFormatla();
                olcu = Kesh.Get._anaOlcId(liste_netije.First().urunId);
            }
            // Quantity, a space, the unit name and a slash, so the amount added later follows the
            // slash.
            jemSetiri = Dil.klYazi.Anx_SPC(sayi) + Kesh.Get._name<Islemler.Olcu_Birimi>(olcu) + OrtElz.SLASH;
        }

        // The amount starts as the sum of fiyat_Toplam; the mode taken from harytSummasyNamede can
        // replace it.
        decimal summa = liste_netije.Sum(bir => bir.fiyat_Toplam);
        enHarytGymmatlygy pdt = (enHarytGymmatlygy)parBu.harytSummasyNamede;
        // Mode value 0 is turned into EsasyCykysBahaGora when the terminal lacks
        // izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy. As a result, the purchase-price branch
        // below is reached only with that permission.
        if (pdt == 0 && !OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
        {
            pdt = enHarytGymmatlygy.EsasyCykysBahaGora;
        }
        // For each row, the card sale price is multiplied by esasOlcu_SayisiToplam of its AkisBu,
        // and the products are summed. Any mode other than this one and 0 keeps the fiyat_Toplam
        // sum.
        if (pdt == enHarytGymmatlygy.EsasyCykysBahaGora)
        {
            summa = liste_netije.Sum(bir => bir.AkisBu.kart_urun_satish_fiyati * bir.AkisBu.esasOlcu_SayisiToplam);
        }
        else if (pdt == 0)
        {
            // Same sum of price times quantity, but using the card purchase price.
            summa = liste_netije.Sum(bir => bir.AkisBu.kart_urun_alish_fiyati * bir.AkisBu.esasOlcu_SayisiToplam);
        }

        jemSetiri += summa.ParayiTmParayaCevir(null);

        // The label is prefixed only after the amount is in place, so it heads the whole line.
        jemSetiri = Dil.klYazi.Anx_CLN(enYazilar.common_result_generally) + jemSetiri;
        if (!parBu.isGruplaUrunleriIsteniyor)
        {
            // Sums orj_fyt_toplam per hesapId and keeps only positive sums. Grouping makes the
            // keys unique, so ToDictionary never meets a duplicate key.
            Dictionary<string, decimal> dicToWalyutaSums = liste_netije
                .Select(bir => bir.AkisBu).GroupBy(bir => bir.hesapId).Select(tpr => new { defterId = tpr.Key, jemi = tpr.Sum(bir => bir.orj_fyt_toplam) }).Where(bir => bir.jemi > 0).ToDictionary(bir => bir.defterId, bir => bir.jemi);

            if (dicToWalyutaSums.isVarElemanBunda())
            {
                // The per-account sums are regrouped by Isl_Hesap.fnJemleWalyutaGora into sums
                // keyed by currency.
                Dictionary<string, decimal> dicSumsByDovuz = Isl_Hesap.fnJemleWalyutaGora(dicToWalyutaSums, false);
                // The bracketed list is added only if some key other than OrtElz.IdSluj.Walyuta
                // appears. It then lists every key, sorted by Kesh._Sirala and formatted with its
                // sum, joined by commas.
                if (dicSumsByDovuz.Keys.Any(bir => bir != OrtElz.IdSluj.Walyuta))
                {
                    jemSetiri = Dil.klYazi.Anx_SPC(jemSetiri) + OrtElz.inSqBrackets(Kesh._Sirala(dicSumsByDovuz.Keys, neAraniyor.Walyuta).Select(tekWalyuta => YrdStrFormat.WalyutanyFormatla(dicSumsByDovuz[tekWalyuta], tekWalyuta)).BirlestirToString(OrtElz.VIRGUL));
                }
            }
        }
        // The percentage and price-difference parts are built only for admin terminals.
        if (OrtElz.terminalCur.Tipi == enTerminalTipi.Admin.Degeri())
        {
            decimal prosentSumma = liste_netije.Sum(bir => bir.prosentSumma);
            // The percentage total goes on a new line, and only when it is positive.
            if (prosentSumma > 0)
            {
                jemSetiri = Dil.klYazi.Anx_NL(jemSetiri) + Dil.klYazi.Anx_SPC(enYazilar.common_percent_generally) + OrtElz.inBrackets(OrtElz.YUZDE) + OrtElz.EQUAL + prosentSumma.ParayiTmParayaCevir(null);
            }
            // summa_har1 is the fiyat_Toplam of only the rows whose difference from the reference
            // price is non-zero, and it is the base for both percentages. Positive and negative
            // differences are summed apart. Example: differences +10, −30 and 0 with fiyat_Toplam
            // 100, 100 and 50 give summa_har1 = 200, plus 10 and minus −30.
            decimal summa_har1 = liste_netije.Where(bir => bir.temelSatisFiyataGoreFark_Toplam != 0).Sum(bir => bir.fiyat_Toplam);
            decimal plusSumma1 = liste_netije.Where(bir => bir.temelSatisFiyataGoreFark_Toplam > 0).Sum(bir => bir.temelSatisFiyataGoreFark_Toplam);
            decimal minusSumma1 = liste_netije.Where(bir => bir.temelSatisFiyataGoreFark_Toplam < 0).Sum(bir => bir.temelSatisFiyataGoreFark_Toplam);
            if (plusSumma1 != 0 || minusSumma1 != 0)
            {
                string baseText1 = Dil.klYazi.ToYazi(enYazilar.price_skuCard_type_mainSalePrice, false);
                if (parBu.referansFiyatUcuzPahaliIcin == enUrunHangiFiyati.temel_alis_fiyati.Degeri())
                {
                    baseText1 = Dil.klYazi.ToYazi(enYazilar.price_skuCard_type_mainPurchasePrice, false);
                }
                else if (parBu.referansFiyatUcuzPahaliIcin == enUrunHangiFiyati.minimum_satis_fiyati.Degeri())
                {
                    baseText1 = Dil.klYazi.ToYazi(enYazilar.price_skuCard_type_minimumSalePrice, false);
                }
                string diffText1 = Dil.klYazi.Anx_SPC(enYazilar.difference_generally) + OrtElz.inBrackets(baseText1) + OrtElz.EQUAL;
                // Each non-zero side adds one entry. The entry is fnToPercentage of the absolute
                // amount against summa_har1 with 2, marked add or subtract by
                // Isl_Fatura.toSlujDiscount, followed by '=' and the formatted absolute amount.
                List<string> islEtmegiDushiriysh = [];
                if (plusSumma1 != 0)
                {
                    decimal abs = Math.Abs(plusSumma1);
                    islEtmegiDushiriysh.Add(Isl_Fatura.toSlujDiscount(YrdStrFormat.fnToPercentage(abs, summa_har1, 2), enAddSubtract.add.Degeri()) + OrtElz.EQUAL + YrdStrFormat.ParayiFormatla(abs));
                }
                if (minusSumma1 != 0)
                {
                    decimal abs = Math.Abs(minusSumma1);
                    islEtmegiDushiriysh.Add(Isl_Fatura.toSlujDiscount(YrdStrFormat.fnToPercentage(abs, summa_har1, 2), enAddSubtract.subtract.Degeri()) + OrtElz.EQUAL + YrdStrFormat.ParayiFormatla(abs));
                }
                // The entries are joined by commas and appended after a comma, inside square
                // brackets, following the difference label.
                jemSetiri = jemSetiri + OrtElz.VIRGUL + diffText1 + OrtElz.inSqBrackets(OrtElz.inProbel(islEtmegiDushiriysh.BirlestirToString(OrtElz.VIRGUL)));
            }
        }

        return jemSetiri;
    }

}
