/*
 * Handles the per-database SQLite files: checking whether a file exists, deleting it, and opening
 * connections that create the document, revision and local-doc tables plus a view of the newest
 * row per document. It also runs the interactive flow that changes the admin password stored
 * through Ayar.
 */
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System.IO;
using System.Threading.Tasks;
using SQLite;
using YerliServer.Objeler;

namespace YerliServer
{
  public static class Utils
  {
    #region dbfns
    /// <summary>
    /// A database that does not exist counts as success; only an existing file is handed to the
    /// delete helper.
    /// </summary>
    public static _IslemSonucu fnDeleteDatabase(string db_adi)
    {
      //DATABASE var mi
      var result = _IslemSonucu.verOlumluCevap();
      if (Utils.isVarDb(db_adi))
      {
        result = Helper_File.fnDeleteSqliteDatabase(Ayar.fnDbFullPathForSqlite(db_adi));
      }
      return result;
    }

    /// <summary>
    /// The name is checked first because building the path throws on an empty name.
    /// </summary>
    public static bool isVarDb(string db_adi)
    {
      db_adi = db_adi.SafeString();
      bool buVardir = false;
      if (db_adi.isNotBoshOrMinus())
      {
        buVardir = File.Exists(Ayar.fnDbFullPathForSqlite(db_adi));
      }

      return buVardir;
    }
    #endregion dbyolu

    #region bagsqlite
    /// <summary>
    /// Opened without a key, unlike the replicator file, and the caller must dispose the
    /// connection.
    /// </summary>
    public static SQLiteConnection verBag(string db_adi)
    {
      var result = new SQLiteConnection(Ayar.fnDbFullPathForSqlite(db_adi), false);
      // The page size is set before switching to WAL, because SQLite cannot change the page size
      // of a database that is already in WAL mode.
      result.ExecuteScalar<string>("PRAGMA page_size=32768", new object[0]);//https://www.sqlite.org/pragma.html#pragma_page_size
      result.ExecuteScalar<string>("PRAGMA journal_mode = WAL", new object[0]);
      result.CreateTable<tbl_doc>(CreateFlags.None);
      result.CreateTable<tbl_vw_doc>(CreateFlags.None, false);
      result.CreateTable<tbl_rev>(CreateFlags.None);
      result.CreateTable<tbl_localdoc>(CreateFlags.None);


      // A row stays in the view only if no other row with the same doc_id has a larger Id. For
      // example, rows with Id 3 and Id 7 for doc "x" leave only row 7.
      string sorguLatest = "CREATE VIEW IF NOT EXISTS vw_docs AS " +
    "SELECT t1.* FROM docs t1 LEFT OUTER JOIN docs t2 ON (t1.doc_id = t2.doc_id AND t1.Id < t2.Id) WHERE t2.Id IS NULL ORDER BY t1.Id;";

      result.Execute(sorguLatest, new object[0]);

      return result;
    }
    #endregion bagsqlite

    #region admin
    /// <summary>
    /// Cancelling either prompt stops without changes, and mismatched entries show an error. An
    /// empty password resets the value to the standard one; anything else is encrypted before it is
    /// saved. The success message appears only when the save succeeds.
    /// </summary>
    public static async Task fnChangeSQLiteServerPassword()
    {
      var _ayr = Ayar.fnGet_Admin();
      string _yeni = await OrtElz.OnZalsafenPlatform.fn_PromptPassword(Is3.Dil.klYazi.ToYazi(enYazilar.common_newPassword));
      if (_yeni == null)
      {
        return;
      }
      _yeni = _yeni.SafeString();

      var tekrar = await OrtElz.OnZalsafenPlatform.fn_PromptPassword(Is3.Dil.klYazi.ToYazi(enYazilar.common_askToRepeatPassword));
      if (tekrar == null)
      {
        return;
      }
      tekrar = tekrar.SafeString();

      if (_yeni != tekrar)
      {
        await _IslemSonucu.fnCiktiHata(enYazilar.common_error_passwordsDoNotMatch).isHaltProcessingNeeded(true);
        return;
      }

      if (_yeni == OrtElz.BOSH)
      {
        _ayr.shifre_encrypted = OrtElz.Baska.yerliServerPasswordStandard;
      }
      else
      {
        _ayr.shifre_encrypted = Helper_Crypt.EncryptString(_yeni);
      }


      if ((await Ayar.fnSet_Admin(_ayr).isHaltProcessingNeeded(true)))
      {
        return;
      }

      await OrtElz.OnZalsafenPlatform.MsgBox_Basit(Is3.Dil.klYazi.ToYazi(enYazilar.common_passwordWasSuccessfullyUpdated));
    }

    #endregion admin
  }
}
