/*
 * Runs database writes as queued jobs: document batches plus create, compact and delete commands.
 * Each public method wraps its request in a WriteJob, passes it to YerliServer.fnEnqueueJob and
 * blocks until the job's replyTo collection receives the finished job. _verTaskYazDbye is the
 * consumer loop: it takes one job at a time, does the work and replies by setting Result and
 * adding the job to its replyTo. A document batch is checked and parsed by _fnBarlag_0, then saved
 * in one SQLite transaction on the database's write connection. Regular documents are saved either
 * as new edits, which generate revision ids, or as replicated revisions that carry their own
 * _revisions history; local documents keep a single stored revision per id.
 */
using Is3.Islemler;
using Is3.Dil;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections;
using YerliServer.Objeler;
using Newtonsoft.Json.Linq;
using YerliServer.Jobs;

namespace YerliServer
{
    public static class Write
    {
        /// <summary>
        /// Builds and enqueues a document-write job, then waits for the consumer to hand the same
        /// job back with its Result filled in. ToList takes a snapshot of the input, so the
        /// consumer never enumerates the caller's sequence.
        /// </summary>
        private static async Task<WriteJob> _Inner_WriteDocs(string dbAdi, IEnumerable<string> lst_docs, bool new_edits = true, bool all_or_nothing = true)
        {
            WriteJob thisJob = new WriteJob()
            {
                dbname = dbAdi,
                lst_docs = lst_docs.ToList(),
                isNewEdits = new_edits,
                isAllOrNothing = all_or_nothing
            };

            // The job must be queued before the wait below starts, because only the consumer ever
            // adds to replyTo.
            YerliServer.fnEnqueueJob(thisJob);
            // Take blocks a thread-pool thread until the consumer adds the processed job to
            // replyTo.
            return await Task.Run(() =>
            {
                return thisJob.replyTo.Take();
            });
        }

        public static async Task<_IslemSonucu> tryWriteDocs(string dbAdi, IEnumerable<string> lst_docs, bool new_edits = true, bool all_or_nothing = true)
        {
            // The returned job is the object that was enqueued, so its Result is the one the
            // consumer set.
            WriteJob thisJob = await _Inner_WriteDocs(dbAdi, lst_docs, new_edits, all_or_nothing);
            return thisJob.Result;
        }

        public static async Task<_IslemSonucu> tryWriteSingleDoc(string dbAdi, string doc_bu, bool new_edits = true)
        {
            // A one-element collection is sent with all_or_nothing left at its default of true, so
            // the single document goes through the same checks and the same transaction as a
            // batch.
            return await tryWriteDocs(dbAdi, [doc_bu], new_edits);
        }

        /// <summary>
        /// Queues a create command. The consumer only opens a bag for a database that does not
        /// exist yet; an existing database is left as it is.
        /// </summary>
        public static async Task<_IslemSonucu> tryDbCreate(string db_local)
        {
            WriteJob thisJob = new WriteJob()
            {
                dbname = db_local,
                isSpecialCommand_CreateDatabase = true
            };
            YerliServer.fnEnqueueJob(thisJob);
            // The reply is the same job object that was queued, returned once the consumer has
            // filled in Result.
            WriteJob db_yeni_ya_da_mevcut_mu = await Task.Run(() =>
            {
                return thisJob.replyTo.Take();
            });
            return db_yeni_ya_da_mevcut_mu.Result;
        }

        /// <summary>
        /// Queues a delete command. The consumer closes the database's connections and then deletes
        /// it.
        /// </summary>
        public static async Task<_IslemSonucu> tryDbDelete(string db_local)
        {
            WriteJob thisJob = new WriteJob()
            {
                dbname = db_local,
                isSpecialCommand_DeleteDatabase = true
            };
            YerliServer.fnEnqueueJob(thisJob);
            WriteJob db_yeni_ya_da_mevcut_mu = await Task.Run(() =>
            {
                return thisJob.replyTo.Take();
            });
            return db_yeni_ya_da_mevcut_mu.Result;
        }

        /// <summary>
        /// Queues a compact command, which the consumer runs as a SQLite VACUUM on the write
        /// connection.
        /// </summary>
        public static async Task<_IslemSonucu> tryDbCompact(string db_local)
        {
            WriteJob thisJob = new WriteJob()
            {
                dbname = db_local,
                isSpecialCommand_CompactDatabase = true
            };
            YerliServer.fnEnqueueJob(thisJob);
            WriteJob db_yeni_ya_da_mevcut_mu = await Task.Run(() =>
            {
                return thisJob.replyTo.Take();
            });
            return db_yeni_ya_da_mevcut_mu.Result;
        }

        /// <summary>
        /// Underscore-prefixed fields stripped from incoming bodies by
        /// _fnTemizle_UnderscoredFields. _id, _rev and _deleted are not in the set, so they stay in
        /// the stored JSON.
        /// </summary>
        static System.Collections.Generic.HashSet<string> hsReserverdWords = new HashSet<string>() { "_attachments", "_revisions", "_revs_info", "_conflicts", "_deleted_conflicts", "_local_seq", "_rev_tree", "_replication_id", "_replication_state", "_replication_state_time", "_replication_state_reason", "_replication_stats" };

        /// <summary>
        /// Starts the consumer task. It runs until bcoll is marked complete and drained, and it
        /// never returns a value per job; each result travels back through the job's replyTo.
        /// </summary>
        public static Task _verTaskYazDbye(System.Collections.Concurrent.BlockingCollection<WriteJob> bcoll)
        {
            Task retVal = Task.Run(() =>
            {
                // GetConsumingEnumerable blocks while the queue is empty, so jobs are handled
                // strictly one after another in the order they were taken.
                foreach (var itteration in bcoll.GetConsumingEnumerable())
                {
                    itteration.dbname = itteration.dbname.SafeString();
                    // An invalid name skips all work; the validation failure becomes the job's
                    // Result.
                    _IslemSonucu sonuc = YerliAyar.isValidDbAdi(itteration.dbname);
                    if (sonuc.IsSuccess)
                    {
                        try
                        {
                            if (itteration.isSpecialCommand_CreateDatabase)
                            {
                                // The bag is opened and disposed at once; nothing is written to it
                                // here.
                                if (!Utils.isVarDb(itteration.dbname))
                                {
                                    using (var newBag = Utils.verBag(itteration.dbname))
                                    {
                                    }
                                }
                                // The server's bag list is reset to null after a create, whether
                                // or not a new database was opened.
                                YerliServer.lstBaglarYerliServer = null;
                            }
                            else
                            if (itteration.isSpecialCommand_CompactDatabase)
                            {
                                // The true flag is passed for compact and for document writes,
                                // which both need the write connection. The null-conditional call
                                // means a missing bag just ends with the earlier success result.
                                var bagVar = BagVirtual.fnGetSingleBagWithConnections(itteration.dbname, true);
                                bagVar?.slujWriteConnection.Execute("VACUUM");
                            }
                            else
                            if (itteration.isSpecialCommand_DeleteDatabase)
                            {
                                // When no bag is found, nothing is deleted and sonuc keeps the
                                // successful name-validation result.
                                var bagVar = BagVirtual.fnGetSingleBagWithConnections(itteration.dbname, false);
                                if (bagVar != null)
                                {
                                    // Both connections are closed and dropped, and the collector
                                    // is forced to run finalizers, before the delete is attempted.
                                    // Until then the database files may still be held open.
                                    bagVar.slujReadConnection?.Close();
                                    bagVar.slujWriteConnection?.Close();
                                    bagVar.slujReadConnection = null;
                                    bagVar.slujWriteConnection = null;
                                    GC.Collect();
                                    GC.WaitForPendingFinalizers();
                                    sonuc = Utils.fnDeleteDatabase(itteration.dbname);
                                }
                            }
                            else
                            {
                                // A missing database turns the batch into a failure before any
                                // parsing.
                                if (!Utils.isVarDb(itteration.dbname))
                                {
                                    sonuc = _IslemSonucu.fnCiktiHata($"{klYazi.Anx_CLN(Is3.enYazilar.yerliServer_nonExistentDb)}{itteration.dbname}");
                                }
                                if (sonuc.IsSuccess)
                                {
                                    // On success the validator attaches the parsed (id, JObject)
                                    // list as the result's tag, which is read back just below.
                                    sonuc = _fnBarlag_0(itteration);
                                }
                                if (sonuc.IsSuccess)
                                {
                                    // The parsed pairs keep the request's order, including
                                    // repeated ids when new_edits is false.
                                    var lstOrijinalGelen = sonuc.fnGetTag<List<Ikili<string, JObject>>>();
                                    var singleBag = BagVirtual.fnGetSingleBagWithConnections(itteration.dbname, true);
                                    var dCon = singleBag.slujWriteConnection;

                                    // A failed batch below is never committed, so its transaction
                                    // can still be open when the next job arrives; this rollback
                                    // discards that leftover work before a new transaction starts.
                                    if (dCon.IsInTransaction) dCon.Rollback();

                                    dCon.BeginTransaction();

                                    // First pass: local documents always, and regular documents
                                    // only for new_edits:true. The first failure stops the pass
                                    // and leaves sonuc as a failure, so nothing is committed.
                                    foreach (var newKvp in lstOrijinalGelen)
                                    {
                                        string doc_id = newKvp.Key;
                                        JObject json_obj = newKvp.Value;

                                        if (doc_id.isLocalId())
                                        {
                                            sonuc = _fnReel_Save_LocalDoc(dCon, json_obj);
                                            if (sonuc.IsFailure) break;
                                        }
                                        else
                                        {
                                            // With new_edits:false the validator has already
                                            // rejected local ids, so in that mode this loop saves
                                            // nothing and all regular documents are handled by the
                                            // grouped pass below.
                                            if (itteration.isNewEdits)
                                            {
                                                sonuc = _fnReel_Save_Doc_NewEdits(dCon, json_obj);
                                                if (sonuc.IsFailure) break;
                                            }
                                        }
                                    }

                                    if (!itteration.isNewEdits)
                                    {
                                        //new_edits:false
                                        var _geldigiSirali = lstOrijinalGelen.Select(grk => grk.Key).ToList();
                                        // Revisions for one id are saved together, and groups are
                                        // ordered by the last position of their id in the request.
                                        // Example: keys [a, b, a] give a last index of 2 for a and
                                        // 1 for b, so b is written before a. Inside a group the
                                        // revisions stay in arrival order.
                                        var groupedByDoc = lstOrijinalGelen.GroupBy(grk => grk.Key)
                                            .OrderBy(bir => _geldigiSirali.LastIndexOf(bir.Key)).ToList();
                                        foreach (var grk in groupedByDoc)
                                        {
                                            var docRevs = grk.Select(grk => grk.Value).ToList();
                                            sonuc = _fnReel_Save_Doc_OldEdits(dCon, docRevs);
                                            if (sonuc.IsFailure) break;
                                        }
                                    }

                                    // Any failed document leaves the whole batch uncommitted, so a
                                    // batch is saved in full or not at all.
                                    if (sonuc.IsSuccess) dCon.Commit();

                                    // The highest Id in tbl_vw_doc is recorded as the latest
                                    // written sequence, only when the batch was committed.
                                    var enSon = dCon.Table<tbl_vw_doc>().OrderByDescending(bir => bir.Id).FirstOrDefault();
                                    if (sonuc.IsSuccess) enSon.DoIfNotNull(eccbirb =>
                                    {
                                        singleBag.enSonYazilanSekans = eccbirb.Id;
                                    });
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions also become failure results: a JSON parse error, a bad
                            // _revisions start or a database error. The open transaction is not
                            // committed.
                            sonuc = _IslemSonucu.fnCiktiHata(ex);
                        }
                    }
                    // Every job gets exactly one reply, including jobs rejected by name
                    // validation.
                    itteration.Result = sonuc;
                    itteration.replyTo.Add(itteration);
                    // CompleteAdding after the single Add marks the reply collection as finished.
                    itteration.replyTo.CompleteAdding();
                } //end of foreach
            });

            retVal.ConfigureAwait(false);
            return retVal;
        }

        /// <summary>
        /// Saves the replicated revisions of one document id, in order. It builds the revision tree
        /// from each body's own _rev and _revisions instead of generating ids.
        /// </summary>
        private static _IslemSonucu _fnReel_Save_Doc_OldEdits(SQLite.SQLiteConnection dCon, List<JObject> liste)
        {
            // Every entry in liste shares one _id, because the caller groups them by that key.
            string doc_id = liste.First()[ForCouchDb.FLD._id].SafeString();
            var setir_dokuman = Read._fnInner_OkuEskiSatiriIshleyerek(dCon, doc_id);
            if (setir_dokuman == null)
            {
                setir_dokuman = tbl_doc.fnYeniDoc(doc_id);
            }

            foreach (var newJsonRevision in liste)
            {
                // Works on a deep copy, so the parsed request object is not changed by the saves
                // below.
                JObject newRevisedDoc = newJsonRevision.DerinKopyaToJObject<JObject>();

                string doc_rev = newRevisedDoc[ForCouchDb.FLD._rev].SafeString();
                List<string> tarihi = new List<string>();

                // Re-sending a revision that already exists with a body fails the whole replicated
                // save. It is not skipped.
                if (setir_dokuman.sluj_dic_revs.ContainsKey(doc_rev) && !setir_dokuman.sluj_dic_revs[doc_rev].ismissing)
                {
                    //revision conflict
                    return _IslemSonucu.fnCiktiHata($"such revision already exists: {setir_dokuman.doc_id}/{doc_rev}");
                }
                setir_dokuman.dokuman_tipi = newRevisedDoc[ForCouchDb.FLD.dokuman_tipi].SafeString();
                // _revisions.ids runs from newest to oldest, and start is the generation number of
                // the first id.
                if (newRevisedDoc[ForCouchDb.FLD._revisions] != null && newRevisedDoc[ForCouchDb.FLD._revisions][ForCouchDb.FLD.start].SafeString() != OrtElz.BOSH)
                {
                    // A start value that does not parse throws; the outer catch turns that into a
                    // failure for the whole batch.
                    long start = long.Parse(newRevisedDoc[ForCouchDb.FLD._revisions][ForCouchDb.FLD.start].SafeString());

                    newRevisedDoc[ForCouchDb.FLD._revisions][ForCouchDb.FLD.ids].DoIfNotNull(token =>
                    {
                        (token as JArray).DoForEach(birTarih =>
                        {
                            // Example: start 3 and ids [c, b, a] give the history [3-c, 2-b, 1-a].
                            tarihi.Add($"{start.ToString()}{OrtElz.MINUS}{birTarih.Value<string>().SafeString()}");
                            start--;
                        });
                    });

                }
                // The newest entry in the history must be the revision being saved; otherwise the
                // body contradicts itself.
                if (tarihi.isVarElemanBunda() && tarihi.First() != doc_rev)
                {
                    return _IslemSonucu.fnCiktiHata("first in _revisions doesn't match _rev of document");
                }
                // After this removal the history holds only ancestors, e.g. [2-b, 1-a], and its
                // first item (2-b) becomes the new revision's parent.
                if (tarihi.isVarElemanBunda()) tarihi.Remove(doc_rev);

                string _atasi = tarihi?.FirstOrDefault();
                string _cocugu = doc_rev;
                // Walks the ancestors from newest to oldest and links each one to the revision
                // after it. Ancestors not yet known are added as missing placeholders with no
                // parent and no body. With [2-b, 1-a], 2-b gets child 3-c and 1-a gets child 2-b.
                tarihi.ForEach(birRev =>
                {
                    RevNode childRev = null;
                    if (setir_dokuman.sluj_dic_revs.ContainsKey(birRev)) childRev = setir_dokuman.sluj_dic_revs[birRev];

                    if (childRev == null)
                    {
                        childRev = new RevNode() { _rev = birRev };
                        childRev.parent_rev = null; //no known parent
                        childRev.ismissing = true;
                        setir_dokuman.sluj_dic_revs.Add(birRev, childRev);
                    }
                    // Existing nodes gain the child link but keep their stored parent_rev.
                    childRev.lst_child_revs.Add(_cocugu);
                    _cocugu = birRev;
                });

                // A revision with no _revisions history gets a null parent and becomes a root of
                // the tree.
                RevNode newRev = new RevNode()
                {
                    ismissing = false,
                    _rev = doc_rev,
                    parent_rev = _atasi
                };
                newRev.fnSetIsDeleted_bundan(newRevisedDoc);
                // If this revision was already a missing placeholder (its body is absent,
                // otherwise the check above would have failed), the children it collected are
                // copied so the tree stays connected.
                if (setir_dokuman.sluj_dic_revs.ContainsKey(doc_rev))
                {
                    foreach (var birCocuk in setir_dokuman.sluj_dic_revs[doc_rev].lst_child_revs) newRev.lst_child_revs.Add(birCocuk);
                }
                setir_dokuman.sluj_dic_revs[doc_rev] = newRev;


                //yeni dokumani tbl_rev de saklayalim
                tbl_rev rev_tbl = new tbl_rev()
                {
                    isdeleted = newRev.isdeleted,
                    Id = 0, //zeroIsNew integer_64
                    doc_id = doc_id,
                    doc_rev = doc_rev,
                    bodyjson = $"{newRevisedDoc}"
                };
                dCon.Insert(rev_tbl);

                //rev olarak sakladigimiz tabloda tadilat yaptigimizdan
                //dominant degerli rev/winning,conflicted,chosen ... durumla ilgili fonksiyonu tetikletelim
                setir_dokuman.fnYaz_Revleri_WithWinning();
            } //end of foreach liste i.e. doc oldEdit

            // The document row is written once, after all its revisions have been added to the
            // in-memory tree.
            dCon.Insert(setir_dokuman);
            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// Saves one regular document as a new edit: it checks the supplied _rev against the stored
        /// tree, generates a fresh revision id and adds it as a child of that parent.
        /// </summary>
        private static _IslemSonucu _fnReel_Save_Doc_NewEdits(SQLite.SQLiteConnection dCon, JObject obj)
        {
            // The deep copy keeps the parsed request object unchanged while _rev and reserved
            // fields are rewritten below.
            JObject newJson = obj.DerinKopyaToJObject<JObject>();
            //sqlite db operations
            string doc_id = newJson[ForCouchDb.FLD._id].SafeString();
            string doc_rev = newJson[ForCouchDb.FLD._rev].SafeString();

            var setir_dokuman = Read._fnInner_OkuEskiSatiriIshleyerek(dCon, doc_id);

            RevNode newRev = null;

            // Reserved fields are stripped before the body is stored, so values such as _conflicts
            // in the request are never saved.
            _fnTemizle_UnderscoredFields(newJson);

            // Without a stored row there is nothing to update, so a supplied _rev is an error.
            if (newJson.isVarField_rev() && setir_dokuman == null)
            {
                //not exists
                return _IslemSonucu.fnCiktiHata("nonexistent _id");
            }
            // Creating a document that already exists needs its current _rev; leaving it out is a
            // conflict.
            if (!newJson.isVarField_rev() && setir_dokuman != null)
            {
                //conflict
                return _IslemSonucu.fnCiktiHata("document update conflict");
            }
            if (setir_dokuman == null)
            {
                //new document
                setir_dokuman = tbl_doc.fnYeniDoc(doc_id);
            }
            if (newJson.isVarField_rev())
            {
                // An update must name a revision that exists in the tree and is a leaf. Editing an
                // older revision would branch the history and is rejected.
                if (setir_dokuman.sluj_dic_revs.ContainsKey(doc_rev) == false)
                {
                    return _IslemSonucu.fnCiktiHata("no such parent");
                }
                else
                {
                    if (setir_dokuman.sluj_dic_revs[doc_rev].sluj_isLeafRev == false)
                    {
                        return _IslemSonucu.fnCiktiHata("parent is not a leaf revision");
                    }
                }
            }
            // The new revision id comes from fnRevId_Generate, computed from the body and the
            // previous _rev.
            newRev = new RevNode()
            {
                ismissing = false,
                _rev = OrtElz.clsRevNode.fnRevId_Generate(newJson, doc_rev),
                parent_rev = null
            };
            newRev.fnSetIsDeleted_bundan(newJson);
            // The new node goes into the tree before the parent link is set, so a new document's
            // first revision stays a root with no parent.
            setir_dokuman.sluj_dic_revs.Add(newRev._rev, newRev);
            if (newJson.isVarField_rev())
            {
                newRev.parent_rev = doc_rev;
                setir_dokuman.sluj_dic_revs[doc_rev].lst_child_revs.Add(newRev._rev);
            }

            // The stored body carries its own new revision id.
            newJson[ForCouchDb.FLD._rev] = newRev._rev;
            //yeni dokumani tbl_rev de saklayalim
            tbl_rev rev_tbl = new tbl_rev()
            {
                isdeleted = newRev.isdeleted,
                Id = 0, //zeroIsNew integer_64
                doc_id = doc_id,
                doc_rev = newRev._rev,
                bodyjson = $"{newJson}"
            };

            // The winning revision is computed after the tree is updated, and both rows are
            // inserted only once that step has run.
            setir_dokuman.dokuman_tipi = newJson[ForCouchDb.FLD.dokuman_tipi].SafeString();
            //rev olarak sakladigimiz tabloda tadilat yaptigimizdan
            //dominant degerli rev/winning,conflicted,chosen ... durumla ilgili fonksiyonu tetikletelim
            setir_dokuman.fnYaz_Revleri_WithWinning();
            //rev islemi bittikten sonra insert yapalim
            dCon.Insert(rev_tbl);
            dCon.Insert(setir_dokuman);

            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// Saves a document with a local id in tbl_localdoc. It stores a single current revision
        /// with no tree: an update must quote the stored _rev, and an insert must not find an
        /// existing row.
        /// </summary>
        private static _IslemSonucu _fnReel_Save_LocalDoc(SQLite.SQLiteConnection dCon, JObject obj)
        {
            string doc_id = obj[ForCouchDb.FLD._id].SafeString();
            string doc_rev = obj[ForCouchDb.FLD._rev].SafeString();
            // The new id is computed before the checks and used only on success; the previous _rev
            // is an input to it.
            string newRev = OrtElz.clsRevNode.fnRevId_Generate(obj, doc_rev);
            var mevcutlocaldoc = Read._fnInner_GetTblRow_LocalDoc(dCon, doc_id);

            if (!doc_id.isLocalId())
            {
                return _IslemSonucu.fnCiktiHata("only local id saving is supported in this fn");
            }

            // With _rev present the call is an update. Only this branch strips reserved fields; an
            // insert stores the body as received plus the added _rev.
            if (obj.isVarField_rev())
            {
                _fnTemizle_UnderscoredFields(obj);
                //_rev in kumanda disinda set edilmis degeri var, update yapilacak
                if (mevcutlocaldoc == null)
                {
                    return _IslemSonucu.fnCiktiHata("no such local document");
                }
                // Optimistic check: a _rev that differs from the stored one means another write
                // came first.
                if (mevcutlocaldoc.doc_rev != doc_rev)
                {
                    //conflict
                    return _IslemSonucu.fnCiktiHata("document update conflict");
                }
                // obj is the caller's parsed object and is changed in place here, with no copy
                // taken.
                obj[ForCouchDb.FLD._rev] = newRev;

                mevcutlocaldoc.doc_rev = newRev;
                mevcutlocaldoc.bodyjson = obj.ToString();
                dCon.Update(mevcutlocaldoc);
            }
            else
            {
                // A create without _rev fails if the id is already stored.
                if (mevcutlocaldoc != null)
                {
                    //conflict, insert edilemez
                    return _IslemSonucu.fnCiktiHata("document update conflict");
                }
                obj.Add(ForCouchDb.FLD._rev, newRev);

                dCon.Insert(new tbl_localdoc()
                {
                    doc_rev = newRev,
                    bodyjson = obj.ToString(),
                    doc_id = doc_id
                });
            }

            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// Removes top-level keys that start with an underscore and appear in hsReserverdWords.
        /// Example: keys _id, _conflicts and _foo leave _id and _foo.
        /// </summary>
        private static void _fnTemizle_UnderscoredFields(JObject obj)
        {
            obj.verAsDictionary().Select(fld => fld.Key.SafeString()).Where(fld => fld.StartsWith("_")).DoForEach(fld =>
            {
                if (hsReserverdWords.Contains(fld)) obj.Remove(fld);
            });
        }

        /// <summary>
        /// Parses each JSON string and checks the whole batch before anything is written. On
        /// success the parsed (id, JObject) pairs are attached as the result's tag; the first
        /// failed rule stops the checks.
        /// </summary>
        private static _IslemSonucu _fnBarlag_0(WriteJob tek)
        {
            _IslemSonucu retval = _IslemSonucu.verOlumluCevap();
            // Each pair keys the document by its _id as a string. A document without _id gets an
            // empty key, which the next check rejects.
            List<Ikili<string, JObject>> lstOrijinalGelen = tek.lst_docs.Select(_dok => _dok.parse_to_JObject())
                .Select(bir => new Ikili<string, JObject>(bir[ForCouchDb.FLD._id].SafeString(), bir))
                .ToList();

            // An empty _id anywhere in the batch fails it before any mode-specific rule runs.
            if (lstOrijinalGelen.Any(kvp => kvp.Key == OrtElz.BOSH))
            {
                retval = _IslemSonucu.fnCiktiHata($"no empty _id allowed");
            }

            if (retval.IsSuccess)
            {
                if (tek.isNewEdits)
                {
                    // In new-edit mode each id may appear once. Keys [a, a] give 2 items but 1
                    // distinct id, so the batch fails.
                    if (lstOrijinalGelen.Count() != lstOrijinalGelen.Select(kvp => kvp.Key).Distinct().Count())
                    {
                        retval = _IslemSonucu.fnCiktiHata($"when {{new_edits:true}} no duplicate _id allowed");
                    }
                }
                else
                {
                    //dizi içinde _id = "" var mi
                    if (lstOrijinalGelen.Any(bir => bir.Key == OrtElz.BOSH))
                    {
                        retval = _IslemSonucu.fnCiktiHata($"when {{new_edits:false}} no empty _id allowed");
                    }

                    if (retval.IsSuccess)
                    {
                        // Replicated writes need a non-empty _rev on every document, because their
                        // revisions are stored as given.
                        if (lstOrijinalGelen.Any(bir => bir.Value[ForCouchDb.FLD._rev].SafeString() == OrtElz.BOSH))
                        {
                            retval = _IslemSonucu.fnCiktiHata($"when {{new_edits:false}} no empty _rev allowed");
                        }
                    }
                }
            }

            if (retval.IsSuccess)
            {
                foreach (var grk in lstOrijinalGelen)
                {
                    string doc_id = grk.Key;
                    JObject json_obj = grk.Value;
                    string doc_rev = json_obj[ForCouchDb.FLD._rev].SafeString();
                    // Per-document checks, in order: the _id field must exist and be non-empty,
                    // and it may not contain spaces.
                    if (!json_obj.isVarField_id() || doc_id == OrtElz.BOSH)
                    {
                        retval = _IslemSonucu.fnCiktiHata($"missing _id field");
                        break;
                    }
                    if (json_obj.isVarField_id() && doc_id.Contains(OrtElz.PROBEL))
                    {
                        retval = _IslemSonucu.fnCiktiHata($"_id shouldn't contain spaces");
                        break;
                    }
                    if (json_obj.isVarField_rev() && doc_rev == OrtElz.BOSH)
                    {
                        retval = _IslemSonucu.fnCiktiHata($"invalid _rev format");
                        break;
                    }

                    // Replicated mode needs an explicit _rev field, and local ids may only be
                    // written as new edits, because local saves keep no revision history.
                    if (!json_obj.isVarField_rev() && !tek.isNewEdits)
                    {
                        retval = _IslemSonucu.fnCiktiHata($"when new_edits:false _rev field is mandatory");
                        break;
                    }
                    if (doc_id.isLocalId() && !tek.isNewEdits)
                    {
                        retval = _IslemSonucu.fnCiktiHata($"when saving local docs, new_edits:true is mandatory");
                        break;
                    }
                } //end foreach
            }

            // The tag is set only on success, so the writer reads the list only after validation
            // has passed.
            if (retval.IsSuccess) retval.fnSetTag(lstOrijinalGelen);

            return retval;
        }


    }
}
