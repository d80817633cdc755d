/*
 * Handles file I/O and the platform picker dialogs: path-based delete, read and write, and async
 * read and write through lantafenStorageItem, which wraps an Avalonia IStorageFile. The open and
 * save picker methods get a file from the TopLevel's StorageProvider and return it wrapped in
 * lantafenStorageItem, which callers then pass to the async read and write overloads; the folder
 * picker returns a local path instead. Filter descriptions, each a display name paired with
 * extensions, are turned into FilePickerFileType entries with glob patterns and MIME types by
 * fnToFilePickerTypes. No state is kept between calls.
 */
using Avalonia.Controls;
using Avalonia.Platform.Storage;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

using UtilsTorrizo;

namespace AvaCommon
{
    /// <summary>
    /// Static helpers around files and the platform storage provider; failures are swallowed and
    /// reported as false, null or ConstantsTorrizo.Symb.BOSH rather than thrown.
    /// </summary>
    public static class ExtnFile
    {
        public static void fnTryToDeleteFile(string fileName)
        {
            // The name is first passed through SafeString. Deletion is tried only when the result
            // is not BOSH and the file exists. An exception from File.Delete, such as for a file
            // in use, is discarded, so the caller cannot tell whether the file is gone.
            fileName = fileName.SafeString();
            if (fileName != ConstantsTorrizo.Symb.BOSH && File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// When no extension is given the name ends in ConstantsTorrizo.Extn.EXTEN_XLSX; the
        /// extension is appended as given, so it must carry its own leading dot.
        /// </summary>
        public static string fnGetTempFileNameAndPath(string fileExtension = null) 
        {
            if (fileExtension == null)
                fileExtension = ConstantsTorrizo.Extn.EXTEN_XLSX;
            // GetRandomFileName returns a random name with its own random extension. That
            // extension is stripped and fileExtension is appended as given, so ".txt" yields the
            // temp folder plus a random stem plus ".txt". Nothing is created on disk.
            return Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + fileExtension);
        }

        public static bool fnWriteAllText(string fileFullPath, string icerik) 
        {
            try
            {
                File.WriteAllText(fileFullPath, icerik);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static async Task<bool> fnWriteAllText(lantafenStorageItem stream, string icerik)
        {
            try
            {
                // Any failure while opening or writing lands in the catch and gives false. The
                // StreamWriter takes over the stream, and leaving the using block flushes the text
                // and closes the stream, so true is reached only after the data has been handed
                // over.
                Stream str = await stream.OpenWriteAsync();
                using (StreamWriter bw = new StreamWriter(str))
                {
                    await bw.WriteAsync(icerik);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string fnReadAllText(string fileFullPath) 
        {
            try
            {
                // An absent file and a failed read both return BOSH, so callers cannot tell the
                // two apart.
                if (!File.Exists(fileFullPath))
                    return ConstantsTorrizo.Symb.BOSH;

                return File.ReadAllText(fileFullPath);
            }
            catch (Exception)
            {
                return ConstantsTorrizo.Symb.BOSH;
            }
        }

        public static async Task<string> fnReadAllText(lantafenStorageItem file)
        {
            try
            {
                // The text is decoded as UTF-8 unless a byte-order mark says otherwise, and
                // disposing the reader also closes the stream. Any failure returns BOSH, as in the
                // path-based overload.
                Stream str = await file.OpenReadAsync();
                using (StreamReader okuyucu = new StreamReader(str, Encoding.UTF8))
                    return await okuyucu.ReadToEndAsync();
            }
            catch (Exception)
            {
                return ConstantsTorrizo.Symb.BOSH;
            }
        }

        /// <summary>
        /// Returns null on failure, unlike the text readers which return
        /// ConstantsTorrizo.Symb.BOSH.
        /// </summary>
        public static async Task<byte[]> fnReadAllBytes(lantafenStorageItem file)
        {
            try
            {
                Stream str = await file.OpenReadAsync();
                using (BinaryReader reader = new BinaryReader(str))
                {
                    // The content is read in one ReadBytes call sized by the stream's reported
                    // Length. A stream that cannot report its length throws, and the method then
                    // returns null.
                    int longi = (int)str.Length;
                    return reader.ReadBytes(longi);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static async Task<lantafenStorageItem> VerDosyaAdini_OpenIcin_Generic(TopLevel topLevel, List<PairTorrizo<string, List<string>>> lstFilters = null)
        {            
            // Null is returned without showing a dialog when there is no TopLevel or the provider
            // cannot open files.
            if (topLevel == null || (!topLevel.StorageProvider.CanOpen))
                return null;

            FilePickerOpenOptions cag = new FilePickerOpenOptions()
            {
                AllowMultiple = false,
                FileTypeFilter = fnToFilePickerTypes(lstFilters)
            };

            var aKendi = await topLevel.StorageProvider.OpenFilePickerAsync(cag);
            // A cancelled dialog yields no items, which isYokElemanBunda reports, so the method
            // returns null. Because AllowMultiple is false, only the first item matters.
            if (aKendi.isYokElemanBunda())
                return null;

            var kendi_ = aKendi[0];
            return new lantafenStorageItem(kendi_);
        }

        public static async Task<lantafenStorageItem> VerDosyaAdini_SaveIcin_Generic(TopLevel topLevel, string filtre = null, string defaultFileName = null)
        {
            
            if (topLevel == null || (!topLevel.StorageProvider.CanSave))
                return null;

            FilePickerSaveOptions cag = new FilePickerSaveOptions();
            if (defaultFileName != null)
                cag.SuggestedFileName = defaultFileName;

            // filtre is split on the first character of DIKCYZYK and must yield at least two
            // parts. The first part is the display name. The second is the extension with its
            // first character removed, so ".pdf" becomes "pdf", and that trimmed value also
            // becomes DefaultExtension.
            if (!filtre.isBosh(true))
            {
                List<string> aKendi = filtre.ParcalayarakVer(ConstantsTorrizo.Symb.DIKCYZYK.SafeString().First()).ToList();

                var filter = aKendi[0].SafeString();
                var filterType = aKendi[1].SafeString().Substring(1);

                // Going through fnToFilePickerTypes gives the single choice a YILDIZ-prefixed
                // pattern and the MIME types known for that extension.
                cag.FileTypeChoices = fnToFilePickerTypes(new List<PairTorrizo<string, List<string>>>() 
                {
                    new PairTorrizo<string, List<string>>() { Key = filter, Value = new List<string> { filterType } }
                });

                cag.DefaultExtension = filterType;
            }

            // SaveFilePickerAsync returns null when the user cancels, and that null is passed on
            // instead of an empty wrapper.
            IStorageFile kendi = await topLevel.StorageProvider.SaveFilePickerAsync(cag);
            if (kendi == null)
                return null;

            return new lantafenStorageItem(kendi);
        }

        public static async Task<string> GetFolderPick(TopLevel topLevel) 
        {
            // Null comes back when there is no TopLevel, folder picking is unsupported or no
            // folder was chosen; otherwise the first folder's URI is turned into a local path.
            if (topLevel != null )
            {
                if (topLevel.StorageProvider.CanPickFolder)
                {
                    var folders = await topLevel.StorageProvider.OpenFolderPickerAsync(new FolderPickerOpenOptions
                    {
                        AllowMultiple = false
                    });
                    if (folders.Count >= 1)
                        return folders.First().Path.LocalPath;
                }
            }

            return null;
        }

        #region Temel Fonksiyonlar

        /// <summary>
        /// Builds one FilePickerFileType per pair, in input order, with Key as the display name and
        /// Value as the extensions. When isVarElemanBunda is false for the input, an empty list is
        /// returned.
        /// </summary>
        private static List<FilePickerFileType> fnToFilePickerTypes(List<PairTorrizo<string, List<string>>> bunu)
        {
            List<FilePickerFileType> sonuc = new List<FilePickerFileType>();

            if (bunu.isVarElemanBunda()) 
            {
                foreach(var bir in bunu)
                {
                    List<string> exten = bir.Value.Select(exten => ConstantsTorrizo.Symb.YILDIZ + exten).ToList();

                    List<string> mimetypes = new List<string>();

                    foreach (var salak in bir.Value) 
                    {
                        string mimetype = null;

                        // Both spreadsheet extensions share one MIME type. On Android and iOS, a
                        // longer list of spreadsheet types is merged in, and each is added only if
                        // it is not already present.
                        if (salak == ConstantsTorrizo.Extn.EXTEN_XLS || salak == ConstantsTorrizo.Extn.EXTEN_XLSX)
                        {
                            mimetype = "application/vnd.ms-excel";

                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                List<string> x = ["application/msexcel",
                                                  "application/x-msexcel",
                                                  "application/x-ms-excel",
                                                  "application/x-excel",
                                                  "application/x-dos_ms_excel",
                                                  "application/xls",
                                                  "application/xls",
                                                  "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"]; //XLSX için

                                x.DoForEach(birTane => { if (!mimetypes.Contains(birTane)) mimetypes.Add(birTane); });
                            }
                        }
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_ZIP)
                            mimetype = "application/zip";
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_PDF)
                            mimetype = "application/pdf";
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_PNG)
                            mimetype = "image/png";
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_JPG || salak == ConstantsTorrizo.Extn.EXTEN_JPEG)
                            mimetype = "image/jpeg";
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_BMP)
                            mimetype = "image/bmp";
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_JSON)
                            mimetype = "application/json";
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_SVG)
                            mimetype = "image/svg+xml";
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_KML)
                            mimetype = "application/vnd.google-earth.kml+xml";
                        else if (salak == ConstantsTorrizo.Extn.EXTEN_FONT_TTF || salak == ConstantsTorrizo.Extn.EXTEN_FONT_OTF)
                            mimetypes.AddRange(["font/ttf",
                                                "font/otf",
                                                "application/x-font-ttf"]);

                        // mimetype stays null for the font branch, whose types were added directly
                        // above without a duplicate check. It also stays null for unmapped
                        // extensions, which then add a pattern but no MIME type.
                        if (mimetype != null)
                            if (!mimetypes.Contains(mimetype))
                                mimetypes.Add(mimetype);
                    }

                    // Distinct drops repeats, for example the three font types added twice when
                    // one entry lists both the TTF and the OTF extension.
                    if (exten.isVarElemanBunda())
                        exten = exten.Distinct().ToList();

                    if (mimetypes.isVarElemanBunda())
                        mimetypes = mimetypes.Distinct().ToList();

                    FilePickerFileType cag = new FilePickerFileType(bir.Key)
                    {
                        Patterns = exten.ToArray(),
                        MimeTypes = mimetypes.ToArray()
                    };
                    sonuc.Add(cag);
                }
            }

            return sonuc;
        }

        #endregion
    }
}
