/*
 * Resolves a database server wrapper, SQLite or CouchDB, from a saved connection setting and
 * fetches one document by id through it, turning the stored change-feed form back into a typed
 * object; errors are logged and reported as null.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Newtonsoft.Json;

namespace Obnero.Ortak
{
    public static class LantafenServer
    {
        /// <summary>
        /// 26082024_1846
        /// </summary>
        public static LorvoZo.I_DbServer getServerBu(this Is3.Islemler.YerliAyar.kayitli_CouchBag buBag)
        {
            // A null argument falls back to the shared Helper_Couch.bagBu; if that is also null
            // the method returns null, so callers must check.
            if (buBag == null)
            {
                buBag = Helper_Couch.bagBu;
            }
            if (buBag == null)
            {
                return null;
            }

            // The flag picks the wrapper; both receive the unified form of the setting.
            if (buBag.sluj_isSqliteServer)
            {
                return new LorvoZo.ServerSqlite(buBag.fnVerUnifiedBagi());
            }
            return new LorvoZo.ServerCouchdb(buBag.fnVerUnifiedBagi());
        }
        /// <summary>
        /// 26082024_1846
        /// </summary>
        public static LorvoZo.I_DbServer getServerBu(this YerliAyar.UnifiedBag buBag)
        {
            if (buBag == null)
            {
                // The null-conditional call keeps a missing shared setting from throwing, so the
                // method reaches the null return below.
                buBag = Helper_Couch.bagBu?.fnVerUnifiedBagi();
            }
            if (buBag == null)
            {
                return null;
            }

            if (buBag.isSqliteServer)
            {
                return new LorvoZo.ServerSqlite(buBag);
            }
            return new LorvoZo.ServerCouchdb(buBag);
        }
        /// <summary>
        /// 31082024_1714
        /// </summary>
        public static async Task<T?> GetObjectById_FromServer<T>(string id) where T : class, new()
        {
            try
            {
                // With no shared setting the server is null and this call throws; the catch logs
                // it and the method returns null.
                var crDoc = await getServerBu(Helper_Couch.bagBu).tryGetDoc(id);
                if (crDoc.IsSuccess)
                {
                    var crDoc_chFeed = _YekeChangeFeed.fromJObject(id, crDoc.fnGetTag<string>().parse_to_JObject());
                    if (crDoc_chFeed.IsSuccess)
                    {
                        var cf = crDoc_chFeed.fnGetTag<_YekeChangeFeed>();
                        // Asking for y_Zarf yields the envelope, any other T the base object; the
                        // as cast gives null when the stored object is not a T.
                        if (typeof(T) == typeof(Is3.Islemler.y_Zarf))
                        {
                            return cf.slujReel_Zarf as T;
                        }
                        else
                        {
                            return cf.slujReel_ObjeTemel as T;
                        }
                    }
                    else
                    {
                        HataBelirsiz.fnMesajEkle(klYazi.Anx("LoadObjectFromServer: ", crDoc_chFeed.fnVerHataMesajini()));
                    }
                }

            }
            catch (Exception ex)
            {
                HataBelirsiz.fnMesajEkle(ex);
            }
            return null;
        }
        /// <summary>
        /// 31082024_1714
        /// </summary>
        public static List<Obnero.Ortak.Arama.AramaNetije_TekSatir> fnServerSearch(Obnero.Ortak.Arama.serverSearch_qry qry_par)
        {
            return new List<Arama.AramaNetije_TekSatir>();
        }
    }
}
