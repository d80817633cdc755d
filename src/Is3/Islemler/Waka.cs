/*
 * A serialized change event. It records an event type as a long, the type and id of the affected
 * object, its before and after forms as strings, and a bellik. The first fnYeni maps an enDbIslemi
 * to an enWakaTipi and delegates to the second fnYeni. The second converts the type with
 * YrdStrFormat.Degeri, then optionally assigns a new id and change info.
 */
#pragma warning disable

using Is3.Dil;
using Obnero.Ortak;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Is3.Tipler;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)] // [Serializable] changed to [JsonObject] keeps not serialized things not serialized
    [OptInSerialize]                       // [DataContract] keeps serialized things serialized
    public class Waka : _TemelObje_02_Id
    {
        #region Class Props


        /// <summary>
        /// The JSON keys here are set explicitly and differ from the property names. Renaming the
        /// C# properties keeps the stored key, but editing the key string stops existing JSON from
        /// filling the property.
        /// </summary>
        [JsonProperty("tip_waka_objesinin")]
        public string tip_cloud_waka_objesinin { get; set; }

        /// <summary> Waka Olay Tipi </summary>
        [JsonProperty("tip_waka")]
        public long olay_tipi { get; set; }


        [JsonProperty()]
        public string id_objenin { get; set; }


        [JsonProperty()]
        public string obje_before { get; set; }

        [JsonProperty()]
        public string obje_after { get; set; }

        [JsonProperty()]
        public string bellik { get; set; }

        #endregion

        public Waka() : base(true)
        {
            olay_tipi = OrtElz.LongNoId;
            tip_cloud_waka_objesinin = OrtElz.CouchNoId;
            id_objenin = OrtElz.CouchNoId;
            obje_before = OrtElz.BOSH;
            obje_after = OrtElz.BOSH;
            bellik = OrtElz.BOSH;
        }

        public static Waka fnYeni(enDbIslemi islemTipi, bool doAssignNewId, string idObjenin, bool doAssignUytgemeInfo)
        {
            // An operation other than Ekle, Degistir or Sil leaves _belirsiz. The three checks
            // test distinct values, so at most one of them applies.
            var tipWaka = enWakaTipi._belirsiz;

            if (islemTipi == enDbIslemi.Ekle)
            {
                tipWaka = enWakaTipi.ekd_added;
            }

            if (islemTipi == enDbIslemi.Degistir)
            {
                tipWaka = enWakaTipi.ekd_edited;
            }

            if (islemTipi == enDbIslemi.Sil)
            {
                tipWaka = enWakaTipi.ekd_deleted;
            }

            return (fnYeni(tipWaka, doAssignNewId, idObjenin, doAssignUytgemeInfo));
        }

        public static Waka fnYeni(enWakaTipi tipWaka, bool doAssignNewId, string idObjenin, bool doAssignUytgemeInfo)
        {
            // The object initializer runs after the constructor, so the fields not set here keep
            // the constructor defaults.
            var reco = new Waka
            {
                olay_tipi = YrdStrFormat.Degeri(tipWaka),
                id_objenin = idObjenin,
            };

            if (doAssignNewId == true)
            {
                reco.fnSet_Id();
            }

            if (doAssignUytgemeInfo)
            {
                // Change info is applied last, after the id decision, to the finished record.
                BazDbInfo.EntityInfo._Atamalar_UytgemeInfo(reco);
            }

            return reco;
        }
    }
}
