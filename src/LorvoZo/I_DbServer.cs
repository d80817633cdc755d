namespace LorvoZo;

using Obnero.Ortak;

/// <summary>
/// One database server, CouchDB or the local SQLite server, as LantafenServer.getServerBu gives it.
/// </summary>
public interface I_DbServer
{
	Task<_IslemSonucu> BulkUpdate(string hata_bulkInsert, bool doInsert, params string[] bunlari);
	Task<_IslemSonucu> tryGetDoc(string id);
	Task<_IslemSonucu> other_tryGetInfoOnemli();
	Task<_IslemSonucu> other_tryPut(string key, string body);
	Task<_IslemSonucu> other_tryPutIfDoesntExist(string key, string body);
	Task<_IslemSonucu> tryGetChanges(string since, int batch_size, bool applyFilterIfNotFullMode = false);
	Task<_IslemSonucu> tryGetDbInfo();
}
