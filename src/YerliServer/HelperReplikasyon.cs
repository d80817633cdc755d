/*
 * Carries out the steps of a revs_diff replication between two UnifiedBag endpoints. Each endpoint
 * is either a CouchDB server reached through its MyCouch session or a local SQLite server reached
 * through Read and Write. The steps are numbered 0 to 5 and hand their payload along in the
 * _IslemSonucu tag. Step 1 returns a ChangesResponse, step 2 turns it into missing id/rev pairs,
 * step 3 reads those revisions from the source, and step 4 writes them to the target. Steps 0 and
 * 5 read and write the checkpoint documents, and the counters on an Entry are filled in along the
 * way.
 */
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using YerliServer.HistoryOfReplication;

namespace YerliServer
{
  public static class HelperReplikasyon
  {
    /// <summary>
    /// Reads the row again by Id and compares JSON text, so only JsonProperty members count. A
    /// change to a _legacy column goes unnoticed, while any other difference or a deleted row
    /// fails.
    /// </summary>
    public static _IslemSonucu _doesExistReplicatorDocAndWasNotModified(Ayar.tbl_ayarRplk ayr)
    {
      var byeniDbden = Ayar.fnGet_ReplicatorDocSingle(ayr.Id);
      if (byeniDbden == null)
      {
        return _IslemSonucu.fnCiktiHata("no such _replicator doc");
      }

      if (byeniDbden.JsonSerialize() != ayr.JsonSerialize())
      {
        return _IslemSonucu.fnCiktiHata("_replicator doc was modified");
      }

      return _IslemSonucu.verOlumluCevap();
    }

    /// <summary>
    /// Step 0. Try to read History documents on both sides
    /// </summary>
    public static async Task<_IslemSonucu> _tryGetHistories(string _hash_id, Is3.Islemler.YerliAyar.UnifiedBag source, Is3.Islemler.YerliAyar.UnifiedBag target)
    {
      // A NOT_FOUND on either side is tolerated, and the history is still read from that result's
      // tag. Any other failure is returned unchanged and stops the step.
      var jogap = new HelperDocs.ikiTarafReplikasyonTarihleri { id_of_tarih_doc = _hash_id };
      var jogap_source = await LantafenServer.getServerBu(source).tryGetDoc(_hash_id);
      if (jogap_source.IsFailure)
      {
        if (jogap_source.Result != enIslemSonucu.NOT_FOUND)
        {
          return jogap_source;//fail
        }
        
      }
      jogap.historyAtSource = jogap_source.fnGetTag<string>();
      var jogap_tgt = await LantafenServer.getServerBu(target).tryGetDoc(_hash_id);
      if (jogap_tgt.IsFailure)
      {
        if (jogap_tgt.Result != enIslemSonucu.NOT_FOUND)
        {
          return jogap_tgt;//fail
        }
      }
      jogap.historyAtTarget = jogap_tgt.fnGetTag<string>();

      return _IslemSonucu.verOlumluCevap().fnSetTag(jogap);
    }

    /// <summary>
    /// Step 1. in revs_diff algorithm -> changes Feed
    /// https://docs.couchdb.org/en/stable/api/database/changes.html
    /// </summary>
    public static async Task<_IslemSonucu> _step1_changesFeed_read_id_rev_pairs(Is3.Islemler.YerliAyar.UnifiedBag source, string since, long limit)
    {
      // MainOnly asks only for each document's winning revision, and no bodies are included. The
      // long limit is cast to int.
      var feedRequest = new MyCouch.Requests.GetChangesRequest
      {
        Style = MyCouch.ChangesStyle.MainOnly,
        Feed = MyCouch.ChangesFeed.Normal,
        Limit = (int)limit,
        IncludeDocs = false,
      };
      // An empty since leaves the parameter out, so the feed starts from the beginning of the
      // database.
      if (since.SafeString() != OrtElz.BOSH)
      {
        feedRequest.Since = since.SafeString();
      }

      //--------------read
      MyCouch.Responses.ChangesResponse changesFeedJogap;
      if (source.isNormalCouchServer)
      {
        changesFeedJogap = await source.ses.Changes.GetAsync(feedRequest);
        if (!changesFeedJogap.IsSuccess)
        {
          return _IslemSonucu.fnCiktiHata(klYazi.Anx_SPC(changesFeedJogap.Reason) + changesFeedJogap.StatusCode);
        }
      }
      else
      {
        // The SQLite path produces the same ChangesResponse type, so the later steps do not depend
        // on the kind of source.
        var kkkk = await Read.tryGetChanges(source.dbSqliteServerName, feedRequest);
        if (kkkk.IsFailure)
        {
          return kkkk;
        }

        changesFeedJogap = kkkk.fnGetTag<MyCouch.Responses.ChangesResponse>();
      }

      return _IslemSonucu.verOlumluCevap().fnSetTag(changesFeedJogap);
    }

    /// <summary>
    /// Step 2. in revs_diff algorithm -> ask missing revs
    /// </summary>
    public static async Task<_IslemSonucu> _step2_revsDiff_askWhichRevsAreMissing(Is3.Islemler.YerliAyar.UnifiedBag target, MyCouch.Responses.ChangesResponse step1jogap, Entry yolTashi)
    {
      string jogap = null;

      //_revs_diff requires special attention. NO NEED TO INCLUDE ANY BASE 64 STUFF!
      string hayd;
      {
        // Builds the revs_diff body {"id":["rev",...]}. Each id may appear only once in the batch,
        // because Dictionary.Add throws on a repeated key.
        Dictionary<string /*_id*/, string[] /*rev*/> rev_farki_objesi = new Dictionary<string, string[]>();
        step1jogap.Results.DoForEach((tekGelen) =>
          {
            // Counts revisions, not documents: two results with one and two changes add 3.
            yolTashi.missing_checked += tekGelen.Changes.Count();
            rev_farki_objesi.Add(tekGelen.Id, tekGelen.Changes.Select((bir) => { return bir.Rev; }).ToArray());
          });

        hayd = rev_farki_objesi.JsonSerialize();
      }

      if (target.isSqliteServer)
      {
        var revsDiff = await Read.tryGetRefsDiff(target.dbSqliteServerName, hayd);
        if (revsDiff.IsFailure)
        {
          return _IslemSonucu.fnCiktiHata(klYazi.Anx_CLN(ForCouchDb.URL._revs_diff) + revsDiff.fnVerHataMesajini());
        }

        jogap = revsDiff.fnGetTag<string>();
      }
      else
      {
        var revsDiffRequest = Helper_Couch._fnRequest_Post(ForCouchDb.URL._revs_diff);
        revsDiffRequest.SetJsonContent(hayd);
        var revsDiff = await target.ses.Connection.SendAsync(revsDiffRequest);
        if (!revsDiff.IsSuccessStatusCode)
        {
          return _IslemSonucu.fnCiktiHata(klYazi.Anx_CLN(ForCouchDb.URL._revs_diff) + revsDiff.StatusCode + OrtElz.VIRGUL + revsDiff.ReasonPhrase.SafeString());
        }

        jogap = await revsDiff.Content.ReadAsStringAsync();
      }

      List<HelperDocs.IdRevPair> parsed = new List<HelperDocs.IdRevPair>();
      // The reply is an object keyed by document id. Ids without a missing array are skipped, and
      // each missing revision becomes one pair, so {"d1":{"missing":["2-a","3-b"]}} yields two
      // pairs and missing_found becomes 2.
      Uzantilar_Json.parse_to_JObject(jogap).Properties().DoForEach((tek) =>
      {
        JArray missings = tek.Value[ForCouchDb.FLD.missing] as JArray;
        if (missings.isYokElemanBunda())
        {
          return;
        }

        string _id = tek.Name;
        missings.ToObject<string[]>().DoForEach((birMissing) =>
          {
            var dsfdsdssdfd = new HelperDocs.IdRevPair(_id, birMissing);
            parsed.Add(dsfdsdssdfd);
          });
      });

      yolTashi.missing_found = parsed.Count;

      return _IslemSonucu.verOlumluCevap().fnSetTag(parsed);
    }

    /// <summary>
    /// An empty list returns an empty List&lt;string&gt; without contacting the source. Otherwise
    /// the result of the bulk read is returned as it is.
    /// </summary>
    public static async Task<_IslemSonucu> _ste3_tryReadMissingRevs(Is3.Islemler.YerliAyar.UnifiedBag source, List<HelperDocs.IdRevPair> lstOnesToRead)
    {
      var jogap = _IslemSonucu.verOlumluCevap();
      if (lstOnesToRead.isYokElemanBunda())
      {
        return jogap.fnSetTag(new List<string>());
      }

      if (source.isNormalCouchServer)
      {
        jogap = await Is3.IcinCouchDb.fnBulkGet_withRevs(source.ses, lstOnesToRead);
        return jogap;
      }
      else
      {
        jogap = await Read.tryGetBulkWithRevs(source.dbSqliteServerName, lstOnesToRead);
        return jogap;
      }
    }

    public static async Task<_IslemSonucu> _step4_tryWriteDocs(Is3.Islemler.YerliAyar.UnifiedBag target, List<string> lst_docs)
    {
      // Sends all documents to the target in one bulk call and returns that call's result
      // unchanged.
      var yyyu_bulk = await LantafenServer.getServerBu(target).BulkUpdate(OrtElz.BOSH, false, lst_docs.ToArray());

      return yyyu_bulk;
    }

    /// <summary>
    /// write the last log doc in any replication.
    /// </summary>
    public static async Task<_IslemSonucu> _step5_tryWriteHistoryCheckpoint(string _hash_id, Is3.Islemler.YerliAyar.UnifiedBag buna, string historyDoc)
    {
      // On CouchDB the document is put under the hash id, so its body must carry the current _rev
      // when the checkpoint already exists. On SQLite it is written through
      // Write.tryWriteSingleDoc. A failure from either path is reported as a failure result with
      // the reason.
      if (buna.isNormalCouchServer)
      {
        MyCouch.Responses.DocumentHeaderResponse responseheader__ = await buna.ses.Documents.PutAsync(_hash_id, historyDoc);
        if (!responseheader__.IsSuccess)
        {
          return _IslemSonucu.fnCiktiHata("checkpoint doc couldn't be written to CouchDB: " + responseheader__.Reason + ". " + responseheader__.StatusCode);
        }
      }
      else
      {
        var lklkl = await Write.tryWriteSingleDoc(buna.dbSqliteServerName, historyDoc, true);
        if (lklkl.IsFailure)
        {
          return _IslemSonucu.fnCiktiHata("checkpoint doc couldn't be written to the local SQLite server " + lklkl.fnVerHataMesajini());
        }
      }

      return _IslemSonucu.verOlumluCevap();
    }
  }
}
