using System;
using SQLite;
using Is3;
using Is3.Islemler;
using Obnero.Ortak;
using static Obnero.Ortak.ForCouchDb;
using MyCouch.Requests;
using MyCouch.Responses;
using Newtonsoft.Json.Linq;
using YerliServer.HelperDocs;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using YerliServer.Jobs;
using YerliServer.Objeler;

namespace YerliServer
{
    /// <summary>
    /// Each public read builds a ReadJob, hands it to YerliServer.fnEnqueueJob and waits on the
    /// job's replyTo for the answer. The loop in _verTaskOkuDbden consumes ReadJobs one at a time
    /// from a BlockingCollection, runs the query on the database's read connection and writes the
    /// outcome back into the same job object.
    /// </summary>
    public static class Read
    {
		#region public

        /// <summary>
        /// The document id travels in requestUrl and the revision in requestObject. A rev_id that
        /// SafeString turns into OrtElz.BOSH makes the read loop return the winning revision.
        /// </summary>
        public static async Task<_IslemSonucu> tryGetDoc(string dbname, string doc_id, string rev_id = null)
        {
			ReadJob ish = new ReadJob() { dbname = dbname, isSpecialCommand_GetSingleDoc = true, requestUrl = doc_id, requestObject = rev_id };
			YerliServer.fnEnqueueJob(ish);
			// The blocking Take runs inside Task.Run so the awaiting caller's thread is not held
			// while the job waits in the queue; only the job's Result is returned.
			return (await Task.Run(() => { return ish.replyTo.Take(); })).Result;
        }

        public static async Task<_IslemSonucu> tryGetLastChangeSequenceNumber(string db_local)
        {
			ReadJob ish = new ReadJob() { dbname = db_local, isSpecialCommand_GetLastChangeSequenceNumber = true };
			YerliServer.fnEnqueueJob(ish);
			return (await Task.Run(() => { return ish.replyTo.Take(); })).Result;
        }

		public static async Task<_IslemSonucu> tryGetChanges(string dbname, string bundanSonrakiler, int batchSize)
        {
            // The since marker and batch size are turned into a GetChangesRequest, whose Since and
            // Limit the read loop applies to the sequence view.
            GetChangesRequest hys = UtilsCouchDb._olustur_requestGetChanges(bundanSonrakiler, batchSize);
			return await tryGetChanges(dbname, hys);
        }

		public static async Task<_IslemSonucu> tryGetChanges(string dbname, GetChangesRequest hys)
        {
            return (await _Inner_ReadDocs(dbname, URL._changes, hys)).Result;
        }

        public static async Task<_IslemSonucu> tryGetRefsDiff(string dbname, string requestBody)
        {
            // The body is a JSON object that maps each document id to an array of revision ids.
            // The reply tag is a JSON string listing, per id, the revisions that are not stored.
            return (await _Inner_ReadDocs(dbname, URL._revs_diff, requestBody)).Result;
        }

        public static async Task<_IslemSonucu> tryGetBulkWithRevs(string dbname, List<IdRevPair> liste)
        {
			ReadJob ish = await _Inner_ReadDocs(dbname, URL.bulkGet_withRevs, liste);
			return ish.Result;
        }

        public static async Task<_IslemSonucu> tryGetDbInfo(string db_local)
        {
            _IslemSonucu netije;
            // A bad name fails here without being queued. A valid name of a database that does not
            // exist returns success carrying isAnExistingDb = false, whereas the read loop would
            // report such a job as a failure.
            if ((netije = Is3.Islemler.YerliAyar.isValidDbAdi(db_local)).IsFailure)
            {
                return netije;
            }
            if (!Utils.isVarDb(db_local))
            {
                return _IslemSonucu.verOlumluCevap().fnSetTag(
                    new LorvoZo.DbInfo()
                    {
                        db_name = db_local,
                        isAnExistingDb = false
                    }
                );
            }
			ReadJob ish = new ReadJob() { dbname = db_local, isSpecialCommand_GetDbInfo = true };
			YerliServer.fnEnqueueJob(ish);
			return (await Task.Run(() => { return ish.replyTo.Take(); })).Result;
        }

        #endregion public

        #region private

		/// <summary>
		/// The loop ends only when the collection is marked complete, and every job reaching the
		/// answer step gets exactly one reply: Result is set, the job is added to its own replyTo
		/// and that collection is closed, so the waiting Take returns. Exceptions inside the query
		/// block become a failed result instead of stopping the loop.
		/// </summary>
		public static Task _verTaskOkuDbden(BlockingCollection<ReadJob> bcoll)
		{
			Task bir = Task.Run(() => {
				foreach (ReadJob ish in bcoll.GetConsumingEnumerable())
                {
                    ish.dbname = ish.dbname.SafeString();
					_IslemSonucu sonuc = Is3.Islemler.YerliAyar.isValidDbAdi(ish.dbname);
					if (sonuc.IsSuccess && !Utils.isVarDb(ish.dbname))
					{
						sonuc = _IslemSonucu.fnCiktiHata(enYazilar.yerliServer_nonExistentDb);
					}
					if (sonuc.IsSuccess)
					{
						try
						{
							BagVirtual bv = BagVirtual.fnGetSingleBagWithConnections(ish.dbname, true);
							SQLiteConnection dCon = bv.slujReadConnection;
							// A transaction left open on the shared read connection is rolled back
							// so it does not carry over into this job's reads.
							if (dCon.IsInTransaction) { dCon.Rollback(); }
							if (ish.isSpecialCommand_GetLastChangeSequenceNumber)
							{
								string netije = OrtElz.BOSH;
								// The last sequence number is the highest Id in tbl_vw_doc; an
								// empty table leaves the value at OrtElz.BOSH.
								OrtElz.DoIfNotNull(dCon.Table<tbl_vw_doc>().OrderByDescending(bir => bir.Id).FirstOrDefault(), (enSon => { netije = enSon.Id.SafeString(); }));
								sonuc.fnSetTag(netije);
							}
							else if (ish.isSpecialCommand_GetDbInfo)
							{
								LorvoZo.DbInfo jogap = new LorvoZo.DbInfo()
								{
									db_name = ish.dbname,
									isAnExistingDb = true,
								};
								// Both counts and update_seq are read inside one transaction, so
								// they come from a single snapshot of the database. The
								// transaction is rolled back because nothing is written.
								dCon.BeginTransaction();
								var tq = dCon.Table<tbl_vw_doc>();
								jogap.doc_del_count = tq.Where(bir => bir.isdeleted).Count();
								jogap.doc_count = tq.Where(bir => !bir.isdeleted).Count();
								OrtElz.DoIfNotNull(tq.OrderByDescending(bir => bir.Id).FirstOrDefault(), (enson => { jogap.update_seq = enson.Id.SafeString(); }));
								dCon.Rollback();
								// A failed size lookup only leaves size_on_disk at its default and
								// does not fail the job.
								_IslemSonucu helperSonuc = Helper_File.fnGetDbSizeLong(Ayar.fnDbFullPathForSqlite(ish.dbname));
								if (helperSonuc.IsSuccess) { jogap.size_on_disk = helperSonuc.fnGetTag<long>(); }
								sonuc.fnSetTag(jogap);
							}
							else if (ish.isSpecialCommand_GetSingleDoc)
							{
								string doc_id = ish.requestUrl.SafeString();
								string rev_id = ish.requestObject.SafeString();
								if (doc_id == OrtElz.BOSH)
								{
									sonuc = _IslemSonucu.fnCiktiHata("Empty doc_id");
								}
								else
								{
									string jogap = null;
									// Ids for which isLocalId is true are read from tbl_localdoc.
									// Other ids resolve the document row first and then fetch the
									// body from tbl_rev for either the winning or the requested
									// revision.
									if (doc_id.isLocalId())
									{
										OrtElz.DoIfNotNull(_fnInner_GetTblRow_LocalDoc(dCon, doc_id), (bulunan) => { jogap = bulunan.bodyjson; });
									}
									else
									{
										tbl_doc docBul = _fnInner_GetTblRow_SingleDoc(dCon, doc_id);
										if (docBul != null)
										{
											var query = dCon.Table<tbl_rev>().Where(bir => bir.doc_id == docBul.doc_id);
											if (rev_id == OrtElz.BOSH)
											{
												query = query.Where(bir => bir.doc_rev == docBul.doc_rev_winning);
											}
											else
											{
												query = query.Where(bir => bir.doc_rev == rev_id);
											}
											OrtElz.DoIfNotNull(query.FirstOrDefault(), (okunanRev) => { jogap = okunanRev.bodyjson; });
										}
									}
									if (jogap == null)
									{
										// Finding no body, whether from a missing document or a
										// missing revision, gives a NOT_FOUND failure.
										sonuc = _IslemSonucu.fnCiktiHata("document not found").fnSetNetijani(enIslemSonucu.NOT_FOUND);
									}
									else
									{
										sonuc.fnSetTag(jogap);
									}
								}
							}
							else if (ish.requestUrl == URL._changes)
							{
								GetChangesRequest hys = ish.requestObject as GetChangesRequest;
								long longSince;
								var typeRevs = dCon.Table<tbl_rev>();
								var querySonuclar = dCon.Table<tbl_vw_doc>();
								ChangesResponse cr = new ChangesResponse();
								List<tbl_doc> lstOkunan = new List<tbl_doc>();
								List<ChangesResponse.Row> rLayinci = new List<ChangesResponse.Row>();
								// Since is treated as a row Id bound. For example, Since "42"
								// returns rows with Id 43 and up; text that is not numeric, or a
								// value of 0 or less, reads from the start.
								if (long.TryParse(hys.Since, out longSince) && longSince > 0) { querySonuclar = querySonuclar.Where(bir => bir.Id > longSince); }
								if (hys.Limit != null && hys.Limit > 0){ querySonuclar=querySonuclar.Take(hys.Limit.Value); }
								// Serialising the view rows and reading them back yields tbl_doc
								// objects, on which fnIshleAfter_DbOkuma can then run.
								lstOkunan = HelperJson.DeSerializeFromPagedList<tbl_doc>(HelperJson.SerializeToPagedList(querySonuclar.ToList()));
								foreach(tbl_doc birTane in lstOkunan)
								{
									birTane.fnIshleAfter_DbOkuma();
									ChangesResponse.Row row = new ChangesResponse.Row() { Id = birTane.doc_id, Seq = birTane.Id.SafeString(), Deleted = birTane.isdeleted };
									List<ChangesResponse.Change> lstChangeResults = new List<ChangesResponse.Change>();
									lstChangeResults.Add(new ChangesResponse.Change() { Rev = birTane.doc_rev_winning });
									if (hys.IncludeDocs != null)
									{
										if (hys.IncludeDocs.Value)
										{
											// The included body is the winning revision from
											// tbl_rev. If it is missing, the exception is caught
											// below and the whole changes request fails.
											tbl_rev trv = typeRevs.FirstOrDefault(rev => rev.doc_id == birTane.doc_id && rev.doc_rev == birTane.doc_rev_winning);
											if (trv == null) { throw new Exception("null rev body!"); } else { row.IncludedDoc = trv.bodyjson; }
										}
									}
									row.Changes = lstChangeResults.ToArray();
									rLayinci.Add(row);
								}
								cr.Results = rLayinci.ToArray();
								sonuc.fnSetTag(rLayinci);
								// LastSeq is the Id of the last row read. With no rows, the
								// incoming Since is echoed back, so the caller's position is kept.
								if (lstOkunan.isVarElemanBunda()) { cr.LastSeq = lstOkunan.Last().Id.SafeString(); }
								else { cr.LastSeq = hys.Since; }
								sonuc.fnSetTag(cr);
							}
							else if (ish.requestUrl == URL._revs_diff)
							{
								IDictionary<string, JToken> gelenler = ish.requestObject.ToString().parse_to_JObject().verAsDictionary();
								List<tbl_doc> lstOkunan = new List<tbl_doc>();

								// Ids are looked up in batches of at most 300 per query. Ids with
								// no stored document are never removed from gelenler, so all their
								// requested revisions are reported as missing.
								gelenler.Keys.DoPartition(300).DoForEach((List<string> parcaBir) => { lstOkunan.AddRange(_fnInner_GetTblRow_Docs(dCon, parcaBir)); });
								foreach (tbl_doc birBulunan in lstOkunan)
								{
									if (gelenler.ContainsKey(birBulunan.doc_id))
									{
										birBulunan.fnIshleAfter_DbOkuma();
										List<string> lstIstenen = gelenler[birBulunan.doc_id].ToObject<List<String>>();
										// Requested revisions that the document holds and that are
										// not flagged ismissing are dropped. For example, if [1-a,
										// 2-b] is requested and only 1-a is held, [2-b] remains.
										foreach (var bir in birBulunan.sluj_dic_revs) { if (!bir.Value.ismissing && lstIstenen.Contains(bir.Key)) { lstIstenen.Remove(bir.Key); } }
										if (lstIstenen.isYokElemanBunda()) { gelenler.Remove(birBulunan.doc_id); }
										else { gelenler[birBulunan.doc_id] = JArray.Parse(lstIstenen.JsonSerialize()); }
									}
								}
								JObject jobjJogap = new JObject();
								foreach (KeyValuePair<string, JToken> birKalan in gelenler)
								{
									// Each id left over becomes an entry shaped as {"missing":
									// [...]}, and the missing array is then filled with the
									// remaining revisions.
									jobjJogap[birKalan.Key] = (new { missing = new List<string>() }).JsonSerialize().parse_to_JObject();
									jobjJogap[birKalan.Key][FLD.missing] = birKalan.Value;
								}
								sonuc.fnSetTag(jobjJogap.ToString());
							}
							else if (ish.requestUrl == URL.bulkGet_withRevs)
							{
								var dbSorgu = dCon.Table<tbl_rev>();
								JArray jlstResults = new JArray();
								List<IdRevPair> lstIstenen = ish.requestObject as List<IdRevPair>;
								Dictionary<string, tbl_doc> dicOkunan = new Dictionary<string, tbl_doc>();
								// Ids are de-duplicated before lookup because dicOkunan.Add would
								// throw on a second row with the same doc_id. Duplicate pairs in
								// the request still each get their own result entry.
								lstIstenen.Select(bir => bir.Id).Distinct().DoPartition(300).DoForEach((List<string> parcaBir) => { _fnInner_GetTblRow_Docs(dCon, parcaBir).ForEach((gelenBir) => { dicOkunan.Add(gelenBir.doc_id, gelenBir); }); });
								foreach (IdRevPair birIstenen in lstIstenen)
								{
									tbl_doc obtainedDoc = null;
									JObject bulunanDocs = new JObject { };
									if (dicOkunan.ContainsKey(birIstenen.Id)) { obtainedDoc = dicOkunan[birIstenen.Id]; obtainedDoc.fnIshleAfter_DbOkuma(); }
									// An error entry is produced when the document is absent, the
									// revision is unknown to it, or the revision is flagged
									// ismissing.
									if (obtainedDoc == null || !obtainedDoc.sluj_dic_revs.ContainsKey(birIstenen.Rev) || obtainedDoc.sluj_dic_revs[birIstenen.Rev].ismissing)
									{
										var jobjEr = new JObject();
										jobjEr.Add(FLD.id, birIstenen.Id);
										jobjEr.Add(FLD.rev, birIstenen.Rev);
										jobjEr.Add(FLD.error, "not_found");
										jobjEr.Add(FLD.reason, "missing");
										bulunanDocs.Add(FLD.error, jobjEr);
									}
									else
									{
										tbl_rev rVw=dbSorgu.Where(bir => bir.doc_id == birIstenen.Id && bir.doc_rev==birIstenen.Rev).First();
										JObject bulunanVal = rVw.bodyjson.parse_to_JObject();
										// A body stored for a deleted revision gets _deleted set
										// to true, whether or not the field was already present.
										if (rVw.isdeleted) { if (bulunanVal.isVarField(FLD._deleted)) { bulunanVal[FLD._deleted] = true; } else { bulunanVal.Add(FLD._deleted, true); } }
										// Any _revisions field already in the body is handled by
										// AyirField_revisions. The history computed by
										// fnDoretBulkGetRevisionHistoryForThisRevision for the
										// requested revision is then added as _revisions.
										bulunanVal.AyirField_revisions();
										JObject wantedHackyInfo = obtainedDoc.fnDoretBulkGetRevisionHistoryForThisRevision(birIstenen.Rev);
										bulunanVal.Add(FLD._revisions, wantedHackyInfo);
										bulunanDocs.Add(FLD.ok, bulunanVal);
									}
									JObject tekBirResult = new JObject();
									tekBirResult.Add(FLD.id, birIstenen.Id);
									JArray jarrDocs = new JArray();
									tekBirResult.Add(FLD.docs, jarrDocs);
									jarrDocs.Add(bulunanDocs);
									jlstResults.Add(tekBirResult);
								}
								// The results array is serialised and passed through
								// IcinCouchDb._parseBulkDiffCevabini, and its return value becomes
								// the result tag.
								string str = (new JObject { { FLD.results, jlstResults } }).JsonSerialize(true);
								sonuc.fnSetTag(IcinCouchDb._parseBulkDiffCevabini(str));
							}
						}
						catch (Exception im)
						{
							sonuc = _IslemSonucu.fnCiktiHata(im);
						}
					}
					ish.Result = sonuc;
					ish.replyTo.Add(ish);
					ish.replyTo.CompleteAdding();
				}
			});
			bir.ConfigureAwait(false);
			return bir;
        }
		/// <summary>
		/// Unlike the public methods, this returns the whole answered job, so callers read its
		/// Result themselves.
		/// </summary>
		private static async Task<ReadJob> _Inner_ReadDocs(string dbAdi, string url, object paramsRequest)
		{
			ReadJob ish = new ReadJob() { dbname = dbAdi, requestUrl = url, requestObject = paramsRequest };
			YerliServer.fnEnqueueJob(ish);
			return await Task.Run(() => { return ish.replyTo.Take(); });
		}

		public static tbl_localdoc _fnInner_GetTblRow_LocalDoc(SQLiteConnection dCon, string doc_id)
		{
			tbl_localdoc bulunanRow = dCon.Table<tbl_localdoc>().FirstOrDefault(bir => bir.doc_id == doc_id);
			// The caller gets a DerinKopyaJson copy of the row, or null when no local document has
			// this id.
			if (bulunanRow != null) { return bulunanRow.DerinKopyaJson(); }
			return null;
		}

		public static tbl_doc _fnInner_GetTblRow_SingleDoc(SQLiteConnection dCon, string doc_id)
		{
			return _fnInner_GetTblRow_Docs(dCon, new List<string> { doc_id }).FirstOrDefault();
		}

		public static List<tbl_doc> _fnInner_GetTblRow_Docs(SQLiteConnection dCon, IEnumerable<string> id_listesi)
		{
			List<string> liste = id_listesi.ToList();
			// Rows come from the tbl_vw_doc view and are turned into tbl_doc through a JSON round
			// trip. Ids with no row are simply absent from the list, so the list can be shorter
			// than the input.
			return dCon.Table<tbl_vw_doc>().Where(bir => liste.Contains(bir.doc_id)).ToList().JsonSerialize().Deserialize<List<tbl_doc>>();
		}

		/// <summary>
		/// This returns a DerinKopyaJson copy of the stored document with Id reset to 0 and
		/// fnIshleAfter_DbOkuma applied. It returns null when the id is not found.
		/// </summary>
		public static tbl_doc _fnInner_OkuEskiSatiriIshleyerek(SQLiteConnection dCon, string _id)
		{
			tbl_doc setir_dokuman = null;
			OrtElz.DoIfNotNull(_fnInner_GetTblRow_SingleDoc(dCon, _id), (eskisi) => {
				setir_dokuman = eskisi.DerinKopyaJson();
				setir_dokuman.Id = 0;
				setir_dokuman.fnIshleAfter_DbOkuma();
			});
			return setir_dokuman;
		}

		#endregion private
    }
}
