using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.POS;
using Is3.VMler;
using LANTAFEN;
using Obnero;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// What the main view joins beside the menu and the tabs: the dialog of the open parts from the tab
/// strip, the line of the last message, the language menu, and the settings saved on close read at
/// the start.
/// </summary>
public class MainViewTests : YerliOrtam
{
    /// <summary>
    /// The main view is found as the ancestor of the topmost grid, so it is the one on screen now.
    /// </summary>
    static MainView Ana() => UiUtils.fnGet_TopmostGrid().FindAncestorOfType<MainView>();

    /// <summary>
    /// Raises the Click routed event directly, with no pointer input, so the button's handlers run
    /// at once.
    /// </summary>
    static void Tikla(Button dugme) => dugme.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

    /// <summary>Opens the dialog of the open parts from the tab strip and clicks a button of the part's row: 0 closes it, 1 chooses it.</summary>
    static async Task Satyrda(vmBase parca, int dugme)
    {
        Tikla(Ana().btnAcykParcalar);
        // Waits until the list has one realized row per open tab, so the lookup below finds the
        // part's row.
        Assert.True(await Programda.Bekle(() => (UiUtils.TopmostDlg as bskWnd_appPartsActive)?.lstActiveAppParts.GetRealizedContainers().Count() == UiUtils.TabsOfTheApp.Count));
        // Each row's DataContext is an Ikili pair whose Value is the part, and exactly one row
        // must hold it.
        var satyr = ((bskWnd_appPartsActive)UiUtils.TopmostDlg).lstActiveAppParts.GetRealizedContainers().Single(c => ((Ikili<string, vmBase>)c.DataContext).Value == parca);
        Tikla(satyr.GetVisualDescendants().OfType<Button>().ElementAt(dugme));
    }

    /// <summary>
    /// A part counts as open while some tab control has it as its DataContext.
    /// </summary>
    static bool Acykmy(vmBase parca) => UiUtils.TabsOfTheApp.OfType<Control>().Any(t => t.DataContext == parca);

    [AvaloniaFact]
    public async Task The_open_parts_dialog_of_the_tab_strip_chooses_a_part_and_closes_one_unless_the_part_refuses()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        await Kaydet(suyt);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        await fatura.UrunEkle_Aramadan(suyt.Id);
        var kart = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);

        await Satyrda(fatura, 1);
        Assert.True(await Programda.Bekle(() => UiUtils.AktifVm == fatura));
        await Satyrda(kart, 0);
        Assert.True(await Programda.Bekle(() => !Acykmy(kart)));

        // A terminal that may not split an invoice's lines may not drop them: the invoice stays.
        fatura._izFat.izin_kalemSatiriniAyirabilir = false;
        await Satyrda(fatura, 0);
        // The refusal shows a message box instead of closing the tab.
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox));
        Assert.Contains(klYazi.ToYazi(enYazilar.UI_Frm_Fat_fatUrunleriTemizlenemezIzinYok), Programda.Yazisi((cyrivio.MessageBox)UiUtils.TopmostDlg));
        UiUtils.TopmostDlg.Close();
        // Once the message is closed, the invoice is still among the tabs.
        Assert.True(Acykmy(fatura));
    }

    /// <summary>Clicks a command menu's button beside the open parts and chooses the command in the menu it opens.</summary>
    static void Komutu(Button dugme, enKomutIslet komut)
    {
        Tikla(dugme);
        // Fails the test unless the dialog that opened is a command menu.
        var menu = Assert.IsType<Helper_AnaMenu.vmContextMenu>(UiUtils.TopmostDlg?.DataContext);
        // The menu's items carry a descKomutTipi in Tag, and exactly one of them must be for this
        // command.
        menu.fnTiklandiItem(menu.gecerliListe.Single(i => (i.Tag as Is3.Desc.descKomutTipi)?.KomutTipi == komut));
    }

    [AvaloniaFact]
    public async Task The_command_menus_beside_the_open_parts_run_the_product_search_and_the_clear_on_the_open_invoice_and_nothing_with_no_part_open()
    {
        await Programda.GirisYap(this);
        Assert.Null(UiUtils.AktifVm);
        Komutu(Ana().btnKomutlarOther, enKomutIslet.Baska_Temizle);  // no part to clear
        // Gives any dialog time to appear, so the null check below means none was shown.
        await Task.Delay(200);
        Assert.Null(UiUtils.TopmostDlg);

        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        await Kaydet(suyt);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        await fatura.UrunEkle_Aramadan(suyt.Id);
        Komutu(Ana().btnKomutlarSearch, enKomutIslet.Ara_Urun);
        Assert.True(await Programda.Bekle(() => (UiUtils.TopmostDlg?.DataContext as vmArama)?.arananShey == neAraniyor.Urun));
        UiUtils.TopmostDlg.Close();
        Komutu(Ana().btnKomutlarOther, enKomutIslet.Baska_Temizle);
        // The clear empties the invoice's normal lines.
        Assert.True(await Programda.Bekle(() => fatura.gecerliObje.sluj_kalems_normal.Count == 0));
    }

    [AvaloniaFact]
    public async Task A_receipt_to_a_printer_port_that_does_not_answer_shows_its_message_in_the_line_which_lists_it_on_a_click_and_the_busy_text_while_busy()
    {
        await Programda.Baslat();
        var yazici = new LocalDataTests.AgYazici();
        var ayar = LocalDataTests.Ayari(yazici);
        yazici.Dispose();  // nothing answers at the printer's port now
        await Ayar_ReceiptPrinter.GonderReceiptPrintere(new YekePosPrinterIshi(ayar, new List<string> { "Cek 1" }));

        var setir = Ana().btnSonkyWaka;
        Assert.True(await Programda.Bekle(() => (setir.Content as string)?.Contains("127.0.0.1:" + ayar.port) == true));
        Tikla(setir);
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg?.GetVisualDescendants().OfType<TextBlock>().Any(t => t.Text?.Contains("127.0.0.1:" + ayar.port) == true) == true));
        UiUtils.TopmostDlg.Close();

        await OrtElz.OnAishPlatform.fnBeklePenceresi_Start("Garasyn");
        // The busy text is the single TextBlock beside the message button in the same Grid.
        var mesgul = ((Grid)setir.Parent).Children.OfType<TextBlock>().Single();
        // While busy, the text is shown in the button's place and the button is hidden.
        Assert.True(await Programda.Bekle(() => mesgul.IsVisible && !setir.IsVisible));
        Assert.Equal("Garasyn", mesgul.Text);
        // Stopped, so later tests do not start with the busy text up.
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Stop();
    }

    [AvaloniaFact]
    public async Task The_language_chosen_on_the_connection_screen_is_applied_and_kept_at_the_next_start()
    {
        await Programda.Baslat();
        // Kept for the finally block, which puts the saved language back whatever the test ends
        // in.
        var eski = YerliAyar.AyarlarBaska.get_AyarBaska().uiLanguage;
        try
        {
            Assert.True(Ana().btnDil.IsVisible);
            Tikla(Ana().btnDil);
            Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg?.DataContext is Helper_AnaMenu.vmContextMenu));
            var menu = (Helper_AnaMenu.vmContextMenu)UiUtils.TopmostDlg.DataContext;
            // The language menu's items carry the language code in Tag.
            menu.fnTiklandiItem(menu.gecerliListe.Single(i => (i.Tag as string) == "RU"));
            Assert.True(await Programda.Bekle(() => klYazi.ToYazi(enYazilar.__lang_short) == "RU"));

            // A second start reads the language from the saved settings, not from memory.
            await Programda.Baslat();
            Assert.Equal(("RU", "RU"), (klYazi.ToYazi(enYazilar.__lang_short), Ana().btnDil.Content as string));
        }
        finally
        {
            YerliAyar.AyarlarBaska.set_AyarBaska(ayar => ayar.uiLanguage = eski);
            // The current language is set back to the fallback dictionary, so later tests see the
            // default texts.
            _klYazi_Inner.dicCurrentLanguage = _klYazi_Inner.dicFallbackLanguage;
            klYazi.fnSetCurrentLanguage();
        }
    }

    [AvaloniaFact]
    public async Task The_settings_saved_on_close_are_read_at_the_next_start_before_its_time_zone_question()
    {
        await Programda.Baslat();
        var ayar = OrtElzNonStatic.Instance;
        ayar.ToparFaktura_FitToSinglePage_Vertical = false;
        // The value is saved as false here.
        OrtElzNonStatic.fn_sluj_doSerialize();  // as the main window's close saves them
        try
        {
            // A new process: the settings as a fresh start has them, its time zone not checked yet.
            (ayar.ToparFaktura_FitToSinglePage_Vertical, ayar.utcOffsetInMinutes) = (true, null);
            // Clears a private static flag so the next start runs its first-load steps again, as a
            // new process would. The field name must match the one in UiUtils.
            typeof(UiUtils).GetField("_was_initialized_after_first_ui_load", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

            await Programda.Baslat(saatSoragy: false);
            // False can only come from the saved settings, since the value was set to true just
            // above.
            Assert.False(ayar.ToparFaktura_FitToSinglePage_Vertical);
        }
        finally
        {
            // The saved setting is put back to true, so later runs do not start with false.
            ayar.ToparFaktura_FitToSinglePage_Vertical = true;
            OrtElzNonStatic.fn_sluj_doSerialize();
        }
    }
}
