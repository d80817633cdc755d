/*
 * One node of a document's revision tree, as stored in the doc_revs JSON of a docs row. With
 * opt-in serialization only the [JsonProperty] members are written, so the leaf flag is worked out
 * from the child list each time it is read.
 */
using static Obnero.Ortak.ForCouchDb;
using Obnero.Ortak;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using SQLitePCL;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Microsoft.VisualBasic.FileIO;
using System.Transactions;
using YerliServer.HistoryOfReplication;
using YerliServer.HelperDocs;
using _StrBool = Obnero.Ortak.Ikili<string, bool>;

namespace YerliServer.Objeler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class RevNode
    {
        [JsonProperty]
        public bool ismissing { get; set; }
        [JsonProperty]
        public string _rev { get; set; } = OrtElz.BOSH;
        [JsonProperty]
        public string? parent_rev { get; set; }
        [JsonProperty]
        public List<string> lst_child_revs { get; set; } = new List<string>();
        [JsonProperty]
        public bool isdeleted { get; set; } = false;
        /// <summary>
        /// A node with no children is a leaf; tbl_doc picks the winning revision only from leaves.
        /// </summary>
        public bool sluj_isLeafRev
        {
            get { return lst_child_revs.isYokElemanBunda(); }
        }
        public void fnSetIsDeleted_bundan(JObject bundan)
        {
            // Reset first so that a body without a _deleted field leaves the node marked as live.
            isdeleted = false;
            if (bundan[FLD._deleted] != null)
            {
                isdeleted = bundan[FLD._deleted].Value<bool>();
            }
        }
        /// <summary>
        /// Splits _rev into a numeric Key and a string Value; tbl_doc joins them back as Key,
        /// OrtElz.MINUS, Value.
        /// </summary>
        public Ikili<long, string> fnRevId_Parcala()
        {
            var parca = OrtElz.clsRevNode.fnRevId_Parcala(_rev);
            return new Ikili<long, string>(parca.Key, parca.Value);
        }


    }

   
 
}
