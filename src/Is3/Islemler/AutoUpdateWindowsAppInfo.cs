using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Is3.Tipler;
using Newtonsoft.Json;
using Obnero.Ortak;
using static Obnero.Ortak.enChange;

namespace Is3.Islemler
{
    /// <summary>
    /// What one released version is: its major number, date, the address of its package and its
    /// change-log notes, one list a language (kind, text, edition).
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AutoUpdateWindowsAppInfo : _TemelObje_02_Id
    {
        /// <summary>
        /// With OptIn serialization only the members marked JsonProperty go into the JSON.
        /// sluj_zip_kendisi is never written or read.
        /// </summary>
        [JsonProperty]
        public int version_major { get; set; }

        [JsonProperty]
        public DateTime tarih { get; set; }

        [JsonProperty]
        public string pathToZipFile { get; set; } = OrtElz.BOSH;

        /// <summary>
        /// The key is the language. Each note is stored as (kind, text, edition), in the order
        /// added.
        /// </summary>
        [JsonProperty]
        public Dictionary<string, List<Uclu<string, string, string>>> map_belliks { get; set; } = new Dictionary<string, List<Uclu<string, string, string>>>();

        public _ZippedAutoUpdate sluj_zip_kendisi { get; set; }

        public AutoUpdateWindowsAppInfo() { }

        public AutoUpdateWindowsAppInfo(int major_ver) { version_major = major_ver; }

        public AutoUpdateWindowsAppInfo SetTarihi(DateTime buTarih)
        {
            tarih = buTarih;
            return this;
        }

        public void EkleBellik(string lang, string which, string text, string appType)
        {
            // A language's list is created on its first note. Later notes are appended to it.
            if (!map_belliks.TryGetValue(lang, out var liste))
            {
                liste = new List<Uclu<string, string, string>>();
                map_belliks[lang] = liste;
            }
            liste.Add(new Uclu<string, string, string>(which, text, appType));
        }

        /// <summary>
        /// These helpers return this, so notes can be chained. All four use AppType.Common.
        /// </summary>
        public AutoUpdateWindowsAppInfo Bellik_Add(string lang, string text) { EkleBellik(lang, Which.Added, text, AppType.Common); return this; }
        public AutoUpdateWindowsAppInfo Bellik_Chn(string lang, string text) { EkleBellik(lang, Which.Modified, text, AppType.Common); return this; }
        public AutoUpdateWindowsAppInfo Bellik_Fix(string lang, string text) { EkleBellik(lang, Which.Fixed, text, AppType.Common); return this; }
        public AutoUpdateWindowsAppInfo Bellik_Wrn(string lang, string text) { EkleBellik(lang, Which.Warning, text, AppType.Common); return this; }

        /// <summary>
        /// The platform this process runs on.
        /// </summary>
        public static enPlatform fnPlatform_GetId()
        {
            // This checks the OS architecture and not the process architecture, so an x64 process
            // on Arm64 Windows still reports win_arm64. Any architecture other than Arm64 maps to
            // the x64 variant.
            bool arm = RuntimeInformation.OSArchitecture == Architecture.Arm64;
            if (OperatingSystem.IsWindows()) return arm ? enPlatform.win_arm64 : enPlatform.win_x64;
            if (OperatingSystem.IsMacOS()) return arm ? enPlatform.macos_arm64 : enPlatform.macos_x64;
            if (OperatingSystem.IsAndroid()) return enPlatform.android;
            if (OperatingSystem.IsIOS()) return enPlatform.ios;
            if (OperatingSystem.IsBrowser()) return enPlatform.wasm;
            // Every OS not matched above, including Linux itself, falls through to a Linux
            // platform.
            return arm ? enPlatform.linux_arm64 : enPlatform.linux_x64;
        }

        /// <summary>
        /// Name of the version file of a platform, beside the packages (one file a platform).
        /// </summary>
        public static string fnPlatform_GetVersionCheckFileName(enPlatform platform)
        {
            // The enum member name is the suffix. Example: win_x64 gives
            // "aish5_version_win_x64.json". Renaming a member changes the file name that is looked
            // up.
            return "aish5_version_" + platform + ".json";
        }
    }
}
