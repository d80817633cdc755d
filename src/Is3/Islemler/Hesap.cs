/*
 * Defines an account record holding a name, a code, a group label, a debt limit and a currency id.
 * Each property setter stores its value and then raises a change notification with the property's
 * name. JSON serialization is opt-in, so only members marked JsonProperty are written or read. Two
 * read-only members expose the id and a name derived from Adi for the interfaces the class
 * implements.
 */
using System;

using Newtonsoft.Json;


using Obnero.Ortak;
using Is3.Tipler;




namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)]
    [OptInSerialize]
    public class Hesap : _TemelObje_02_Id, _I_IdAdi<String>, _I_IdVeAdiVeKoduTxt, _I_AdiVeKoduTxt
    {
        private string _KoduTxt;
        private string _IdWalyuta;
        private string _Adi;
        private string _Bellik;
        private decimal _LimitiBorcda;

        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.common_label_name, enYazilar.common_label_name, true, true)]
        public string Adi
        {
            get { return _Adi; }
            // The notification is raised after the field is written, so handlers read the new
            // value; assigning an unchanged value still notifies.
            set { _Adi = value; OnPropertyChanged("Adi"); }
        }

        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.common_label_codeOf, enYazilar.common_label_codeOf, true, true)]
        public string KoduTxt
        {
            get { return _KoduTxt; }
            set { _KoduTxt = value; OnPropertyChanged("KoduTxt"); }
        }
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.defter_grubu, enYazilar.UI_Frm_Hesaplar_defterinGrubu, true, true)]
        public string Bellik
        {
            get { return _Bellik; }
            set { _Bellik = value; OnPropertyChanged("Bellik"); }
        }

        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.defter_limiti_borcda, enYazilar.UI_Frm_Hesaplar_defterinMaxBorcLimiti, true, true)]
        public decimal LimitiBorcda
        {
            get { return _LimitiBorcda; }
            set { _LimitiBorcda = value; OnPropertyChanged("LimitiBorcda"); }
        }
        
        [JsonProperty]
        [_attrib_ObjeParcasi(_enParca_Objenin.defter_walyutasy, enYazilar.UI_Frm_Hesaplar_depderinWalyutasy, true, true)]
        public string IdWalyuta
        {
            get { return _IdWalyuta; }
            set { _IdWalyuta = value; OnPropertyChanged("IdWalyuta"); }
        }

        /// <summary>
        /// Stored under the JSON key "ParentId" rather than the property name, and it keeps
        /// OrtElz.CouchNoId when the JSON omits that key.
        /// </summary>
        [JsonProperty("ParentId")]
        public string _obsolete_ParentId { get; set; } = OrtElz.CouchNoId;

        /// <summary>
        /// The defaults go through the property setters, so each one also raises a change
        /// notification during construction.
        /// </summary>
        public Hesap() : base(true)
        {
            Adi = OrtElz.BOSH;
            KoduTxt = OrtElz.BOSH;            
            Bellik = OrtElz.BOSH;
            LimitiBorcda = 0;
            // A new account takes its currency from OrtElz.IdSluj.Walyuta until IdWalyuta is set.
            IdWalyuta = OrtElz.IdSluj.Walyuta;
        }

        public string I_sluj_Id
        {
            get { return Id; }
        }

        public string I_sluj_Adi
        {
            get
            {
                // Computed on each read by passing Adi through _fnISlujAdi, and never serialized.
                return _fnISlujAdi(Adi);
            }
        }
    }
}
