/*
 * Turns a CouchDB change-feed line, a bulk-read row, a stored CouchdbObjeKayitli record or a bare
 * document string into one _YekeChangeFeed holding seq, id, revision, type and the parsed
 * document. Each entry point fills the raw fields and then calls fromJObject, which reads _rev and
 * dokuman_tipi, decrypts and hash-checks the payload when the type is
 * TipCloud.x_toProhibitUnencrypted, and maps the payload to the type named by its EntityInfo.
 * upgradeAndFinalParse then checks and upgrades the schema version and fills the Zarf, Waka,
 * BuyrukUrunuHazirla or Garalama properties. Unless parseOnly is set, it also builds a
 * CouchdbObjeKayitli and may queue Garalama objects.
 */
using System.Linq;
using Obnero.Ortak;
using Is3.Islemler;
using Is3.Dil;
using Newtonsoft.Json.Linq;
using static Obnero.Ortak.Uzantilar_String;
using static Obnero.Ortak.OrtElz;
using MyCouch.Responses;
using System;
using static Is3.Islemler.YerliDb;
using static Is3.Islemler.BazDbInfo;

namespace Is3
{
    public class _YekeChangeFeed
    {
        public string seq { get; private set; } = BOSH;
        public string id { get; private set; } = BOSH;
        public string cloudType { get; private set; } = BOSH;
        public string versionOfDoc { get; private set; } = BOSH;
        public JObject changes { get; private set; }
        public JObject doc { get; private set; }
        /// <summary>
        /// Holds indented re-serialized JSON for continuous-feed lines, but the unchanged input
        /// string for bulk-read rows and stored records; toKayitliCouchDbObjesi stores this text.
        /// </summary>
        public string doc_json_hali_orijinal { get; private set; } = BOSH;
        /// <summary>
        /// Raw input text, appended to schema and conversion error messages so the failing document
        /// can be seen.
        /// </summary>
        public string orijinalGelenChange { get; private set; } = BOSH;
        /// <summary>
        /// Starts true and is overwritten by fromJObject: false when dokuman_tipi is missing or
        /// empty, which skips decryption, the schema check and all typed parsing.
        /// </summary>
        public bool isVar_DokumanTipi { get; private set; } = true;
        public _IslemSonucu isSuccess { get; private set; }

        /// <summary>
        /// The JSON that typed objects are built from: initialised from doc and replaced by the
        /// decrypted payload on the encrypted path.
        /// </summary>
        public JObject docDecrypto { get; private set; }

        #region "Schema upgrading"
        /// <summary>
        /// Set to true only on the encrypted path in fromJObject.
        /// </summary>
        public bool is2020format { get; private set; }
        public EntityInfo sluj_desc { get; private set; }

        #endregion

        #region "Sluj-TEMP"
        public y_Zarf slujReel_Zarf { get; set; }
        public Waka_Parsed slujReel_WakaParsed { get; set; }
        public _TemelObje_02_Id slujReel_ObjeTemel { get; set; }
        public GaralamaFaktura slujReel_Garalama { get; set; }
        public BuyrukUrunuHazirla slujReel_BuyrukUrunHazirla { get; set; }

        public CouchdbObjeKayitli slujForYerliDb_CouchdbObjeKayitli { get; set; }


        /// <summary>
        /// Returns null both when no object was mapped and when the mapped object is not a T.
        /// </summary>
        public T AsObje<T>() where T : _TemelObje_02_Id => slujReel_ObjeTemel as T;


        #endregion


        #region "Statics"
        /// <summary>
        /// Exceptions from parsing, from a missing seq or id, and from decryption or hash checks in
        /// fromJObject are all caught here, so the caller always gets an object whose isSuccess
        /// carries the failure.
        /// </summary>
        public static _YekeChangeFeed fromStringOf_ContinuousFeed(string gelen, bool parseOnly = false)
        {
            _YekeChangeFeed x = new _YekeChangeFeed();
            x.orijinalGelenChange = gelen;
            try
            {
                JObject contained = gelen.parse_to_JObject();
                x.seq = contained[ForCouchDb.FLD.seq].ToString();
                x.id = contained[ForCouchDb.FLD.id].ToString();
                x.doc = (JObject)contained[ForCouchDb.FLD.doc];
                if (x.doc != null)
                {
                    x.doc_json_hali_orijinal = x.doc.ToString(Newtonsoft.Json.Formatting.Indented);
                }
                x.isSuccess = fromJObject(x.id, x.doc, x, parseOnly);
                return x;
            }
            catch (System.Exception e)
            {
                x.isSuccess = _IslemSonucu.fnCiktiHata(e.Message);
                return x;
            }
        }
        /// <summary>
        /// Same flow as the continuous-feed version, but seq and id come from the MyCouch row and
        /// the included document string is kept as is.
        /// </summary>
        public static _YekeChangeFeed fromStringOf_BulkRead(ChangesResponse<string>.Row gelenSetir, bool parseOnly = false)
        {
            _YekeChangeFeed x = new _YekeChangeFeed();
            x.orijinalGelenChange = gelenSetir.IncludedDoc;
            try
            {
                x.seq = gelenSetir.Seq;
                x.id = gelenSetir.Id;
                x.doc = gelenSetir.IncludedDoc.parse_to_JObject();
                if (x.doc != null)
                {
                    x.doc_json_hali_orijinal = gelenSetir.IncludedDoc;
                }
                x.isSuccess = fromJObject(x.id, x.doc, x, parseOnly);
                return x;

            }
            catch (Exception e)
            {
                x.isSuccess = _IslemSonucu.fnCiktiHata(e.Message);
                return x;
            }
        }
        /// <summary>
        /// Rebuilds a feed entry from a stored record, with update_seq as seq and IdInCouchDb as
        /// id, so a record saved by toKayitliCouchDbObjesi can be parsed again.
        /// </summary>
        public static _YekeChangeFeed from_CouchdbObjeKayitli(CouchdbObjeKayitli bundan, bool parseOnly = false)
        {
            string gelen = bundan.json_obje;
            _YekeChangeFeed x = new _YekeChangeFeed();
            x.orijinalGelenChange = gelen;
            try
            {
                x.seq = bundan.update_seq;
                x.id = bundan.IdInCouchDb;
                x.doc = gelen.parse_to_JObject();
                if (x.doc != null)
                {
                    x.doc_json_hali_orijinal = gelen;
                }
                x.isSuccess = fromJObject(x.id, x.doc, x, parseOnly);
                return x;

            }
            catch (System.Exception e)
            {
                x.isSuccess = _IslemSonucu.fnCiktiHata(e.Message);
                return x;
            }
        }
        /// <summary>
        /// Has no try block, so parse, decryption and hash exceptions reach the caller; runs with
        /// parseOnly true, so no stored record is built and nothing is queued.
        /// </summary>
        public static _IslemSonucu fromDocumentStringItself(string jsonhali)
        {
            JObject jo = jsonhali.parse_to_JObject();
            return fromJObject(jo[ForCouchDb.FLD._id].SafeString(), jo, null, true);
        }

        public static _IslemSonucu fromJObject(string id, JObject doc, _YekeChangeFeed netije = null, bool parseOnly = true)
        {
            // Without a target object a new one is created, and both raw-text fields are taken
            // from doc in indented form.
            if (netije == null)
            {
                netije = new _YekeChangeFeed();
                netije.doc_json_hali_orijinal = doc.ToString(Newtonsoft.Json.Formatting.Indented);
                netije.orijinalGelenChange = doc.ToString(Newtonsoft.Json.Formatting.Indented);
            }
            netije.id = id;
            netije.doc = doc;
            netije.versionOfDoc = netije.doc[ForCouchDb.FLD._rev].SafeString();
            netije.cloudType = netije.doc[ForCouchDb.FLD.dokuman_tipi].SafeString();

            netije.docDecrypto = netije.doc.DerinKopyaToJObject();
            // Example: a document with "dokuman_tipi": "" has the field but an empty value, so
            // this is false.
            netije.isVar_DokumanTipi = netije.doc.isVarField(ForCouchDb.FLD.dokuman_tipi) && netije.cloudType.notBosh();

            #region "Decryption"
            if (netije.isVar_DokumanTipi)
            {
                // Encrypted documents carry only a marker type; the real type comes from the
                // numeric dokuman_type2020 field, and the two checks below return special failures
                // without tagging the result with netije.
                if (netije.cloudType == TipCloud.x_toProhibitUnencrypted)
                {
                    if (netije.doc.isYokField(ForCouchDb.FLD.dokuman_type2020))
                    {
                        return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin("field type2020 not found in document");
                    }

                    if (!Int64.TryParse(netije.doc[ForCouchDb.FLD.dokuman_type2020].SafeString(), out var xy))
                    {
                        return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin("field type2020 has to be of type int64");
                    }
                    #region "Yeni format"
                    netije.is2020format = true;

                    netije.sluj_desc = BazDbInfo.verEntityInfo(xy);

                    // Replaces the marker type with the real one, so the stored record and later
                    // lookups see the real cloud type.
                    netije.cloudType = netije.sluj_desc.CloudType;
                    // The explicit byte[] cast on a JToken decodes a Base64 string value.
                    byte[] loader = (byte[])netije.doc[ForCouchDb.FLD.dokuman_load];
                    string dokuman_hash = netije.doc[ForCouchDb.FLD.dokuman_loadHash].ToString().SafeString();

                    string pordik;
                    try
                    {
                        // The key is derived from the document id, so the payload only decrypts
                        // under the id it was stored with.
                        pordik = Helper_Crypt.AES_Decrypt(Helper_Crypt.verKeyForDto(netije.id), loader);
                    }
                    catch (System.Exception e)
                    {
                        throw new Exception("Can't parse the load, " + netije.id + " : " + e.Message);
                    }
                    // The SHA-256 of the decrypted text must equal dokuman_loadHash; a mismatch
                    // throws rather than returning a failure, so only the from* factories turn it
                    // into isSuccess.
                    if (pordik.fnSha256Hash() != dokuman_hash)
                    {
                        throw new Exception("Load and its hash do not match, document was tampered with?");
                    }
                    netije.docDecrypto = pordik.parse_to_JObject();
                    #endregion
                }
                else
                {
                    netije.sluj_desc = BazDbInfo.verEntityInfo(netije.cloudType);
                }
            }
            #endregion





            // Maps the payload early so the id check below can run before any schema upgrade.
            if (netije.sluj_desc != null && netije.docDecrypto != null)
            {
                netije.slujReel_ObjeTemel = (_TemelObje_02_Id)(netije.docDecrypto).ToObject(netije.sluj_desc.RealType);
            }
            if (netije.slujReel_ObjeTemel != null)
            {
                // The object takes its revision from the outer document.
                netije.slujReel_ObjeTemel.dokuman_rev = netije.versionOfDoc;
                // The id inside the payload must equal the document id; for encrypted payloads
                // this also ties the content to the key it was decrypted with.
                if (netije.id != netije.slujReel_ObjeTemel.Id)
                {
                    netije.isSuccess = _IslemSonucu.fnCiktiHata("DTO & RealObject ID mismatch, document was tampered with?");
                    return netije.isSuccess.fnSetTag(netije);
                }
            }

            netije.isSuccess = netije.upgradeAndFinalParse(parseOnly);
            return netije.isSuccess.fnSetTag(netije);
        }

        /// <summary>
        /// Ends with a success result or the first failure, always tagged with this object.
        /// </summary>
        private _IslemSonucu upgradeAndFinalParse(bool parseOnly = false)
        {
            _YekeChangeFeed t = this;
            if (t.doc == null)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.ToYazi(enYazilar.error_documentCouldNotBeConvertedToJObject) +
                    NEWLINE_DOUBLE + t.orijinalGelenChange).fnSetTag(t);
            }
            if (t.isVar_DokumanTipi)
            {
                // s is docDecrypto itself; the schema check upgrades it in place, so every object
                // built below sees the upgraded fields.
                var s = docDecrypto;
                _IslemSonucu violam = _CheckAndUpgradeDocumentSchema(s);
                if (violam.IsFailure)
                {
                    violam.ErrorMessage = violam.ErrorMessage + NEWLINE_DOUBLE +
                        t.orijinalGelenChange;
                    return violam.fnSetTag(t);
                }
                // Runs only when fromJObject did not map the object; when it did, that object was
                // built before the schema upgrade.
                if (t.slujReel_ObjeTemel == null)
                {
                    t.slujReel_ObjeTemel = (_TemelObje_02_Id)s.ToObject(t.sluj_desc.RealType);
                }
                // Zarf and Waka are checked independently, while BuyrukUrunuHazirla and Garalama
                // below are exclusive, with BuyrukUrunuHazirla taking precedence.
                if (t.sluj_desc.Is_Zarf)
                {
                    y_Zarf z = s.ToObject<y_Zarf>();
                    clsParseDiffZarf.fnAfterJsonParse(z);
                    t.slujReel_Zarf = z;
                    t.slujReel_Zarf.dokuman_rev = t.versionOfDoc;
                }

                if (t.sluj_desc.Is_Waka)
                {
                    t.slujReel_WakaParsed = new Waka_Parsed(s.ToObject<Waka>());
                }
                if (t.sluj_desc.Is_BuyrukUrunHazirla)
                {
                    BuyrukUrunuHazirla __bar = HelperJson.Deserialize<BuyrukUrunuHazirla>(s.ToString(), true);
                    if (__bar == null)
                    {
                        // A null result from the JSON helper stops with a special failure instead
                        // of leaving the property empty.
                        return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin().fnSetTag(t);
                    }
                    t.slujReel_BuyrukUrunHazirla = __bar;
                }
                else if (t.sluj_desc.Is_Garalama)
                {
                    GaralamaFaktura rr = HelperJson.Deserialize<GaralamaFaktura>(s.ToString(), true);
                    if (rr == null)
                    {
                        return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin().fnSetTag(t);
                    }

                    t.slujReel_Garalama = rr;
                    // Garalama objects are queued only in full (not parseOnly) runs and only when
                    // the shared queue exists.
                    if (!parseOnly && IcinCouchDb._queue_haber_ver_garalama_hakda != null)
                    {
                        IcinCouchDb._queue_haber_ver_garalama_hakda.Add(rr);
                    }
                }
            }

            // The stored record is built only in full runs, so parseOnly callers get no
            // slujForYerliDb_CouchdbObjeKayitli.
            if (!parseOnly)
            {
                t.slujForYerliDb_CouchdbObjeKayitli = t.toKayitliCouchDbObjesi();
            }

            return _IslemSonucu.verOlumluCevap().fnSetTag(t);
        }

        /// <summary>
        /// Example: with ExpectedJsonVersion 3, a document at version 4 fails as needing a newer
        /// app, while one at version 2 is passed with 2 to fnUpgradeObjectSchema, which may rewrite
        /// gelen. A non-numeric version makes Int64.Parse throw.
        /// </summary>
        private static _IslemSonucu _CheckAndUpgradeDocumentSchema(JObject gelen)
        {
            _IslemSonucu __nqh = gelen.fnVerFieldValue(ForCouchDb.FLD.dokuman_tipi);
            if (__nqh.IsFailure)
                return __nqh;

            string cloudType = __nqh.fnGetTag<string>();

            __nqh = gelen.fnVerFieldValue(ForCouchDb.FLD.dokuman_versiyonu);
            if (__nqh.IsFailure)
                return __nqh;

            string jsonVersion = __nqh.fnGetTag<string>();

            EntityInfo describe = BazDbInfo.verEntityInfo(cloudType);

            if (describe == null)
            {
                return _IslemSonucu.fnCiktiHata(cloudType + " $dokuman_tipi UNKNOWN cloudType, EntityDesc is null");
            }

            long liJsonVersion = Int64.Parse(jsonVersion);

            if (describe.ExpectedJsonVersion < liJsonVersion)
            {
                return _IslemSonucu.fnCiktiHata(
                    (klYazi.Anx_CLN(klYazi.formatla(enYazilar.common_template_error_minimumRequiredAppVersionIs, jsonVersion))) +
                    "schema_versiyonu");
            }

            describe.fnUpgradeObjectSchema?.Invoke(gelen, liJsonVersion);

            return _IslemSonucu.verOlumluCevap().fnSetTag(describe);
        }

        /// <summary>
        /// Copies id, original JSON, seq, revision and type, then the status and change fields from
        /// the mapped object when present, with the change time turned into local time.
        /// </summary>
        public CouchdbObjeKayitli toKayitliCouchDbObjesi()
        {
            _YekeChangeFeed tex = this;
            CouchdbObjeKayitli yen = new CouchdbObjeKayitli();
            yen.IdInCouchDb = tex.id;
            yen.json_obje = tex.doc_json_hali_orijinal;
            yen.update_seq = tex.seq;
            yen.doc_rev = tex.versionOfDoc;
            yen.tip_ana = tex.cloudType.SafeString();

            tex.slujReel_ObjeTemel.DoIfNotNull(new System.Action<_TemelObje_02_Id>((_TemelObje_02_Id obj) =>
            {
                yen.statusIsAktif = obj.StatusIsAktif;
                yen.uytgeme_db_uniqueid = obj.uytgeme_db_uniqueid.SafeString();
                yen.uytgeme_device = obj.uytgeme_device.SafeString();
                yen.uytgeme_tarih = obj.uytgeme_tarih.UtcDateTime.ToLocalTime();
                yen.uytgeme_terminal = obj.uytgeme_terminal.SafeString();
            }));

            if (tex.isVar_DokumanTipi)
            {
                EntityInfo t = tex.sluj_desc;
                if (t.Is_Zarf)
                {
                    tex.slujReel_Zarf.DoIfNotNull(new System.Action<y_Zarf>((y_Zarf zrf) =>
                    {
                        // Later checks override earlier ones. Example: a Zarf with both
                        // independent cash entries and invoices ends as Fatura, and as
                        // Fatura_Topar if any invoice has isGrupParcasi.
                        neAraniyor __nwr = neAraniyor.Belirsiz;
                        if (zrf.sluj_isVar_BagimsizKasalar())
                        {
                            __nwr = neAraniyor.Kasa;
                        }
                        if (zrf.sluj_isVar_BagimsizFatlar())
                        {
                            __nwr = neAraniyor.Fatura;
                            bool is_topar = zrf.lst_fatura.Any(fatBir => fatBir.isGrupParcasi);
                            if (is_topar)
                            {
                                __nwr = neAraniyor.Fatura_Topar;
                            }
                        }
                        yen.aramasiNeyin = YrdStrFormat.Degeri(__nwr);
                    }));
                }
                else if (t.Is_Waka)
                {
                    tex.slujReel_WakaParsed.DoIfNotNull(new System.Action<Waka_Parsed>((Waka_Parsed parsed) =>
                    {
                        yen.aramasiNeyin = YrdStrFormat.Degeri(parsed.aramasi_neyin);
                    }));
                }
            }
            return yen;
        }
        #endregion
    }
}
