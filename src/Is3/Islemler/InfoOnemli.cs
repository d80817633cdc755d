/*
 * A JSON record holding a dbIdentity string and an ActiveProhibitiveTaskId. Each constructed
 * instance builds dbIdentity from three HarfRandom.verHarfleri(3) results joined by OrtElz.MINUS.
 * When Newtonsoft reads JSON, it runs this constructor first and then overwrites dbIdentity if the
 * stored data has that key.
 */
#pragma warning disable

using System.Runtime.Serialization;
using Is3.Dil;
using Obnero.Ortak;
using Newtonsoft.Json;


using HarfRandom = UtilsTorrizo.HarfRandom;
namespace Is3.Islemler
{
    #region 01_Temel

    [JsonObject(MemberSerialization.OptIn)] // [Serializable] changed to [JsonObject] keeps not serialized things not serialized
    [OptInSerialize]                       // [DataContract] keeps serialized things serialized
    public class InfoOnemli : _TemelObje_02_Id, _I_IdAdi<string>
    {
        #region Class Props

        [JsonProperty()]
        public string dbIdentity { get; set; }

        [JsonProperty()]
        public string ActiveProhibitiveTaskId { get; set; }

        #endregion

        public InfoOnemli() : base(true)
        {
            ActiveProhibitiveTaskId = OrtElz.BOSH;
            dbIdentity = HarfRandom.verHarfleri(3) + OrtElz.MINUS + HarfRandom.verHarfleri(3) + OrtElz.MINUS + HarfRandom.verHarfleri(3);
        }

        #region IMPLEMENTATIONS

        // ReSharper disable once InconsistentNaming
        public new string I_sluj_Id
        {
            get { return Id; }
        }

        public string I_sluj_Adi
        {
            // The display name is a fixed literal. It does not depend on Id or on any cached data.
            get { return "InfoOnemli"; }
        }

        #endregion
    }

    #endregion
}
