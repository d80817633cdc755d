/*
 * Holds the fixed names, ids, URL fragments and resource paths the program uses when it talks to a
 * CouchDB-compatible server, so that document ids, JSON field names and request paths come from
 * one place. Design-document ids are built on each read from the "_design/" prefix plus a name.
 * One method builds the JSON body of a new info document with a random identity. Every member is
 * static, and all but a few are get-only properties.
 */
using System.Collections.Generic;
using Is3;
using UtilsTorrizo;

namespace Obnero.Ortak
{
    public static class ForCouchDb
    {
        /// <summary>
        /// Combined with _Id_DesignDoc_Prefix by Id_DesignDoc_Cache2020, for example "_design/" +
        /// "aish2020" gives "_design/aish2020".
        /// </summary>
        public static string aish_designDoc_name { get; } = "aish2020";
        public static string aish_designDoc_view { get; } = "cache";

        /// <summary>
        /// Server version strings of the 1.x family; URL has a separate config path for the 1.x and
        /// 3.x families.
        /// </summary>
        public static List<string> lstVersion_1x { get; } = new List<string>()
        {
            "1.6.1",
            "1.7.1",
            "1.7.2"
        };

        public static List<string> lstVersion_3x { get; } = new List<string>()
        {
            "3.1.1",
            "3.1.2",
            "3.2.0",
            "3.2.2",
            "3.3.1",
            "3.3.2",
            "3.3.3",
            "3.4.1",
            "3.4.2",
            "3.5.0"
        };

        /// <summary>
        /// CouchDB revisions have the form generation-hash, so these prefixes match first- and
        /// second-generation revisions.
        /// </summary>
        public static string rev_gen1_starts_with { get; } = "1-";
        public static string rev_gen2_starts_with { get; } = "2-";

        /// <summary>
        /// Computed on every read, so it does not depend on the declaration order of
        /// _Id_DesignDoc_Prefix, which appears further down.
        /// </summary>
        public static string Id_DesignDoc_Cache2020 { get { return _Id_DesignDoc_Prefix + aish_designDoc_name; } }

        public static string Id_DesignDoc_Filter_Cache { get { return _Id_DesignDoc_Prefix + "aishfiltercache"; } }
        public static string Id_DesignDoc_Filter_Draft { get { return _Id_DesignDoc_Prefix + "aishfilterdraft"; } }

        /// <summary>
        /// Returns hand-built JSON text with type info_onemli, document version 114, the fixed
        /// InfoOnemli id, StatusIsAktif 1 and a dbIdentity made of three HarfRandom.verHarfleri(3)
        /// results joined by dashes; each call yields a new identity, so two calls do not give the
        /// same document.
        /// </summary>
        public static string fnGenerateNewInfoOnemli()
        {
            string dbidentity = UtilsTorrizo.HarfRandom.verHarfleri(3) + "-" + UtilsTorrizo.HarfRandom.verHarfleri(3) + "-" + UtilsTorrizo.HarfRandom.verHarfleri(3);

            return "{ \"$dokuman_tipi\": \"info_onemli\", \"$dokuman_versiyonu\": 114," +
                "\"_id\": \"" + OrtElz.IdSluj.InfoOnemli + "\",  " +
                "\"dbIdentity\": \"" + dbidentity + "\", \"StatusIsAktif\": 1}";
        }

        /// <summary>
        /// CouchDB id prefixes: "_design/" for design documents and "_local/" for local documents,
        /// which are not replicated.
        /// </summary>
        public static string _Id_DesignDoc_Prefix { get { return "_design/"; } }
        public static string _Id_LocalDoc_Prefix { get { return "_local/"; } }

        /// <summary>
        /// A fixed revision string in generation-1 form, so it starts with rev_gen1_starts_with.
        /// </summary>
        public static string rev_id_manual { get { return "1-xyz"; } }

        public static string other_lastChangeSeq { get; } = "lastChangeSequence";

        public static string proposedDbAndViewLocation { get; } = @"D:\Db";

        /// <summary>
        /// Name of CouchDB's replication database.
        /// </summary>
        public static string dbAdi__replicator { get; } = "_replicator";

        /// <summary>
        /// JSON property names for CouchDB requests and responses and for the program's own
        /// documents; CouchDB uses "id"/"rev" in write results and "_id"/"_rev" inside documents.
        /// </summary>
        public static class FLD
        {
            public static string id { get; } = "id";
            public static string rev { get; } = "rev";

            public static string _id { get; } = "_id";
            public static string _rev { get; } = "_rev";
            public static string _deleted { get; } = "_deleted";
            public static string _revisions { get; } = "_revisions";
            public static string _revs_info { get; } = "_revs_info";

            public static string dokuman_tipi { get; } = "$dokuman_tipi";
            public static string dokuman_versiyonu { get; } = "$dokuman_versiyonu";

            /// <summary>
            /// Unlike most members here, this one and dokuman_load/dokuman_loadHash are public
            /// fields rather than get-only properties, so callers can reassign them.
            /// </summary>
            public static string dokuman_type2020 = "type2020";

            public static string ids { get; } = "ids";

            public static string doc { get; } = "doc";
            public static string docs { get; } = "docs";

            public static string ok { get; } = "ok";
            public static string error { get; } = "error";
            public static string reason { get; } = "reason";

            public static string results { get; } = "results";

            /// <summary>
            /// Property names of a replication request or replication document.
            /// </summary>
            public static string source { get; } = "source";
            public static string target { get; } = "target";
            public static string create_target { get; } = "create_target";
            public static string continuous { get; } = "continuous";

            public static string seq { get; } = "seq";

            public static string start { get; } = "start";

            public static string dokuman_load = "load";
            public static string dokuman_loadHash = "loadHashSha256";

            public static string missing { get; } = "missing";

            public static string couchdb { get; } = "couchdb";
            public static string pouchdb { get; } = "express-pouchdb";
            public static string version { get; } = "version";
        }

        /// <summary>
        /// Path fragments placed after a server or database URL.
        /// </summary>
        public static class URL
        {
            public static string bulkGet_withRevs { get; } = "_bulk_get?revs=true";

            /// <summary>
            /// The config endpoint differs by server family: "_config" for 1.x, the per-node path
            /// for 3.x.
            /// </summary>
            public static string _config_1x { get; } = "_config";
            public static string _config_3x { get; } = "_node/_local/_config";

            public static string _revs_diff { get; } = "_revs_diff";
            /// <summary>
            /// Has a setter, so unlike its neighbours it can be changed at run time.
            /// </summary>
            public static string _changes { get; set; } = "_changes";

            /// <summary>
            /// Example: ("doc1", "2-abc") gives "doc1?revs=true&amp;rev=2-abc"; neither argument is
            /// URL-encoded.
            /// </summary>
            public static string fnSingleDoc_withSpecificRev(string doc_id, string rev_id)
            {
                return doc_id + "?revs=true&rev=" + rev_id;
            }
        }

        /// <summary>
        /// Suffixes that start with a dot and name the JSON design documents; callers supply the
        /// part in front of them.
        /// </summary>
        public static class Path
        {
            public static string designdocs_v2020_in_resource { get { return ".lib.Basga.couch_design_aish2020.json"; } }
            public static string designdocs_v2022_filter_cache { get { return ".lib.Basga.couch_design_2022_filter_cache.json"; } }
            public static string designdocs_v2022_filter_draft { get { return ".lib.Basga.couch_design_2022_filter_draft.json"; } }
        }
    }
}
