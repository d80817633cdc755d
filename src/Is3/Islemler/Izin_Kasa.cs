/*
 * Holds one user's settings for a single area of the program as a flat set of properties. The
 * settings cover options, automatic behaviours, last-used default values and permission flags.
 * Every setter stores its value and then raises OnPropertyChanged. Attributes decide how each
 * property is grouped and labelled in a property grid and whether it is written to JSON. The
 * parameterless constructor sets the baseline values. The constructor that takes a terminal type
 * runs it first, then narrows the allowed-type list and three permission flags for that terminal
 * type.
 */
using Obnero.Ortak;
using System.ComponentModel;
using Is3.Dil;
using Is3.Tipler;
using Is3.Izinler;
using Newtonsoft.Json;
namespace Is3.Islemler
{
    /// <summary>
    /// With OptIn, Json.NET writes and reads only members marked [JsonProperty], so the private
    /// backing fields are never serialized directly and every load goes through the public setters.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class Izin_Kasa : _TemelObje
    {
        #region Baska_ kullanicilar icin yapilanma ozellikleri
        /// <summary>
        /// LocalizedCategory and LocalizedDisplayName take enYazilar keys, so the grid heading and
        /// label come from the language resources rather than from the property name.
        /// </summary>
        [LocalizedCategory(enYazilar.common_category_other),
LocalizedDisplayName(enYazilar.userPermissions_cashtx_other_customersWithDebtLimitOverflowCanNotReceivePayments)]
        [JsonProperty()]
        public bool baska_LimitiniAsanMusterilereParaCikmasin
        {
            // Like every setter in this class, this one raises OnPropertyChanged even when the new
            // value equals the old one, so listeners may receive notifications that change
            // nothing.
            get { return _baska_LimitiniAsanMusterilereParaCikmasin; }
            set
            {
                _baska_LimitiniAsanMusterilereParaCikmasin = value;
                OnPropertyChanged(nameof(baska_LimitiniAsanMusterilereParaCikmasin));
            }
        }
        private bool _baska_LimitiniAsanMusterilereParaCikmasin;

        /// <summary>
        /// The copy count is stored as a long with no range check, so zero or negative values are
        /// kept as given; the constructor starts it at 2.
        /// </summary>
        [LocalizedCategory(enYazilar.common_category_other),
LocalizedDisplayName(enYazilar.userPermissions_cashtx_other_numberOfCopiesForReceiptPrinting)]
        [JsonProperty]
        public long baska_PrintIcinKopyaSayisi
        {
            get { return _baska_PrintIcinKopyaSayisi; }
            set
            {
                _baska_PrintIcinKopyaSayisi = value;
                OnPropertyChanged(nameof(baska_PrintIcinKopyaSayisi));
            }
        }
        private long _baska_PrintIcinKopyaSayisi;

        [LocalizedCategory(enYazilar.common_category_other),
LocalizedDisplayName(enYazilar.userPermissions_cashtx_other_userReceiptPrinterForPrintingReceipts)]
        [JsonProperty]
        public bool baska_MakbuzCekPrinterdenCiksin
        {
            get { return _baska_MakbuzCekPrinterdenCiksin; }
            set
            {
                _baska_MakbuzCekPrinterdenCiksin = value;
                OnPropertyChanged(nameof(baska_MakbuzCekPrinterdenCiksin));
            }
        }
        private bool _baska_MakbuzCekPrinterdenCiksin;

        /// <summary>
        /// This defaults to false in the parameterless constructor and is not touched by the
        /// terminal-type constructor.
        /// </summary>
        [LocalizedCategory(enYazilar.common_category_other),
LocalizedDisplayName(enYazilar.userPermissions_cashtx_other_askForConfirmationWhenAddingNewCashTx)]
        [JsonProperty]
        public bool baska_kasaIslemiEkledenOnceTasdikIstenilsin
        {
            get { return _baska_kasaIslemiEkledenOnceTasdikIstenilsin; }
            set
            {
                _baska_kasaIslemiEkledenOnceTasdikIstenilsin = value;
                OnPropertyChanged(nameof(baska_kasaIslemiEkledenOnceTasdikIstenilsin));
            }
        }
        private bool _baska_kasaIslemiEkledenOnceTasdikIstenilsin;
        #endregion
        #region otomatik yapilanmalar

        /// <summary>
        /// Tarih otomatik
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_automaticThings),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_auto_assignDate)]
        [JsonProperty]
        public bool oto_TarihOtomatik
        {
            get { return _oto_TarihOtomatik; }
            // Starts as true: the constructor writes the field and then sets it again through this
            // property.
            set { _oto_TarihOtomatik = value;OnPropertyChanged(nameof(oto_TarihOtomatik)); }
        }
        private bool _oto_TarihOtomatik;

        /// <summary>
        /// Odeme alindiginda makbuzun otomatik printi
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_automaticThings),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_auto_printReceiptOnPaymentReceiving)]
        [JsonProperty]
        public bool oto_PrintMakbuz
        {
            get { return _oto_PrintMakbuz; }
            set
            {
                _oto_PrintMakbuz = value;
                OnPropertyChanged(nameof(oto_PrintMakbuz));
            }
        }
        private bool _oto_PrintMakbuz;

        /// <summary>
        /// Ekledikten sonra ekran alanindaki butun ogeleri temizle - istege bagli
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_automaticThings),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_auto_clearAfterSavingNewCashTx)]
        [JsonProperty]
        public bool oto_EkledenSonraTemizle
        {
            get { return _oto_EkledenSonraTemizle; }
            // This is one of only two automatic options that default to true; the other is
            // oto_TarihOtomatik.
            set { _oto_EkledenSonraTemizle = value; OnPropertyChanged(nameof(oto_EkledenSonraTemizle)); }
        }
        private bool _oto_EkledenSonraTemizle;

        #endregion
        #region Default: Son girilenler - otomatik doldurulacak

        /// <summary>
        /// Browsable(false) hides the def_ values from the property grid, but JsonProperty still
        /// saves them, so they persist between sessions without being user-editable there.
        /// </summary>
        [Browsable(false), JsonProperty]
        public long def_KasaIslTipi 
        {
            // Holds the long form of an enKasIslTipi member; the constructor seeds it with
            // YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden).
            get { return _def_KasaIslTipi; }
            set { _def_KasaIslTipi = value; OnPropertyChanged(nameof(def_KasaIslTipi)); }
        }
        private long _def_KasaIslTipi;

        [Browsable(false), JsonProperty]
        public string def_MusteriDEN
        {
            // The constructor seeds this with OrtElz.IdSluj.Kontragent; the two def_Musteri values
            // share that seed, and the two def_Hesap values share IdSluj.Defter.
            get { return _def_MusteriDEN; }
            set { _def_MusteriDEN = value; OnPropertyChanged(nameof(def_MusteriDEN)); }
        }
        private string _def_MusteriDEN;

        [Browsable(false), JsonProperty]
        public string def_MusteriYE
        {
            get { return _def_MusteriYE; }
            set { _def_MusteriYE = value; OnPropertyChanged(nameof(def_MusteriYE)); }
        }
        private string _def_MusteriYE;

        [Browsable(false), JsonProperty]
        public string def_HesapDAN
        {
            get { return _def_HesapDAN; }
            set { _def_HesapDAN = value; OnPropertyChanged(nameof(def_HesapDAN)); }
        }
        private string _def_HesapDAN;

        [Browsable(false), JsonProperty]
        public string def_HesabA
        {
            get { return _def_HesabA; }
            set { _def_HesabA = value; OnPropertyChanged(nameof(def_HesabA)); }
        }
        private string _def_HesabA;
        #endregion
        #region izinler

        /// <summary>
        /// The five flags for searching, viewing amounts in books and marking as invalid default to
        /// true in the parameterless constructor; the terminal-type constructor can turn off three
        /// of them.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_permission_canMarkCashTxAsInvalid)]
        [JsonProperty]
        public bool izin_YanlisOlarakIsaretleyebilir
        {
            get { return _izin_YanlisOlarakIsaretleyebilir; }
            set { _izin_YanlisOlarakIsaretleyebilir = value; OnPropertyChanged(nameof(izin_YanlisOlarakIsaretleyebilir)); }
        }
        private bool _izin_YanlisOlarakIsaretleyebilir;

        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_permission_canSearchForCashTx)]
        [JsonProperty]
        public bool izin_ArayabilirKasaIslemlerini
        {
            get { return _izin_ArayabilirKasaIslemlerini; }
            set { _izin_ArayabilirKasaIslemlerini = value; OnPropertyChanged(nameof(izin_ArayabilirKasaIslemlerini)); }
        }
        private bool _izin_ArayabilirKasaIslemlerini;

        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_permission_canSeeMoneyAmountInBooks)]
        [JsonProperty]
        public bool izin_DurumlariniGorebilirHesaplarin
        {
            get { return _izin_DurumlariniGorebilirHesaplarin; }
            set { _izin_DurumlariniGorebilirHesaplarin = value; OnPropertyChanged(nameof(izin_DurumlariniGorebilirHesaplarin)); }
        }
        private bool _izin_DurumlariniGorebilirHesaplarin;

        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_permission_searchingForCashTx_onlyCashTxsOfOneself)]
        [JsonProperty]
        public bool izin_SadeceKendineAitKasaIslemleriniAratabilir
        {
            // Defaults to false, and no constructor changes it, so searches are not limited to the
            // user's own records unless this is set later.
            get { return _izin_SadeceKendineAitKasaIslemleriniAratabilir; }
            set { _izin_SadeceKendineAitKasaIslemleriniAratabilir = value; OnPropertyChanged(nameof(izin_SadeceKendineAitKasaIslemleriniAratabilir)); }
        }
        private bool _izin_SadeceKendineAitKasaIslemleriniAratabilir;

        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
LocalizedDisplayName(enYazilar.userPermissions_cashtx_permission_searchingForDraft_onlyDraftsForOneself)]
        [JsonProperty]
        public bool izin_SadeceKendineAitCernovikKasalariAratabilir
        {
            get { return _izin_SadeceKendineAitCernovikKasalariAratabilir; }
            set { _izin_SadeceKendineAitCernovikKasalariAratabilir = value; OnPropertyChanged(nameof(izin_SadeceKendineAitCernovikKasalariAratabilir)); }
        }
        private bool _izin_SadeceKendineAitCernovikKasalariAratabilir;


        /// <summary>
        /// Defaults to false and stays false for every terminal type, because the terminal-type
        /// switch never sets it.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_permission_canPreviewAndSaveToExcelWhenInvoiceIsPreviewedViaHyperlink)]
        [JsonProperty]
        public bool izin_previewde_print_ve_excelexport_yapabilir
        {
            get { return _izin_previewde_print_ve_excelexport_yapabilir; }
            set { _izin_previewde_print_ve_excelexport_yapabilir = value; OnPropertyChanged(nameof(izin_previewde_print_ve_excelexport_yapabilir)); }
        }
        private bool _izin_previewde_print_ve_excelexport_yapabilir;

        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_permission_showAmountsWhenSearchingForCashTx)]
        [JsonProperty]
        public bool izin_aramadaMiktarGorunsun
        {
            get { return _izin_aramadaMiktarGorunsun; }
            set { _izin_aramadaMiktarGorunsun = value; OnPropertyChanged(nameof(izin_aramadaMiktarGorunsun)); }
        }
        private bool _izin_aramadaMiktarGorunsun;

        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
        LocalizedDisplayName(enYazilar.userPermissions_cashtx_permission_canSpecifyOperationalExpense)]
        [JsonProperty]
        public bool izin_operasyonelGelirGiderOlusturabilir
        {
            get { return _izin_operasyonelGelirGiderOlusturabilir; }
            set { _izin_operasyonelGelirGiderOlusturabilir = value; OnPropertyChanged(nameof(izin_operasyonelGelirGiderOlusturabilir)); }
        }
        private bool _izin_operasyonelGelirGiderOlusturabilir;

        /// <summary>
        /// No constructor assigns this flag, so it keeps the bool default of false until it is set
        /// or loaded.
        /// </summary>
        [LocalizedCategory(enYazilar.userPermissions_category_permissions),
        LocalizedDisplayName(enYazilar.userPermissions_transaction_permission_canAttachFile)]
        [JsonProperty]
        public bool izin_canAttachFile
        {
            get { return _izin_canAttachFile; }
            set { _izin_canAttachFile = value; OnPropertyChanged(nameof(izin_canAttachFile)); }
        }
        private bool _izin_canAttachFile;

        #endregion
        #region Yasakli ve Izinli Kasa Tipi

        /// <summary>
        /// ObjectCreationHandling.Replace makes Json.NET build a fresh clYasakli_ve_Izinli and pass
        /// it to the setter, rather than filling the instance the constructor already created.
        /// </summary>
        [Browsable(false), JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public clYasakli_ve_Izinli<long> ayrIzinKasaTipi
        {
            get
            {
                // Each read calls fnSetArananShey on the stored object with
                // neAraniyor.xSLuj_kasaTipleri and returns that call's result, so callers get
                // whatever the call returns, not the field itself.
                return _ayrKasaTipiIzinleri.fnSetArananShey(neAraniyor.xSLuj_kasaTipleri);
            }
            set
            {
                // A null value is ignored and raises no notification, so a JSON null keeps the
                // instance created in the constructor.
                if (value == null) return;
                _ayrKasaTipiIzinleri = value;
                OnPropertyChanged(nameof(ayrIzinKasaTipi));
            }
        }
        private clYasakli_ve_Izinli<long> _ayrKasaTipiIzinleri;
        #endregion
        /// <summary>
        /// Runs in two passes. First it writes the backing fields directly, which raises no
        /// notifications. Then it sets a few values through the properties, which does notify. The
        /// second pass wins where the two differ: for example _izin_ArayabilirKasaIslemlerini is
        /// first false, then izin_ArayabilirKasaIslemlerini = true, so the result is true.
        /// </summary>
        public Izin_Kasa() : base()
        {
            _baska_LimitiniAsanMusterilereParaCikmasin = false;
            _baska_MakbuzCekPrinterdenCiksin = false;
            _izin_SadeceKendineAitKasaIslemleriniAratabilir = false;
            _izin_SadeceKendineAitCernovikKasalariAratabilir = false;

            _oto_EkledenSonraTemizle = true;
            _oto_PrintMakbuz = false;
            _oto_TarihOtomatik = true;

            _izin_DurumlariniGorebilirHesaplarin = false; 
            _izin_ArayabilirKasaIslemlerini = false;
            _izin_YanlisOlarakIsaretleyebilir = false;

            _def_HesabA = Obnero.Ortak.OrtElz.IdSluj.Defter;
            _def_HesapDAN = Obnero.Ortak.OrtElz.IdSluj.Defter; 
            _def_MusteriYE = Obnero.Ortak.OrtElz.IdSluj.Kontragent; 
            _def_MusteriDEN = Obnero.Ortak.OrtElz.IdSluj.Kontragent; 
            // YrdStrFormat.Degeri converts the enum member to the long stored in def_KasaIslTipi,
            // and the terminal-type constructor puts the same conversion into the allowed-type
            // list.
            _def_KasaIslTipi = YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden);

            // This assigns the same value that the property assignment below sets again; the end
            // result is 2 either way.
            _baska_PrintIcinKopyaSayisi = 2;
            _baska_kasaIslemiEkledenOnceTasdikIstenilsin = false;


            baska_PrintIcinKopyaSayisi = 2;
            oto_TarihOtomatik = true;

            // This must run before any code that reads ayrIzinKasaTipi, because the terminal-type
            // constructor uses it immediately to set IsHepsiYasak and add entries.
            ayrIzinKasaTipi = new clYasakli_ve_Izinli<long>();

            // After these lines the net defaults are: search, see account states and mark invalid
            // are true, amounts in search is true, and preview/export and operational
            // income/expense are false.
            izin_ArayabilirKasaIslemlerini = true;
            izin_DurumlariniGorebilirHesaplarin = true;
            izin_YanlisOlarakIsaretleyebilir = true;
            izin_previewde_print_ve_excelexport_yapabilir = false;
            izin_aramadaMiktarGorunsun = true;
            // Anything not set in this constructor keeps its C# default, for example
            // izin_canAttachFile stays false.
            izin_operasyonelGelirGiderOlusturabilir = false;
        }

        /// <summary>
        /// Varsayilan degerleri kullanarak baslangic degerlerini ayarliyor
        /// </summary>
        /// <param name="tipTerminalin">Terminalin tipi</param>
        public Izin_Kasa(enTerminalTipi tipTerminalin) : this()
        {
            //Baslangicta hepsi yasak oluyor
            ayrIzinKasaTipi.IsHepsiYasak = true;
            // The type list has just been marked as all forbidden. Admin clears that flag again.
            // Kassir keeps it but adds two allowed type values. Every other terminal type, such as
            // Tb, keeps the flag and gets no additions.
            if (tipTerminalin == enTerminalTipi.Admin)
            {
                ayrIzinKasaTipi.IsHepsiYasak = false;
            }
            else if (tipTerminalin == enTerminalTipi.Kassir)
            {
                // Adds the long values of giren_Tolegden and cikan_Tolege, so a Kassir terminal is
                // allowed those two types despite IsHepsiYasak being true.
                ayrIzinKasaTipi.hs_izinli.Add(YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden));
                ayrIzinKasaTipi.hs_izinli.Add(YrdStrFormat.Degeri(enKasIslTipi.cikan_Tolege));
            }

            // Only these three flags vary by terminal type. Tb and Kassir switch them off, and
            // Admin sets them to true, the same as the parameterless defaults.
            switch (tipTerminalin)
            {
                case enTerminalTipi.Tb:
                    izin_ArayabilirKasaIslemlerini = false;
                    izin_DurumlariniGorebilirHesaplarin = false;
                    izin_YanlisOlarakIsaretleyebilir = false;
                    break;
                case enTerminalTipi.Admin:
                    izin_ArayabilirKasaIslemlerini = true;
                    izin_DurumlariniGorebilirHesaplarin = true;
                    izin_YanlisOlarakIsaretleyebilir = true;
                    break;
                case enTerminalTipi.Kassir:
                    izin_ArayabilirKasaIslemlerini = false;
                    izin_DurumlariniGorebilirHesaplarin = false;
                    izin_YanlisOlarakIsaretleyebilir = false;
                    break;
                // Other terminal types keep the parameterless values: the three flags stay true
                // even though the type list stays all forbidden.
                default:
                    break;
            }
        }
    }
}
