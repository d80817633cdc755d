/*
 * Holds a product record and the extension that describes one variant of it. Both classes
 * serialize opt-in with Newtonsoft.Json, so only members marked JsonProperty are written; the
 * unmarked sluj members are worked out on each read from helpers or from keyed storage. Urun keeps
 * codes, names, measures, four base prices, stock and print settings, and each setter raises
 * OnPropertyChanged so bound views refresh. SkuExtender stores how a variant differs from a parent
 * Urun: name and code suffixes, one barcode, and a signed delta per price. toVirtualUrun merges a
 * parent and an extender into a self-contained Urun, and fnAdiSluj renders those differences as
 * text.
 */
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using YAXLib;
namespace Is3.Islemler
{
    /// <summary>
    /// Product record. Every stored property has a private backing field and an _attrib_ObjeParcasi
    /// tag naming its part and caption. Every setter calls OnPropertyChanged unconditionally, so a
    /// notification fires even when the value is unchanged or the setter refuses it.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn), OptInSerialize]
    public class Urun : _TemelObje_02_Id, _I_IdAdi<string>, _I_IdVeAdiVeKoduTxt, _I_AdiVeKoduTxt
    {
        private string _KoduTxt; private string _Adi;

        /// <summary>
        /// Product kind kept as a long; the constructor and toVirtualUrun both set it from
        /// enUrunTipi.Normal through YrdStrFormat.Degeri.
        /// </summary>
        private long _gornusi;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.common_type_generally, enYazilar.common_type_generally, true, false)]
        public long gornusi { get { return _gornusi; } set { _gornusi = value; OnPropertyChanged("gornusi"); } }

        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.common_label_codeOf, enYazilar.common_label_codeOf, true, true)]
        public string KoduTxt { get { return _KoduTxt; } set { _KoduTxt = value; OnPropertyChanged("KoduTxt"); } }

        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.common_label_name, enYazilar.UI_Frm_Urun_Adi, true, true)]
        public string Adi { get { return _Adi; } set { _Adi = value; OnPropertyChanged("Adi"); } }

        private string _OlcuBirimi;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_olcu_birimi, enYazilar.UI_Frm_Urun_OlcuBirimi_EsasOlcuBirimi, true, false)]
        public string OlcuBirimi { get { return _OlcuBirimi; } set { _OlcuBirimi = value; OnPropertyChanged("OlcuBirimi"); } }

        /// <summary>
        /// Unlike the barcode and recipe lists, this setter has no null guard, so the list can be
        /// replaced with null after construction.
        /// </summary>
        private ObservableCollection<EkOlcu> _lst_EkOlculer;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_lst_ekolculer, enYazilar.UI_Frm_Urun_EkOlcu_EkOlculer, false, false)]
        public ObservableCollection<EkOlcu> lst_EkOlculer { get { return _lst_EkOlculer; } set { _lst_EkOlculer = value; OnPropertyChanged("lst_EkOlculer"); } }


        /// <summary>
        /// Of the four prices, fnPriceGet and fnPriceSet reach sale, purchase and minimum sale;
        /// price4th is read and written only directly. toVirtualUrun shifts all four by the
        /// extender's deltas.
        /// </summary>
        private decimal _temelSatisFiyati;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_fiyat_temel_satish, enYazilar.price_skuCard_type_mainSalePrice, true, true)]
        public decimal temelSatisFiyati { get { return _temelSatisFiyati; } set { _temelSatisFiyati = value; OnPropertyChanged("temelSatisFiyati"); } }

        private decimal _temelAlisFiyati;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_fiyat_temel_alish, enYazilar.price_skuCard_type_mainPurchasePrice, true, true)]
        public decimal temelAlisFiyati { get { return _temelAlisFiyati; } set { _temelAlisFiyati = value; OnPropertyChanged("temelAlisFiyati"); } }

        private decimal _minimumSatisFiyati;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_fiyat_satish_minimum, enYazilar.price_skuCard_type_mainPurchasePrice, true, true)]
        public decimal minimumSatisFiyati { get { return _minimumSatisFiyati; } set { _minimumSatisFiyati = value; OnPropertyChanged("minimumSatisFiyati"); } }

        private decimal _price4th;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_fiyat_4th, enYazilar.price_skuCard_type_4thPrice, true, true)]
        public decimal price4th { get { return _price4th; } set { _price4th = value; OnPropertyChanged("price4th"); } }

        /// <summary>
        /// When this is nonzero, toVirtualUrun adds the extender's customSortOrder to it; a zero
        /// value stays zero in the virtual product.
        /// </summary>
        private long _toparFakturaSiraNo;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_topar_faktura_sirano, enYazilar.UI_Frm_Urun_tertipNomeri, false, true)]
        public long toparFakturaSiraNo { get { return _toparFakturaSiraNo; } set { _toparFakturaSiraNo = value; OnPropertyChanged("toparFakturaSiraNo"); } }

        private decimal _dostawkaProsent;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_dostawka_prosent, enYazilar.UI_Frm_Urun_goterimProsent, false, true)]
        public decimal dostawkaProsent { get { return _dostawkaProsent; } set { _dostawkaProsent = value; OnPropertyChanged("dostawkaProsent"); } }

        private bool _isEksiyeGidebilir;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_is_eksiye_gidebilir, enYazilar.UI_Frm_Urun_IsEksiyeGidebilir, true, true)]
        public bool isEksiyeGidebilir { get { return _isEksiyeGidebilir; } set { _isEksiyeGidebilir = value; OnPropertyChanged("isEksiyeGidebilir"); } }

        private bool _IsPromo;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_is_promo, enYazilar.UI_Frm_Urun_promoOlarakVerilenUrun, false, true)]
        public bool IsPromo { get { return _IsPromo; } set { _IsPromo = value; OnPropertyChanged("IsPromo"); } }

        private bool _isSatisdaDuzumiGorunsin;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_is_satishda_duzumi_gorunsin, enYazilar.UI_Frm_Urun_satisFatdaDuzumiGorunsin, false, true)]
        public bool isSatisdaDuzumiGorunsin { get { return _isSatisdaDuzumiGorunsin; } set { _isSatisdaDuzumiGorunsin = value; OnPropertyChanged("isSatisdaDuzumiGorunsin"); } }

        private bool _isYaramlylykBar;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_is_var_sonkt, enYazilar.UI_Frm_Urun_IsSonKullanimTarihiVar, true, true)]
        public bool isYaramlylykBar { get { return _isYaramlylykBar; } set { _isYaramlylykBar = value; OnPropertyChanged("isYaramlylykBar"); } }

        private bool _isGiristenUcuzSatilabilir;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_is_giristen_ucuz_satilabilir, enYazilar.UI_Frm_Urun_IsGiristenUcuzSatilabilir, true, true)]
        public bool isGiristenUcuzSatilabilir { get { return _isGiristenUcuzSatilabilir; } set { _isGiristenUcuzSatilabilir = value; OnPropertyChanged("isGiristenUcuzSatilabilir"); } }

        private string _printerToSendOrder;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_printertosendorder, enYazilar.UI_Frm_Urun_tayyarlaBuyrugyUcinPrinter, false, false)]
        public string printerToSendOrder { get { return _printerToSendOrder; } set { _printerToSendOrder = value; OnPropertyChanged("printerToSendOrder"); } }

        private string _hazirlansinBuTerminalTarafindan;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_hazirlansin_bu_terminal_tarafindan, enYazilar.UI_Frm_Urun_hangiTerminaldeHazirlansin, false, false)]
        public string hazirlansinBuTerminalTarafindan { get { return _hazirlansinBuTerminalTarafindan; } set { _hazirlansinBuTerminalTarafindan = value; OnPropertyChanged("hazirlansinBuTerminalTarafindan"); } }

        private decimal _stokdaEnAz;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_stokda_enaz, enYazilar.UI_Frm_Urun_StokdaEnAz, true, true)]
        public decimal Stokda_EnAz { get { return _stokdaEnAz; } set { _stokdaEnAz = value; OnPropertyChanged("Stokda_EnAz"); } }

        private string _depodakiYeri;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_depodakiYeri, enYazilar.UI_Frm_Urun_DepodakiYeri, true, true)]
        public string DepodakiYeri { get { return _depodakiYeri; } set { _depodakiYeri = value; OnPropertyChanged("DepodakiYeri"); } }

        private string _oz1;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_ozel_kod1, enYazilar.UI_Frm_Urun_OzelKod1, false, true)]
        public string OzelKod1 { get { return _oz1; } set { _oz1 = value; OnPropertyChanged("OzelKod1"); } }

        private string _oz2;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_ozel_kod2, enYazilar.UI_Frm_Urun_OzelKod2, false, true)]
        public string OzelKod2 { get { return _oz2; } set { _oz2 = value; OnPropertyChanged("OzelKod2"); } }

        private string _oz3;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_ozel_kod3, enYazilar.UI_Frm_Urun_OzelKod3, false, true)]
        public string OzelKod3 { get { return _oz3; } set { _oz3 = value; OnPropertyChanged("OzelKod3"); } }

        private string _oz4;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_ozel_kod4, enYazilar.UI_Frm_Urun_OzelKod4, false, true)]
        public string OzelKod4 { get { return _oz4; } set { _oz4 = value; OnPropertyChanged("OzelKod4"); } }

        private string _oz5;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_ozel_kod5, enYazilar.UI_Frm_Urun_OzelKod5, false, true)]
        public string OzelKod5 { get { return _oz5; } set { _oz5 = value; OnPropertyChanged("OzelKod5"); } }

        private ObservableCollection<string> _lst_Barkodlar;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.ortak_lst_barkodlar, enYazilar.UI_Frm_Urun_SayfaAdi_Barkodlari, false, false)]
        public ObservableCollection<string> lst_Barkodlar
        {
            get { return _lst_Barkodlar; }
            // A null value is dropped and the existing list is kept, but the notification still
            // fires; the constructor's empty list therefore survives any later null assignment.
            set { if (value != null) { _lst_Barkodlar = value; } OnPropertyChanged("lst_Barkodlar"); }
        }

        /// <summary>
        /// Each pair holds a string and a decimal; the setter below ignores null the same way the
        /// barcode list does.
        /// </summary>
        private ObservableCollection<Ikili<string, decimal>> _lst_Duzumi;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_lst_duzumi, enYazilar.UI_Frm_Urun_duzumi, false, false)]
        public ObservableCollection<Ikili<string, decimal>> lst_Duzumi
        {
            get { return _lst_Duzumi; }
            set { if (value != null) { _lst_Duzumi = value; } OnPropertyChanged("lst_Duzumi"); }
        }

        private string _renki;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_renki, enYazilar.UI_Frm_Urun_Renki, false, false)]
        public string renki { get { return _renki; } set { if (value != "AP///w==") _renki = value; OnPropertyChanged("renki"); } }
        private decimal _agramyGramda1esasyOlcegin;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_agramyGramda1esasyOlcegin, enYazilar.UI_Frm_Urun_AgramyGramda1esasyOlcegin, true, true)]
        public decimal agramyGramda1esasyOlcegin { get { return _agramyGramda1esasyOlcegin; } set { _agramyGramda1esasyOlcegin = value; OnPropertyChanged("agramyGramda1esasyOlcegin"); } }
        private decimal _kdv;
        /// <summary>
        /// Only values from 0 to 99 inclusive are stored. For example, setting 18 stores 18, while
        /// setting 120 or -1 keeps the earlier value and still raises the notification.
        /// </summary>
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_kdv, enYazilar.vat_generally, true, true)]
        public decimal kdv { get { return _kdv; } set { if (value >= 0 && value <= 99) { _kdv = value; } OnPropertyChanged("kdv"); } }

        private string _idFiyatWalyutasy;
        [JsonProperty, _attrib_ObjeParcasi(Tipler._enParca_Objenin.urun_fiyatWalyutasy, enYazilar.common_currencySingular, false, false)]
        public string idFiyatWalyutasy { get { return _idFiyatWalyutasy; } set { _idFiyatWalyutasy = value; OnPropertyChanged("idFiyatWalyutasy"); } }

        private string _parentSku;
        /// <summary>
        /// Serialized but carries no part tag. The constructor sets it empty, and toVirtualUrun
        /// fills it from the extender.
        /// </summary>
        [JsonProperty]
        public string parentSku { get { return _parentSku; } set { _parentSku = value; OnPropertyChanged("parentSku"); } }

        /// <summary>
        /// Assigns every default through the public setters, so each assignment raises a
        /// notification. The three lists start empty rather than null, and the measure, printer,
        /// currency and terminal defaults come from OrtElz constants.
        /// </summary>
        public Urun() : base(true)
        {
            this.Adi = OrtElz.BOSH;
            this.dostawkaProsent = decimal.Zero;

            // Starts as a normal product; toVirtualUrun forces the same kind on every variant it
            // builds.
            this.gornusi = YrdStrFormat.Degeri(enUrunTipi.Normal);
            this.isEksiyeGidebilir = true;
            this.isGiristenUcuzSatilabilir = false;
            this.IsPromo = false;
            this.isSatisdaDuzumiGorunsin = false;
            this.isYaramlylykBar = false;

            this.KoduTxt = OrtElz.BOSH;
            this.lst_Barkodlar = new ObservableCollection<string>();
            this.lst_EkOlculer = new ObservableCollection<EkOlcu>();
            this.lst_Duzumi = new ObservableCollection<Ikili<string, decimal>>();

            this.OlcuBirimi = OrtElz.IdSluj.Olcu;

            this.OzelKod1 = OrtElz.BOSH;
            this.OzelKod2 = OrtElz.BOSH;
            this.OzelKod3 = OrtElz.BOSH;
            this.OzelKod4 = OrtElz.BOSH;
            this.OzelKod5 = OrtElz.BOSH;

            this.printerToSendOrder = OrtElz.IdSluj.UmumyPrinter;
            this.renki = OrtElz.renk_beyaz;
            this.Stokda_EnAz = decimal.Zero;

            this.temelAlisFiyati = decimal.Zero;
            this.temelSatisFiyati = decimal.Zero;
            this.minimumSatisFiyati = decimal.Zero;
            this.price4th = decimal.Zero;

            this.toparFakturaSiraNo = 0;


            this.hazirlansinBuTerminalTarafindan = OrtElz.CouchNoId;
            this.agramyGramda1esasyOlcegin = 0;
            this.DepodakiYeri = OrtElz.BOSH;
            idFiyatWalyutasy = OrtElz.IdSluj.Walyuta;
            parentSku = OrtElz.BOSH;
        }
        #region     //////////////////////////////////////////// _I_AdiVeKoduTxt

        public string I_sluj_Id { get { return this.Id; } }
        /// <summary>
        /// When the cache has been initialised and the setting isAktif_UrunKoduTxt is on, the code
        /// in square brackets is passed as the main text, with the name as an extra part.
        /// Otherwise, including before the cache is ready, only the name is passed.
        /// </summary>
        public string I_sluj_Adi { get { if (Kesh.sluj_WasCacheInitialized && Kesh.AyarBu.mustSablonCekIcin.isAktif_UrunKoduTxt) { return _fnISlujAdi(OrtElz.inSqBrackets(this.KoduTxt), new string[] { this.Adi }); } return _fnISlujAdi(this.Adi, Array.Empty<string>()); } }

        private List<EkOlcu> _lstOlculerHepsi;

        /// <summary>
        /// Passes its private list by ref, so Isl_Urun.fnHesaplaHepsiniOlculerin can store its
        /// result there between reads.
        /// </summary>
        public List<EkOlcu> lstOlculerHepsi { get { return Isl_Urun.fnHesaplaHepsiniOlculerin(this, ref _lstOlculerHepsi); } }

        private List<string> _sluj_lst_ozler_normal;
        /// <summary>
        /// Same by-ref pattern as lstOlculerHepsi, with its own backing list, computed by
        /// Isl_Urun.fnHesaplaNormalOzleri.
        /// </summary>
        public List<string> sluj_lst_ozler_normal { get { return Isl_Urun.fnHesaplaNormalOzleri(this, ref _sluj_lst_ozler_normal); } }
        private List<string> _sluj_lst_ozler_upper_ve_diakritik_yok;
        /// <summary>
        /// Kept in a separate backing list from the normal form, so the two results never overwrite
        /// each other.
        /// </summary>
        public List<string> sluj_lst_ozler_upper_ve_diakritik_yok { get { return Isl_Urun.fnHesaplaInvariantOzleri(this, ref _sluj_lst_ozler_upper_ve_diakritik_yok); } }
        #endregion  //////////////////////////////////////////// _I_AdiVeKoduTxt

        /// <summary>
        /// Backing field for sluj_impexp; it is not serialized, so a copy made through JSON starts
        /// without one.
        /// </summary>
        private EkImpExp_Urun _sluj_impexp;
        /// <summary>
        /// Reads the barcode at position 1 through Uzantilar_String.tryGetAt rather than by direct
        /// indexing.
        /// </summary>
        public string sluj_Barkod_Bir { get { return Uzantilar_String.tryGetAt(this.lst_Barkodlar, 1); } }
        /// <summary>
        /// All barcodes joined by newlines for display. The setter stores nothing and only raises
        /// the notification.
        /// </summary>
        public string sluj_BarkodlarHepsiGostermelik { get { return Uzantilar_String.BirlestirToString<string>(this.lst_Barkodlar, OrtElz.NEWLINE); } set { OnPropertyChanged("sluj_BarkodlarHepsiGostermelik"); } }
        /// <summary>
        /// On a read that finds the field null, IfNull_New builds an EkImpExp_Urun around this
        /// product through the delegate.
        /// </summary>
        public EkImpExp_Urun sluj_impexp { get { return OrtElz.IfNull_New<EkImpExp_Urun>(ref _sluj_impexp, delegate () { return new EkImpExp_Urun(this); }); } set { _sluj_impexp = value; OnPropertyChanged("sluj_impexp"); } }
        /// <summary>
        /// Reads from keyed arbitrary storage. A missing or negative stored value reads as 0, so a
        /// stored -5 gives 0 and a stored 3 gives 3. The setter stores whatever it is given, null
        /// included.
        /// </summary>
        public decimal? sluj_maximumNegativeStockInMainMeasure { get { decimal? _popo = _fn_arbitrary_decimal_get(OrtElz.KEY_MaxNgtvStock); if (_popo == null || _popo < 0) { return 0; } return _popo; } set { _fn_arbitrary_decimal_set(OrtElz.KEY_MaxNgtvStock, value); OnPropertyChanged("sluj_maximumNegativeStockInMainMeasure"); } }
        /// <summary>
        /// These three are looked up by Id through Isl_Urunler, not taken from the local price
        /// fields, so they can differ from the values held on this instance.
        /// </summary>
        public decimal slujFytStsTemelAnaDovuzde { get { return Isl_Urunler.verTemelFiyati_anaDovuzde(enUrunHangiFiyati.temel_satis_fiyati, Id); } }
        public decimal slujFytAlsTemelAnaDovuzde { get { return Isl_Urunler.verTemelFiyati_anaDovuzde(enUrunHangiFiyati.temel_alis_fiyati, Id); } }
        public decimal slujFytMinimumStsAnaDovuzde { get { return Isl_Urunler.verTemelFiyati_anaDovuzde(enUrunHangiFiyati.minimum_satis_fiyati, Id); } }

        /// <summary>The chosen base price in the product's own currency; any other choice reads the sale price.</summary>
        public decimal fnPriceGet(enUrunHangiFiyati hangisi) => hangisi switch
        {
            enUrunHangiFiyati.temel_alis_fiyati => temelAlisFiyati,
            enUrunHangiFiyati.minimum_satis_fiyati => minimumSatisFiyati,
            _ => temelSatisFiyati,
        };

        /// <summary>Sets the chosen base price; any other choice sets the sale price.</summary>
        public void fnPriceSet(enUrunHangiFiyati hangisi, decimal fiyat)
        {
            // Mirrors the switch in fnPriceGet branch for branch, so a value set here can be read
            // back with the same choice.
            if (hangisi == enUrunHangiFiyati.temel_alis_fiyati) temelAlisFiyati = fiyat;
            else if (hangisi == enUrunHangiFiyati.minimum_satis_fiyati) minimumSatisFiyati = fiyat;
            else temelSatisFiyati = fiyat;
        }
        /// <summary>
        /// Nullable flag kept in arbitrary bool storage under OrtElz.KEY_CashSaleOnly. The
        /// constructor does not set it, so it has no default here.
        /// </summary>
        public bool? sluj_isCashSaleOnly { get { return _fn_arbitrary_bool_get(OrtElz.KEY_CashSaleOnly); } set { _fn_arbitrary_bool_set(OrtElz.KEY_CashSaleOnly, value); OnPropertyChanged("sluj_isCashSaleOnly"); } }
    }
    /// <summary>
    /// Describes one variant of a parent product. It holds the parent reference, a sort offset,
    /// code and name suffixes, one barcode, and an amount and direction per price. It is combined
    /// with a parent Urun in toVirtualUrun.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn), OptInSerialize]
    public class SkuExtender : _TemelObje_02_Id
    {
        /// <summary>
        /// Copied unchanged into the virtual product's parentSku.
        /// </summary>
        [JsonProperty]
        public string parentSku { get; set; }

        [JsonProperty]
        public long customSortOrder { get; set; }

        [JsonProperty]
        public string suffixfor_codetxt { get; set; }
        [JsonProperty]
        public string suffixfor_name { get; set; }
        [JsonProperty]
        public string barcode { get; set; }
        /// <summary>
        /// Deltas applied by fnGetPrice. The text rendering shows their absolute value, so the sign
        /// is taken from the matching direction field.
        /// </summary>
        [JsonProperty]
        public decimal delta_baseSalePrice { get; set; }
        [JsonProperty]
        public decimal delta_basePurchasePrice { get; set; }
        [JsonProperty]
        public decimal delta_minimumSalePrice { get; set; }
        [JsonProperty]
        public decimal delta_4thPrice { get; set; }

        /// <summary>
        /// A direction equal to YrdStrFormat.Degeri(enAddSubtract.add) adds the delta; any other
        /// value subtracts it.
        /// </summary>
        [JsonProperty]
        public long direction_baseSalePrice { get; set; }
        [JsonProperty]
        public long direction_basePurchasePrice { get; set; }
        [JsonProperty]
        public long direction_minimumSalePrice { get; set; }
        [JsonProperty]
        public long direction_4thPrice { get; set; }


        /// <summary>
        /// All suffix strings start empty, every delta starts at zero and every direction starts at
        /// add. A new extender therefore leaves the parent's prices unchanged.
        /// </summary>
        public SkuExtender() : base(true)
        {
            parentSku = OrtElz.BOSH;
            suffixfor_codetxt = OrtElz.BOSH;
            suffixfor_name = OrtElz.BOSH;
            barcode = OrtElz.BOSH;
            delta_4thPrice = decimal.Zero;
            delta_basePurchasePrice = decimal.Zero;
            delta_baseSalePrice = decimal.Zero;
            delta_minimumSalePrice = decimal.Zero;
            this.customSortOrder = 0;


            this.direction_baseSalePrice = YrdStrFormat.Degeri(enAddSubtract.add);
            this.direction_basePurchasePrice = YrdStrFormat.Degeri(enAddSubtract.add);
            this.direction_minimumSalePrice = YrdStrFormat.Degeri(enAddSubtract.add);
            this.direction_4thPrice = YrdStrFormat.Degeri(enAddSubtract.add);
        }

        /// <summary>
        /// Builds a summary of the variant: the code suffix in curly brackets, then the name
        /// suffix. The barcode in brackets follows when it is present, and a slash with the sort
        /// order when that is positive. The four signed deltas come last, joined by slashes in the
        /// order sale, purchase, minimum sale, 4th. The two halves go on separate lines by default,
        /// or are joined with Anx_CLN otherwise.
        /// </summary>
        public string fnAdiSluj(bool onSeparateLines = true)
        {
            string _a1 = suffixfor_codetxt.SafeString();
            // An empty suffix is shown as the localized unknown text, so the brackets never end up
            // empty.
            if (_a1 == OrtElz.BOSH) { _a1 = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false); }

            string _a2 = suffixfor_name.SafeString();
            if (_a2 == OrtElz.BOSH) { _a2 = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false); }

            string _final = klYazi.Anx_SPC(OrtElz.inCurlyBrackets(_a1)) + _a2;
            if (barcode.SafeString() != OrtElz.BOSH) { _final = klYazi.Anx_SPC(_final) + OrtElz.inBrackets(barcode.SafeString()); }
            // A sort order of zero or less is left out of the text.
            if (customSortOrder > 0) { _final = _final + OrtElz.SLASH + customSortOrder.ToString(); }

            string _f = format_price(direction_baseSalePrice, delta_baseSalePrice) + OrtElz.SLASH + format_price(direction_basePurchasePrice, delta_basePurchasePrice) + OrtElz.SLASH + format_price(direction_minimumSalePrice, delta_minimumSalePrice) + OrtElz.SLASH + format_price(direction_4thPrice, delta_4thPrice);
            if (onSeparateLines) { return klYazi.Anx_NL(_final) + _f; }

            return klYazi.Anx_CLN(_final) + _f;
        }

        private string format_price(long direction, decimal delta)
        {
            // Only the add value gives a plus sign; every other direction value is shown as minus.
            string _plm = OrtElz.PLUS; if (direction != YrdStrFormat.Degeri(enAddSubtract.add)) { _plm = OrtElz.MINUS; }

            // Math.Abs removes the delta's own sign, so the sign comes from the direction alone.
            // For example, subtract with a delta of -5 renders as minus followed by 5.
            return _plm + YrdStrFormat.FormatlaGenel(Math.Abs(delta), 0);
        }

        /// <summary>
        /// xtn must not be null, because its members are read on every path. The result takes the
        /// extender's Id and parentSku, has only the extender's barcode, and has each price shifted
        /// by fnGetPrice.
        /// </summary>
        public static Urun toVirtualUrun(Urun proto, SkuExtender xtn)
        {
            if (proto == null)
            {
                // With no parent, a fresh product with the unknown-name text is used, and the
                // extender's suffixes are not appended to it.
                proto = new Urun();
                proto.Adi = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false);
            }
            else
            {
                // Works on the result of HelperJson.DerinKopyaJson rather than on the object
                // passed in, then appends each suffix in curly brackets to the name and code.
                proto = HelperJson.DerinKopyaJson<Urun>(proto);
                proto.Adi = klYazi.Anx_SPC(proto.Adi) + OrtElz.inCurlyBrackets(xtn.suffixfor_name);
                proto.KoduTxt = klYazi.Anx_SPC(proto.KoduTxt) + OrtElz.inCurlyBrackets(xtn.suffixfor_codetxt);
            }

            proto.gornusi = YrdStrFormat.Degeri(enUrunTipi.Normal);
            // Offsets the parent's order by the variant's customSortOrder only when it is nonzero.
            // For example, 10 with an offset of 3 gives 13, and 0 stays 0.
            if (proto.toparFakturaSiraNo != 0)
            {
                proto.toparFakturaSiraNo = proto.toparFakturaSiraNo + xtn.customSortOrder;
            }
            // Replaces the parent's barcodes, so the variant keeps only its own barcode, or none
            // when that is empty.
            proto.lst_Barkodlar = new ObservableCollection<string>();
            if (xtn.barcode.SafeString() != OrtElz.BOSH) { proto.lst_Barkodlar.Add(xtn.barcode.SafeString()); }
            // Taking the extender's Id lets lookups that go by Id, such as the sluj price
            // properties, resolve to the variant rather than the parent.
            proto.Id = xtn.Id;
            proto.parentSku = xtn.parentSku;
            // Each price is shifted independently. For example, a base of 100 with add and delta
            // 15 gives 115, and with subtract gives 85.
            proto.temelSatisFiyati = fnGetPrice(proto.temelSatisFiyati, xtn.direction_baseSalePrice, xtn.delta_baseSalePrice);
            proto.temelAlisFiyati = fnGetPrice(proto.temelAlisFiyati, xtn.direction_basePurchasePrice, xtn.delta_basePurchasePrice);

            proto.minimumSatisFiyati = fnGetPrice(proto.minimumSatisFiyati, xtn.direction_minimumSalePrice, xtn.delta_minimumSalePrice);
            proto.price4th = fnGetPrice(proto.price4th, xtn.direction_4thPrice, xtn.delta_4thPrice);

            // Only an active parent takes the extender's status; an inactive parent keeps its own
            // status whatever the extender holds.
            if (proto.StatusIsAktif == YrdStrFormat.Degeri(enObjeStatusu.Aktif))
            {
                proto.StatusIsAktif = xtn.StatusIsAktif;
            }
            return proto;
        }

        /// <summary>
        /// The result is passed through Math.Abs, so it is never negative.
        /// </summary>
        public static decimal fnGetPrice(decimal basePrice, long direction, decimal delta)
        {
            // An overshoot flips to a positive value instead of going below zero. For example, a
            // base of 100 with subtract and delta 120 gives |−20| = 20, and the same happens on
            // the add branch with a large negative delta.
            if (direction == YrdStrFormat.Degeri(enAddSubtract.add)) { return Math.Abs(basePrice + delta); }
            return Math.Abs(basePrice - delta);
        }
    }

}
