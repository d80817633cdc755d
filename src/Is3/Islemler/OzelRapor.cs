/*
 * Stores a named record with a numeric Tipi and its content in the JsonRapor string, serialized
 * opt-in; the constructor sets Adi and JsonRapor to OrtElz.BOSH and Tipi to 1.
 */
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)]
    [OptInSerialize]
    public class OzelRapor : _TemelObje_02_Id, _I_IdAdi<string>
    {
        [JsonProperty] public string Adi { get; set; }
        [JsonProperty] public long Tipi { get; set; }
        [JsonProperty] public string JsonRapor { get; set; }

        public OzelRapor() : base(true)
        {
            Adi = OrtElz.BOSH;
            JsonRapor = OrtElz.BOSH;
            Tipi = 1;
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
                // The display name is Adi passed through the base _fnISlujAdi.
                return _fnISlujAdi(Adi);
            }
        }
        #endregion
    }
}
