/*
 * Helpers for file handling around spreadsheets and other documents: raw bytes can be written to a
 * temporary file, and the path comes back in the result's tag. The print helper builds on that
 * temp file, so printing always follows a successful write. Open and save dialogs are thin
 * wrappers that pick a filter list or build a filter string and pass it to the platform layer.
 * Booleans are converted to and from the localized yes/no text used in sheets, and filter pairs
 * are turned into Avalonia FilePickerFileType entries with patterns and MIME types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using Obnero.Ortak;

namespace Is3.Islemler
{
    public static class Helper_Excel
    {
        /// <summary>
        /// Gets a temp path first, then writes the whole array there. A write failure becomes an
        /// error result whose text is the localized message plus the exception message. The call
        /// that gets the path sits outside the try, so a failure there is not turned into an error
        /// result.
        /// </summary>
        public static Obnero.Ortak._IslemSonucu fnDosyayiTempYereKaydet(byte[] diz)
        {
            string tempExcelFile = Helper_File.fnGetTempFileNameAndPath();

            try
            {
                //save the file
                File.WriteAllBytes(tempExcelFile, diz);
            }
            catch (Exception exc)
            {
                return Obnero.Ortak._IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_NL(enYazilar.file_failedToWriteToTemporaryFile) + exc.Message);
            }

            // The path goes in the tag, and callers must read it with fnGetTag<string>(), as
            // fnNetOffice_print_excel_bytes does.
            return Obnero.Ortak._IslemSonucu.verOlumluCevap().fnSetTag(tempExcelFile);
        }

        public static Obnero.Ortak._IslemSonucu fnNetOffice_print_excel_bytes(byte[] excelFileAsByteArray, long copies = 1)
        {
            var islemSonucu = Helper_Excel.fnDosyayiTempYereKaydet(excelFileAsByteArray);
            // Returning early means the print call is never reached without a written file; copies
            // is passed through unchanged.
            if (islemSonucu.IsFailure) return islemSonucu;

            return Obnero.Ortak.OrtElz.GlobalFns.fnNetOffice_print_excel_file(islemSonucu.fnGetTag<string>(), copies);
        }

        /// <summary>
        /// The open-dialog wrappers differ only in the filter list they pass, so adding a file kind
        /// means adding a list in TiplerCols and one wrapper.
        /// </summary>
        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_OpenIcin()
        {
            return await Obnero.Ortak.OrtElz.OnZalsafenPlatform.VerDosyaAdini_OpenIcin_Generic(TiplerCols.FileFilter_ExcelFiles);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_OpenIcin_JSON()
        {
            return await Obnero.Ortak.OrtElz.OnZalsafenPlatform.VerDosyaAdini_OpenIcin_Generic(TiplerCols.FileFilter_JsonFiles);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_OpenIcin_ZIP()
        {
            return await Obnero.Ortak.OrtElz.OnZalsafenPlatform.VerDosyaAdini_OpenIcin_Generic(TiplerCols.FileFilter_ZipFiles);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_OpenIcin_Attachment()
        {
            return await Obnero.Ortak.OrtElz.OnZalsafenPlatform.VerDosyaAdini_OpenIcin_Generic(TiplerCols.FileFilter_AttachmentFiles);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_OpenIcin_Resim()
        {
            return await Obnero.Ortak.OrtElz.OnZalsafenPlatform.VerDosyaAdini_OpenIcin_Generic(TiplerCols.FileFilter_ImageFiles);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_OpenIcin_TsennikOsenTemplate()
        {
            return await Obnero.Ortak.OrtElz.OnZalsafenPlatform.VerDosyaAdini_OpenIcin_Generic(TiplerCols.FileFilter_TsennikOsenTemplate);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_SaveIcin_XLSX(string default_name = null)
        {
            // The save wrappers pass a localized description and an extension constant. The DB3
            // variant uses fixed description text instead.
            return await VerDosyaAdini_SaveIcin_Yeni(Dil.klYazi.ToYazi(enYazilar.common_filetypes_excel2007), Obnero.Ortak.OrtElz.EXTEN_XLSX, default_name);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_SaveIcin_KML(string default_name = null)
        {
            return await VerDosyaAdini_SaveIcin_Yeni(Dil.klYazi.ToYazi(enYazilar.common_filetypes_kml), Obnero.Ortak.OrtElz.EXTEN_KML, default_name);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_SaveIcin_PDF(string default_name = null)
        {
            return await VerDosyaAdini_SaveIcin_Yeni(Dil.klYazi.ToYazi(enYazilar.common_filetypes_pdf), Obnero.Ortak.OrtElz.EXTEN_PDF, default_name);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_SaveIcin_JSON(string default_name = null)
        {
            return await VerDosyaAdini_SaveIcin_Yeni(Dil.klYazi.ToYazi(enYazilar.common_filetypes_json), Obnero.Ortak.OrtElz.EXTEN_JSON, default_name);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_SaveIcin_ZIP(string defaultFileName = null)
        {
            return await VerDosyaAdini_SaveIcin_Yeni(Dil.klYazi.ToYazi(enYazilar.common_filetypes_zip), Obnero.Ortak.OrtElz.EXTEN_ZIP, defaultFileName);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_SaveIcin_DB3(string defaultFileName = null)
        {
            return await VerDosyaAdini_SaveIcin_Yeni("SQLite DB3", Obnero.Ortak.OrtElz.EXTEN_DB3, defaultFileName);
        }

        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_SaveIcin_TsennikOsenTemplate(string default_name = null)
        {
            // Uses the key of the first filter entry as the description and the first extension in
            // its list. LINQ First throws if either sequence is empty.
            var fileType = TiplerCols.FileFilter_TsennikOsenTemplate.First();
            return await VerDosyaAdini_SaveIcin_Yeni(fileType.Key, fileType.Value.First(), default_name);
        }

        /// <summary>
        /// Null arguments fall back to the Excel 2007 description, the XLSX extension and the BOSH
        /// file name. After that all three go through SafeString before validation.
        /// </summary>
        public static async System.Threading.Tasks.Task<AvaCommon.lantafenStorageItem> VerDosyaAdini_SaveIcin_Yeni(string description = null, string uzanti = null, string defaultFileName = null)
        {
            description ??= Dil.klYazi.ToYazi(enYazilar.common_filetypes_excel2007);
            uzanti ??= Obnero.Ortak.OrtElz.EXTEN_XLSX;
            defaultFileName ??= Obnero.Ortak.OrtElz.BOSH;

            uzanti = uzanti.SafeString();
            description = description.SafeString();
            defaultFileName = defaultFileName.SafeString();
            // Rejects an extension that equals BOSH or does not start with NOKTA. It throws an
            // exception rather than returning a result, and this happens before any dialog is
            // shown.
            if (uzanti == Obnero.Ortak.OrtElz.BOSH || !uzanti.StartsWith(Obnero.Ortak.OrtElz.NOKTA)) throw new Exception(Dil.klYazi.ToYazi(enYazilar.other_uzantiBosOlmamaliVeNoktaIleBaslamali));
            // The filter string is the description, then DIKCYZYK, then YILDIZ, then the
            // extension, concatenated in that order and passed through SafeString again.
            var filtrem = (description + Obnero.Ortak.OrtElz.DIKCYZYK + Obnero.Ortak.OrtElz.YILDIZ + uzanti).SafeString();

            return await Obnero.Ortak.OrtElz.OnZalsafenPlatform.VerDosyaAdini_SaveIcin_Generic(filtrem, defaultFileName);
        }

        /// <summary>
        /// Compares with == against the yes and no text in the current language, so matching is
        /// exact and case-sensitive. Any other text, including empty text, returns tapylmasaDeger,
        /// which defaults to true.
        /// </summary>
        public static bool Bool_From_Excel(string str, bool tapylmasaDeger = true)
        {
            str = str.SafeString();
            if (str == Dil.klYazi.ToYazi(enYazilar.common_yesno_yes)) return true;
            if (str == Dil.klYazi.ToYazi(enYazilar.common_yesno_no)) return false;
            return tapylmasaDeger;
        }

        /// <summary>
        /// Writes the same localized strings that Bool_From_Excel accepts, so a value written here
        /// and read back in the same language comes back unchanged.
        /// </summary>
        public static string Bool_To_Excel(bool deger)
        {
            if (deger) return Dil.klYazi.ToYazi(enYazilar.common_yesno_yes);
            return Dil.klYazi.ToYazi(enYazilar.common_yesno_no);
        }

        /// <summary>
        /// Each pair becomes one picker entry: the key is its name, each extension gets YILDIZ
        /// prefixed as a pattern, and known extensions add a MIME type. An input that
        /// isVarElemanBunda rejects yields an empty list.
        /// </summary>
        public static List<FilePickerFileType> fnToFilePickerTypes(List<Obnero.Ortak.Ikili<string, List<string>>> bunu)
        {
            var retVal = new List<FilePickerFileType>();

            if (bunu.isVarElemanBunda())
            {
                foreach (var item in bunu)
                {
                    var patterns = item.Value.Select(exten => Obnero.Ortak.OrtElz.YILDIZ + exten).ToList();
                    var mimetypes = new List<string>();
                    foreach (var extension in item.Value)
                    {
                        string mimetype = null;
                        // XLS and XLSX both map to application/vnd.ms-excel. On Android or iOS a
                        // list of alias types is added first, and the base type is appended
                        // afterwards at the check below.
                        if (extension == Obnero.Ortak.OrtElz.EXTEN_XLS || extension == Obnero.Ortak.OrtElz.EXTEN_XLSX)
                        {
                            mimetype = "application/vnd.ms-excel";
                            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                            {
                                // The alias list names application/xls twice, and the Contains
                                // check keeps only one copy.
                                Obnero.Ortak.OrtElz.DoForEach(new List<string> { "application/msexcel", "application/x-msexcel", "application/x-ms-excel", "application/x-excel", "application/x-dos_ms_excel", "application/xls", "application/xls", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" }, (birTane) =>
                                {
                                    if (mimetypes.Contains(birTane) == false) mimetypes.Add(birTane);
                                });
                            }
                        }
                        else if (extension == Obnero.Ortak.OrtElz.EXTEN_ZIP) mimetype = "application/zip";
                        else if (extension == Obnero.Ortak.OrtElz.EXTEN_PDF) mimetype = "application/pdf";
                        else if (extension == Obnero.Ortak.OrtElz.EXTEN_PNG) mimetype = "image/png";
                        else if (extension == Obnero.Ortak.OrtElz.EXTEN_JPG || extension == Obnero.Ortak.OrtElz.EXTEN_JPEG) mimetype = "image/jpeg";
                        else if (extension == Obnero.Ortak.OrtElz.EXTEN_BMP) mimetype = "image/bmp";
                        else if (extension == Obnero.Ortak.OrtElz.EXTEN_JSON || extension == Obnero.Ortak.OrtElz.EXTEN_TsennikOsenTemplate) mimetype = "application/json";
                        else if (extension == Obnero.Ortak.OrtElz.EXTEN_KML) mimetype = "application/vnd.google-earth.kml+xml";

                        // Extensions not listed above get a pattern but no MIME type. For example,
                        // [".xlsx", ".abc"] on desktop gives two patterns and one MIME type. The
                        // Contains check also stops ".jpg" and ".jpeg" from adding image/jpeg
                        // twice.
                        if (mimetype != null && mimetypes.Contains(mimetype) == false) mimetypes.Add(mimetype);
                    }

                    // Distinct drops repeated patterns when an entry lists the same extension more
                    // than once.
                    if (patterns.isVarElemanBunda()) patterns = patterns.Distinct().ToList();
                    if (mimetypes.isVarElemanBunda()) mimetypes = mimetypes.Distinct().ToList();
                    // Both lists are copied into arrays. An entry whose extensions are all unknown
                    // gets an empty MimeTypes array, not null.
                    var bir = new FilePickerFileType(item.Key)
                    {
                        Patterns = patterns.ToArray(),
                        MimeTypes = mimetypes.ToArray(),
                    };


                    retVal.Add(bir);
                }
            }

            // The output keeps the input order of pairs, one entry per pair, with no merging of
            // entries that share a key.
            return retVal;
        }
    }
}
