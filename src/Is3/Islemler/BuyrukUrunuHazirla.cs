/*
 * A record serialized to JSON on an opt-in basis, so only members marked JsonProperty are written
 * or read. The constructor gives each property a fixed default and leaves kalemBuyrugun null. The
 * _I_IdAdi members are computed on each read: the id comes from the base Id, the name is looked up
 * in Kesh by Id_DestinationTerminal, and sluj_saat and sluj_cislo both format Fat_Tarih.
 */
#pragma warning disable

using System;
using System.Runtime.Serialization;
using Is3.Dil;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    #region 01_Temel

    [JsonObject(MemberSerialization.OptIn)] // [Serializable] changed to [JsonObject] keeps not serialized things not serialized
    [OptInSerialize]                       // [DataContract] keeps serialized things serialized
    public class BuyrukUrunuHazirla : _TemelObje_02_Id, _I_IdAdi<string>
    {
        #region Class Props

        [JsonProperty()]
        public FaturaKalemi kalemBuyrugun { get; set; }

        [JsonProperty()]
        public string Id_DestinationTerminal { get; set; }

        [JsonProperty()]
        public string Bellik { get; set; }

        [JsonProperty()]
        public string Fat_Id_Must { get; set; }

        [JsonProperty()]
        public string Fat_Bellik { get; set; }

        [JsonProperty()]
        public string Fat_KoduTxt { get; set; }

        [JsonProperty()]
        public DateTime TarihBuyrugun { get; set; }

        [JsonProperty()]
        public DateTime Fat_Tarih { get; set; }

        [JsonProperty()]
        public string Id_BabaZarf { get; set; }

        [JsonProperty()]
        public string renkBuyrugun { get; set; }

        #endregion

        public BuyrukUrunuHazirla() : base(true)
        {
            kalemBuyrugun = null;

            Id_DestinationTerminal = OrtElz.CouchNoId;
            Bellik = OrtElz.BOSH;
            // DateTimeOffset.MinValue.UtcDateTime is the earliest DateTime, with Kind Utc. Both
            // date fields use it as their unset value.
            TarihBuyrugun = DateTimeOffset.MinValue.UtcDateTime;

            Fat_Tarih = DateTimeOffset.MinValue.UtcDateTime;
            Id_BabaZarf = OrtElz.CouchNoId;
            Fat_Bellik = OrtElz.BOSH;
            Fat_Id_Must = OrtElz.CouchNoId;
            renkBuyrugun = OrtElz.BOSH;
            Fat_KoduTxt = OrtElz.BOSH;
        }

        #region IMPLEMENTATIONS

        // ReSharper disable once InconsistentNaming
        public new string I_sluj_Id
        {
            get { return Id; }
        }

        public string I_sluj_Adi
        {
            get
            {
                // Nothing is stored. Each read asks Kesh again, so the name follows whatever the
                // cache holds for the terminal at that moment.
                return Kesh.Get._iSlujAdi<Terminal>(Id_DestinationTerminal);
            }
        }

        public string sluj_saat
        {
            get
            {
                // ToShortTimeString follows the current culture, so the same Fat_Tarih can print
                // differently on different machines. On the default minimum date it prints
                // midnight.
                return Fat_Tarih.ToShortTimeString();
            }
        }

        public string sluj_cislo
        {
            get
            {
                return UzantilarOrtak.FormatlaTarihi(Fat_Tarih);
            }
        }

        #endregion
    }

    #endregion
}
