using Is3;
using Is3.Islemler;
using Obnero.Ortak;
using SQLite;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using YerliServer.HelperDocs;
using YerliServer.Jobs;
using UnifiedBag = Is3.Islemler.YerliAyar.UnifiedBag;

namespace YerliServer
{
  /// <summary>
  /// The local server: one reader and one writer drain their queues; both start with the first job.
  /// </summary>
  public static class YerliServer
  {
    static readonly object _kilit = new object();
    static BlockingCollection<ReadJob> _bcOku;
    static BlockingCollection<WriteJob> _bcYaz;

    static void _fnBaslat()
    {
      // The check and the start share one lock, so two first jobs arriving together start only one
      // reader and one writer. A non-null _bcOku is the only sign that both queues exist.
      lock (_kilit)
      {
        if (_bcOku != null)
        {
          return;
        }
        // The folder exists before either task starts. CreateDirectory does nothing when the
        // folder is already there.
        Directory.CreateDirectory(Yollar.YerliServerPapkasy);
        _bcOku = new BlockingCollection<ReadJob>();
        _bcYaz = new BlockingCollection<WriteJob>();
        Read._verTaskOkuDbden(_bcOku);
        Write._verTaskYazDbye(_bcYaz);
      }
    }

    public static void fnEnqueueJob(ReadJob ish)
    {
      // This must come first, because the queue fields stay null until the first start.
      _fnBaslat();
      _bcOku.Add(ish);
    }

    public static void fnEnqueueJob(WriteJob ish)
    {
      _fnBaslat();
      _bcYaz.Add(ish);
    }

    static List<BagVirtual> _lstBaglar;
    /// <summary>
    /// One entry per database file in the server folder; null makes the next read list them again.
    /// </summary>
    public static List<BagVirtual> lstBaglarYerliServer
    {
      get
      {
        // The list is built once and cached. Files added or removed later show up only after the
        // property is set to null.
        if (_lstBaglar == null)
        {
          var lst = new List<BagVirtual>();
          if (Directory.Exists(Yollar.YerliServerPapkasy))
          {
            foreach (var dosya in Directory.GetFiles(Yollar.YerliServerPapkasy, "*" + OrtElz.EXTEN_YERLISERVER).OrderBy(bir => bir))
            {
              // The name is the file name with the extension cut off. _fnVer returns the same
              // shared instance for a name, so open connections survive a re-listing.
              lst.Add(BagVirtual._fnVer(Path.GetFileName(dosya).Substring(0, Path.GetFileName(dosya).Length - OrtElz.EXTEN_YERLISERVER.Length)));
            }
          }
          _lstBaglar = lst;
        }
        return _lstBaglar;
      }
      set { _lstBaglar = value; }
    }

    /// <summary>
    /// Runs the replication of one setting row: pull from the remote, then push to it, each in
    /// batches until the changes feed has nothing after the checkpoint.
    /// </summary>
    public static async Task<_IslemSonucu> fnVerReplicationTask(Ayar.tbl_ayarRplk ayar, IProgress<_IslemSonucu> progress, CancellationToken token)
    {
      // A failed replicator document check stops the run before either direction.
      var netije = HelperReplikasyon._doesExistReplicatorDocAndWasNotModified(ayar);
      if (netije.IsFailure)
      {
        return netije;
      }
      var yerli = new UnifiedBag() { dbSqliteServerName = ayar.db_local.SafeString() };
      var uzak = new UnifiedBag() { ses = Helper_Couch.verKliyent_FromUrl(ayar.db_remote) };

      // A null flag counts as on. Pull goes first and its failure skips the push. With both flags
      // off, the check result above is returned.
      if (ayar.do_get_pull_replication.trueIfNull())
      {
        netije = await _fnBirYon(ayar.sluj_replHash_local_id_pull, uzak, yerli, ayar.batch_size, progress, token);
        if (netije.IsFailure)
        {
          return netije;
        }
      }
      if (ayar.do_send_push_replication.trueIfNull())
      {
        netije = await _fnBirYon(ayar.sluj_replHash_local_id_push, yerli, uzak, ayar.batch_size, progress, token);
      }
      return netije;
    }

    /// <summary>
    /// One direction: steps 0 to 5 of HelperReplikasyon are repeated per batch, and both sides
    /// get the checkpoint after each written batch.
    /// </summary>
    public static async Task<_IslemSonucu> _fnBirYon(string _hash_id, UnifiedBag source, UnifiedBag target, long batch_size, IProgress<_IslemSonucu> progress, CancellationToken token)
    {
      while (true)
      {
        // Cancellation is seen only between batches, so a batch already started runs through its
        // checkpoints.
        if (token.IsCancellationRequested)
        {
          return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
        }
        // Histories are read again for every batch, so each feed read starts after the checkpoint
        // just written.
        var netije = await HelperReplikasyon._tryGetHistories(_hash_id, source, target);
        if (netije.IsFailure)
        {
          return netije;
        }
        var tarihler = netije.fnGetTag<ikiTarafReplikasyonTarihleri>();
        var yolTashi = tarihler.fnCalculateSinceParamForSource();

        netije = await HelperReplikasyon._step1_changesFeed_read_id_rev_pairs(source, yolTashi.start_last_seq, batch_size);
        if (netije.IsFailure)
        {
          return netije;
        }
        var feed = netije.fnGetTag<MyCouch.Responses.ChangesResponse>();
        // An empty feed after the checkpoint is the only way out of the loop with success.
        if (feed.Results.isYokElemanBunda())
        {
          return _IslemSonucu.verOlumluCevap();
        }
        yolTashi.fnSetData_0(feed);

        netije = await HelperReplikasyon._step2_revsDiff_askWhichRevsAreMissing(target, feed, yolTashi);
        if (netije.IsFailure)
        {
          return netije;
        }
        netije = await HelperReplikasyon._ste3_tryReadMissingRevs(source, netije.fnGetTag<List<IdRevPair>>());
        if (netije.IsFailure)
        {
          return netije;
        }
        var lst_docs = netije.fnGetTag<List<string>>();
        if (lst_docs.isVarElemanBunda())
        {
          netije = await HelperReplikasyon._step4_tryWriteDocs(target, lst_docs);
          if (netije.IsFailure)
          {
            return netije;
          }
        }
        yolTashi.fnSetData_1(feed, lst_docs.Count);

        // The checkpoint is written even when no document was missing, and only after the writes,
        // so an interrupted batch is read again on the next run.
        var cpTarget = tarihler.ver_history_at_target();
        cpTarget.fnSetYolTashini(yolTashi);
        netije = await HelperReplikasyon._step5_tryWriteHistoryCheckpoint(_hash_id, target, cpTarget.verSeriHalini());
        if (netije.IsFailure)
        {
          return netije;
        }
        // The target is written before the source. A failure between the two leaves their
        // histories at different points.
        var cpSource = tarihler.ver_history_at_source();
        cpSource.fnSetYolTashini(yolTashi);
        netije = await HelperReplikasyon._step5_tryWriteHistoryCheckpoint(_hash_id, source, cpSource.verSeriHalini());
        if (netije.IsFailure)
        {
          return netije;
        }

        progress?.Report(_IslemSonucu.verOlumluCevap($"{yolTashi.docs_read} / {yolTashi.docs_written}"));
      }
    }
  }

  /// <summary>
  /// One database of the local server with its shared read and write connections.
  /// </summary>
  public class BagVirtual
  {
    static readonly ConcurrentDictionary<string, BagVirtual> _dicBaglar = new ConcurrentDictionary<string, BagVirtual>();

    public string dbAdi { get; set; } = OrtElz.BOSH;
    public SQLiteConnection slujReadConnection { get; set; }
    public SQLiteConnection slujWriteConnection { get; set; }
    public long enSonYazilanSekans { get; set; }

    internal static BagVirtual _fnVer(string dbAdi)
    {
      // There is one instance per name for the process, so every caller shares its connections and
      // its lock.
      return _dicBaglar.GetOrAdd(dbAdi.SafeString(), ad => new BagVirtual() { dbAdi = ad });
    }

    /// <summary>
    /// Null when the database does not exist. With baglan false no connection is opened, so the
    /// caller gets only the ones already open.
    /// </summary>
    public static BagVirtual fnGetSingleBagWithConnections(string dbAdi, bool baglan)
    {
      // This is checked before _fnVer so that a missing database gets no entry in the dictionary.
      if (!Utils.isVarDb(dbAdi))
      {
        return null;
      }
      var bag = _fnVer(dbAdi);
      if (baglan)
      {
        // The lock is on the instance so concurrent callers open each connection only once, and
        // ??= keeps a connection already open.
        lock (bag)
        {
          bag.slujReadConnection ??= Utils.verBag(bag.dbAdi);
          bag.slujWriteConnection ??= Utils.verBag(bag.dbAdi);
        }
      }
      return bag;
    }

    public static async Task<_IslemSonucu> ekle_single(string dbname)
    {
      return await Write.tryDbCreate(dbname);
    }

    public static async Task<_IslemSonucu> delete_single(BagVirtual bunu)
    {
      var sonuc = await Write.tryDbDelete(bunu.dbAdi);
      if (sonuc.IsSuccess)
      {
        // The entry is removed only on success, so a later _fnVer for the name gives a fresh
        // instance without the old connections.
        _dicBaglar.TryRemove(bunu.dbAdi, out _);
      }
      return sonuc;
    }
  }
}
