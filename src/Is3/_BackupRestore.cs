/*
 * Restores a CouchDB database from a ZIP backup whose entries are JSON arrays of documents. After
 * an initial database check and a file pick, the archive is validated and then, on a background
 * task, each data file's documents are bulk-written to the server in batches, followed by the
 * design documents from a resource and a freshly generated info document. A wait window shows
 * progress while this runs and is stopped once the task ends. Any failure or exception on the way
 * becomes a failed result, prefixed with a general restore-failed message.
 */
using Is3.Dil;
using Is3.Islemler;
using static Is3.Islemler.YerliAyar;
using Obnero.Ortak;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using static Obnero.Ortak.ForCouchDb;

namespace Is3
{
    public static class _BackupRestore
    {
        public static async Task<_IslemSonucu> doRestore(kayitli_CouchBag buBag)
        {
            // The check runs in restore mode, and a failure is returned as it stands, before any
            // file is asked for.
            var barlag = await IcinCouchDb._fnDb_InitialCheck(buBag, isRestoreYapiliyor: true);

            if (barlag.IsFailure) return barlag;

            var dosya_adi = await Helper_Excel.VerDosyaAdini_OpenIcin_ZIP();
            // A null file name means the user chose no file.
            if (dosya_adi == null)
            {
                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(); // bu ozel, hata ekrana basilmamali
            }

            var _bekle_title = Dil.klYazi.ToYazi(enYazilar.server_doingRestoreBackup);
            var _progressReporter = OrtElz.verIProgressReporter;
            // The wait window is opened before the background task and closed again after it
            // returns, whatever its result.
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(_bekle_title);
            barlag = await Task.Run(async () =>
                        {
                            try
                            {
                                var bag = buBag.fnVerUnifiedBagi();
                                var akis = await dosya_adi.OpenReadAsync();
                                using (var zipArhiw = new ZipArchive(akis, ZipArchiveMode.Read))
                                {
                                    // Entries are processed in name order, compared character by
                                    // character, so "part10" comes before "part2".
                                    var liste = zipArhiw.Entries.OrderBy(bir => bir.Name).ToList();
                                    // The extension test is case-insensitive, so a ".JSON" entry
                                    // is accepted.
                                    if (liste.Any(bir => bir.Name.ToLowerInvariant().EndsWith(OrtElz.EXTEN_JSON) == false))
                                        return _IslemSonucu.fnCiktiHata(enYazilar.server_restoreFromBackup_allFileShouldOfTypeJson);

                                    // At least two entries are needed: the info file plus at least
                                    // one data file.
                                    if (liste.Count < 2)
                                        return _IslemSonucu.fnCiktiHata(enYazilar.server_restoreFromBackup_zipFileShouldContainAtLeaset2files);

                                    // The info entry must exist, must deserialize to a non-null
                                    // object and must appear exactly once; each check fails with
                                    // the same message.
                                    var info_onemli_entry = liste.FirstOrDefault(bir => bir.Name == OrtElz.filename_infoOnemli);
                                    if (info_onemli_entry == null)
                                        return _IslemSonucu.fnCiktiHata(enYazilar.server_restoreFromBackup_zipHasToHave1infoOnemli);

                                    if (info_onemli_entry.verZipArchiveEntryIcerigini().Deserialize<Islemler.InfoOnemli>(true) == null)
                                        return _IslemSonucu.fnCiktiHata(enYazilar.server_restoreFromBackup_zipHasToHave1infoOnemli);

                                    if (liste.Where(bir => bir.Name == OrtElz.filename_infoOnemli).Count() != 1)
                                        return _IslemSonucu.fnCiktiHata(enYazilar.server_restoreFromBackup_zipHasToHave1infoOnemli);

                                    // The info file is dropped here so that it is not imported as
                                    // a data file.
                                    liste = liste.Where(bir => bir.Name != OrtElz.filename_infoOnemli).ToList();

                                    for (int i = 0; i < liste.Count; i++)
                                    {
                                        var jsn = liste[i].verZipArchiveEntryIcerigini();

                                        // Counter is one-based for display, so the first file is
                                        // reported as 1 of the total.
                                        var sayac = i + 1;
                                        _progressReporter.Report(_bekle_title.Anx_NL() +
                                                        (Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.server_restoreBackup_toplamParcaSayisi), liste.Count)).Anx_NL() +
                                                        Dil.klYazi.Anx_CLN(enYazilar.server_restoreBackup_okunanParcaSayisi) + sayac);

                                        // Each kept document is collected as a JSON string for the
                                        // bulk write. JArray.Parse throws if the entry is not a
                                        // JSON array, and the catch below turns that into a failed
                                        // result.
                                        var lst_jobjeler = new List<string>();
                                        //array olarak olusturulduguna gore json array olarak mengileyelim.
                                        JArray.Parse(jsn).DoForEach(tek =>
                                        {
                                            var _id = tek[FLD._id].SafeString();
                                            // Entries with an empty _id are skipped. Design
                                            // documents and the backup's info document are skipped
                                            // too, because the design documents from the resource
                                            // and a newly generated info document are written after
                                            // the data.
                                            if (_id == OrtElz.BOSH || _id.StartsWith(ForCouchDb._Id_DesignDoc_Prefix) || _id == OrtElz.IdSluj.InfoOnemli)
                                                return; // devam

                                            // Documents without a revision get one generated from
                                            // their content, so they can still be written to the
                                            // database.
                                            if (tek[FLD._rev] == null)
                                                tek[FLD._rev] = OrtElz.clsRevNode.fnRevId_Generate((JObject)tek, rev_id_manual);

                                            lst_jobjeler.Add(tek.ToString());
                                            return;
                                        });

                                        // A file that holds only skipped documents is read but
                                        // nothing is written for it.
                                        if (lst_jobjeler.isYokElemanBunda() == false)
                                        {
                                            _progressReporter.Report(_bekle_title.Anx_NL() +
                                                        (Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.server_restoreBackup_toplamParcaSayisi), liste.Count)).Anx_NL() +
                                                        (Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.server_restoreBackup_okunanParcaSayisi), sayac)).Anx_NL() +
                                                           Dil.klYazi.ToYazi(enYazilar.server_restoreBackup_dataIsBeingWrittenToDb));

                                            // For example, 250 documents become batches of 100,
                                            // 100 and 50.
                                            var lst_uno_parts = lst_jobjeler.DoPartition(100); //toplu yaz, max 100
                                            foreach (var uno_part in lst_uno_parts)
                                            {
                                                // Each batch is tried up to three times, with a wait
                                                // of 150 between failed attempts. If the third
                                                // attempt also fails, that result is returned, and
                                                // the remaining batches and files are not written.
                                                for (var kacinciKez = 1; kacinciKez <= 3; kacinciKez++)
                                                {
                                                    barlag = await bag.getServerBu().BulkUpdate(Dil.klYazi.ToYazi(enYazilar.server_restoreBackup_couldntWriteDataToDb), false, uno_part.ToArray());
                                                    if (barlag.IsSuccess)
                                                        break;
                                                    await VMler.vmBase._fnAzajykGarash(150);
                                                }

                                                if (barlag.IsFailure)
                                                    return barlag;
                                            }

                                            _progressReporter.Report(_bekle_title.Anx_NL() +
                                                        (Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.server_restoreBackup_toplamParcaSayisi), liste.Count)).Anx_NL() +
                                                        Dil.klYazi.Anx_CLN(enYazilar.server_restoreBackup_convertedParcaSayisi) + sayac);
                                        }
                                    }
                                }

                                // Design documents come from the resource, not from the backup,
                                // and are written only after all data has been written.
                                barlag = await bag.getServerBu().BulkUpdate(Dil.klYazi.ToYazi(enYazilar.server_restoreBackup_couldntWriteDesignDocsToDb), true, new string[] { IcinCouchDb.verDocFromResource(ForCouchDb.Path.designdocs_v2020_in_resource) });
                                if (barlag.IsFailure) return barlag;

                                // The info document is regenerated rather than restored, because
                                // the backup's copy was skipped during import.
                                barlag = await bag.getServerBu().BulkUpdate(Dil.klYazi.ToYazi(enYazilar.server_couldntWriteInfoOnemliToDb), true, new string[] { fnGenerateNewInfoOnemli() });
                                if (barlag.IsFailure) return barlag;

                                return _IslemSonucu.verOlumluCevap();
                            }
                            catch (Exception exc)
                            {
                                return _IslemSonucu.fnCiktiHata(exc.Message);
                            }
                        });

            var netijeBu = barlag;
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

            // The inner error is appended on a new line after the general message, so both are
            // shown.
            if (netijeBu.IsFailure)
                return _IslemSonucu.fnCiktiHata(Dil.klYazi.ToYazi(enYazilar.server_restoreBackup_thereWereErrorsDuringRestoreCouldntComplete).Anx_NL() + netijeBu.ErrorMessage);

            return _IslemSonucu.verOlumluCevap();
        }
    }
}
