/*
 * Keeps a local SQLite store for each database identity. One cached connection per identity lives
 * in a static dictionary, and every read and write goes through DoDatabaseJob, which hands that
 * connection to a callback under one process-wide lock. verBag opens the file at the path from
 * Misc.getDbFullPath with a key derived from the identity, then makes sure every table, index,
 * trigger and the passport row exist before use. The nested static classes wrap common work:
 * stored documents and envelopes, local invoice drafts, price and flow lookups, change history and
 * key/value settings. Deleting a database closes and forgets its cached connection under the same
 * lock, so the next job reopens the file.
 */
using SQLite;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using static Obnero.Ortak.SqlMap;
using System.Text.Json.Serialization;
using Obnero;
using Obnero.Ortak;
using Is3.Tipler;
using System.Threading.Tasks;
using static Obnero.Ortak.OrtElz;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    /// <summary>
    /// Besides the job runner and the query helpers, the table classes nested here define the local
    /// schema that _inner_initdb creates on every new connection.
    /// </summary>
    public static class YerliDb
    {
        /// <summary>
        /// One open connection per database identity. DoDatabaseJob creates each one on first use
        /// and Misc.deleteTheLocalDatabase removes it; the dictionary is only read or changed while
        /// padlock is held.
        /// </summary>
        static Dictionary<string, SQLiteConnection> _dic_dcons;
        /// <summary>
        /// Guards _dic_dcons and serializes every database job across all identities, so at most
        /// one callback uses any of these connections at a time.
        /// </summary>
        static readonly object padlock = new object();

        /// <summary>
        /// Runs aksiyon with the connection for the current Kesh.nfoDbUniqueId.dbIdentity, opening
        /// and caching it on first use. The callback runs inside the lock, so all its database work
        /// must finish there, and results leave through captured variables, as the callers here do.
        /// Monitor locks are reentrant, so a callback may start another job on the same thread,
        /// while other threads wait.
        /// </summary>
        public static void DoDatabaseJob(Action<SQLiteConnection> aksiyon)
        {
            lock (padlock)
            {
                // Read inside the lock, so if the current identity changes between jobs, the next
                // job uses the other database's connection, opening it if needed.
                var dbId = Kesh.nfoDbUniqueId.dbIdentity;
                if (_dic_dcons == null)
                {
                    _dic_dcons = new Dictionary<string, SQLiteConnection>();
                }
                // The first job for an identity opens the file and creates its schema; later jobs
                // reuse the cached connection.
                if (_dic_dcons.ContainsKey(dbId) == false)
                {
                    _dic_dcons.Add(dbId, verBag());
                }
                var dCon = _dic_dcons[dbId];
                // Rolls back any transaction a previous job left open on this shared connection,
                // so each job starts outside a transaction. When no transaction is open,
                // sqlite-net does nothing here.
                dCon.Rollback();
                aksiyon(dCon);
            }
        }
       

        /// <summary>
        /// Opens a new, uncached connection for the current identity. DoDatabaseJob calls it once
        /// per identity and keeps the result.
        /// </summary>
        public static SQLiteConnection verBag()
        {
            return verBag(Kesh.nfoDbUniqueId.dbIdentity);
        }

        /// <summary>
        /// Opens and prepares a connection for the given database id. Each call returns a new
        /// connection that the caller owns; only DoDatabaseJob stores one. The schema step writes
        /// tables and the passport row, so calling this for an id whose file does not exist creates
        /// that file.
        /// </summary>
        public static SQLiteConnection verBag(string guid_dbnin)
        {
            var stPath = Misc.getDbFullPath(guid_dbnin);
            // The key is built from the id alone, so the same id always reopens its own file with
            // the same key.
            var stPass = $"sifreYerel_{guid_dbnin}_sifreYerel";

            // The false argument makes DateTime values be stored as text rather than ticks. The
            // third argument is the key the file is opened with.
            var sqLiteConnectionStringBuilder = new SQLiteConnectionString(stPath, false, stPass);
            var dCon = new SQLiteConnection(sqLiteConnectionStringBuilder);
            GlobalFns.fnSetUpSqlitePragmas(dCon);
            // WAL journaling lets readers of the file keep going while a write is in progress.
            dCon.ExecuteScalar<string>("PRAGMA journal_mode = WAL");     
            // A positive cache_size counts pages, so this allows up to 100000 pages of cache for
            // this connection.
            dCon.ExecuteScalar<string>("PRAGMA cache_size = 100000");
            _inner_initdb(dCon);
            return dCon;
        }

        

        /// <summary>
        /// Applies the configured busy timeout, then makes sure every mapped table, composite index
        /// and trigger exists, and adds the passport row. It runs on each new connection.
        /// CreateTable only adds a missing table or missing columns, so reopening an existing file
        /// keeps its data.
        /// </summary>
        static void _inner_initdb(SQLiteConnection dCon)
        {
            
            var ayarlarBash = YerliAyar.AyarlarBaska.get_AyarBaska();
            // Only values from 1 to 10 seconds are applied. A setting of 5 waits up to 5 s on a
            // locked file, while 0, a negative value or 11 leaves the connection's default timeout
            // in place.
            if (ayarlarBash.sqlite_busy_timeout > 0 && ayarlarBash.sqlite_busy_timeout <= 10 )
            {
                dCon.BusyTimeout = TimeSpan.FromSeconds( (double)ayarlarBash.sqlite_busy_timeout );
            }
            
            // Tables for stored documents, records, local drafts, change history, settings, search
            // rows and the temporary id list; each mapped class below describes its columns.
            dCon.CreateTable<CouchdbObjeKayitli>();
            dCon.CreateTable<KayitliGaralama>();
            dCon.CreateTable<Fatura>();
            dCon.CreateTable<vwHarytHereketi>();
            dCon.CreateTable<KassaHerekedi>();
            dCon.CreateTable<sluj_LocalTempFatura>();
            dCon.CreateTable<KayitliBuyrukUrunHazirla>();
            dCon.CreateTable<KayitliWaka>();
            dCon.CreateTable<tbl_IdlerTmp>();
            // The stock tables come from classes without a Table attribute, so their class names
            // are the table names.
            dCon.CreateTable<ostatok_urun>(CreateFlags.None, true);
            dCon.CreateTable<ostatok_must>(CreateFlags.None, true);
            dCon.CreateTable<ostatok_hesap>(CreateFlags.None, true);
            dCon.CreateTable<SingleRowSetting>();
            dCon.CreateTable<TekSatirAyari>();
            dCon.CreateTable<ForArama_Tbl_KAgent>();
            dCon.CreateTable<ForArama_Tbl_Urun>();
            dCon.CreateTable<ForArama_izin_tblKagent>();
            dCon.CreateTable<ForArama_izin_tblUrun>();
            dCon.CreateTable<tbl_zalsafenGlobalSequence>();
            dCon.CreateTable<tbl_Passport>(CreateFlags.None, true);

            // Index and trigger statements come from Helper_Sqlite. They run after every table
            // exists, because they refer to those tables.
            Helper_Sqlite.fnCompositeIndexes(dCon).ForEach(tekSrg =>
            {
                dCon.Execute(tekSrg);
            });

            Helper_Sqlite.fnTriggers(dCon).ForEach(tekSrg =>
            {
                dCon.Execute(tekSrg);
            });

            // The create statement has no effect once CreateTable above has made srv_tbl_passport.
            // The insert is INSERT OR IGNORE on a fixed id, so the value generated on the first
            // run stays and later runs leave it unchanged.
            string srg1 = tbl_Passport.fnSql_Create();
            string srg2 = tbl_Passport.fnSql_Row();

            dCon.Execute(srg1);
            dCon.Execute(srg2);
            
        }

      
        /// <summary>
        /// Inserts, updates or deletes one mapped object inside a database job, and turns any
        /// exception into a failed result that carries the exception message. The result starts as
        /// success, so an enDbIslemi value other than Ekle, Degistir or Sil changes nothing and
        /// still reports success.
        /// </summary>
        static _IslemSonucu Ortak_DoDbIslemini<T>(T objeBu, enDbIslemi tipIslemin) where T : class
        {
            var ciktas = _IslemSonucu.verOlumluCevap();

            YerliDb.DoDatabaseJob(ses =>
            {
                try
                {
                    if (tipIslemin == enDbIslemi.Ekle)
                    {
                        // sqlite-net writes the new autoincrement key back into objeBu after the
                        // insert, so callers can tag the saved object with its row id.
                        ses.Insert(objeBu);
                    }
                    else if (tipIslemin == enDbIslemi.Degistir)
                    {
                        ses.Update(objeBu);
                    }
                    else if (tipIslemin == enDbIslemi.Sil)
                    {
                        ses.Delete(objeBu);
                    }
                }
                catch (Exception hd)
                {
                    ciktas = _IslemSonucu.fnCiktiHata(hd.Message);
                }
            });
            return ciktas;
        }

       
        /// <summary>
        /// Saves an invoice as a local draft row. The invoice and its lines are serialized to JSON
        /// in separate columns, and summary fields (type, date, total, customer, account, note) are
        /// copied out so rows can be listed without parsing. On success the saved row, now carrying
        /// its new Id, becomes the result's tag. On failure the localized "failed to save" text is
        /// put in front of the error message.
        /// </summary>
        public static async Task<_IslemSonucu> fnSluj_LocalTempFatura_Ekle(Fatura buFat, enLocalFatKasaTipi tipLocal)
        {
            
			// GPS and the draft creation time are stamped only for a yatdaky draft, and only when
			// the terminal's invoice permissions ask for coordinates and the app is running
			// offline.
			if (tipLocal == enLocalFatKasaTipi.yatdaky && OrtElz.terminalCur.izinler_Fatura.baska_GaralamaAttachGPScoordinates && OrtElz.isAppRun_Offline)
            {
                var dondurulen = await GlobalFns.fnReadGpsCoordinatesFromDevice(false);
                if (dondurulen.IsSuccess)
                {
                    buFat.GpsLocation = dondurulen.fnGetTag<GpsLocationObnero>();
                }
                // Set even when the GPS read fails, so a draft that meets these conditions always
                // gets its creation time.
                buFat.DraftCreationDate = DateTime.Now;
            }

            // isFaturaCernovigi is always true for rows saved here. LocalTip_Garalamanyn keeps the
            // numeric value of tipLocal, which is what later code compares with enLocalFatKasaTipi
            // values.
            var bunu = new sluj_LocalTempFatura()
            {
                Bellik = buFat.Bellik,
                isFaturaCernovigi= true,
                json_Faktura= HelperJson.JsonSerialize(buFat, true),
                json_Harytlar = HelperJson.JsonSerialize(buFat.lstKalems, true),
                TipFatKasa= buFat.Tipi,
                LocalTip_Garalamanyn= YrdStrFormat.Degeri(tipLocal),
                must_1 = buFat.id_must1,
                Tarih_DbyeKayitEdilen = DateTime.Now,
                Tarih_FatKasa = buFat.Tarihi,
                ToplamPara = buFat.ToplamPara,
                defter_1 = buFat.id_defter,
            };

            // The insert runs through the shared job helper, so the row gets its Id before the tag
            // is set below.
            var barlag = Ortak_DoDbIslemini(bunu, enDbIslemi.Ekle);
            if (barlag.IsSuccess)
            {
                barlag.fnSetTag(bunu);
            }
            else
            {
                barlag.ErrorMessage = Dil.klYazi.Anx_CLN(enYazilar.common_error_failedToSaveTheInvoice) + barlag.ErrorMessage;
            }
            return barlag;
        }



        /// <summary>
        /// Removes a local draft row. A draft not yet marked deleted first leaves behind a copy
        /// with isDeleted set, inserted as a new row, and then the original is deleted. Calling
        /// this on that copy deletes it outright, so two calls remove a draft completely. Any
        /// exception becomes a failed result with its message.
        /// </summary>
        public static _IslemSonucu fnSluj_LocalTempFatura_Sil(sluj_LocalTempFatura bunu)
        {
            var barlag  = _IslemSonucu.verOlumluCevap();
            YerliDb.DoDatabaseJob(ses => {
                try
                {
                    if (bunu.isDeleted == false)
                    {
                        // The JSON deep copy leaves the caller's object unchanged. Resetting Id
                        // makes the insert give the copy its own autoincrement key instead of the
                        // original's.
                        var bunuKopyalaparam = HelperJson.DerinKopyaJson(bunu);
                        bunuKopyalaparam.Id = OrtElz.LongNoId;
                        bunuKopyalaparam.isDeleted = true;
                        ses.Insert(bunuKopyalaparam);
                    }

                    // The original is deleted by its primary key, whether or not a copy was made
                    // just before.
                    ses.Delete(bunu);

                }
                catch (Exception hata)
                {
                    ses.Rollback();
                    barlag = _IslemSonucu.fnCiktiHata(hata.Message);
                }

            });

            return barlag;
        }


        /// <summary>
        /// Moves a local draft into the ugradylan state by inserting a copy with that type and
        /// deleting the original. Both steps run in one transaction, so after a failure the
        /// rollback leaves the original row as it was and no copy behind. The result is failed with
        /// the exception message in that case.
        /// </summary>
        public static _IslemSonucu fnSluj_LocalTempFatura_UpdateAfterUgradyldyGaralama(sluj_LocalTempFatura bunu)
        {
            var barlag = _IslemSonucu.verOlumluCevap();
            YerliDb.DoDatabaseJob(ses => {

                try
                {

                    ses.BeginTransaction();

                    var bunuKopyalaparam = HelperJson.DerinKopyaJson(bunu);
                    bunuKopyalaparam.Id = OrtElz.LongNoId;
                    bunuKopyalaparam.LocalTip_Garalamanyn = YrdStrFormat.Degeri(enLocalFatKasaTipi.ugradylan);

                    ses.Insert(bunuKopyalaparam);
                    ses.Delete(bunu);

                    // The commit is reached only when both the insert and the delete succeeded.
                    ses.Commit();

                }
                catch (Exception hata)
                {
                    ses.Rollback();
                    barlag = _IslemSonucu.fnCiktiHata(hata.Message);
                }
            });

            return barlag;
        }






        /// <summary>
        /// Lookups that read from the shared connection inside a job and do any slower work, such
        /// as deserializing or loading a parent envelope, after the job returns.
        /// </summary>
        public static class GetBy
        {
            /// <summary>
            /// Loads a stored record by its document id and rebuilds it from the JSON kept in
            /// KayitliGaralama, taking Id and revision from the matching CouchdbObjeKayitli row.
            /// When isSilinmedenVerilsin is false and the record is active, it is deleted through
            /// Isl_Garalama.fnSilGaralamany and the cache is refreshed; the object read before the
            /// delete is still returned. Returns null when no record row exists. Errors are
            /// reported through HataBelirsiz, and whatever was built so far is returned.
            /// </summary>
            public static async Task<GaralamaFaktura> Id_Garalamany(string idGaralama, bool isSilinmedenVerilsin)
            {
                GaralamaFaktura netije = null;
                KayitliGaralama kyt = null;
                CouchdbObjeKayitli ozi = null;
                // Both rows are read in one job, so they reflect the same state of the database.
                YerliDb.DoDatabaseJob(dCon => {

                    kyt = dCon.Table<KayitliGaralama>().Where(bir => bir.IdInCouchdb == idGaralama).FirstOrDefault();
                    ozi = dCon.Table<CouchdbObjeKayitli>().Where(bir => bir.IdInCouchDb == idGaralama).FirstOrDefault();

                });

                if (kyt != null)
                {
                    try
                    {
                        netije = HelperJson.Deserialize<GaralamaFaktura>(kyt.objeJson, true);
                        if (netije != null)
                        {
                            netije.Id = ozi.IdInCouchDb;
                            netije.dokuman_rev = ozi.doc_rev;
                        }

                        if (netije != null && netije.fnStatus_IsActive() && isSilinmedenVerilsin == false)
                        {
                            var dondurulen = await Isl_Garalama.fnSilGaralamany(enAppPart.__ENUST, netije);
                            if (dondurulen.IsFailure)
                            {
                                HataBelirsiz.fnMesajEkle(dondurulen);
                            }
                            // The cache is refreshed even when the delete failed; the failure was
                            // only reported above.
                            await Kesh.doRefreshCache();
                        }
                        
                    }
                    catch (Exception hata)
                    {
                        HataBelirsiz.fnMesajEkle(hata);
                    }
                }

                return netije;
            }

            /// <summary>
            /// Finds a stored document row by id and returns the result of converting it with
            /// _YekeChangeFeed.from_CouchdbObjeKayitli. The default answer is a failure carrying
            /// the "unknown" text, and that is what comes back for an empty id or a missing row. An
            /// exception becomes a failure built from that exception.
            /// </summary>
            public static async Task<_IslemSonucu> Id_KayitliObjeyi(string id)
            {
                var result = _IslemSonucu.fnCiktiHata(Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown));

                try {

                    id = id.SafeString();
                    if (id.notBosh())
                    {
                        YerliDb.DoDatabaseJob(dCon => {


                            var kyt = dCon.Table<CouchdbObjeKayitli>().Where(bir => bir.IdInCouchDb == id).FirstOrDefault();
                            if (kyt != null)
                            {
                                var dondurulen = _YekeChangeFeed.from_CouchdbObjeKayitli(kyt, true);
                                result = dondurulen.isSuccess;
                            }

                        });
                    }
                }
                catch (Exception izzat) {
                    result = _IslemSonucu.fnCiktiHata(izzat);
                }

                return result;
            }

            /// <summary>
            /// Returns the cash movement with this id as it appears inside its parent envelope
            /// document, not the flat KassaHerekedi row. The row only supplies sluj_babaZarfId; the
            /// envelope is loaded through _byId_Zarfi, and its sluj_kasalar list is searched for
            /// the same id. Returns null when the row, the envelope or the entry is missing.
            /// </summary>
            async public static Task<KassaHerekedi> Id_Zarfdan_Kasayi(string idKasa)
            {
                y_Zarf babaZarfy = null;
                _OrtakFatKasa bundan = null;
                YerliDb.DoDatabaseJob(dCon => {
                    bundan = dCon.Table<KassaHerekedi>().Where(bir => bir.Id == idKasa).FirstOrDefault();
                });

                if (bundan != null)
                {
                    babaZarfy = await _byId_Zarfi(bundan.sluj_babaZarfId);
                }

                return babaZarfy?.sluj_kasalar?.Where(bir => bir.Id == idKasa).FirstOrDefault(); 
            }

            /// <summary>
            /// Finds the parent envelope of an invoice: the flat Fatura row supplies
            /// sluj_babaZarfId, and that envelope is loaded from its stored document. Returns null
            /// when either one is missing.
            /// </summary>
            async public static Task<y_Zarf> FaturaId_Zarfi(string idFat)
            {
                y_Zarf babaZarfy = null;
                _OrtakFatKasa bundan = null;
                YerliDb.DoDatabaseJob(dCon => {
                    bundan = dCon.Table<Fatura>().Where(bir => bir.Id == idFat).FirstOrDefault();
                });

                if (bundan != null)
                {
                    babaZarfy = await _byId_Zarfi(bundan.sluj_babaZarfId);
                }

                return babaZarfy;
            }
            /// <summary>
            /// Loads an envelope from its stored document. An empty id or a failed load gives null.
            /// Otherwise the load result's tag is read as a _YekeChangeFeed, and its slujReel_Zarf
            /// is returned, which may itself be null.
            /// </summary>
            async static Task<y_Zarf> _byId_Zarfi(string idZarf)
            {
                idZarf = idZarf.SafeString();
                if (idZarf.notBosh())
                {
                    var dondurulen = await Id_KayitliObjeyi(idZarf);
                    if (dondurulen.IsSuccess)
                    {
                        return dondurulen.fnGetTag<_YekeChangeFeed>()?.slujReel_Zarf;
                    }
                }

                return null;
            }

            /// <summary>
            /// For each product id, finds the base-unit price of its most recent active,
            /// non-promotional purchase line and returns a dictionary from product id to that price
            /// as the tag of a success result. Products with no such line are absent, and an empty
            /// or missing list gives an empty dictionary. The method builds no failed result
            /// itself; exceptions from the query propagate.
            /// </summary>
            public static async Task<_IslemSonucu> fnSonkyPrihodlar(List<string> ids_urun)
            {
                Dictionary<string, decimal> cevap = new Dictionary<string, decimal>();

                if (ids_urun.isVarElemanBunda())
                {

                    YerliDb.DoDatabaseJob(dCon =>
                    {
                        long FATTIP_PRIHOD = YrdStrFormat.Degeri(enFatTipi.GIREN_SATINALINAN);
                        long FATSTATUS_AKTIF = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);

                        // Each group from DoPartition (size 300) keeps the number of bound
                        // parameters per query small. One "?" is made per id in the group, so a
                        // group of 3 ids gives "?,?,?".
                        foreach (var tekPart in UzantilarOrtak.DoPartition(ids_urun, 300))
                        {
                            string placeholders = string.Join(",", Enumerable.Repeat("?", tekPart.Count));

                            // ROW_NUMBER numbers each product's lines from the newest invoice date
                            // down, and same-date ties go to the higher base-unit price, so rn = 1
                            // keeps one line per product. For lines dated the 5th at 10 and at 12
                            // and the 3rd at 9, the line at 12 is kept. The two enum values are
                            // written into the SQL as numbers; only the ids are bound.
                            string srg = 
                                $"WITH RankedRecords AS "
                                + $"(SELECT *, ROW_NUMBER() OVER(PARTITION BY {MalAkisi.UrunId} ORDER BY {MalAkisi.FaturaTarihi} DESC, {MalAkisi.esasOlcu_FiyatBiri} DESC) AS rn "
                                + $"FROM {MalAkisi.TABLE_NAME} WHERE {MalAkisi.FaturaTipi} = {FATTIP_PRIHOD} AND {MalAkisi.IsPromo} = FALSE AND isYanlis = {FATSTATUS_AKTIF} AND {MalAkisi.UrunId} in ({placeholders})) "
                                + $"SELECT * FROM RankedRecords WHERE rn = 1;";

                            var query = dCon.Query<vwHarytHereketi>(srg, tekPart.Cast<object>().ToArray());

                            if (query.isVarElemanBunda())
                            {
                                query.ForEach(uno =>
                                {
                                    // rn = 1 leaves one row per product within a group, so each
                                    // key is added once per group.
                                    cevap.Add(uno.UrunId, uno.esasOlcu_FiyatBiri);
                                });
                            }
                        }


                    });
                }

                // Success is returned even when nothing matched; callers read the dictionary from
                // the tag.
                return _IslemSonucu.verOlumluCevap().fnSetTag(cevap);
            }

            /// <summary>
            /// Returns up to CountTake flow rows (10 by default) for one product as the tag of a
            /// success result. Rows are filtered by the invoice type from the transform and by its
            /// optional date range, then ordered by its flow type. A product id the cache does not
            /// know gives the special failure that tells callers not to continue. A wait window is
            /// shown while the cache is refreshed and the query runs.
            /// </summary>
            public static async Task<_IslemSonucu> fnYukleMalAkislari(string urun_id, LorvoZo.clsWhichProductFlows transform)
            {
                urun_id = urun_id.SafeString();
                if (Kesh.Get.IsYok<Urun>(urun_id))
                {
                    return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
                }
                List<vwHarytHereketi> barlag = new List<vwHarytHereketi>();

                // The wait window opens before the cache refresh and is closed after the query
                // below.
                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();    

                await Kesh.doRefreshCache();

                if (transform == null)
                {
                    // With no transform, the last-sale view is used.
                    transform = new LorvoZo.clsWhichProductFlows() { FlowType = YrdStrFormat.Degeri(LorvoZo.enWhichProductFlow.Sale_Last) };
                }

                // Changes the transform that was passed in: its product list becomes this one id
                // and its customer list is cleared, so the customer filter below has no ids to
                // use.
                transform.ids_product = urun_id.fnTekObjeListeHalinde();
                transform.ids_customer = null;

                YerliDb.DoDatabaseJob(dCon => {

                    long FATSTATUS_AKTIF = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);

                    var needed_type = transform.fnGetTypeFatura();
                    // sqlite-net turns these Where, OrderBy and Take calls, including
                    // List.Contains as an IN test, into one SQL statement, which runs when ToList
                    // is called.
                    var birbir = dCon.Table<vwHarytHereketi>().Where(bir => bir.IsPromo == false && bir.isYanlis == FATSTATUS_AKTIF && bir.FaturaTipi == needed_type);

                    if (transform.StartDate.HasValue)
                    {
                        // The start limit is the start of its day and the end limit the end of
                        // its day (toTarihSon), so rows of the whole last day are included.
                        var tarih = transform.StartDate.Value.toTarihBas();
                        birbir = birbir.Where(uno => uno.FaturaTarihi >= tarih);
                    }
                    if (transform.EndDate.HasValue)
                    {
                        var tarih = transform.EndDate.Value.toTarihSon();
                        birbir = birbir.Where(uno => uno.FaturaTarihi <= tarih);
                    }
                    if (transform.ids_product.isVarElemanBunda())
                    {
                        birbir = birbir.Where(uno => transform.ids_product.Contains(uno.UrunId));
                    }
                    if (transform.ids_customer.isVarElemanBunda())
                    {
                        birbir = birbir.Where(uno => transform.ids_customer.Contains(uno.MustId));
                    }


                    // Sales can be ordered by the cheapest or the most expensive base-unit price,
                    // and otherwise by the newest date. Purchases are always newest first. Other
                    // invoice types get no set order.
                    if (needed_type == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN))
                    {
                        if (transform.FlowType == YrdStrFormat.Degeri(LorvoZo.enWhichProductFlow.Sale_MostCheap))
                        {
                            birbir = birbir.OrderBy(uno => uno.esasOlcu_FiyatBiri);
                        }
                        else if (transform.FlowType == YrdStrFormat.Degeri(LorvoZo.enWhichProductFlow.Sale_MostExpensive))
                        {
                            birbir = birbir.OrderByDescending(uno => uno.esasOlcu_FiyatBiri);
                        }
                        else
                        {
                            birbir = birbir.OrderByDescending(uno => uno.FaturaTarihi);
                        }
                    }
                    else if (needed_type == YrdStrFormat.Degeri(enFatTipi.GIREN_SATINALINAN))
                    {
                        birbir = birbir.OrderByDescending(uno => uno.FaturaTarihi);
                    }

                    // Default of 10 rows. A requested count is used only from 1 to 100, so 25
                    // gives 25 rows, while 0 or 500 gives 10.
                    int kacSaat = 10;

                    if (transform.CountTake > 0 && transform.CountTake <= 100)
                    {
                        kacSaat = transform.CountTake;
                    }

                    barlag = birbir.Take(kacSaat).ToList();
                });

                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

                // An empty result is replaced by a fresh empty list, so the tag is always a list.
                if (barlag.isYokElemanBunda())
                {
                    barlag = new List<vwHarytHereketi>();
                }

                return _IslemSonucu.verOlumluCevap().fnSetTag(barlag);
            }

            /// <summary>
            /// Lists the history entries recorded for one object as (document id, aramasi_neyin)
            /// pairs, newest row id first. The pairs are serialized to JSON and returned as the tag
            /// of a success result. An object with no history gives an empty JSON list.
            /// </summary>
            public static async Task<_IslemSonucu> fnYukleTarihi(string id_objenin)
            {
                _IslemSonucu barlag = _IslemSonucu.verOlumluCevap();

                List<Ikili<string,long>> srg = new List<Ikili<string, long>>();

                YerliDb.DoDatabaseJob(async dCon => {

                    // KayitliWaka ids are autoincrement, so ordering by Id descending puts the
                    // most recently indexed entry first.
                    var uno_bundan_awwal_seret = dCon.Table<KayitliWaka>().OrderByDescending(bir => bir.Id).Where(bir => bir.wakaIdObjenin == id_objenin).ToList();
                    srg = uno_bundan_awwal_seret.Select(uno => new Ikili<string, long>(uno.IdInCouchDb, uno.aramasi_neyin)).ToList(); 
                });

                return barlag.fnSetTag( HelperJson.JsonSerialize(srg, true) );
            }


            /// <summary>
            /// Reads one draft row by primary key. sqlite-net's Get throws when no row has that
            /// key, so a missing draft is reported through HataBelirsiz and null is returned.
            /// </summary>
            public static sluj_LocalTempFatura LocalDraft(object id)
            {
                sluj_LocalTempFatura netije = null;
                YerliDb.DoDatabaseJob(dCon => {

                    try
                    {
                        netije = dCon.Get<sluj_LocalTempFatura>(id);
                    }
                    catch (Exception hata)
                    {
                        HataBelirsiz.fnMesajEkle(hata);
                    }

                });
                return netije;
            }

            
            /// <summary>
            /// Works like Id_Zarfdan_Kasayi for invoices: the invoice is taken from its parent
            /// envelope's sluj_fatlar list, and null is returned if anything along the way is
            /// missing.
            /// </summary>
            async public static Task<Fatura> Id_Zarfdan_Faturayi( string idFat)
            {
                var zarfy = await FaturaId_Zarfi(idFat);
                return zarfy?.sluj_fatlar?.Where(bir => bir.Id == idFat).FirstOrDefault();
            }
        }

        /// <summary>
        /// Helpers for the change-sequence marker, file paths, removing a database or stale rows,
        /// and showing an object's change history.
        /// </summary>
        public static class Misc
        {
            /// <summary>
            /// The last sequence is kept on the CouchdbObjeKayitli row with the highest Id. Returns
            /// null when that table is empty.
            /// </summary>
            public static string getLastUpdateSeqGlobal()
            { 
                string netije = null;
                YerliDb.DoDatabaseJob(dCon => {

                    var uno_connect = dCon.Table<CouchdbObjeKayitli>().OrderByDescending(bir => bir.Id).FirstOrDefault();
                    if (uno_connect != null)
                    {
                        netije = uno_connect.update_seq;
                    }
                });
                return netije;
            }

            /// <summary>
            /// Writes the sequence onto that same highest-Id row, so getLastUpdateSeqGlobal reads
            /// it back. Nothing is written when the value is empty or the table has no rows. An
            /// exception during the update leaves the row unchanged and is not reported.
            /// </summary>
            public static void setLastUpdateSeqGlobalForGaralama(string update_seq)
            {
                update_seq = update_seq.SafeString();
                if (update_seq == OrtElz.BOSH)
                {
                    return;
                }
                YerliDb.DoDatabaseJob(ses => {
                    try
                    {
                        var bunu = ses.Table<CouchdbObjeKayitli>().OrderByDescending(bir => bir.Id).FirstOrDefault();
                        if (bunu != null)
                        {
                            bunu.update_seq = update_seq.SafeString();
                            ses.Update(bunu);
                        }
                    }
                    catch (Exception)
                    {
                    }

                });
            }

            /// <summary>
            /// Builds a query, without running it, for the stored documents whose tip_ana is one of
            /// BazDbInfo.lstCachedTypes, in insertion (Id) order. The query is tied to the
            /// connection passed in, so enumerate it inside the same database job.
            /// </summary>
            public static TableQuery<CouchdbObjeKayitli> constructCacheQuery(SQLiteConnection dCon)
            {
                var tipler_cache = BazDbInfo.lstCachedTypes;
                return dCon.Table<CouchdbObjeKayitli>().Where(bir => tipler_cache.Contains(bir.tip_ana)).OrderBy(uno=>uno.Id);
            }
            /// <summary>
            /// Draft mode uses its own file, so draft data never mixes with the normal cache. For
            /// example, an id "X" in draft mode gives "zzz_branerel_X_DRAFT_v258.cachedb".
            /// </summary>
            public static String getDbFullPath(String uniqueDbId)
            {
                uniqueDbId = uniqueDbId.SafeString();
                if (OrtElz.IsAppMode_Draft)
                {
                    uniqueDbId += "_DRAFT";
                }
                var sorag = "zzz_branerel_" + uniqueDbId + "_v258" + ".cachedb";
                return Path.Combine(OrtElz.YolDataStorage, sorag);
            }

            /// <summary>
            /// Closes and forgets the cached connection for the id, if there is one, deletes its
            /// file, and returns the file helper's result. An empty id returns success without
            /// touching anything. The path follows the current draft mode, so only the file of that
            /// mode is removed. The next job for this identity reopens the file through verBag,
            /// starting from an empty schema.
            /// </summary>
            public static _IslemSonucu deleteTheLocalDatabase(string id_guid_dbnin)
            {
                id_guid_dbnin = id_guid_dbnin.SafeString();
                if (id_guid_dbnin == OrtElz.BOSH)
                {
                    return _IslemSonucu.verOlumluCevap();
                }
                try
                {
                    // Under padlock, so no database job is using the connection while it is
                    // closed and its file deleted.
                    lock (padlock)
                    {
                        if (_dic_dcons != null)
                        {
                            if (_dic_dcons.ContainsKey(id_guid_dbnin))
                            {
                                _dic_dcons[id_guid_dbnin].Close();
                                // Removing the entry makes DoDatabaseJob open a fresh connection
                                // instead of reusing the closed one.
                                _dic_dcons.Remove(id_guid_dbnin);
                            }
                        }

                        return Helper_File.fnDeleteSqliteDatabase(getDbFullPath(id_guid_dbnin));
                    }
                }
                catch (Exception ex)
                {
                    return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(enYazilar.other_yerliBazanyArassalamakBashartmady) + ex.Message);
                }
            }

            /// <summary>
            /// Removes every local row tied to the given document ids on the connection passed in.
            /// Stored documents, records, prepare orders, history entries and search rows match on
            /// their own id. Invoices, cash movements and flow rows match on their parent envelope
            /// id, so passing an envelope id also clears the rows built from it. Duplicate ids are
            /// dropped first to shorten each IN list, and an empty list does nothing.
            /// </summary>
            public static void deleteStaleObjects(SQLiteConnection dCon, List<string> id_listesi)
            {
                if (id_listesi.isYokElemanBunda())
                {
                    return;
                }
                id_listesi = id_listesi.Distinct().ToList();
                if (id_listesi.isYokElemanBunda())
                {
                    return;
                }
                var c11 = dCon.Table<CouchdbObjeKayitli>().Delete(bir => id_listesi.Contains(bir.IdInCouchDb));
                var c21 = dCon.Table<KayitliGaralama>().Delete(bir => id_listesi.Contains(bir.IdInCouchdb));
                var c3 = dCon.Table<KayitliBuyrukUrunHazirla>().Delete(bir => id_listesi.Contains(bir.IdInCouchdb));
                var c4 = dCon.Table<Fatura>().Delete(bir => id_listesi.Contains(bir.sluj_babaZarfId));
                var c5 = dCon.Table<KassaHerekedi>().Delete(bir => id_listesi.Contains(bir.sluj_babaZarfId));
                var c9 = dCon.Table<vwHarytHereketi>().Delete(bir => id_listesi.Contains(bir.sluj_ZarfId));
                var c10 = dCon.Table<KayitliWaka>().Delete(bir => id_listesi.Contains(bir.IdInCouchDb));
                var c11a = dCon.Table<ForArama_Tbl_Urun>().Delete(bir => id_listesi.Contains(bir.id));
                var c11k = dCon.Table<ForArama_Tbl_KAgent>().Delete(bir => id_listesi.Contains(bir.id));
            }


            /// <summary>
            /// Checks only whether a file exists at the path for the current draft mode; the file
            /// is not opened.
            /// </summary>
            public static bool isVarDb(string guid_dbnin)
            {
                return File.Exists(Misc.getDbFullPath(guid_dbnin));
            }

            /// <summary>
            /// Builds a popup menu with one item per history entry of an object. Each entry's
            /// stored document is loaded, its parsed change is processed with Isl_Waka, and a
            /// summary line is made from the envelope after the change. Clicking an item opens that
            /// envelope. Entries whose document fails to load or has no parsed change are skipped,
            /// and no popup is shown when no item was built.
            /// </summary>
            public static async void loadAndShowAllTheHistory(string idInCouchDb)
            {
                List<Helper_AnaMenu.ItemTek> mnu = new List<Helper_AnaMenu.ItemTek>();

                var barlag = await YerliDb.GetBy.fnYukleTarihi(idInCouchDb);

                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                if (await UzantilarOrtak.isHaltProcessingNeeded(barlag))
                {
                    return;
                }
                var dondurulen = HelperJson.Deserialize<List<Ikili<string,long>>>( barlag.fnGetTag<string>(), true) ;
                foreach (var birWakaKayiti in dondurulen)
                {
                    var elem = await YerliDb.GetBy.Id_KayitliObjeyi(birWakaKayiti.Key);
                    if (elem.IsSuccess)
                    {
                        var eleci = elem.fnGetTag<_YekeChangeFeed>();
                        if (eleci != null)
                        {
                            var awaka = eleci.slujReel_WakaParsed;
                            if (awaka != null)
                            {
                                Isl_Waka.fnWakaParsed_HesaplaUytganZatlary(awaka, true);
                                // Null when the state after the change is not an envelope; the
                                // value is still passed to the click handler.
                                var sluj_zarfBolmalysy = awaka.obje_after as y_Zarf;
                                neAraniyor aramasiNeyin = neAraniyor.Belirsiz;
                                // A stored number that the enum does not define falls back to
                                // Belirsiz.
                                if (Enum.IsDefined(typeof(neAraniyor), birWakaKayiti.Value))
                                {
                                    aramasiNeyin = (neAraniyor)birWakaKayiti.Value;
                                }



                                string hatb = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                                // Only Fatura_Topar, Fatura and Kasa entries get a summary line;
                                // every other kind shows the "unknown" text.
                                if (aramasiNeyin == neAraniyor.Fatura_Topar || aramasiNeyin == neAraniyor.Fatura || aramasiNeyin == neAraniyor.Kasa)
                                {
                                    var gozNirde = BazDbInfo.verDescNeAraniyor(aramasiNeyin);
                                    hatb = gozNirde.fnAramaNetije_fromObje(sluj_zarfBolmalysy).sluj_ozet_satirin_newline_and_tab;
                                }

                                var semret = new Helper_AnaMenu.ItemTek { hat = hatb };
                                // Each handler captures its own entry's kind and envelope, so each
                                // item opens its own envelope.
                                semret.OnClick = async (Helper_AnaMenu.ItemTek parametre) => {
                                    await _HyperlinkTiklandi.fnTiklandiZarf(aramasiNeyin, sluj_zarfBolmalysy);
                                };
                                mnu.Add(semret);
                            }

                        }
                    }

                }

                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

                if (mnu.isVarElemanBunda())
                {
                    await Helper_AnaMenu.fnPopup_ContextMenu(mnu);
                }
               
            }

        }

        /// <summary>
        /// Row of a stored document: its ids and revision, main type, active status, JSON body,
        /// sync sequence and who changed it and when. Because of OnlyAttributedFields, only members
        /// with a Column or key attribute are mapped.
        /// </summary>
        [SQLite.Table("CouchdbObjeler", OnlyAttributedFields = true)]
        public class CouchdbObjeKayitli
        {
            [PrimaryKey, AutoIncrement]
            public long Id { get; set; }
            [SQLite.Column, Indexed]
            public string IdInCouchDb { get; set; }
            [SQLite.Column, Indexed]
            public long statusIsAktif { get; set; }
            [SQLite.Column, Indexed]
            public string tip_ana { get; set; }
            [SQLite.Column]
            public string json_obje { get; set; }
            /// <summary>
            /// Misc reads and writes this value on the highest-Id row as the last sequence marker.
            /// </summary>
            [SQLite.Column]
            public String update_seq { get; set; }
            [SQLite.Column, Indexed]
            public String doc_rev { get; set; }
            [SQLite.Column]
            public string uytgeme_terminal { get; set; }
            [SQLite.Column]
            public string uytgeme_device { get; set; }
            [SQLite.Column]
            public DateTime uytgeme_tarih { get; set; }
            [SQLite.Column]
            public string uytgeme_db_uniqueid { get; set; }
            [SQLite.Column, Indexed]
            public long aramasiNeyin { get; set; }

            /// <summary>
            /// Defaults before a document is copied in: no ids, empty strings, the earliest date
            /// and the current terminal as the changer.
            /// </summary>
            public CouchdbObjeKayitli()
            {
                Id = OrtElz.LongNoId;
                IdInCouchDb = null;
                json_obje = null;
                update_seq = OrtElz.BOSH;
                doc_rev = null;
                statusIsAktif = OrtElz.LongNoId;
                tip_ana = OrtElz.BOSH;
                uytgeme_device = OrtElz.BOSH;
                uytgeme_tarih = DateTimeOffset.MinValue.UtcDateTime;
                uytgeme_terminal = IdSluj.Terminal;
                uytgeme_db_uniqueid = OrtElz.BOSH;
                aramasiNeyin = YrdStrFormat.Degeri(neAraniyor.Belirsiz);
            }
            
        }

        /// <summary>
        /// Text settings stored per name and terminal. The key is settingName, ALTCIZGI and
        /// terminalId joined, so setting "x" for terminal "T1" lives under x + ALTCIZGI + T1, with
        /// UserId T1. An empty name makes Set do nothing and Get return BOSH.
        /// </summary>
        public static class Do_SingleRowSetting
        {
            /// <summary>
            /// Updates the row when the key exists and inserts it otherwise; the stored value
            /// passes through SafeString first.
            /// </summary>
            public static void Set(string settingName,string terminalId, string value)
            {
                settingName = settingName.SafeString();
                terminalId = terminalId.SafeString();
                string id = settingName.SafeString() + OrtElz.ALTCIZGI + terminalId.SafeString();
                if (settingName != BOSH)
                {
                    YerliDb.DoDatabaseJob(dCon => {

                        var eleci = dCon.Table<SingleRowSetting>().Where(setir => setir.Id == id  && setir.UserId == terminalId).FirstOrDefault();
                        if (eleci == null)
                        {
                            eleci = new SingleRowSetting { Id = id, UserId = terminalId, Value = value.SafeString() };
                            dCon.Insert(eleci);
                        }
                        else
                        {
                            eleci.Value = value.SafeString();
                            dCon.Update(eleci);
                        }

                    });
                }
            }

            /// <summary>
            /// Returns BOSH when no row has this key.
            /// </summary>
            public static string Get(string settingName, string terminalId)
            {
                string deger = OrtElz.BOSH;
                
                settingName = settingName.SafeString();
                terminalId = terminalId.SafeString();
                string id = settingName.SafeString() + OrtElz.ALTCIZGI + terminalId.SafeString();
                if (settingName != BOSH)
                {
                    YerliDb.DoDatabaseJob(dCon => {

                        var eleci = dCon.Table<SingleRowSetting>().Where(setir => setir.Id == id && setir.UserId == terminalId).FirstOrDefault();
                        if (eleci != null)
                        {
                            deger = eleci.Value.SafeString();
                        }

                    });
                }

                return deger;
            }

        }

        /// <summary>
        /// Text settings keyed by the numeric value of an enYerliDbAyarTekSatir member, one row per
        /// setting in the current database.
        /// </summary>
        public static class Do_AyarBirSetir
        {
            /// <summary>
            /// Updates the existing row for this setting or inserts a new one.
            /// </summary>
            public static void Set(enYerliDbAyarTekSatir ayrId, string deger)
            {
                YerliDb.DoDatabaseJob(dCon => {

                    long id = YrdStrFormat.Degeri(ayrId);
                    var eleci = dCon.Table<TekSatirAyari>().Where(setir => setir.Id == id).FirstOrDefault();
                    if (eleci == null)
                    {
                        eleci = new TekSatirAyari { Id = id, Value = deger.SafeString() };
                        dCon.Insert(eleci);
                    }
                    else
                    {
                        eleci.Value = deger.SafeString();
                        dCon.Update(eleci);
                    }

                });

            }

            /// <summary>
            /// Returns BOSH when the setting has no row.
            /// </summary>
            public static string Get(enYerliDbAyarTekSatir ayrId)
            {
                string deger = OrtElz.BOSH;

                YerliDb.DoDatabaseJob(dCon => {

                    long id = YrdStrFormat.Degeri(ayrId);
                    var eleci = dCon.Table<TekSatirAyari>().Where(setir => setir.Id == id).FirstOrDefault();
                    if (eleci != null)
                    {
                        deger = eleci.Value.SafeString();
                    }

                });

                return deger;
            }

            /// <summary>
            /// Reads a setting from another database file by id without touching the cached
            /// connections. It opens its own connection, which the using block closes, and only
            /// when the file already exists, because verBag would otherwise create it. Any failure
            /// is reported and BOSH is returned, as it is for a missing row.
            /// </summary>
            public static string Get(enYerliDbAyarTekSatir ayrId, string guidDb)
            {
                try{

                    if (Misc.isVarDb(guidDb))
                    {
                        using (var dCon = YerliDb.verBag(guidDb))
                        {
                            long id = YrdStrFormat.Degeri(ayrId);
                            var eleci = dCon.Table<TekSatirAyari>().Where(setir => setir.Id == id).FirstOrDefault();
                            if (eleci != null)
                            {
                                return eleci.Value.SafeString();
                            }
                        }

                    }
                }
                catch (Exception izzat) {
                    HataBelirsiz.fnMesajEkle(izzat);
                }

                return OrtElz.BOSH;
            }

        }


        /// <summary>
        /// One-row table holding a local unique id for the database. _inner_initdb creates it and
        /// adds its row with raw SQL.
        /// </summary>
        [SQLite.Table("srv_tbl_passport")]
        public class tbl_Passport
        {
            /// <summary>
            /// Fixed primary key of the single row, which is why INSERT OR IGNORE never adds a
            /// second one.
            /// </summary>
            public static string RefId { get; } = "PassPort";
            [PrimaryKey]
            public string id { get; set; }
            public string localuniqueid { get; set; }

            public static string fnSql_Create()
            {
                return $"CREATE TABLE IF NOT EXISTS srv_tbl_passport (id VARCHAR(256) PRIMARY KEY, localuniqueid TEXT NOT NULL);";
            }
            public static string fnSql_Row()
            {
                // A fresh GUID hashed with SHA-256 on each call; only the first insert for RefId
                // keeps its value.
                var newUniqueId =  System.Guid.NewGuid().ToString().fnSha256Hash();
                return $"INSERT OR IGNORE INTO srv_tbl_passport (id, localuniqueid) VALUES ('{RefId}', '{newUniqueId}');";
            }
        }

        /// <summary>
        /// Each insert gets the next autoId from SQLite, stored next to its san value.
        /// </summary>
        [SQLite.Table("tbl_zalsafenGlobalSequence", OnlyAttributedFields = true)]
        public class tbl_zalsafenGlobalSequence
        {
            [PrimaryKey]
            [AutoIncrement]
            public long autoId { get; set; }
            [SQLite.Column]
            public long san { get; set; }
        }

        /// <summary>
        /// Temporary table of id lists used to build IN and NOT IN clauses. Each call tags its ids
        /// with a new tipi value, and the clause selects only rows with that tag. Rows stay until
        /// fnDeleteAll is called.
        /// </summary>
        [SQLite.Table("idler_temp", OnlyAttributedFields = true, IsTemporaryTable = true)]
        public class tbl_IdlerTmp
        {
            /// <summary>
            /// Process-wide counter. Interlocked.Increment gives each clause its own tag even when
            /// two threads build clauses at the same time.
            /// </summary>
            private static long _sayac_tipler = 0;

            public tbl_IdlerTmp()
            {
                tipi = LongNoId;
                idsi = BOSH;
            }
            public tbl_IdlerTmp(long _tipi, string _idsi) : this()
            {
                tipi = _tipi;
                idsi = _idsi;
            }

            [SQLite.Column, Indexed]
            public long tipi { get; set; }
            [SQLite.Column]
            public string idsi { get; set; }

            public static void fnDeleteAll(SQLiteConnection dCon)
            {
                dCon.DeleteAll<tbl_IdlerTmp>();
            }
            /// <summary>
            /// Inserts the ids under a new tag and returns a parenthesized condition that checks
            /// each column against them. The checks are joined by OR, or by AND when
            /// isMulticolumnOperator_OR is false. For columns a and b with OR and tag 7, the result
            /// is "( a IN ( SELECT &lt;idsi&gt; FROM &lt;table&gt; WHERE &lt;tipi&gt; = 7 ) OR b IN
            /// ( ... ) )". Returns null and inserts nothing when there are no columns or no ids.
            /// Column names go into the SQL as given.
            /// </summary>
            public static string fnCustomWhereInClause(SQLiteConnection dCon, IEnumerable<string> lst_idler, List<string> lstColumns, bool isMulticolumnOperator_OR = true)
            {
                string srg = null;
                if (lstColumns.isVarElemanBunda() && lst_idler.isVarElemanBunda())
                {
                    string comparatorBetween = " OR ";
                    if (isMulticolumnOperator_OR == false)
                    {
                        comparatorBetween = " AND ";
                    }

                    var _localcount = Interlocked.Increment(ref _sayac_tipler);

                    // The inserts run in one transaction, so they commit together.
                    dCon.BeginTransaction();

                    lst_idler.Select(tek =>
                         {
                             return new tbl_IdlerTmp(_localcount, tek);
                         }).DoForEach(tek =>
                         {
                             dCon.Insert(tek);
                         });

                    dCon.Commit();

                    // The tag is a number from the counter, so it is written straight into the SQL
                    // rather than bound.
                    var innerSel = $"SELECT {SqlMap.fnStnAdi<tbl_IdlerTmp>(nameof(tbl_IdlerTmp.idsi))} FROM {SqlMap.fnTableName<tbl_IdlerTmp>()} WHERE {SqlMap.fnStnAdi<tbl_IdlerTmp>(nameof(tbl_IdlerTmp.tipi))} = {_localcount.ToString()}";

                    var parcelar = lstColumns.Select(colName =>
                    {
                        return $"{colName} IN ( {innerSel} )";
                    });

                    srg = $"( {parcelar.BirlestirToString(comparatorBetween)} )";
                }

                return srg;
            }
            /// <summary>
            /// Same as fnCustomWhereInClause but with NOT IN. With OR, a row matches when any
            /// column is outside the list; with AND, only when every column is.
            /// </summary>
            public static string fnCustomWhereNotInClause(SQLiteConnection dCon, IEnumerable<string> lst_idler, List<string> lstColumns, bool isMulticolumnOperator_OR = true)
            {
                string srg = null;
                if (lstColumns.isVarElemanBunda() && lst_idler.isVarElemanBunda())
                {
                    string comparatorBetween = " OR ";
                    if (isMulticolumnOperator_OR == false)
                    {
                        comparatorBetween = " AND ";
                    }

                    var _localcount = Interlocked.Increment(ref _sayac_tipler);

                    dCon.BeginTransaction();

                    lst_idler.Select(tek =>
                    {
                        return new tbl_IdlerTmp(_localcount, tek);
                    }).DoForEach(tek =>
                    {
                        dCon.Insert(tek);
                    });

                    dCon.Commit();

                    var innerSel = $"SELECT {SqlMap.fnStnAdi<tbl_IdlerTmp>(nameof(tbl_IdlerTmp.idsi))} FROM {SqlMap.fnTableName<tbl_IdlerTmp>()} WHERE {SqlMap.fnStnAdi<tbl_IdlerTmp>(nameof(tbl_IdlerTmp.tipi))} = {_localcount.ToString()}";

                    var parcelar = lstColumns.Select(colName =>
                    {
                        return $"{colName} NOT IN ( {innerSel} )";
                    });

                    srg = $"( {parcelar.BirlestirToString(comparatorBetween)} )";
                }

                return srg;
            }
        }

        /// <summary>
        /// Index row for one history entry: which document holds it, the kind of object and event
        /// it concerns, which object it changed, and who changed it and when. fnYukleTarihi lists
        /// these rows by wakaIdObjenin.
        /// </summary>
        [SQLite.Table("KayitliWaka", OnlyAttributedFields = true)]
        public class KayitliWaka
        {
            [PrimaryKey, AutoIncrement]
            public long Id { get; set; }
            [SQLite.Column, Indexed]
            public string IdInCouchDb { get; set; }
            [SQLite.Column, Indexed]
            public long aramasi_neyin { get; set; }
            [SQLite.Column, Indexed]
            public long olay_tipi { get; set; }
            [SQLite.Column, Indexed]
            public string wakaObjesiCloudType { get; set; }
            [SQLite.Column, Indexed]
            public string wakaIdObjenin { get; set; }
            [SQLite.Column]
            public string ozet_objenin { get; set; }
            [SQLite.Column, Indexed]
            public string bellik { get; set; }
            [SQLite.Column, Indexed, JsonProperty]
            public string uytgeme_terminal { get; set; }
            [SQLite.Column, Indexed]
            public string uytgeme_device { get; set; }
            [SQLite.Column, Indexed]
            public DateTime uytgeme_tarih { get; set; }
            [SQLite.Column, Indexed]
            public string uytgeme_db_uniqueid { get; set; }

            /// <summary>
            /// Defaults before a change is copied in: no ids, empty strings, the earliest date and
            /// the current terminal.
            /// </summary>
            public KayitliWaka()
            {
                Id = OrtElz.LongNoId;
                IdInCouchDb = OrtElz.CouchNoId;
                aramasi_neyin = OrtElz.LongNoId;
                olay_tipi = OrtElz.LongNoId;
                wakaObjesiCloudType = OrtElz.CouchNoId;
                wakaIdObjenin = OrtElz.CouchNoId;
                bellik = OrtElz.BOSH;
                ozet_objenin = OrtElz.BOSH;
                uytgeme_device = OrtElz.BOSH;
                uytgeme_tarih = DateTimeOffset.MinValue.UtcDateTime;
                uytgeme_terminal = IdSluj.Terminal;
                uytgeme_db_uniqueid = OrtElz.BOSH;
            }
            /// <summary>
            /// Fills the row from a change-feed row, which supplies the document id, and from the
            /// parsed change, which supplies everything else.
            /// </summary>
            public KayitliWaka(_YekeChangeFeed gelenSatir, Waka_Parsed parsedWaka) : this()
            {
                this.IdInCouchDb = gelenSatir.id;
                this.aramasi_neyin = YrdStrFormat.Degeri(parsedWaka.aramasi_neyin);
                this.olay_tipi = parsedWaka.oziWakanin.olay_tipi;
                this.wakaObjesiCloudType = parsedWaka.tip_cloud_waka_objesinin;
                this.wakaIdObjenin = parsedWaka.id_objenin;
                this.bellik = parsedWaka.bellik;
                this.uytgeme_terminal = parsedWaka.oziWakanin.uytgeme_terminal.SafeString();
                this.uytgeme_device = parsedWaka.oziWakanin.uytgeme_device.SafeString();
                // Local time, as the stored row of the same document keeps it.
                this.uytgeme_tarih = parsedWaka.oziWakanin.uytgeme_tarih.UtcDateTime.ToLocalTime();
                this.uytgeme_db_uniqueid = parsedWaka.oziWakanin.uytgeme_db_uniqueid.SafeString();
            }
        }


        /// <summary>
        /// Row for a BuyrukUrunuHazirla document: its id, JSON text, destination terminal, status
        /// and revision.
        /// </summary>
        [SQLite.Table("KayitliBuyrukUrunHazirla", OnlyAttributedFields = true)]
        public class KayitliBuyrukUrunHazirla
        {
            [PrimaryKey, AutoIncrement]
            public Int64 Id { get; set; }
            [SQLite.Column, Indexed]
            public String IdInCouchdb { get; set; }
            [SQLite.Column,  MaxLength(int.MaxValue)]
            public String objeJson { get; set; }
            [SQLite.Column, Indexed]
            public String destTerminal { get; set; }
            [SQLite.Column, Indexed]
            public Int64 StatusIsAktif { get; set; }
            [SQLite.Column]
            public String doc_rev { get; set; }

            public KayitliBuyrukUrunHazirla()
            {

            }
            public KayitliBuyrukUrunHazirla(String _idObjenin, String _objeJson, object _updateSeq, BuyrukUrunuHazirla parsedBuyruk)
            {
                this.IdInCouchdb = _idObjenin;
                this.objeJson = _objeJson;
                this.destTerminal = parsedBuyruk.Id_DestinationTerminal;
                this.StatusIsAktif = parsedBuyruk.StatusIsAktif;
                this.doc_rev = parsedBuyruk.dokuman_rev;
            }
            /// <summary>
            /// Keeps the decrypted document: the order screen reads the order back from this text
            /// (vmBuyrukUrunHazirla), and the document as stored is encrypted.
            /// </summary>
            public KayitliBuyrukUrunHazirla(_YekeChangeFeed gelenSatir, BuyrukUrunuHazirla parsedBuyruk) : this(gelenSatir.id, gelenSatir.docDecrypto.ToString(), gelenSatir.seq, parsedBuyruk) { }


            /// <summary>
            /// Ignored by both JSON serializers, and not a column, since only attributed members
            /// are mapped.
            /// </summary>
            [System.Text.Json.Serialization.JsonIgnore, Newtonsoft.Json.JsonIgnore]
            public BuyrukUrunuHazirla sluj_Buyruk { get; set; }
        }







        /// <summary>
        /// Row for a stored GaralamaFaktura with its JSON. For invoice and cash records, summary
        /// fields are also copied out, so they can be queried without parsing the JSON.
        /// </summary>
        [SQLite.Table("GaralamaKayitli", OnlyAttributedFields = true)]
        public class KayitliGaralama
        {
            [PrimaryKey, AutoIncrement]
            public Int64 Id { get; set; }
            [SQLite.Column, Indexed]
            public String IdInCouchdb { get; set; }
            [SQLite.Column, MaxLength(int.MaxValue)]
            public String objeJson { get; set; }
            [SQLite.Column, Indexed]
            public String destTerminal { get; set; }
            [SQLite.Column, Indexed]
            public String originatingTerminal { get; set; }
            [SQLite.Column, Indexed]
            public String IdHesabin { get; set; }
            [SQLite.Column, Indexed]
            public Int64 tipGaralama { get; set; }
            [SQLite.Column, Indexed]
            public Int64 StatusIsAktif { get; set; }
            [SQLite.Column]
            public String update_seq { get; set; }
            /// <summary>
            /// Mapped to the column named dokuman_rev. The constructor fills it with the invoice's
            /// id_depo1, or with BOSH.
            /// </summary>
            [SQLite.Column("dokuman_rev")]
            public String id_depo { get; set; }
            [SQLite.Column, Indexed]
            public DateTime? tarihi { get; set; }
            [SQLite.Column, Indexed]
            public bool? hasGpsLocation { get; set; }
            [SQLite.Column, Indexed]
            public DateTime? dateDraftCreated { get; set; }
            [SQLite.Column, Indexed]
            public String id_must_1 { get; set; }
            [SQLite.Column]
            public String bellik { get; set; }
            [SQLite.Column]
            public Int64? kendiTipi_fatKasa { get; set; }


            [SQLite.Column]
            public Decimal? toplamPara { get; set; }

            public KayitliGaralama()
            {

            }
            /// <summary>
            /// Starts with the account from IdSluj.Defter and empty summary fields. If the record
            /// wraps an invoice or a cash movement, it then copies that document's account, date,
            /// customer, type, total, note, GPS flag and draft date. For a cash movement the total
            /// comes from Miktari and the account from id_defter1, and id_depo stays BOSH.
            /// </summary>
            public KayitliGaralama(String _idObjenin, object _updateSeq, GaralamaFaktura parsedGaralama)
            {
                this.IdInCouchdb = _idObjenin;
                this.update_seq = _updateSeq.SafeString();
                this.objeJson = HelperJson.JsonSerialize(parsedGaralama);
                this.destTerminal = parsedGaralama.KabulEdici;
                this.tipGaralama = parsedGaralama.tipGaralamanyn;
                this.StatusIsAktif = parsedGaralama.StatusIsAktif;
                this.originatingTerminal = parsedGaralama.uytgeme_terminal.SafeString();
                this.IdHesabin = IdSluj.Defter;
                this.tarihi = null;
                this.id_must_1 = null;
                this.bellik = null;
                this.kendiTipi_fatKasa = null;
                this.toplamPara = null;
                this.id_depo = BOSH;

                // An empty terminal, or one the cache does not know, is replaced by the current
                // terminal, so the column always names a terminal.
                if (this.originatingTerminal == BOSH || Kesh.Get.IsYok<Terminal>(this.originatingTerminal))
                {
                    this.originatingTerminal = IdSluj.Terminal;
                }

                if (parsedGaralama.sluj_isFatGaralama)
                {
                    var parcelenen = Isl_Garalama.verFromGaralama<Fatura>(parsedGaralama, false, true);
                    if (parcelenen != null)
                    {
                        this.IdHesabin = parcelenen.id_defter;
                        this.tarihi = parcelenen.Tarihi;
                        this.id_must_1 = parcelenen.id_must1;
                        this.kendiTipi_fatKasa = parcelenen.Tipi;
                        this.toplamPara = parcelenen.ToplamPara;
                        this.bellik = parcelenen.Bellik.SafeString();
                        // True when the document has coordinates. It stays null when neither
                        // branch fills it.
                        this.hasGpsLocation = (parcelenen.GpsLocation != null);
                        this.dateDraftCreated = parcelenen.DraftCreationDate;
                        this.id_depo = parcelenen.id_depo1.SafeString();
                    }
                }
                if (parsedGaralama.sluj_isKasaGaralama)
                {
                    var parcelenen = Isl_Garalama.verFromGaralama<KassaHerekedi>(parsedGaralama, false, true);
                    if (parcelenen != null)
                    {
                        this.IdHesabin = parcelenen.id_defter1;
                        this.tarihi = parcelenen.Tarihi;
                        this.id_must_1 = parcelenen.id_must1;
                        this.kendiTipi_fatKasa = parcelenen.Tipi;
                        this.toplamPara = parcelenen.Miktari;
                        this.bellik = parcelenen.Bellik.SafeString();
                        this.hasGpsLocation = (parcelenen.GpsLocation != null);
                        this.dateDraftCreated = parcelenen.DraftCreationDate;
                    }
                }

            }

            /// <summary>
            /// Display text for the stored invoice or cash type. Invoice record types use the
            /// invoice type names, and cash record types use the cash operation names. A missing
            /// type, or any other record type, gives the "unknown" text. Not serialized, and not
            /// stored, since it has no Column attribute.
            /// </summary>
            [System.Text.Json.Serialization.JsonIgnore, Newtonsoft.Json.JsonIgnore]
            public string sluj_fat_kasa_tipi
            {
                get
                {
                    if (this.kendiTipi_fatKasa != null)
                    {
                        if (Enum.IsDefined(typeof(enTipGaralamanyn), this.tipGaralama))
                        {
                            var johum = (enTipGaralamanyn)this.tipGaralama;
                            if (johum == enTipGaralamanyn.Faktura_Bekleyen || johum == enTipGaralamanyn.Faktura_Garalama)
                            {
                                return Dil.klYazi.FatTipi(this.kendiTipi_fatKasa.Value, false);
                            }
                            else if (johum == enTipGaralamanyn.Kassa_Bekleyen || johum == enTipGaralamanyn.Kassa_Garalama)
                            {
                                return Dil.klYazi.KasaIslTipi(this.kendiTipi_fatKasa.Value);
                            }
                        }
                    }

                    return Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                }
            }
        }

        /// <summary>
        /// Local invoice draft row holding the invoice and its lines as JSON, plus summary columns.
        /// Rows with isDeleted set are the copies that fnSluj_LocalTempFatura_Sil leaves behind.
        /// </summary>
        [SQLite.Table("sluj_LocalTempFatura", OnlyAttributedFields = true)]
        public class sluj_LocalTempFatura
        {    
            [SQLite.Column]
            public string Bellik { get; set; }
            [SQLite.Column]
            public Int64 TipFatKasa { get; set; }
            [SQLite.Column]
            public Int64 LocalTip_Garalamanyn { get; set; }
            [SQLite.Column]
            public Boolean isFaturaCernovigi { get; set; }
            [SQLite.Column]
            public DateTime Tarih_FatKasa { get; set; }
            [SQLite.Column]
            public DateTime Tarih_DbyeKayitEdilen { get; set; }
            [SQLite.Column]
            public String must_1 { get; set; }
            [SQLite.Column]
            public String defter_1 { get; set; }
            [SQLite.Column, MaxLength(int.MaxValue)]
            public string json_Faktura { get; set; }
            [SQLite.Column, MaxLength(int.MaxValue)]
            public string json_Harytlar { get; set; }
            [SQLite.Column]
            public Decimal ToplamPara { get; set; }
            [SQLite.Column]
            public Boolean isDeleted { get; set; }

            [PrimaryKey, AutoIncrement]
            public Int64 Id { get; set; }

            /// <summary>
            /// New rows default to the yatdaky type, not deleted, with the customer and account ids
            /// from IdSluj.
            /// </summary>
            public sluj_LocalTempFatura()
            {
                Id = OrtElz.LongNoId;
                Bellik = OrtElz.BOSH;
                TipFatKasa = OrtElz.LongNoId;
                Tarih_FatKasa = DateTimeOffset.MinValue.UtcDateTime;
                Tarih_DbyeKayitEdilen = DateTimeOffset.MinValue.UtcDateTime;
                json_Faktura = null;
                json_Harytlar = null;
                LocalTip_Garalamanyn = YrdStrFormat.Degeri(enLocalFatKasaTipi.yatdaky);
                ToplamPara = decimal.Zero;
                isFaturaCernovigi = true;
                must_1 = IdSluj.Kontragent;
                defter_1 = IdSluj.Defter;
                isDeleted = false;
            }
        }

        /// <summary>
        /// One text value per setting id. Id is not autoincrement, so Do_AyarBirSetir sets it from
        /// the enum value.
        /// </summary>
        [SQLite.Table("tekSatirAyari", OnlyAttributedFields = true)]
        public class TekSatirAyari
        {
            [PrimaryKey]
            public Int64 Id { get; set; }
            [SQLite.Column]
            public string Value { get; set; } = OrtElz.BOSH;
        }

        /// <summary>
        /// Per-terminal text setting. The string Id already contains the terminal, and UserId
        /// repeats it for the lookup.
        /// </summary>
        [SQLite.Table("singleRowSetting", OnlyAttributedFields = true)]
        public class SingleRowSetting
        {
            [PrimaryKey]
            public String Id { get; set; }
            [SQLite.Column, Indexed]
            public string UserId { get; set; }
            [SQLite.Column]
            public string Value { get; set; } = OrtElz.BOSH;
        }

        /// <summary>
        /// Search row for a product. Without OnlyAttributedFields, every public property is a
        /// column. deleteStaleObjects removes these rows by id.
        /// </summary>
        [SQLite.Table("tbl_urun")]
        public class ForArama_Tbl_Urun
        {
            [AutoIncrement, PrimaryKey]
            public Int64 autoId { get; set; }
            [SQLite.Column, Indexed]
            public String id { get; set; }
            [SQLite.Column, Indexed]
            public Int64 siraNo { get; set; }
            [SQLite.Column, Indexed]
            public String adi { get; set; }
            [SQLite.Column, Indexed]
            public String koduTxt { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod1 { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod2 { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod3 { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod4 { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod5 { get; set; }
            [SQLite.Column, Indexed]
            public Int64 statusAktifmi { get; set; }

            [SQLite.Column, Indexed]
            public String lowered_adi { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_koduTxt { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod1 { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod2 { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod3 { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod4 { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod5 { get; set; }
            [SQLite.Column, Indexed]
            public Int64 sluj_sira_no { get; set; }

            [SQLite.Column, Indexed]
            public Int64 gornusi { get; set; }

            [SQLite.Column, Indexed]
            public String parent_sku { get; set; }
            /// <summary>
            /// Defaults to active status and the normal product type.
            /// </summary>
            public ForArama_Tbl_Urun()
            {
                autoId = 0;
                siraNo = 0;
                statusAktifmi = YrdStrFormat.Degeri(Tipler.enObjeStatusu.Aktif);
                sluj_sira_no = 0;
                gornusi = YrdStrFormat.Degeri(enUrunTipi.Normal);
                parent_sku = OrtElz.BOSH;
            }
            public ForArama_Tbl_Urun(Urun bundan) : this()
            {
                this.id = bundan.Id;
                this.siraNo = bundan.toparFakturaSiraNo;
                this.statusAktifmi = bundan.StatusIsAktif;
                this.adi = bundan.Adi.SafeString();
                this.koduTxt = bundan.KoduTxt.SafeString();
                this.ozelKod1 = bundan.OzelKod1.SafeString();
                this.ozelKod2 = bundan.OzelKod2.SafeString();
                this.ozelKod3 = bundan.OzelKod3.SafeString();
                this.ozelKod4 = bundan.OzelKod4.SafeString();
                this.ozelKod5 = bundan.OzelKod5.SafeString();

                this.gornusi = bundan.gornusi;
                this.parent_sku = bundan.parentSku;

                // Lowercased copies made with the invariant culture, so lookups can compare
                // lowered text regardless of case. For example, a name "ABC-1" is also stored as
                // "abc-1".
                this.lowered_adi = this.adi.ToLowerInvariant();
                this.lowered_koduTxt = this.koduTxt.ToLowerInvariant();
                this.lowered_ozelKod1 = this.ozelKod1.ToLowerInvariant();
                this.lowered_ozelKod2 = this.ozelKod2.ToLowerInvariant();
                this.lowered_ozelKod3 = this.ozelKod3.ToLowerInvariant();
                this.lowered_ozelKod4 = this.ozelKod4.ToLowerInvariant();
                this.lowered_ozelKod5 = this.ozelKod5.ToLowerInvariant();
            }
        }

        /// <summary>
        /// Search row for a Kontragent, built like the product one. isMust copies the Kontragent's
        /// IsMust flag and defaults to true.
        /// </summary>
        [SQLite.Table("tbl_kagent")]
        public class ForArama_Tbl_KAgent
        {
            [AutoIncrement, PrimaryKey]
            public Int64 autoId { get; set; }
            [SQLite.Column, Indexed]
            public String id { get; set; }
            [SQLite.Column, Indexed]
            public Int64 siraNo { get; set; }
            [SQLite.Column, Indexed]
            public Boolean isMust { get; set; }
            [SQLite.Column, Indexed]
            public String adi { get; set; }
            [SQLite.Column, Indexed]
            public String koduTxt { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod1 { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod2 { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod3 { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod4 { get; set; }
            [SQLite.Column, Indexed]
            public String ozelKod5 { get; set; }
            [SQLite.Column, Indexed]
            public Int64 statusAktifmi { get; set; }

            [SQLite.Column, Indexed]
            public String lowered_adi { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_koduTxt { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod1 { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod2 { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod3 { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod4 { get; set; }
            [SQLite.Column, Indexed]
            public String lowered_ozelKod5 { get; set; }
            [SQLite.Column, Indexed]
            public Int64 sluj_sira_no { get; set; }
            public ForArama_Tbl_KAgent()
            {
                autoId = 0;
                siraNo = 0;
                statusAktifmi = YrdStrFormat.Degeri(Tipler.enObjeStatusu.Aktif);
                isMust = true;
                sluj_sira_no = 0;
            }
            public ForArama_Tbl_KAgent(Kontragent bundan) : this()
            {
                this.id = bundan.Id;
                this.siraNo = bundan.toparFakturaSiraNo;
                this.isMust = bundan.IsMust;
                this.statusAktifmi = bundan.StatusIsAktif;
                this.adi = bundan.Adi.SafeString();
                this.koduTxt = bundan.KoduTxt.SafeString();
                this.ozelKod1 = bundan.OzelKod1.SafeString();
                this.ozelKod2 = bundan.OzelKod2.SafeString();
                this.ozelKod3 = bundan.OzelKod3.SafeString();
                this.ozelKod4 = bundan.OzelKod4.SafeString();
                this.ozelKod5 = bundan.OzelKod5.SafeString();

                this.lowered_adi = this.adi.ToLowerInvariant();
                this.lowered_koduTxt = this.koduTxt.ToLowerInvariant();
                this.lowered_ozelKod1 = this.ozelKod1.ToLowerInvariant();
                this.lowered_ozelKod2 = this.ozelKod2.ToLowerInvariant();
                this.lowered_ozelKod3 = this.ozelKod3.ToLowerInvariant();
                this.lowered_ozelKod4 = this.ozelKod4.ToLowerInvariant();
                this.lowered_ozelKod5 = this.ozelKod5.ToLowerInvariant();
            }
        }

        /// <summary>
        /// Single-column list of product ids with its own autoincrement key.
        /// </summary>
        [SQLite.Table("tbl_urun_izinli")]
        public class ForArama_izin_tblUrun
        {
            [AutoIncrement, PrimaryKey]
            public Int64 autoId { get; set; }
            [SQLite.Column, Indexed]
            public String Id { get; set; }
        }

        /// <summary>
        /// Single-column list of Kontragent ids with its own autoincrement key.
        /// </summary>
        [SQLite.Table("tbl_kagent_izinli")]
        public class ForArama_izin_tblKagent
        {
            [AutoIncrement, PrimaryKey]
            public Int64 autoId { get; set; }
            [SQLite.Column, Indexed]
            public String Id { get; set; }
        }
        


        /// <summary>
        /// No Table attribute, so sqlite-net names the table ostatok_urun and maps every public
        /// property; the table has no primary key.
        /// </summary>
        public class ostatok_urun
        {
            public string depo { get; set; }
            public string urun { get; set; }
            public Int64 ostatok { get; set; }
            public Int64 sekans { get; set; }
        }
        /// <summary>
        /// Mapped the same way as ostatok_urun, under its own class name.
        /// </summary>
        public class ostatok_must
        {
            public String hesap { get; set; }
            public String must { get; set; }
            public Int64 ostatok { get; set; }
            public Int64 sekans { get; set; }
        }
        /// <summary>
        /// Mapped the same way as ostatok_urun, under its own class name.
        /// </summary>
        public class ostatok_hesap
        {
            public String hesap { get; set; }
            public Int64 ostatok { get; set; }
            public Int64 sekans { get; set; }
        }

    }
}
