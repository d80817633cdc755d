/*
 * Stores a named barcode template; with opt-in JSON serialization only Adi and Sablon are written,
 * and the constructor sets both to OrtElz.BOSH rather than leaving them null.
 */
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)]
    [OptInSerialize]
    public class BarkodSablon : _TemelObje_02_Id, _I_IdAdi<string>
    {
        [JsonProperty] public string Adi { get; set; }
        [JsonProperty] public string Sablon { get; set; }

        public BarkodSablon() : base(true)
        {
            Adi = OrtElz.BOSH;
            Sablon = OrtElz.BOSH;
        }

        #region _I_IdAdi

        public string I_sluj_Id
        {
            get
            {
                return Id;
            }
        }

        public string I_sluj_Adi
        {
            get
            {
                // The display name is Adi run through the base _fnISlujAdi, not Adi as stored.
                return _fnISlujAdi(Adi);
            }
        }
        #endregion
    }
}
