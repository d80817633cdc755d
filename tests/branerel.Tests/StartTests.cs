using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using LANTAFEN;
using Obnero;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The program as the tests reach it: started through App (each test starts it afresh), its main
/// window up with the connection screen, and signed in there as the first start does: a new database
/// of the local server, created when the program asks, and its admin terminal with its empty password.
/// </summary>
static class Programda
{
    static MainWindow _wnd;

    /// <summary>The one control of type T in a view whose text (yazisi: its content, watermark or label) reads y.</summary>
    public static T Yazili<T>(Control gorunus, Func<T, object> yazisi, enYazilar y) where T : Control => gorunus.GetLogicalDescendants().OfType<T>().Single(c => Equals(yazisi(c), klYazi.ToYazi(y)));

    /// <summary>Starts the program afresh; it shows the connection screen (its time zone question answered yes, unless saatSoragy is false).</summary>
    public static async Task<MainWindow> Baslat(bool saatSoragy = true)
    {
        _wnd?.Hide();
        // A start is a new process: nobody signed in, no invoice part's model kept yet.
        OrtElz.sessionCur = null;
        OrtElz.terminalCur = null;
        OrtElz.wasLoggedInSuccessfully = false;
        OrtElzNonStatic.Instance.IsAppBusy = false;  // nor a job of the last one busy still
        // Nor a sign-in attempt before (the program takes one 5 s after the last at the earliest).
        ((System.Collections.IDictionary)typeof(OrtElz).GetField("_sonIslemler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        OrtElz.VmlerGecerli.fatNormalVm = OrtElz.VmlerGecerli.fatPhoneVm = OrtElz.VmlerGecerli.fatTouchVm = null;

        // What App does at a desktop start (Program.Main's classic lifetime): the program's start-up
        // (App.Initialize, run once for the test application, runs it for each start here), then the
        // main window. The test application has no lifetime and can take none now, so App's start
        // runs on an instance that has the lifetime.
        Startup.Initialize_TheApp();
        var life = new ClassicDesktopStyleApplicationLifetime();
        new App { ApplicationLifetime = life }.OnFrameworkInitializationCompleted();
        var wnd = _wnd = (MainWindow)life.MainWindow;
        wnd.Show();

        // A first start asks whether the machine's time zone is right; the answer yes keeps it.
        int dakika = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
        await Bekle(() => UiUtils.TopmostDlg != null || OrtElzNonStatic.Instance.utcOffsetInMinutes == dakika);
        if (saatSoragy) Yanitla(enYazilar.common_yesno_yes);
        Assert.True(await Bekle(() => UiUtils.AktifVm is vmBagSec), "the connection screen did not open");
        return wnd;
    }

    /// <summary>Starts the program and signs in on a new database of the local server (an empty host names it).</summary>
    public static async Task GirisYap(YerliOrtam ortam)
    {
        await Baslat();
        await Girer(new YerliAyar.kayitli_CouchBag { HostComputer = OrtElz.BOSH, DbName = "db" + Guid.NewGuid().ToString("N") });
    }

    /// <summary>
    /// On the connection screen, what its buttons run: the connection's start (the database does not
    /// exist, so the program asks whether to create it: yes), then the sign-in with the terminal it
    /// offers and the password box left empty.
    /// </summary>
    public static async Task Girer(YerliAyar.kayitli_CouchBag bag)
    {
        var secim = (vmBagSec)UiUtils.AktifVm;
        var baslat = secim.fn_02_tiklandiStart(bag);
        Assert.True(await Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox || baslat.IsCompleted));
        Yanitla(enYazilar.common_yesno_yes);
        var netije = await baslat;
        Assert.True(netije.IsSuccess, netije.ErrorMessage);
        await secim.fn_04_tryToLogIn();
        Assert.True(await Bekle(() => !UiUtils.TabsOfTheApp.OfType<Control>().Any(t => t.DataContext is vmBagSec)),
            "not signed in: " + (UiUtils.TopmostDlg is cyrivio.MessageBox kutu ? Yazisi(kutu) : null));
    }

    /// <summary>Answers the program's question on top with the button of that text.</summary>
    public static void Yanitla(enYazilar dugme)
    {
        if (UiUtils.TopmostDlg is cyrivio.MessageBox soru)
            soru.GetLogicalDescendants().OfType<Button>().First(b => (b.Content as string) == klYazi.ToYazi(dugme))
                .RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
    }

    /// <summary>Lets the UI thread run until the condition holds (at most 20 s).</summary>
    public static async Task<bool> Bekle(Func<bool> kosul)
    {
        var son = DateTime.UtcNow.AddSeconds(20);
        while (!kosul() && DateTime.UtcNow < son) await Task.Delay(20);
        return kosul();
    }

    /// <summary>The texts of the message box on top.</summary>
    public static string Yazisi(cyrivio.MessageBox kutu)
        => string.Join(Environment.NewLine, kutu.GetLogicalDescendants().OfType<TextBlock>().Select(t => t.Text));

    /// <summary>Runs a job that ends in the program's message box: reads the message and answers OK.</summary>
    public static async Task<string> Mesaji(Func<Task> is_)
    {
        var gorev = is_();
        await Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox || gorev.IsCompleted);
        var kutu = UiUtils.TopmostDlg as cyrivio.MessageBox;
        var yazi = kutu == null ? null : Yazisi(kutu);
        kutu?.Close();
        await gorev;
        return yazi;
    }

    public static enAppPart? Parca(Helper_AnaMenu.ItemTek i) => (i.Tag as BazDbInfo.descParcaProgramin)?.ReelParca;

    /// <summary>The main menu as the main view shows it.</summary>
    public static Helper_AnaMenu.vmContextMenu Menu()
    {
        var view = _wnd.GetVisualDescendants().OfType<MainView>().First();
        return Assert.IsType<Helper_AnaMenu.vmContextMenu>(view.GetVisualDescendants().OfType<bskUc_ContextMenu>().First().DataContext);
    }

    /// <summary>The part's view on screen.</summary>
    public static T Gorunusi<T>() => UiUtils.fnGet_TopmostAppPartHolder().GetLogicalDescendants().OfType<T>().Single();

    /// <summary>Chooses the items of the path in the main menu, then waits for the part's view model to be the active one.</summary>
    public static async Task<T> MenudenAc<T>(params enAppPart[] yol) where T : vmBase
    {
        _wnd.GetVisualDescendants().OfType<MainView>().First().fnAnaMenuyuOlustur();
        var menu = Menu();
        foreach (var p in yol)
            menu.fnTiklandiItem(menu.gecerliListe.Single(i => Parca(i) == p));
        Assert.True(await Bekle(() => UiUtils.AktifVm is T), typeof(T).Name + " did not open: " + UiUtils.AktifVm
            + (UiUtils.TopmostDlg is cyrivio.MessageBox kutu ? Yazisi(kutu) : null));
        return (T)UiUtils.AktifVm;
    }
}

public class StartTests : YerliOrtam
{
    [AvaloniaFact]
    public async Task The_first_start_signs_in_as_Admin_with_an_empty_password_on_a_new_local_database_and_shows_the_menu_of_app_parts_whose_items_open_their_part()
    {
        await Programda.Baslat();
        // The README's first start: the one listed connection, its menu's Modify with the address
        // cleared and saved (what the dialog's Save gives, kept as the list's handler keeps it).
        var bag = HelperJson.DerinKopyaJson(Assert.Single(((vmBagSec)UiUtils.AktifVm).lstBaglar));
        bag.HostComputer = OrtElz.BOSH;
        Assert.True(YerliAyar.normalBag.fnVerifyBilgileri(bag).IsSuccess);
        Assert.True(YerliAyar.normalBag.set_single(bag).IsSuccess);
        ((vmBagSec)UiUtils.AktifVm).fn_01_degistiBaglarListesi();

        await Programda.Girer(Assert.Single(((vmBagSec)UiUtils.AktifVm).lstBaglar));

        Assert.Equal(OrtElz.IdSluj.Terminal, OrtElz.terminalCur.Id);
        Assert.Equal(new enAppPart?[] { enAppPart.M01_Faktura__CONTAINER, enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.M03_Kart__CONTAINER,
            enAppPart.M04_Hasabat__CONTAINER, enAppPart.M05_Sazlayys__CONTAINER, enAppPart.M06_Basga__CONTAINER, enAppPart.CikProgramdan },
            Programda.Menu().gecerliListe.Select(Programda.Parca));
        await Programda.MenudenAc<vmOlcuGenel>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_OlcuGenel);
        Assert.Contains(UiUtils.TabsOfTheApp, t => (t as Control)?.DataContext is vmOlcuGenel);
    }
}
