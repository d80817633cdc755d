/*
 * Validates entity objects and writes them, in one bulk call, to the server bound to the current
 * Helper_Couch bag. It also handles a few related jobs: password change, bringing an existing
 * database up to the expected schema, licence tracking and local-document upsert and delete. Ekle
 * and Degistir turn their cache-refresh flag into a hint. A middle overload then blocks offline
 * and draft modes and resolves the bag. The core overload builds one list of JSON strings: the
 * object itself, an optional Waka record with before and after snapshots and, for a newly added
 * y_Zarf, one BuyrukUrunuHazirla per eligible invoice line. When the refresh hint is set, the
 * shared Kesh cache is refreshed before the checks and again after the write.
 */
using Is3.Dil;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using MyCouch;
using MyCouch.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using static Is3.Islemler.YerliAyar;
using static Is3.Islemler.YerliDb;
using static LorvoZo.Cmds;

namespace Is3.Islemler
{
    static class Isl_Ortak
    {
        /// <summary>
        /// Every document produced by one call goes into lst_to_save and is sent by a single
        /// BulkUpdate, in this order: the object, then its Waka, then any BuyrukUrunuHazirla
        /// commands. Each validation step returns its failure at once, so nothing is written until
        /// all checks pass. An early return skips the closing _After_Upsert even when the cache was
        /// refreshed at the start.
        /// </summary>
        static async Task<_IslemSonucu> Ekle_Degistir<T>(
            enAppPart command_origin,
            UnifiedBag bag,
            enDbIslemi islemTipi,
            T buObjeyi,
            List<string> hints) where T : _TemelObje_02_Id
        {
            // _DTO instances are rejected by throwing rather than by a failure result, so callers
            // receive an exception for this case only.
            if (typeof(T) == typeof(_DTO))
            {
                throw new Exception("Can't directly save objects in 2020 format");
            }

            // Both flags come from the hints list; Ekle and Degistir add the refresh hint
            // themselves when their bool parameter is true.
            bool doRefreshCacheBeforeAndAfter = hints.fnHasHint(Hint.Other_doRefreshCacheBeforeAndAfter);
            bool doMarkAsInvalid = hints.fnHasHint(Hint.Other_doMarkAsInvalid);

            _IslemSonucu barlag;

            if (doRefreshCacheBeforeAndAfter)
            {
                // A failed refresh aborts before any check or write. On success, the later Kesh
                // lookups for products and terminals read the refreshed cache.
                barlag = await Kesh.doRefreshCache();
                if (barlag.IsFailure)
                {
                    return barlag;
                }
            }

            // Local document IDs are refused here; such documents are written through
            // LocalDoc.Upsert_LocalDoc, which requires a local ID.
            if (buObjeyi.Id.isLocalId())
            {
                return _IslemSonucu.fnCiktiHata(@"Upsert: ID IS a local document ID");
            }

            if (buObjeyi.Id.isDesignId())
            {
                return _IslemSonucu.fnCiktiHata(@"Upsert: ID IS a design document ID");
            }

            // Only add and update operations may continue past this point.
            if (!OrtElz.isEkleDegistir(islemTipi))
            {
                return _IslemSonucu.fnCiktiHata(@"Only Add/Update supported: " + islemTipi);
            }

            var meta = BazDbInfo.verEntityInfo<T>();

            List<string> lst_to_save = new();

            // A generated ID is assigned only on add; on update the existing Id is kept. If the
            // bulk write later fails, the Id is reset to CouchNoId so a retried add gets a new
            // one.
            if (meta.IsAutoId)
            {
                if (islemTipi == enDbIslemi.Ekle)
                {
                    clsIDs.fnSet_Id(buObjeyi);
                }
            }

            // Only runtime-cached types run fnPreDmlCheck, and a failed check stops the save.
            if (meta.IsRuntimeCachedType)
            {
                barlag = BazDbInfo.fnPreDmlCheck(buObjeyi, islemTipi);

                if (barlag.IsFailure)
                {
                    return barlag;
                }
            }

            // The wrapper skips this assignment for GaralamaFaktura updates; all other types and
            // operations get it.
            if (meta.IsAtansinUytgemeInfo_EKD)
            {
                _Atamalar_UytgemeInfo(islemTipi, buObjeyi);
            }

            // The document-type check runs after the UytgemeInfo assignment, so it sees the object
            // in the state that will be serialized.
            barlag = BazDbInfo.EntityInfo._fnKontrolEtIsVarDokumanTipi(buObjeyi);
            if (barlag.IsFailure)
            {
                return barlag;
            }

            // Into subsequent processing
            lst_to_save.Add(_DTO.toDtoThenToJObject(buObjeyi, islemTipi).ToString());

            // Any exception from snapshotting, the local read, command building or the bulk write
            // becomes a failure result. The auto-ID reset and the after-refresh below still run in
            // that case.
            try
            {
                if (meta.hasWakaCounterpart)
                {
                    // The Waka record carries the same operation type and Id as the saved object.
                    Waka waka = Waka.fnYeni(islemTipi, true, buObjeyi.Id, true);
                    // The event type is switched only for an update of a y_Zarf whose type
                    // metadata marks it as Zarf and when the doMarkAsInvalid hint was passed.
                    // Every other case keeps the type chosen by fnYeni.
                    if (islemTipi == enDbIslemi.Degistir
                        && meta.Is_Zarf && buObjeyi is y_Zarf zarf
                        && doMarkAsInvalid
                        )
                    {
                        waka.olay_tipi = enWakaTipi.ekd_yanlisisharetlendi.Degeri();
                    }

                    // bellik is always set to the blank value on the Waka record.
                    waka.bellik = OrtElz.BOSH;

                    // The after snapshot is taken once UytgemeInfo has been assigned, so it
                    // matches the JSON written for the object.
                    waka.obje_after = buObjeyi.DerinKopyaToJObject().ToString();

                    if (islemTipi == enDbIslemi.Degistir)
                    {
                        // On update, the stored version is read from the local database so its
                        // revision can be compared and a before snapshot taken. A read failure is
                        // returned with a prefix naming this step.
                        _IslemSonucu result3 = await YerliDb.GetBy.Id_KayitliObjeyi(buObjeyi.Id);
                        if (!result3.IsSuccess)
                        {
                            result3.ErrorMessage = "ReadCurrentVersionFromLocalDb: " + result3.ErrorMessage;
                            return result3;
                        }

                        _YekeChangeFeed ychg = result3.fnGetTag<_YekeChangeFeed>();
                        // If the caller's dokuman_rev differs from the stored versionOfDoc, the
                        // update is refused. This stops a copy read before another change from
                        // overwriting that change.
                        if (buObjeyi.dokuman_rev != ychg.versionOfDoc)
                        {
                            return _IslemSonucu.fnCiktiHata("Current objects _revs mismatch: " + buObjeyi.dokuman_rev + @"<>" + ychg.versionOfDoc);
                        }

                        // The before snapshot is the stored docDecrypto JSON, written indented.
                        waka.obje_before = ychg.docDecrypto.ToString(Formatting.Indented);
                    }

                    waka.tip_cloud_waka_objesinin = meta.CloudType;

                    // The Waka is always serialized as an add, so each change produces a new Waka
                    // document even when the main object is updated.
                    var wakaJsonObject = _DTO.toDtoThenToJObject(waka, enDbIslemi.Ekle);
                    lst_to_save.Add(wakaJsonObject.ToString());
                }

                // Commands are built only when a y_Zarf is first added; updates never create them.
                if (islemTipi == enDbIslemi.Ekle)
                {
                    if (buObjeyi is y_Zarf zarf)
                    {
                        clsParseDiffZarf.fnAfterJsonParse(zarf);

                        Fatura fatura = zarf.lst_fatura?.FirstOrDefault();

                        // Commands are built only when the envelope holds exactly one invoice and
                        // its Tipi equals CIKAN_SATILAN. With two invoices, or one of another
                        // type, no commands are added.
                        if (fatura != null && zarf.lst_fatura.Count == 1
                            && fatura.Tipi == enFatTipi.CIKAN_SATILAN.Degeri())
                        {
                            List<BuyrukUrunuHazirla> _lst_buyruklar = new();

                            OrtElz.DoForEach(fatura.lstKalems, akisBir =>
                            {
                                // The target terminal is read from the cached product of each
                                // line. A line yields a command only when that value is not the
                                // no-ID value and the terminal exists in Kesh, so lines for
                                // unassigned products are skipped.
                                string _Id_DetinationTerminal = Kesh.Get.Tek<Urun>(akisBir.Id_Urun).hazirlansinBuTerminalTarafindan.SafeString();

                                if (OrtElz.notNoId(_Id_DetinationTerminal) && Kesh.Get.IsVar<Terminal>(_Id_DetinationTerminal))
                                {
                                    // Each command holds a deep copy of its invoice line, so later
                                    // edits to the envelope do not reach the uploaded command.
                                    BuyrukUrunuHazirla yeniBuyruk_toUpload = new BuyrukUrunuHazirla()
                                    {
                                        Id_DestinationTerminal = _Id_DetinationTerminal,
                                        kalemBuyrugun = akisBir.DerinKopyaJson(),
                                    };

                                    _lst_buyruklar.Add(yeniBuyruk_toUpload);
                                }
                            });

                            // Invoice header fields and the parent envelope Id are copied onto
                            // every command. These are the same for all lines of the invoice.
                            foreach (var yeniBuyrugun_Objesi in _lst_buyruklar)
                            {
                                yeniBuyrugun_Objesi.Fat_Bellik = fatura.Bellik.SafeString();

                                yeniBuyrugun_Objesi.Fat_Id_Must = fatura.id_must1;
                                yeniBuyrugun_Objesi.Fat_Tarih = fatura.Tarihi;
                                yeniBuyrugun_Objesi.Id_BabaZarf = zarf.Id;

                                yeniBuyrugun_Objesi.Fat_KoduTxt = fatura.KoduTxt;

                                string _clr = fatura.sluj_buyruk_rengi.SafeString();

                                // A blank invoice colour falls back to renk_yeshil, so every
                                // command carries a colour.
                                if (_clr == OrtElz.BOSH)
                                { _clr = OrtElz.renk_yeshil; }

                                yeniBuyrugun_Objesi.renkBuyrugun = _clr;
                            }

                            // Commands get their own IDs and UytgemeInfo, and are serialized as
                            // adds appended after the Waka.
                            foreach (var yeniBuyrugun_Objesi in _lst_buyruklar)
                            {
                                clsIDs.fnSet_Id(yeniBuyrugun_Objesi);

                                BazDbInfo.EntityInfo._Atamalar_UytgemeInfo(yeniBuyrugun_Objesi);

                                JObject newJsonObject = _DTO.toDtoThenToJObject(yeniBuyrugun_Objesi, enDbIslemi.Ekle);
                                lst_to_save.Add(newJsonObject.ToString());
                            }
                        }
                    }
                }
                // All collected strings go to the server in one BulkUpdate call; its result
                // becomes the method's result.
                barlag = await LantafenServer.getServerBu(bag).BulkUpdate(OrtElz.BOSH, true, lst_to_save.ToArray());
            }
            catch (Exception ex)
            {
                barlag = _IslemSonucu.fnCiktiHata(ex.Message);
            }

            if (barlag.IsFailure)
            {
                // Only a failed add of an auto-ID type has its Id reset; updates keep their Id
                // whatever the outcome.
                if (islemTipi == enDbIslemi.Ekle)
                {
                    if (meta.IsAutoId)
                    {
                        buObjeyi.Id = OrtElz.CouchNoId;
                    }
                }
            }

            // The after-refresh runs whether the write succeeded or failed, as long as the hint
            // was given.
            if (doRefreshCacheBeforeAndAfter)
            {
                await _After_Upsert<T>();
            }

            return barlag;
        }

        /// <summary>
        /// When doRefreshCacheBeforeAndAfter is true, a null hints list is replaced by a new one. A
        /// list passed in by the caller has the refresh hint added to it in place.
        /// </summary>
        public static async Task<_IslemSonucu> Ekle<T>(
            enAppPart command_origin,
            T yeniObje,
            bool doRefreshCacheBeforeAndAfter = true,
            List<string> hints = null) where T : _TemelObje_02_Id
        {
            if (doRefreshCacheBeforeAndAfter)
            {
                hints ??= new List<string>();
                hints.fnAddHint(Hint.Other_doRefreshCacheBeforeAndAfter);
            }

            return await Ekle_Degistir(
                    command_origin,
                    enDbIslemi.Ekle,
                    yeniObje,
                    hints: hints
                    );
        }

        /// <summary>
        /// Same hint handling as Ekle, but routed as an update. The core then requires the object's
        /// dokuman_rev to match the stored revision.
        /// </summary>
        public static async Task<_IslemSonucu> Degistir<T>(
            enAppPart command_origin,
            T buObjeyi,
            bool doRefreshCacheBeforeAndAfter = true,
            List<string> hints = null) where T : _TemelObje_02_Id
        {
            if (doRefreshCacheBeforeAndAfter)
            {
                hints ??= new List<string>();
                hints.fnAddHint(Hint.Other_doRefreshCacheBeforeAndAfter);
            }

            return await Ekle_Degistir(
                    command_origin,
                    enDbIslemi.Degistir,
                    buObjeyi,
                    hints: hints
                    );
        }

        /// <summary>
        /// Offline mode blocks every write. Draft mode blocks all types except Waka and
        /// GaralamaFaktura. Writes that pass these checks go to the bag returned by
        /// Helper_Couch.bagBu.
        /// </summary>
        static async Task<_IslemSonucu> Ekle_Degistir<T>(
            enAppPart command_origin,
            enDbIslemi islemTipi,
            T buObjeyi,
            List<string> hints = null) where T : _TemelObje_02_Id
        {
            if (OrtElz.isAppRun_Offline)
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.common_error_noCrudOnServerInOfflineModeOfTheApp);
            }
            else if (OrtElz.IsAppMode_Draft && typeof(T) != typeof(Waka) && typeof(T) != typeof(GaralamaFaktura))
            {
                return _IslemSonucu.fnCiktiHata(enYazilar.common_error_noCrudOnServerInDraftModeOfTheApp);
            }

            return await Ekle_Degistir(
                    command_origin, Helper_Couch.bagBu.fnVerUnifiedBagi(),
                    islemTipi,
                    buObjeyi,
                    hints: hints
                    );
        }

        /// <summary>
        /// The runtime type must equal GaralamaFaktura exactly for the update to be skipped; any
        /// other type, or an add, gets the UytgemeInfo assignment.
        /// </summary>
        static void _Atamalar_UytgemeInfo<T>(
            enDbIslemi islemTipi,
            T buObjeyi) where T : _TemelObje_02_Id
        {
            if (!(buObjeyi.GetType() == typeof(GaralamaFaktura) && islemTipi == enDbIslemi.Degistir))
            {
                BazDbInfo.EntityInfo._Atamalar_UytgemeInfo(buObjeyi);
            }
        }

        /// <summary>
        /// Runs only for runtime-cached or Zarf types: first vmBase._fnAzajykGarash, then a Kesh
        /// refresh, awaited in that order. Other types return without touching the cache.
        /// </summary>
        public static async Task _After_Upsert<T>() where T : _TemelObje_02_Id
        {
            var meta = BazDbInfo.verEntityInfo<T>();

            bool isCalistirilacak = meta.IsRuntimeCachedType || meta.Is_Zarf;

            if (isCalistirilacak)
            {
                await vmBase._fnAzajykGarash();
                await Kesh.doRefreshCache();
            }
        }

        public static async Task<_IslemSonucu> fnSifreyiDegistir(
            string idTerminal,
            string yeniSifre)
        {
            // A deep copy is edited so the cached Terminal stays unchanged unless the save
            // succeeds and the cache is refreshed. The copy keeps the cached dokuman_rev, which
            // must match the stored revision for the update to pass.
            var ter = Kesh.Get.Tek<Terminal>(idTerminal).DerinKopyaJson();

            // The new password is passed through SafeString before encryption, and only the
            // encrypted string is stored on the terminal.
            string sifrelenmis = Helper_Crypt.EncryptString(yeniSifre.SafeString());

            ter.Password = sifrelenmis;

            var sonuc = await Isl_Ortak.Degistir(
                enAppPart.Basga_KodyUytgetmek,
                ter,
                doRefreshCacheBeforeAndAfter: true
                );

            return sonuc;
        }

        /// <summary>
        /// Every essential document is checked first, and all missing ones are listed in a single
        /// error. Next, three design documents are put only if absent, and the first failed put is
        /// returned. Last, InfoOnemli is created or raised to schema version 116.
        /// </summary>
        public static async Task<_IslemSonucu> _fnForceMakeExistingDbV114(kayitli_CouchBag buBag)
        {
            try
            {
                var ses = buBag.fnVerUnifiedBagi();

                var essentialDocs = BazDbInfo.lst_sluj_objeler.Where(bir => bir.objSluj_IsEssential).ToList();

                string _hata = OrtElz.BOSH;
                foreach (var tek in essentialDocs)
                {
                    // A failed read counts as missing; the name is appended on a new line, so
                    // every missing document is reported, not just the first.
                    if ((await LantafenServer.getServerBu(ses).tryGetDoc(tek.objSluj_Id)).IsFailure)
                    {
                        _hata = _hata.Anx_NL() + tek.objSluj_Name();
                    }
                }

                if (_hata != OrtElz.BOSH)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.tekBag_ForceMakeV114DbEssentialDocsNotFoundError.Anx_NL().Anx_NL() + _hata);
                }

                var ddoc_2020_Cache = new Ikili<string, string>(ForCouchDb.Id_DesignDoc_Cache2020,
                    IcinCouchDb.verDocFromResource(ForCouchDb.Path.designdocs_v2020_in_resource));

                // other_tryPutIfDoesntExist leaves an existing design document as it is, so
                // running this method again is harmless for these three.
                var ba = await LantafenServer.getServerBu(ses).other_tryPutIfDoesntExist(ddoc_2020_Cache.Key, ddoc_2020_Cache.Value);

                if (ba.IsFailure)
                {
                    return ba;
                }

                var ddoc_2021_Filter_Cache = new Ikili<string, string>(ForCouchDb.Id_DesignDoc_Filter_Cache,
                    IcinCouchDb.verDocFromResource(ForCouchDb.Path.designdocs_v2022_filter_cache));

                var ddoc_2021_Filter_Draft = new Ikili<string, string>(ForCouchDb.Id_DesignDoc_Filter_Draft,
                    IcinCouchDb.verDocFromResource(ForCouchDb.Path.designdocs_v2022_filter_draft));

                ba = await LantafenServer.getServerBu(ses).other_tryPutIfDoesntExist(ddoc_2021_Filter_Cache.Key, ddoc_2021_Filter_Cache.Value);
                if (ba.IsFailure)
                {
                    return ba;
                }

                ba = await LantafenServer.getServerBu(ses).other_tryPutIfDoesntExist(ddoc_2021_Filter_Draft.Key, ddoc_2021_Filter_Draft.Value);
                if (ba.IsFailure)
                {
                    return ba;
                }

                var bakInfo = await LantafenServer.getServerBu(ses).other_tryGetInfoOnemli();

                if (bakInfo.IsSuccess)
                {
                    var infoOnemli = bakInfo.fnGetTag<InfoOnemli>();
                    // Example: a stored schema_versiyonu of 114 is rewritten as 116. A stored
                    // value of 116 or more returns success without writing.
                    if (infoOnemli.schema_versiyonu < 116)
                    {
                        infoOnemli.schema_versiyonu = 116;
                        var bak = await LantafenServer.getServerBu(ses).other_tryPut(
                            OrtElz.IdSluj.InfoOnemli,
                            infoOnemli.JsonSerialize(true));
                        if (bak.IsFailure)
                        {
                            return _IslemSonucu.fnCiktiHata(
                                enYazilar.common_error_couldNotWriteInfoOnemliToDb.Anx_NL()
                                + bak.fnVerHataMesajini()
                            );
                        }
                        return _IslemSonucu.verOlumluCevap();
                    }
                    else
                    {
                        return _IslemSonucu.verOlumluCevap();
                    }
                }
                else
                {
                    // When InfoOnemli cannot be read, a newly generated one is written in its
                    // place.
                    var bak = await LantafenServer.getServerBu(ses).other_tryPut(
                        OrtElz.IdSluj.InfoOnemli,
                        ForCouchDb.fnGenerateNewInfoOnemli());

                    if (bak.IsFailure)
                    {
                        return _IslemSonucu.fnCiktiHata(
                                enYazilar.common_error_couldNotWriteInfoOnemliToDb.Anx_NL()
                                + bak.fnVerHataMesajini()
                            );
                    }
                    return _IslemSonucu.verOlumluCevap();
                }
            }
            catch (Exception exc)
            {
                return _IslemSonucu.fnCiktiHata(exc.Message);
            }
        }

        /// <summary>
        /// Returns a bracketed, space-terminated prefix for Deleted, temporarily inactive and
        /// invalid (Yanlis) statuses, and the blank value for any other status.
        /// </summary>
        [Obsolete(@"Doğrudan stdizleme")]
        public static string verOnEk<T>(T bunun) where T : _TemelObje_02_Id
        {
            string onek = OrtElz.BOSH;

            if (bunun.StatusIsAktif == enObjeStatusu.Deleted.Degeri())
            {
                onek = enYazilar.objectStatus_type_prefixFor_deleted.inCurlyBrackets().Anx_SPC();
            }
            else if (bunun.StatusIsAktif == enObjeStatusu.InAktif_Temporarily.Degeri())
            {
                onek = enYazilar.objectStatus_type_prefixFor_inactive.inCurlyBrackets().Anx_SPC();
            }
            else if (bunun.StatusIsAktif == enObjeStatusu.Yanlis.Degeri())
            {
                onek = enYazilar.objectStatus_type_prefixFor_invalid.inCurlyBrackets().Anx_SPC();
            }

            return onek;
        }

        public static class Lisans
        {
            /// <summary>
            /// A successful AnahtarKontrolu_HDD2016 check ends the method at once with success.
            /// Otherwise it needs a synthetic ID, and it returns success without further checks
            /// unless a licence check is required or forcibly requested. After that, a licence must
            /// exist for the last server time, and the tracking document must pass its checksum and
            /// date checks. Finally it is rewritten with the current time and a fresh checksum.
            /// </summary>
            public static async Task<_IslemSonucu> fnKontrolEtLisansi(bool forcibleEnsureLisansVarligini = false)
            {
                {
                    var sonuc = await OrtElz.OnZalsafenPlatform.AnahtarKontrolu_HDD2016();
                    if (sonuc.IsSuccess)
                    {
                        return _IslemSonucu.verOlumluCevap();
                    }
                }

                if (OrtElz.Id_Sentetik == OrtElz.BOSH)
                {
                    return _IslemSonucu.fnCiktiHata(
                        enYazilar.licensekey_error_syntheticIDisBlank);
                }

                bool isGerekliLisans = OrtElz.Lisans.isGerekliLisansKontrolu();

                if (false == isGerekliLisans && false == forcibleEnsureLisansVarligini)
                {
                    return _IslemSonucu.verOlumluCevap();
                }

                var lisans = await LisansYerli.ver_lisansi(Kesh.LastServerTimeRead);

                if (lisans == null)
                {
                    return _IslemSonucu.fnCiktiHata(
                        enYazilar.licensekey_msg_unlockKeyIsAbsentForPeriod);
                }

                var objeBu = await LantafenServer.GetObjectById_FromServer<TakibatForKisaLisans>(OrtElz.Lisans.Id_ForAylikLisansTakibat);

                // The checksum is accepted if it matches any of the three casings. The mismatch is
                // reported only when a tracking document exists and has a non-blank SentetikId.
                if (objeBu != null
                    && objeBu.SentetikId.SafeString() != OrtElz.BOSH
                    && objeBu.CheckSum != objeBu.fnHesaplaChecksum(enTip_CharacterCasing.AsIs)
                    && objeBu.CheckSum != objeBu.fnHesaplaChecksum(enTip_CharacterCasing.LowerCase)
                    && objeBu.CheckSum != objeBu.fnHesaplaChecksum(enTip_CharacterCasing.UpperCase)
                    )
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.licensekey_error_checksumMismatch);
                }

                else if (objeBu != null && objeBu.GorulenSonTarih > Kesh.LastServerTimeRead)
                {
                    return _IslemSonucu.fnCiktiHata(
                        enYazilar.licensekey_error_dateError.Anx_NL(),
                        enYazilar.licensekey_msg_maybeDeviceDateWasModified_deviceDateIs.Anx_CLN()
                            + Kesh.LastServerTimeRead.FormatlaTarihi(true).Anx_NL(),
                        enYazilar.licensekey_msg_dateInUnlockKeyIs.Anx_CLN()
                            + objeBu.GorulenSonTarih.FormatlaTarihi(true)
                        );
                }

                // With no tracking document yet, a new one is created with an Id derived from the
                // synthetic ID.
                if (objeBu == null)
                {
                    OrtElz.IfNull_New(ref objeBu);
                    objeBu.Id = TakibatForKisaLisans.fnVerId(OrtElz.Id_Sentetik);
                }

                objeBu.SentetikId = OrtElz.Id_Sentetik;
                objeBu.GorulenSonTarih = Kesh.LastServerTimeRead;
                // The checksum is computed after SentetikId and GorulenSonTarih are set, so it
                // covers the values being saved. The tracking document's Id must be a local
                // document ID, or Upsert_LocalDoc returns a failure.
                objeBu.CheckSum = objeBu.fnHesaplaChecksum(enTip_CharacterCasing.AsIs);

                var ba = await Isl_Ortak.LocalDoc.Upsert_LocalDoc(objeBu);

                if (ba.IsFailure)
                {
                    ba.ErrorMessage = enYazilar.licensekey_error_sthWentWrongWhenVerifyingUnlockKey.Anx_NL() + ba.ErrorMessage;

                    return ba;
                }

                return _IslemSonucu.verOlumluCevap();
            }

            /// <summary>
            /// The tracking date is set to internet UTC time converted to local time. Unlike the
            /// check above, no checksum or date comparison is made: an existing record is simply
            /// overwritten.
            /// </summary>
            public static async Task<_IslemSonucu> fnFixYillikAylikLisansTakibatTarihini()
            {
                if (OrtElz.Id_Sentetik == OrtElz.BOSH)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.licensekey_error_syntheticIDisBlank);
                }

                var objeBu = await LantafenServer.GetObjectById_FromServer<TakibatForKisaLisans>(OrtElz.Lisans.Id_ForAylikLisansTakibat);

                var ba = await Helper_Web.fnGetInternetUtcDateTime(doNistedTryCatch: false);
                if (ba.IsFailure)
                {
                    return ba;
                }
                var interneet = ba.fnGetTag<DateTime>().ToLocalTime();

                if (objeBu == null)
                {
                    OrtElz.IfNull_New(ref objeBu);
                    objeBu.Id = TakibatForKisaLisans.fnVerId(OrtElz.Id_Sentetik);
                }

                objeBu.SentetikId = OrtElz.Id_Sentetik;
                objeBu.GorulenSonTarih = interneet;
                objeBu.CheckSum = objeBu.fnHesaplaChecksum(enTip_CharacterCasing.AsIs);

                ba = await Isl_Ortak.LocalDoc.Upsert_LocalDoc(objeBu);

                if (ba.IsFailure)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.licensekey_error_fixingFailed.Anx_CLN() + ba.ErrorMessage);
                }

                return _IslemSonucu.verOlumluCevap();
            }
        }

        public static class LocalDoc
        {
            /// <summary>
            /// Only local document IDs are accepted. The document is written to a plain CouchDB
            /// server with PutAsync, or otherwise through YerliServer. Either way, the new revision
            /// is copied back onto obje, so a later upsert of the same object carries the current
            /// _rev.
            /// </summary>
            public static async Task<_IslemSonucu> Upsert_LocalDoc<T>(T obje) where T : _TemelObje_02_Id
            {
                if (!obje.Id.isLocalId())
                {
                    return _IslemSonucu.fnCiktiHata(
                        "Upsert_LocalDoc".Anx_CLN() + @"not a local document ID"
                    );
                }

                var meta = BazDbInfo.verEntityInfo<T>();
                string contentString = OrtElz.BOSH;

                // For auto-ID types, fnSet_Id is called on every upsert, not just on the first
                // one.
                if (meta.IsAutoId)
                {
                    clsIDs.fnSet_Id<T>(obje);
                }

                var jb = HelperJson.DerinKopyaToJObject<T>(obje);

                // üzerine yeni sürüm yaratılacakdan revize kaldırıldı
                if (obje.dokuman_rev.SafeString() == OrtElz.BOSH)
                {
                    jb = jb.AyirField_rev();
                }

                contentString = jb.ToString();

                try
                {
                    var bag = Helper_Couch.bagBu.fnVerUnifiedBagi();

                    if (bag.isNormalCouchServer)
                    {
                        // The revision returned by PutAsync is stored on obje; on failure the
                        // server's Reason becomes the error message.
                        var bakDD = await bag.ses.Documents.PutAsync(obje.Id, contentString);

                        if (bakDD.IsSuccess == false)
                        {
                            return _IslemSonucu.fnCiktiHata(bakDD.Reason);
                        }

                        obje.dokuman_rev = bakDD.Rev;
                    }
                    else
                    {
                        // The write result does not carry the revision, so the document is read
                        // back by Id and its dokuman_rev is taken from the stored JSON.
                        var bak = await YerliServer.Write.tryWriteSingleDoc(bag.dbSqliteServerName, contentString, true);

                        if (bak.IsFailure)
                        {
                            return bak;
                        }

                        bak = await YerliServer.Read.tryGetDoc(bag.dbSqliteServerName, obje.Id);

                        if (bak.IsFailure)
                        {
                            return bak;
                        }

                        var alinan = HelperJson.Deserialize<_TemelObje_02_Id>(bak.fnGetTag<string>());

                        obje.dokuman_rev = alinan.dokuman_rev;
                    }

                }
                catch (Exception exc)
                {
                    return _IslemSonucu.fnCiktiHata(exc.Message);
                }

                return _IslemSonucu.verOlumluCevap();
            }

            /// <summary>
            /// A HEAD request gets the current revision, and the document is deleted only when it
            /// returns 200. A missing document still produces success, and the result of
            /// DeleteAsync is not inspected.
            /// </summary>
            public static async Task<_IslemSonucu> Delete_LocalDoc(string Id)
            {
                if (!Id.isLocalId())
                {
                    return _IslemSonucu.fnCiktiHata(
                        "Delete_LocalDoc".Anx_CLN() + @"not a local document ID"
                    );
                }

                try
                {
                    // This uses a client from Helper_Couch.verKliyent, disposed by the using
                    // block, rather than the unified bag used by Upsert_LocalDoc.
                    using (var ses = Helper_Couch.verKliyent())
                    {
                        var bakDD = await ses.Documents.HeadAsync(Id);

                        if (bakDD.StatusCode == HttpStatusCode.OK)
                        {
                            var bakReq = await ses.Documents.DeleteAsync(bakDD.Id, bakDD.Rev);
                        }
                    }

                    return _IslemSonucu.verOlumluCevap();
                }
                catch (Exception exc)
                {
                    return _IslemSonucu.fnCiktiHata(exc.Message);
                }
            }
        }
    }
}
