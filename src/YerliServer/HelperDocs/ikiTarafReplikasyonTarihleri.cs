/*
 * Keeps the serialized replication checkpoints read from the source and the target, plus the id of
 * the checkpoint document, and works out where pulling should resume.
 * fnCalculateSinceParam_ForPulling parses both sides into CheckPoint objects and looks for the
 * point they share. fnCalculateSinceParamForSource wraps that value in a new history entry. The
 * ver_history_* methods give callers a CheckPoint for either side, falling back to a blank one
 * under id_of_tarih_doc. IdRevPair just carries a document id with a revision.
 */
using Obnero.Ortak;
using YerliServer.HistoryOfReplication;
using YerliServer.Objeler;

using _IntBool = Obnero.Ortak.Ikili<int, bool>;
using _LongBool = Obnero.Ortak.Ikili<long, bool>;
using _StrBool = Obnero.Ortak.Ikili<string, bool>;
using _StrInt = Obnero.Ortak.Ikili<string, int>;
using _StrLong = Obnero.Ortak.Ikili<string, long>;
using _StrStr = Obnero.Ortak.Ikili<string, string>;
using System.Net.WebSockets;

namespace YerliServer.HelperDocs
{
    public class ikiTarafReplikasyonTarihleri
    {
        //source
        public string historyAtSource { get; set; }
        //target
        public string historyAtTarget { get; set; }
        public string id_of_tarih_doc { get; set; }

        public string fnCalculateSinceParam_ForPulling()
        {
            // If either side has no stored history there is no common point, so pulling starts
            // from OrtElz.BOSH.
            if (Uzantilar_String.SafeString(historyAtSource) == OrtElz.BOSH
                || Uzantilar_String.SafeString(historyAtTarget) == OrtElz.BOSH)
            {
                return OrtElz.BOSH;
            }
                var rmt = historyAtSource.Deserialize<CheckPoint>(fBasarisizIseNullReturn: true);
                var lcl = historyAtTarget.Deserialize<CheckPoint>(fBasarisizIseNullReturn: true);

                // Text that does not parse as a CheckPoint comes back null instead of throwing,
                // and is treated like missing history.
                if (rmt == null || lcl == null)
                {
                    return OrtElz.BOSH;
                }

                // When both sides recorded the same session, the target's source_last_seq is where
                // that session left off.
                if (rmt.session_id == lcl.session_id)
                {
                    return lcl.source_last_seq;
                }

                // Otherwise a session both histories know about is needed: first the target's
                // session inside the source history, then the source's session inside the target
                // history; its recorded_seq is the shared point.
                var ret = rmt.history.FirstOrDefault(bir => bir.session_id == lcl.session_id);
                if (ret == null)
                {
                    ret = lcl.history.FirstOrDefault(bir => bir.session_id == rmt.session_id);
                }
                if (ret != null)
                {
                    return ret.recorded_seq;
                }
            return OrtElz.BOSH;
        }
        public HistoryOfReplication.Entry fnCalculateSinceParamForSource()
        {
            // Stamped with local time and seeded with the pull start point.
            return new HistoryOfReplication.Entry(DateTime.Now)
            {
                start_last_seq = this.fnCalculateSinceParam_ForPulling(),
            };
        }
        public CheckPoint ver_history_at_target()
        {
            // A missing or unparsable history becomes a new CheckPoint holding only _id, so this
            // never returns null.
            var ret = historyAtTarget.Deserialize<CheckPoint>(fBasarisizIseNullReturn: true);
            if (ret == null)
            {
                ret = new CheckPoint()
                {
                    _id = id_of_tarih_doc
                };
            }
            return ret;
        }
        public CheckPoint ver_history_at_source()
        {
            var ret = historyAtSource.Deserialize<CheckPoint>(fBasarisizIseNullReturn: true);
            if (ret == null)
            {
                ret = new CheckPoint() { _id = id_of_tarih_doc };
            }
            return ret;
        }

    }
    public class IdRevPair
    {
        public string Id { get; set; }
        public string Rev { get; set; }

        public IdRevPair() { }

        public IdRevPair(string id, string rev)
        {
            Id = id;
            Rev = rev;
        }
    }
}
