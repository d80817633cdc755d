/*
 * Holds the settings of one queued read job against a named database; the class adds only settable
 * properties and no logic of its own.
 */
using Obnero.Ortak;
using static Obnero.Ortak.ForCouchDb;
using YerliServer.Objeler;
using SQLite;
using System.Runtime.Intrinsics.X86;
using Newtonsoft.Json.Linq;
using YerliServer.HelperDocs;
using YerliServer.HistoryOfReplication;
using Serilog;
using Microsoft.VisualBasic;
using System.Reactive.Disposables;

using _IntBool = Obnero.Ortak.Ikili<int, bool>;
using _LongBool = Obnero.Ortak.Ikili<long, bool>;
using _StrBool = Obnero.Ortak.Ikili<string, bool>;
using _StrInt = Obnero.Ortak.Ikili<string, int>;
using _StrLong = Obnero.Ortak.Ikili<string, long>;
using _StrStr = Obnero.Ortak.Ikili<string, string>;
using Flurl.Http;

namespace YerliServer.Jobs
{

    public class ReadJob : JobQueueEntry<ReadJob>
    {
        public string dbname { get; set; }
        /// <summary>
        /// Typed as object, so any request payload can be attached without this class knowing its
        /// shape.
        /// </summary>
        public object requestObject { get; set; }
        public string requestUrl { get; set; }
        /// <summary>
        /// The isSpecialCommand flags choose which read the job carries out instead of a plain
        /// request on requestUrl.
        /// </summary>
        public bool isSpecialCommand_GetLastChangeSequenceNumber { get; set; } = false;
        /// <summary>
        /// Every flag defaults to false, so a job with none set stays a plain request; nothing in
        /// this class prevents setting several at once.
        /// </summary>
        public bool isSpecialCommand_GetDbInfo { get; set; } = false;
        public bool isSpecialCommand_GetSingleDoc { get; set; } = false;

    }
}
