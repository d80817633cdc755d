/*
 * Describes a database server and database, and gives two I_DbServer implementations with the same
 * operations. ServerCouchdb talks to CouchDB through the MyCouch client in buBag.ses. ServerSqlite
 * forwards each call to YerliServer using buBag.dbSqliteServerName. Methods report outcomes as
 * _IslemSonucu values rather than by throwing. On success the payload sits in Tag (document JSON,
 * a sequence string, a list of change rows with the last sequence in the hint, a DbInfo, a
 * DateTime), and on failure the result carries a message.
 */
namespace LorvoZo;
using System.Net;
using MyCouch;
using MyCouch.Requests;
using MyCouch.Responses;
using Is3;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using Is3.Islemler;
using Newtonsoft.Json.Linq;
using static Is3.Islemler.YerliAyar;
using static Obnero.Ortak.OrtElz;
using static Is3.Dil.klYazi;
using static Is3.enYazilar;

/// <summary>
/// By default this describes a sqliteMine server at version "1", with OriginalInfo null until set.
/// </summary>
public class MyServerInfo
{
	public _enServerType Type { get; set; }
	public string Version { get; set; }
	public JObject OriginalInfo { get; set; }

	public MyServerInfo()
	{
		Type = _enServerType.sqliteMine;
		Version = "1";
		OriginalInfo = null;
	}

	/// <summary>
	/// Versions are matched as exact strings against the ForCouchDb lists. A CouchDB version found
	/// in neither list makes both flags false.
	/// </summary>
	public bool sluj_is_couchdb_1x => Type == _enServerType.couch_db && ForCouchDb.lstVersion_1x.Contains(Version);
	public bool sluj_is_couchdb_3_1_x => Type == _enServerType.couch_db && ForCouchDb.lstVersion_3x.Contains(Version);

	/// <summary>
	/// yalnız pouch'a özel
	/// </summary>
	public bool sluj_is_pouchdb => Type == _enServerType.pouch_db;

	/// <summary>
	/// Picks the config path by server kind: CouchDB 1.x and PouchDB share the 1.x path, and
	/// CouchDB 3.1.x uses the 3.x path. Any other server gets OrtElz.SORAG repeated five times
	/// instead of a path.
	/// </summary>
	public string yolConfig
	{
		get{
			if (sluj_is_couchdb_1x || sluj_is_pouchdb)
				return ForCouchDb.URL._config_1x;
			else if (sluj_is_couchdb_3_1_x)
				return ForCouchDb.URL._config_3x;
			else {
				return Uzantilar_String.SafeString(OrtElz.SORAG).fnRepeat(5);
			}
			}
	}
}

/// <summary>
/// A snapshot of one database's state. When isAnExistingDb is false the counters keep their
/// defaults.
/// </summary>
public class DbInfo
{
	public bool isAnExistingDb { get; set; }
	public long doc_count { get; set; }
	public long doc_del_count { get; set; }
	public string update_seq { get; set; } = OrtElz.BOSH;
	public long size_on_disk { get; set; }

	public string size => UzantilarOrtak.toReadableMBsize(size_on_disk);
	public bool isAMissingDb => !isAnExistingDb;

	public string db_name { get; set; } = OrtElz.BOSH;
}

public class ServerCouchdb : I_DbServer
{

	public UnifiedBag buBag { get; private set; }

	public ServerCouchdb(UnifiedBag bag)
	{
		buBag = bag;
	}

	/// <summary>
	/// With doInsert false, NewEdits=false makes CouchDB store the documents with their own _rev
	/// values rather than creating new revisions. A failure of the whole request reports the
	/// server's reason. Otherwise the first failed row's reason is reported, and when a caller
	/// prefix is given, the failed-row count is included too. A non-empty prefix first gets a
	/// separator appended.
	/// </summary>
	public async Task<_IslemSonucu> BulkUpdate(string hata_bulkInsert, bool doInsert, params string[] bunlari)
	{
		try
		{
			var bulkRequest = new BulkRequest();
			if (!doInsert) bulkRequest.NewEdits = false;
			bulkRequest.Include(bunlari);
			var bulkResponse = await buBag.ses.Documents.BulkAsync(bulkRequest);
			hata_bulkInsert = Uzantilar_String.SafeString(hata_bulkInsert);
			if (hata_bulkInsert != OrtElz.BOSH) hata_bulkInsert += OrtElz.inProbel(OrtElz.NOKTA);

			if (bulkResponse.IsSuccess == false)
			{
				if (hata_bulkInsert == OrtElz.BOSH)
					return _IslemSonucu.fnCiktiHata(bulkResponse.Reason + OrtElz.inProbel(OrtElz.NOKTA) + OrtElz.inBrackets(Baska.bulkAsyncError));
				else
					return _IslemSonucu.fnCiktiHata(hata_bulkInsert + klYazi.Anx_SPC(OrtElz.inBrackets(Baska.bulkAsyncError)) + bulkResponse.Reason);
			}
			// A lazy query, enumerated separately by the emptiness check, Count and First. For
			// example, 10 documents with 2 rejected report a count of 2 plus the first rejection's
			// reason.
			var errors = bulkResponse.Rows.Where(bir => bir.Succeeded == false);
			if (errors.isVarElemanBunda())
			{
				if (hata_bulkInsert == OrtElz.BOSH)
					return _IslemSonucu.fnCiktiHata(errors.First().Reason + OrtElz.inProbel(OrtElz.NOKTA) + OrtElz.inBrackets(Baska.rowError));
				else
					return _IslemSonucu.fnCiktiHata(hata_bulkInsert + OrtElz.inProbel(OrtElz.inBrackets(Baska.rowError + klYazi.Anx_SPC(OrtElz.NOKTA) + klYazi.Anx_CLN(enYazilar.common_countNumberOfItems) + errors.Count().ToString())) + errors.First().Reason);
			}
			return _IslemSonucu.verOlumluCevap();
		}
		catch (Exception ex) { return _IslemSonucu.fnCiktiHata(ex.Message); }
	}

	public async Task<_IslemSonucu> other_tryGetLastChangeSequence()
	{
		string _last_change_sekans = OrtElz.BOSH;
		try
		{

			// Descending order with Limit 1 returns only the newest change, and its Seq is the
			// latest sequence. For a database without changes the tag stays OrtElz.BOSH.
			var rqsst = new GetChangesRequest
			{
				Feed = ChangesFeed.Normal, //default bu, bu parametre hiç esslemese de olur
				IncludeDocs = false, //default bu
				Descending = true,
				Limit = 1
			};
			var changesResponse = await buBag.ses.Changes.GetAsync(rqsst);
			if (changesResponse.IsSuccess == false)
			{
				return _IslemSonucu.fnCiktiHata(
					klYazi.Anx_NL(klYazi.dbDenOkunamadi(ForCouchDb.other_lastChangeSeq)) +
					changesResponse.Reason);
			}
			if (changesResponse.Results.isVarElemanBunda())
			{
				_last_change_sekans = changesResponse.Results.First().Seq;
			}
			return _IslemSonucu.verOlumluCevap().fnSetTag(_last_change_sekans);
		}
		catch (Exception ex)
		{
			return _IslemSonucu.fnCiktiHata(
				klYazi.Anx_NL(klYazi.dbDenOkunamadi(ForCouchDb.other_lastChangeSeq)) +
				ex.Message);
		}
	}

	/// <summary>
	/// Success puts the raw document JSON in Tag. A 404 is marked NOT_FOUND so callers can tell
	/// absence from other errors. A 401 reports the reason followed by Unauthorized. Any other
	/// failing status falls through to the generic not-found message, without the NOT_FOUND mark.
	/// </summary>
	public async Task<_IslemSonucu> tryGetDoc(string id)
	{
		try
		{
			var response = await buBag.ses.Documents.GetAsync(id);
			if (response.IsSuccess)
			{
				return _IslemSonucu.verOlumluCevap().fnSetTag(response.Content);
			}
			if (response.StatusCode == HttpStatusCode.NotFound)
			{
				return _IslemSonucu.fnCiktiHata(enYazilar.common_template_error_doesNotExistInDb)
								.fnSetNetijani(enIslemSonucu.NOT_FOUND);
			}
			if (response.StatusCode == HttpStatusCode.Unauthorized)
			{
				return _IslemSonucu.fnCiktiHata(response.Reason.SafeString() + OrtElz.TAB + "Unauthorized");
			}
		}
		catch (Exception ex)
		{
			return _IslemSonucu.fnCiktiHata((ex));
		}
		return _IslemSonucu.fnCiktiHata(enYazilar.yerliServer_documentNotFound);
	}

	/// <summary>
	/// Reads the fixed InfoOnemli document and deserializes it. A read failure or a null
	/// deserialization result becomes a failure that names the document.
	/// </summary>
	public async Task<_IslemSonucu> other_tryGetInfoOnemli()
	{
		var xx = await tryGetDoc(IdSluj.InfoOnemli);
		if (xx.IsFailure)
		{
			return _IslemSonucu.fnCiktiHata(common_document_infoOnemli.dbDenOkunamadi().Anx_CLN().Anx(xx.fnVerHataMesajini().ToString()));
		}
		var jgp = HelperJson.Deserialize<InfoOnemli>(xx.Tag.ToString());
		if (jgp is null)
		{
			return _IslemSonucu.fnCiktiHata(common_document_infoOnemli.dbDenOkunamadi().Anx_CLN().Anx("Deserialize"));
		}
		return _IslemSonucu.verOlumluCevap().fnSetTag(jgp);
	}

	/// <summary>
	/// Sends a HEAD request and returns the server's Date header converted to local time, which
	/// gives the server clock rather than the local one. If the header is missing, .Value throws,
	/// and the catch turns that into a failure.
	/// </summary>
	public async Task<_IslemSonucu> other_tryGetDate()
	{
		try
		{
			var httpRequest = new MyCouch.Net.HttpRequest(HttpMethod.Head);
			var response = await buBag.ses.Connection.SendAsync(httpRequest);
			var barlag = _IslemSonucu.verOlumluCevap();
			// HTTP Header'dan 'Date' alanını (GMT/UTC) alıyoruz
			return barlag.fnSetTag(response.Headers.Date.Value
				.ToLocalTime().DateTime);
		}
		catch (Exception ex)
		{
			return _IslemSonucu.fnCiktiHata((ex));
		}
	}

	/// <summary>
	/// A non-success response becomes a failure carrying the server's reason; otherwise the default
	/// success is returned.
	/// </summary>
	public async Task<_IslemSonucu> other_tryPut(string key, string body)
	{
		var barlag = _IslemSonucu.verOlumluCevap();
		try
		{
			var sonuc = await buBag.ses.Documents.PutAsync(key, body);
			if (sonuc.IsSuccess == false)
				barlag = _IslemSonucu.fnCiktiHata(sonuc.Reason);

		}
		catch (Exception ex)
		{
			return _IslemSonucu.fnCiktiHata((ex));
		}
		return barlag;
	}

	/// <summary>
	/// Any read failure, not only NOT_FOUND, leads to a put. When the document exists, the read
	/// result with the document content is returned unchanged.
	/// </summary>
	public async Task<_IslemSonucu> other_tryPutIfDoesntExist(string key, string body)
	{
		var barlag = await tryGetDoc(key);
		if (barlag.IsFailure)
		{
			barlag = await other_tryPut(key, body);
		}
		return barlag;
	}
	
	/// <summary>
	/// Tag holds the change rows and the hint holds LastSeq, which a caller can pass back as since
	/// to fetch the next batch of at most batch_size rows. The view filter is applied only when
	/// requested.
	/// </summary>
	public async Task<_IslemSonucu> tryGetChanges(string since, int batch_size, bool applyFilterIfNotFullMode = false)
	{
		try
		{

			var requestGetChanges = UtilsCouchDb._olustur_requestGetChanges(since, batch_size);
			if(applyFilterIfNotFullMode) requestGetChanges = UtilsCouchDb.fnApplyViewFilterIfNoFullMode(requestGetChanges);
					
			var changesResponse = await buBag.ses.Changes.GetAsync(requestGetChanges);
			if (changesResponse.IsSuccess==false){
				return _IslemSonucu.fnCiktiHata(common_dataInformation_generally.dbDenOkunamadi().Anx_NL() + changesResponse.Reason);
			}
			return _IslemSonucu.verOlumluCevap().fnSetTag(changesResponse.Results.ToList()).fnSetTag_Hint(changesResponse.LastSeq);
		}
		catch (Exception ex)
		{
			return _IslemSonucu.fnCiktiHata(common_dataInformation_generally.dbDenOkunamadi().Anx_NL() + ex.Message);
		}
	}
	
	
	/// <summary>
	/// A 404 is not an error here: it returns success with isAnExistingDb false and db_name set.
	/// Any other failure reports that the database could not be reached.
	/// </summary>
	public async Task<_IslemSonucu> tryGetDbInfo(){
		try
		{
			var jogap = new DbInfo(){isAnExistingDb=true};
			jogap.db_name = Uzantilar_String.SafeString(buBag.ses.Connection.DbName);
			var dbResponse = await buBag.ses.Database.GetAsync();
			if (dbResponse.IsSuccess == false)
			{
				if(dbResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
					return _IslemSonucu.fnCiktiHata(enYazilar.server_couldntconnecttodatabase.Anx_CLN() + dbResponse.Reason);
					
				jogap.isAnExistingDb = false;
			}
			if(jogap.isAnExistingDb){
				jogap.doc_count = dbResponse.DocCount;
				jogap.doc_del_count = dbResponse.DocDelCount;
				jogap.update_seq = Uzantilar_String.SafeString(dbResponse.UpdateSeq);
			}
			return _IslemSonucu.verOlumluCevap().fnSetTag(jogap);
		}
		catch (Exception ex)
		{
			return _IslemSonucu.fnCiktiHata(ex);
		}
	}

}//ServerCouchdb


/// <summary>
/// The same operations as ServerCouchdb, each forwarded to YerliServer with the bag's sqlite
/// database name.
/// </summary>
public class ServerSqlite : I_DbServer
{

	public UnifiedBag buBag { get; private set; }

	public ServerSqlite(UnifiedBag bag)
	{
		buBag = bag;
	}

	public async Task<_IslemSonucu> BulkUpdate(string hata_bulkInsert, bool doInsert, params string[] bunlari)
	{
		// doInsert maps to new_edits, mirroring the CouchDB NewEdits setting.
		return await YerliServer.Write.tryWriteDocs(buBag.dbSqliteServerName, bunlari, new_edits: doInsert);
	}

	public async Task<_IslemSonucu> other_tryGetLastChangeSequence()
	{
		return await YerliServer.Read.tryGetLastChangeSequenceNumber(buBag.dbSqliteServerName);
	}

	public async Task<_IslemSonucu> tryGetDoc(string id)
	{
		return await YerliServer.Read.tryGetDoc(buBag.dbSqliteServerName, id);
	}

	public async Task<_IslemSonucu> other_tryGetInfoOnemli()
	{
		InfoOnemli jgp = null;
		var bek = await tryGetDoc(IdSluj.InfoOnemli);
		// A read failure is returned as is, keeping its own message. A Tag that is not a string,
		// or is null, becomes a failure.
		if (bek.IsFailure) { return bek; }
		var doc = bek.fnGetTag<string>();
		if (doc == null) { return _IslemSonucu.fnCiktiHata(common_document_infoOnemli.dbDenOkunamadi()); }
		jgp = HelperJson.Deserialize<InfoOnemli>(doc);
		if (jgp is null)
		{
			return _IslemSonucu.fnCiktiHata(common_document_infoOnemli.dbDenOkunamadi().Anx_CLN().Anx("Deserialize"));
		}
		return _IslemSonucu.verOlumluCevap().fnSetTag(jgp);
	}

	public async Task<_IslemSonucu> other_tryGetDate()
	{
		// With no remote server, the local clock serves as the date.
		return _IslemSonucu.verOlumluCevap().fnSetTag(DateTime.Now);
	}

	public async Task<_IslemSonucu> other_tryPut(string key, string body)
	{
		var barlag = _IslemSonucu.verOlumluCevap();
		try
		{
			// Writes the body as a single document through YerliServer; exceptions become a
			// failure.
			barlag = await YerliServer.Write.tryWriteSingleDoc(buBag.dbSqliteServerName, body);
		}
		catch (Exception ex)
		{
			return _IslemSonucu.fnCiktiHata((ex));
		}

		return barlag;
	}

	public async Task<_IslemSonucu> other_tryPutIfDoesntExist(string key, string body)
	{
		var barlag = await tryGetDoc(key);
		if (barlag.IsFailure)
		{
			barlag = await other_tryPut(key, body);
		}
		return barlag;
	}

	public async Task<_IslemSonucu> tryGetChanges(string since, int batch_size, bool applyFilterIfNotFullMode = false)
	{
		// YerliServer supplies a MyCouch ChangesResponse in its Tag, so the result has the same
		// shape as the CouchDB one: a list of rows plus LastSeq in the hint.
		var response_with_files = await YerliServer.Read.tryGetChanges(buBag.dbSqliteServerName, since, batch_size);
		if (response_with_files.IsFailure) return _IslemSonucu.fnCiktiHata(common_dataInformation_generally.dbDenOkunamadi().Anx_NL() + response_with_files.fnVerHataMesajini());

		var changesResponse = response_with_files.fnGetTag<MyCouch.Responses.ChangesResponse>();
		return _IslemSonucu.verOlumluCevap().fnSetTag(changesResponse.Results.ToList()).fnSetTag_Hint(changesResponse.LastSeq);
	}

	public async Task<_IslemSonucu> tryGetDbInfo()
	{
		try
		{
			var jogap = new DbInfo();
			jogap.isAnExistingDb = true;
			var dbResponse = await YerliServer.Read.tryGetDbInfo(buBag.dbSqliteServerName);
			// A failure is passed through unchanged. On success the DbInfo that YerliServer put in
			// Tag is wrapped again as this method's result.
			if (dbResponse.IsFailure)
			{
				return dbResponse;
			}

			jogap = dbResponse.fnGetTag<DbInfo>();
			return _IslemSonucu.verOlumluCevap().fnSetTag(jogap);
		}
		catch (Exception ex)
		{
			return _IslemSonucu.fnCiktiHata(ex);
		}
	}

}//ServerSqlite
