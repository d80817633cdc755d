/*
 * Runs an embedded EmbedIO web server that serves reports and cached objects from the local data
 * and accepts draft and cache-object uploads. It also keeps the button text, base URL and log list
 * that a view binds to. StartServer builds the server, with basic authentication when credentials
 * are set, and mounts the AishApiHttpController routes under url_postfix; StopServer disposes it,
 * and whether myServer is null decides which one StarOrStopSever calls. GET routes refresh the
 * cache, check the licence, run their query on a worker task and unwrap the _IslemSonucu into JSON
 * or a thrown HttpException. POST routes parse the body and hand it to fn_crud_transaction_object
 * or fn_crud_cache_object, which validate and then save. EmbedIO's Swan messages and the server's
 * own events reach lstLogMessages through a Serilog logger with an in-memory sink.
 */
using EmbedIO;
using EmbedIO.Authentication;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using Obnero.Ortak;
using Obnero.toHTTPendpoint;
using Is3.Dil;
using Raporlar = Is3.Islemler.Raporlar;
using Is3.Islemler;
using Is3.Tipler;
using SQLite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Is3.VMler
{
    /// <summary>
    /// The static Instance is overwritten by each new object, and AishSerilogSwanLogger writes
    /// through it, so Swan messages land in the list of the most recently constructed view model.
    /// </summary>
    public class vmHttpServer : vmBase
    {
        /// <summary>
        /// The running server, or null when stopped. StarOrStopSever, StartServer and the fault
        /// continuation in StartServer all decide what to do by reading it.
        /// </summary>
        private EmbedIO.IWebServer myServer;

        /// <summary>
        /// The passport row of the local database (its local unique id), as the database holds it.
        /// </summary>
        public static YerliDb.tbl_Passport LocalPassport
        {
            get
            {
                YerliDb.tbl_Passport netice = null;
                // The job looks the row up by the fixed RefId key and assigns it to netice; if the
                // job never assigns it, the getter returns the initial null.
                YerliDb.DoDatabaseJob(ses => netice = ses.Find<YerliDb.tbl_Passport>(YerliDb.tbl_Passport.RefId));
                return netice;
            }
        }

        /// <summary>
        /// Backing field for TextOfButton; it holds the start or stop label text.
        /// </summary>
        private string _TextOfButton;
        
        /// <summary>
        /// Built in the constructor with one sink that appends rendered lines to lstLogMessages;
        /// AishSerilogSwanLogger reaches it through Instance.
        /// </summary>
        private Logger Logger;
        
        
        /// <summary>
        /// First step of both CRUD paths. It rejects null, array and other non-object tokens, each
        /// with its own message. Only then does it refresh the cache, so later type and id lookups
        /// see current data. The token comes back as a JObject in the result's Tag. Example: a body
        /// of [ {...} ] stops at the array check, and no refresh happens.
        /// </summary>
        private static async Task<_IslemSonucu> _inner_check(JToken asil_gelen)
            {
            if (asil_gelen is null)
                {
                return _IslemSonucu.fnCiktiHata("Object couldn't be parsed, it is NULL");
                }
            if (asil_gelen.Type == JTokenType.Array)
                {
                return _IslemSonucu.fnCiktiHata("Array type is not valid for this endpoint, please use single object");
                }
            if (asil_gelen.Type != JTokenType.Object)
                {
                return _IslemSonucu.fnCiktiHata("Type of the object was not recognized, please use a valid json object");
                }

            //- firstly READ-DOWN the entire cache
            await Kesh.doRefreshCache();

            // The checks above leave only object tokens, so this conversion gets a JObject for
            // fnGetTag<JObject> to read back in the callers.
            JObject parsed = asil_gelen.ToObject<JObject>();
            return _IslemSonucu.verOlumluCevap().fnSetTag(parsed);
            }

            /// <summary>
            /// Handles POST /addnewdraft. The steps run in a fixed order: shape check, OBJECT_TYPE
            /// lookup, conversion of send2user from an HTTP id, then a per-type permission check,
            /// parse and save. Only Fatura and KassaHerekedi are saved. Any other recognised type
            /// reaches the final branch and is refused. The save result is returned unchanged, and
            /// AddNewDraft turns its Tag into id_of_new_draft.
            /// </summary>
            public static async Task<_IslemSonucu> fn_crud_transaction_object(JToken asil_gelen, string send2user)
            {
            _IslemSonucu ilk = await _inner_check(asil_gelen);
            if (ilk.IsFailure)
                {
                return ilk;
                }

            JObject parsed = ilk.fnGetTag<JObject>();

            // With the default fieldCanBeEmty of false, both a missing key and a value that
            // normalises to BOSH end the call here.
            ilk = vmHttpServer.fnTryGetField(parsed, "OBJECT_TYPE");
            if (ilk.IsFailure)
                {
                return ilk;
                }
            // The dictionary lookup below uses the lowercased text, so the case of the incoming
            // value only matters if the dictionary keys contain uppercase.
            string sOBJECT_TYPE = ilk.fnGetTag<string>().ToLowerInvariant();

            if (!BazDbInfo.dic_http_object_types_reversed.ContainsKey(sOBJECT_TYPE))
                {
                return _IslemSonucu.fnCiktiHata("This object type was not recognized: " + sOBJECT_TYPE);
                }

            // send2user comes from the query string and may be absent. It is normalised with
            // SafeString and then converted by fromHttpId for Terminal. A failed conversion ends
            // the call before any permission check or parsing.
            send2user = send2user.SafeString();
            ilk = _innerHttpClass.fromHttpId<Terminal>(send2user, "send2user");
            if (ilk.IsFailure)
                {
                return ilk;
                }
            send2user = ilk.fnGetTag<string>();

            // Permission flags are checked before the body is parsed, so a user without the right
            // gets the permission message even when the body is malformed.
            Type tipGaralanacak = BazDbInfo.dic_http_object_types_reversed[sOBJECT_TYPE];
            if (tipGaralanacak == typeof(Fatura))
                {
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_draftInvoice)
                    {
                    return _IslemSonucu.fnCiktiHata("This user have no permission for Crud (POST) of draft invoice");
                    }

                ilk = httpFatura.fnParse(parsed);
                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                Fatura bu_faktura = ilk.fnGetTag<Fatura>();

                return await Isl_Fatura.Ekle_GaralamaFaktura(enAppPart.Basga_HttpServer , bu_faktura, send2user, false);
                }
            else if (tipGaralanacak == typeof(KassaHerekedi))
                {
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_draftCashTransaction)
                    {
                    return _IslemSonucu.fnCiktiHata("This user have no permission for Crud (POST) of draft cash transaction");
                    }

                ilk = httpKassaHerekedi.fnParse(parsed);
                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                KassaHerekedi kasha_tek = ilk.fnGetTag<KassaHerekedi>();

                // The argument order differs from the invoice call: the object, then the draft
                // kind, the recipient and the app part last.
                return await vmKasa.Ekle_GaralamaKassa(kasha_tek, enTipGaralamanyn.Kassa_Garalama, send2user, enAppPart.Basga_HttpServer);
                }
            else
                {
                // Reached for types that are in dic_http_object_types_reversed but are neither
                // draft type. The message names the HTTP type names of the two accepted types.
                return _IslemSonucu.fnCiktiHata($"Only drafts of [{BazDbInfo.dic_http_object_types[typeof(Fatura)]}] or [{BazDbInfo.dic_http_object_types[typeof(KassaHerekedi)]}] can be parsed here");
                }
            }

        /// <summary>
        /// Insert (isAddingNewItem true, /insertcacheobject) or update (false, /updatecacheobject)
        /// of one cache object. Validation runs in this order: shape; OBJECT_TYPE;
        /// OBJECT_TYPE_NUMERIC equal to the entity's YeniCloudType; OBJECT_SCHEMA_VERSION not above
        /// ExpectedJsonVersion; _id and _rev; _isactive; emptiness of _id and _rev for inserts; the
        /// allow-list; then per-type permission, parse and save. The first failing step returns its
        /// own message. On success the result's Tag holds the saved object's Id.
        /// </summary>
        public static async Task<_IslemSonucu> fn_crud_cache_object(JToken asil_gelen, bool isAddingNewItem)
            {
            _IslemSonucu ilk = await _inner_check(asil_gelen);
            if (ilk.IsFailure)
                {
                return ilk;
                }

            JObject parsed = ilk.fnGetTag<JObject>();

            ilk = vmHttpServer.fnTryGetField(parsed, "OBJECT_TYPE");
            if (ilk.IsFailure)
                {
                return ilk;
                }
            string sOBJECT_TYPE = ilk.fnGetTag<string>().ToLowerInvariant();

            if (!BazDbInfo.dic_http_object_types_reversed.ContainsKey(sOBJECT_TYPE))
                {
                return _IslemSonucu.fnCiktiHata("This object type was not recognized: " + sOBJECT_TYPE);
                }
            BazDbInfo.EntityInfo enInfo = BazDbInfo.verEntityInfo(BazDbInfo.dic_http_object_types_reversed[sOBJECT_TYPE]);

            ilk = vmHttpServer.fnTryGetField(parsed, "OBJECT_TYPE_NUMERIC");
            if (ilk.IsFailure)
                {
                return ilk;
                }
            // The numeric type must parse as a long and equal YeniCloudType exactly. If
            // YeniCloudType were 7, then "7" and "07" both pass, because TryParse yields 7 for
            // each, while "7a" fails the parse.
            string sC_type = ilk.fnGetTag<string>();
            if (!long.TryParse(sC_type , out long iC_type) )
                {
                return _IslemSonucu.fnCiktiHata("Couldn't convert this OBJECT_TYPE_NUMERIC to integer: " + sC_type);
                }
            if (enInfo.YeniCloudType != iC_type )
                {
                return _IslemSonucu.fnCiktiHata($"OBJECT_TYPE_NUMERIC value of this type of object should be {enInfo.YeniCloudType}");
                }

            ilk = vmHttpServer.fnTryGetField(parsed, "OBJECT_SCHEMA_VERSION");
            if (ilk.IsFailure)
                {
                return ilk;
                }
            // Only versions newer than the application expects are refused. With
            // ExpectedJsonVersion 3, versions 1 to 3 pass and 4 fails.
            string sOBJECT_SCHEMA_VERSION = ilk.fnGetTag<string>();
            if (!long.TryParse(sOBJECT_SCHEMA_VERSION, out long iOBJECT_SCHEMA_VERSION))
                {
                return _IslemSonucu.fnCiktiHata("Couldn't convert this OBJECT_SCHEMA_VERSION to integer: " + sOBJECT_SCHEMA_VERSION);
                }
            if (enInfo.ExpectedJsonVersion < iOBJECT_SCHEMA_VERSION)
                {
                return _IslemSonucu.fnCiktiHata($"This version of the application expects at most version {enInfo.ExpectedJsonVersion} of the OBJECT_SCHEMA_VERSION for this object type" );
                }

            // Both keys must be present either way. For inserts the values may normalise to BOSH;
            // for updates they must not.
            ilk = vmHttpServer.fnTryGetField(parsed, "_id", isAddingNewItem);
            if (ilk.IsFailure)
                {
                return ilk;
                }
            string sId = ilk.fnGetTag<string>();

            ilk = vmHttpServer.fnTryGetField(parsed, "_rev", isAddingNewItem);
            if (ilk.IsFailure)
                {
                return ilk;
                }
            string sRev = ilk.fnGetTag<string>();

            // Aktif is only the initial value. _isactive must be present as a key but may be
            // empty, and whatever fromStrStatus returns replaces this value; a null result ends
            // the call.
            long iIsActive = YrdStrFormat.Degeri(enObjeStatusu.Aktif);
            ilk = vmHttpServer.fnTryGetField(parsed, "_isactive", false);
            if (ilk.IsFailure)
                {
                return ilk;
                }
            string sIsActive = ilk.fnGetTag<string>();
            var olStat = Obnero.ExternalReporting.Utils.SttsObj.fromStrStatus(sIsActive);
            if (!olStat.HasValue)
                {
                return _IslemSonucu.fnCiktiHata($"[_isactive] couldn't be parsed, it has to be on of [{Obnero.ExternalReporting.Utils.SttsObj.active} , {Obnero.ExternalReporting.Utils.SttsObj.deleted} , {Obnero.ExternalReporting.Utils.SttsObj.inactive} , {Obnero.ExternalReporting.Utils.SttsObj.invalid}]");
                }
            // Only the update branches apply this status. Inserts ignore it and call
            // fnStatus_MakeActive on the parsed object instead.
            iIsActive = olStat.Value;

            // An insert must arrive with both _id and _rev equal to BOSH. Updates skip these two
            // checks, because their values were already required to be non-empty.
            if (sId !=  OrtElz.BOSH & isAddingNewItem)
                {
                return _IslemSonucu.fnCiktiHata("When inserting new object [_id] has to be empty");
                }
            if (sRev != OrtElz.BOSH & isAddingNewItem)
                {
                return _IslemSonucu.fnCiktiHata("When inserting new object [_rev] has to be empty");
                }

            _IslemSonucu sonuc;

            // The types that may be written here. Their HTTP names form the refusal message, and a
            // type outside this list is refused before any permission flag is read.
            var lstSupOkTypes = new List<Type>()
            {
            typeof(Olcu_Birimi),
            typeof(Hesap),
            typeof(Depo),
            typeof(Walyuta),
            typeof(Urun),
            typeof(Kontragent),
            };
            // The HTTP type names are joined with OrtElz.VIRGUL for the message returned when a
            // type is not allowed.
            string txtOkStps = lstSupOkTypes.Select(tek => BazDbInfo.dic_http_object_types[tek]).BirlestirToString(OrtElz.VIRGUL);

            // One failure result prepared in advance. Every update branch returns it when the
            // stored revision differs from the client's _rev; returning it writes nothing.
            sonuc = _IslemSonucu.fnCiktiHata("_rev doesn't match the current _rev of the object");

            if (!lstSupOkTypes.Contains(enInfo.RealType))
                {
                return _IslemSonucu.fnCiktiHata("Only these object types can be inserted or update through this API: " + txtOkStps);
                }
            // Every branch follows one pattern: permission flag, type parser given sId and the
            // body, then either activate plus Ekle, or set status, compare revisions and Degistir.
            // Hesap, Depo, Urun and Kontragent updates also check that the terminal is not barred
            // from that object; Olcu_Birimi and Walyuta updates do not.
            if (enInfo.RealType == typeof(Olcu_Birimi))
                {
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_olcu)
                    {
                    return _IslemSonucu.fnCiktiHata("This user have no permission for Crud (POST) of measure");
                    }

                // sId is passed together with the body. For inserts, the checks above have already
                // required it to be BOSH.
                ilk = httpOlcu.fnParse(sId, parsed);
                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                Olcu_Birimi bu_olcu_birimi = ilk.fnGetTag<Olcu_Birimi>();

                if (isAddingNewItem)
                    {
                    bu_olcu_birimi.fnStatus_MakeActive();
                    ilk = await Isl_Ortak.Ekle(enAppPart.Basga_HttpServer, bu_olcu_birimi );
                    }
                else
                    {
                    // The status is set on the parsed object before the revision check, so on a
                    // mismatch the object is changed in memory but nothing is saved.
                    bu_olcu_birimi.StatusIsAktif = iIsActive;
                    // Optimistic concurrency check. The object's dokuman_rev, converted with
                    // toHttpId, must equal the client's _rev exactly. A client holding an older
                    // revision gets the mismatch error and no write happens.
                    if ( bu_olcu_birimi.dokuman_rev.SafeString().toHttpId() != sRev.SafeString() )
                        {
                        ilk = sonuc;    // without changing anything I can just return it and not doscus anything else
                        }
                    else
                        {
                        ilk = await Isl_Ortak.Degistir( enAppPart.Basga_HttpServer, bu_olcu_birimi );
                        }
                    }

                if (ilk.IsSuccess)
                    {
                    // On success the Tag becomes the internal Id. The controller converts it with
                    // toHttpId before returning it as id_of_new_draft.
                    ilk.Tag = bu_olcu_birimi.Id;
                    }
                }
            else if (enInfo.RealType == typeof(Hesap))
                {
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_defter)
                    {
                    return _IslemSonucu.fnCiktiHata("This user have no permission for Crud (POST) of book");
                    }

                ilk = httpDefter.fnParse(sId, parsed);
                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                Hesap defter_hesabi = ilk.fnGetTag<Hesap>();

                if (isAddingNewItem)
                    {
                    defter_hesabi.fnStatus_MakeActive();
                    ilk = await Isl_Ortak.Ekle(enAppPart.Basga_HttpServer, defter_hesabi);
                    }
                else
                    {
                    // The barred check applies only to updates. A terminal barred from a book
                    // cannot change it, but it can still add new books.
                    bool izinli = !(OrtElz.terminalCur.sluj_isYasak <Hesap>(defter_hesabi.Id));
                    if (!izinli)
                        {
                        ilk = _IslemSonucu.fnCiktiHata("This book is forbidden for this user");
                        }
                    else
                        {
                        defter_hesabi.StatusIsAktif = iIsActive;
                        if (defter_hesabi.dokuman_rev.SafeString().toHttpId() != sRev.SafeString())
                            {
                            ilk = sonuc;    // without changing anything I can just return it and not doscus anything else
                            }
                        else
                            {
                            ilk = await Isl_Ortak.Degistir(enAppPart.Basga_HttpServer, defter_hesabi);
                            }
                        }
                    }

                if (ilk.IsSuccess)
                    {
                    ilk.Tag = defter_hesabi.Id;
                    }
                }
            else if (enInfo.RealType == typeof(Depo))
                {
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_depo)
                    {
                    return _IslemSonucu.fnCiktiHata("This user have no permission for Crud (POST) of warehouse");
                    }

                ilk = httpAmbar.fnParse(sId, parsed);
                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                Depo bu_depo = ilk.fnGetTag<Depo>();

                if (isAddingNewItem)
                    {
                    bu_depo.fnStatus_MakeActive();
                    ilk = await Isl_Ortak.Ekle(enAppPart.Basga_HttpServer, bu_depo);
                    }
                else
                    {
                    // Same rule as for books: a barred warehouse cannot be updated through this
                    // API.
                    bool izinli = !(OrtElz.terminalCur.sluj_isYasak<Depo>(bu_depo.Id));
                    if (!izinli)
                        {
                        ilk = _IslemSonucu.fnCiktiHata("This warehouse is forbidden for this user");
                        }
                    else
                        {
                        bu_depo.StatusIsAktif = iIsActive;
                        if (bu_depo.dokuman_rev.SafeString().toHttpId() != sRev.SafeString())
                            {
                            ilk = sonuc;    // without changing anything I can just return it and not doscus anything else
                            }
                        else
                            {
                            ilk = await Isl_Ortak.Degistir(enAppPart.Basga_HttpServer, bu_depo);
                            }
                        }
                    }

                if (ilk.IsSuccess)
                    {
                    ilk.Tag = bu_depo.Id;
                    }
                }
            else if (enInfo.RealType == typeof(Walyuta))
                {
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_dovuz)
                    {
                    return _IslemSonucu.fnCiktiHata("This user have no permission for Crud (POST) of currency");
                    }

                ilk = httpWalyuta.fnParse(sId, parsed);
                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                Walyuta walyuta = ilk.fnGetTag<Walyuta>();

                if (isAddingNewItem)
                    {
                    walyuta.fnStatus_MakeActive();
                    ilk = await Isl_Ortak.Ekle(enAppPart.Basga_HttpServer, walyuta);
                    }
                else
                    {
                    // Currencies get no barred-object check, only the permission flag and the
                    // revision match.
                    walyuta.StatusIsAktif = iIsActive;
                    if (walyuta.dokuman_rev.SafeString().toHttpId() != sRev.SafeString())
                        {
                        ilk = sonuc;    // without changing anything I can just return it and not doscus anything else
                        }
                    else
                        {
                        ilk = await Isl_Ortak.Degistir(enAppPart.Basga_HttpServer, walyuta);
                        }
                    }

                if (ilk.IsSuccess)
                    {
                    ilk.Tag = walyuta.Id;
                    }
                }
            else if (enInfo.RealType == typeof(SkuExtender))
                {
                return _IslemSonucu.fnCiktiHata("sku_extender is not allowed for CRUD");
                }
            else if (enInfo.RealType == typeof(Urun))
                {
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_urun)
                    {
                    return _IslemSonucu.fnCiktiHata("This user have no permission for Crud (POST) of product");
                    }

                ilk = httpUrun.fnParse(sId, parsed);
                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                Urun urun = ilk.fnGetTag<Urun>();

                if (isAddingNewItem)
                    {
                    urun.fnStatus_MakeActive();
                    ilk = await Isl_Ortak.Ekle(enAppPart.Basga_HttpServer, urun);
                    }
                else
                    {
                    // A product the current terminal is barred from is refused before its status
                    // is touched.
                    bool izinli = !(OrtElz.terminalCur.sluj_isYasak<Urun>(urun.Id));
                    if (!izinli)
                        {
                        ilk = _IslemSonucu.fnCiktiHata("This product is forbidden for this user");
                        }
                    else
                        {
                        urun.StatusIsAktif = iIsActive;
                        if (urun.dokuman_rev.SafeString().toHttpId() != sRev.SafeString())
                            {
                            ilk = sonuc;    // without changing anything I can just return it and not doscus anything else
                            }
                        else
                            {
                            ilk = await Isl_Ortak.Degistir(enAppPart.Basga_HttpServer, urun);
                            }
                        }
                    }

                if (ilk.IsSuccess)
                    {
                    ilk.Tag = urun.Id;
                    }
                }
            else if (enInfo.RealType == typeof(Kontragent))
                {
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_musteri)
                    {
                    return _IslemSonucu.fnCiktiHata("This user have no permission for Crud (POST) of customer");
                    }

                ilk = httpKAgent.fnParse(sId, parsed);
                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                Kontragent kontragent_hesabi = ilk.fnGetTag<Kontragent>();

                if (isAddingNewItem)
                    {
                    kontragent_hesabi.fnStatus_MakeActive();
                    ilk = await Isl_Ortak.Ekle(enAppPart.Basga_HttpServer, kontragent_hesabi);
                    }
                else
                    {
                    // The same barred check applies to customers, using sluj_isYasak for
                    // Kontragent.
                    bool izinli = !(OrtElz.terminalCur.sluj_isYasak<Kontragent>(kontragent_hesabi.Id));
                    if (!izinli)
                        {
                        ilk = _IslemSonucu.fnCiktiHata("This customer is forbidden for this user");
                        }
                    else
                        {
                        kontragent_hesabi.StatusIsAktif = iIsActive;
                        if (kontragent_hesabi.dokuman_rev.SafeString().toHttpId() != sRev.SafeString())
                            {
                            ilk = sonuc;    // without changing anything I can just return it and not doscus anything else
                            }
                        else
                            {
                            ilk = await Isl_Ortak.Degistir(enAppPart.Basga_HttpServer, kontragent_hesabi);
                            }
                        }
                    }

                if (ilk.IsSuccess)
                    {
                    ilk.Tag = kontragent_hesabi.Id;
                    }
                }

            // Returns the result of whichever branch ran: a failure message, the revision-mismatch
            // result, or the save result with its Tag set to the Id.
            return ilk;
            }

        /// <summary>
        /// Reads one field of the body as a normalised string and returns it in the Tag. A missing
        /// key always fails. A value whose SafeString form equals BOSH fails unless fieldCanBeEmty
        /// is true. Example: a present "_id" that normalises to BOSH passes for inserts and fails
        /// for updates.
        /// </summary>
        public static _IslemSonucu fnTryGetField(JObject gelen, string field_name, bool fieldCanBeEmty = false)
            {
            if (!gelen.ContainsKey(field_name))
                {
                return _IslemSonucu.fnCiktiHata("This object is missing field [" + field_name  +"]");
                }

            // The token is turned into text with SafeString, so numbers in the body come back as
            // their text and callers parse them again with long.TryParse.
            string temiz = (gelen[field_name]).SafeString();
            if (!fieldCanBeEmty && temiz == OrtElz.BOSH)
                {
                return _IslemSonucu.fnCiktiHata("This object's [" + field_name + "] is empty");
                }

            return _IslemSonucu.verOlumluCevap().fnSetTag(temiz);
            }

        /// <summary>
        /// Set by the constructor and null until the first object is built. AishSerilogSwanLogger
        /// reads it on every message.
        /// </summary>
        public static vmHttpServer Instance { get; set; }

        // version 
        public static string url_postfix => "/aish5/api/v1";
        /// <summary>
        /// Returned by GET /about and placed at the start of the BaseUrl text.
        /// </summary>
        public static string about_api => "aish5 HTTP API, v1.1 (2026-October-26)";


        #region binding values properties

        /// <summary>
        /// Each set raises the change notification, even when the value is unchanged.
        /// </summary>
        public string TextOfButton
            {
            get { return _TextOfButton; }
            set
                {
                _TextOfButton = value;
                OnPropertyChanged(nameof(TextOfButton));
                }
            }

        public string BaseUrl
            {
            get
                {
                string txtBindAddress = OrtElz.Baska.bindaddress_local;
                // Any bind setting other than bindaddress_global uses bindaddress_local. The "*"
                // host makes the listener prefix match every host name.
                if (Kesh.AyarBu.httpserver_bindaddress == OrtElz.Baska.bindaddress_global)
                    {
                    txtBindAddress = "*";
                    }
                return about_api + OrtElz.NEWLINE_DOUBLE + $"http://{txtBindAddress}:{Kesh.AyarBu.httpserver_port}" + url_postfix;
                }
            set
                {
                // the purpose of this property is to trigger notify
                OnPropertyChanged(nameof(BaseUrl));
                }
            }

        /// <summary>
        /// Filled only by InMemorySink, on the main thread. The private setter keeps the same
        /// collection object for the life of the view model.
        /// </summary>
        public ObservableCollection<string> lstLogMessages { get; private set; }

        #endregion binding values properties



        /// <summary>
        /// Connects the logger to lstLogMessages before anything can log, sets the start label and
        /// publishes this object as Instance. Building a second one replaces Instance, so Swan
        /// messages then go to the newer object's list.
        /// </summary>
        public vmHttpServer()
            {
            lstLogMessages = new ObservableCollection<string>();
            Logger = new LoggerConfiguration()
                .WriteTo.Sink(new InMemorySink(lstLogMessages))
                .CreateLogger();

            this.TextOfButton = enYazilar.httpserver_do_start.ToYazi();

            Instance = this;
            }


        /// <summary>
        /// Uses the same host and port logic as BaseUrl but without the about text or the postfix.
        /// This is the listener prefix; the routes are added under url_postfix when the server is
        /// built.
        /// </summary>
        private string _getBaseUrl()
            {
            string txtBindAddress = OrtElz.Baska.bindaddress_local;
            if (Kesh.AyarBu.httpserver_bindaddress == OrtElz.Baska.bindaddress_global)
                {
                txtBindAddress = "*";
                }
            return $"http://{txtBindAddress}:{Kesh.AyarBu.httpserver_port}";
            }

        /// <summary>
        /// A toggle driven only by myServer: null starts the server, and any other value stops it.
        /// </summary>
        public void StarOrStopSever()
            {
            if (myServer is null)
                {
                StartServer();
                }
            else
                {
                StopServer();
                }
            }

        /// <summary>
        /// Registers the Swan logger first, even when a server already runs, and then returns early
        /// in that case. Basic authentication is added only when both the user and the password
        /// differ from BOSH; if either is missing, the API is open. RunAsync is started but not
        /// awaited. myServer and the stop label are set at once, and a continuation that runs only
        /// on a fault undoes them.
        /// </summary>
        public void StartServer()
            {
            try
                {
                _doLoggerRegisterUnregister(true);
                if (this.myServer != null)
                    {
                    return;
                    }

                // Assigning null only fires the change notification, so bound text re-reads the
                // current settings.
                BaseUrl = null;

                string txt1 = Kesh.AyarBu.httpserver_basicauth_user.SafeString();
                string txt2 = Kesh.AyarBu.httpserver_basicauth_password.SafeString();

                EmbedIO.WebServer svr;

                if ( txt1 != OrtElz.BOSH && txt2 != OrtElz.BOSH )
                    {
                    // The authentication module is mounted at "/" and added before the Web API
                    // module, so it covers every route, /about included.
                    svr = new WebServer(o => o.WithUrlPrefix(_getBaseUrl()).WithMode(HttpListenerMode.EmbedIO))
                            .WithModule(new BasicAuthenticationModule("/").WithAccount(txt1 , txt2))
                            .WithWebApi(url_postfix, m => m.WithController<AishApiHttpController>());
                    }
                else
                    {
                    svr = new WebServer(o => o.WithUrlPrefix(_getBaseUrl()).WithMode(HttpListenerMode.EmbedIO))
                            .WithWebApi(url_postfix, m => m.WithController<AishApiHttpController>());

                    }


                // RunAsync returns a task that keeps running while the server listens, so it is
                // kept only for the fault continuation below.
                var runTask = svr.RunAsync();

                this.myServer = svr;
                TextOfButton = enYazilar.httpserver_do_stop.ToYazi();
                // Runs only when the run task faults: it logs the exception, then switches to the
                // main thread to update state and show the error.
                runTask.ContinueWith(t =>
                    {
                    Logger?.Error(t.Exception, "Attempted to start HTTP server");
                    OrtElz.OnAishPlatform.InvokeOnMainThread(() =>
                        {
                        // Comparing against svr makes sure a fault from an older server cannot
                        // clear or dispose a newer one started after a stop and restart.
                        if (this.myServer == svr)
                            {
                            this.myServer = null;
                            svr.Dispose();
                            TextOfButton = enYazilar.httpserver_do_start.ToYazi();
                            }
                        // The error display is started without being awaited, so the continuation
                        // does not wait for the user to dismiss it.
                        UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(t.Exception), bGosterHataMesj: true).ConfigureAwait(false);
                        });
                    }, TaskContinuationOptions.OnlyOnFaulted);
                }
            catch (Exception ex)
                {
                // Errors raised while the server is being set up are shown to the user and also
                // logged to the in-memory list.
                UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(ex) , bGosterHataMesj: true).ConfigureAwait(false);

                Logger?.Error(ex, "Attempted to start HTTP server");

                }
            }

        /// <summary>
        /// Adds or removes the Swan logger type that feeds EmbedIO's messages into Serilog. Any
        /// exception is caught and dropped, so starting and stopping continue either way.
        /// </summary>
        private void _doLoggerRegisterUnregister(bool doRegister)
            {
            try
                {
                if (doRegister)
                    {
                    Swan.Logging.Logger.RegisterLogger<AishSerilogSwanLogger>();
                    }
                else
                    {
                    Swan.Logging.Logger.UnregisterLogger<AishSerilogSwanLogger>();
                    }
                }
            catch (Exception)
                {

                }
            }

            /// <summary>
            /// Passes Swan log messages into the view model's Serilog logger. It holds no state of
            /// its own and reaches the logger through the static Instance, so nothing is written
            /// while Instance or its Logger is null.
            /// </summary>
            public class AishSerilogSwanLogger : Swan.Logging.TextLogger, Swan.Logging.ILogger, IDisposable
                {
                public void Dispose()
                    {
                    }
                /// <summary>
                /// GetOutputAndColor from TextLogger supplies the formatted text, and the colour is
                /// discarded. The Swan level is then mapped to a Serilog level.
                /// </summary>
                public void Log(Swan.Logging.LogMessageReceivedEventArgs logEvent)
                    {
                    (var atlanmis, _) = this.GetOutputAndColor(logEvent);

                    // Information is the fallback, so Info and any level not matched below are
                    // written as Information; Trace becomes Verbose.
                    LogEventLevel lvl = LogEventLevel.Information;
                    if (logEvent.MessageType == Swan.Logging.LogLevel.Error)
                        {
                        lvl = LogEventLevel.Error;
                        }
                    else if (logEvent.MessageType == Swan.Logging.LogLevel.Fatal)
                        {
                        lvl = LogEventLevel.Fatal;
                        }
                    else if (logEvent.MessageType == Swan.Logging.LogLevel.Debug)
                        {
                        lvl = LogEventLevel.Debug;
                        }
                    else if (logEvent.MessageType == Swan.Logging.LogLevel.Trace)
                        {
                        lvl = LogEventLevel.Verbose;
                        }
                    else if (logEvent.MessageType == Swan.Logging.LogLevel.Warning)
                        {
                        lvl = LogEventLevel.Warning;
                        }

                    vmHttpServer.Instance?.Logger?.Write(lvl , atlanmis);
                    }

                /// <summary>
                /// Starts at Info; the Log method above does not read it.
                /// </summary>
                public Swan.Logging.LogLevel LogLevel { get; set; } = Swan.Logging.LogLevel.Info;
                }



        /// <summary>
        /// Unregisters the Swan logger before the null check, so it runs even when no server is
        /// running. It then disposes the server, clears myServer and restores the start label. If
        /// RunAsync faults afterwards, the continuation's svr comparison fails because myServer is
        /// already null, so it does not dispose again.
        /// </summary>
        public void StopServer()
            {
            try
                {
                _doLoggerRegisterUnregister(false);

                if (this.myServer is null)
                    {
                    return;
                    }
                
                // myServer is cleared only after Dispose returns. If Dispose throws, the catch
                // below runs and myServer keeps the old server.
                this.myServer.Dispose();
                this.myServer = null;

                TextOfButton = enYazilar.httpserver_do_start.ToYazi();

                Logger?.Information("HTTP server was stopped");
                }
            catch (Exception ex)
                {
                // Passes ex.Message here, while StartServer passes the exception object itself.
                UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(ex.Message), bGosterHataMesj: true).ConfigureAwait(false);

                Logger?.Error(ex , "Attempted to stop HTTP server");
                }
            }

        /// <summary>
        /// Serilog sink that renders each event and appends the text to the bound collection,
        /// always through the main thread.
        /// </summary>
        public class InMemorySink : Serilog.Core.ILogEventSink
            {
            private ObservableCollection<string> lstToLog;
            
            /// <summary>
            /// Template used for each line: timestamp, level in brackets, then the message followed
            /// by any exception text.
            /// </summary>
            private readonly ITextFormatter _textFormatter = new Serilog.Formatting.Display.MessageTemplateTextFormatter("{Timestamp} [{Level}] {Message}{Exception}");
            
            public InMemorySink(ObservableCollection<string> bunaLogEyle)
                {
                lstToLog = bunaLogEyle;
                }
            
            /// <summary>
            /// Serilog's Emit is synchronous, so this is async void: it returns to Serilog at the
            /// await, before the line is in the list. A null event throws ArgumentNullException.
            /// </summary>
            public async void Emit(LogEvent logEvent)
                {
                if (logEvent == null)
                    {
                    throw new ArgumentNullException(nameof(logEvent));
                    }

                // The event is rendered into a StringWriter before switching threads, so the
                // main-thread callback only adds finished text.
                var renderSpace = new StringWriter();
                _textFormatter.Format(logEvent, renderSpace);
                
                // The add runs on the main thread because other code binds to the collection; the
                // null-conditional skips the add when no list was given.
                await OrtElz.OnAishPlatform.InvokeOnMainThread(() => lstToLog?.Add(renderSpace.ToString()));
                }
            }


        /// <summary>
        /// A failure result whose Tag carries a 404 HttpException with the id as its message.
        /// _process_netijani rethrows that Tag, so the client sees 404 and not a generic error.
        /// </summary>
        public static _IslemSonucu fnError_NotFound(string id)
            {
            return _IslemSonucu.fnCiktiHata(enYazilar.other_category_qstMarksUnknown.ToYazi() ).fnSetTag(new HttpException(System.Net.HttpStatusCode.NotFound, id));
            }
        /// <summary>
        /// Follows the same Tag pattern as fnError_NotFound, with a BadGateway status and a fixed
        /// message.
        /// </summary>
        public static _IslemSonucu fnError_OnlyCachObjectsOnThisEndpoint()
            {
            return _IslemSonucu.fnCiktiHata(enYazilar.other_category_qstMarksUnknown.ToYazi()).fnSetTag(new HttpException(System.Net.HttpStatusCode.BadGateway, "Only cache objects on this endpoint"));
            }



        /// <summary>
        /// Route paths below are relative to url_postfix. Report and cache routes first call
        /// _always_call, which refreshes the cache and enforces the licence; the description routes
        /// skip it. Each query runs inside Task.Run, is passed to Kesh.doRefreshCache(true, …), and
        /// its result is unwrapped by _process_netijani.
        /// </summary>
        public class AishApiHttpController : WebApiController
            {
            /// <summary>
            /// Needs no licence check and no cache refresh; it returns the about_api text.
            /// </summary>
            [Route(HttpVerbs.Get, "/about")]
            public string GetAbout()
                {
                return vmHttpServer.about_api;
                }


            /// <param name="customer_id">HTTP ID</param>
            [Route(HttpVerbs.Get, "/balancesofcustomers")]
            public async Task GetCustomersBalances([QueryField] string customer_id)
                {
                // customer_id narrows the report to one customer. When it is empty or missing, the
                // report covers every customer the terminal may see.
                await _always_call();

                List<http_ostatok_kagent> cevap = _process_netijani<List<http_ostatok_kagent>>(await Kesh.doRefreshCache(true, Task.Run(() => _get_ostatok_kags(customer_id))));

                await _write_response_json(this.HttpContext , this.Response, cevap);
                }
            /// <param name="book_id">HTTP ID</param>
            [Route(HttpVerbs.Get, "/balancesofbooks")]
            public async Task GetBooksBalances([QueryField] string book_id)
                {
                // book_id narrows the report to one book; otherwise it covers every book the
                // terminal is allowed.
                await _always_call();

                List<http_ostatok_depder> cevap = _process_netijani<List<http_ostatok_depder>>(await Kesh.doRefreshCache(true, Task.Run(() => _get_ostatok_depders(book_id))));

                await _write_response_json(this.HttpContext, this.Response, cevap);
                }

            /// <param name="product_id">HTTP ID</param>
            [Route(HttpVerbs.Get, "/stocksofproducts")]
            public async Task GetProductsStocks([QueryField] string product_id)
                {
                // product_id narrows the report to one product. Warehouses are always limited to
                // those the terminal is allowed.
                await _always_call();

                List<http_ostatok_urun> cevap = _process_netijani<List<http_ostatok_urun>>(await Kesh.doRefreshCache(true, Task.Run(() => _get_ostatok_uruns(product_id))));

                await _write_response_json(this.HttpContext, this.Response, cevap);
                }



            /// <summary>
            /// JToken.Parse runs on the raw body before any validation, so a body that is not JSON
            /// throws here instead of returning the 400 text. A failure answers with status 400 and
            /// the error text. A success answers with a serialised ae holding the new id and true.
            /// Both answers are written as text/plain.
            /// </summary>
            [Route(HttpVerbs.Post, "/addnewdraft")]
            public async Task AddNewDraft([QueryField] string send2user)
                {
                _IslemSonucu ilk = await fn_crud_transaction_object(JToken.Parse(await this.HttpContext.GetRequestBodyAsStringAsync()), send2user);

                string txtCevabim = "OK";
                if (ilk.IsFailure)
                    {
                    this.HttpContext.Response.StatusCode = 400;
                    txtCevabim = ilk.fnVerHataMesajini();
                    }
                else
                    {
                    txtCevabim = HelperJson.JsonSerialize(new ae<string, bool>(
                        id_of_new_draft: ilk.Tag.ToString().toHttpId(),
                        is_success: true), 
                        isDegilSadeJson: true);
                    }

                await _write_response_text(this.HttpContext, this.HttpContext.Response, txtCevabim);
                }

            /// <summary>
            /// Same reply handling as AddNewDraft; isAddingNewItem is true, so _id and _rev must
            /// normalise to BOSH.
            /// </summary>
            [Route(HttpVerbs.Post, "/insertcacheobject")]
            public async Task InsertCacheObject()
                {
                _IslemSonucu ilk = await fn_crud_cache_object(JToken.Parse(await this.HttpContext.GetRequestBodyAsStringAsync()), true);

                string txtCevabim = "OK";
                if (ilk.IsFailure)
                    {
                    this.HttpContext.Response.StatusCode = 400;
                    txtCevabim = ilk.fnVerHataMesajini();
                    }
                else
                    {
                    txtCevabim = HelperJson.JsonSerialize(new ae<string, bool>(
                        id_of_new_draft: ilk.Tag.ToString().toHttpId(),
                        is_success: true),
                        isDegilSadeJson: true);
                    }

                await _write_response_text(this.HttpContext, this.HttpContext.Response, txtCevabim);
                }

            /// <summary>
            /// Same reply handling; isAddingNewItem is false, so _id and _rev are required and the
            /// revision must match the stored one.
            /// </summary>
            [Route(HttpVerbs.Post, "/updatecacheobject")]
            public async Task UpdateCacheObject()
                {
                _IslemSonucu ilk = await fn_crud_cache_object(JToken.Parse(await this.HttpContext.GetRequestBodyAsStringAsync()), false);

                string txtCevabim = "OK";
                if (ilk.IsFailure)
                    {
                    this.HttpContext.Response.StatusCode = 400;
                    txtCevabim = ilk.fnVerHataMesajini();
                    }
                else
                    {
                    txtCevabim = HelperJson.JsonSerialize(new ae<string, bool>(
                        id_of_new_draft: ilk.Tag.ToString().toHttpId(),
                        is_success: true),
                        isDegilSadeJson: true);
                    }

                await _write_response_text(this.HttpContext, this.HttpContext.Response, txtCevabim);
                }


            /// <summary>
            /// Paging and single-id rules are described at _get_cachedobjects. Items carry
            /// _sequence_number values that the client can send back as since.
            /// </summary>
            [Route(HttpVerbs.Get, "/cachedobjects")]
            public async Task GetCachedObjects([QueryField] long? since, [QueryField] int? limit, [QueryField] string id)
                {
                await _always_call();

                List<object> cevap = _process_netijani<List<object>>(await Kesh.doRefreshCache (true , Task.Run(() => _get_cachedobjects(since , limit , id))));

                await _write_response_json(this.HttpContext , this.Response , cevap);
                }

            /// <summary>
            /// A missing with_items counts as false, so movement lines are included only when the
            /// client asks for them.
            /// </summary>
            [Route(HttpVerbs.Get, "/transactions")]
            public async Task GetTransactions([QueryField] long? since, [QueryField] int? limit, [QueryField] string id, [QueryField] bool? with_items)
                {
                await _always_call();

                bool ekleKalemleri = false;
                if (with_items.HasValue)
                    {
                    ekleKalemleri = with_items.Value;
                    }

                List<httpZarf> cevap = _process_netijani<List<httpZarf>>( await Kesh.doRefreshCache(true , Task.Run (() => _get_transactions(since, limit , id, ekleKalemleri))));

                await _write_response_json(this.HttpContext, this.Response, cevap);
                }

            /// <summary>
            /// Reports the row count and the highest sequence from the same query the
            /// cached-objects listing uses, with since and limit both 0.
            /// </summary>
            [Route(HttpVerbs.Get, "/cachedobjectsinfo")]
            public async Task GetCachedObjectsInfo()
                {
                await _always_call();

                // total_rows is the count plus one, and last_sequence is the largest key. With
                // five rows keyed 1 to 5, it reports 6 and 5. If the query returns no rows, Max
                // throws InvalidOperationException inside the database job.
                http_cache_info cevap = _process_netijani<http_cache_info>( await Kesh.doRefreshCache(true, Task.Run(() => 
                    {
                    http_cache_info info = new http_cache_info();
                    YerliDb.DoDatabaseJob(dCon =>
                        {
                        var qryx = Helper_Sqlite.QueryString_HttpCacheObjeleri(dCon, 0, 0);
                        List<Ikili<long, string>> allRowIds = dCon.Query<Ikili<long, string>>(qryx).ToList();
                        info.total_rows = allRowIds.LongCount() + 1;
                        info.last_sequence = allRowIds.Max(tek => tek.Key);
                        });
                    return _IslemSonucu.verOlumluCevap().fnSetTag(info);
                    })));

                await _write_response_json(this.HttpContext , this.Response , cevap);
                }


            /// <summary>
            /// No licence check or cache refresh here; the list comes straight from
            /// http_desc_fat_tip.fnGetAll.
            /// </summary>
            [Route(HttpVerbs.Get, "/description_invoice_types")]
            public async Task GetDescriptionInvoiceTypes()
                {
                List<http_desc_fat_tip> cevap = _process_netijani<List<http_desc_fat_tip>>(await Kesh.doRefreshCache(true, Task.Run(() =>
                {
                    return _IslemSonucu.verOlumluCevap().fnSetTag( http_desc_fat_tip.fnGetAll() );
                })));

                await _write_response_json(this.HttpContext, this.Response, cevap);
                }

            /// <summary>
            /// Same shape as the invoice-type route, using http_desc_kasa_tip.fnGetAll.
            /// </summary>
            [Route(HttpVerbs.Get, "/description_cashtransaction_types")]
            public async Task GetDescriptionCashTransactionTypes()
                {
                List<http_desc_kasa_tip> cevap = _process_netijani<List<http_desc_kasa_tip>>( await Kesh.doRefreshCache(true, Task.Run(() =>
                {
                    return _IslemSonucu.verOlumluCevap().fnSetTag( http_desc_kasa_tip.fnGetAll() );
                })));

                await _write_response_json(this.HttpContext, this.Response, cevap);
                }


            /// <summary>
            /// A failed licence check throws a 403 HttpException carrying the licence message, and
            /// EmbedIO answers with that status.
            /// </summary>
            private static async Task _lisans_kontrolu()
                {
                _IslemSonucu lisans_check = await Isl_Ortak.Lisans.fnKontrolEtLisansi(false);
                if (lisans_check.IsFailure)
                    {
                    throw new HttpException(HttpStatusCode.Forbidden, lisans_check.fnVerHataMesajini());
                    }
                }

            /// <summary>
            /// The cache is refreshed before the licence check; a licence failure stops the request
            /// before any query work starts.
            /// </summary>
            private static async Task _always_call()
                {
                // firstly READ-DOWN the entire `Kesh`
                await Kesh.doRefreshCache();
                await _lisans_kontrolu();
                }

            /// <summary>
            /// On failure, an HttpException in the Tag is rethrown, so EmbedIO answers with its
            /// status, such as 403 or 404. Any other failure becomes a plain Exception with the
            /// error text, which EmbedIO reports as a server error. On success the Tag is returned
            /// as T.
            /// </summary>
            private static T _process_netijani<T>(_IslemSonucu barlag)
                {
                if (barlag.IsFailure)
                    {
                    HttpException exct = barlag.fnGetTag<HttpException>();
                    if (!(exct is null))
                        {
                        throw exct;
                        }
                    throw new Exception(barlag.fnVerHataMesajini());
                    }
                return barlag.fnGetTag<T>();
                }

            /// <summary>
            /// Sets the JSON content type and writes the serialised object as UTF-8. The using
            /// block disposes the writer, which ends the response body.
            /// </summary>
            private static async Task _write_response_json(EmbedIO.IHttpContext HttpContext, EmbedIO.IHttpResponse Response, object toExport)
                {
                Response.ContentType = "application/json";
                using (var writer = HttpContext.OpenResponseText(Encoding.UTF8 , true, true))
                    {
                    await writer.WriteAsync(HelperJson.JsonSerialize(toExport , true));
                    }
                }

            /// <summary>
            /// Plain-text counterpart used by the POST routes for both success JSON and error text.
            /// Only the first boolean flag differs from the JSON writer.
            /// </summary>
            private static async Task _write_response_text(EmbedIO.IHttpContext HttpContext, EmbedIO.IHttpResponse Response, string toExport)
                {
                Response.ContentType = "text/plain";
                using (var writer = HttpContext.OpenResponseText(Encoding.UTF8 , false, true))
                    {
                    await writer.WriteAsync(toExport);
                    }
                }


            public AishApiHttpController()
                {

                }

            /// <summary>
            /// The permission flag is checked first, with the 403 carried in the Tag. An id narrows
            /// the report to one customer, but only if the cached object's exact runtime type is
            /// Kontragent. Customers barred for the current terminal are removed. For each
            /// remaining customer, only books in the allowed list with a non-zero balance are
            /// emitted, sorted by customer and then by book.
            /// </summary>
            private _IslemSonucu _get_ostatok_kags(string http_id)
                {
                string txtYasak = enYazilar.userPermissions_general_httpServer_allowGet_remainderOf_counteragent.ToYazi(true) ;
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Ostatok_Must)
                    {
                    return _IslemSonucu.fnCiktiHata(txtYasak).fnSetTag(new HttpException(System.Net.HttpStatusCode.Forbidden , txtYasak));
                    }

                http_id = http_id.SafeString();

                List<string> limit2this = new List<string> ();
                if (http_id != OrtElz.BOSH)
                    {
                    object obj = Kesh.Core.dic_http_id_to_object.fnGetVal(http_id);
                    if (obj is null || obj.GetType() != typeof(Kontragent))
                        {
                        return fnError_NotFound(http_id);
                        }
                    limit2this.Add((obj as _TemelObje_02_Id).Id);
                    }
                // limit2this holds the single internal id when an id was given and is empty
                // otherwise.
                var durums = Raporlar.YerliDbEnSon.fnHesapla_MustOstatok(limit2this , null );
                HashSet<string> hs_hasaplar = new HashSet<string>(Terminal.sluj_lst_izinli_hesaplar());
                // The keys are copied with ToList first, so entries can be removed from durums
                // while the loop runs.
                durums.Keys.ToList().ForEach(acar =>
                    {
                    if (Terminal.sluj_isYasakGecerliTerminalde<Kontragent>(acar))
                        {
                            durums.Remove(acar);
                        }
                    } );

                List<http_ostatok_kagent> cevap = new List<http_ostatok_kagent>();
                foreach (var kvp in durums)
                    {
                    Dictionary<string, decimal> dic = kvp.Value.dicDurumu;
                    dic.Keys.ToList().ForEach( defter =>
                    {
                        // Example: a customer with balances of 0 in book A and 12.5 in book B,
                        // both allowed, yields one row, for book B only.
                        if (hs_hasaplar.Contains(defter) && dic[defter] != decimal.Zero)
                            {
                            cevap.Add(new http_ostatok_kagent()
                                {
                                customer_id = kvp.Key.toHttpId(),
                                book_id = defter.toHttpId(),
                                balance_in_books_currency = dic[defter]
                                });
                            }
                        } );
                    }

                return _IslemSonucu.verOlumluCevap().fnSetTag(cevap.OrderBy(bir => bir.customer_id).ThenBy(bir => bir.book_id).ToList());
                }

            /// <summary>
            /// Same permission and id pattern as the customer report, but the cached object must be
            /// a Hesap. The result is keyed by book id, filtered to the terminal's allowed books,
            /// and sorted by book id.
            /// </summary>
            private _IslemSonucu _get_ostatok_depders(string http_id)
                {
                string txtYasak = enYazilar.userPermissions_general_httpServer_allowGet_remainderOf_book.ToYazi(true);
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Ostatok_Depder)
                    {
                    return _IslemSonucu.fnCiktiHata(txtYasak).fnSetTag(new HttpException(System.Net.HttpStatusCode.Forbidden, txtYasak));
                    }

                http_id = http_id.SafeString();

                List<string> limit2this = new List<string>();
                if (http_id != OrtElz.BOSH)
                    {
                    object obj = Kesh.Core.dic_http_id_to_object.fnGetVal(http_id);
                    if (obj is null || obj.GetType() != typeof(Hesap))
                        {
                        return vmHttpServer.fnError_NotFound(http_id);
                        }
                    limit2this.Add((obj as _TemelObje_02_Id).Id);
                    }

                // CouchNoId is passed when no id was given, and a single book's internal id when
                // one was.
                string defter_id = OrtElz.CouchNoId;
                if (limit2this.isVarElemanBunda())
                    {
                    defter_id = limit2this[0];
                    }
                var durums = Raporlar.YerliDbEnSon.fnHesapla_DefterOstatok (defter_id);

                HashSet<string> hs_hasaplar = new HashSet<string>(Terminal.sluj_lst_izinli_hesaplar());
                // A CouchNoId key in the result is removed, along with every book not in the
                // terminal's allowed list.
                if (durums.ContainsKey(OrtElz.CouchNoId))
                    {
                    durums.Remove(OrtElz.CouchNoId);
                    }
                durums.Keys.ToList().ForEach(acar =>
                    {
                    if (! hs_hasaplar.Contains( acar) )
                        {
                        durums.Remove(acar);
                        }
                    } );

                List<http_ostatok_depder> cevap = new List<http_ostatok_depder>();
                foreach (var kvp in durums)
                    {
                    cevap.Add(new http_ostatok_depder()
                        {
                        book_id = kvp.Key.toHttpId(),
                        balance = kvp.Value
                        });
                    }

                return _IslemSonucu.verOlumluCevap().fnSetTag(cevap.OrderBy(bir => bir.book_id).ToList());
                }

            /// <summary>
            /// The permission flag comes first. An optional id must resolve to a Urun. Stock is
            /// computed only over the terminal's allowed warehouses, and rows with zero stock are
            /// dropped. The output is sorted by product and then by warehouse.
            /// </summary>
            private _IslemSonucu _get_ostatok_uruns(string http_id)
                {
                string txtYasak = enYazilar.userPermissions_general_httpServer_allowGet_remainderOf_productsInWarehouse.ToYazi(true);
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Ostatok_Urun)
                    {
                    return _IslemSonucu.fnCiktiHata(txtYasak).fnSetTag(new HttpException(System.Net.HttpStatusCode.Forbidden, txtYasak));
                    }

                http_id = http_id.SafeString();

                List<string> limit2this = new List<string>();
                if (http_id != OrtElz.BOSH)
                    {
                    object obj = Kesh.Core.dic_http_id_to_object.fnGetVal(http_id);
                    if (obj is null || obj.GetType() != typeof(Urun))
                        {
                        return fnError_NotFound(http_id);
                        }
                    limit2this.Add((obj as _TemelObje_02_Id).Id);
                    }

                // If the terminal has no allowed warehouses, the filter becomes a one-item list
                // holding DummyNonExitsentId instead of an empty list.
                List<string> izinli_ambars = Terminal.sluj_lst_izinli_depolar();
                if (izinli_ambars.isYokElemanBunda())
                    {
                    izinli_ambars = OrtElz.DummyNonExitsentId.fnTekObjeListeHalinde();
                    }
                // DateTime.MaxValue is the cutoff date, so every stored movement up to any date is
                // counted.
                var durums = Raporlar._rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(DateTime.MaxValue, true, limit2this , izinli_ambars  );

                List<http_ostatok_urun> cevap = new List<http_ostatok_urun>();
                foreach (var kvp in durums)
                    {
                    Dictionary<string, decimal> dic = kvp.Value.dcAyriStoklarda;
                    dic.Keys.ToList().ForEach(ambar =>
                    {
                        // Zero stock is left out, so a warehouse appears for a product only while
                        // that product has a non-zero quantity there.
                        if (dic[ambar] != decimal.Zero)
                            {
                            cevap.Add(new http_ostatok_urun()
                                {
                                product_id = kvp.Key.toHttpId(),
                                warehouse_id = ambar.toHttpId(),
                                stock_in_main_measure = dic[ambar]
                                });
                            }
                        } );
                    }

                return _IslemSonucu.verOlumluCevap().fnSetTag(cevap.OrderBy(bir => bir.product_id).ThenBy(bir => bir.warehouse_id).ToList());
                }


            /// <summary>
            /// Paging rules: since defaults to LongNoId and is raised to 0 inside the job when it
            /// is not positive. limit defaults to 100; zero or negative values keep 100, and values
            /// above 1000 become 1000. Example: limit=5000 gives 1000, and limit=-3 gives 100. A
            /// non-empty id skips paging and returns that one object in a one-item list.
            /// </summary>
            private _IslemSonucu _get_cachedobjects(long? since, int? limit, string id)
                {
                id = id.SafeString();
                long mySince = OrtElz.LongNoId;
                int myLimit = 100;
                if (since.HasValue)
                    {
                    mySince = since.Value;
                    }
                if (limit.HasValue && limit.Value > 0)
                    {
                    myLimit = limit.Value;
                    }
                if (myLimit > 1000)
                    {
                    myLimit = 1000;
                    }

                _IslemSonucu sonuc;

                if (id != OrtElz.BOSH)
                    {
                    sonuc = _innerHttpClass.doNewFromThis(id);
                    if (sonuc.IsFailure)
                        {
                        return sonuc;
                        }
                    return sonuc.fnSetTag(sonuc.Tag.fnTekObjeListeHalinde());
                    }

                var gelen = new List<Ikili<long, string>> ();
                List<object> cevap = new List<object>();
                YerliDb.DoDatabaseJob(dCon =>
                    {
                    // The raise to 0 happens inside the job, so the query always gets a since
                    // value of 0 or more.
                    if (mySince <= 0)
                        {
                        mySince = 0;
                        }
                    string qry = Helper_Sqlite.QueryString_HttpCacheObjeleri(dCon, mySince, myLimit);
                    gelen = dCon.Query<Ikili<long, string>>(qry).ToList();
                    } );

                foreach ( var kvp in gelen )
                    {
                    long cur_id = kvp.Key;
                    string cur_cih = kvp.Value;

                    // When the row is the Ayar document, a currency item built from IdSluj.Walyuta
                    // is emitted before it with sequence number cur_id − 1, so one row yields two
                    // items. Example: Ayar at row 10 gives the currency item as 9, then the Ayar
                    // item as 10.
                    if ( cur_cih == OrtElz.IdSluj.Ayar )             // this one is first in cache
                        {
                        sonuc = _innerHttpClass.doNewFromThis ( OrtElz.IdSluj.Walyuta.toHttpId() );
                        if (sonuc.IsFailure)
                            {
                            return sonuc;
                            }
                        (sonuc.Tag as _innerHttpClass_00)._sequence_number = cur_id - 1;

                        cevap.Add(sonuc.Tag);
                        }

                    sonuc = _innerHttpClass.doNewFromThis( cur_cih.toHttpId());
                    if (sonuc.IsFailure)
                        {
                        return sonuc;
                        }
                    (sonuc.Tag as _innerHttpClass_00)._sequence_number = cur_id;

                    cevap.Add(sonuc.Tag);
                    }

                // Because of that extra item the list can hold one item more than myLimit. The
                // last item is then dropped, so 101 items become 100 when the limit is 100.
                if (cevap.Count > myLimit)
                    {
                    cevap.Remove(cevap.Last());
                    }

                return _IslemSonucu.verOlumluCevap().fnSetTag(cevap);
                }

            /// <summary>
            /// The permission flag comes first. The since and limit defaults match
            /// _get_cachedobjects, but since is not raised to 0, and the limit is applied by Take
            /// in the query. Envelope rows are read in row-Id order. When with_items is set, their
            /// movement lines are loaded too. Any exception returns a failure with its message.
            /// </summary>
            private _IslemSonucu _get_transactions(long? since, int? limit, string id, bool ekleKalemleri)
                {
                string txtYasak = enYazilar.userPermissions_general_httpServer_allowGet_allEnvelopesCashTxsAndInvoices.ToYazi(true);
                if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Ostatok_ZarflarHepsi)
                    {
                    return _IslemSonucu.fnCiktiHata(txtYasak).fnSetTag(new HttpException(System.Net.HttpStatusCode.Forbidden, txtYasak));
                    }

                _IslemSonucu ilk = _IslemSonucu.verOlumluCevap();
                List<httpZarf> cevap = new List<httpZarf>();
                try
                    {
                    id = id.SafeString();
                    long mySince = OrtElz.LongNoId;
                    int myLimit = 100;
                    if (since.HasValue)
                        {
                        mySince = since.Value;
                        }
                    if (limit.HasValue && limit.Value > 0)
                        {
                        myLimit = limit.Value;
                        }
                    if (myLimit > 1000)
                        {
                        myLimit = 1000;
                        }

                    var gelenler = new List<YerliDb.CouchdbObjeKayitli>();
                    var dic_malAkisi = new Dictionary<string, List<vwHarytHereketi>>();

                    YerliDb.DoDatabaseJob(dCon =>
                        {
                        // Only rows whose tip_ana equals the envelope CloudType are read. Ordering
                        // by Id lets since work as a cursor: the next page starts after the
                        // largest _sequence_number the client last received.
                        string tipCloud = BazDbInfo.verEntityInfo(typeof(y_Zarf)).CloudType;
                        var sorgu = dCon.Table<YerliDb.CouchdbObjeKayitli>().OrderBy<long>(bir => bir.Id)
                                            .Where( bir => bir.tip_ana == tipCloud );
                        if ( id != OrtElz.BOSH )
                            {
                            sorgu = sorgu.Where(bir => bir.IdInCouchDb == id);
                            OrtElz.DoIfNotNull( sorgu.FirstOrDefault() , tek => gelenler.Add (tek) );
                            }
                        else
                            {
                            // Takes rows with Id strictly greater than since. since=120 returns
                            // rows from 121 onwards, at most myLimit of them.
                            sorgu = sorgu.Where(bir => bir.Id > mySince).Take(myLimit);
                            sorgu.ToList().ForEach(tek => gelenler.Add(tek));
                            }

                        if (ekleKalemleri)
                            {
                            List<string> lstZarfIds = new List<string>();
                            if ( gelenler.isVarElemanBunda() )
                                {
                                lstZarfIds = gelenler.Select(bir => bir.IdInCouchDb).Distinct().ToList();
                                }
                            if (lstZarfIds.isVarElemanBunda())
                                {
                                // Ids are queried in batches of at most 300 so each Contains list
                                // stays bounded; 650 envelopes run as batches of 300, 300 and 50.
                                // The lines are grouped by sluj_ZarfId.
                                OrtElz.DoForEach(lstZarfIds.DoPartition(300), bolek =>
                                    {
                                    List<vwHarytHereketi> alinan = dCon.Table<vwHarytHereketi>().Where(tekAkis => bolek.Contains(tekAkis.sluj_ZarfId)).ToList();
                                    if (alinan.isVarElemanBunda())
                                        {
                                        alinan.ForEach(tekAkis =>
                                            {
                                            if ( !dic_malAkisi.ContainsKey(tekAkis.sluj_ZarfId) )
                                                {
                                                dic_malAkisi.Add(tekAkis.sluj_ZarfId, new List<vwHarytHereketi>());
                                                }
                                            dic_malAkisi[tekAkis.sluj_ZarfId].Add(tekAkis);
                                            });
                                        }
                                    } );
                                }
                            }
                        });

                    foreach ( var tek in gelenler )
                        {
                        ilk = _YekeChangeFeed.fromDocumentStringItself(tek.json_obje);
                        if (ilk.IsFailure)
                            {
                            // The first envelope that fails to parse ends the loop. That failure
                            // is returned after the try, and the envelopes gathered so far are
                            // discarded.
                            break;
                            }
                        y_Zarf slujAsil = ilk.fnGetTag<_YekeChangeFeed>().slujReel_Zarf;

                        // An envelope with no movement lines, or any envelope when with_items is
                        // false, gets an empty list.
                        List<vwHarytHereketi> kalemleri = new List<vwHarytHereketi>();
                        if (dic_malAkisi.ContainsKey(tek.IdInCouchDb))
                            {
                            kalemleri = dic_malAkisi[tek.IdInCouchDb];
                            }

                        httpZarf bu = new httpZarf(slujAsil, kalemleri );
                        // The row Id becomes the sequence number, which matches the since filter
                        // used on the next request.
                        bu._sequence_number = tek.Id;

                        cevap.Add(bu);
                        }
                    }
                catch (Exception ex)
                    {
                    return _IslemSonucu.fnCiktiHata(ex.Message);
                    }

                if (ilk.IsFailure)
                    {
                    return ilk;
                    }
                // A fresh success result carries the list, so the Tag from the last parse is not
                // passed on.
                return _IslemSonucu.verOlumluCevap().fnSetTag(cevap);
                }
            }
        }
    

    /// <summary>The answer to an uploaded draft: the id it was saved under and whether it was saved.</summary>
    public record ae<TId, TBasari>(TId id_of_new_draft, TBasari is_success);
    }
