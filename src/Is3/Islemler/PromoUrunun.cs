/*
 * Defines a JSON-serialized record with a name, a note, start and end dates, a priority and a
 * nested _PromoTopary value. Only members marked JsonProperty are serialized. Every setter raises
 * a property-change notification under the property's own name. The constructor fills each
 * property with a default. The two I_sluj members expose the base Id and the name, the latter
 * passed through _fnISlujAdi, for the _I_IdAdi<string> interface.
 */
using System;


using Obnero.Ortak;

namespace Is3.Islemler
{
    using System;
    using Newtonsoft.Json;
    using Is3.Tipler;
    using Obnero.Ortak;

    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    [OptInSerialize]
    public class PromoUrunun : _TemelObje_02_Id, _I_IdAdi<string>
    {
        Int64 _Priority;
        string _Adi, _Bellik;
        DateTime _tarihBas, _tarihSon;
        _PromoTopary _slujKendisi;
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.common_label_name, enYazilar.common_label_name, true, true)]
        public string Adi { get { return _Adi; } set { _Adi = value; OnPropertyChanged("Adi"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.common_noteSingular_generally, enYazilar.common_noteSingular_generally, true, true)]
        public string Bellik { get { return _Bellik; } set { _Bellik = value; OnPropertyChanged("Bellik"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.promourunun_tarih_bas, enYazilar.date_startEnd_startDate, true, true)]
        public DateTime TarihBas { get { return _tarihBas; } set { _tarihBas = value; OnPropertyChanged("TarihBas"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.ayargenel_tarih_son, enYazilar.date_startEnd_endDate, true, true)]
        public DateTime TarihSon { get { return _tarihSon; } set { _tarihSon = value; OnPropertyChanged("TarihSon"); } }

        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.ortak_priority, enYazilar.common_priority_generally, true, true)]
        public Int64 Priority { get { return _Priority; } set { _Priority = value; OnPropertyChanged("Priority"); } }

        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.promourunun_sluj_kendisi, enYazilar.generic_settingsTitleLowercase, true, false)]
        public _PromoTopary slujKendisi { get { return _slujKendisi; } set { _slujKendisi = value; OnPropertyChanged("slujKendisi"); } }




        /// <summary>
        /// Defaults are assigned through the property setters rather than the fields, so each one
        /// also raises its change notification.
        /// </summary>
        public PromoUrunun() : base(true)
        {
            Adi = OrtElz.BOSH;
            Bellik = OrtElz.BOSH;
            TarihBas = DateTime.Today;
            // The end date is derived from the same Today value as the start, so 15 March gives 15
            // March to 15 May. AddMonths clamps to the month's last day, so 31 December gives 28
            // or 29 February.
            TarihSon = DateTime.Today.AddMonths(2);
            slujKendisi = new _PromoTopary();
            Priority = 0;
        }





        public string I_sluj_Id { get { return Id; } }

        /// <summary>
        /// The name is not returned raw but through _fnISlujAdi, while the id comes straight from
        /// the base class.
        /// </summary>
        public string I_sluj_Adi { get { return _fnISlujAdi(Adi); } }
    }
}
