/*
 * These tests drive the program through its own main menu and cards in a headless Avalonia app.
 * Each test starts with Programda.GirisYap and opens a part from the menu. It then sets values on
 * the card's view-model or on its controls, found by their label text, and runs a command. Finally
 * it checks the cache, the message the step ended in, or what a restarted program offers at
 * sign-in. Tests that restart depend on the card having been saved with EKD_Ekle or EKD_Degistir
 * first, because TekrarGirer and Programda.Baslat read it back from the database
 * Helper_Couch.bagBu.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using LANTAFEN;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The terminal card's password, switching terminal, Exit app, the bulk product change and the
/// revise locks, each opened from the main menu as a user opens it.
/// </summary>
public class TerminalLocksTests : YerliOrtam
{
    /// <summary>Chooses a part of the main menu's top level (the menu built afresh) and reads the message it ends in.</summary>
    static Task<string> MenudeSec(enAppPart parca) => Programda.Mesaji(() =>
    {
        ((Control)UiUtils.TopMostView).GetVisualDescendants().OfType<Obnero.MainView>().First().fnAnaMenuyuOlustur();
        // The menu is read only after fnAnaMenuyuOlustur has rebuilt it, so its items follow the
        // current terminal's permissions. Single throws if the part is absent from the top level
        // or appears there twice.
        var menu = Programda.Menu();
        // Clicking the item runs the part as a user's click would, rather than calling its code
        // directly.
        menu.fnTiklandiItem(menu.gecerliListe.Single(i => Programda.Parca(i) == parca));
        // The wait ends once the topmost dialog is a cyrivio.MessageBox, the message whose text
        // MenudeSec returns.
        return Programda.Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox);
    });

    [AvaloniaFact]
    public async Task A_terminal_made_on_the_card_with_a_password_signs_in_with_it_and_not_with_another()
    {
        await Programda.GirisYap(this);
        // A fresh terminal card; the name, the invoice prefix and the password are then set on it
        // as the user would type them.
        var kart = await Programda.MenudenAc<vmTerminal>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Terminal);
        (kart.gecerliObje.Adi, kart.gecerliObje.FaturaIcinOnEk, kart.sluj_Sifre) = ("Kassa 1", "K1", "gizli12");
        // EKD_Ekle saves the card as a new terminal; without this step the cache lookup below
        // finds nothing.
        await kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);

        // The saved terminal is found in the cache by the name given on the card; Single fails if
        // none or several carry it.
        var kassa = Kesh.Core.ver_LST_yi<Terminal>().Single(t => t.Adi == "Kassa 1");
        // A wrong password opens no session and gives SifreYanlis; the right one then gives
        // AllCorrect.
        Assert.Equal(enSessionNetije.SifreYanlis, await clSessionControl.fnSessionOpen(kassa, "yanlis", false));
        Assert.Equal(enSessionNetije.AllCorrect, await clSessionControl.fnSessionOpen(kassa, "gizli12", false));
    }

    /// <summary>The terminal card (opened from the menu) and its view, its folded parts opened as a user opens them.</summary>
    static async Task<(vmTerminal, ucTerminal)> TerminalKarti()
    {
        var kart = await Programda.MenudenAc<vmTerminal>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Terminal);
        var uc = UiUtils.fnGet_TopmostAppPartHolder().Children.OfType<ucTerminal>().Single();
        // Every Expander on the card is opened, so the permission panels inside them can be
        // reached by the tests.
        foreach (var bolum in uc.GetLogicalDescendants().OfType<Expander>()) bolum.IsExpanded = true;
        // Waiting until pnlIzinKasa is bound to the card's own cash permission set ensures the
        // panels show this object before any tick is changed.
        Assert.True(await Programda.Bekle(() => uc.pnlIzinKasa.DataContext == kart.gecerliObje.izinler_Kasa));
        return (kart, uc);
    }

    /// <summary>The card's tick of a permission, by its LocalizedDisplayName text, in one of the three sets' panels.</summary>
    static ToggleButton Tik(Avalonia.Controls.Panel izinler, enYazilar adi) => izinler.Children.OfType<CheckBox>().Single(c => (string)c.Content == adi.ToYazi());

    /// <summary>Starts the program again on the same database and signs in with the terminal, its password box empty.</summary>
    static async Task TekrarGirer(YerliAyar.kayitli_CouchBag bag, string terminalId)
    {
        await Programda.Baslat();
        var secim = (vmBagSec)UiUtils.AktifVm;
        // The connection must start successfully before a terminal can be chosen; a failed start
        // stops the test here.
        Assert.True((await secim.fn_02_tiklandiStart(bag)).IsSuccess);
        // The terminal handed to the sign-in is the cache's Kopyasi of the record, looked up by
        // its id.
        secim.fnSechBuTerminali(Kesh.Get.Kopyasi<Terminal>(terminalId));
        await secim.fn_04_tryToLogIn();
        // The sign-in worked only if the current terminal is the one passed in.
        Assert.Equal(terminalId, OrtElz.terminalCur?.Id);
    }

    [AvaloniaFact]
    public async Task A_terminal_allowed_on_its_card_only_invoices_and_cash_and_forbidden_a_product_signs_in_to_those_parts_and_finds_only_the_other()
    {
        await Programda.GirisYap(this);
        var (alma, bugday) = (new Urun { Adi = "Alma", KoduTxt = "A1" }, new Urun { Adi = "Bugday", KoduTxt = "B2" });
        // Both products are stored before the card is opened, so Bugday's id exists when it is put
        // on the forbidden list.
        await Kaydet(alma); await Kaydet(bugday);
        var (kart, uc) = await TerminalKarti();
        (kart.gecerliObje.Adi, kart.gecerliObje.FaturaIcinOnEk) = ("Kassa 1", "K1");
        // Every general tick is cleared first, so only the invoices and cash ticks set next stay
        // allowed.
        foreach (var tik in uc.pnlIzinGenel.Children.OfType<CheckBox>()) tik.SetCurrentValue(ToggleButton.IsCheckedProperty, false);
        foreach (var adi in new[] { enYazilar.common_invoicesPlural_generally, enYazilar.UI_EnUst_Kasa })
            Tik(uc.pnlIzinGenel, adi).SetCurrentValue(ToggleButton.IsCheckedProperty, true);
        // The products' allowed / forbidden pair on the card: Bugday forbidden.
        uc.GetLogicalDescendants().OfType<bskUc_IzinliYasakli_Pair>().Select(p => p.DataContext).OfType<Is3.Izinler.clYasakli_ve_Izinli<string>>()
            .Single(p => p._ArananShey == neAraniyor.Urun).hs_yasakli = new() { bugday.Id };
        // Saving as a new terminal stores the ticks and the forbidden product together.
        await kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);

        // The program restarts and signs in with the terminal just saved, found by its name.
        await TekrarGirer(Helper_Couch.bagBu, Kesh.Core.ver_LST_yi<Terminal>().Single(t => t.Adi == "Kassa 1").Id);
        ((Control)UiUtils.TopMostView).GetVisualDescendants().OfType<Obnero.MainView>().First().fnAnaMenuyuOlustur();
        // The expected top level, in order: invoices, cash, the M06 container, switching terminal
        // and Exit app. Card and report parts must be missing.
        Assert.Equal(new enAppPart?[] { enAppPart.M01_Faktura__CONTAINER, enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.M06_Basga__CONTAINER,
            enAppPart.TerminalBasgaGec, enAppPart.CikProgramdan }, Programda.Menu().gecerliListe.Select(Programda.Parca));
        // A normal invoice, opened through the restricted menu.
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        // Its product search lists the allowed product alone; chosen, it is the invoice's line.
        await InvoiceCashFlowTests.Aramada(fatura.I_KomutIslet_Islet(enKomutIslet.Ara_Urun), (arama, satirlar, _) =>
        {
            // The search lists exactly one row, Alma; Bugday is left out by the terminal's
            // forbidden list.
            Assert.Equal(alma.Id, Assert.Single(satirlar).Id);
            // Marking Alma is how the search hands the product back to the invoice.
            arama.lst_isaretliler = new() { alma.Id };
        });
    }

    [AvaloniaFact]
    public async Task The_admins_day_totals_and_product_renaming_ticked_on_its_card_let_it_after_signing_in_again()
    {
        await Programda.GirisYap(this);
        var alma = new Urun { Adi = "Alma", KoduTxt = "A1" };
        await Kaydet(alma);
        var (kart, uc) = await TerminalKarti();
        // The card loads the terminal the current session is signed in with, so the changes below
        // apply to it.
        await kart.onIdSecilince(OrtElz.IdSluj.Terminal);
        foreach (var adi in new[] { enYazilar.userPermissions_general_other_allowViewingTotalsInSingleDayResultReport, enYazilar.userPermissions_general_permission_canModify_nameOfTheSku })
            Tik(uc.pnlIzinGenel, adi).SetCurrentValue(ToggleButton.IsCheckedProperty, true);
        // EKD_Degistir saves the changed ticks; a null message means the save raised no dialog.
        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir)));

        // Exit app closes the session; the program started again signs in with Admin.
        await clSessionControl.fnSessionClose(OrtElz.terminalCur);
        // After the session is closed, the restart signs in with the same terminal, so the changed
        // permissions take effect.
        await TekrarGirer(Helper_Couch.bagBu, OrtElz.IdSluj.Terminal);
        // Renaming an existing product is allowed only by the tick set above.
        var urunKarti = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);
        await urunKarti.onIdSecilince(alma.Id);
        urunKarti.gecerliObje.Adi = "Alma Gyzyl";
        Assert.Null(await Programda.Mesaji(() => urunKarti.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir)));
        // The cache holds the new name, so the save really went through.
        Assert.Equal("Alma Gyzyl", Kesh.Get.Tek<Urun>(alma.Id).Adi);

        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_BirGununNetijesi);
        // Through the menu, the report stops at the licence message that Lisansta checks.
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(rapor.fnHesapla));
        // Behind the licence check: the profit and loss totals, as the summary.
        rapor.NETIJE = await vmRapor_Base.fnHesapla(rapor.GecerliKomutHedefi, enAppPart.Hasabat_BirGununNetijesi);
        // The result's parameters hold the day's profit and loss; the summary line must equal its
        // text.
        var gelirGider = ((vmRapor_TEK_Par_GununNetijesi)rapor.NETIJE.parHesaplama).sluj_Netije.gelirGider;
        Assert.Equal(gelirGider.sluj_Netije_Yaziyla, rapor.NETIJE.OzetNetije);
    }

    [AvaloniaFact]
    public async Task The_default_disks_plus_on_a_terminals_card_lists_this_machines_disk_once_and_the_sign_in_then_preselects_that_terminal()
    {
        // This machine's system disk (the root file system's device) keeps its serial in /sys, in its device's folder or (a virtio disk) its own; a partition's is its disk's.
        var kok = System.IO.File.ReadLines("/proc/mounts").Select(s => s.Split(' ')).First(p => p[1] == "/")[0].Replace("/dev/", "/sys/class/block/");
        // The candidate files are tried in order and the first that exists is read and trimmed.
        // For sda1, "/../device/serial" reaches sda's file; with none readable, seri becomes
        // OrtElz.BOSH.
        var seri = new[] { "/device/serial", "/serial", "/../device/serial", "/../serial" }.Select(f => kok + f).Where(System.IO.File.Exists)
            .Select(f => System.IO.File.ReadAllText(f).Trim()).FirstOrDefault() ?? OrtElz.BOSH;
        await Programda.GirisYap(this);
        var (kart, uc) = await TerminalKarti();
        (kart.gecerliObje.Adi, kart.gecerliObje.FaturaIcinOnEk) = ("Kassa 1", "K1");
        // The plus button is the first Button inside the default disks control.
        var arti = uc.GetLogicalDescendants().OfType<bskUc_Terminal_Default_HDD>().Single().GetLogicalDescendants().OfType<Button>().First();
        // The click is raised twice, so the assertion shows a second press adds no duplicate
        // entry.
        arti.RaiseEvent(new Avalonia.Interactivity.RoutedEventArgs(Button.ClickEvent));
        arti.RaiseEvent(new Avalonia.Interactivity.RoutedEventArgs(Button.ClickEvent));
        // With no serial found, nothing can be listed and the list stays empty.
        Assert.Equal(seri == OrtElz.BOSH ? new string[0] : new[] { seri }, kart.gecerliObje.oc_hddleri);
        await kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);

        // Started again: the sign-in preselects the terminal whose card lists this disk (with none, the fixed one).
        await Programda.Baslat();
        // The restart stops at the connection choice, before any terminal is chosen, so its
        // preselection can be read.
        var secim = (vmBagSec)UiUtils.AktifVm;
        Assert.True((await secim.fn_02_tiklandiStart(Helper_Couch.bagBu)).IsSuccess);
        // The preselected terminal is Kassa 1 when this machine's disk serial was listed on its
        // card, and the fixed IdSluj.Terminal when no serial could be read.
        Assert.Equal(seri == OrtElz.BOSH ? OrtElz.IdSluj.Terminal : Kesh.Core.ver_LST_yi<Terminal>().Single(t => t.Adi == "Kassa 1").Id, secim.par_seciliTerminal?.Id);
    }

    [AvaloniaFact]
    public async Task Changing_the_type_on_the_terminal_card_changes_its_permission_ticks_to_that_types()
    {
        await Programda.GirisYap(this);
        var (kart, uc) = await TerminalKarti();
        var topar = Tik(uc.pnlIzinGenel, enYazilar.UI_EnUst_Faturalar_Topar);
        // The invoice grouping tick starts unchecked, since the new card's type does not allow it.
        Assert.False(topar.IsChecked);  // a new terminal is a cashier's
        // The type's chooser, the first on the card.
        uc.GetLogicalDescendants().OfType<bskUc_SelectSingleId>().First().Tapylan = enTerminalTipi.Satici.Degeri().ToString();
        // Setting the chooser's Tapylan string writes the type's value into the card's object.
        Assert.Equal(enTerminalTipi.Satici.Degeri(), kart.gecerliObje.Tipi);
        // The same tick control is now checked, showing the ticks were reset to the new type's
        // set.
        Assert.True(topar.IsChecked);
    }

    /// <summary>The card's chooser of a default (a UI_Frm_Terminal_default_* text) in the invoice's or the cash's panel.</summary>
    static bskUc_SelectSingleId Varsayilan(Avalonia.Controls.Panel izinler, enYazilar adi) => Programda.Yazili<bskUc_SelectSingleId>(izinler, c => c.GuiLabel, adi);

    [AvaloniaFact]
    public async Task The_defaults_chosen_on_a_terminals_card_start_a_new_invoice_and_a_new_cash_transaction_after_signing_in_there()
    {
        await Programda.GirisYap(this);
        var (musderi, ambar, defter) = (new Kontragent { Adi = "Aman", KoduTxt = "M1" }, new Depo { Adi = "Ambar 2" }, new Hesap { Adi = "Kassa 2" });
        // The customer, warehouse and account must exist before their ids are chosen as defaults.
        await Kaydet(musderi); await Kaydet(ambar); await Kaydet(defter);
        var (kart, uc) = await TerminalKarti();
        (kart.gecerliObje.Adi, kart.gecerliObje.FaturaIcinOnEk) = ("Kassa 1", "K1");
        // An admin's type (a cashier's allows no invoice type), its menu the invoices and cash.
        uc.GetLogicalDescendants().OfType<bskUc_SelectSingleId>().First().Tapylan = enTerminalTipi.Admin.Degeri().ToString();
        foreach (var adi in new[] { enYazilar.common_invoicesPlural_generally, enYazilar.UI_EnUst_Kasa })
            Tik(uc.pnlIzinGenel, adi).SetCurrentValue(ToggleButton.IsCheckedProperty, true);
        // The invoice defaults are its type, first customer, first warehouse and account, each
        // found by its label in pnlIzinFatura.
        Varsayilan(uc.pnlIzinFatura, enYazilar.UI_Frm_Terminal_default_fatTipi).Tapylan = enFatTipi.GIREN_SATINALINAN.Degeri().ToString();
        Varsayilan(uc.pnlIzinFatura, enYazilar.UI_Frm_Terminal_default_must1).Tapylan = musderi.Id;
        Varsayilan(uc.pnlIzinFatura, enYazilar.UI_Frm_Terminal_default_depo1).Tapylan = ambar.Id;
        Varsayilan(uc.pnlIzinFatura, enYazilar.UI_Frm_Terminal_default_hesap1).Tapylan = defter.Id;
        // The cash defaults are the transaction type, customer and account, found in pnlIzinKasa;
        // the label UI_Frm_Terminal_default_must1 occurs in both panels.
        Varsayilan(uc.pnlIzinKasa, enYazilar.UI_Frm_Terminal_default_kasaTipi).Tapylan = enKasIslTipi.cikan_Tolege.Degeri().ToString();
        Varsayilan(uc.pnlIzinKasa, enYazilar.UI_Frm_Terminal_default_must1).Tapylan = musderi.Id;
        Varsayilan(uc.pnlIzinKasa, enYazilar.UI_Frm_Terminal_default_hesap1).Tapylan = defter.Id;
        // All the defaults are saved with the new terminal before the restart.
        await kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);

        await TekrarGirer(Helper_Couch.bagBu, Kesh.Core.ver_LST_yi<Terminal>().Single(t => t.Adi == "Kassa 1").Id);
        var fat = (await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal)).gecerliObje;
        // A new invoice opened after signing in carries each default chosen on the card.
        Assert.Equal((enFatTipi.GIREN_SATINALINAN.Degeri(), musderi.Id, ambar.Id, defter.Id), (fat.Tipi, fat.id_must1, fat.id_depo1, fat.id_defter));
        var islem = (await Programda.MenudenAc<vmKasa>(enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.KassaHereketi_Normal)).gecerliObje;
        // A new cash transaction likewise takes its type, customer and account from the card.
        Assert.Equal((enKasIslTipi.cikan_Tolege.Degeri(), musderi.Id, defter.Id), (islem.Tipi, islem.id_must1, islem.id_defter1));
    }

    [AvaloniaFact]
    public async Task An_invoice_from_a_warehouse_outside_the_terminals_invoice_warehouse_list_is_refused_with_the_programs_message()
    {
        await Programda.GirisYap(this);
        var (bir, iki, musderi) = (new Depo { Adi = "Ambar 1" }, new Depo { Adi = "Ambar 2" }, new Kontragent { Adi = "Aman", KoduTxt = "M1" });
        await Kaydet(bir); await Kaydet(iki); await Kaydet(musderi);
        var (kart, uc) = await TerminalKarti();
        // The signed-in terminal is loaded, so its saved warehouse limit applies after the
        // restart.
        await kart.onIdSecilince(OrtElz.IdSluj.Terminal);
        // The invoice warehouse list is set to Ambar 1 alone.
        Programda.Yazili<bskUc_SelectMultipleIds>(uc, c => c.GuiLabel, enYazilar.UI_Frm_Terminal_faturaDepoIzinleriFarkliIseNormalDepoIzinlerden).Tapylanlar
            = new Bulunanlar<AraPar_Ambar>().fnSetTekSecim(bir.Id);
        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir)));

        // Closing the session before the restart lets the new sign-in read the saved limit.
        await clSessionControl.fnSessionClose(OrtElz.terminalCur);
        await TekrarGirer(Helper_Couch.bagBu, OrtElz.IdSluj.Terminal);
        // The invoice is given Ambar 2, which lies outside the terminal's list.
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        (fatura.gecerliObje.id_must1, fatura.gecerliObje.id_depo1) = (musderi.Id, iki.Id);
        // The refusal text is the localized message with its colon form, a new line, then the
        // warehouse name.
        Assert.Contains(klYazi.Anx_NL(enYazilar.UI_Frm_Fat_TerminalBuDepoylaCalisamaz.Anx_CLN()) + iki.Adi,
            await Programda.Mesaji(() => fatura.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        // Its own warehouse passes that check.
        Assert.True(Isl_Zrf._OrtakKontrol_Depo(bir.Id, true).IsSuccess);
    }

    [AvaloniaFact]
    public async Task Switching_terminal_with_a_part_open_stops_at_its_message()
    {
        await Programda.GirisYap(this);
        // A second terminal is stored, so switching has another terminal to offer.
        await Kaydet(new Terminal { Adi = "Kassa 1", FaturaIcinOnEk = "K1" });
        // An open part, the card that switching must refuse to leave behind.
        await Programda.MenudenAc<vmOlcuGenel>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_OlcuGenel);

        Assert.Contains(enYazilar.UI_EnUst_ilkiBilenPrograminHemmeParcalariniKapatin.ToYazi(), await MenudeSec(enAppPart.TerminalBasgaGec));
        // The delay gives queued UI work time to run. After it the session must still be open, and
        // no connection-choice tab may have appeared.
        await Task.Delay(200);
        Assert.NotNull(OrtElz.sessionCur);
        Assert.DoesNotContain(UiUtils.TabsOfTheApp, t => (t as Control)?.DataContext is vmBagSec);
    }

    [AvaloniaFact]
    public async Task Exit_app_asks_the_main_windows_close_question()
    {
        await Programda.GirisYap(this);
        // Answered no (the message closed): the program stays, signed in.
        Assert.Contains(enYazilar.wpf_doCloseTheAppQuestion.ToYazi(), await MenudeSec(enAppPart.CikProgramdan));
        // The message was closed without a yes, so the session stays open.
        Assert.NotNull(OrtElz.sessionCur);
    }

    [AvaloniaFact]
    public async Task A_second_revise_lock_on_a_date_that_has_one_is_refused()
    {
        await Programda.GirisYap(this);
        var kilit = await Programda.MenudenAc<vmKilit>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_Gulplar);
        // The lock screen reads its single record by the fixed CouchNoId.
        await kilit.fnSecildiSwerka(OrtElz.CouchNoId);
        // A date three days back is used for both locks, so the second one meets the first.
        var gun = System.DateTime.Today.AddDays(-3);

        (kilit.sluj_kilit_kapat_tarih, kilit.sluj_kilit_kapat_bellik) = (gun, "bir");
        // The first lock on that date succeeds.
        Assert.True((await kilit.fnKilit_Kapat()).IsSuccess);
        (kilit.sluj_kilit_kapat_tarih, kilit.sluj_kilit_kapat_bellik) = (gun, "iki");
        // The second lock on the same date is refused with the active-lock message.
        Assert.Equal(enYazilar.UI_Frm_ReviseLock_thisDateAlreadyHasAnActiveLock.ToYazi(), (await kilit.fnKilit_Kapat()).fnVerHataMesajini());
        // Only the first lock remains in the record's list.
        Assert.Single(kilit.gecerliObje.lstGulplar_Yapyk);
    }

    [AvaloniaFact]
    public async Task A_revise_lock_on_a_record_changed_since_it_was_read_reports_the_failed_save()
    {
        await Programda.GirisYap(this);
        var kilit = await Programda.MenudenAc<vmKilit>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_Gulplar);
        await kilit.fnSecildiSwerka(OrtElz.CouchNoId);
        (kilit.sluj_kilit_kapat_tarih, kilit.sluj_kilit_kapat_bellik) = (System.DateTime.Today.AddDays(-3), "bir");
        Assert.True((await kilit.fnKilit_Kapat()).IsSuccess);
        // A second screen reads the record, then the first one changes it.
        var ikinji = new vmKilit { isPreviewMode = false };
        // The second screen reads the record while it holds one lock, before the first screen
        // changes it.
        await ikinji.fnSecildiSwerka(OrtElz.CouchNoId);
        (kilit.sluj_kilit_kapat_tarih, kilit.sluj_kilit_kapat_bellik) = (System.DateTime.Today.AddDays(-2), "iki");
        // The first screen adds a lock, so the stored record no longer matches the second screen's
        // copy.
        Assert.True((await kilit.fnKilit_Kapat()).IsSuccess);

        (ikinji.sluj_kilit_kapat_tarih, ikinji.sluj_kilit_kapat_bellik) = (System.DateTime.Today.AddDays(-1), "uc");
        // The second screen saves from its outdated copy, so the save fails.
        Assert.True((await ikinji.fnKilit_Kapat()).IsFailure);
        // After the refusal the second screen shows the two stored locks, not a third one of its
        // own.
        Assert.Equal(2, ikinji.gecerliObje.lstGulplar_Yapyk.Count);
    }

    [AvaloniaFact]
    public async Task The_bulk_product_change_opens_and_raises_the_prices_of_the_two_products_chosen_in_the_search()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt", KoduTxt = "S1", temelSatisFiyati = 10m };
        var cay = new Urun { Adi = "Cay", KoduTxt = "C2", temelSatisFiyati = 20m };
        await Kaydet(suyt); await Kaydet(cay);
        var toptan = await Programda.MenudenAc<vmUrun_ToptanDegistir>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_HarytlaryBirbadaUytgetmek);

        // Choosing all search results puts both products into the change list.
        await InvoiceCashFlowTests.Aramada(toptan.I_KomutIslet_Islet(enKomutIslet.Ara_Urun), (arama, _, _) => arama.onTiklandiResult_All());
        Assert.Equal(2, toptan.oc_Urunler.Count);
        // The grid shows its columns (none chosen yet: all of them).
        var uc = UiUtils.fnGet_TopmostAppPartHolder().Children.OfType<ucUrun_ToptanDegistir>().Single();
        // Every grid column is visible when none has been chosen.
        Assert.All(uc.grdBu.Columns, c => Assert.True(c.IsVisible));

        // The right pane's "subtract this many" percent, its Do the Job, then F7 saves both.
        toptan.fiyatdanAyirEkle.yuzde = 10;
        // A 10 percent cut applied to the list: 10 becomes 9 and 20 becomes 18.
        await toptan.TiklandiDegistirFiyatlari();
        // EKD_Degistir writes the changed prices, and any message it raises is read and discarded.
        await Programda.Mesaji(() => toptan.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir));
        // The cache holds the new prices for both products.
        Assert.Equal((9m, 18m), (Kesh.Get.Tek<Urun>(suyt.Id).temelSatisFiyati, Kesh.Get.Tek<Urun>(cay.Id).temelSatisFiyati));
    }
}
