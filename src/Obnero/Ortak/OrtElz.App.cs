using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;

namespace Obnero.Ortak;

/// <summary>
/// The state of the running app: the platform services, the logged-in terminal and its session,
/// the mode flags and the current permissions.
/// </summary>
public static partial class OrtElz
{
    /// <summary>The platform services (dialogs, sounds, clipboard, dispatch); the desktop one by default.</summary>
    public static I_PlatformZalsafen OnZalsafenPlatform { get; set; } = new Platform_Aish();

    /// <summary>The same services under the name the older parts use.</summary>
    public static I_PlatformZalsafen OnAishPlatform => OnZalsafenPlatform;

    /// <summary>The host's own services (printing, SMS, audio); the desktop ones by default.</summary>
    public static I_MyGlobalFns GlobalFns { get; set; } = new GlobalFnsDesktop();

    /// <summary>Held while this copy of the app runs, so a second copy can tell.</summary>
    public static Mutex mutex { get; set; }

    public static Terminal terminalCur { get; set; }
    public static SessiyaAcykYapykTerminalin sessionCur { get; set; }
    public static bool wasLoggedInSuccessfully { get; set; }
    /// <summary>True when the id is this app's current terminal.</summary>
    public static bool isGecerliTerminal(string idTerminal) => terminalCur != null && notNoId(idTerminal) && terminalCur.Id == idTerminal;

    public static Izin_Ana izAna => terminalCur?.izinler_Genel;
    public static Izin_Fatura izFat => terminalCur?.izinler_Fatura;
    public static Izin_Kasa izKasa => terminalCur?.izinler_Kasa;

    /// <summary>Full mode keeps every part; draft mode keeps only the invoices.</summary>
    public static bool IsAppMode_Full { get; set; } = true;
    public static bool IsAppMode_Draft => !IsAppMode_Full;

    /// <summary>Set when the user starts on the local copy of the database.</summary>
    public static bool isAppRun_Offline { get; set; }
    public static bool isAppRun_Connected => !isAppRun_Offline;

    public static string Id_Sentetik { get; set; } = "";

    /// <summary>Set when something stops the program from going on; read by the start.</summary>
    public static _IslemSonucu GlobalHaltProgramError { get; set; }
    /// <summary>The state of the database's change feed; null while it runs.</summary>
    public static _IslemSonucu _ChangeFeedStatusu { get; set; }

    public static long _ProgramVersionNo { get; } = typeof(OrtElz).Assembly.GetName().Version?.Major ?? 0;
    public static string DerlenmeTarihi => System.IO.File.GetLastWriteTime(typeof(OrtElz).Assembly.Location).ToString("yyyy-MM-dd");

    /// <summary>The name of the main currency, from the cache once it is loaded.</summary>
    public static string paraAdi => Kesh.sluj_WasCacheInitialized ? Kesh.Get.Tek<Walyuta>(IdSluj.Walyuta)?.Adi.SafeString() : BOSH;

    public static bool hasPromoDepo => Kesh.sluj_WasCacheInitialized && notNoId(Kesh.AyarBu.promoAmbaryId);

    /// <summary>The view models of the invoice parts, kept while the app runs so a reopened tab gets the same one.</summary>
    public static class VmlerGecerli
    {
        public static object fatNormalVm { get; set; }
        public static object fatPhoneVm { get; set; }
        public static object fatTouchVm { get; set; }

        public static void AfterAppParcasi_Ekleme(object dataContext) { }

        /// <summary>A closed invoice part lets its view model go, so the next opening starts fresh.</summary>
        public static void AfterAppParcasi_Ayirma(object dataContext)
        {
            if (ReferenceEquals(dataContext, fatNormalVm)) fatNormalVm = null;
            if (ReferenceEquals(dataContext, fatPhoneVm)) fatPhoneVm = null;
            if (ReferenceEquals(dataContext, fatTouchVm)) fatTouchVm = null;
        }
    }

    /// <summary>Shows each step of a long job in the wait window.</summary>
    public static IProgress<string> verIProgressReporter => new Progress<string>(async msj => await OnZalsafenPlatform.fnBeklePenceresi_Start(msj));

    static readonly Dictionary<(neAraniyor, enDbIslemi), DateTime> _sonIslemler = new();

    /// <summary>
    /// True when at least saniye seconds have passed since the last such action on that kind of
    /// record, which is then recorded; a double click does not save twice.
    /// </summary>
    public static bool isGectiSaniyeler(neAraniyor neyin, enDbIslemi islem, int saniye)
    {
        var simdi = DateTime.UtcNow;
        lock (_sonIslemler)
        {
            if (_sonIslemler.TryGetValue((neyin, islem), out var son) && (simdi - son).TotalSeconds < saniye) return false;
            _sonIslemler[(neyin, islem)] = simdi;
            return true;
        }
    }

    /// <summary>Whether the current terminal may open this part of the app.</summary>
    public static _IslemSonucu _IsVarIzinBuParcaya(BazDbInfo.descParcaProgramin desc)
        => desc == null || desc.IsVarIzinBuParcaya ? _IslemSonucu.verOlumluCevap() : _IslemSonucu.fnCiktiHata(enYazilar.userPermissions_category_partsOfApplication);

    public static _IslemSonucu fnCiktiHata(enYazilar mesaj) => _IslemSonucu.fnCiktiHata(mesaj);

    public static bool isEkleDegistir(enDbIslemi islemTipi) => islemTipi == enDbIslemi.Ekle || islemTipi == enDbIslemi.Degistir;
    public static bool isSilDegistir(enDbIslemi islemTipi) => islemTipi == enDbIslemi.Sil || islemTipi == enDbIslemi.Degistir;

    /// <summary>Runs bunu on the result when the search gave one; a cancelled search does nothing.</summary>
    public static async Task<bool> NetijeyleDo<T>(Task<T> arama, Action<T> bunu) where T : class
    {
        var netije = await arama;
        if (netije != null) bunu(netije);
        return netije != null;
    }

    public static async Task<bool> NetijeyleDo<T>(Task<T> arama, Func<T, Task> bunu) where T : class
    {
        var netije = await arama;
        if (netije != null) await bunu(netije);
        return netije != null;
    }

    /// <summary>
    /// Puts the two dates in order (the earlier first); with vsSaatDahilMi the end takes the whole
    /// of its day. Null when either date is missing.
    /// </summary>
    public static Tuple<DateTime, DateTime> TarihleriSirala(DateTime? bas, DateTime? son, bool vsSaatDahilMi = false)
    {
        if (bas == null || son == null) return null;
        var b = bas.Value <= son.Value ? bas.Value : son.Value;
        var s = bas.Value <= son.Value ? son.Value : bas.Value;
        if (vsSaatDahilMi) { b = b.toTarihBas(); s = s.toTarihSon(); }
        return Tuple.Create(b, s);
    }

    /// <summary>
    /// The ids a search parameter's choice holds; with hepsiIseNull a choice of "all" gives null,
    /// so the caller filters nothing.
    /// </summary>
    public static List<string> verSonucListesini<T>(Bulunanlar<T> bulunanlar, bool hepsiIseNull = true) where T : class
    {
        if (bulunanlar == null) return null;
        if (bulunanlar.sonucTipi == enAramaSonucu.hepsiSecildi)
            return hepsiIseNull ? null : bulunanlar.GenelSonucListesi;
        return bulunanlar.lstSonuc;
    }

    /// <summary>Gives a view model its preview flag and, when one is given, its title.</summary>
    public static void fnSetIsPreviewModeAndTitle(object dataContext, bool isPreviewMode, string title, enAppPart parca)
    {
        if (dataContext is Is3.VMler.vmBase vm)
        {
            vm.isPreviewMode = isPreviewMode;
            if (title != null) vm.TitleGecerli = title;
        }
    }

    public static void fnOutputToHataBelirsiz(Exception ex) => HataBelirsiz.fnMesajEkle(ex?.ToString());
}

/// <summary>
/// Report rows of a document, the export code of an invoice type and the receipt printer's tips.
/// </summary>
public static partial class OrtElz
{
    /// <summary>A row that opens the invoice: its one-line summary after the prefix.</summary>
    public static void AddInfo(List<RowInfo> liste, Fatura fat, string onEk)
        => AddInfo(liste, fat.Id, onEk + fat.fnFormatla(false, true), (long)neAraniyor.Fatura);
    /// <summary>A row that opens the cash transaction: its one-line summary after the prefix.</summary>
    public static void AddInfo(List<RowInfo> liste, KassaHerekedi kasa, string onEk)
        => AddInfo(liste, kasa.Id, onEk + kasa.fnFormatla(false, true), (long)neAraniyor.Kasa);

    /// <summary>
    /// The invoice type code of the export (TRCODE): purchase 1, sales return 3, purchase return 6,
    /// sale 8; a type with none gives LongNoId.
    /// </summary>
    public static long fatTipiToLogoTipi(enFatTipi tipi)
    {
        switch (tipi)
        {
            case enFatTipi.GIREN_SATINALINAN: return 1;
            case enFatTipi.GIREN_IADEEDILEN: return 3;
            case enFatTipi.CIKAN_IADEEDILEN: return 6;
            case enFatTipi.CIKAN_SATILAN: return 8;
            default: return LongNoId;
        }
    }

    /// <summary>Shows the explanations of the receipt printer's commands, one a line.</summary>
    public static async void fnTiklandiReceiptPrinterUsefulTips()
    {
        var ipuclari = new[] {
            enYazilar.receiptPrinter_ui_explanation_allCommandsShouldBeInDecimalSystemNotHex, enYazilar.receiptPrinter_ui_explanation_beepSound,
            enYazilar.receiptPrinter_ui_explanation_charSize, enYazilar.receiptPrinter_ui_explanation_codepage_cyrillic,
            enYazilar.receiptPrinter_ui_explanation_codepage_turkish, enYazilar.receiptPrinter_ui_explanation_codepage_turkmen,
            enYazilar.receiptPrinter_ui_explanation_cutPaper, enYazilar.receiptPrinter_ui_explanation_openCashDrawer,
            enYazilar.receiptPrinter_ui_explanation_printStoredNVbitImage };
        await OnZalsafenPlatform.MsgBox_Basit(string.Join(NEWLINE, ipuclari.Select(bir => bir.ToYazi())), enYazilar.receiptPrinter_ui_label_titleForPrintCommands.ToYazi());
    }
}

public static partial class OrtElz
{
    /// <summary>
    /// The invoices left on the invoice screens when a terminal's session closes are kept in a file
    /// of that terminal (in YolDataStorage) and put back on the same screens when its session opens
    /// again.
    /// </summary>
    public static class InvcAutosave
    {
        /// <summary>One kept invoice: the screen it was on and the invoice with its lines.</summary>
        public class Satir
        {
            public string Ekran { get; set; }
            public string json_Faktura { get; set; }
            public string json_Harytlar { get; set; }
        }

        static string fnDosyaYolu(string idTerminal) => System.IO.Path.Combine(YolDataStorage, "invcautosave_" + idTerminal + ".json");

        static IEnumerable<KeyValuePair<string, Is3.VMler.vmFatura>> fnEkranlar()
        {
            yield return new KeyValuePair<string, Is3.VMler.vmFatura>(nameof(VmlerGecerli.fatNormalVm), VmlerGecerli.fatNormalVm as Is3.VMler.vmFatura);
            yield return new KeyValuePair<string, Is3.VMler.vmFatura>(nameof(VmlerGecerli.fatPhoneVm), VmlerGecerli.fatPhoneVm as Is3.VMler.vmFatura);
            yield return new KeyValuePair<string, Is3.VMler.vmFatura>(nameof(VmlerGecerli.fatTouchVm), VmlerGecerli.fatTouchVm as Is3.VMler.vmFatura);
        }

        /// <summary>
        /// Keeps the invoices of the open invoice screens for the terminal (only those with lines
        /// when sadeceKalemliler), replacing what was kept before; with doTemizleSonra the screens
        /// are cleared after.
        /// </summary>
        public static void fnInvoicesAutoSave_save(string idTerminal, bool doTemizleSonra, bool sadeceKalemliler)
        {
            var satirlar = new List<Satir>();
            foreach (var ekran in fnEkranlar().Where(bir => bir.Value != null && !bir.Value.isPreviewMode && bir.Value.gecerliObje != null))
            {
                var fat = ekran.Value.gecerliObje;
                if (sadeceKalemliler && fat.lstKalems.isYokElemanBunda()) continue;
                satirlar.Add(new Satir { Ekran = ekran.Key, json_Faktura = HelperJson.JsonSerialize(fat, false), json_Harytlar = HelperJson.JsonSerialize(fat.lstKalems, false) });
                if (doTemizleSonra) _ = ekran.Value.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
            }
            var yol = fnDosyaYolu(idTerminal);
            if (satirlar.isYokElemanBunda())
            {
                if (System.IO.File.Exists(yol)) System.IO.File.Delete(yol);
                return;
            }
            System.IO.File.WriteAllText(yol, HelperJson.JsonSerialize(satirlar, false));
        }

        /// <summary>
        /// Puts the invoices kept for the terminal back on their screens (a screen not made yet is
        /// made, and its tab shows the invoice when opened), then forgets them.
        /// </summary>
        public static void fnInvoicesAutoSave_restore(string idTerminal)
        {
            var yol = fnDosyaYolu(idTerminal);
            if (!System.IO.File.Exists(yol)) return;
            var satirlar = HelperJson.Deserialize<List<Satir>>(System.IO.File.ReadAllText(yol), true);
            System.IO.File.Delete(yol);
            foreach (var satir in satirlar ?? new List<Satir>())
            {
                var fat = HelperJson.Deserialize<Fatura>(satir.json_Faktura, true);
                if (fat == null) continue;
                fat.lstKalems = [.. HelperJson.Deserialize<List<FaturaKalemi>>(satir.json_Harytlar, true) ?? new List<FaturaKalemi>()];
                Isl_Fatura._fnKalemUrunleriYukledenSonraFiltrele(fat);
                clsCalcZarf.fnInvoiceSum(fat);

                Is3.VMler.vmFatura vm;
                if (satir.Ekran == nameof(VmlerGecerli.fatPhoneVm))
                    vm = (Is3.VMler.vmFatura)(VmlerGecerli.fatPhoneVm ??= new Is3.VMler.vmFatura_Dummy_Smartphone { isPreviewMode = false });
                else if (satir.Ekran == nameof(VmlerGecerli.fatTouchVm))
                    vm = (Is3.VMler.vmFatura)(VmlerGecerli.fatTouchVm ??= new Is3.VMler.vmFatura_Dummy_Dokunmatik { isPreviewMode = false });
                else
                    vm = (Is3.VMler.vmFatura)(VmlerGecerli.fatNormalVm ??= new Is3.VMler.vmFatura_Dummy_Normal { isPreviewMode = false });
                vm.gecerliObje = fat;
                vm.ui_fnRebindInvoiceItems?.Invoke();
            }
        }
    }
}
