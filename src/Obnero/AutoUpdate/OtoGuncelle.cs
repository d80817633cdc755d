/*
 * Builds and installs self-updates of the running executable. ExportNewVersion packs the running
 * executable, plus one JSON version-check entry for each supported platform, into an in-memory zip
 * and lets the user save it. fnTryToRealAutoUpdate fetches this platform's version-check JSON
 * through fnGetLastVersionInfoFromInternet and compares its version_major with the running
 * version. On Windows, once the user agrees, it downloads the zip and hands it to
 * fnReplaceOldExeWithNew. That method extracts the executable entry beside the running file, swaps
 * the two by renaming, and tries to put the old file back if a later step fails.
 */
using Evletec;
using Is3.Islemler;
using LANTAFEN;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using System.IO;
using System.IO.Compression;
using Is3;
using System.Management;
using Is3.Dil;
using Is3.Tipler;

namespace Obnero.AutoUpdate
{
    /// <summary>
    /// This class has to deal both with windows machines,and mac, & linux
    /// </summary>
    public static class OtoGuncelle
    {
        /// <summary>
        /// Entry name of the executable inside the update zip; ExportNewVersion writes under it and
        /// fnReplaceOldExeWithNew reads it back, so both sides depend on this one value.
        /// </summary>
        static string myExeAdi => "aish5.exe";
        static string prefixForNewVersion => "aish5_new_v";
        static string prefixForOldVersion => "aish5_old_";
        /// <summary>
        /// Base for the version-check JSON download; fnGetLastVersionInfoFromInternet appends the
        /// per-platform file name to it.
        /// </summary>
        static string prefixForWebQry => "http://eltevel.com/upfiles/";
        /// <summary>
        /// Base of the download path written into each exported version-check entry; for example,
        /// with version_major 12 the Windows entry gets this value plus "_win_v12_x64" and
        /// OrtElz.EXTEN_ZIP.
        /// </summary>
        static string prefixForZipPath => "http://eltevel.com/upfiles/aish5";

        public static async Task ExportNewVersion()
        {
            // Resolved before the background work starts; this file becomes the executable entry
            // of the exported zip.
            string YolFullKendimizin = Startup.fnPathFullToOwnExe(true);

            await OrtElz.OnAishPlatform.fnBeklePenceresi_Start();
            var taze = await Task.Run(() =>
            {
                // tazel is History.curVersionInfo itself, so the pathToZipFile and
                // sluj_zip_kendisi assignments below change that shared object.
                var tazel = History.curVersionInfo;
                try
                {
                    using (var outStream = new Ortak.MemoryTributary())
                    {
                        // leaveOpen is true so outStream outlives the archive; the archive must be
                        // disposed before the ToArray call below, because the zip's central
                        // directory is only written on disposal.
                        using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(outStream, System.IO.Compression.ZipArchiveMode.Create, true))
                        {
                            //1. Export the executable
                            archive.CreateEntryFromFile(YolFullKendimizin, myExeAdi);

                            //2. Create the version control file
                            var tumPlatformlar_Zip_Desteklenen = new List<enPlatform> 
                            { enPlatform.win_x64, enPlatform.macos_x64, enPlatform.macos_arm64, enPlatform.linux_x64 };

                            // Each platform gets its own version-check entry in the same zip,
                            // built from a DerinKopyaJson result of tazel with only pathToZipFile
                            // changed before serialization.
                            foreach (var platform in tumPlatformlar_Zip_Desteklenen)
                            {
                                //calculate needed data
                                var _newinfo = Ortak.HelperJson.DerinKopyaJson(tazel);
                                var infoFileName = AutoUpdateWindowsAppInfo.fnPlatform_GetVersionCheckFileName(platform);
                                string zipPath = OrtElz.BOSH;

                                //!! Make sure this is properly modified, when adding extra platforms !! 
                                //And hence, also in AutoUpdateWindowsAppInfo.fnPlatform_GetId
                                if (platform == enPlatform.win_x64) //win_arm not supported
                                {
                                    zipPath = prefixForZipPath + "_win_v" + _newinfo.version_major + "_x64" + Obnero.Ortak.OrtElz.EXTEN_ZIP;
                                    // Only the Windows path is copied onto tazel; its file name
                                    // later becomes the name offered in the save dialog.
                                    tazel.pathToZipFile = zipPath;
                                }
                                else if (platform == enPlatform.macos_x64 || platform == enPlatform.macos_arm64)
                                {
                                    // Both macOS architectures point to the same .dmg name, with
                                    // no architecture suffix.
                                    zipPath = prefixForZipPath + "_macos_v" + _newinfo.version_major + ".dmg";
                                }
                                else if (platform == enPlatform.linux_x64)
                                {
                                    zipPath = prefixForZipPath + "_linux_v" + _newinfo.version_major + "_x64" + Obnero.Ortak.OrtElz.EXTEN_ZIP;
                                }
                                else
                                {
                                    // Unreachable with the current list; a platform added to the
                                    // list without a branch here ends in the lambda's catch as a
                                    // failed result.
                                    throw new Exception("VERY STRANGE! No zippath for this platform");
                                }

                                _newinfo.pathToZipFile = zipPath;

                                //3. Zip it all.
                                Helper_Zip.Ekle_Arhiwe(infoFileName, archive, Ortak.HelperJson.JsonSerialize(_newinfo, true));
                            }
                        }

                        var bytes = outStream.ToArray();

                        // The finished zip bytes travel on tazel, which becomes the result's tag
                        // and is read back after Task.Run.
                        tazel.sluj_zip_kendisi = new _ZippedAutoUpdate(tazel.version_major) { zip_itself = bytes };
                    }

                    return Ortak._IslemSonucu.verOlumluCevap()
                        .fnSetTag(tazel);
                }
                catch (Exception ex)
                {
                    return Ortak._IslemSonucu.fnCiktiHata(ex.Message);
                }
            });

            if (taze.IsSuccess)
            {
                var _yeni = (AutoUpdateWindowsAppInfo)taze.Tag;

                // Asks the user for a save location; a null result means the dialog was cancelled.
                var hedef = await Helper_Excel.VerDosyaAdini_SaveIcin_ZIP(System.IO.Path.GetFileName(_yeni.pathToZipFile));

                //Do nothing if the user is cancelling the export
                if (hedef == null)
                {
                    await OrtElz.OnAishPlatform.fnBeklePenceresi_Stop();
                    return;
                }

                try
                {
                    // The whole zip is written in one go from memory; disposing the writer also
                    // closes the stream returned by OpenWriteAsync.
                    using (var xx = new BinaryWriter(await hedef.OpenWriteAsync()))
                    {
                        xx.Write(_yeni.sluj_zip_kendisi.zip_itself); xx.Flush();
                    }

                    await OrtElz.OnAishPlatform.fnBeklePenceresi_Stop();

                    await OrtElz.OnAishPlatform.MsgBox_Basit(
                        klYazi.ToYazi(enYazilar.wpf_exportThisVersionAsZipComplete));
                }
                catch (Exception ex)
                {
                    await Ortak._IslemSonucu.fnCiktiHata(ex).isHaltProcessingNeeded(true);
                }
            }
            else
            {
                await taze.isHaltProcessingNeeded(true);
            }
        }

        public static async Task<Ortak._IslemSonucu> fnGetLastVersionInfoFromInternet()
        {
            // The file name depends on the platform the program is running on, so each platform
            // reads its own entry from the set that ExportNewVersion produces.
            var sqez = AutoUpdateWindowsAppInfo.fnPlatform_GetVersionCheckFileName(AutoUpdateWindowsAppInfo.fnPlatform_GetId());
            string resource = prefixForWebQry + sqez;

            try
            {
                using (System.Net.Http.HttpClient wc = new System.Net.Http.HttpClient())
                {
                    // Network errors and non-success HTTP statuses throw here and are reported
                    // through the catch below.
                    string s = await wc.GetStringAsync(resource);
                    var _tz_firm_aisver = Ortak.HelperJson.Deserialize<AutoUpdateWindowsAppInfo>(s, true);

                    // A null parse result becomes an error that includes the raw downloaded text.
                    if (_tz_firm_aisver == null)
                    {
                        return Ortak._IslemSonucu.fnCiktiHata(
                                    klYazi.ToYazi(enYazilar.wpfAutoUpdate_couldntParseAutoUpdateInfo)
                                    + s);
                    }
                    else
                    {
                        return Ortak._IslemSonucu.verOlumluCevap().fnSetTag(_tz_firm_aisver);
                    }
                }
            }
            catch (Exception ex)
            {
                return Ortak._IslemSonucu.fnCiktiHata(klYazi.Anx_NL(enYazilar.common_error_thereWasAnError) + ex.Message);
            }
        }

        public static async Task<Ortak._IslemSonucu> fnTryToRealAutoUpdate(IProgress<string> _progressReporter = null)
        {
            var isl = await fnGetLastVersionInfoFromInternet();
            if (isl.IsFailure)
            {
                return isl;
            }
            var _tz = isl.fnGetTag<AutoUpdateWindowsAppInfo>();

            try
            {
                // Only a strictly greater version_major counts as an update; for example, when
                // running 11, a remote 12 proceeds, while a remote 11 gives the no-newer-version
                // result.
                if (_tz.version_major > Ortak.OrtElz._ProgramVersionNo)
                {
                    var plt = AutoUpdateWindowsAppInfo.fnPlatform_GetId();
                    // Outside Windows nothing is downloaded or replaced; the success result only
                    // carries the remote info in its tag.
                    if (plt != enPlatform.win_x64 && plt != enPlatform.win_arm64)
                    {
                        return Ortak._IslemSonucu.verOlumluCevap().fnSetTag(_tz);
                    }
                    else
                    {
                        //win
                        string mesaj = klYazi.ToYazi(enYazilar.wpfAutoUpdate_updateExistsDownloadItQuestion);
                        bool obtEvet = await OrtElz.OnAishPlatform.MsgBox_WasYesClicked(mesaj, "v" + _tz.version_major);
                        if (obtEvet == false)
                        {
                            // A declined prompt returns the special no-continue result rather than
                            // a plain error.
                            return Ortak._IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
                        }

                        _progressReporter?.Report(klYazi.ToYazi(enYazilar.wpfAutoUpdate_downloadingUpdate));

                        // The download runs off the calling thread; its result is turned into the
                        // byte array that fnReplaceOldExeWithNew unpacks.
                        var sonuc1 = await Task.Run(() => Helper_Web.downloadAutoUpdateFile(_tz, _progressReporter));
                        var zo = new _ZippedAutoUpdate(_tz.version_major) { zip_itself = sonuc1.ToArray() };
                        return fnReplaceOldExeWithNew((zo));
                    }
                }
                else
                {
                    return Ortak._IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(
                        klYazi.ToYazi(enYazilar.wpfAutoUpdate_noNewerVersionCurrently));
                }
            }
            catch (Exception ex)
            {
                return Ortak._IslemSonucu.fnCiktiHata(klYazi.Anx_NL(enYazilar.common_error_thereWasAnError) + ex.Message);
            }
        }

        /// <summary>
        /// Works with three paths in the base directory: the current executable,
        /// prefixForOldVersion plus the running version, and prefixForNewVersion plus the update's
        /// version. For example, running 11 with update 12 gives aish5_old_11.exe and
        /// aish5_new_v12.exe. The new file is extracted under its temporary name, the running file
        /// is renamed aside, and the new file then takes the original path.
        /// </summary>
        private static Ortak._IslemSonucu fnReplaceOldExeWithNew(_ZippedAutoUpdate taze)
        {
            string YolFullEskileri = Startup.fnPathFullToOwnExe(true); //we are old ones
            string durduguzun = AppContext.BaseDirectory;

            string YolFullEski_Rename = System.IO.Path.Combine(durduguzun, prefixForOldVersion + Ortak.OrtElz._ProgramVersionNo + ".exe");
            string YolFullHepsi_Rename = System.IO.Path.Combine(durduguzun, prefixForNewVersion + taze.version_major + ".exe");

            bool isRenamed_Old = false;

            try
            {
                // Leftovers from an earlier attempt are removed, because both ExtractToFile and
                // File.Move throw when their target already exists.
                if (System.IO.File.Exists(YolFullEski_Rename))
                {
                    System.IO.File.Delete(YolFullEski_Rename);
                }

                if (System.IO.File.Exists(YolFullHepsi_Rename))
                {
                    System.IO.File.Delete(YolFullHepsi_Rename);
                }


                using (System.IO.MemoryStream ooo = new System.IO.MemoryStream(taze.zip_itself))
                {


                    using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(ooo))
                    {
                        // GetEntry returns null when the zip has no entry with this name;
                        // ExtractToFile then throws before any rename happens.
                        var _dosya_Kendisi_ZipIciNde = archive.GetEntry(myExeAdi);

                        if (System.IO.File.Exists(YolFullHepsi_Rename))
                        {
                            System.IO.File.Delete(YolFullHepsi_Rename);
                        }

                        _dosya_Kendisi_ZipIciNde.ExtractToFile(YolFullHepsi_Rename);

                        System.IO.File.Move(YolFullEskileri, YolFullEski_Rename);
                        // Set between the two moves so the catch knows the original path has been
                        // vacated and may need restoring.
                        isRenamed_Old = true;
                        System.IO.File.Move(YolFullHepsi_Rename, YolFullEskileri);
                    }
                }

                // Reached only after both moves; the result is built with fnCiktiHata and
                // enIslemSonucu.Ortak_OzelKomut_ForceRestart rather than verOlumluCevap.
                return Ortak._IslemSonucu.fnCiktiHata(Ortak.enIslemSonucu.Ortak_OzelKomut_ForceRestart);
            }
            catch (Exception ex)
            {
                // Moves the old executable back only if nothing now sits at the original path;
                // errors while restoring are swallowed, so the message of the first exception is
                // the one returned.
                if (isRenamed_Old)
                {
                    try
                    {
                        if (System.IO.File.Exists(YolFullEskileri) == false)
                        {
                            System.IO.File.Move(YolFullEski_Rename, YolFullEskileri);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                return Ortak._IslemSonucu.fnCiktiHata(klYazi.Anx_NL(enYazilar.common_error_thereWasAnError) + ex.Message);
            }
        }
    }
}
