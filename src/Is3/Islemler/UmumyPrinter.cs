/*
 * Describes a printer by Name, Path and a Settings string. Each is a serialized property that
 * raises OnPropertyChanged. The sluj_ForDml getter deserializes Settings into an
 * Ayar_ReceiptPrinter when its cache is null and keeps the result. sluj_Adi builds the display
 * name from that object's bellik and Name, and I_sluj_Adi passes it through _fnISlujAdi. Setting
 * Settings does not clear the cached object, so the order of assignments and reads decides which
 * settings the name reflects.
 */
#pragma warning disable

using System;
using System.Runtime.Serialization;
using Is3.Dil;
using Is3.POS;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)] // [Serializable] changed to [JsonObject] keeps not serialized things not serialized
    [OptInSerialize]                       // [DataContract] keeps serialized things serialized
    public class UmumyPrinter : _TemelObje_02_Id, _I_IdAdi<string>
    {
        #region Class Props

        private string _Name;
        private string _Path;
        private string _Settings;

        [JsonProperty()]
        [_attrib_ObjeParcasi(_enParca_Objenin.common_label_name, enYazilar.common_label_name, true, true)]
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        [JsonProperty()]
        [_attrib_ObjeParcasi(_enParca_Objenin.umumyprinter_path, enYazilar.generic_pathTitleLowercase, true, true)]
        public string Path
        {
            get { return _Path; }
            set
            {
                _Path = value;
                OnPropertyChanged("Path");
            }
        }

        [JsonProperty()]
        [_attrib_ObjeParcasi(_enParca_Objenin.umumyprinter_settings, enYazilar.generic_settingsTitleLowercase, true, false)]
        public string Settings
        {
            get { return _Settings; }
            set
            {
                _Settings = value;
                OnPropertyChanged("Settings");
            }
        }

        #endregion

        public UmumyPrinter() : base(true)
        {
            Settings = OrtElz.BOSH;
            Name = OrtElz.BOSH;
            Path = OrtElz.BOSH;
        }

        #region IMPLEMENTATIONS

        // ReSharper disable once InconsistentNaming
        public string I_sluj_Id
        {
            get { return Id; }
        }

        public string I_sluj_Adi
        {
            get
            {
                return _fnISlujAdi(sluj_Adi);
            }
        }

        #endregion

        #region Functions

        // ReSharper disable once InconsistentNaming
        public string sluj_Adi
        {
            get
            {
                // When bellik, passed through SafeString, equals OrtElz.BOSH, the name is Name
                // alone. Otherwise it is bellik, then OrtElz.MINUS passed through inProbel, then
                // Name. Reading this property triggers the Settings parse if it has not run yet.
                if (sluj_ForDml.bellik.SafeString() == OrtElz.BOSH)
                {
                    return Name;
                }

                return (sluj_ForDml.bellik.SafeString() + OrtElz.inProbel(OrtElz.MINUS) + Name);
            }
        }

        #endregion

        #region Utilities

        private Ayar_ReceiptPrinter _sluj_ForDml;
        public Ayar_ReceiptPrinter sluj_ForDml
        {
            get
            {
                // Only a null cache triggers DeSerialize. If the parse itself yields null, it is
                // attempted again on every read.
                if (_sluj_ForDml == null)
                {
                    _sluj_ForDml = Settings.DeSerialize<Ayar_ReceiptPrinter>();
                }
                return _sluj_ForDml;
            }
            set
            {
                // This replaces the cached object without writing it back into Settings. Only
                // Settings is serialized, because sluj_ForDml has no JsonProperty.
                _sluj_ForDml = value;
                OnPropertyChanged("sluj_ForDml");
            }
        }

        #endregion
    }
}
