using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia;
using AvaCommon;
using UtilsTorrizo;
using Symb = UtilsTorrizo.ConstantsTorrizo.Symb;
using Extn = UtilsTorrizo.ConstantsTorrizo.Extn;

namespace Obnero.Ortak;

/// <summary>
/// The app-wide constants, flags and small helpers. Symbols and file extensions are the ones of
/// ConstantsTorrizo, the wrapping and list helpers those of ExtensionsTorrizo / ExtensionsWrapIn /
/// UtilsAvaTorrizo; the state of the running app (terminal, session, platform) is in OrtElz.App.cs.
/// </summary>
public static partial class OrtElz
{
    // ---- symbols
    public static string BOSH => Symb.BOSH;
    public static string MINUS => Symb.MINUS;
    public static string PLUS => Symb.PLUS;
    public static string NEWLINE => Symb.NEWLINE;
    public static string NEWLINE_DOUBLE => Symb.NEWLINE_DOUBLE;
    public static string PROBEL => Symb.PROBEL;
    public static string TAB => Symb.TAB;
    public static string VIRGUL => Symb.VIRGUL;
    public static string NOKTA => Symb.NOKTA;
    public static string YILDIZ => Symb.YILDIZ;
    public static string SORAG => Symb.SORAG;
    public static string EQUAL => Symb.EQUAL;
    public static string SLASH => Symb.SLASH;
    public static string IKS => Symb.IKS;
    public static string ALTCIZGI => Symb.ALTCIZGI;
    public static string YUZDE => Symb.YUZDE;
    public static string DIKCYZYK => Symb.DIKCYZYK;
    public static string SEMICOLON => Symb.SEMICOLON;
    public static string COLON => Symb.COLON;
    public static string EXCLAMATION => Symb.EXCLAMATION;
    public static string BUYUKTUR => Symb.BUYUKTUR;
    public static string KUCUKTUR => Symb.KUCUKTUR;
    public static string AMPERSAND => Symb.AMPERSAND;
    public static string LESS_OR_EQUAL => Symb.LESS_OR_EQUAL;
    public static string SIMGE_SAGA => Symb.SIMGE_SAGA;
    public static string SIMGE_YUKARI => Symb.SIMGE_YUKARI;
    public static string STRELKA_THEN => Symb.STRELKA_THEN;
    public static string UNKNOWN => Symb.UNKNOWN;
    public static string LEGIT => Symb.LEGIT;
    public static string http => Symb.http;
    public static string https => Symb.https;

    // ---- file extensions
    public static string EXTEN_JSON => Extn.EXTEN_JSON;
    public static string EXTEN_ZIP => Extn.EXTEN_ZIP;
    public static string EXTEN_XLSX => Extn.EXTEN_XLSX;
    public static string EXTEN_XLS => Extn.EXTEN_XLS;
    public static string EXTEN_PNG => Extn.EXTEN_PNG;
    public static string EXTEN_PDF => Extn.EXTEN_PDF;
    public static string EXTEN_JPG => Extn.EXTEN_JPG;
    public static string EXTEN_JPEG => Extn.EXTEN_JPEG;
    public static string EXTEN_BMP => Extn.EXTEN_BMP;
    public static string EXTEN_KML => Extn.EXTEN_KML;
    public static string EXTEN_DB3 => Extn.EXTEN_DB3;
    /// <summary>The price-tag (label) template files are JSON documents with their own extension.</summary>
    public static string EXTEN_TsennikOsenTemplate { get; } = ".tsennik";
    /// <summary>A local replication server database file.</summary>
    public static string EXTEN_YERLISERVER { get; } = ".yerli.db3";

    // ---- names
    public static string APP_NAME { get; } = "branerel";
    public static string _AppLocalMutexName { get; } = "Local\\branerel_single_instance";
    public static string filename_infoOnemli { get; } = "info_onemli.json";
    public static string EXCEL_STYLED_TABLENAME { get; } = "TableStyled";
    public static string EXCEL_PIVOT_TABLENAME { get; } = "TablePivot";
    public static string appDefaultFont { get; } = "Inter, DejaVu Sans, Arial";
    public static string FontEntypo { get; } = "EntypoPlusFont";

    // ---- keys of the arbitrary properties
    public static string KEY_aishBeginsWith { get; } = "aish_";
    public static string KEY_SubType { get; } = "aish_subtype";
    public static string KEY_Birthday { get; } = "aish_birthday";
    public static string KEY_EndDate { get; } = "aish_enddate";
    public static string KEY_FileAttachment { get; } = "aish_fileattachment";
    public static string KEY_specialCode { get; } = "aish_specialcode";
    public static string KEY_CashSaleOnly { get; } = "aish_cashsaleonly";
    public static string KEY_MaxNgtvStock { get; } = "aish_maxnegativestock";
    public static string KEY_qrCodeLocationTemplate { get; } = "aish_qrcodelocationtemplate";
    public static string KEY_lastDayToCloseThisTransaction { get; } = "aish_lastdaytoclosethistransaction";

    // ---- ids
    /// <summary>The id of nothing: an unset or unresolved record reference.</summary>
    public static string CouchNoId { get; } = "0";
    /// <summary>The numeric "nothing" choice; it is not zero.</summary>
    public static long LongNoId { get; } = -1;
    /// <summary>An id no record ever has, for filters that must find nothing.</summary>
    public static string DummyNonExitsentId { get; } = "_dummy_non_existent_id_";
    public static long quarter1 { get; } = 101;
    public static long quarter2 { get; } = 102;
    public static long quarter3 { get; } = 103;
    public static long quarter4 { get; } = 104;

    /// <summary>The built-in (service) records every database holds.</summary>
    public static class IdSluj
    {
        public static string Ayar { get; } = "sluj_ayar";
        public static string Defter { get; } = "sluj_defter";
        public static string Depo { get; } = "sluj_depo";
        public static string InfoOnemli { get; } = "sluj_infoonemli";
        public static string Kontragent { get; } = "sluj_kontragent";
        public static string Olcu { get; } = "sluj_olcu";
        public static string OzelRapor { get; } = "sluj_ozelrapor";
        public static string SwerkaGulp { get; } = "sluj_swerkagulp";
        public static string Terminal { get; } = "sluj_terminal";
        public static string UmumyPrinter { get; } = "sluj_umumyprinter";
        public static string Walyuta { get; } = "sluj_walyuta";

        internal static readonly HashSet<string> hepsi = new HashSet<string>
            { Ayar, Defter, Depo, InfoOnemli, Kontragent, Olcu, OzelRapor, SwerkaGulp, Terminal, UmumyPrinter, Walyuta };
    }

    public static bool isNoId(this string id) => id.SafeString() == BOSH || id.SafeString() == CouchNoId;
    public static bool notNoId(this string id) => !isNoId(id);
    public static bool isSlujId(this string id) => IdSluj.hepsi.Contains(id.SafeString());
    public static bool notSlujId(this string id) => !isSlujId(id);
    public static bool _isSlujOrNoId(string id) => isNoId(id) || isSlujId(id);

    // ---- sizes and dates
    public static int Take1_000 { get; } = 1000;
    public static int _MaxFatUruns { get; } = 250;
    public static int tarihYilSon { get; } = 2099;
    public static DateTime yaramlylykTarihYok { get; } = new DateTime(1900, 1, 1);

    public static class Sizes
    {
        public static double phone { get; } = 480;
    }

    // ---- modes of the running app
    public static bool isClientServerVersion { get; set; }
    public static bool isStandaloneVersion => !isClientServerVersion;
    public static bool isMobileApp => OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
    public static bool isDesktopApp => !isMobileApp;
    public static bool IsDesignMode => Design.IsDesignMode;
    public static bool IsRuntimeMode => !IsDesignMode;

    // ---- wrapping
    public static string inProbel(this string bunu) => bunu.inSpace();
    public static string inBrackets(this string bunu) => ExtensionsWrapIn.inBrackets(bunu);
    public static string inSqBrackets(this string bunu) => ExtensionsWrapIn.inSqBrackets(bunu);
    public static string inCurlyBrackets(this string bunu) => ExtensionsWrapIn.inCurlyBrackets(bunu);
    public static string sayi0padded(this int sayi) => sayi.ToString("00");
    public static string sayi0padded(this long sayi) => sayi.ToString("00");

    // ---- flow helpers
    public static bool DoIfNotNull<T>(T deger, Action<T> aksiyon) => ExtensionsTorrizo.DoIfNotNull(deger, aksiyon);
    public static bool DoIfTrue(bool buDeger, Action aksiyon) => ExtensionsTorrizo.DoIfTrue(buDeger, aksiyon);
    public static bool DoIfFalse(bool buDeger, Action aksiyon) => ExtensionsTorrizo.DoIfFalse(buDeger, aksiyon);
    public static void DoForEach<T>(IEnumerable<T> obsColl, Action<T> aksiyon) => ExtensionsTorrizo.DoForEach(obsColl, aksiyon);
    public static T IfNull_New<T>(ref T bundan) where T : class, new() => ExtensionsTorrizo.IfNull_New(ref bundan);
    public static T IfNull_New<T>(ref T buna, Func<T> bundan) => ExtensionsTorrizo.IfNull_New(ref buna, bundan);
    public static string fnCrc32(string str) => str.fnCrc32();

    // ---- controls
    public static T FromAttachedTag<T>(object bundan) where T : class => UtilsAvaTorrizo.FromAttachedTag<T>(bundan);
    public static T FindParentOfType<T>(Control bundan) where T : class => UtilsAvaTorrizo.FindParentOfType<T>(bundan);
    public static T VerDataContextAsVM<T>(StyledElement eleman) where T : class => UtilsAvaTorrizo.VerDataContextAsVM<T>(eleman);
    public static void fnTextBoxSetFocus(TextBox bu, bool selectAll = false) => UtilsAvaTorrizo.fnTextBoxSetFocus(bu, selectAll);
    public static void fnOlustur_DataContextBaglantisini(Control pnc, UserControl ucBu) => UtilsAvaTorrizo.fnOlustur_DataContextBaglantisini(pnc, ucBu);

    // ---- misc
    public static void fnGcCollect(int kacKez = 1)
    {
        for (int i = 0; i < kacKez; i++)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    public static void fnYazConsola(string msj, params object[] args)
    {
        System.Diagnostics.Debug.WriteLine(args.Length == 0 ? msj : string.Format(msj, args));
    }

    /// <summary>Joins already serialized JSON objects into one JSON array.</summary>
    public static string fnSeriToJsonList(IEnumerable<string> jsonlar) => "[" + string.Join(",", jsonlar) + "]";
}
