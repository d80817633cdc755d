/*
 * Runs the program's one-time setup in Initialize_TheApp: graphics backend and component license,
 * a culture switch for Turkish systems, the shared tab collection, language texts and the label
 * designer's hooks, working folders, serializers, image and sound resources, thread pool, logging,
 * and finally the Excel templates. Templates are embedded resources that are copied to the
 * template folder only when a file of that name is not there yet.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using FlexCel.Core;
using Newtonsoft.Json;
using Syncfusion.Licensing;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using static Is3.Dil.klYazi;
using static Is3.Helper_Resurs;


namespace LANTAFEN
{
    public static class Startup
    {
        public static void Initialize_TheApp()
        {
            FlexCelConfig.GraphicFramework = FlexCelGraphicFramework.SkiaSharp;

            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            // When either the current culture or UI culture is tr-TR, en-GB becomes the default
            // culture for threads whose culture has not been set explicitly.
            if ((CultureInfo.CurrentCulture.Name == "tr-TR") || (CultureInfo.CurrentUICulture.Name == "tr-TR"))
            {

                var newCulture = new CultureInfo("en-GB");
                CultureInfo.DefaultThreadCurrentCulture = newCulture;
                CultureInfo.DefaultThreadCurrentUICulture = newCulture;
            }

            UiUtils.TabsOfTheApp = new ObservableCollection<object>();

            klYazi._fnOlusturDilleri();

            // The current language dictionary starts as the fallback one, and only then does
            // fnSetCurrentLanguage run.
            _klYazi_Inner.dicCurrentLanguage = _klYazi_Inner.dicFallbackLanguage;
            klYazi.fnSetCurrentLanguage();
            // The label designer's texts (PriroTo) load the same way and follow the same language.
            PriroTo.clWritingTorrizo.Init();
            cyrivio.Helpers.DlgUtils.fnGetCurrentLang = () => klYazi.CurrentLang;
            // The designer's dialogs, prompts and wait window are the program's own.
            velleza.Helper_LabelDesigner.fnGetInnerPlatform = () => OrtElz.OnAishPlatform;

            fnCreateMissingDirectories();

            HelperJson.zzzFnSetSerializerIfNull();
            HelperYAX.zzzFnSetSerializerIfNull();
            // Json.NET default settings: dates are written in ISO form, read as DateTimeOffset,
            // and keep their time zone kind on a round trip.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateParseHandling = DateParseHandling.DateTimeOffset,
                DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
            };

            Helper_Resurs.fnYukleResimVeSesResurlaryny();

            // The thread pool may start up to 500 worker and 500 I/O threads on demand before its
            // throttling applies.
            ThreadPool.SetMinThreads(500, 500);

            SimpleLog.SetLogFile(Yollar.CacheSqlite, null, null, null, null, null, null, true);
            SimpleLog.Extension = "xml";
            OrtElzNonStatic.Instance.Genel_EnableLogging = true;

            fnLoadExcelTempates();
        }

        #region [def:Helper'larym]

        /// <summary>
        /// Writes each resource into the folder under its name, skips files that already exist so
        /// files on disk are kept, and swallows any exception so startup goes on.
        /// </summary>
        private static void _fn_02_export_resurslary_yoksa(List<TekResurs> liste, string buDizine)
        {
            try
            {
                if (!buDizine.fnCreateDirIfNotExistent()) return;

                foreach (var tekResursBu in liste)
                {
                    string FullyPath = Path.Combine(buDizine, tekResursBu.Ady);
                    if (!File.Exists(FullyPath))
                        File.WriteAllBytes(FullyPath, tekResursBu.OziResursyn);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The first method joins the base directory with the first command-line argument;
        /// Path.Combine returns that argument unchanged when it is already an absolute path. The
        /// second reads the process's main module file name.
        /// </summary>
        public static string fnPathFullToOwnExe(bool first_method = true)
        {
            if (first_method)
            {
                string exeYollary = AppContext.BaseDirectory;
                string exeIsim = Environment.GetCommandLineArgs()[0].SafeString();

                return Path.Combine(exeYollary, exeIsim);
            }

            return Process.GetCurrentProcess().MainModule.FileName;
        }

        static void fnCreateMissingDirectories()
        {
            Yollar.SablonKlasoruYolu.fnCreateDirIfNotExistent();
            Yollar.PosBilgiler.fnCreateDirIfNotExistent();
            Yollar.CacheSqlite.fnCreateDirIfNotExistent();
            Yollar.SutunInleriPapkasy.fnCreateDirIfNotExistent();
            Yollar.YerliServerPapkasy.fnCreateDirIfNotExistent();
            Yollar.MapTilesCachePapkasy.fnCreateDirIfNotExistent();
        }

        static void fnLoadExcelTempates()
        {
            // Gathers the embedded resources matched by ".lib.Sablonlar." and keeps the list in
            // Yollar before writing missing ones to disk.
            Yollar._lst_Sablonlar_Embedded = fnVerResurslary(".lib.Sablonlar.", null);
            _fn_02_export_resurslary_yoksa(Yollar._lst_Sablonlar_Embedded, Yollar.SablonKlasoruYolu);
        }

        #endregion
    }
}
