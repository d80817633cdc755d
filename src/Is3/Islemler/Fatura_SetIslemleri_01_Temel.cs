/*
 * Defines four JSON-serializable entity classes, each built on _TemelObje_02_Id, whose setters
 * store the value and then raise OnPropertyChanged so bound views see the change. UmumySkidka
 * holds a date-bounded rule: a priority, a price-type number, a value stored as "miktar",
 * allow/deny lists for products, customers and terminals, and a rounding setting. Depo, Edara and
 * Walyuta hold names, codes, references and lists of their own. Because serialization is opt-in,
 * only [JsonProperty] members reach JSON, and the computed I_sluj_* and sluj_* getters are derived
 * on each read. Each constructor calls base(true) and then seeds defaults, so a freshly built
 * object and one deserialized from JSON start from the same values.
 */
namespace Is3.Islemler
{
    using Obnero.Ortak;
    using Newtonsoft.Json;
    using Islemler;
    using System;
    using Is3.Tipler;

    using static Is3.Islemler.Kesh;
    using Is3.Izinler;


    #region 1-[ U m u m y S k i d k a ]

    [OptInSerialize]
    [JsonObject(MemberSerialization.OptIn)]
    public  class UmumySkidka : _TemelObje_02_Id
                                                    , Obnero.Ortak._I_IdAdi<string>
    {
        #region Müşterek

        [JsonProperty]
        public string Adi
        {
            get { return _Adi; }
            set { _Adi = value; OnPropertyChanged(nameof(Adi)); }
        }
        private string _Adi;


        /// <summary>
        /// Stored as given with no range check; the constructor starts it at 0.
        /// </summary>
        [JsonProperty]
        public long Priority
        {
            get { return _Priority;}
            set { _Priority = value;OnPropertyChanged(nameof(Priority)); }
        }
        long _Priority;

        /// <summary>
        /// A year below yaramlylykTarihYok.Year or above tarihYilSon is dropped silently, keeping
        /// the old value and raising no event; accepted values are normalized by toTarihBas. JSON
        /// loading goes through this setter, so out-of-range stored dates are ignored too.
        /// </summary>
        [JsonProperty]
        public System.DateTime TarihBas
        {
            get { return _TarihBas; }
            set { if (value.Year < Obnero.Ortak.OrtElz.yaramlylykTarihYok.Year || value.Year > Obnero.Ortak.OrtElz.tarihYilSon) return;
                _TarihBas = value.toTarihBas(); OnPropertyChanged(nameof(TarihBas));
            }
        }
        System.DateTime _TarihBas;

        /// <summary>
        /// Same year gate as TarihBas, normalized with toTarihSon instead; nothing here checks that
        /// TarihSon is not before TarihBas.
        /// </summary>
        [JsonProperty]
        public System.DateTime TarihSon
        {
            get { return _TarihSon; }
            set { if (value.Year < Obnero.Ortak.OrtElz.yaramlylykTarihYok.Year || value.Year > Obnero.Ortak.OrtElz.tarihYilSon) return;
                _TarihSon = value.toTarihSon(); OnPropertyChanged(nameof(TarihSon));
            }
        }
        System.DateTime _TarihSon;

        /// <summary>
        /// Also notifies sluj_sonEk, because that computed suffix is derived from this number;
        /// without the second event a bound view would keep showing the old suffix.
        /// </summary>
        [JsonProperty]
        public long fiyatTipi
        {
            get { return _fiyatTipi; }
            set
            {
                _fiyatTipi = value;
                OnPropertyChanged(nameof(fiyatTipi));
                OnPropertyChanged(nameof(sluj_sonEk));
            }
        }
        long _fiyatTipi;


        /// <summary>
        /// The JSON key is "miktar", not the property name, so renaming the property keeps stored
        /// documents readable but changing the attribute would not. The constructor starts it at 1.
        /// </summary>
        [JsonProperty("miktar")]
        public decimal yuzde
        {
            get { return _yuzde; }
            set { _yuzde = value; OnPropertyChanged(nameof(yuzde)); }
        }
        decimal _yuzde;

        /// <summary>
        /// Like the other five lists below, this setter keeps the caller's reference rather than
        /// copying it, and the list is null until assigned.
        /// </summary>
        [JsonProperty]
        public Bulunanlar<AraPar_Urun> izinli_Urun
        {
            get { return _izinli_Urun; }
            set { _izinli_Urun = value; OnPropertyChanged(nameof(izinli_Urun)); }
        }
        private Bulunanlar<AraPar_Urun> _izinli_Urun;

        [JsonProperty]
        public Bulunanlar<AraPar_Urun> yasakli_Urun
        {
            get { return _yasakli_Urun; }
            set { _yasakli_Urun = value; OnPropertyChanged(nameof(yasakli_Urun)); }
        }
        private Bulunanlar<AraPar_Urun> _yasakli_Urun;


        /// <summary>
        /// Customer allow/deny pair, same handling as the product lists.
        /// </summary>
        [JsonProperty]
        public Bulunanlar<AraPar_KAgent> izinli_Must
        {
            get { return _izinli_Must; }
            set { _izinli_Must = value; OnPropertyChanged(nameof(izinli_Must)); }
        }
        private Bulunanlar<AraPar_KAgent> _izinli_Must;

        [JsonProperty]
        public Bulunanlar<AraPar_KAgent> yasakli_Must
        {
            get { return _yasakli_Must; }
            set { _yasakli_Must = value; OnPropertyChanged(nameof(yasakli_Must)); }
        }
        private Bulunanlar<AraPar_KAgent> _yasakli_Must;


        /// <summary>
        /// Terminal allow/deny pair, same handling as the product lists.
        /// </summary>
        [JsonProperty]
        public Bulunanlar<AraPar_Terminal> izinli_Terminal
        {
            get { return _izinli_Terminal; }
            set { _izinli_Terminal = value; OnPropertyChanged(nameof(izinli_Terminal)); }
        }
        private Bulunanlar<AraPar_Terminal> _izinli_Terminal;

        [JsonProperty]
        public Bulunanlar<AraPar_Terminal> yasakli_Terminal
        {
            get { return _yasakli_Terminal; }
            set { _yasakli_Terminal = value; OnPropertyChanged(nameof(yasakli_Terminal)); }
        }
        private Bulunanlar<AraPar_Terminal> _yasakli_Terminal;


        /// <summary>
        /// this is too deep of a parameter that serves a niche buisiness function, only use for fixes in the client of a certain terminal by manual backend edit.
        /// </summary>
        [JsonProperty]
        public long roundToDecimals
        {
            get { return _roundToDecimals; }
            set { _roundToDecimals = value; OnPropertyChanged(nameof(roundToDecimals)); }
        }
        /// <summary>
        /// The initializer and the constructor both give 4, so a JSON document without this key
        /// leaves it at 4 after loading.
        /// </summary>
        private long _roundToDecimals = 4;

        #endregion

        #region Kurucular

        /// <summary>
        /// Defaults: empty name, TemeldenAyir price type, priority 0, value 1, and a window running
        /// from today to the last day of the same year.
        /// </summary>
        public UmumySkidka() : base(true)
        {
            Adi = OrtElz.BOSH;
            // Degeri() turns the enum member into the long that fiyatTipi stores.
            fiyatTipi = Is3.Tipler.enEkFiyatTipleri.TemeldenAyir.Degeri();
            Priority = 0;
            TarihBas = DateTime.Today;
            // Reads TarihBas after its setter ran, so the year comes from the value that setter
            // kept, and toTarihSon fixes the end-of-day form.
            TarihSon = new DateTime(TarihBas.Year, 12, 31).toTarihSon();
            yuzde = 1;
            roundToDecimals = 4;
            // FAKAT!!!
            // çetin kural
            // null doğru olan tek kurgular,
            // Boş liste ve benzeri asla null işaretlenmemeli veya olamamalı!!!
            // sebebi, saf kurulması kolay ve böyle desteklenebilir iken (null dahi asla false sayılır lak lak)
            // aşağı düzeydeki kontrollerden aldığımız destekten yoksun olmamak.

            _izinli_Urun = null;
            // These are direct field writes, so unlike the assignments above they raise no change
            // events.
            _yasakli_Urun = null;
            _izinli_Must = null;
            _yasakli_Must = null;
            _izinli_Terminal = null;
            _yasakli_Terminal = null;
        }

        #endregion


        #region [I D P]
        /// <summary>
        /// Id comes from the base class; I_sluj_Adi passes Adi through the base helper _fnISlujAdi.
        /// </summary>
        public string                               I_sluj_Id   { get => Id; }
        public string                               I_sluj_Adi  { get => _fnISlujAdi(Adi); }
        

        /// <summary>
        /// A plain cast with no validation: a stored number with no matching member becomes an
        /// unnamed enum value, which fails the BerlenBaha test in sluj_sonEk.
        /// </summary>
        public enEkFiyatTipleri         slujFiyatTipi       { get => (enEkFiyatTipleri)fiyatTipi; }
        /// <summary>
        /// Gives Kesh.AyarBu.paraAdi (through SafeString) when the type is BerlenBaha, otherwise
        /// OrtElz.YUZDE. It reads shared static settings, so its result can change without this
        /// object raising any event.
        /// </summary>
        public string                               sluj_sonEk  {
            get { return slujFiyatTipi.In(enEkFiyatTipleri.BerlenBaha) ? Kesh.AyarBu.paraAdi.SafeString() : Obnero.Ortak.OrtElz.YUZDE; }
        }

        #endregion
    }

    #endregion

    #region 2-[ D e p o ]


    /// <summary>Stoğun bulunduğu mahalleri temsil eder.</summary>
    [JsonObject(MemberSerialization.OptIn)]
    [OptInSerialize]
    public class Depo             : _TemelObje_02_Id
                                                    , Obnero.Ortak._I_IdAdi<string>
                                                    , Obnero.Ortak._I_IdVeAdiVeKoduTxt
                                                    , Obnero.Ortak._I_AdiVeKoduTxt
    {
        #region Müşterek

        /// <summary>
        /// Depo's string properties follow the store-then-notify pattern and start as OrtElz.BOSH,
        /// except the terminal reference, which starts as OrtElz.CouchNoId.
        /// </summary>
        [JsonProperty]
        public string Adi
        {
            get { return _Adi; }
            set { _Adi = value; OnPropertyChanged(nameof(Adi)); }
        }
        string _Adi;

        [JsonProperty]
        public string KoduTxt
        {
            get { return _KoduTxt; }
            set { _KoduTxt = value; OnPropertyChanged(nameof(KoduTxt)); }
        }
        string _KoduTxt;

        [JsonProperty]
        public string Bellik
        {
            get { return _Bellik; }
            set { _Bellik = value; OnPropertyChanged(nameof(Bellik)); }
        }
        string _Bellik;

        [JsonProperty]
        public string sorumluTerminal
        {
            get { return _sorumluTerminal; }
            set { _sorumluTerminal = value; OnPropertyChanged(nameof(sorumluTerminal)); }
        }
        private string _sorumluTerminal;

        [JsonProperty]
        /// <summary>Gösterimi kolaylaştırmak ve Zamanla Raporlarına seçenek aktarmak için tutacak.</summary>
        public string Group
        {
            get { return _Group; }
            set { _Group = value; OnPropertyChanged(nameof(Group)); }
        }
        private string _Group;

        [JsonProperty]
        public Is3.Izinler.clYasakli_ve_Izinli<string> ayrIzin_Urun
        {
            // Creates the container on first read and, on every read, sets its _ArananShey to
            // neAraniyor.Urun, so an instance assigned from outside or loaded from JSON is
            // switched to that mode as soon as it is accessed.
            get
            {
                // Serialization also reads this getter, so the value written to JSON is never
                // null.
                if (_ayrIzin_Urun == null) _ayrIzin_Urun = new Is3.Izinler.clYasakli_ve_Izinli<string>();
                _ayrIzin_Urun._ArananShey = neAraniyor.Urun;
                return _ayrIzin_Urun;
            }
            set
            {
                // Null is accepted here; the next get replaces it with a new empty container.
                _ayrIzin_Urun = value;
                OnPropertyChanged(nameof(ayrIzin_Urun));
            }
        }
        Is3.Izinler.clYasakli_ve_Izinli<string> _ayrIzin_Urun;

        /// <summary>
        /// An auto-property, so unlike the others it raises no change event; the constructor starts
        /// it at OrtElz.CouchNoId.
        /// </summary>
        [JsonProperty]
        public string idBununPromoDeposu
        {
            get;
            set;
        }


        #endregion


        #region Kurucular

        /// <summary>
        /// Text fields start as OrtElz.BOSH and both reference fields start as OrtElz.CouchNoId;
        /// assignments go through the setters, so change events fire during construction.
        /// </summary>
        public Depo() : base(true)
        {
            Adi = Obnero.Ortak.OrtElz.BOSH;
            Bellik = Obnero.Ortak.OrtElz.BOSH;
            KoduTxt = Obnero.Ortak.OrtElz.BOSH;
            sorumluTerminal = Obnero.Ortak.OrtElz.CouchNoId;
            idBununPromoDeposu = Obnero.Ortak.OrtElz.CouchNoId;
            Group = Obnero.Ortak.OrtElz.BOSH;
        }

        #endregion


        #region [I D P]
        /// <summary>
        /// Same derived identity pair as in UmumySkidka.
        /// </summary>
        public string I_sluj_Id { get => Id; }
        public string I_sluj_Adi { get => _fnISlujAdi(Adi); }
        #endregion
    }

    #endregion

    #region 3-[ E d a r a ]

    [OptInSerialize]
    [JsonObject(MemberSerialization.OptIn)]
    public class Edara            : _TemelObje_02_Id, Obnero.Ortak._I_IdAdi<string>
    {

        #region Müşterek PackageProperty
        /// <summary>
        /// An auto-property, so changing the name raises no event, unlike the list properties
        /// below.
        /// </summary>
        [JsonProperty]
        public string Adi
        {
            get;
            set;
        }

        //this property is NOT to be removed the client still relys on it being present.
        [JsonProperty]
        public Bulunanlar<AraPar_Depder> izinli_hesap { get => _izinli_hesap; set { _izinli_hesap = value; OnPropertyChanged(nameof(izinli_hesap)); } }
        private Bulunanlar<AraPar_Depder> _izinli_hesap;


        [JsonProperty]
        public Bulunanlar<AraPar_Urun> izinli_urun { get => _izinli_urun; set { _izinli_urun = value; OnPropertyChanged(nameof(izinli_urun)); } }
        private Bulunanlar<AraPar_Urun> _izinli_urun;

        [JsonProperty]
        public Bulunanlar<AraPar_KAgent> izinli_kag { get => _izinli_kag; set { _izinli_kag = value; OnPropertyChanged(nameof(izinli_kag)); } }
        private Bulunanlar<AraPar_KAgent> _izinli_kag;


        /// <summary>
        /// The three Ambar lists share one element type; only the property name tells the client
        /// which role each list fills.
        /// </summary>
        [JsonProperty]
        public Bulunanlar<AraPar_Ambar> izinli_depo { get => _izinli_depo; set { _izinli_depo = value; OnPropertyChanged(nameof(izinli_depo)); } }
        private Bulunanlar<AraPar_Ambar> _izinli_depo;

        [JsonProperty]
        public Bulunanlar<AraPar_Ambar> depoYoldakiler { get => _depoYoldakiler; set { _depoYoldakiler = value; OnPropertyChanged(nameof(depoYoldakiler)); } }
        private Bulunanlar<AraPar_Ambar> _depoYoldakiler;

        [JsonProperty]
        public Bulunanlar<AraPar_Ambar> depoZayiat { get => _depoZayiat; set { _depoZayiat = value; OnPropertyChanged(nameof(depoZayiat)); } }
        private Bulunanlar<AraPar_Ambar> _depoZayiat;

        #endregion


        #region Kurucular

        /// <summary>
        /// Clears the lists through their setters, so change events fire, unlike the field writes
        /// in UmumySkidka. depoYoldakiler and depoZayiat are not assigned and stay at their default
        /// null.
        /// </summary>
        public Edara() : base(true)
        {
            Adi = Obnero.Ortak.OrtElz.BOSH;

            // FAKAT!!!
            // çetin kural
            // null doğru olan tek kurgular,
            // Boş liste ve benzeri asla null işaretlenmemeli veya olamamalı!!!
            // sebebi, saf kurulması kolay ve böyle desteklenebilir iken (null dahi asla false sayılır lak lak)
            // aşağı düzeydeki kontrollerden aldığımız destekten yoksun olmamak.
            izinli_depo = null;
            izinli_hesap = null;
            izinli_kag = null;
            izinli_urun = null;
        }

        #endregion


        #region [I D P]
        /// <summary>
        /// Same derived identity pair as the other classes.
        /// </summary>
        public string I_sluj_Id { get => Id; }
        public string I_sluj_Adi { get => _fnISlujAdi(Adi); }
        #endregion
    }

    #endregion

    #region 7-[ W a l y u t a ]

    [JsonObject(MemberSerialization.OptIn)]
    [OptInSerialize]
    public class Walyuta          : _TemelObje_02_Id
                                                    , Obnero.Ortak._I_IdAdi<string>
                                                    , Obnero.Ortak._I_IdVeAdiVeKoduTxt
                                                    , Obnero.Ortak._I_AdiVeKoduTxt
    {
        #region Müşterek

        /// <summary>
        /// Walyuta's text properties follow the store-then-notify pattern.
        /// </summary>
        [JsonProperty]
        public string KoduTxt
        {
            get { return _KoduTxt; }
            set { _KoduTxt = value; OnPropertyChanged(nameof(KoduTxt)); }
        }
        string _KoduTxt;

        [JsonProperty]
        public string Adi
        {
            get { return _Adi; }
            set { _Adi = value; OnPropertyChanged(nameof(Adi)); }
        }
        string _Adi;

        [JsonProperty]
        public string TenneAdi
        {
            get { return _TenneAdi; }
            set { _TenneAdi = value; OnPropertyChanged(nameof(TenneAdi)); }
        }
        string _TenneAdi;


        /// <summary>
        /// Stored with no validation; the constructor starts it at 0.
        /// </summary>
        [JsonProperty]
        public long roundToNearestTenne
        {
            get { return _roundToNearestTenne; }
            set { _roundToNearestTenne = value; OnPropertyChanged(nameof(roundToNearestTenne)); }
        }
        private long _roundToNearestTenne;


        [JsonProperty]
        public string bellik
        {
            get { return _bellik; }
            // Unlike the other string setters in this file, the value passes through SafeString
            // before it is stored, and JSON loading goes through the same path.
            set { _bellik = value.SafeString(); OnPropertyChanged(nameof(bellik)); }

        }
        string _bellik;
        #endregion


        #region Kurucular

        /// <summary>
        /// Every text field starts as OrtElz.BOSH and the rounding value as 0, all through the
        /// setters, so events fire.
        /// </summary>
        public Walyuta() : base(true)
        {
            KoduTxt = Obnero.Ortak.OrtElz.BOSH;
            Adi = Obnero.Ortak.OrtElz.BOSH;
            TenneAdi = Obnero.Ortak.OrtElz.BOSH;
            roundToNearestTenne = 0;
            bellik = Obnero.Ortak.OrtElz.BOSH;

        }

        #endregion


        #region [I D P]
        /// <summary>
        /// Same derived identity pair as the other classes.
        /// </summary>
        public string I_sluj_Id { get => Id; }
        public string I_sluj_Adi { get => _fnISlujAdi(Adi); }
        #endregion
    }

    #endregion


}
