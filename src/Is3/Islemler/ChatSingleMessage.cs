/*
 * A chat message between two terminals, serialized to JSON on an opt-in basis. It holds the source
 * and destination terminal ids, the send and read times and the text. The constructor gives each
 * field a default.
 */
#pragma warning disable

using System;
using System.Runtime.Serialization;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)] // [Serializable] changed to [JsonObject] keeps not serialized things not serialized
    [OptInSerialize]                       // [DataContract] keeps serialized things serialized
    public class ChatSingleMessage : _TemelObje_02_Id
    {
        #region Class Props

        [JsonProperty()]
        public string src_terminal { get; set; }

        [JsonProperty()]
        public string dst_terminal { get; set; }


        [JsonProperty()]
        public DateTime time_sent_on { get; set; }

        [JsonProperty()]
        public DateTime time_read_on { get; set; }


        [JsonProperty()]
        public string mesaj { get; set; }

        #endregion

        public ChatSingleMessage() : base(true)
        {
            src_terminal = OrtElz.CouchNoId;
            dst_terminal = OrtElz.CouchNoId;

            // Both times start at the UTC minimum date, which is the same unset value the other
            // records here use.
            time_read_on = DateTimeOffset.MinValue.UtcDateTime;
            time_sent_on = DateTimeOffset.MinValue.UtcDateTime;

            mesaj = OrtElz.BOSH;
        }
    }
}
