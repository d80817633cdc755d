/*
 * Holds one user's invoice settings: permission flags, automatic actions, print and receipt
 * options, default ids and enum numbers for new invoices, and allow/deny sets for invoice and
 * payment types. The parameterless constructor assigns the defaults. The terminal-type constructor
 * chains to it and then narrows the two sets and several flags for the given terminal role. Only
 * properties marked JsonProperty are serialized, so the private backing fields hold the data while
 * Json.NET reads and writes the public properties. A setter that accepts its value stores it and
 * raises OnPropertyChanged with the property's own name; the copy-count and list setters first
 * drop some values.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Is3.Izinler;
using Is3.Tipler;
using Obnero.Ortak;
using IdSluj = Obnero.Ortak.OrtElz.IdSluj;

namespace Is3.Islemler
{
    /// <summary>
    /// With OptIn, Json.NET only writes and reads members carrying JsonProperty. The private
    /// backing fields are skipped, so a new setting needs that attribute on its property to be
    /// persisted at all.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Izin_Fatura : _TemelObje
    {
        /// <summary>
        /// Assigns every default. With two public constructors and no JsonConstructor attribute,
        /// Json.NET uses this parameterless one when deserializing, so a setting missing from
        /// stored JSON keeps the value assigned here. Assignments to backing fields raise no change
        /// notification, while those made through properties do. Members not assigned here, such as
        /// izin_canAttachFile and both YasakIseBile price flags, start at false from the language
        /// default.
        /// </summary>
        public Izin_Fatura()
        {

            #region defaults...
            // These first lines write straight to backing fields, so nothing is notified. Several
            // of the same settings are assigned again through their properties further down with
            // the same values, and those later assignments do notify.
            _izin_VarOlanFaturayiYenidenEkleyebilir = true;
            _izin_PromoyaIzinVarManually_Satisda = false;
            _izin_PromoyaIzinVarManually_Alisda = false;
            // These three go through their properties, unlike their neighbours, so each raises
            // OnPropertyChanged during construction.
            izin_SadeceKendineAitFaturalariAratabilir = false;
            izin_SadeceKendineAitCernovikFaturalariAratabilir = false;
            izin_garalamaEkle_depoHesapMustIzinKontroluYapilsin = true;

            // Receipt-printer output for invoices is on by default.
            _baska_FaturaCekPrinterdenCiksin = true;
            // default(decimal) is 0m, so the minimum total starts at zero.
            _baska_CekCikarmakIcinMinimumToplamFiyat = default(decimal);

            // Most of the item and customer editing permissions start true.
            // izin_kalemlerinSirasiniDegistirebilir is the one in this group that starts false.
            _izin_Degistirebilir_EkOlcuyu = true;
            _izin_DuplicateYapabilirUrunu = true;
            _izin_MusteriyiManualSecebilir = true;
            _izinUrunuManualSecebilir = true;
            _izin_kalemdeGorebilirOzleriniUrunun = true;
            _izin_arassalapBiler = true;
            _izin_kalemSatiriniAyirabilir = true;
            _izin_kalemlerinSirasiniDegistirebilir = false;

            // Of the automatic actions, only oto_BarkodYeriniTemizle and
            // oto_IzinVerilenUrunlerFaturaOtomatik0sayiylaEklensin start false; the other five
            // start true.
            oto_KoduTxt = true;
            oto_Tarihi = true;
            oto_EkledenSonraTemizle = true;
            oto_BarkodYeriniTemizle = false;
            oto_IzinVerilenUrunlerFaturaOtomatik0sayiylaEklensin = false;
            oto_PrintCek = true;
            oto_OpenCashDrawer = true;

            // The default ids are strings taken from IdSluj. def_DepoYA and def_DepoDAN start from
            // the same Depo value, and def_Musteri and def_Musteri_2 both start from Kontragent.
            _def_Hesap = IdSluj.Defter;

            _def_DepoYA = IdSluj.Depo;
            _def_DepoDAN = IdSluj.Depo;

            _def_Musteri = IdSluj.Kontragent;
            _def_Musteri_2 = IdSluj.Kontragent;

            // The default unit id starts at 0.
            _def_OlcuBirimi = 0;

            // Both enum defaults are turned into longs through YrdStrFormat.Degeri because
            // def_OdemeTipi and def_FatTipi store longs. The terminal constructor adds entries to
            // the allow sets with the same conversion, so the stored numbers line up.
            def_OdemeTipi = YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit);
            def_FatTipi = YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN);

            // The customer search and note inputs are hidden by default, and selling out of FIFO
            // order is not permitted.
            _baska_FaturaAdatyMustSearchVeBellikSetiriGorunsun = false;
            _izin_canSellOutOfFiFoOrder = false;

            #region "cosmetic changes in UI"
            // This value is assigned again through the property after the region, with the same
            // result.
            baska_FaturaGUIbasitOlsun = false;
            #endregion
            #endregion

            // Both sets must exist before anything reads them, because their getters call a method
            // on the backing field. Assigning through the setter passes its null check, since a
            // freshly created instance is never null.
            ayrIzinFatTipi = new clYasakli_ve_Izinli<long>();
            ayrIzinOdemeTipi = new clYasakli_ve_Izinli<long>();
            // 1 lies inside the 0 to 99 range the copy-count setters accept, so both assignments
            // take effect and notify.
            baska_PrintIcinKopyaSayisi = 1;
            baska_PrintIcinKopyaSayisiTopar = 1;
            baska_FaturaGUIbasitOlsun = false;
            baska_LimitiniAsanMusterilereSatisYapilmasin = false;
            baska_fatEkledenOnceTasdikIstenilsin = false;
            // Repeats, through the properties, the false values already written to the backing
            // fields earlier, this time with notification.
            izin_PromoyaIzinVarManually_Alisda = false;
            izin_PromoyaIzinVarManually_Satisda = false;
            // Search, the Ctrl+Q drawer shortcut, and discount, VAT, price and quantity editing
            // start allowed. The terminal constructor turns some of them off per role.
            izin_ArayabilirFaturalari = true;
            izin_CtrlQ_ilePulSaklayjynyAcypBiler = true;
            izin_Degistirebilir_Iskontolari = true;
            izin_Degistirebilir_KDVyi = true;
            izin_Degistirebilir_UrunFiyatini = true;
            // Changing the currency conversion rate starts prohibited, and no role in the terminal
            // constructor turns it on.
            izin_Degistirebilir_WalyutaKursuny = false;
            izin_Degistirebilir_EkOlcununTemeleOranini = true;
            izin_Degistirebilir_UrunSayisini = true;
            izin_YanlisOlarakIsaretleyebilir = true;
            // Second assignment of the same true value that was first written to the backing
            // field, now with notification.
            izin_VarOlanFaturayiYenidenEkleyebilir = true;
            izin_PrintIcinKopyaSayisiniDegistirebilir = true;
            // All four YasakDegildeUyariOlsun flags start false.
            izin_YasakDegildeUyariOlsun_Urun_UcuzSatisda = false;
            izin_YasakDegildeUyariOlsun_Urun_MinimimumSatisdanUcuzSatisda = false;
            izin_YasakDegildeUyariOlsun_Urun_YetersizStokda = false;
            izin_YasakDegildeUyariOlsun_SadeceNakitSatilmaliMusteriyeVeresiyede = false;
            // Print and Excel export from the preview are off by default, while invoice totals are
            // shown in search results.
            izin_previewde_print_ve_excelexport_yapabilir = false;
            izin_aramadaToplamParaGorunsun = true;
            // GPS coordinates are not attached by default, and the barcode-found sound is on.
            baska_GaralamaAttachGPScoordinates = false;
            baska_BarkodTapylanBolsaSesOynat = true;
        }

        /// <summary>
        /// Chains to this() first so that every default and both allow/deny sets exist before they
        /// are narrowed. Three passes follow, all keyed on the terminal role: the invoice-type set,
        /// the payment-type set, then individual flags. The two if chains are independent, so a
        /// role's result in one does not affect the other.
        /// </summary>
        public Izin_Fatura(enTerminalTipi tipTerminalin) : this()
        {
            // The Admin branch is empty, so Admin keeps the invoice-type set exactly as the
            // parameterless constructor built it. A role not named in this chain also leaves the
            // set untouched, because the chain has no final else.
            if (tipTerminalin == enTerminalTipi.Admin)
            {
            }
            else if (tipTerminalin == enTerminalTipi.Satici)
            {
                // Each use of ayrIzinFatTipi goes through the getter, so fnSetArananShey runs
                // before hs_izinli.Add is called on whatever it returns. The added number is the
                // YrdStrFormat.Degeri long, matching how def_FatTipi is stored.
                ayrIzinFatTipi.hs_izinli.Add(YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN));
            }
            else if (tipTerminalin == enTerminalTipi.DepoIscisi)
            {
                // A warehouse worker gets the transfer-between-warehouses type added to the allow
                // set instead of the sales type.
                ayrIzinFatTipi.hs_izinli.Add(YrdStrFormat.Degeri(enFatTipi.DEPOLARARASI));
            }
            else if (tipTerminalin == enTerminalTipi.Kassir)
            {
                // The cashier is given no invoice type at all, using IsHepsiYasak rather than an
                // allow entry.
                ayrIzinFatTipi.IsHepsiYasak = true;
            }

            // Here the else below covers DepoIscisi, Kassir and any role not listed, so only Admin
            // and Satici can keep payment types. For example, DepoIscisi ends with DEPOLARARASI as
            // its only allowed invoice type and with every payment type forbidden.
            if (tipTerminalin == enTerminalTipi.Admin)
            {
            }
            else if (tipTerminalin == enTerminalTipi.Satici)
            {
                // Satici is limited to the cash payment type, the same value used for
                // def_OdemeTipi.
                ayrIzinOdemeTipi.hs_izinli.Add(YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit));
            }
            else
            {
                ayrIzinOdemeTipi.IsHepsiYasak = true;
            }

            // Admin relies on the defaults unchanged, and every other listed role only turns flags
            // off on top of them. No case here turns a flag on.
            switch (tipTerminalin)
            {
                case enTerminalTipi.Admin:
                    #region defaultlar hepsini izinli olarak donderilmis kodla
                    #endregion
                    break;

                case enTerminalTipi.Satici:
                    #region 
                    // The seller keeps search, price, quantity, discount and VAT editing, and
                    // loses only the Ctrl+Q cash drawer shortcut.
                    izin_CtrlQ_ilePulSaklayjynyAcypBiler = false;
                    #endregion
                    break;

                case enTerminalTipi.DepoIscisi:
                    #region 
                    // The warehouse worker loses search, the Ctrl+Q shortcut, discount, VAT, price
                    // and quantity editing, and marking invoices invalid. Measure-unit and ratio
                    // edits keep their defaults.
                    izin_ArayabilirFaturalari = false;
                    izin_CtrlQ_ilePulSaklayjynyAcypBiler = false;
                    izin_Degistirebilir_Iskontolari = false;
                    izin_Degistirebilir_KDVyi = false;
                    izin_Degistirebilir_UrunFiyatini = false;
                    izin_Degistirebilir_UrunSayisini = false;
                    izin_YanlisOlarakIsaretleyebilir = false;
                    #endregion
                    break;

                case enTerminalTipi.Kassir:
                    #region 
                    // The cashier keeps price, quantity, discount and VAT editing, but loses
                    // search, the Ctrl+Q shortcut and marking invoices invalid.
                    izin_ArayabilirFaturalari = false;
                    izin_CtrlQ_ilePulSaklayjynyAcypBiler = false;
                    izin_YanlisOlarakIsaretleyebilir = false;

                    #endregion
                    break;

                // Any other role keeps every flag default here, even though the payment chain
                // above has already forbidden all payment types for it.
                default:
                    break;
            }




        }

        #region external settings
        /// <summary>
        /// Each setting in this region follows the same pattern: a private field; LocalizedCategory
        /// and LocalizedDisplayName with enYazilar keys for its group and label; JsonProperty so it
        /// is persisted; and a setter. The setter raises OnPropertyChanged on every accepted
        /// assignment, even when the new value equals the old one.
        /// </summary>
        bool _baska_LimitiniAsanMusterilereSatisYapilmasin;
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_prohibitSaleToCounteragentsWithDebtLimitOverflow)]
        [JsonProperty]
        public bool baska_LimitiniAsanMusterilereSatisYapilmasin
        {
            get { return _baska_LimitiniAsanMusterilereSatisYapilmasin; }
            // The string passed must equal the property name. If the property is renamed without
            // updating this literal, listeners get notified for a name that no longer exists.
            set { _baska_LimitiniAsanMusterilereSatisYapilmasin = value; OnPropertyChanged("baska_LimitiniAsanMusterilereSatisYapilmasin"); }
        }

        /// <summary>
        /// Starts false, so saving a new invoice asks for no confirmation by default.
        /// </summary>
        bool _baska_fatEkledenOnceTasdikIstenilsin;
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_askForConfirmationWhenSavingNewInvoice)]
        [JsonProperty]
        public bool baska_fatEkledenOnceTasdikIstenilsin
        {
            get { return _baska_fatEkledenOnceTasdikIstenilsin; }
            set { _baska_fatEkledenOnceTasdikIstenilsin = value; OnPropertyChanged("baska_fatEkledenOnceTasdikIstenilsin"); }
        }

        long _baska_PrintIcinKopyaSayisi;
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_numberOfCopiesToPrintForSingleInvoice)]
        [JsonProperty]
        public long baska_PrintIcinKopyaSayisi
        {
            get { return _baska_PrintIcinKopyaSayisi; }
            set
            {
                // Values outside 0 to 99 are dropped without notification and the old value stays.
                // For example, setting 150 or -1 after the default 1 leaves 1, while 0 and 99 are
                // both stored.
                if (value < 0 || value > 99) return;
                _baska_PrintIcinKopyaSayisi = value;
                OnPropertyChanged("baska_PrintIcinKopyaSayisi");
            }
        }

        long _baska_PrintIcinKopyaSayisiTopar;
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_numberOfCopiesToPrintForGroupInvoice)]
        [JsonProperty]
        public long baska_PrintIcinKopyaSayisiTopar
        {
            get { return _baska_PrintIcinKopyaSayisiTopar; }
            set
            {
                // Uses the same 0 to 99 guard as baska_PrintIcinKopyaSayisi but keeps its own
                // value, so the single and group copy counts can differ.
                if (value < 0 || value > 99) return;
                _baska_PrintIcinKopyaSayisiTopar = value;
                OnPropertyChanged("baska_PrintIcinKopyaSayisiTopar");
            }
        }

        decimal _baska_CekCikarmakIcinMinimumToplamFiyat;
        /// <summary>
        /// Browsable(false) hides this setting from property-grid editors, even though it carries
        /// category and display-name attributes. It is still serialized and can be set from code.
        /// </summary>
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_minimumTotalSumForInvoicePrinting)]
        [Browsable(false)]
        [JsonProperty]
        public decimal baska_CekCikarmakIcinMinimumToplamFiyat
        {
            get { return _baska_CekCikarmakIcinMinimumToplamFiyat; }
            // No range check here, so any decimal, including a negative one, is stored as given.
            set { _baska_CekCikarmakIcinMinimumToplamFiyat = value; OnPropertyChanged("baska_CekCikarmakIcinMinimumToplamFiyat"); }
        }

        /// <summary>
        /// The constructor assigns this once to the field and once through the property, both
        /// false.
        /// </summary>
        bool _baska_FaturaGUIbasitOlsun;
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_inUIpreferSimplifiedUI)]
        [JsonProperty]
        public bool baska_FaturaGUIbasitOlsun
        {
            get { return _baska_FaturaGUIbasitOlsun; }
            set { _baska_FaturaGUIbasitOlsun = value; OnPropertyChanged("baska_FaturaGUIbasitOlsun"); }
        }

        /// <summary>
        /// Starts false from the constructor.
        /// </summary>
        bool _baska_FaturaAdatyMustSearchVeBellikSetiriGorunsun;
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_inNormalAndTouchscreenInvoiceUIsShowSearchForCustomerAndInvoiceNoteInputBoxes)]
        [JsonProperty]
        public bool baska_FaturaAdatyMustSearchVeBellikSetiriGorunsun
        {
            get { return _baska_FaturaAdatyMustSearchVeBellikSetiriGorunsun; }
            set { _baska_FaturaAdatyMustSearchVeBellikSetiriGorunsun = value; OnPropertyChanged("baska_FaturaAdatyMustSearchVeBellikSetiriGorunsun"); }
        }

        /// <summary>
        /// Starts false, so draft saving attaches no GPS coordinates unless this is turned on.
        /// </summary>
        bool _baska_GaralamaAttachGPScoordinates;
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_inAndroidAttachGpsCoordinatesToDraftInvoiceWhenSavingNewDraft)]
        [JsonProperty]
        public bool baska_GaralamaAttachGPScoordinates
        {
            get { return _baska_GaralamaAttachGPScoordinates; }
            set { _baska_GaralamaAttachGPScoordinates = value; OnPropertyChanged("baska_GaralamaAttachGPScoordinates"); }
        }

        /// <summary>
        /// Starts true from the constructor.
        /// </summary>
        bool _baska_BarkodTapylanBolsaSesOynat;
        [Is3.Dil.LocalizedCategory(enYazilar.common_category_other)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_playTheSoundIfBarcodeWasFound)]
        [JsonProperty]
        public bool baska_BarkodTapylanBolsaSesOynat
        {
            get { return _baska_BarkodTapylanBolsaSesOynat; }
            set { _baska_BarkodTapylanBolsaSesOynat = value; OnPropertyChanged("baska_BarkodTapylanBolsaSesOynat"); }
        }

        bool _baska_FaturaCekPrinterdenCiksin;
        /// <summary>
        /// Unlike the rest of this region, this setting is grouped under the receipt-printer
        /// category.
        /// </summary>
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_receiptPrinter)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_other_useReceiptPrinterForInvoicePrinting)]
        [JsonProperty]
        public bool baska_FaturaCekPrinterdenCiksin
        {
            get { return _baska_FaturaCekPrinterdenCiksin; }
            set { _baska_FaturaCekPrinterdenCiksin = value; OnPropertyChanged("baska_FaturaCekPrinterdenCiksin"); }
        }


        //------defaultlari
        long _def_FatTipi;
        /// <summary>
        /// The default-value settings are all hidden from property grids with Browsable(false) but
        /// are still persisted. They hold ids and enum numbers rather than switches.
        /// </summary>
        [Browsable(false)]
        [JsonProperty]
        public long def_FatTipi
        {
            get { return _def_FatTipi; }
            set { _def_FatTipi = value; OnPropertyChanged("def_FatTipi"); }
        }
        /// <summary>
        /// Holds the YrdStrFormat.Degeri number of a payment type, not the enum itself.
        /// </summary>
        long _def_OdemeTipi;
        [Browsable(false)]
        [JsonProperty]
        public long def_OdemeTipi
        {
            get { return _def_OdemeTipi; }
            set { _def_OdemeTipi = value; OnPropertyChanged("def_OdemeTipi"); }
        }
        /// <summary>
        /// The string ids have no null or format check. The constructor fills them from IdSluj, and
        /// JSON may overwrite them with any string, including null.
        /// </summary>
        string _def_Musteri;
        [Browsable(false)]
        [JsonProperty]
        public string def_Musteri
        {
            get { return _def_Musteri; }
            set { _def_Musteri = value; OnPropertyChanged("def_Musteri"); }
        }
        string _def_Musteri_2;
        [Browsable(false)]
        [JsonProperty]
        public string def_Musteri_2
        {
            get { return _def_Musteri_2; }
            set { _def_Musteri_2 = value; OnPropertyChanged("def_Musteri_2"); }
        }

        /// <summary>
        /// def_DepoDAN and def_DepoYA are separate settings that only share their starting value.
        /// </summary>
        string _def_DepoDAN;
        [Browsable(false)]
        [JsonProperty]
        public string def_DepoDAN
        {
            get { return _def_DepoDAN; }
            set { _def_DepoDAN = value; OnPropertyChanged("def_DepoDAN"); }
        }
        string _def_DepoYA;
        [Browsable(false)]
        [JsonProperty]
        public string def_DepoYA
        {
            get { return _def_DepoYA; }
            set { _def_DepoYA = value; OnPropertyChanged("def_DepoYA"); }
        }

        string _def_Hesap;
        [Browsable(false)]
        [JsonProperty]
        public string def_Hesap
        {
            get { return _def_Hesap; }
            set { _def_Hesap = value; OnPropertyChanged("def_Hesap"); }
        }

        /// <summary>
        /// Starts at 0 from the constructor and accepts any long.
        /// </summary>
        long _def_OlcuBirimi;
        [Browsable(false)]
        [JsonProperty]
        public long def_OlcuBirimi
        {
            get { return _def_OlcuBirimi; }
            set { _def_OlcuBirimi = value; OnPropertyChanged("def_OlcuBirimi"); }
        }

        //------otos olacak seyler
        bool _oto_PrintCek;
        /// <summary>
        /// The automatic-action switches are grouped under the automatic-things category. Their
        /// starting values come from the parameterless constructor only; no terminal role changes
        /// them.
        /// </summary>
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_automaticThings)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_auto_printReceiptOnSale)]
        [JsonProperty]
        public bool oto_PrintCek
        {
            get { return _oto_PrintCek; }
            set { _oto_PrintCek = value; OnPropertyChanged("oto_PrintCek"); }
        }

        bool _oto_OpenCashDrawer;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_automaticThings)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_auto_openCashDrawerOnSale)]
        [JsonProperty]
        public bool oto_OpenCashDrawer
        {
            get { return _oto_OpenCashDrawer; }
            set { _oto_OpenCashDrawer = value; OnPropertyChanged("oto_OpenCashDrawer"); }
        }

        bool _oto_Tarihi;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_automaticThings)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_auto_invoiceDateOnSave)]
        [JsonProperty]
        public bool oto_Tarihi
        {
            get { return _oto_Tarihi; }
            set { _oto_Tarihi = value; OnPropertyChanged("oto_Tarihi"); }
        }

        bool _oto_KoduTxt;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_automaticThings)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_auto_generateInvoiceCode)]
        [JsonProperty]
        public bool oto_KoduTxt
        {
            get { return _oto_KoduTxt; }
            set { _oto_KoduTxt = value; OnPropertyChanged("oto_KoduTxt"); }
        }

        bool _oto_EkledenSonraTemizle;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_automaticThings)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_auto_clearAfterInvoiceSaving)]
        [JsonProperty]
        public bool oto_EkledenSonraTemizle
        {
            get { return _oto_EkledenSonraTemizle; }
            set { _oto_EkledenSonraTemizle = value; OnPropertyChanged("oto_EkledenSonraTemizle"); }
        }

        /// <summary>
        /// One of the two automatic switches that start false.
        /// </summary>
        bool _oto_BarkodYeriniTemizle;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_automaticThings)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_auto_clearBarcodeInput)]
        [JsonProperty]
        public bool oto_BarkodYeriniTemizle
        {
            get { return _oto_BarkodYeriniTemizle; }
            set { _oto_BarkodYeriniTemizle = value; OnPropertyChanged("oto_BarkodYeriniTemizle"); }
        }

        /// <summary>
        /// Also starts false, so permitted items are not auto-added with quantity 0 unless this is
        /// enabled.
        /// </summary>
        bool _oto_IzinVerilenUrunlerFaturaOtomatik0sayiylaEklensin;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_automaticThings)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_auto_addPermittedSkusToNewInvoiceWithQty0)]
        [JsonProperty]
        public bool oto_IzinVerilenUrunlerFaturaOtomatik0sayiylaEklensin
        {
            get { return _oto_IzinVerilenUrunlerFaturaOtomatik0sayiylaEklensin; }
            set { _oto_IzinVerilenUrunlerFaturaOtomatik0sayiylaEklensin = value; OnPropertyChanged("oto_IzinVerilenUrunlerFaturaOtomatik0sayiylaEklensin"); }
        }

        //-----izinler
        bool _izin_PrintIcinKopyaSayisiniDegistirebilir;
        /// <summary>
        /// Permission flags start from the parameterless constructor, and the terminal constructor
        /// can then switch some of them off per role.
        /// </summary>
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_numberOfCopiesForPrinting)]
        [JsonProperty]
        public bool izin_PrintIcinKopyaSayisiniDegistirebilir
        {
            get { return _izin_PrintIcinKopyaSayisiniDegistirebilir; }
            set { _izin_PrintIcinKopyaSayisiniDegistirebilir = value; OnPropertyChanged("izin_PrintIcinKopyaSayisiniDegistirebilir"); }
        }

        /// <summary>
        /// Turned off for DepoIscisi and Kassir in the terminal constructor.
        /// </summary>
        bool _izin_ArayabilirFaturalari;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canSearchForInvoice)]
        [JsonProperty]
        public bool izin_ArayabilirFaturalari
        {
            get { return _izin_ArayabilirFaturalari; }
            set { _izin_ArayabilirFaturalari = value; OnPropertyChanged("izin_ArayabilirFaturalari"); }
        }
        /// <summary>
        /// Turned off for DepoIscisi and Kassir.
        /// </summary>
        bool _izin_YanlisOlarakIsaretleyebilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canMarkInvoicesAsInvalid)]
        [JsonProperty]
        public bool izin_YanlisOlarakIsaretleyebilir
        {
            get { return _izin_YanlisOlarakIsaretleyebilir; }
            set { _izin_YanlisOlarakIsaretleyebilir = value; OnPropertyChanged("izin_YanlisOlarakIsaretleyebilir"); }
        }

        /// <summary>
        /// Defaults to false, and no role in the terminal constructor changes it.
        /// </summary>
        bool _izin_Degistirebilir_WalyutaKursuny;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_conversionRateOfCurrency)]
        [JsonProperty]
        public bool izin_Degistirebilir_WalyutaKursuny
        {
            get { return _izin_Degistirebilir_WalyutaKursuny; }
            set { _izin_Degistirebilir_WalyutaKursuny = value; OnPropertyChanged("izin_Degistirebilir_WalyutaKursuny"); }
        }

        /// <summary>
        /// Turned off only for DepoIscisi among the terminal roles.
        /// </summary>
        bool _izin_Degistirebilir_UrunFiyatini;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_lineItemPriceGenerally)]
        [JsonProperty]
        public bool izin_Degistirebilir_UrunFiyatini
        {
            get { return _izin_Degistirebilir_UrunFiyatini; }
            set { _izin_Degistirebilir_UrunFiyatini = value; OnPropertyChanged("izin_Degistirebilir_UrunFiyatini"); }
        }

        /// <summary>
        /// Not assigned in either constructor, so it starts false until it is set or loaded from
        /// JSON. The same holds for the ToAnaAlisFiyatina flag below.
        /// </summary>
        bool _izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToMinimumSatisFiyatina;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_lineItemPriceToMinimumSalePriceEvenIfGenerallyProhibited)]
        [JsonProperty]
        public bool izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToMinimumSatisFiyatina
        {
            get { return _izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToMinimumSatisFiyatina; }
            set { _izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToMinimumSatisFiyatina = value; OnPropertyChanged("izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToMinimumSatisFiyatina"); }
        }

        bool _izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToAnaAlisFiyatina;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_lineItemPriceToMainPurchasePriceEvenIfGenerallyProhibited)]
        [JsonProperty]
        public bool izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToAnaAlisFiyatina
        {
            get { return _izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToAnaAlisFiyatina; }
            set { _izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToAnaAlisFiyatina = value; OnPropertyChanged("izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToAnaAlisFiyatina"); }
        }


        bool _izin_Degistirebilir_EkOlcuyu;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_additionalMeasureUnit)]
        [JsonProperty]
        public bool izin_Degistirebilir_EkOlcuyu
        {
            get { return _izin_Degistirebilir_EkOlcuyu; }
            set { _izin_Degistirebilir_EkOlcuyu = value; OnPropertyChanged("izin_Degistirebilir_EkOlcuyu"); }
        }

        /// <summary>
        /// The backing field name lacks the underscore after Degistirebilir. The notification
        /// string uses the property name, not the field name.
        /// </summary>
        bool _izin_DegistirebilirEkOlcununTemeleOranini;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_additionalMeasureRatioToMainMeasure)]
        [JsonProperty]
        public bool izin_Degistirebilir_EkOlcununTemeleOranini
        {
            get { return _izin_DegistirebilirEkOlcununTemeleOranini; }
            set { _izin_DegistirebilirEkOlcununTemeleOranini = value; OnPropertyChanged("izin_Degistirebilir_EkOlcununTemeleOranini"); }
        }

        /// <summary>
        /// Turned off for DepoIscisi.
        /// </summary>
        bool _izin_Degistirebilir_UrunSayisini;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_qtyOfLineItems)]
        [JsonProperty]
        public bool izin_Degistirebilir_UrunSayisini
        {
            get { return _izin_Degistirebilir_UrunSayisini; }
            set { _izin_Degistirebilir_UrunSayisini = value; OnPropertyChanged("izin_Degistirebilir_UrunSayisini"); }
        }


        /// <summary>
        /// Discount and VAT editing are both turned off for DepoIscisi and left on for the other
        /// roles.
        /// </summary>
        bool _izin_Degistirebilir_Iskontolari;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_discount)]
        [JsonProperty]
        public bool izin_Degistirebilir_Iskontolari
        {
            get { return _izin_Degistirebilir_Iskontolari; }
            set { _izin_Degistirebilir_Iskontolari = value; OnPropertyChanged("izin_Degistirebilir_Iskontolari"); }
        }
        bool _izin_Degistirebilir_KDVyi;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChange_vatPercentage)]
        [JsonProperty]
        public bool izin_Degistirebilir_KDVyi
        {
            get { return _izin_Degistirebilir_KDVyi; }
            set { _izin_Degistirebilir_KDVyi = value; OnPropertyChanged("izin_Degistirebilir_KDVyi"); }
        }


        /// <summary>
        /// Starts true, but Satici, DepoIscisi and Kassir all switch it off. Only Admin and
        /// unlisted roles keep it.
        /// </summary>
        bool _izin_CtrlQ_ilePulSaklayjynyAcypBiler;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canOpenCashDrawerWithCtrlQ)]
        [JsonProperty]
        public bool izin_CtrlQ_ilePulSaklayjynyAcypBiler
        {
            get { return _izin_CtrlQ_ilePulSaklayjynyAcypBiler; }
            set { _izin_CtrlQ_ilePulSaklayjynyAcypBiler = value; OnPropertyChanged("izin_CtrlQ_ilePulSaklayjynyAcypBiler"); }
        }

        /// <summary>
        /// Starts false through the property, so the constructor notifies for it.
        /// </summary>
        bool _izin_SadeceKendineAitFaturalariAratabilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_searchingForInvoices_onlyInvoicesOfOneself)]
        [JsonProperty]
        public bool izin_SadeceKendineAitFaturalariAratabilir
        {
            get { return _izin_SadeceKendineAitFaturalariAratabilir; }
            set { _izin_SadeceKendineAitFaturalariAratabilir = value; OnPropertyChanged("izin_SadeceKendineAitFaturalariAratabilir"); }
        }

        /// <summary>
        /// Kept separate from the finished-invoice search restriction above, so drafts and invoices
        /// can be limited independently.
        /// </summary>
        bool _izin_SadeceKendineAitCernovikFaturalariAratabilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_searchingForDraft_onlyDraftsForOneself)]
        [JsonProperty]
        public bool izin_SadeceKendineAitCernovikFaturalariAratabilir
        {
            get { return _izin_SadeceKendineAitCernovikFaturalariAratabilir; }
            set { _izin_SadeceKendineAitCernovikFaturalariAratabilir = value; OnPropertyChanged("izin_SadeceKendineAitCernovikFaturalariAratabilir"); }
        }

        /// <summary>
        /// Assigned twice in the parameterless constructor, first to this field and then through
        /// the property, both true.
        /// </summary>
        bool _izin_VarOlanFaturayiYenidenEkleyebilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canModifyAnExistingInvoiceAndThenSaveNewInvoice)]
        [JsonProperty]
        public bool izin_VarOlanFaturayiYenidenEkleyebilir
        {
            get { return _izin_VarOlanFaturayiYenidenEkleyebilir; }
            set { _izin_VarOlanFaturayiYenidenEkleyebilir = value; OnPropertyChanged("izin_VarOlanFaturayiYenidenEkleyebilir"); }
        }

        bool _izin_DuplicateYapabilirUrunu;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_sameSkuCanBeAddedToInvoiceMultipleTimes)]
        [JsonProperty]
        public bool izin_DuplicateYapabilirUrunu
        {
            get { return _izin_DuplicateYapabilirUrunu; }
            set { _izin_DuplicateYapabilirUrunu = value; OnPropertyChanged("izin_DuplicateYapabilirUrunu"); }
        }

        /// <summary>
        /// Manual promo permission is split between the sales side and the buying side, and both
        /// start false.
        /// </summary>
        bool _izin_PromoyaIzinVarManually_Satisda;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_allowManualPromo_outbound_sales_return_types)]
        [JsonProperty]
        public bool izin_PromoyaIzinVarManually_Satisda
        {
            get { return _izin_PromoyaIzinVarManually_Satisda; }
            set { _izin_PromoyaIzinVarManually_Satisda = value; OnPropertyChanged("izin_PromoyaIzinVarManually_Satisda"); }
        }

        bool _izin_PromoyaIzinVarManually_Alisda;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_allowManualPromo_inbound_buying_return_types)]
        [JsonProperty]
        public bool izin_PromoyaIzinVarManually_Alisda
        {
            get { return _izin_PromoyaIzinVarManually_Alisda; }
            set { _izin_PromoyaIzinVarManually_Alisda = value; OnPropertyChanged("izin_PromoyaIzinVarManually_Alisda"); }
        }

        /// <summary>
        /// This warning flag and the three that follow start false and are not touched by any
        /// terminal role.
        /// </summary>
        bool _izin_YasakDegildeUyariOlsun_Urun_UcuzSatisda;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_warningNotProhibition_lineItem_sellingCheaperThanLastPurchasePrice)]
        [JsonProperty]
        public bool izin_YasakDegildeUyariOlsun_Urun_UcuzSatisda
        {
            get { return _izin_YasakDegildeUyariOlsun_Urun_UcuzSatisda; }
            set { _izin_YasakDegildeUyariOlsun_Urun_UcuzSatisda = value; OnPropertyChanged("izin_YasakDegildeUyariOlsun_Urun_UcuzSatisda"); }
        }

        bool _izin_YasakDegildeUyariOlsun_Urun_MinimimumSatisdanUcuzSatisda;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_warningNotProhibition_lineItem_sellingCheaperThanMinimumSalePrice)]
        [JsonProperty]
        public bool izin_YasakDegildeUyariOlsun_Urun_MinimimumSatisdanUcuzSatisda
        {
            get { return _izin_YasakDegildeUyariOlsun_Urun_MinimimumSatisdanUcuzSatisda; }
            set { _izin_YasakDegildeUyariOlsun_Urun_MinimimumSatisdanUcuzSatisda = value; OnPropertyChanged("izin_YasakDegildeUyariOlsun_Urun_MinimimumSatisdanUcuzSatisda"); }
        }

        bool _izin_YasakDegildeUyariOlsun_Urun_YetersizStokda;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_warningNotProhibition_lineItem_negativeStockRemainder)]
        [JsonProperty]
        public bool izin_YasakDegildeUyariOlsun_Urun_YetersizStokda
        {
            get { return _izin_YasakDegildeUyariOlsun_Urun_YetersizStokda; }
            set { _izin_YasakDegildeUyariOlsun_Urun_YetersizStokda = value; OnPropertyChanged("izin_YasakDegildeUyariOlsun_Urun_YetersizStokda"); }
        }

        bool _izin_YasakDegildeUyariOlsun_SadeceNakitSatilmaliMusteriyeVeresiyede;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_warningNotProhibition_forTheCustomerWhoHasToPayInCashOnly)]
        [JsonProperty]
        public bool izin_YasakDegildeUyariOlsun_SadeceNakitSatilmaliMusteriyeVeresiyede
        {
            get { return _izin_YasakDegildeUyariOlsun_SadeceNakitSatilmaliMusteriyeVeresiyede; }
            set { _izin_YasakDegildeUyariOlsun_SadeceNakitSatilmaliMusteriyeVeresiyede = value; OnPropertyChanged("izin_YasakDegildeUyariOlsun_SadeceNakitSatilmaliMusteriyeVeresiyede"); }
        }

        /// <summary>
        /// Manual customer selection and manual item selection both start true.
        /// </summary>
        bool _izin_MusteriyiManualSecebilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canManuallySelectCustomer)]
        [JsonProperty]
        public bool izin_MusteriyiManualSecebilir
        {
            get { return _izin_MusteriyiManualSecebilir; }
            set { _izin_MusteriyiManualSecebilir = value; OnPropertyChanged("izin_MusteriyiManualSecebilir"); }
        }

        bool _izinUrunuManualSecebilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canManuallySelectSkus)]
        [JsonProperty]
        public bool izinUrunuManualSecebilir
        {
            get { return _izinUrunuManualSecebilir; }
            set { _izinUrunuManualSecebilir = value; OnPropertyChanged("izinUrunuManualSecebilir"); }
        }

        /// <summary>
        /// Starts false in the constructor.
        /// </summary>
        bool _izin_previewde_print_ve_excelexport_yapabilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canPreviewAndSaveToExcelWhenInvoiceIsPreviewedViaHyperlink)]
        [JsonProperty]
        public bool izin_previewde_print_ve_excelexport_yapabilir
        {
            get { return _izin_previewde_print_ve_excelexport_yapabilir; }
            set { _izin_previewde_print_ve_excelexport_yapabilir = value; OnPropertyChanged("izin_previewde_print_ve_excelexport_yapabilir"); }
        }

        /// <summary>
        /// Starts true, so totals are shown when searching unless this is turned off.
        /// </summary>
        bool _izin_aramadaToplamParaGorunsun;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_showInvoiceTotalWhenSearchingForInvoice)]
        [JsonProperty]
        public bool izin_aramadaToplamParaGorunsun
        {
            get { return _izin_aramadaToplamParaGorunsun; }
            set { _izin_aramadaToplamParaGorunsun = value; OnPropertyChanged("izin_aramadaToplamParaGorunsun"); }
        }


        /// <summary>
        /// Starts true through the property in the constructor, so the warehouse, book and customer
        /// checks run by default when drafts are added.
        /// </summary>
        bool _izin_garalamaEkle_depoHesapMustIzinKontroluYapilsin;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_onDraftAndTuckedawayInvoiceCreationCheckPermissionsForWarehouseBookCustomer)]
        [JsonProperty]
        public bool izin_garalamaEkle_depoHesapMustIzinKontroluYapilsin
        {
            get { return _izin_garalamaEkle_depoHesapMustIzinKontroluYapilsin; }
            set { _izin_garalamaEkle_depoHesapMustIzinKontroluYapilsin = value; OnPropertyChanged("izin_garalamaEkle_depoHesapMustIzinKontroluYapilsin"); }
        }

        /// <summary>
        /// Starts true from the constructor.
        /// </summary>
        bool _izin_kalemdeGorebilirOzleriniUrunun;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canDisplaySkusPropertiesOfTheLineItemThroughItemMenu)]
        [JsonProperty]
        public bool izin_kalemdeGorebilirOzleriniUrunun
        {
            get { return _izin_kalemdeGorebilirOzleriniUrunun; }
            set { _izin_kalemdeGorebilirOzleriniUrunun = value; OnPropertyChanged("izin_kalemdeGorebilirOzleriniUrunun"); }
        }

        /// <summary>
        /// Starts true from the constructor.
        /// </summary>
        bool _izin_arassalapBiler;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canClearTheInvoice)]
        [JsonProperty]
        public bool izin_arassalapBiler
        {
            get { return _izin_arassalapBiler; }
            set { _izin_arassalapBiler = value; OnPropertyChanged("izin_arassalapBiler"); }
        }

        bool _izin_kalemSatiriniAyirabilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canManuallyRemoveLineItem)]
        [JsonProperty]
        public bool izin_kalemSatiriniAyirabilir
        {
            get { return _izin_kalemSatiriniAyirabilir; }
            set { _izin_kalemSatiriniAyirabilir = value; OnPropertyChanged("izin_kalemSatiriniAyirabilir"); }
        }

        /// <summary>
        /// Defaults to false, unlike the neighbouring line-item flags, which the constructor sets
        /// to true.
        /// </summary>
        bool _izin_kalemlerinSirasiniDegistirebilir;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canChangeRowOrderOfTheLineItem)]
        [JsonProperty]
        public bool izin_kalemlerinSirasiniDegistirebilir
        {
            get { return _izin_kalemlerinSirasiniDegistirebilir; }
            set { _izin_kalemlerinSirasiniDegistirebilir = value; OnPropertyChanged("izin_kalemlerinSirasiniDegistirebilir"); }
        }

        /// <summary>
        /// Not assigned in the constructor, so it starts false. Its label key comes from a
        /// transaction key group rather than an invoice one.
        /// </summary>
        bool _izin_canAttachFile;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_transaction_permission_canAttachFile)]
        [JsonProperty]
        public bool izin_canAttachFile
        {
            get { return _izin_canAttachFile; }
            set { _izin_canAttachFile = value; OnPropertyChanged("izin_canAttachFile"); }
        }

        /// <summary>
        /// Starts false from the parameterless constructor.
        /// </summary>
        bool _izin_canSellOutOfFiFoOrder;
        [Is3.Dil.LocalizedCategory(enYazilar.userPermissions_category_permissions)]
        [Is3.Dil.LocalizedDisplayName(enYazilar.userPermissions_invoice_permission_canMakeSaleWithLastDateToCloseBy)]
        [JsonProperty]
        public bool izin_canSellOutOfFiFoOrder
        {
            get { return _izin_canSellOutOfFiFoOrder; }
            set { _izin_canSellOutOfFiFoOrder = value; OnPropertyChanged("izin_canSellOutOfFiFoOrder"); }
        }


        #endregion

        /// <summary>
        /// Allow/deny set of invoice-type numbers. It is hidden from property grids and persisted.
        /// </summary>
        clYasakli_ve_Izinli<long> _ayrIzinFatTipi;
        /// <summary>
        /// ObjectCreationHandling.Replace makes Json.NET build a new set from the JSON and hand it
        /// to the setter, instead of filling the instance the constructor made. Stored entries
        /// therefore replace the defaults rather than adding to them.
        /// </summary>
        [Browsable(false)]
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public clYasakli_ve_Izinli<long> ayrIzinFatTipi
        {
            // Every read calls fnSetArananShey with the invoice-type search kind and returns its
            // result. The backing field must be non-null for this, which the constructor
            // assignment and the null-rejecting setter maintain.
            get { return _ayrIzinFatTipi.fnSetArananShey(neAraniyor.xSluj_fatTipleri); }
            set
            {
                // A null from code or from a JSON null is ignored without notification, so the
                // existing set stays in place.
                if (value == null) return;
                _ayrIzinFatTipi = value; OnPropertyChanged("ayrIzinFatTipi");
            }
        }

        /// <summary>
        /// Allow/deny set of payment-type numbers, handled the same way as the invoice-type set
        /// above.
        /// </summary>
        clYasakli_ve_Izinli<long> _ayrIzinOdemeTipi;
        [Browsable(false)]
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public clYasakli_ve_Izinli<long> ayrIzinOdemeTipi
        {
            // Works like the invoice-type getter, but passes the payment-type search kind to
            // fnSetArananShey.
            get { return _ayrIzinOdemeTipi.fnSetArananShey(neAraniyor.xSluj_odemeTipleri); }
            set
            {
                // Null is rejected here too, which keeps the getter's call on the field from
                // hitting a null reference.
                if (value == null) return;
                _ayrIzinOdemeTipi = value; OnPropertyChanged("ayrIzinOdemeTipi");
            }
        }
    }

}
