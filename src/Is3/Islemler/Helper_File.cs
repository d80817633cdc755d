/*
 * File helpers for attachments, temporary files, per-grid column settings and SQLite database
 * files. Attachments are uploaded to and downloaded from the URL given by
 * Helper_Web.fnGetUrlForUploads, using basic-auth credentials from Kesh.AyarBu. Grid settings are
 * JSON files in Yollar.SutunInleriPapkasy, named from a prefix and a SHA-256 hash of the grid key.
 * The read and write helpers turn exceptions into false, BOSH or null instead of throwing.
 */
using System.Text;
using Flurl;
using Flurl.Http;
using Is3.Dil;
using Obnero.Ortak;
using static Obnero.Ortak.OrtElz;
using Is3.VMler;
using Newtonsoft.Json;
using LorvoZo;
using AvaCommon;

namespace Is3.Islemler
{
    public static class Helper_File
    {
        /// <summary>
        /// An unavailable upload URL or a cancelled file picker gives the same special error
        /// result. Any other exception becomes an error result carrying the exception.
        /// </summary>
        public static async Task<_IslemSonucu> fnDoUploadAttachment(string? uploadFileAtThisPath = null)
        {
            var ayar = Kesh.AyarBu;
            var unifurl = Helper_Web.fnGetUrlForUploads();
            if (unifurl.IsFailure) { return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(); }

            var url = unifurl.fnGetTag<Url>();

            try
            {
                var isim = await Helper_Excel.VerDosyaAdini_OpenIcin_Attachment();
                if (isim == null) { return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(); }


                var yekun = await Helper_Web.fnDoUploadAttachment(await isim.OpenReadAsync(), isim.Name, url,
                    ayar.documentupload_basicauth_user, ayar.documentupload_basicauth_password);
                // The uploaded file's name is attached to the result as a hint.
                yekun.fnSetTag_Hint(isim.Name.SafeString());

                return yekun;
            }
            catch (Exception ex)
            {
                return _IslemSonucu.fnCiktiHata(ex);
            }
        }

        /// <summary>
        /// Returns silently when the upload URL is unavailable or the name is empty. Otherwise it
        /// starts the wait window and downloads and shows the file on a worker task.
        /// </summary>
        public static async Task fnDisplayAttachment(string filename)
        {
            var unifurl = Helper_Web.fnGetUrlForUploads();
            if (unifurl.IsFailure) { return; }
            var url = unifurl.fnGetTag<Url>();

            filename = filename.SafeString();
            if (filename.isBosh()) return;

            await OnZalsafenPlatform.fnBeklePenceresi_Start();
            var jogap = await Task.Run(async () =>
            {
                try
                {
                    var ayar = Kesh.AyarBu;
                    var stream = await url.WithBasicAuth(ayar.documentupload_basicauth_user.SafeString(), 
                        ayar.documentupload_basicauth_password.SafeString())
                        .AppendPathSegment(filename).GetStreamAsync();
                    // The temp file keeps the original extension so that the image viewer or the
                    // launcher can recognise its type.
                    var uzanti = System.IO.Path.GetExtension(filename);

                    var tmpDosya = fnGetTempFileNameAndPath(uzanti);
                    using (var file = System.IO.File.Create(tmpDosya))
                        await stream.CopyToAsync(file);

                    // The extension is lowercased only for the comparison, so ".PNG" still counts
                    // as an image.
                    uzanti = uzanti.SafeString().ToLower();
                    var mDisplayed = false;
                    if (uzanti == EXTEN_BMP || uzanti == EXTEN_JPG || uzanti == EXTEN_JPEG || uzanti == EXTEN_PNG)
                    {
                        mDisplayed = await GlobalFns.fnDisplayImageWithDownloadOption(tmpDosya);
                    }

                    // Files that are not images, and images the viewer did not show, are opened
                    // with the launcher on Windows, macOS and Linux. Elsewhere the user picks a
                    // save location and the file is copied there.
                    if (!mDisplayed)
                    {
                        if (OperatingSystem.IsWindows() || OperatingSystem.IsMacOS() || OperatingSystem.IsLinux())
                        {
                            await GlobalFns.OpenFileUsingLauncher(tmpDosya);
                        }
                        else
                        {
                            var onlyname = System.IO.Path.GetFileNameWithoutExtension(filename);

                            var storageItem = await Helper_Excel.VerDosyaAdini_SaveIcin_Yeni(klYazi.ToYazi(enYazilar.generic_fileattachment),  uzanti ,onlyname);

                            if (storageItem != null)
                            {
                                using (var file2 = new FileStream(tmpDosya, FileMode.Open))
                                using (var yazgy = await storageItem.OpenWriteAsync())
                                    file2.CopyTo(yazgy);

                                HataBelirsiz.fnMesajEkle(enYazilar.action_msg_savedSuccessfully);
                            }
                        }
                    }
                    return _IslemSonucu.verOlumluCevap();
                }
                catch (Exception ex)
                {
                    return _IslemSonucu.fnCiktiHata(ex);
                }
            });

            // A failure is added to the message list before the halt check handles it.
            if (jogap.IsFailure) HataBelirsiz.fnMesajEkle(jogap.fnVerHataMesajini());

            await jogap.isHaltProcessingNeeded(true);
        }

        /// <summary>
        /// The random file name's own extension is dropped and the requested one is added, or
        /// EXTEN_XLSX when none is given. For example, ".png" gives a random name ending in ".png"
        /// in the temp folder.
        /// </summary>
        public static string fnGetTempFileNameAndPath(string? fileExtension = null)
        {
            if (fileExtension == null) fileExtension = EXTEN_XLSX;

            string path = System.IO.Path.GetTempPath();
            string fileName = System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetRandomFileName());
            return System.IO.Path.Combine(path, fileName + fileExtension);
        }

        /// <summary>
        /// Blank names and missing files are skipped, and deletion errors are ignored.
        /// </summary>
        public static void fnTryToDeleteFile(string fileName)
        {
            fileName = fileName.SafeString();
            if (fileName != BOSH && System.IO.File.Exists(fileName))
            {
                try
                {
                    System.IO.File.Delete(fileName);
                }
                catch (Exception) { }
            }
        }

        #region "Show/Hide Columns of GridView"
        public static bool fnWrite_ReporColumnPrintSettings(string ofWhat, HelperDataGrid.ReportPrintSettings ayar)
        {
            // Hashing the key makes each grid's file name fixed and free of path characters; the
            // prefix keeps print, visibility and width files apart.
            string filename = "printreport_" + ofWhat.fnSha256Hash() + ".json";
            return Helper_File.fnWriteAllText(System.IO.Path.Combine(Yollar.SutunInleriPapkasy, filename), ayar.JsonSerialize());
        }

        public static HelperDataGrid.ReportPrintSettings? fnRead_ReporColumnPrintSettings(string ofWhat)
        {
            string filename = "printreport_" + ofWhat.fnSha256Hash() + ".json";
            var gazyr = System.IO.Path.Combine(Yollar.SutunInleriPapkasy, filename);
            // A missing file reads as BOSH, and any read or deserialize exception gives null.
            try
            {
                return fnReadAllText(gazyr).Deserialize<HelperDataGrid.ReportPrintSettings>();
            }
            catch (Exception) { }
            return null;
        }

        public static bool fnWrite_ShowHide(string ofWhat, List<string> lst_visible)
        {
            string filename = "showhide_" + ofWhat.fnSha256Hash() + ".json";
            return Helper_File.fnWriteAllText(System.IO.Path.Combine(Yollar.SutunInleriPapkasy, filename), lst_visible.JsonSerialize());
        }

        public static List<string>? fnRead_ShowHide(string ofWhat)
        {
            string filename = "showhide_" + ofWhat.fnSha256Hash() + ".json";
            var gazyr = System.IO.Path.Combine(Yollar.SutunInleriPapkasy, filename);
            try
            {
                return fnReadAllText(gazyr).Deserialize<List<string>>(true);
            }
            catch (Exception) { }
            return null;
        }
        #endregion
        #region "Change Columns's width custom file of GridView"

        public static bool fnWrite_ColumnWidths(string ofWhat, List<CustomColumnWidths.ColumnTek> lst)
        {
            string filename = "widths_" + ofWhat.fnSha256Hash() + ".json";
            return Helper_File.fnWriteAllText(System.IO.Path.Combine(Yollar.SutunInleriPapkasy, filename), lst.JsonSerialize());
        }

        public static List<CustomColumnWidths.ColumnTek>? fnRead_ColumnWidths(this string ofWhat)
        {
            string filename = "widths_" + ofWhat.fnSha256Hash() + ".json";
            var gazyr = System.IO.Path.Combine(Yollar.SutunInleriPapkasy, filename);
            try
            {
                return fnReadAllText(gazyr).Deserialize<List<CustomColumnWidths.ColumnTek>>();
            }
            catch (Exception) { }
            return null;
        }
        #endregion

        /// <summary>
        /// Overwrites the file and returns false on any exception.
        /// </summary>
        public static bool fnWriteAllText(string fileFullPath, string icerik)
        {
            try
            {
                System.IO.File.WriteAllText(fileFullPath, icerik);
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Writes through the storage item's write stream and returns false on any exception.
        /// </summary>
        public static async Task<bool> fnWriteAllText(lantafenStorageItem stream, string icerik)
        {
            try
            {
                using (var sw = new StreamWriter(await stream.OpenWriteAsync()))
                {
                    await sw.WriteAsync(icerik);
                }
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Returns BOSH for a missing file or on any read error, so callers cannot tell an empty
        /// file from a missing one.
        /// </summary>
        public static string fnReadAllText(string fileFullPath)
        {
            try
            {
                if (!System.IO.File.Exists(fileFullPath))
                {
                    return BOSH;
                }

                return System.IO.File.ReadAllText(fileFullPath);
            }
            catch (Exception) { return BOSH; }
        }

        /// <summary>
        /// Reads the whole stream as UTF-8 and returns BOSH on any error.
        /// </summary>
        public static async Task<string> fnReadAllText(lantafenStorageItem file)
        {
            try
            {
                using (var okuyucu = new System.IO.StreamReader(await file.OpenReadAsync(), Encoding.UTF8))
                {
                    return await okuyucu.ReadToEndAsync();
                }
            }
            catch (Exception) { return BOSH; }
        }

        /// <summary>
        /// Reads the stream's full length in one call and returns null on any error.
        /// </summary>
        public static async Task<byte[]?> fnReadAllBytes(lantafenStorageItem file)
        {
            try
            {
                using (var okuyucu = new System.IO.BinaryReader(await file.OpenReadAsync()))
                {
                    var blength = (int)okuyucu.BaseStream.Length;
                    return okuyucu.ReadBytes(blength);
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Adds up the sizes of the database file and of its -journal, -shm and -wal companions,
        /// skipping any that do not exist. For example, a 4096-byte database plus a 32768-byte wal
        /// gives 36864 in the result's tag.
        /// </summary>
        public static _IslemSonucu fnGetDbSizeLong(string db_full_path)
        {
            try
            {
                var journalFile = db_full_path + "-journal";
                var shmFile = db_full_path + "-shm";
                var walFile = db_full_path + "-wal";

                long sayim = 0;
                if (System.IO.File.Exists(journalFile)) sayim += new System.IO.FileInfo(journalFile).Length;
                if (System.IO.File.Exists(shmFile)) sayim += new System.IO.FileInfo(shmFile).Length;
                if (System.IO.File.Exists(walFile)) sayim += new System.IO.FileInfo(walFile).Length;
                if (System.IO.File.Exists(db_full_path))
                {
                    sayim += new System.IO.FileInfo(db_full_path).Length;
                }
                return _IslemSonucu.verOlumluCevap().fnSetTag(sayim);
            }
            catch (Exception ex)
            {
                return _IslemSonucu.fnCiktiHata(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the companion files first and the database last. An exception stops the
        /// sequence, so files already deleted stay deleted, and the error message is prefixed with
        /// the localized label.
        /// </summary>
        public static _IslemSonucu fnDeleteSqliteDatabase(string db_full_path)
        {
            try
            {
                var journalFile = db_full_path + "-journal";
                var shmFile = db_full_path + "-shm";
                var walFile = db_full_path + "-wal";

                if (System.IO.File.Exists(journalFile)) System.IO.File.Delete(journalFile);
                if (System.IO.File.Exists(shmFile)) System.IO.File.Delete(shmFile);
                if (System.IO.File.Exists(walFile)) System.IO.File.Delete(walFile);
                if (System.IO.File.Exists(db_full_path))
                {
                    System.IO.File.Delete(db_full_path);
                }
                return _IslemSonucu.verOlumluCevap();
            }
            catch (Exception ex)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.Anx_CLN(enYazilar.other_yerliSqliteBazasynyOcurmekBashartmady) + ex.Message);
            }
        }
    }
}
