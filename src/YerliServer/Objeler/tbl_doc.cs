/*
 * SQLite and JSON row types for stored documents. tbl_vw_doc maps the vw_docs view, which is never
 * created here. tbl_doc maps docs and keeps each document's whole revision tree as JSON in
 * doc_revs. tbl_rev keeps revision bodies and tbl_localdoc keeps local documents. After a docs row
 * is read, fnIshleAfter_DbOkuma must parse doc_revs into sluj_dic_revs. After the tree changes,
 * fnYaz_Revleri_WithWinning must write it back and recompute the winner before the row is saved.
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
using System;
using System.Windows.Input;
using _StrBool = Obnero.Ortak.Ikili<string, bool>;
using Serilog;

namespace YerliServer.Objeler
{
    //Burası ilk kayıt edildiğinde yazıldığı tablodaki Id alanının optional olmasını gerektiriyor
    [Table(name: "vw_docs", OnlyAttributedFields = true, doNotCreate = true)]
    [JsonObject(MemberSerialization.OptIn)]
    public class tbl_vw_doc
    {

        [AutoIncrement]
        [PrimaryKey]
        [JsonProperty]
        public long Id { get; set; } = 0;
        [SQLite.Column]
        [SQLite.Indexed]
        [JsonProperty]
        public string doc_id { get; set; } = OrtElz.BOSH;
        [SQLite.Column]
        [JsonProperty]
        public string doc_rev_winning { get; set; } = OrtElz.BOSH;
        /// <summary>
        /// JSON object from revision string to RevNode; the "{}" default parses to an empty tree.
        /// </summary>
        [SQLite.Column]
        [JsonProperty]
        public string doc_revs { get; set; } = "{}";
        [SQLite.Column]
        [SQLite.Indexed]
        [JsonProperty]
        public string dokuman_tipi { get; set; } = OrtElz.BOSH;
        /// <summary>
        /// Not a [JsonProperty], so it is stored in the database but left out of JSON; it copies
        /// the winning revision's deleted flag.
        /// </summary>
        [SQLite.Column]
        [SQLite.Indexed]
        public bool isdeleted { get; set; }

    }

    [Table(name: "docs", OnlyAttributedFields = true)]
    [JsonObject(MemberSerialization.OptIn)]
    public class tbl_doc : tbl_vw_doc
    {


        /// <summary>
        /// Parsed cache of doc_revs, not a column; null until fnIshleAfter_DbOkuma or fnYeniDoc
        /// fills it.
        /// </summary>
        public Dictionary<string, RevNode>? sluj_dic_revs { get; set; }



        public void fnIshleAfter_DbOkuma()
        {
            // doc_revs that fail to parse leave the cache null instead of throwing.
            sluj_dic_revs = doc_revs.Deserialize<Dictionary<string, RevNode>>(fBasarisizIseNullReturn: true);
        }
        /// <summary>
        /// Returns start as the number of _revBu and ids as the string parts, following parent_rev
        /// links up to the root, newest first. For revisions numbered 3, 2 and 1 this gives start 3
        /// and ids in 3, 2, 1 order. The dictionary indexer throws if _revBu or any parent is not
        /// in the tree.
        /// </summary>
        public JObject fnDoretBulkGetRevisionHistoryForThisRevision(string _revBu)
        {
            if (sluj_dic_revs == null)
            {
                fnIshleAfter_DbOkuma();
            }
            var retJo = new JObject();
            var devirleri = new Ikili<long, string>();
            devirleri.Key = sluj_dic_revs[_revBu].fnRevId_Parcala().Key;
            devirleri.Value = sluj_dic_revs[_revBu].fnRevId_Parcala().Value;
            retJo.Add(FLD.start, devirleri.Key);
            var ids = new JArray();

            ids.Add(devirleri.Value);
            var x = sluj_dic_revs[_revBu].parent_rev;
            while (x != null)
            {
                devirleri.Key = sluj_dic_revs[x].fnRevId_Parcala().Key;
                devirleri.Value = sluj_dic_revs[x].fnRevId_Parcala().Value;
                ids.Add(devirleri.Value);
                x = sluj_dic_revs[x].parent_rev;
            }
            retJo.Add(FLD.ids, ids);
            return retJo;
        }
        /// <summary>
        /// Leaves sorted by number, then by string part, both descending, and rebuilt into strings
        /// that fnYaz_Revleri_WithWinning uses as keys into sluj_dic_revs.
        /// </summary>
        public List<string> fnGet_LeafRevs_DescOrdered()
        {
            return sluj_dic_revs
                .Where(bir => bir.Value.sluj_isLeafRev)
                .Select(bir => bir.Key)
                .Select(bir => OrtElz.clsRevNode.fnRevId_Parcala(bir))
                .OrderByDescending(bir => bir.Key)
                .ThenByDescending(bir => bir.Value)
                .Select(bir => bir.Key.ToString() + OrtElz.MINUS + bir.Value)
                .ToList();
        }
        public void fnYaz_Revleri_WithWinning()
        {
            if (sluj_dic_revs == null)
            {
                throw new Exception("sluj_dic_revs is null");
            }
            // The tree is serialized before the winner is chosen, so the stored JSON and the
            // winner come from the same state.
            doc_revs = sluj_dic_revs.JsonSerialize(true);
            var leafs = fnGet_LeafRevs_DescOrdered();
            // Default is the highest leaf; an empty tree makes First throw
            // InvalidOperationException.
            doc_rev_winning = leafs.First();
            foreach (var item in leafs)
            {
                // The first live leaf in descending order wins, so a deleted leaf wins only when
                // every leaf is deleted.
                if (!sluj_dic_revs[item].isdeleted)
                {
                    doc_rev_winning = item;
                    break;
                }
            }
            // The document counts as deleted only if its winner is deleted.
            isdeleted = sluj_dic_revs[doc_rev_winning].isdeleted;
        }
        public static tbl_doc fnYeniDoc(string _id)
        {
            var ret = new tbl_doc();
            ret.doc_id = _id;
            // A new document starts with an empty tree, so nodes can be added without parsing.
            ret.sluj_dic_revs = new Dictionary<string, RevNode>();
            return ret;
        }
    }



    /// <summary>
    /// One row per stored revision body; doc_id is indexed for lookups but left out of JSON.
    /// </summary>
    [Table(name: "revs", OnlyAttributedFields = true)]
    [JsonObject(MemberSerialization.OptIn)]
    public class tbl_rev
    {
        [AutoIncrement]
        [PrimaryKey]
        [JsonProperty]
        public long Id { get; set; } = 0;
        [SQLite.Column]
        [SQLite.Indexed]
        public string doc_id { get; set; } = OrtElz.BOSH;
        [SQLite.Column]
        [JsonProperty]
        public string doc_rev { get; set; } = OrtElz.BOSH;
        [SQLite.Column]
        [JsonProperty]
        public string bodyjson { get; set; } = OrtElz.BOSH;
        [SQLite.Column]
        [JsonProperty]
        public bool isdeleted { get; set; }
    }


    /// <summary>
    /// Local documents are keyed directly by doc_id, so each id has at most one row.
    /// </summary>
    [Table(name: "localdocs", OnlyAttributedFields = true)]
    [JsonObject(MemberSerialization.OptIn)]
    public class tbl_localdoc
    {
        [PrimaryKey]
        [JsonProperty]
        public string doc_id { get; set; } = OrtElz.BOSH;
        [SQLite.Column]
        [JsonProperty]
        public string doc_rev { get; set; } = OrtElz.BOSH;
        [SQLite.Column]
        [JsonProperty]
        public string bodyjson { get; set; } = OrtElz.BOSH;
    }
}
