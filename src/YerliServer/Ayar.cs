/*
 * Keeps replication settings and one admin password row in a SQLite file opened with a key. Every
 * reader and writer opens its own connection through verBag_Replicator, which also creates both
 * tables as needed, and disposes it when done. Replicator rows are found by local database name or
 * by Id, and each returned row goes through _fnIshleCevabi to settle its direction flags. The
 * admin row is pinned to Id 1. tbl_ayarRplk also derives per-direction ids for checkpoint
 * documents by hashing the endpoints, the machine id and the direction flags.
 */
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace YerliServer
{
  public static class Ayar
  {
    #region BagSqlite
    /// <summary>
    /// Returns an empty list, never null, when no row has this db_local; every matching row is
    /// normalised before it is returned.
    /// </summary>
    public static List<tbl_ayarRplk> fnGet_ReplicatorDocs(string dbLocalName)
    {
      dbLocalName = dbLocalName.SafeString();
      List<tbl_ayarRplk> llll;
      // The connection is closed before normalising, since that step only changes the objects in
      // memory.
      using (var bag = Ayar.verBag_Replicator())
      {
        llll = bag.Table<tbl_ayarRplk>().Where(bir => bir.db_local == dbLocalName).ToList();
      }

      if (llll.isVarElemanBunda())
      {
        llll.DoForEach((uno) =>
        {
          _fnIshleCevabi(uno);
        });
      }

      return llll;
    }
    /// <summary>
    /// Returns null when no row has this Id, because _fnIshleCevabi passes null through unchanged.
    /// </summary>
    public static tbl_ayarRplk fnGet_ReplicatorDocSingle(long idBu)
    {
      using (var bag = Ayar.verBag_Replicator())
      {
        return _fnIshleCevabi(bag.Table<tbl_ayarRplk>().FirstOrDefault(bir => bir.Id == idBu));
      }
    }
    /// <summary>
    /// When the pull flag is null, both direction flags are set to true, even a push flag that was
    /// stored as false. A non-null pull flag leaves both flags as read. Only the returned object
    /// changes; the database row stays as it is until someone saves it.
    /// </summary>
    static tbl_ayarRplk _fnIshleCevabi(tbl_ayarRplk jgp)
    {
      if (jgp != null)
      {
        if (!jgp.do_get_pull_replication.HasValue)
        {
          jgp.do_get_pull_replication = true;
          jgp.do_send_push_replication = true;
        }
      }
      return jgp;
    }

    /// <summary>
    /// Only attributed members are stored and serialised, and a new instance starts with the
    /// standard password value.
    /// </summary>
    [Table("admin_ayar_rplk", OnlyAttributedFields = true)]
    [JsonObject(MemberSerialization.OptIn)]
    public class tbl_ayarRplk_admin
    {
      [PrimaryKey]
      [JsonProperty]
      public long Id { get; set; }
      [Column]
      [JsonProperty]
      public string shifre_encrypted { get; set; } = OrtElz.Baska.yerliServerPasswordStandard;
    }

    /// <summary>
    /// The result always has Id 1. When no row exists, a new unsaved instance with the default
    /// password is returned, so callers cannot tell from the result whether a row is stored.
    /// </summary>
    public static tbl_ayarRplk_admin fnGet_Admin()
    {
      using (var bag = Ayar.verBag_Replicator())
      {
        var res = bag.Table<tbl_ayarRplk_admin>().FirstOrDefault((bir) => bir.Id == 1);
        if (res == null)
        {
          res = new tbl_ayarRplk_admin() { Id = 1 };
        }

        return res;
      }
    }
    /// <summary>
    /// Overwrites the caller's Id with 1, then inserts when row 1 is missing and updates otherwise.
    /// Any exception from the lookup, the insert or the update becomes a failure result that
    /// carries the exception message.
    /// </summary>
    public static _IslemSonucu fnSet_Admin(tbl_ayarRplk_admin bu)
    {

      using (var bag = Ayar.verBag_Replicator())
      {
        try
        {
          bu.Id = 1;
          if (bag.Table<tbl_ayarRplk_admin>().FirstOrDefault((bir) => bir.Id == 1) == null)
          {
            bag.Insert(bu);
          }
          else
          {
            bag.Update(bu);
          }
        }
        catch (Exception ex)
        {

          return _IslemSonucu.fnCiktiHata(ex.Message);
        }
      }

      return _IslemSonucu.verOlumluCevap();
    }

    [Table("ayar_rplk", OnlyAttributedFields = true)]
    [JsonObject(MemberSerialization.OptIn)]
    public class tbl_ayarRplk
    {
      [AutoIncrement]
      [PrimaryKey]
      [JsonProperty]
      public long Id { get; set; }
      [Column]
      [JsonProperty]
      public bool doReportStatus { get; set; }

      /// <summary>
      /// The _legacy properties are kept as table columns but have no JsonProperty, so they stay
      /// out of JSON and out of the comparison in HelperReplikasyon.
      /// </summary>
      [Column(Name = "isPartialReplication")]
      public bool _legacy_isPartialReplication { get; set; }
      [Column(Name = "db_remote_new")]
      [JsonProperty]
      public string db_remote { get; set; } = OrtElz.BOSH;
      [Column]
      [Indexed]
      [JsonProperty]
      public string db_local { get; set; } = OrtElz.BOSH;
      [Column]
      [JsonProperty]
      public bool? do_get_pull_replication { get; set; } = true;
      [Column]
      [JsonProperty]
      public bool? do_send_push_replication { get; set; } = true;
      [Column]
      [JsonProperty]
      public long batch_size { get; set; } = 100;
      [Column]
      [JsonProperty]
      public string info_kisa { get; set; } = OrtElz.BOSH;
      [Column]
      [JsonProperty]
      public string status { get; set; } = OrtElz.BOSH;
      [Column(Name = "enable_pull_from_remote")]
      public bool _legacy_enable_pull_from_remote { get; set; } = true;
      [Column(Name = "enable_push_to_remote")]
      public bool _legacy_enable_push_to_remote { get; set; } = true;

      /// <summary>
      /// On a mobile app the default batch size is 5 instead of 100. A value read from the table
      /// still replaces it, because the row's properties are set after construction.
      /// </summary>
      public tbl_ayarRplk()
      {
        if (OrtElz.isMobileApp)
        {
          batch_size = 5;
        }
      }

      /// <summary>
      /// Computed again on every read and never stored. It differs from the pull id because source
      /// and target are swapped.
      /// </summary>
      public string sluj_replHash_local_id_push
      {
        get
        {
          return _fnCalcReplHash(false);
        }
      }
      public string sluj_replHash_local_id_pull
      {
        get
        {
          return _fnCalcReplHash(true);
        }
      }

      /// <summary>
      /// Hashes source + ALTCIZGI + target + PLUS + Id_Hdd + suffixes with MD5, then wraps the hash
      /// in the local-doc prefix and "_obnero". For example, with local "a", remote "b" and both
      /// flags on, a push hashes a_b+machine and a pull hashes b_a+machine. Turning pull off
      /// appends "_noget", which gives a new id and so a new checkpoint. Because the machine id is
      /// part of the hash, another machine with the same pairing gets its own ids.
      /// </summary>
      string _fnCalcReplHash(bool whenPulling)
      {
        string onEk = OrtElz.BOSH;
        var dbSource = db_local.SafeString();
        var dbTarget = db_remote.SafeString();
        if (whenPulling)
        {
          dbSource = db_remote.SafeString();
          dbTarget = db_local.SafeString();
        }

        if (!do_get_pull_replication.trueIfNull() || !do_send_push_replication.trueIfNull())
        {
          if (!do_get_pull_replication.trueIfNull())
          {
            onEk += "_noget";
          }
          if (!do_send_push_replication.trueIfNull())
          {
            onEk += "_nosend";
          }
        }

        string ver = dbSource +
          OrtElz.ALTCIZGI +
          dbTarget +
          OrtElz.PLUS +
          OrtElz.Id_Hdd +
          onEk;

        return ForCouchDb._Id_LocalDoc_Prefix + ver.fnMD5hash() + "_obnero";
      }

      /// <summary>
      /// Extracts the remote address from the remote connection string stored in db_remote.
      /// </summary>
      public string fnGetSlujRemoteAddress()
      {
        return Helper_Couch.fnGetAddressFromRemoteDbConStr(db_remote);
      }
    }
    #endregion bagsqlite

    #region dbyolu
    public static SQLiteConnection verBag_Replicator()
    {

      var result = new SQLiteConnection(new SQLiteConnectionString(Ayar.fnDbFullPathForSqlite(ForCouchDb.dbAdi__replicator), false, Is3.Islemler.Helper_Crypt.yerliAyarAnahtari));
      OrtElz.GlobalFns.fnSetUpSqlitePragmas(result);
      result.ExecuteScalar<string>("PRAGMA journal_mode = WAL", new object[0]);
      result.CreateTable<tbl_ayarRplk>(CreateFlags.None);
      result.CreateTable<tbl_ayarRplk_admin>(CreateFlags.None);

      return result;
    }
    /// <summary>
    /// Throws when the name is empty. Otherwise it appends EXTEN_YERLISERVER and places the file
    /// under Yollar.YerliServerPapkasy, so the name "notes" becomes that folder plus "notes" plus
    /// the extension.
    /// </summary>
    public static string fnDbFullPathForSqlite(string db_adi)
    {
      db_adi = db_adi.SafeString();
      if (db_adi == OrtElz.BOSH)
      {
        throw new Exception("Db name is empty YerliServer.UtilsDb");
      }
      string ddfd = db_adi + OrtElz.EXTEN_YERLISERVER;

      return Path.Combine(Yollar.YerliServerPapkasy, ddfd);
    }
    #endregion dbyolu
  }
}
