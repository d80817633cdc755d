/*
 * Holds a counterparty record that Json.NET saves in opt-in mode and that raises a change
 * notification whenever a stored value is set. Each stored value sits in a private field behind a
 * property whose setter assigns the value and then calls OnPropertyChanged with that property's
 * own name. The constructor seeds every stored property with a default. The isIsgar flag marks the
 * record as an employee or not, and both IsMust and the display name I_sluj_Adi read it. The
 * members after the constructor build views from the stored lists and coordinates, ending with a
 * QR map string taken from a settings template and gated by terminal permissions.
 */
using System;
using System.Collections.ObjectModel;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using static Is3.Islemler.Kesh;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    #region  _Kontragent
    /// <summary>
    /// With MemberSerialization.OptIn, only members marked [JsonProperty] are written or read.
    /// OzelKod1–5, IsMust, the display-name, barcode-view and date members, and sluj_durum_son are
    /// not part of the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [OptInSerialize]
    public class Kontragent : _TemelObje_02_Id, _I_IdAdi<string>, _I_IdVeAdiVeKoduTxt, _I_AdiVeKoduTxt
    {
        private string _KoduTxt;
        private string _Adi;
        private string _Adres;
        private string _Tel;
        private string _CepTel;
        private string _EMail;
        private string _Bellik;
        private string _Vazifesi;
        private string _printerToSendOrder;
        private bool _isIsgar;
        private bool _isGenelHesabiEtkiliyor;
        private bool _isSadeceNakitSatinAlabilir;
        private decimal _maasi;
        private decimal _KrediLimiti;
        private long _KacGunVadeyleUrunAliyor;
        private long _rayon_marsrut_no;
        private string _Adres_Koce;
        private string _Adres_Jay;
        private string _Adres_Korpus;
        private string _Adres_Kwartira;
        private string _rayon_ozi;
        private string _zenvelix_adres_welayat;
        private string _zenvelix_adres_shaher;
        private string _zenvelix_adres_oba;
        private string _customer_class;
        private ObservableCollection<string> _lst_Ozler;
        private ObservableCollection<string> _lst_Barkodlar;
        private decimal _gps_latitude;
        private decimal _gps_longitude;
        private long _toparFakturaSiraNo;
        /// <summary>
        /// The import/export companion object. Its getter hands this field by ref to
        /// OrtElz.IfNull_New, so that helper can replace the field itself.
        /// </summary>
        private EkImpExp_KAgent _sluj_impexp;
        /// <summary>
        /// The latest status snapshot for this record. It is held only in memory because
        /// sluj_durum_son has no [JsonProperty].
        /// </summary>
        private _rprMust_DurumForKartocka _sluj_son_durum;
        /// <summary>
        /// Each setter passes its property's exact name as a string to OnPropertyChanged. Renaming
        /// a property without changing that string leaves listeners watching a name that is never
        /// raised. For example, the field _rayon_marsrut_no must raise "rayon_marsrutno".
        /// </summary>
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.common_label_codeOf, enYazilar.common_label_codeOf, true, true)]
        public string KoduTxt { get { return _KoduTxt; } set { _KoduTxt = value; OnPropertyChanged("KoduTxt"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.common_label_name, enYazilar.common_label_name, true, true)]
        public string Adi { get { return _Adi; } set { _Adi = value; OnPropertyChanged("Adi"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.ortak_adres, enYazilar.UI_Frm_Agent_Adres, true, true)]
        public string Adres { get { return _Adres; } set { _Adres = value; OnPropertyChanged("Adres"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.ortak_tel, enYazilar.UI_Frm_Agent_Telefon, true, true)]
        public string Tel { get { return _Tel; } set { _Tel = value; OnPropertyChanged("Tel"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.ortak_ceptel, enYazilar.UI_Frm_Agent_CepTel, true, true)]
        public string CepTel { get { return _CepTel; } set { _CepTel = value; OnPropertyChanged("CepTel"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.ortak_email, enYazilar.UI_Frm_Agent_Email, true, true)]
        public string EMail { get { return _EMail; } set { _EMail = value; OnPropertyChanged("EMail"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.common_noteSingular_generally, enYazilar.common_noteSingular_generally, true, true)]
        public string Bellik { get { return _Bellik; } set { _Bellik = value; OnPropertyChanged("Bellik"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_vazifesi, enYazilar.UI_Frm_Isci_Vazifesi, true, true)]
        public string Vazifesi { get { return _Vazifesi; } set { _Vazifesi = value; OnPropertyChanged("Vazifesi"); } }
        /// <summary>
        /// Serialized like its neighbours but carries no _attrib_ObjeParcasi metadata. IsMust and
        /// I_sluj_Adi both branch on it.
        /// </summary>
        [JsonProperty]
        public bool isIsgar { get { return _isIsgar; } set { _isIsgar = value; OnPropertyChanged("isIsgar"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_maasi, enYazilar.UI_Frm_Isci_Maasi, true, true)]
        public decimal Maasi { get { return _maasi; } set { _maasi = value; OnPropertyChanged("Maasi"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_printertosendorder, enYazilar.UI_Frm_Agent_faturasiHangiPrintereGonderilsin, false, false)]
        public string printerToSendOrder { get { return _printerToSendOrder; } set { _printerToSendOrder = value; OnPropertyChanged("printerToSendOrder"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_is_genelhesabietkiliyor, enYazilar.UI_Frm_Agent_GenelHesabiEtkiliyor, true, true)]
        public bool isGenelHesabiEtkiliyor { get { return _isGenelHesabiEtkiliyor; } set { _isGenelHesabiEtkiliyor = value; OnPropertyChanged("isGenelHesabiEtkiliyor"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_kac_gun_vadeyle_urun_aliyor, enYazilar.UI_Frm_Agent_KacGunVade, true, true)]
        public long KacGunVadeyleUrunAliyor { get { return _KacGunVadeyleUrunAliyor; } set { _KacGunVadeyleUrunAliyor = value; OnPropertyChanged("KacGunVadeyleUrunAliyor"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_kredi_limiti, enYazilar.UI_Frm_Agent_KrediLimiti, true, true)]
        public decimal KrediLimiti { get { return _KrediLimiti; } set { _KrediLimiti = value; OnPropertyChanged("KrediLimiti"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_is_sadece_nakit_satin_alabilir, enYazilar.UI_Frm_Agent_SadeceNakitSatinAlmaYapabilir, true, true)]
        public bool isSadeceNakitSatinAlabilir { get { return _isSadeceNakitSatinAlabilir; } set { _isSadeceNakitSatinAlabilir = value; OnPropertyChanged("isSadeceNakitSatinAlabilir"); } }    
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_adres_koce, enYazilar.UI_Frm_Agent_Adres_Koce, true, true)]
        public string Adres_Koce { get { return _Adres_Koce; } set { _Adres_Koce = value; OnPropertyChanged("Adres_Koce"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_adres_jay, enYazilar.UI_Frm_Agent_Adres_Jay, true, true)]
        public string Adres_Jay { get { return _Adres_Jay; } set { _Adres_Jay = value; OnPropertyChanged("Adres_Jay"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_adres_korpus, enYazilar.UI_Frm_Agent_Adres_Korpus, true, true)]
        public string Adres_Korpus { get { return _Adres_Korpus; } set { _Adres_Korpus = value; OnPropertyChanged("Adres_Korpus"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_adres_kwartira, enYazilar.UI_Frm_Agent_Adres_Kwartira, true, true)]
        public string Adres_Kwartira { get { return _Adres_Kwartira; } set { _Adres_Kwartira = value; OnPropertyChanged("Adres_Kwartira"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_zenvelix_adres_welayat, enYazilar.UI_Frm_Agent_Adres_Welayat, true, true)]
        public string zenvelix_adres_welayat { get { return _zenvelix_adres_welayat; } set { _zenvelix_adres_welayat = value; OnPropertyChanged("zenvelix_adres_welayat"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_zenvelix_adres_city, enYazilar.UI_Frm_Agent_Adres_Shaher, true, true)]
        public string zenvelix_adres_shaher { get { return _zenvelix_adres_shaher; } set { _zenvelix_adres_shaher = value; OnPropertyChanged("zenvelix_adres_shaher"); } }
         [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_zenvelix_adres_oba, enYazilar.UI_Frm_Agent_Adres_Oba, true, true)]
        public string zenvelix_adres_oba { get { return _zenvelix_adres_oba; } set { _zenvelix_adres_oba = value; OnPropertyChanged("zenvelix_adres_oba"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_customer_class, enYazilar.UI_Frm_Agent_SynpyKlasy, true, true)]
        public string customer_class { get { return _customer_class; } set { _customer_class = value; OnPropertyChanged("customer_class"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_rayonu_ozunin, enYazilar.UI_Frm_Agent_rayony, false, true)]
        public string rayon_ozi { get { return _rayon_ozi; } set { _rayon_ozi = value; OnPropertyChanged("rayon_ozi"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_rayon_marsrut_no, enYazilar.UI_Frm_Agent_marsrutdakySiraNo, false, true)]
        public long rayon_marsrutno { get { return _rayon_marsrut_no; } set { _rayon_marsrut_no = value; OnPropertyChanged("rayon_marsrutno"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.ortak_lst_barkodlar, enYazilar.UI_Frm_Agent_bunaAitBarkodlar, false, false)]
        public ObservableCollection<string> lst_Barkodlar { get { return _lst_Barkodlar; } set { _lst_Barkodlar = value; OnPropertyChanged("lst_Barkodlar"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_gps_longitude, enYazilar.UI_Frm_Agent_gps_longitude, false, true)]
        public decimal gps_longitude { get { return _gps_longitude; } set { _gps_longitude = value; OnPropertyChanged("gps_longitude"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_gps_latitude, enYazilar.UI_Frm_Agent_gps_latitude, false, true)]
        public decimal gps_latitude { get { return _gps_latitude; } set { _gps_latitude = value; OnPropertyChanged("gps_latitude"); } }

        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_lst_ozler, enYazilar.UI_Frm_KAgent_BuMusteriyeAitOzellikler, false, false)]
        public ObservableCollection<string> lst_Ozler { get { return _lst_Ozler; } set { _lst_Ozler = value; OnPropertyChanged("lst_Ozler"); } }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.kagent_topar_faktura_sirano, enYazilar.UI_Frm_Urun_tertipNomeri, false, true)]
        public long toparFakturaSiraNo { get { return _toparFakturaSiraNo; } set { _toparFakturaSiraNo = value; OnPropertyChanged("toparFakturaSiraNo"); } }
        /// <summary>
        /// Json.NET runs this parameterless constructor before it fills in properties. Any property
        /// missing from the JSON therefore keeps the default set here, for example a 20-day term in
        /// KacGunVadeyleUrunAliyor and isGenelHesabiEtkiliyor set to true.
        /// </summary>
        public Kontragent() : base(true)
        {
            Adi = OrtElz.BOSH;
            Adres = OrtElz.BOSH;
            Adres_Jay = OrtElz.BOSH;
            Adres_Koce = OrtElz.BOSH;
            Adres_Korpus = OrtElz.BOSH;
            Adres_Kwartira = OrtElz.BOSH;
            Bellik = OrtElz.BOSH;
            CepTel = OrtElz.BOSH;
            EMail = OrtElz.BOSH;
            isGenelHesabiEtkiliyor = true;
            isIsgar = false;
            isSadeceNakitSatinAlabilir = false;
            KacGunVadeyleUrunAliyor = 20;
            KoduTxt = OrtElz.BOSH;
            KrediLimiti = 0M;
            // Both lists are created up front because OzelKod1–5, sluj_Barkod_Bir and
            // sluj_BarkodlarHepsiGostermelik call extension methods on them directly.
            lst_Barkodlar = new ObservableCollection<string>();
            lst_Ozler = new ObservableCollection<string>();
            // The default printer for orders comes from the shared OrtElz.IdSluj.UmumyPrinter
            // value, not from this record.
            printerToSendOrder = OrtElz.IdSluj.UmumyPrinter;
            Maasi = 0M;
            rayon_marsrutno = 0;
            rayon_ozi = OrtElz.BOSH;
            Tel = OrtElz.BOSH;
            Vazifesi = OrtElz.BOSH;
            zenvelix_adres_oba = OrtElz.BOSH;
            zenvelix_adres_shaher = OrtElz.BOSH;
            zenvelix_adres_welayat = OrtElz.BOSH;
            customer_class = OrtElz.BOSH;
            gps_latitude = 0M;
            gps_longitude = 0M;
            toparFakturaSiraNo = 0L;
        }
        /// <summary>
        /// OzelKod1–5 are stored at positions 1 to 5 of lst_Ozler through tryGetAt and trySetAt,
        /// not in fields of their own. Position 0 of the list is never touched by these properties.
        /// Because lst_Ozler is serialized, these codes persist only through that list.
        /// </summary>
        public string OzelKod1 { get { return lst_Ozler.tryGetAt(1); } set { lst_Ozler.trySetAt(1, value); OnPropertyChanged("OzelKod1"); } }
        public string OzelKod2 { get { return lst_Ozler.tryGetAt(2); } set { lst_Ozler.trySetAt(2, value); OnPropertyChanged("OzelKod2"); } }
        public string OzelKod3 { get { return lst_Ozler.tryGetAt(3); } set { lst_Ozler.trySetAt(3, value); OnPropertyChanged("OzelKod3"); } }
        public string OzelKod4 { get { return lst_Ozler.tryGetAt(4); } set { lst_Ozler.trySetAt(4, value); OnPropertyChanged("OzelKod4"); } }
        public string OzelKod5 { get { return lst_Ozler.tryGetAt(5); } set { lst_Ozler.trySetAt(5, value); OnPropertyChanged("OzelKod5"); } }
        /// <summary>
        /// This is the plain negation of isIsgar, so every record is exactly one of employee or
        /// IsMust. There is no third state.
        /// </summary>
        public bool IsMust
        {
            get { return (!isIsgar); }
        }
        //  SLUJ-metotlar.

        public string I_sluj_Id
        {
            get
            {
                return Id;
            }
        }
        /// <summary>
        /// The display name has three shapes. If Id passes OrtElz.isSlujId, the localized "no one"
        /// counterparty text is returned through klYazi.Anx with OrtElz.PROBEL. If isIsgar is set,
        /// the employee label, a colon, the bracketed KoduTxt and Adi are passed to _fnISlujAdi.
        /// Otherwise only the bracketed KoduTxt and Adi are passed.
        /// </summary>
        public string I_sluj_Adi
        {
            get
            {
                if (OrtElz.isSlujId(Id)) return klYazi.Anx(OrtElz.PROBEL, enYazilar.common_noOneCounteragent);
                return (isIsgar ? _fnISlujAdi(klYazi.ToYazi(enYazilar.common_employeeSingular, false), OrtElz.COLON.SafeString(), OrtElz.inSqBrackets(KoduTxt), Adi) : _fnISlujAdi(OrtElz.inSqBrackets(KoduTxt), Adi));
            }
        }
        [JsonProperty]
        public EkImpExp_KAgent sluj_impexp
        {
            // The field is passed by ref, so any object that IfNull_New places in it stays in
            // _sluj_impexp for later reads and for serialization.
            get { return OrtElz.IfNull_New(ref _sluj_impexp); }
            set { _sluj_impexp = value; OnPropertyChanged("sluj_impexp"); }
        }
        public _rprMust_DurumForKartocka sluj_durum_son
        {
            get { return _sluj_son_durum; }
            set { _sluj_son_durum = value; OnPropertyChanged("sluj_durum_son"); }
        }
        /// <summary>
        /// Read-only. It returns the entry at position 1 of lst_Barkodlar through tryGetAt.
        /// </summary>
        public string sluj_Barkod_Bir { get { return (lst_Barkodlar.tryGetAt(1)); } }
        /// <summary>
        /// The getter joins every barcode in lst_Barkodlar with OrtElz.NEWLINE. The setter ignores
        /// the value it is given and only raises the change notification, so bindings re-read the
        /// joined text after lst_Barkodlar changes.
        /// </summary>
        public string sluj_BarkodlarHepsiGostermelik
        {
            get { return lst_Barkodlar.BirlestirToString(OrtElz.NEWLINE); }
            set { OnPropertyChanged("sluj_BarkodlarHepsiGostermelik"); }
        }

        /// <summary>
        /// No field of this class backs the end date or the birthday. Both go through
        /// _fn_arbitrary_date_get and _fn_arbitrary_date_set, keyed by OrtElz.KEY_EndDate and
        /// OrtElz.KEY_Birthday, and null is a permitted value.
        /// </summary>
        public DateTime? sluj_enddate
        {
            get { return _fn_arbitrary_date_get(OrtElz.KEY_EndDate); }
            set { _fn_arbitrary_date_set(OrtElz.KEY_EndDate, value); OnPropertyChanged("sluj_enddate"); }
        }
        public DateTime? sluj_birthday
        {
            get { return _fn_arbitrary_date_get(OrtElz.KEY_Birthday); }
            set { _fn_arbitrary_date_set(OrtElz.KEY_Birthday, value); OnPropertyChanged("sluj_birthday"); }
        }

        /// <summary>
        /// Returns the coordinates as "latitude,longitude", using invariant-culture number
        /// formatting so the decimal separator cannot clash with the comma between the two values.
        /// </summary>
        public string sluj_locationForMap
        {
            get
            {
                var me = this;
                // Only the exact pair 0,0 counts as "no location". If just one coordinate is zero,
                // a string is still produced. For example, latitude 0 and longitude 58.38 give
                // "0,58.38".
                if (me.gps_latitude == 0 && me.gps_longitude == 0) return OrtElz.BOSH;
                // With latitude 37.95 and longitude 58.38, the result is "37.95,58.38". Under a
                // culture that uses a comma as its decimal separator, this could otherwise come
                // out as "37,95,58,38".
                return me.gps_latitude.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat) + "," + me.gps_longitude.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
        }
        /// <summary>
        /// Builds the printable QR payload by filling the location into the template
        /// Kesh.AyarBu.sluj_qrCodeLocationTemplate. In every case where it does not fill the
        /// template, it returns OrtElz.BOSH.
        /// </summary>
        public string slujFn_qrMapDataForPrintConsideringPermissions()
        {
            var s = Kesh.AyarBu.sluj_qrCodeLocationTemplate;
            // All four checks must pass before the template is used. The Id must fail
            // OrtElz._isSlujOrNoId, the current terminal must not have this Id forbidden under
            // neAraniyor.Musteri, the template must not be blank by isBosh(true), and the template
            // must contain the "<#location>" placeholder.
            if (!OrtElz._isSlujOrNoId(this.Id) && !OrtElz.terminalCur.sluj_isYasak(this.Id, neAraniyor.Musteri) && !s.isBosh(true) && s.Contains("<#location>"))
            {
                var tmp = sluj_locationForMap;
                // If sluj_locationForMap returns BOSH (both coordinates zero), nothing is
                // substituted and the method falls through to return BOSH.
                if (tmp != OrtElz.BOSH)
                {
                    // The comma is percent-encoded as "%2C" so the pair survives as a single URL
                    // query value. For example, "37.95,58.38" becomes "37.95%2C58.38".
                    // string.Replace substitutes every "<#location>" in the template, not just the
                    // first.
                    tmp = tmp.Replace(",", "%2C");
                    s = s.Replace("<#location>", tmp);
                    return (s);
                }
            }
            return OrtElz.BOSH;
        }
    }
    #endregion
}
