/*
 * Talks to a CouchDB or PouchDB server through MyCouch. It identifies the server from its root
 * reply, checks whether the server still answers requests sent without credentials and can offer
 * to push auto-configuration settings, and writes the database's change feed into a ZIP backup. It
 * also builds the connection info, clients and requests the rest of the code uses. Connection
 * settings come from a kayitli_CouchBag, either passed in or taken from the static bagBu, and
 * credentials are decrypted from the bag only when basic auth is asked for. getCouchServerInfo
 * puts a MyServerInfo in its result tag, and _CheckIfEmptyCredentialsAllowed reads it to choose a
 * config path. Most methods catch exceptions and return them as _IslemSonucu error results, but
 * fnDecostructUrl, and verKliyent_FromUrl through it, throw.
 */
using LorvoZo;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using MyCouch;
using MyCouch.Net;
using MyCouch.Requests;
using MyCouch.Responses;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using static Is3.Dil.klYazi;
using static Obnero.Ortak.OrtElz;
using static Obnero.Ortak.Uzantilar_String;
using YY = Is3.Islemler.YerliAyar;

namespace Is3
{
    public static class Helper_Couch
    {
        #region _fnVerIkiKisminda fn
        /// <summary>
        /// Sends a GET to the server root without credentials and repeats it with the bag's basic
        /// auth only after a 401. A reply that is not 200, is not JSON, has neither a couchdb nor a
        /// pouchdb field, or has no usable version gives an error result. Otherwise the success
        /// result's tag holds a MyServerInfo with Type, Version and the parsed reply.
        /// </summary>
        public static async Task<_IslemSonucu> getCouchServerInfo(this YY.kayitli_CouchBag buBag)
        {
            #region ust
            try
            {
                MyServerInfo couchDbServerInfo = new MyServerInfo();
                MyCouchServerClient client = new MyCouchServerClient(buBag.toServerConnInfo(false));
                var response = await client.Connection.SendAsync(_fnRequest_Get());
                // The credentialed retry happens only on 401, so a server that admits anonymous
                // reads never receives the stored user and password here.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    client = new MyCouchServerClient(buBag.toServerConnInfo(true));
                    response = await client.Connection.SendAsync(_fnRequest_Get());
                }
                // A 401 at this point comes from the credentialed retry, so it means the stored
                // user or password was refused.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_couchdbRejectedThisUserAndPassword);
                else if (response.StatusCode != HttpStatusCode.OK)
                    return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_errorWhileConnectingToTheServer.ToYazi() + Dil.klYazi.Anx_NL(response.StatusCode.ToString()) + SafeString(response.ReasonPhrase));
                string content = await response.Content.ReadAsStringAsync();
                JObject jsonDoc = null;
                try
                {
                    // Parse errors get their own message, so a web server that answers 200 with
                    // something other than JSON is reported as probably not CouchDB.
                    jsonDoc = content.parse_to_JObject();
                }
                catch (Exception e)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_serversReplyCouldntBeParsedToJsonMaybeServerIsNoCouchDb.Anx_NL() + e.Message);
                }

                // The couchdb field is tested first, so a reply carrying both fields counts as
                // CouchDB.
                if (jsonDoc.isVarField(ForCouchDb.FLD.couchdb))
                    couchDbServerInfo.Type = _enServerType.couch_db;
                else if (jsonDoc.isVarField(ForCouchDb.FLD.pouchdb))
                    couchDbServerInfo.Type = _enServerType.pouch_db;
                else
                    return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_thisIsNotCouchdbServer);

                if (jsonDoc.isVarField(ForCouchDb.FLD.version))
                    couchDbServerInfo.Version = SafeString(jsonDoc[ForCouchDb.FLD.version]);
                else
                    return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_noVersionInfoFound);
                // A version field that exists but whose SafeString value equals BOSH gets a
                // message separate from a missing field.
                if (couchDbServerInfo.Version == BOSH)
                    return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_versionFieldIsEmptyInTheServersReply);

                couchDbServerInfo.OriginalInfo = jsonDoc;
                // Callers read the server info back with fnGetTag<MyServerInfo>().
                return _IslemSonucu.verOlumluCevap().fnSetTag(couchDbServerInfo);
            }
            catch (Exception ehata)
            {
                // Network failures and timeouts from either request end here, with the method name
                // in brackets and the exception message appended.
                return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_couldNotConnectToTheServer.Anx_SPC() + "getCouchServerInfo".inBrackets().Anx_NL() + ehata.Message);
            }
            #endregion
        }

        /// <summary>
        /// Checks that the server refuses anonymous access, and offers auto-configuration when it
        /// does not. An anonymous root GET comes first. In full app mode a 401 returns
        /// getCouchServerInfo's result straight away. In draft mode only a credentialed root GET
        /// decides the outcome. Otherwise the server's type and version decide whether its config
        /// path is probed. If that path answers 200, the user is asked to allow the setting
        /// commands, except on mobile for non-PouchDB servers. At the end, an anonymous database
        /// GET must be refused with 401.
        /// </summary>
        public static async Task<_IslemSonucu> _CheckIfEmptyCredentialsAllowed(YY.kayitli_CouchBag buBag)
        {
            #region ust
            try
            {
                MyCouchServerClient client = new MyCouchServerClient(buBag.toServerConnInfo(false));
                var response = await client.Connection.SendAsync(_fnRequest_Get());
                // In full mode a 401 to the anonymous request means anonymous access is already
                // closed, so the method only needs to confirm the credentials and the server
                // identity.
                if (response.StatusCode == HttpStatusCode.Unauthorized && OrtElz.IsAppMode_Full)
                {
                    return await getCouchServerInfo(buBag);
                }

                else if (OrtElz.IsAppMode_Draft)
                {
                    // In draft mode the anonymous reply is ignored: the result depends only on a
                    // credentialed root GET returning 200, and the config and database checks
                    // below are skipped.
                    MyCouchServerClient ses = new MyCouchServerClient(buBag.toServerConnInfo(true));
                    var _resonse = await ses.Connection.SendAsync(_fnRequest_Get());
                    
                    if (_resonse.StatusCode == HttpStatusCode.OK)
                        return _IslemSonucu.verOlumluCevap();
                    else
                        return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_couldNotConnectToTheServer.ToYazi() + OrtElz.NOKTA.Anx_SPC() + Dil.klYazi.Anx_CLN(_resonse.StatusCode.ToString()) + SafeString(_resonse.ReasonPhrase));
                }

                else if (response.StatusCode != HttpStatusCode.OK)
                    return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_couldNotConnectToTheServer.ToYazi() + OrtElz.NOKTA.Anx_SPC() + Dil.klYazi.Anx_CLN(response.StatusCode.ToString()) + SafeString(response.ReasonPhrase));

                // getCouchServerInfo sends its own requests to learn the type and version; the
                // anonymous reply above is not reused for this.
                var _rTum = await getCouchServerInfo(buBag);
                if (_rTum.IsFailure)
                    return _rTum;

                MyServerInfo srvNfo = _rTum.fnGetTag<MyServerInfo>();
                // Only CouchDB 3.1.x and PouchDB go on to the config checks; any other server is
                // accepted here without them.
                if (!srvNfo.sluj_is_couchdb_3_1_x && !srvNfo.sluj_is_pouchdb)
                    return _IslemSonucu.verOlumluCevap();

                // At this point client is still the anonymous one, so this tests whether the
                // config path is open without credentials.
                response = await client.Connection.SendAsync(_fnRequest_Get(srvNfo.yolConfig));
                // A PouchDB server that refuses anonymous config access is treated as set up, and
                // the result is its server info.
                if (response.StatusCode == HttpStatusCode.Unauthorized && srvNfo.sluj_is_pouchdb)
                {
                    return await getCouchServerInfo(buBag);
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized && srvNfo.sluj_is_couchdb_3_1_x)
                {
                    // For CouchDB 3.1.x a 401 on config leads to a credentialed read of the chttpd
                    // require_valid_user setting, and that credentialed client stays in use below.
                    client = new MyCouchServerClient(buBag.toServerConnInfo(true));
                    response = await client.Connection.SendAsync(_fnRequest_Get(srvNfo.yolConfig + "/chttpd/require_valid_user"));

                    // Trace: a 404 means the setting is absent, so the status is rewritten to OK
                    // and the text stays "False". The block below then treats the server as not
                    // set up. A 200 whose body is "true" in quotes returns success instead.
                    var _gelenTxt = false.ToString();
                    if (response.StatusCode == HttpStatusCode.NotFound)
                        response.StatusCode = HttpStatusCode.OK;
                    else if (response.StatusCode != HttpStatusCode.OK)
                        return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(response.ReasonPhrase) + response.StatusCode.ToString());
                    else
                        _gelenTxt = await response.Content.ReadAsStringAsync();

                    // CouchDB answers with a JSON string, "true" in quotes, so the quotes and
                    // case are set aside before the body is taken as already requiring valid users.
                    if (_gelenTxt.Trim().Trim('"').Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                        return _IslemSonucu.verOlumluCevap();
                }

                //!------------------------!
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    //couchdb veya pouchdb'nin _config'ina ulaşılıyor.
                    //----------------------------------------------
                    if (OrtElz.isMobileApp && srvNfo.Type != _enServerType.pouch_db)
                    {
                        // On mobile, CouchDB servers are not configured automatically; the user is
                        // told to create a user and password and connect again.
                        return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_serverConfig_serverWasNotSetUpProperly.Anx_NL() + enYazilar.couchdb_serverConfig_pleaseSetupUserAndPasswordAndConnectAgain.ToYazi());
                    }
                    else if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(enYazilar.couchdb_serverConfig_serverWasNotSetUpProperly.Anx_NL() + enYazilar.couchdb_serverConfig_qst_shouldWeAutoConfig.ToYazi()))
                    {
                        // Declining the prompt returns fnCiktiHata_OzelDurumDevamEdilmesin instead
                        // of a plain error message.
                        return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
                    }

                    // Each pair holds a relative config path (Key) and a setting value (Value).
                    // One of the two branches always runs here, because other server kinds
                    // returned earlier.
                    List<Ikili<string, string>> liste_ayarlar = null;
                    if (srvNfo.sluj_is_couchdb_3_1_x)
                        liste_ayarlar = await IcinCouchDb.fnAutoAyar_v3_1_x();
                    else if (srvNfo.sluj_is_pouchdb)
                        liste_ayarlar = IcinCouchDb.fnAutoAyar_PouchDb();

                    // The commands are sent in list order.
                    foreach (Ikili<string, string> birKomut in liste_ayarlar)
                    {
                        // Only the last command is sent with credentials. Earlier ones use
                        // whatever client is current: the anonymous one, unless the
                        // require_valid_user check replaced it.
                        if (UzantilarOrtak.IsLast(liste_ayarlar, birKomut))
                        {
                            client = new MyCouchServerClient(buBag.toServerConnInfo(true));
                        }

                        // Each command is a PUT to its path, with the value serialized as the JSON
                        // body.
                        var reqBirKomut = new HttpRequest(HttpMethod.Put, birKomut.Key);
                        reqBirKomut.SetJsonContent(HelperJson.Serialize(birKomut.Value, true));
                        response = await client.Connection.SendAsync(reqBirKomut);
                        // The first reply that is not 200 stops the loop and names the failing
                        // path. Commands sent before it are not undone.
                        if (response.StatusCode != HttpStatusCode.OK)
                            return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_serverConfig_failedToAutoConfigServer.Anx_NL() + birKomut.Key.Anx_NL() + response.StatusCode.ToString().Anx_NL() + SafeString(response.ReasonPhrase));
                    }
                }
                //-----------Bitti, couchdb veya pouchdb'nin _config'ina ulaşılanlar.
            }
            catch (Exception hata)
            {
                // Any exception from the steps above, including the prompt and the command list,
                // is reported as a connection failure tagged izinEmptyCredentials.
                return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_couldNotConnectToTheServer.Anx("izinEmptyCredentials".inBrackets().inProbel()).Anx_NL() + hata.Message);
            }
            //!------------------------!

            var dbConInfo = _fnVerOrtakDbConnectionInfo(buBag, withBasicAuth: false);
            // Reached after configuration, or when the config path did not answer 200. An
            // anonymous database GET must now fail with exactly 401.
            try
            {
                var db = new MyCouchClient(dbConInfo);
                GetDatabaseResponse otvet = await db.Database.GetAsync();
                // Success, or any status other than 401 (for example 404), means the database can
                // still be reached or probed without credentials, so this counts as authorization
                // not set up.
                if (otvet.IsSuccess || otvet.StatusCode != HttpStatusCode.Unauthorized)
                    return _IslemSonucu.fnCiktiHata(enYazilar.couchdb_serverConfig_error_serversAuthorizationHasNotBeenSetUp.Anx_NL() + enYazilar.couchdb_firstCreateUserAndPasswordOnTheServer.ToYazi());
            }
            catch (Exception hata)
            {
                // A thrown exception here, such as a timeout, is reported as a database connection
                // failure, not as an authorization problem.
                return _IslemSonucu.fnCiktiHata(enYazilar.server_couldntconnecttodatabase.Anx("izinEmptyCredentials".inBrackets().inProbel()).Anx_NL() + hata.Message);
            }
            #endregion

            // Success is returned only when the anonymous database request was refused with 401.
            return _IslemSonucu.verOlumluCevap();
        }
        #endregion

        #region backup_restore_ilgili eylemler
        /// <summary>
        /// Shared connection bag. It is null until assigned. verKliyent falls back to it when no
        /// bag is passed, and the backup reads it directly, so it has to be set before either is
        /// used.
        /// </summary>
        public static YY.kayitli_CouchBag bagBu { get; set; } = null;

        /// <summary>
        /// Writes the database's change feed into a ZIP chosen by the user. The feed is read 1000
        /// rows at a time on a background task. Each page is filtered by _filtreleGelenObjeleri,
        /// and each non-empty page becomes one numbered JSON entry. An info entry holding
        /// Kesh.nfoDbUniqueId is added last. do_deleteGaralamalar is passed to the filter as its
        /// skipGaralamalary flag.
        /// </summary>
        public static async Task fnYedekleBazany(bool do_deleteGaralamalar)
        {
            #region ust
            var tiau_dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_ZIP();
            // A null file target ends the method before anything is refreshed or written.
            if (tiau_dosya_adi == null)
                return;

            // The cache is refreshed first, and a result that calls for a halt stops the backup.
            _IslemSonucu barlag = await Kesh.doRefreshCache(do_RefllectTheChanges: true);

            if (await barlag.isHaltProcessingNeeded(true))
                return;

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            // The license check runs after the file is chosen and before any data is read; a
            // failure shows the license message and stops.
            barlag = await Isl_Ortak.Lisans.fnKontrolEtLisansi(false);
            if (barlag.IsFailure)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.common_error_licenseKeyIsNotFoundKeyIsMandatoryForThisOperation).isHaltProcessingNeeded(true);
                return;
            }

            string msj_temel = enYazilar.server_restoreBackup_atiyaclykDoredilyar.ToYazi();

            #endregion
            // The reporter is taken before Task.Run, so the background loop reports progress
            // through it.
            IProgress<string> _progressReporter = OrtElz.verIProgressReporter;
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(msj_temel);
            barlag = await Task.Run(async () =>
            {
                try
                {
                    using (Stream fs = await tiau_dosya_adi.OpenWriteAsync())
                    {
                        // leaveOpen is true, so disposing the archive writes its directory into fs
                        // without closing it; the stream is then flushed and closed by the code
                        // after it.
                        using (ZipArchive arhiw = new(fs, ZipArchiveMode.Create, true))
                        {
                            var db = bagBu.getServerBu();

                            int toTakeNumber = 1000;
                            // The first request passes BOSH as the since value. Every later
                            // request passes the Seq of the last row returned.
                            string changes_Since = OrtElz.BOSH;

                            int sayac = 1;
                            List<JObject> liste = null;
                            while (true)
                            {
                                // A failed page returns the failure from the task; the using
                                // blocks still close the archive and the stream with the pages
                                // written so far.
                                var baras = await db.tryGetChanges(changes_Since, toTakeNumber);
                                if (baras.IsFailure)
                                    return baras;
                                var _lst1 = baras.fnGetTag<List<ChangesResponse<string>.Row>>();
                                // An empty page ends the loop; this is the only normal exit.
                                if (_lst1.isYokElemanBunda())
                                    break;

                                // The sequence comes from the unfiltered page, so rows dropped by
                                // the filter are still passed over on the next request.
                                changes_Since = _lst1.Last().Seq;

                                liste = _lst1.Select(bir =>
                                {
                                    return bir.IncludedDoc.parse_to_JObject();
                                }).ToList();

                                liste = _filtreleGelenObjeleri(liste, do_deleteGaralamalar, false);
                                // A page whose rows are all filtered out writes no entry and does
                                // not advance sayac, so entry numbers stay consecutive.
                                if (liste.isYokElemanBunda())
                                    continue;

                                // Example: sayac 12 gives "000012" followed by EXTEN_JSON. Past
                                // six digits the name simply grows longer.
                                string filename = OrtElz.BOSH + sayac.ToString().PadLeft(6, '0') + OrtElz.EXTEN_JSON;
                                sayac += 1;

                                Helper_Zip.Ekle_Arhiwe(filename, arhiw, liste.JsonSerialize(false));
                                // The progress text shows the first 15 characters of the current
                                // sequence and sayac - 1, the number of entries written so far.
                                _progressReporter.Report(msj_temel.Anx_NL() + enYazilar.server_restoreBackup_okaldiSinceYaniBolekNo.formatla(changes_Since.ilkBuncaKarakter(15, true), sayac - 1));
                            }

                            // The info entry is written after the loop, so it is the last entry in
                            // the archive.
                            Helper_Zip.Ekle_Arhiwe(OrtElz.filename_infoOnemli, arhiw, Kesh.nfoDbUniqueId.JsonSerialize(false));
                        }
                        fs.Flush();
                        fs.Dispose();
                    }
                    return _IslemSonucu.verOlumluCevap();
                }
                catch (Exception hata)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.server_restoreBackup_atiyaclygyFaylaYazdyrmakBashartmady.ToYazi() + OrtElz.NEWLINE_DOUBLE + hata.Message);
                }
            });
            _IslemSonucu araSonuc = barlag;
            // isHaltProcessingNeeded handles the result first; the confirmation box appears only
            // on success.
            await araSonuc.isHaltProcessingNeeded(true);
            if (araSonuc.IsSuccess)
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(enYazilar.server_restoreBackup_atiyaclykKopiyaDoredildi.ToYazi());
        }

        /// <summary>
        /// Returns the incoming documents to keep, in order, as the same JObject instances. Design
        /// documents, documents without a type and skip-listed types are dropped. Encrypted
        /// documents (type prohibit_legacy) are matched by the number in dokuman_type2020. Garalama
        /// documents can be limited to active ones and waka documents dropped, according to the two
        /// flags.
        /// </summary>
        public static List<JObject> _filtreleGelenObjeleri(List<JObject> setirlerGelen, bool skipGaralamalary, bool skipWakalary)
        {
            #region ust
            string tip_garalama = BazDbInfo.verEntityInfo<GaralamaFaktura>().CloudType;
            long tip_garalama_yeni = BazDbInfo.verEntityInfo<GaralamaFaktura>().YeniCloudType;
            string tip_waka = BazDbInfo.verEntityInfo<Waka>().CloudType;
            long tip_waka_yeni = BazDbInfo.verEntityInfo<Waka>().YeniCloudType;
            string prohibit_legacy = TipCloud.x_toProhibitUnencrypted;

            List<string> lst_tipler_esgecilecek = lstObjectTypesToSkipForBackup;

            List<JObject> _yenListe = [];
            setirlerGelen.ForEach(gelenBir =>
            {
                // Documents whose id starts with the design-document prefix never enter a backup.
                if (SafeString(gelenBir[ForCouchDb.FLD._id]).StartsWith(ForCouchDb._Id_DesignDoc_Prefix))
                    return;
                var ciktiTipi = BOSH;
                if (gelenBir.isVarField(ForCouchDb.FLD.dokuman_tipi))
                    ciktiTipi = SafeString(gelenBir[ForCouchDb.FLD.dokuman_tipi]);

                if (ciktiTipi == BOSH)
                    return;

                JObject _jo = gelenBir;
                // Encrypted documents carry prohibit_legacy as their outer type and the entity's
                // number in dokuman_type2020. A missing or non-numeric number leaves the type
                // unchanged.
                if (ciktiTipi == prohibit_legacy)
                {
                    if(gelenBir.isVarField(ForCouchDb.FLD.dokuman_type2020))
                    if(long.TryParse(SafeString(gelenBir[ForCouchDb.FLD.dokuman_type2020]), out long digitType))
                    {
                        // The skip list holds numeric types as text, which is why the number is
                        // compared through ToString.
                        if (lst_tipler_esgecilecek.Contains(digitType.ToString()))
                        {
                            return;
                        }

                        // Without skipGaralamalary the outer type stays prohibit_legacy, and the
                        // document is kept by the final else branch without being decrypted.
                        if (skipGaralamalary && digitType == tip_garalama_yeni)
                        {
                            var _gelenId = SafeString(_jo[ForCouchDb.FLD._id]);

                            // Newtonsoft's explicit byte[] conversion reads the load field as
                            // bytes before decryption.
                            byte[] gelenLoad = (byte[])_jo[ForCouchDb.FLD.dokuman_load];
                            string gelenLoadHash = SafeString(_jo[ForCouchDb.FLD.dokuman_loadHash].ToString());
                            try
                            {
                                // The decrypted text is used only if its SHA-256 equals the stored
                                // hash. On a mismatch, or on any exception (which is swallowed),
                                // the type stays prohibit_legacy and the document is kept.
                                string decryptedDataGelen = Helper_Crypt.AES_Decrypt(Helper_Crypt.verKeyForDto(_gelenId), gelenLoad);
                                if (decryptedDataGelen.fnSha256Hash() == gelenLoadHash)
                                {
                                    _jo = decryptedDataGelen.parse_to_JObject();
                                    ciktiTipi = tip_garalama;
                                }
                                    
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else if (skipWakalary && digitType == tip_waka_yeni)
                        {
                            // Waka numbers are relabelled without decryption. This branch runs
                            // only when skipWakalary is set, so these documents are then dropped.
                            ciktiTipi = tip_waka;
                        }
                    }
                }

                if (lst_tipler_esgecilecek.Contains(ciktiTipi))
                {
                    return;
                }
                else
                {
                    // For plain garalama documents _jo is the document itself; for encrypted ones
                    // it is the decrypted copy.
                    if (ciktiTipi == tip_garalama) //Garalamalar
                    {
                        if (skipGaralamalary)
                        {
                            // The status is read from the decrypted copy when there is one, but
                            // gelenBir, the form as received, is what enters the list.
                            var _ulasit = _jo.ToObject<_TemelObje_02_Id>();
                            if (_ulasit.fnStatus_IsActive())
                                _yenListe.Add(gelenBir);
                        }
                        else
                            _yenListe.Add(gelenBir);

                        
                    }
                    else if (ciktiTipi == tip_waka)
                    {
                        if (!skipWakalary)
                            _yenListe.Add(gelenBir);
                    }
                    else
                    {
                        // Every other type, including encrypted documents left with type
                        // prohibit_legacy, is kept.
                        _yenListe.Add(gelenBir);
                    }
                }
            });

            #endregion

            #region ara
            return _yenListe;
            #endregion
        }
        #endregion



        #region alt eylemler
        /// <summary>
        /// Builds a new list on each read, holding both the string CloudType and the numeric
        /// YeniCloudType as text for each of three entity types. This lets one Contains check serve
        /// both plain and encrypted documents.
        /// </summary>
        public static System.Collections.Generic.List<string> lstObjectTypesToSkipForBackup
        {
            get
            {
                return
                    [
                        BazDbInfo.verEntityInfo<BuyrukUrunuHazirla>().CloudType,
                        BazDbInfo.verEntityInfo<BuyrukUrunuHazirla>().YeniCloudType.SafeString(),
                        BazDbInfo.verEntityInfo<zLegacy_Takibat_LogGirisCikisPrograma>().CloudType,
                        BazDbInfo.verEntityInfo<zLegacy_Takibat_LogGirisCikisPrograma>().YeniCloudType.SafeString(),
                        BazDbInfo.verEntityInfo<zLegacy_yCustomExport_Urun>().CloudType,
                        BazDbInfo.verEntityInfo<zLegacy_yCustomExport_Urun>().YeniCloudType.SafeString()
                    ];
            }
        }

        public static YY.kayitli_CouchBag verBag_FromURL(string url)
        {
            #region ust
            YY.kayitli_CouchBag ciktiBag = new YY.kayitli_CouchBag();
            try
            {
                Uri uri = new Uri(url);
                // Any exception, including an invalid URL or user info without a colon, is written
                // to the console. The bag is then returned with whatever fields were set before
                // the exception.
                string[] kisimlar = SafeString(uri.UserInfo).Split(':');

                if (uri.Segments.Length > 2)
                {
                    ciktiBag.DbName = SafeString(uri.Segments[2]);
                    ciktiBag.HostComputer = uri.Scheme + "://" + uri.Authority + uri.Segments[0] + uri.Segments[1];
                }
                else
                {
                    ciktiBag.DbName = SafeString(uri.Segments.Last());
                    ciktiBag.HostComputer = uri.Scheme + "://" + uri.Authority + uri.Segments[0];
                };

                ciktiBag.sluj_User = SafeString(kisimlar[0]);
                ciktiBag.sluj_Password = SafeString(kisimlar[1]);
            }
            catch (Exception hata)
            {
                Console.WriteLine(hata.Message);
            }

            #endregion
            return ciktiBag;
        }

        /// <summary>
        /// Builds a database client from a full database URL. Exceptions from fnDecostructUrl reach
        /// the caller. The timeout defaults to 60 seconds, and zero or less means no timeout.
        /// </summary>
        public static MyCouchClient verKliyent_FromUrl(string url, long timeoutMilliseconds = 60000)
        {
            #region ust
            var (address, dba) = fnDecostructUrl(url);
            // No credentials are added here: the URL's own user info (user:password@) is sent as
            // basic authentication by the client's connection.
            var dbInfo = _fnVerOrtakDbConnectionInfo(address, dba, BOSH, BOSH, timeoutMilliseconds);
            return new MyCouchClient(dbInfo);
            #endregion
        }

        public static (string address, string dbName) fnDecostructUrl(string url)
        {
            #region ust
            url = SafeString(url);
            if (url.EndsWith("/"))
                url = url.Substring(0, url.Length - 1);

            int t = url.LastIndexOf('/');
            if (t < 0)
            {
                throw new Exception("Couldn't get db name from URL");
            }

            var _dbName = SafeString(url.Substring(t + 1));

            if (_dbName == BOSH)
            {
                throw new Exception("empty dbName in URL");
            }

            var _address = SafeString(url.Substring(0, t));
            if (_address == BOSH)
            {
                throw new Exception("empty address in URL");
            }
            #endregion
            return (_address, _dbName);
        }

        public static string fnGetAddressFromRemoteDbConStr(string url)
        {
            #region ust
            url = SafeString(url).ToLowerInvariant();

            var ciktiString = enYazilar.other_category_qstMarksUnknown.ToYazi();
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                try
                {
                    if (Uri.TryCreate(url, UriKind.Absolute, out Uri uriResult))
                    {
                        string host = SafeString(uriResult.Host);
                        ciktiString = OrtElz.STRELKA_THEN + uriResult.Scheme + "://" + host;
                        // The path is added only for non-https URLs whose host starts with a
                        // digit.
                        if (host != BOSH && !SafeString(uriResult.Scheme).ToLower().EndsWith("https"))
                            if (OrtElz.Alphabets.ascii_digits.Contains(host[0]))
                                ciktiString += uriResult.LocalPath; //e.g: http://127.0.0.1/abcDatabase
                        // https replaces whatever label was built above.
                        if (SafeString(uriResult.Scheme).ToLower().Contains("https"))
                            ciktiString = OrtElz.STRELKA_THEN + "Internet";
                    }
                }
                catch (Exception)
                {

                }
            }
            #endregion
            return ciktiString;
        }

        /// <summary>
        /// Uses the given bag, or bagBu when none is passed, and always adds basic auth decrypted
        /// from the bag. The timeout defaults to 60 seconds, unlike the 12-second default of the
        /// helpers below.
        /// </summary>
        public static MyCouchClient verKliyent(YY.kayitli_CouchBag? bundan = null, long timeoutMilliseconds = 60000)
        {
            #region ust
            YY.kayitli_CouchBag _grk = bundan ?? bagBu;
            var dbInfo = _fnVerOrtakDbConnectionInfo(_grk, withBasicAuth: true, timeoutMilliseconds: timeoutMilliseconds);
            return new MyCouchClient(dbInfo);
            #endregion
        }

        /// <summary>
        /// The stored credentials are decrypted on every call; nothing is cached.
        /// </summary>
        static BasicAuthString ver_basicauthstring(YY.kayitli_CouchBag grkBag)
        {
            return ver_basicauthstring(Helper_Crypt.DecryptString(grkBag.Encrypted_User), Helper_Crypt.DecryptString(grkBag.Encrypted_Password));

        }

        static BasicAuthString ver_basicauthstring(string user, string pass)
        {
            return new BasicAuthString(user, pass);
        }

        /// <summary>
        /// BOSH is passed as user and password so the inner overload adds no auth; the bag's
        /// credentials are added only when withBasicAuth is true.
        /// </summary>
        static DbConnectionInfo _fnVerOrtakDbConnectionInfo(YY.kayitli_CouchBag buBag, bool withBasicAuth, long timeoutMilliseconds = 12000)
        {
            #region ust
            var dbInfo = _fnVerOrtakDbConnectionInfo(buBag.HostComputer, buBag.DbName, user: BOSH, pass: BOSH, timeoutMilliseconds: timeoutMilliseconds);
            if (withBasicAuth)
                dbInfo.BasicAuth = ver_basicauthstring(buBag);
            return dbInfo;
            #endregion
        }

        /// <summary>
        /// Server-level counterpart of _fnVerOrtakDbConnectionInfo, used by the root and config
        /// requests. With withBasicAuth false, no credentials are attached.
        /// </summary>
        static ServerConnectionInfo toServerConnInfo(this YY.kayitli_CouchBag buBag, bool withBasicAuth, long timeoutMilliseconds = 12000)
        {
            #region ust
            var dbInfo = _fnVerOrtakServerConnectionInfo(buBag.HostComputer, user: BOSH, pass: BOSH);
            if (withBasicAuth)
                dbInfo.BasicAuth = ver_basicauthstring(buBag);
            return dbInfo;
            #endregion
        }

        static DbConnectionInfo _fnVerOrtakDbConnectionInfo(string host_computer, string dbName, string user, string pass, long timeoutMilliseconds = 12000)
        {
            #region ust
            // Timeout rule: zero or less becomes -1 ms, which HttpClient treats as infinite; for
            // example 60000 becomes 60 seconds.
            var dbInfo = new DbConnectionInfo(host_computer, dbName);

            if (timeoutMilliseconds <= 0)
                dbInfo.Timeout = TimeSpan.FromMilliseconds(-1);
            else
                dbInfo.Timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

            user = SafeString(user);
            pass = SafeString(pass);
            // Basic auth is set only when both user and password differ from BOSH; a user without
            // a password gets no auth.
            if (user != BOSH && pass != BOSH)
                dbInfo.BasicAuth = ver_basicauthstring(user, pass);
            #endregion
            return dbInfo;
        }

        static ServerConnectionInfo _fnVerOrtakServerConnectionInfo(string host_computer, string user, string pass, long timeoutMilliseconds = 12000)
        {
            #region ust
            var dbInfo = new ServerConnectionInfo(host_computer);

            if (timeoutMilliseconds <= 0)
                dbInfo.Timeout = TimeSpan.FromMilliseconds(-1);
            else
                dbInfo.Timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

            user = SafeString(user);
            pass = SafeString(pass);
            if (user != BOSH && pass != BOSH)
                dbInfo.BasicAuth = ver_basicauthstring(user, pass);
            #endregion
            return dbInfo;
        }

        /// <summary>
        /// With no path the request targets the connection's base address, which is the server root
        /// for a server client; any path given is relative to that address.
        /// </summary>
        public static HttpRequest _fnRequest_Get(string? relativePath = null)
        {
            #region ust
            relativePath = SafeString(relativePath);

            if (relativePath == BOSH)
            {
                return new HttpRequest(HttpMethod.Get);
            }
            else
            {
                return new HttpRequest(HttpMethod.Get, relativePath);
            }
            #endregion
        }

        /// <summary>
        /// Same rules as _fnRequest_Get, for POST.
        /// </summary>
        public static HttpRequest _fnRequest_Post(string? relativePath = null)
        {
            #region ust
            relativePath = SafeString(relativePath);

            if (relativePath == BOSH)
            {
                return new HttpRequest(HttpMethod.Post);
            }
            else
            {
                return new HttpRequest(HttpMethod.Post, relativePath);
            }
            #endregion
        }

        /// <summary>
        /// Builds a view query with reduce off, documents included and the update sequence
        /// returned. A start key that parses as a long is sent as a number, so for example "42"
        /// becomes 42 and "007" becomes 7. Any other key is sent as a string, and an empty key
        /// leaves the start unset.
        /// </summary>
        public static QueryViewRequest _fnOlusturHayys_ForViewJenerik(string idDesignDoc, string nameOfView, string? startKey = null)
        {
            var chaq = new QueryViewRequest(idDesignDoc, nameOfView);

            chaq = chaq.Configure(x => x.Reduce(false));
            chaq = chaq.Configure(x => x.UpdateSeq(true));

            chaq = chaq.Configure(x => x.IncludeDocs(true));

            if (SafeString(startKey).notBosh())
            {
                if (long.TryParse(SafeString(startKey), out long degerLong))
                {
                    chaq = chaq.Configure(x => x.StartKey(degerLong));
                }
                else
                {
                    chaq = chaq.Configure(x => x.StartKey(SafeString(startKey)));
                }
            }

            return chaq;
        }
        #endregion

    }
}
