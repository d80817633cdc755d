/*
 * Describes one object placed on a layout: its position, pixel size, rotation, ZIndex, IcerikTipi
 * key, a settings string, and where its data comes from. The data is Binding (read from an Urun),
 * static, or Unknown. GiveRealData turns this into the value to use, or into a placeholder caption
 * when no Urun is given. The Ipucu properties build the icon and hint texts, looking up the entry
 * for IcerikTipi in vmKimlik.dic_OlabilecekIcerikler, and the data setters re-raise them. Baba and
 * sluj_visualHali are runtime links only and are not serialized.
 */
using Avalonia.Media;
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.Kimlik;
using Is3.Kimlik.Visual_Content;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmTekIcerik : vmBase
    {
        private int _Koordinat_Ust;
        private int _Koordinat_Sol;
        private double _RazmerBoy_Pixelde;
        private double _RazmerEn_Pixelde;
        private double _DonmeAcisi;
        private int _ZIndex;
        private enKimlik_DataSource _Data_SourceType;
        private object _Data_PathOrValue;
        private string _ayarlarJson;
        public string _objeAdi;

        [JsonProperty()]
        public int Koordinat_Ust { get { return _Koordinat_Ust; } set { _Koordinat_Ust = value; OnPropertyChanged("Koordinat_Ust"); } }
        [JsonProperty()]
        public int Koordinat_Sol { get { return _Koordinat_Sol; } set { _Koordinat_Sol = value; OnPropertyChanged("Koordinat_Sol"); } }
        /// <summary>
        /// Each size setter also notifies its matching millimetre display string further down.
        /// </summary>
        [JsonProperty()]
        public double RazmerBoy_Pixelde { get { return _RazmerBoy_Pixelde; } set { _RazmerBoy_Pixelde = value; OnPropertyChanged("RazmerBoy_Pixelde"); OnPropertyChanged("sluj_gostermelik_razmer_boy"); } }
        [JsonProperty()]
        public double RazmerEn_Pixelde { get { return _RazmerEn_Pixelde; } set { _RazmerEn_Pixelde = value; OnPropertyChanged("RazmerEn_Pixelde"); OnPropertyChanged("sluj_gostermelik_razmer_en"); } }
        /// <summary>
        /// Both string setters pass the value through SafeString before storing it.
        /// </summary>
        [JsonProperty()]
        public string ayarlarJson { get { return _ayarlarJson; } set { _ayarlarJson = value.SafeString(); OnPropertyChanged("ayarlarJson"); } }
        [JsonProperty()]
        public string objeAdi { get { return _objeAdi; } set { _objeAdi = value.SafeString(); OnPropertyChanged("objeAdi"); } }
        [JsonProperty()]
        public double DonmeAcisi { get { return _DonmeAcisi; } set { _DonmeAcisi = value; OnPropertyChanged("DonmeAcisi"); } }
        [JsonProperty()]
        public int ZIndex { get { return _ZIndex; } set { _ZIndex = value; OnPropertyChanged("ZIndex"); } }
        /// <summary>
        /// IcerikTipi and IsPositionAndRotationLocked are plain auto-properties and raise no change
        /// notification.
        /// </summary>
        [JsonProperty()]
        public string IcerikTipi { get; set; }
        [JsonProperty]
        public bool IsPositionAndRotationLocked { get; set; }
        /// <summary>
        /// Both data setters notify all three hint properties, since each hint is built from the
        /// source type and the value together.
        /// </summary>
        [JsonProperty()]
        public enKimlik_DataSource Data_SourceType { get { return _Data_SourceType; } set { _Data_SourceType = value; OnPropertyChanged("Data_SourceType"); OnPropertyChanged("IpucuForDataSource"); OnPropertyChanged("IpucuForDataValue"); OnPropertyChanged("IpucuForDataValueYen"); } }
        [JsonProperty]
        public object Data_PathOrValue { get { return _Data_PathOrValue; } set { _Data_PathOrValue = value; OnPropertyChanged("Data_PathOrValue"); OnPropertyChanged("IpucuForDataSource"); OnPropertyChanged("IpucuForDataValue"); OnPropertyChanged("IpucuForDataValueYen"); } }

        #region JSON DIŞI
        [JsonIgnore]
        public I_IcerikGorselTutucu sluj_visualHali { get; set; }
        #endregion JSON DIŞI

        #region FONKSİYONLAR

        /// <summary>
        /// For Binding, returns the value read from fromThis for the part held in Data_PathOrValue;
        /// with a null fromThis it returns that part's caption in angle brackets instead. Unknown
        /// gives null, and any other source type returns Data_PathOrValue unchanged.
        /// </summary>
        public static object GiveRealData(Urun fromThis, vmTekIcerik hangiDatayi)
        {
            if (hangiDatayi.Data_SourceType == enKimlik_DataSource.Binding)
            {
                // For Binding, Data_PathOrValue must hold a _enParca_Urun, or this cast throws.
                _enParca_Urun enPart = (_enParca_Urun)hangiDatayi.Data_PathOrValue;
                if (fromThis == null) return UtilsTorrizo.ExtensionsWrapIn.inAngleBrackets(desc_Parca_Urunun.verDesc(enPart).Caption);
                else
                {
                    return desc_Parca_Urunun.getDeger_Object(fromThis, enPart);
                }
            }
            else if (hangiDatayi.Data_SourceType == enKimlik_DataSource.Unknown) { return null; }
            else
            {
                return hangiDatayi.Data_PathOrValue;
            }
        }

        #endregion FONKSİYONLAR

        #region slug
        [JsonIgnore]
        public _Ortak_VisualContent ReelTipIcerigin
        {
            // The entry is looked up by IcerikTipi on every read, and all the hint properties
            // below go through it.
            get { return vmKimlik.dic_OlabilecekIcerikler[this.IcerikTipi]; }
        }

        [JsonIgnore]
        public vmKimlik Baba { get; set; }
        [JsonIgnore]
        public bool IsSelected { get { return this == Baba?.seciliTekIcerik; } set { OnPropertyChanged("IsSelected"); } }

        [JsonIgnore]
        public string IpucuForDataSource
        {
            get
            {
                // Only entries that support any data type get an icon; other entries, and source
                // types not listed here, return the empty string.
                if (ReelTipIcerigin.IsData_AnyTypeSupported)
                {
                    if (this.Data_SourceType == enKimlik_DataSource.Unknown) return IkonFont.fas_question;
                    else if (this.Data_SourceType == enKimlik_DataSource.Binding) return IkonFont.fas_infinity;
                    else if (this.Data_SourceType == enKimlik_DataSource.StaticByte || this.Data_SourceType == enKimlik_DataSource.StaticString) return IkonFont.fas_keyboard;
                }
                return OrtElz.BOSH;
            }
        }
        [JsonIgnore]
        public string IpucuForDataValueYen
        {
            get
            {
                string tut = OrtElz.BOSH;
                // This is the short form of IpucuForDataValue, without the dynamic or static
                // prefix.
                if (!ReelTipIcerigin.IsData_AnyTypeSupported) return OrtElz.BOSH;
                if (this.Data_SourceType == enKimlik_DataSource.Unknown) tut = klYazi.inAngleBrackets(enYazilar.other_data_none);
                else if (this.Data_SourceType == enKimlik_DataSource.Binding)
                {
                    // Binding expects Data_PathOrValue to hold a _enParca_Urun, and this cast
                    // throws otherwise.
                    desc_Parca_Urunun x = new desc_Parca_Urunun((_enParca_Urun)(this.Data_PathOrValue));
                    tut = UtilsTorrizo.ExtensionsWrapIn.inAngleBrackets(x.Caption);
                }
                else if (this.Data_SourceType == enKimlik_DataSource.StaticString)
                {
                    tut = OrtElz.BOSH;
                    // A null static value shows the empty-data text in angle brackets; otherwise
                    // the value's own ToString text is shown.
                    if (this.Data_PathOrValue == null) tut += klYazi.inAngleBrackets(enYazilar.other_data_empty);
                    else tut += this.Data_PathOrValue?.ToString();
                }
                else if (this.Data_SourceType == enKimlik_DataSource.StaticByte)
                {
                    // For byte data only the image label is shown, never the bytes themselves.
                    tut = klYazi.ToYazi(enYazilar.priceLabel_contentType_image, false);
                }
                return tut;
            }
        }
        [JsonIgnore]
        public string IpucuForDataValue
        {
            get
            {
                string tut = OrtElz.BOSH;
                if (!ReelTipIcerigin.IsData_AnyTypeSupported) return OrtElz.BOSH;
                if (this.Data_SourceType == enKimlik_DataSource.Unknown) tut = klYazi.inAngleBrackets(enYazilar.other_data_none);
                else if (this.Data_SourceType == enKimlik_DataSource.Binding)
                {
                    desc_Parca_Urunun x = new desc_Parca_Urunun((_enParca_Urun)(this.Data_PathOrValue));
                    // The Binding caption gets the dynamic-data label through Anx_CLN, and static
                    // strings get the static-data label.
                    tut = klYazi.Anx_CLN(enYazilar.other_data_dynamic) + UtilsTorrizo.ExtensionsWrapIn.inAngleBrackets(x.Caption);
                }
                else if (this.Data_SourceType == enKimlik_DataSource.StaticString)
                {
                    tut = klYazi.Anx_CLN(enYazilar.other_data_static);
                    if (this.Data_PathOrValue == null) tut += klYazi.inAngleBrackets(enYazilar.other_data_empty);
                    else tut += this.Data_PathOrValue?.ToString();
                }
                else if (this.Data_SourceType == enKimlik_DataSource.StaticByte)
                {
                    tut = klYazi.ToYazi(enYazilar.priceLabel_contentType_image, false);
                }
                return tut;
            }
        }

        /// <summary>
        /// Divides the pixel size by YrdKimlik.singleMM_in_wpfUnits, rounds to a whole number and
        /// appends a space and the mm label.
        /// </summary>
        [JsonIgnore]
        public string sluj_gostermelik_razmer_en { get { return klYazi.Anx(klYazi.Anx_SPC(Math.Round(RazmerEn_Pixelde / YrdKimlik.singleMM_in_wpfUnits).ToString()), enYazilar.other_size_mm); } }
        [JsonIgnore]
        public string sluj_gostermelik_razmer_boy { get { return klYazi.Anx(klYazi.Anx_SPC(Math.Round(RazmerBoy_Pixelde / YrdKimlik.singleMM_in_wpfUnits).ToString()), enYazilar.other_size_mm); } }

        /// <summary>
        /// New objects start at 0,0 with zero size, zero rotation and ZIndex 0, an Unknown data
        /// source, a null value, and empty name and settings.
        /// </summary>
        public vmTekIcerik() : base()
        {
            this.DonmeAcisi = 0;
            this.Koordinat_Sol = 0;
            this.Koordinat_Ust = 0;
            this.ZIndex = 0;
            this.RazmerBoy_Pixelde = 0;
            this.RazmerEn_Pixelde = 0;
            this.DonmeAcisi = 0;
            this.Data_SourceType = enKimlik_DataSource.Unknown;
            this.Data_PathOrValue = null;
            this.IsPositionAndRotationLocked = false;
            this.ayarlarJson = OrtElz.BOSH;
            this.objeAdi = OrtElz.BOSH;
        }
        #endregion slug
    }
}
