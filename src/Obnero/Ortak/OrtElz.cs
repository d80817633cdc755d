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
    public static Avalonia.Media.FontFamily appDefaultFont { get; } = new("Inter, DejaVu Sans, Arial");
    public static string FontEntypo { get; } = "FontEntypo";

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

    public static bool isNoId(string id) => id.SafeString() == BOSH || id.SafeString() == CouchNoId;
    public static bool notNoId(string id) => !isNoId(id);
    public static bool isSlujId(string id) => IdSluj.hepsi.Contains(id.SafeString());
    public static bool notSlujId(string id) => !isSlujId(id);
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
    public static string inProbel(string bunu) => bunu.inSpace();
    public static string inBrackets(string bunu) => ExtensionsWrapIn.inBrackets(bunu);
    public static string inSqBrackets(string bunu) => ExtensionsWrapIn.inSqBrackets(bunu);
    public static string inCurlyBrackets(string bunu) => ExtensionsWrapIn.inCurlyBrackets(bunu);
    public static string sayi0padded(int sayi) => sayi.ToString("00");
    public static string sayi0padded(long sayi) => sayi.ToString("00");

    // ---- flow helpers
    public static bool DoIfNotNull<T>(T deger, Action<T> aksiyon) => ExtensionsTorrizo.DoIfNotNull(deger, aksiyon);
    public static bool DoIfTrue(bool buDeger, Action aksiyon) => ExtensionsTorrizo.DoIfTrue(buDeger, aksiyon);
    public static bool DoIfFalse(bool buDeger, Action aksiyon) => ExtensionsTorrizo.DoIfFalse(buDeger, aksiyon);
    public static void DoForEach<T>(IEnumerable<T> obsColl, Action<T> aksiyon) => ExtensionsTorrizo.DoForEach(obsColl, aksiyon);
    public static T IfNull_New<T>(ref T bundan) where T : class, new() => ExtensionsTorrizo.IfNull_New(ref bundan);
    public static T IfNull_New<T>(ref T buna, Func<T> bundan) => ExtensionsTorrizo.IfNull_New(ref buna, bundan);
    public static string fnCrc32(string str) => str.fnCrc32();

    // ---- controls
    public static T FromTag<T>(object bundan) where T : class => UtilsAvaTorrizo.FromTag<T>(bundan);
    public static T FindParentOfType<T>(Control bundan) where T : class => UtilsAvaTorrizo.FindParentOfType<T>(bundan);
    public static T VerDataContextAsVM<T>(StyledElement eleman) where T : class => UtilsAvaTorrizo.VerDataContextAsVM<T>(eleman);
    public static void fnTextBoxSetFocus(TextBox bu, bool selectAll = false) => UtilsAvaTorrizo.fnTextBoxSetFocus(bu, selectAll);
    public static void fnOlustur_DataContextBaglantisini(Control pnc, UserControl ucBu) => UtilsAvaTorrizo.fnOlustur_DataContextBaglantisini(pnc, ucBu);

    // ---- colors (html) a record can be marked with
    public static string renk_kirmizi { get; } = "#FFFF0000";
    public static string renk_sari { get; } = "#FFFFFF00";
    public static string renk_yeshil { get; } = "#FF008000";
    public static string renk_mavi { get; } = "#FF0000FF";
    public static string renk_gri { get; } = "#FF808080";
    public static string renk_beyaz { get; } = "#FFFFFFFF";

    public static class Alphabets
    {
        public static string ascii_letters_lower => ConstantsTorrizo.Alphabets.ascii_letters_lower;
        public static string ascii_letters_and_digits => ConstantsTorrizo.Alphabets.ascii_letters_and_digits;
        public static string ascii_digits => ConstantsTorrizo.Alphabets.ascii_digits;
    }

    /// <summary>The folder the program keeps its own files in (settings, local databases, templates).</summary>
    public static string YolDataStorage { get; set; } =
        System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), APP_NAME);

    public static class POS_Baska
    {
        public static string fileName_receiptPrinter { get; } = "receipt_printer.json";
        public static string fileName_cashDrawer { get; } = "cash_drawer.json";
        public static string fileName_poleDisplay { get; } = "pole_display.json";
        public static string defaultPrinterName { get; } = "127.0.0.1";
        /// <summary>ESC E 1 / ESC E 0, written as the byte values the printer commands use.</summary>
        public static string defaultCmdBoldOn { get; } = "27,69,1";
        public static string defaultCmdBoldOff { get; } = "27,69,0";
    }

    public static class Baska
    {
        public static string bindaddress_local => ConstantsTorrizo.Misc.bindaddress_local;
        public static string bindaddress_global => ConstantsTorrizo.Misc.bindaddress_global;
        public static string server_localhost { get; } = "http://localhost:5984";
        /// <summary>The central server; on this machine unless set otherwise.</summary>
        public static string server_merkez { get; set; } = "localhost";
        public static string dbAdi_default { get; } = "branerel";
        public static string dbAdi_ayarYerli { get; } = "ayar_yerli.db3";
        public static string dbAdi_aylikAcar { get; } = "aylik_acar.db3";
        public static string kuralDbAdi_icerebilir => ConstantsTorrizo.Alphabets.allowfor_db_name;
        /// <summary>Marks, in an error text, a bulk write the server refused as a whole.</summary>
        public static string bulkAsyncError { get; } = "bulk";
        /// <summary>Marks, in an error text, rows the server refused inside an accepted bulk write.</summary>
        public static string rowError { get; } = "row";
        /// <summary>What a Code 128 barcode shows while it has no valid value of its own.</summary>
        public static string sampleCode128barkode { get; } = "0123456789";
        public static string LogFileName { get; } = "log";
        public static string decimalFormatN2 { get; } = "N2";
        public static string sutunParaAdi { get; } = "_paraAdi";
        public static string tForTableName { get; } = "T";
        public static string OzelRapor001yazisi { get; } = "OzelRapor001";
        public static string isimUsbDeviceTemplate { get; } = "USB_{0:X4}_{1:X4}";
        public static string sampleEAN8ve13barkode { get; } = "000000000000";
        /// <summary>A scale barcode: a two-digit prefix, five digits of product code, five of weight.</summary>
        public static string defaultBarkodluTeraziShablonu { get; } = "22CCCCCWWWWW";
        public static string RegExBarkodluTeraziSablonu { get; } = "^[0-9]{2}[C]+[W]+$";
        public static string RegExFatKoduTxtMatch { get; } = "^[0-9]+$";
        public static string RegExToRemoveMultipleSpaces { get; } = "[ ]{2,}";
        /// <summary>The password the local server and its clients share unless one is set.</summary>
        public static string yerliServerPasswordStandard { get; } = "YERLISERVER_PASSWORD_PLACEHOLDER";

        /// <summary>Set by a host that can track the device's location (a session with GPS attached to visits starts/stops it); none on the desktop.</summary>
        public static Action DoStart_GpsLocationTracking { get; set; }
        public static Action DoStop_GpsLocationTracking { get; set; }

        /// <summary>The date format the licence tracking record signs its last-seen date with.</summary>
        public static string TarihFormatiForTakibatForKisaLinans { get; } = "yyyy-MM-ddTHH:mm:ssZ";
        /// <summary>The soft hyphen that ends a product's parts in its search name: invisible, a place to break.</summary>
        public static string BolucuSoftYen { get; } = "\u00AD";

        public static string ZarfParse_IdParcasi_fat { get; } = "fat";
        public static string ZarfParse_IdParcasi_kasa { get; } = "kasa";
        public static string ZarfParse_IdParcasi_kasaFaturanin { get; } = "kasafat";
        public static string ZarfParse_IdParcasi_malAkisi { get; } = "mal";

        /// <summary>The id of one document inside an envelope: the envelope's id, the kind, and its place.</summary>
        public static string fnMakeId_ForZarfContent(string zarfId, string tipi, string parcaIdsonEk)
            => zarfId + ALTCIZGI + tipi + ALTCIZGI + parcaIdsonEk;
    }

    /// <summary>Adds a row of a report's summary list.</summary>
    public static void AddInfo(List<RowInfo> liste, string id, string forShowing, long tipi)
        => liste.Add(new RowInfo { Id = id, ForShowing = forShowing, Type = tipi });
    /// <summary>A row of text only.</summary>
    public static void AddInfo(List<RowInfo> liste, string forShowing)
        => liste.Add(new RowInfo { ForShowing = forShowing });
    /// <summary>A row of text set off by the prefix before it.</summary>
    public static void AddInfo(List<RowInfo> liste, string forShowing, string onEk)
        => liste.Add(new RowInfo { ForShowing = onEk + forShowing });
    /// <summary>A row with its amount.</summary>
    public static void AddInfo(List<RowInfo> liste, string id, decimal sum, string forShowing, long tipi)
        => liste.Add(new RowInfo { Id = id, Sum = sum, ForShowing = forShowing, Type = tipi });

    /// <summary>Orders enum values given as their numbers in the order the enum declares them; others go last.</summary>
    public static List<string> Sirala_Enum(IEnumerable<string> girdi, Type enumTipi)
    {
        var sira = Enum.GetValues(enumTipi).Cast<object>().Select(bir => Convert.ToInt64(bir)).ToList();
        return girdi.OrderBy(bir => long.TryParse(bir, out var l) && sira.Contains(l) ? sira.IndexOf(l) : int.MaxValue).ToList();
    }

    /// <summary>Revision ids of stored documents, "generation-hash" as CouchDB writes them.</summary>
    public static class clsRevNode
    {
        /// <summary>The revision after parentRev (or the first one) for this content.</summary>
        public static string fnRevId_Generate(Newtonsoft.Json.Linq.JObject icerik, string parentRev = null)
        {
            long nesil = parentRev.isBosh() ? 1 : fnRevId_Parcala(parentRev).Key + 1;
            var baytlar = System.Text.Encoding.UTF8.GetBytes(parentRev.SafeString() + icerik.ToString(Newtonsoft.Json.Formatting.None));
            return nesil + MINUS + Convert.ToHexString(System.Security.Cryptography.MD5.HashData(baytlar)).ToLowerInvariant();
        }

        /// <summary>"3-abc" gives 3 and "abc".</summary>
        public static KeyValuePair<long, string> fnRevId_Parcala(string rev)
        {
            var parcalar = rev.SafeString().Split('-', 2);
            long.TryParse(parcalar[0], out var nesil);
            return new KeyValuePair<long, string>(nesil, parcalar.Length > 1 ? parcalar[1] : BOSH);
        }
    }

    /// <summary>Copies the members marked [JsonProperty] from one object onto another of its type.</summary>
    public static void fnCopyFrom_HavingJsonPropertyAttrib<T>(T bundan, T buna)
    {
        if (bundan == null || buna == null) return;
        foreach (var pi in typeof(T).GetProperties().Where(bir => bir.CanRead && bir.CanWrite && bir.IsDefined(typeof(Newtonsoft.Json.JsonPropertyAttribute), true)))
            pi.SetValue(buna, pi.GetValue(bundan));
    }

    /// <summary>A cell of the grid goes into edit mode on the first click.</summary>
    public static void fnSetSingleClickEdit(DataGrid grd)
    {
        grd.CellPointerPressed += (s, e) =>
        {
            if (!grd.IsReadOnly && e.Column?.IsReadOnly == false) grd.BeginEdit();
        };
    }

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
