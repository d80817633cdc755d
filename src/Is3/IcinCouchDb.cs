/*
 * Sets up a CouchDB-style database for the app and keeps a local copy in step with it.
 * _start_consuming_changes_feed starts three background tasks that share static blocking queues.
 * One task reads the server's continuous changes feed into _queue_gelen_degisiklikler, another
 * parses each raw line onto _queue_changes_to_process, and a third waits on
 * _queue_haber_ver_garalama_hakda to play a sound. Setting Ortak.OrtElz.GlobalHaltProgramError
 * stops the reader and parser loops. fnProcess_GelenChanges writes a parsed batch to the local
 * database before updating in-memory caches and counters. _fnDb_InitialCheck checks, creates and
 * seeds the database in a fixed order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Obnero.Ortak;
using Is3.Tipler;
using MyCouch;
using Newtonsoft.Json.Linq;
using YerliServer.HelperDocs;
using Ortak = Obnero.Ortak;

namespace Is3;

public static class IcinCouchDb
{

	private static BlockingCollection<string> _queue_gelen_degisiklikler;
	/// <summary>
	/// Parsed changes produced by the parser task. The field is public so other code can take items
	/// off it.
	/// </summary>
	public static BlockingCollection<_YekeChangeFeed> _queue_changes_to_process;

    /// <summary>
    /// Incoming records that may trigger a sound. It is created when the feed starts and read only
    /// by the third background task.
    /// </summary>
    public static BlockingCollection<Islemler.GaralamaFaktura> _queue_haber_ver_garalama_hakda;



	/// <summary>
	/// Returns the JSON text of design and settings documents read from embedded resources.
	/// _fnDb_InitialCheck writes all of them in one bulk update when the database holds no
	/// documents.
	/// </summary>
	public static List<string> fnGet_initialDocs()
	{
		List<string> liste_docs = new List<string>
		{
			verDocFromResource(Ortak.ForCouchDb.Path.designdocs_v2020_in_resource),
            verDocFromResource(Ortak.ForCouchDb.Path.designdocs_v2022_filter_cache),
            verDocFromResource(Ortak.ForCouchDb.Path.designdocs_v2022_filter_draft),
            verDocFromResource("sluj_ayar.json"),
			verDocFromResource("sluj_defter.json"),
			verDocFromResource("sluj_depo.json"),
			verDocFromResource("sluj_kagent.json"),
			verDocFromResource("sluj_olcu.json"),
			verDocFromResource("sluj_ozelrapor.json"),
			verDocFromResource("sluj_printer.json"),
			verDocFromResource("sluj_swerka.json"),
			verDocFromResource("sluj_terminal.json")
		};

		return liste_docs;
	}

	/// <summary>
	/// Posts a bulk get that names exact id/rev pairs. On success, the Tag is a list of document
	/// JSON strings. An empty or missing list returns success with an empty list and sends no
	/// request. A non-success HTTP status returns a failure carrying the status code and reason
	/// phrase.
	/// </summary>
	public static async Task<_IslemSonucu> fnBulkGet_withRevs(MyCouchClient sesRemote, List<IdRevPair> lst_id_rev_pairs)
	{
		if (lst_id_rev_pairs.isYokElemanBunda())
		{
			return _IslemSonucu.verOlumluCevap().fnSetTag(new List<string>());
		}

		JObject bigJson = new JObject();
		JArray docs_array = new JArray();

		// Each pair becomes an object holding only the id and rev fields, all collected under the
		// docs field of the request body.
		foreach (var bi_id_rev in lst_id_rev_pairs)
		{
			JObject js_new = new JObject()
			{
				{ Ortak.ForCouchDb.FLD.id, bi_id_rev.Id},
				{ Ortak.ForCouchDb.FLD.rev, bi_id_rev.Rev},
			};

			docs_array.Add(js_new);
		}

		bigJson.Add(Ortak.ForCouchDb.FLD.docs, docs_array);

		string bulkRequestJson = bigJson.ToString();
		var request = Helper_Couch._fnRequest_Post(Ortak.ForCouchDb.URL.bulkGet_withRevs);
		request.SetJsonContent(bulkRequestJson);

		// CancellationToken.None means this request cannot be cancelled from here.
		HttpResponseMessage cevap = await sesRemote.Connection.SendAsync(request, CancellationToken.None);

		if (!cevap.IsSuccessStatusCode)
		{
			return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN("fnBulkGetWithRevs") + cevap.StatusCode.ToString() + Ortak.OrtElz.SLASH + cevap.ReasonPhrase.SafeString());
		}

		string _raw_cevap = await cevap.Content.ReadAsStringAsync();

		return _IslemSonucu.verOlumluCevap().fnSetTag(_parseBulkDiffCevabini(_raw_cevap));
	}


    /// <summary>
    /// Walks results[], then each entry's docs[], and keeps only items that carry the ok field,
    /// serialized back to text. For example, with two results where one doc has ok and the other
    /// lacks it, the list has one string.
    /// </summary>
    public static List<string> _parseBulkDiffCevabini(string raw_cevap)
    {
        List<string> bas_docler = new List<string>();

        var bigJson = raw_cevap.parse_to_JObject();
        var results = bigJson[Ortak.ForCouchDb.FLD.results] as JArray;

        foreach (var binri in results)
        {
            var _id_02 = binri[Ortak.ForCouchDb.FLD.id].SafeString();

            var docs = binri[Ortak.ForCouchDb.FLD.docs] as JArray;

            foreach (var birinciri in docs)
            {
                // A missing ok field yields null here, so that item is skipped rather than added.
                var birOf = (JObject)birinciri[Ortak.ForCouchDb.FLD.ok];

                if (birOf != null)
                {
                    bas_docler.Add(birOf.ToString());
                }
            }
        }


        return bas_docler;
    }

    /// <summary>
    /// Does nothing in offline or draft mode, for a SQLite server, or when the feed was already
    /// started. Otherwise it starts three tasks that are not awaited.
    /// </summary>
    public static void _start_consuming_changes_feed()
    {
        if (Ortak.OrtElz.isAppRun_Offline || Ortak.OrtElz.IsAppMode_Draft)
        {
            return;
        }


        if (Helper_Couch.bagBu.sluj_isSqliteServer)
        {
            return;
        }



        if (_queue_gelen_degisiklikler != null)
        {
            return;
        }

        // The resume point is the last update sequence stored in the local database. An empty
        // value is turned into null below before the first request.
        string changesSince = Islemler.YerliDb.Misc.getLastUpdateSeqGlobal().SafeString();



        // int.MaxValue as the bound leaves both queues effectively unbounded, so the feed
        // callback's Add does not block. The third queue uses the default, unbounded constructor.
        _queue_gelen_degisiklikler = new BlockingCollection<string>(int.MaxValue);
        _queue_changes_to_process = new BlockingCollection<_YekeChangeFeed>(int.MaxValue);
        _queue_haber_ver_garalama_hakda = new BlockingCollection<Islemler.GaralamaFaktura>();

        Ortak.OrtElz._ChangeFeedStatusu = _IslemSonucu.fnCiktiHata(enYazilar.server_couldntconnecttodatabase);


        if (changesSince != null)
        {
            changesSince = changesSince.SafeString();
        }

        if (changesSince == Ortak.OrtElz.BOSH)
        {
            changesSince = null;
        }

        // Holds the last non-empty raw line. The reader loop uses it to compute where to resume
        // after a reconnect.
        string _sonData = Ortak.OrtElz.BOSH;


        // Parser task: a parse failure flagged sluj_isOzelDurumDevamEdilmesin skips that line. Any
        // other failure, or an exception, sets GlobalHaltProgramError and ends the task. The halt
        // flag is checked only when a new line arrives.
        Task.Run(() =>
        {
            foreach (var gelenUytgesiklik in _queue_gelen_degisiklikler.GetConsumingEnumerable())
            {
                if (Ortak.OrtElz.GlobalHaltProgramError != null)
                {
                    return;
                }

                try
                {
                    var kapsa_01 = _YekeChangeFeed.fromStringOf_ContinuousFeed(gelenUytgesiklik, false);

                    if (kapsa_01.isSuccess.IsFailure)
                    {
                        if (kapsa_01.isSuccess.sluj_isOzelDurumDevamEdilmesin)
                        {
                            continue;
                        }

                        Ortak.OrtElz.GlobalHaltProgramError = kapsa_01.isSuccess;

                        return;
                    }

                    _queue_changes_to_process.Add(kapsa_01.isSuccess.fnGetTag<_YekeChangeFeed>());
                }
                catch (Exception ex42)
                {
                    Ortak.OrtElz.GlobalHaltProgramError = _IslemSonucu.fnCiktiHata(ex42);

                    return;
                }
            }
        }).ConfigureAwait(false);

        // Reader task: it reconnects after every exception until GlobalHaltProgramError is set.
        // The client is created once and reused across reconnects.
        Task.Run(async () =>
        {
            MyCouchClient ses = null;

            do
            {
                try
                {
                    if (ses == null)
                    {
                        ses = Helper_Couch.verKliyent();
                    }

                    // After a reconnect, the since value is taken from the seq field of the last
                    // line received. If that line carried seq X, the next request starts from X,
                    // so changes already queued are not asked for again.
                    if (_sonData != Ortak.OrtElz.BOSH)
                    {
                        changesSince = Ortak.Uzantilar_Json.parse_to_JObject(_sonData)[Ortak.ForCouchDb.FLD.seq].ToString().SafeString();
                    }

                    var qr = UtilsCouchDb._olustur_requestGetChanges(changesSince, 0, ChangesFeed.Continuous);
                    qr.Heartbeat = 500;

                    qr = UtilsCouchDb.fnApplyViewFilterIfNoFullMode(qr);

                    // Each connection attempt gets a fresh token. The callback cancels it when the
                    // halt flag is set, which ends GetAsync. The flag is seen only when a line or
                    // heartbeat arrives.
                    CancellationTokenSource cancellationToken = new CancellationTokenSource();

                    await ses.Changes.GetAsync(qr, gelenUytgesiklik =>
                    {
                        if (gelenUytgesiklik != Ortak.OrtElz.BOSH)
                        {
                            _sonData = gelenUytgesiklik;
                            _queue_gelen_degisiklikler.Add(gelenUytgesiklik);
                        }

                        Ortak.OrtElz._ChangeFeedStatusu = null;

                        if (Ortak.OrtElz.GlobalHaltProgramError != null)
                        {
                            cancellationToken.Cancel();
                        }
                    }, cancellationToken.Token);
                }
                catch (Exception ex52)
                {
                    // The status records the exception message, and the loop then retries at once
                    // with the same client.
                    Ortak.OrtElz._ChangeFeedStatusu = _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_NL(enYazilar.server_couldntconnecttodatabase) + ex52.Message);
                }

            } while (Ortak.OrtElz.GlobalHaltProgramError == null);
        }).ConfigureAwait(false);



        // The sound plays only if notifications are enabled, login succeeded, the record is
        // non-null, its KabulEdici passes isGecerliTerminal, and it is active. An exception from
        // playing is logged through HataBelirsiz and the loop goes on.
        Task.Run(async () =>
        {
            foreach (var gelenFaktura in _queue_haber_ver_garalama_hakda.GetConsumingEnumerable())
            {
                if (Islemler.OrtElzNonStatic.Instance.HaberVer_Faktura_Garalama && Ortak.OrtElz.wasLoggedInSuccessfully && gelenFaktura != null && Ortak.OrtElz.isGecerliTerminal(gelenFaktura.KabulEdici) && gelenFaktura.fnStatus_IsActive())
                {
                    // Only the Faktura_Garalama and Kassa_Garalama types qualify. They are
                    // compared by their Degeri values.
                    if (gelenFaktura.tipGaralamanyn == Tipler.enTipGaralamanyn.Faktura_Garalama.Degeri() || gelenFaktura.tipGaralamanyn == Tipler.enTipGaralamanyn.Kassa_Garalama.Degeri())
                    {
                        try
                        {
                            await Ortak.OrtElz.OnAishPlatform.fnOynatSesGaralamaGeldi();
                        }
                        catch (Exception ex2)
                        {
                            Islemler.HataBelirsiz.fnMesajEkle(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(nameof(_queue_haber_ver_garalama_hakda)), ex2.Message));
                        }
                    }
                }
            }
        }).ConfigureAwait(false);



    }

    /// <summary>
    /// An empty or missing list returns success without writing. The list count is added to
    /// NumberOfChangesInThisRefresh before the write, so batches that fail to write are counted
    /// too. In-memory processing uses the list returned in the write result's Tag, not the input
    /// list.
    /// </summary>
    public static _IslemSonucu fnProcess_GelenChanges(List<_YekeChangeFeed> liste)
    {
        if (liste.isYokElemanBunda())
        {
            return _IslemSonucu.verOlumluCevap();
        }

        Islemler.Kesh.NumberOfChangesInThisRefresh += liste.Count;

        var sonuc2 = Islemler.Kesh.fnWrite2LocalDb(liste);

        if (sonuc2.IsSuccess)
        {
            fnProcessInMemory(sonuc2.fnGetTag<List<_YekeChangeFeed>>());
        }

        // The four counters are recomputed only after a successful write, in full mode, and after
        // a successful login.
        if (sonuc2.IsSuccess && Ortak.OrtElz.IsAppMode_Full && Ortak.OrtElz.wasLoggedInSuccessfully)
        {
            int sayi_fat_garalama = AramaIslemleri.Aramalar.fnSrg_searchGaralama(new AraPar_GaralamaFaktura(Tipler.enTipGaralamanyn.Faktura_Garalama)).Count();
            int sayi_fat_bekleyen = AramaIslemleri.Aramalar.fnSrg_searchGaralama(new AraPar_GaralamaFaktura(Tipler.enTipGaralamanyn.Faktura_Bekleyen)).Count();


            int sayi_kasa_garalama = AramaIslemleri.Aramalar.fnSrg_searchGaralama(new AraPar_GaralamaFaktura(Tipler.enTipGaralamanyn.Kassa_Garalama)).Count();
            int sayi_kasa_bekleyen = AramaIslemleri.Aramalar.fnSrg_searchGaralama(new AraPar_GaralamaFaktura(Tipler.enTipGaralamanyn.Kassa_Bekleyen)).Count();

            // The four searches run on the calling thread. Only the assignment is posted to the
            // main thread, and it is not awaited.
            Ortak.OrtElz.OnAishPlatform.InvokeOnMainThread(() =>
            {
                Islemler.OrtElzNonStatic.Instance.Count_Fat_Bekleyen = sayi_fat_bekleyen;
                Islemler.OrtElzNonStatic.Instance.Count_Fat_Garalama = sayi_fat_garalama;
                Islemler.OrtElzNonStatic.Instance.Count_Kasa_Bekleyen = sayi_kasa_bekleyen;
                Islemler.OrtElzNonStatic.Instance.Count_Kasa_Garalama = sayi_kasa_garalama;
            }).ConfigureAwait(false);
        }

        return sonuc2;
    }

    /// <summary>
    /// Only entries with isVar_DokumanTipi are used. Runtime-cached types go to one handler and
    /// Is_Zarf entries to the other. An entry matching both flags reaches both handlers.
    /// </summary>
    static _IslemSonucu fnProcessInMemory(List<_YekeChangeFeed> freshObjeler)
    {
        if (freshObjeler.isVarElemanBunda())
        {
            Islemler.Kesh._Process_Gelen_RuntimeCache_InMemory((from tek in freshObjeler where tek.isVar_DokumanTipi where tek.sluj_desc.IsRuntimeCachedType select tek.slujReel_ObjeTemel).ToList());
            Islemler.Kesh._Process_Gelen_Zarflar_InMemory((from tek in freshObjeler where tek.isVar_DokumanTipi where tek.sluj_desc.Is_Zarf == true select tek.slujReel_Zarf).ToList());
        }

        return _IslemSonucu.verOlumluCevap();
    }

    /// <summary>
    /// Runs in order: credential check for a normal CouchDB server, database info, creation if
    /// missing, the restore rule, the check for InfoOnemli, seeding, and finally reading InfoOnemli
    /// into Kesh. A user declining creation yields fnCiktiHata_OzelDurumDevamEdilmesin.
    /// </summary>
    public static async Task<_IslemSonucu> _fnDb_InitialCheck(Islemler.YerliAyar.kayitli_CouchBag buBag, bool isRestoreYapiliyor)
    {
        await Ortak.OrtElz.OnAishPlatform.fnBeklePenceresi_Start(enYazilar.server_tryingtoconnecttodatabase);

        _IslemSonucu barlag = _IslemSonucu.verOlumluCevap();

        if (buBag.sluj_isNormalCouchServer)
        {
            // This check runs before the try block, so its exceptions are not converted by the
            // catch at the end.
            barlag = await Helper_Couch._CheckIfEmptyCredentialsAllowed(buBag);

            if (barlag.IsFailure)
            {
                return barlag;
            }
        }

        try
        {
            // The unified bag is used for the calls made after creation and for the database PUT.
            Islemler.YerliAyar.UnifiedBag bag = buBag.fnVerUnifiedBagi();

            barlag = await Ortak.LantafenServer.getServerBu(buBag).tryGetDbInfo();

            if (barlag.IsFailure)
            {
                return barlag;
            }

            LorvoZo.DbInfo nfoDb = barlag.fnGetTag<LorvoZo.DbInfo>();

            if (nfoDb.isAMissingDb)
            {
                // For a SQLite server the server-type check is skipped, and the database counts as
                // suitable.
                bool isServerUygun = true;

                if (buBag.sluj_isNormalCouchServer)
                {
                    barlag = await Helper_Couch.getCouchServerInfo(buBag);

                    if (barlag.IsSuccess)
                    {
                        LorvoZo.MyServerInfo serverInfo = barlag.fnGetTag<LorvoZo.MyServerInfo>();

                        // A mobile app accepts only pouch_db, while other platforms accept
                        // couch_db or pouch_db. Failing to fetch server info counts as unsuitable.
                        if (Ortak.OrtElz.isMobileApp)
                        {
                            isServerUygun = serverInfo.Type == Tipler._enServerType.pouch_db;
                        }
                        else
                        {
                            isServerUygun = serverInfo.Type == Tipler._enServerType.couch_db || serverInfo.Type == Tipler._enServerType.pouch_db;
                        }
                    }
                    else
                    {
                        isServerUygun = false;
                    }
                }

                if (!isServerUygun)
                {
                    return _IslemSonucu.fnCiktiHata(Dil.klYazi.formatla(enYazilar.server_databasenotfound, buBag.DbName));
                }

                if (!await Ortak.OrtElz.OnAishPlatform.MsgBox_WasYesClicked(Dil.klYazi.Anx(Dil.klYazi.Anx_NL(Dil.klYazi.Anx_NL(Dil.klYazi.formatla(enYazilar.server_databasenotfound, buBag.DbName))), enYazilar.server_questioncreatenewdatabase), null))
                {
                    return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
                }

                if (buBag.sluj_isSqliteServer)
                {
                    barlag = await YerliServer.Write.tryDbCreate(buBag.DbName);
                }
                else
                {
                    // The PUT's result is not assigned to barlag. Success is judged below by
                    // re-reading the database info: if it still reports missing, creation counts
                    // as failed.
                    await bag.ses.Database.PutAsync(CancellationToken.None);
                }

                if (barlag.IsSuccess)
                {
                    barlag = await Ortak.LantafenServer.getServerBu(bag).tryGetDbInfo();
                    nfoDb = barlag.fnGetTag<LorvoZo.DbInfo>();
                }

                if (barlag.IsFailure || barlag.fnGetTag<LorvoZo.DbInfo>().isAMissingDb)
                {
                    return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(enYazilar.server_couldntcreatedatabase) + Dil.klYazi.Anx_NL(barlag.ErrorMessage));
                }
            }

            // A restore needs an empty database. With doc_count 0 it returns success at once,
            // skipping seeding and the InfoOnemli read.
            if (isRestoreYapiliyor)
            {
                if (nfoDb.doc_count == 0)
                {
                    return _IslemSonucu.verOlumluCevap();
                }

                return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_NL(enYazilar.server_databaseisnotempty) + Dil.klYazi.ToYazi(enYazilar.server_canRestoryOnlyToAnEmptyDatabase, false));
            }

            // A non-empty database must already hold InfoOnemli. Otherwise the failure message is
            // prefixed with the not-empty texts.
            if (nfoDb.doc_count > 0)
            {
                barlag = await Ortak.LantafenServer.getServerBu(bag).other_tryGetInfoOnemli();

                if (barlag.IsFailure)
                {
                    barlag.ErrorMessage = Dil.klYazi.Anx_NL(enYazilar.server_databaseisnotempty) + Dil.klYazi.Anx_NL(Dil.klYazi.Anx_NL(enYazilar.server_dbNotEmptyButDoesntContainInfoOnemli)) + barlag.ErrorMessage;
                    return barlag;
                }
            }

            // An empty database gets the initial documents first, then a freshly generated
            // InfoOnemli, as separate bulk updates. A failure of the first stops before the
            // second.
            if (nfoDb.doc_count == 0)
            {
                List<string> liste_docs = fnGet_initialDocs();

                barlag = await Ortak.LantafenServer.getServerBu(bag).BulkUpdate(Dil.klYazi.ToYazi(enYazilar.server_couldntWriteEssenitalDocuments, false), true, liste_docs.ToArray());

                if (barlag.IsFailure)
                {
                    return barlag;
                }

                barlag = await Ortak.LantafenServer.getServerBu(bag).BulkUpdate(Dil.klYazi.ToYazi(enYazilar.server_couldntWriteInfoOnemliToDb, false), true, new string[] { Ortak.ForCouchDb.fnGenerateNewInfoOnemli() });

                if (barlag.IsFailure)
                {
                    return barlag;
                }
            }

            // The database's identity keys its local cache (YerliDb), so it is read once the
            // database stands.
            barlag = await Ortak.LantafenServer.getServerBu(bag).other_tryGetInfoOnemli();
            if (barlag.IsFailure)
            {
                return barlag;
            }
            // The identity read here is stored for the local cache.
            Islemler.Kesh.nfoDbUniqueId = barlag.fnGetTag<Islemler.InfoOnemli>();
        }
        catch (Exception ex)
        {
            // Any exception raised after the credential check becomes a "couldn't connect" failure
            // that carries the exception message.
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.ToYazi(enYazilar.server_couldntconnecttodatabase, false) + Ortak.OrtElz.NEWLINE_DOUBLE + ex.Message);
        }

        return _IslemSonucu.verOlumluCevap();
    }

    /// <summary>
    /// Returns path/value pairs under the _config_1x prefix. They set the log level to warning, add
    /// an admins entry, and require a valid user.
    /// </summary>
    public static List<Ikili<string, string>> fnAutoAyar_PouchDb()
    {
        string _yol_config = ForCouchDb.URL._config_1x;

		return new List<Ikili<string, string>>
		{
			new (_yol_config + "/log/level", "warning"),
			new (_yol_config + "/admins/ADMIN_USER_PLACEHOLDER", "ADMIN_PASSWORD_PLACEHOLDER"),
			new (_yol_config + "/couch_httpd_auth/require_valid_user", "true"),
		};
	}

	/// <summary> 
	/// Fonksiyon, CouchDB hizmeti için yapılandırma ayarlarına öneriler sağlar.
	/// </summary>
	public static async Task<List<Ikili<string, string>>> fnAutoAyar_v3_1_x()
	{
		// Settings use the _config_3x prefix. The database and view-index directories are added
		// only when the platform proposes a non-empty path, so the list has 6 entries for an empty
		// path and 8 otherwise.
		string _yol_config = ForCouchDb.URL._config_3x;

        List<Ikili<string, string>> liste_ayarlar = new List<Ikili<string, string>>();

        string pathDatabaseLocation = await Ortak.OrtElz.OnAishPlatform.fn_GetProposedCouchdbDabaseLocation();


        if (pathDatabaseLocation != Ortak.OrtElz.BOSH)
        {
            liste_ayarlar.Add(new Ikili<string, string>(_yol_config + @"/couchdb/database_dir", pathDatabaseLocation));
            liste_ayarlar.Add(new Ikili<string, string>(_yol_config + @"/couchdb/view_index_dir", pathDatabaseLocation));
        }

        liste_ayarlar.Add(new Ikili<string, string>(_yol_config + @"/couchdb/max_document_size", "16000000"));
        liste_ayarlar.Add(new Ikili<string, string>(_yol_config + @"/chttpd/bind_address", "0.0.0.0"));
		liste_ayarlar.Add(new Ikili<string, string>(_yol_config + @"/log/level", "warning"));
		liste_ayarlar.Add(new Ikili<string, string>(_yol_config + @"/replicator/auth_plugins", "couch_replicator_auth_noop"));
		liste_ayarlar.Add(new Ikili<string, string>(_yol_config + @"/httpd/WWW-Authenticate", "Basic realm=\"administrator\""));
		liste_ayarlar.Add(new Ikili<string, string>(_yol_config + @"/chttpd/require_valid_user", "true"));

		return liste_ayarlar;
	}

	/// <summary>
	/// Resource text comes from Helper_Resurs. fnGet_initialDocs loads every initial document
	/// through this call.
	/// </summary>
	public static string verDocFromResource(string fileNameInResource)
	{
        return Helper_Resurs.fnVerStringResursy(fileNameInResource);

	}
}
