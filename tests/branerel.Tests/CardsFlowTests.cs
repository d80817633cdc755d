using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using LANTAFEN;
using Obnero;
using Obnero.Ortak;
using RalleLio.WPF.Controls;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Cards saved through their parts as the main menu opens them, and found again through the
/// program's search window (see Programda for where the tests begin). These saves (Isl_Ortak.Ekle /
/// Degistir) meet no licence check, so they run as the program runs them.
/// </summary>
public class CardsFlowTests : YerliOrtam
{
    /// <summary>Runs a card's search: in the program's search window, chooses the row of the id and OK.</summary>
    static async Task Sec(Func<Task> arama, string id)
    {
        var gorev = arama();
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama || gorev.IsCompleted), "the search window did not open");
        var pencere = (wndArama)UiUtils.TopmostDlg;
        var model = (vmArama)pencere.DataContext;
        // Results arrive after the window opens, so the test waits for the row of the id before
        // choosing it.
        Assert.True(await Programda.Bekle(() => model.lstNetijeSetirler?.Any(s => s.Id == id) == true), "not found: " + id);
        // The row is selected in the window's grid, as a click would do, before OK reads the
        // selection.
        pencere.GetLogicalDescendants().OfType<DataGrid>().First().SelectedItem = model.lstNetijeSetirler.First(s => s.Id == id);
        model.onTiklandiResult_Ok();
        // Awaited after OK, so the card holds the chosen record before the caller asserts on it.
        await gorev;
    }

    [AvaloniaFact]
    public async Task A_product_card_saved_is_found_again_through_its_search()
    {
        await Programda.GirisYap(this);
        var kart = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);
        kart.gecerliObje.Adi = "Suyt 1L";
        kart.gecerliObje.temelSatisFiyati = 12.5m;
        await kart.Tiklandi_KoduTxt_Yeni(true);  // the card's new-code button

        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        // The saved product is already in Kesh.Core without a refresh; its name picks it out among
        // any others.
        var urun = Assert.Single(Kesh.Core.ver_LST_yi<Urun>(), u => u.Adi == "Suyt 1L");
        Assert.Empty(kart.gecerliObje.Adi);  // a saved card is cleared for the next

        await Sec(() => kart.I_KomutIslet_Islet(enKomutIslet.Ara_Urun), urun.Id);
        Assert.Equal((urun.Id, 12.5m), (kart.gecerliObje.Id, kart.gecerliObje.temelSatisFiyati));
    }

    [AvaloniaFact]
    public async Task A_customer_card_saved_is_found_again_through_its_search()
    {
        await Programda.GirisYap(this);
        var kart = await Programda.MenudenAc<vmKAgent>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Musderi);
        kart.gecerliObje.Adi = "Aman Amanow";
        await vmKAgent.fn_yeni_kod(kart.gecerliObje);  // the card's new-code button

        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        var musderi = Assert.Single(Kesh.Core.ver_LST_yi<Kontragent>(), k => k.Adi == "Aman Amanow");

        await Sec(() => kart.I_KomutIslet_Islet(enKomutIslet.Ara_Musteri), musderi.Id);
        Assert.Equal(musderi.Id, kart.gecerliObje.Id);
    }

    /// <summary>
    /// KeyDown with Enter is raised on the control itself; the barcode box takes its text as a new
    /// barcode on Enter.
    /// </summary>
    static void Enter(Control c) => c.RaiseEvent(new KeyEventArgs { RoutedEvent = InputElement.KeyDownEvent, Key = Key.Enter });

    [AvaloniaFact]
    public async Task The_product_card_edits_labelled_prices_minimum_stock_barcodes_VAT_weight_special_codes_cash_only_promotion_and_preparation_terminal_kept_when_reopened_and_its_links_named_open_stock_per_warehouse()
    {
        await Programda.GirisYap(this);
        var kart = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);
        (kart.gecerliObje.Adi, kart.gecerliObje.KoduTxt) = ("Suyt 1L", "S1");
        var gorunus = Programda.Gorunusi<ucUrun>();

        // What the card's controls take, as typed and chosen on screen.
        var barkod = gorunus.GetLogicalDescendants().OfType<bskUcBarkodlar>().Single().FindControl<TextBox>("txtBarkodYeni");
        // Each code is committed by its own Enter; they are read back in this order, joined by
        // ';'.
        foreach (var kod in new[] { "4894220019272", "5901234123457" }) { barkod.Text = kod; Enter(barkod); }
        Programda.Yazili<NumberEditor>(gorunus, n => n.Watermark, enYazilar.vat_tax_percentage).Value = 15m;
        Programda.Yazili<NumberEditor>(gorunus, n => n.Watermark, enYazilar.UI_Frm_Urun_AgramyGramda1esasyOlcegin).Value = 250m;
        foreach (var (yazi, baha) in new[] { (enYazilar.price_skuCard_type_mainSalePrice, 2.5m), (enYazilar.price_skuCard_type_mainPurchasePrice, 1.75m),
            (enYazilar.price_skuCard_type_minimumSalePrice, 2m), (enYazilar.price_skuCard_type_4thPrice, 2.25m), (enYazilar.UI_Frm_Urun_StokdaEnAz, 12m) })
            Programda.Yazili<NumberEditor>(gorunus, n => n.Watermark, yazi).Value = baha;
        // The first special-code box; the value is read back as OzelKod1.
        gorunus.GetLogicalDescendants().OfType<bskUcOzelKodlar>().Single().GetLogicalDescendants().OfType<TextBox>().First().Text = "Icgi";
        Programda.Yazili<CheckBox>(gorunus, c => c.Content, enYazilar.UI_Frm_Urun_promoOlarakVerilenUrun).IsChecked = true;
        Programda.Yazili<bskUc_SelectSingleId>(gorunus, s => s.GuiLabel, enYazilar.UI_Frm_Urun_hangiTerminaldeHazirlansin).Tapylan = OrtElz.IdSluj.Terminal;
        Programda.Yazili<CheckBox>(gorunus, c => c.Content, enYazilar.UI_Frm_Urun_IsCashOnlySale).IsChecked = true;

        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        // The cache is refreshed from the database, so the reopened card shows stored values
        // rather than the ones still in memory.
        Assert.True((await Kesh.doRefreshCache(true)).IsSuccess);
        // The card loads the product by id, as choosing it in the search does.
        await kart.onIdSecilince(Assert.Single(Kesh.Core.ver_LST_yi<Urun>(), u => u.Adi == "Suyt 1L").Id);
        var u = kart.gecerliObje;
        Assert.Equal(("4894220019272;5901234123457", 15m, 250m, "Icgi", true, true, OrtElz.IdSluj.Terminal),
            (string.Join(";", u.lst_Barkodlar), u.kdv, u.agramyGramda1esasyOlcegin, u.OzelKod1, u.sluj_isCashSaleOnly, u.IsPromo, u.hazirlansinBuTerminalTarafindan));
        Assert.Equal((2.5m, 1.75m, 2m, 2.25m, 12m), (u.temelSatisFiyati, u.temelAlisFiyati, u.minimumSatisFiyati, u.price4th, u.Stokda_EnAz));

        // The seven links below the card each show a text; stock per warehouse, pressed by its text,
        // answers for the product.
        Assert.Equal(7, gorunus.GetLogicalDescendants().OfType<WrapPanel>().Single().Children.OfType<Button>().Count(b => b.Content is string { Length: > 0 }));
        Programda.Yazili<Button>(gorunus, b => b.Content, enYazilar.UI_Frm_Urun_UrununDepoDurumlari).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox kutu && Programda.Yazisi(kutu).Contains(klYazi.ToYazi(enYazilar.UI_Frm_Urun_HemmeAmbarlarda0))));
        ((cyrivio.MessageBox)UiUtils.TopmostDlg).Close();
    }

    [AvaloniaFact]
    public async Task The_customer_card_edits_its_special_codes_kept_when_reopened_its_switch_shows_the_address_and_its_movements_link_opens_the_report()
    {
        await Programda.GirisYap(this);
        var kart = await Programda.MenudenAc<vmKAgent>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Musderi);
        (kart.gecerliObje.Adi, kart.gecerliObje.KoduTxt) = ("Aman Amanow", "M1");
        var gorunus = Programda.Gorunusi<ucKAgent>();
        // The second special-code box; the value is read back as OzelKod2.
        gorunus.GetLogicalDescendants().OfType<bskUcOzelKodlar>().Single().GetLogicalDescendants().OfType<TextBox>().ElementAt(1).Text = "Bazar";

        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        await kart.onIdSecilince(Assert.Single(Kesh.Core.ver_LST_yi<Kontragent>(), k => k.Adi == "Aman Amanow").Id);
        Assert.Equal("Bazar", kart.gecerliObje.OzelKod2);

        // Controls found by their texts: the address switch shows the address with its GPS link in
        // the balance's place; the movements link opens the customer's movements report.
        Programda.Yazili<CheckBox>(gorunus, c => c.Content, enYazilar.UI_Frm_Agent_Adres_Title).IsChecked = true;
        // With the switch on, the GPS link is visible and the latest-balance link is hidden.
        Assert.Equal((true, false), (Programda.Yazili<Button>(gorunus, c => c.Content, enYazilar.UI_Frm_Agent_GetGPScoordinatesFromGaralamaFaktura).IsEffectivelyVisible, Programda.Yazili<Button>(gorunus, c => c.Content, enYazilar.UI_Frm_Agent_sonkyYagdayy).IsEffectivelyVisible));
        Programda.Yazili<CheckBox>(gorunus, c => c.Content, enYazilar.UI_Frm_Agent_Adres_Title).IsChecked = false;
        Programda.Yazili<Button>(gorunus, c => c.Content, enYazilar.UI_EnUst_Raporlar_Must_TekMusteriHareketleri).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        // The report opens with the customer's id as its parameter.
        Assert.True(await Programda.Bekle(() => (UiUtils.AktifVm as vmRapor_TEK)?.GecerliKomutHedefi is vmRapor_TEK_Par_Must_Tek par && par.Id_Must == kart.gecerliObje.Id));
    }

    [AvaloniaFact]
    public async Task Currency_cards_saved_get_a_rate_from_the_rate_card_and_a_new_rate_of_the_pair_keeps_the_old_in_its_history()
    {
        await Programda.GirisYap(this);
        var kart = await Programda.MenudenAc<vmWalyuta>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Walyuta);
        foreach (var adi in new[] { "EUR", "USD" })
        {
            kart.gecerliObje.Adi = adi;
            Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        }
        var eur = Kesh.Core.ver_LST_yi<Walyuta>().Single(w => w.Adi == "EUR").Id;
        var usd = Kesh.Core.ver_LST_yi<Walyuta>().Single(w => w.Adi == "USD").Id;

        // Two rates for the same EUR to USD pair: the first creates the pair's record and the
        // second replaces its rate.
        foreach (var kursu in new[] { 1.08m, 1.1m })
        {
            var kurs = await KursKarti();
            (kurs.id_walyuta_from, kurs.id_walyuta_to, kurs.rate_current) = (eur, usd, kursu);
            Assert.Null(await Programda.Mesaji(() => kurs.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir)));
            Assert.Null(UiUtils.TopmostDlg);  // saved, the rate dialog closes itself
        }

        // One record for the pair; the rate it replaced is kept in its history, and the rate card shows the new one.
        var kayit = Assert.Single(Kesh.Core.ver_LST_yi<Kurs_Walyuta>(), k => k.IdWalyuta_From == eur);
        // 1.1 is current and 1.08, the rate it replaced, is the single history entry.
        Assert.Equal((1.1m, 1.08m), (kayit.RateCurrent, Assert.Single(kayit.lst_tarih_bunun).RateCurrent));
        var acilan = await KursKarti();
        (acilan.id_walyuta_from, acilan.id_walyuta_to) = (eur, usd);
        Assert.Equal(1.1m, acilan.rate_current);
        UiUtils.TopmostDlg.Close();
    }

    /// <summary>
    /// The rate card is a dialog that closes once saved, so each rate opens it again through the
    /// main menu.
    /// </summary>
    static async Task<vmWalyuta_Kurs> KursKarti()
    {
        var anaGorunus = TopLevel.GetTopLevel(UiUtils.TabsOfTheApp.OfType<Control>().First()).GetVisualDescendants().OfType<MainView>().First();
        // The menu is rebuilt first, because the walk below starts from the container entry at its
        // top level.
        anaGorunus.fnAnaMenuyuOlustur();
        var menu = Programda.Menu();
        foreach (var p in new[] { enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Walyuta_Kurs })
            menu.fnTiklandiItem(menu.gecerliListe.Single(i => Programda.Parca(i) == p));
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg?.GetLogicalDescendants().OfType<ucWalyuta_Kurs>().Any() == true));
        return UiUtils.TopmostDlg.GetLogicalDescendants().OfType<ucWalyuta_Kurs>().First().modelBu;
    }

    [AvaloniaFact]
    public async Task The_general_settings_are_saved_and_read_back_with_the_receipt_options_and_the_frequently_used_products()
    {
        await Programda.GirisYap(this);
        var (suyt, cay) = (new Urun { Adi = "Suyt 1L", KoduTxt = "S1" }, new Urun { Adi = "Cay 100g", KoduTxt = "C2" });
        // Products are saved first, so their ids exist for the chooser of frequently used
        // products.
        await Kaydet(suyt); await Kaydet(cay);
        var ayar = await Programda.MenudenAc<vmAyarlar_Genel>(enAppPart.M05_Sazlayys__CONTAINER, enAppPart.Sazlayys_Global);
        // The boxes and ticks, found on screen by their texts; the receipt options' ticks, number
        // and text boxes made from their labels.
        var gorunus = Programda.Gorunusi<ucAyar_Genel>();
        Programda.Yazili<TextBox>(gorunus, t => t.Watermark, enYazilar.UI_Frm_Ayar_SirketAdi).Text = "Bereket";
        Programda.Yazili<TextBox>(gorunus, t => t.Watermark, enYazilar.UI_Frm_Ayar_Fax).Text = "12-34";
        Programda.Yazili<CheckBox>(gorunus, c => c.Content, enYazilar.UI_Frm_Ayar_mustlereNakitSatilamaz).IsChecked = true;
        Programda.Yazili<CheckBox>(gorunus, c => c.Content, enYazilar.UI_Frm_Ayar_denySelectUserFromListWhenLoggingIn).IsChecked = true;
        Programda.Yazili<NumberEditor>(gorunus, n => n.Watermark, enYazilar.vat_tax_percentage).Value = 15m;
        Programda.Yazili<Expander>(gorunus, e => e.Header, enYazilar.UI_Frm_Ayar_receiptOptions).IsExpanded = true;
        // The receipt options get their DataContext only after the expander opens, so the test
        // waits for it before finding their controls.
        Assert.True(await Programda.Bekle(() => gorunus.FindControl<StackPanel>("pnlCekSecenekleri").DataContext != null));
        Programda.Yazili<CheckBox>(gorunus, c => c.Content, enYazilar.receiptPrinter_config_companyPhone).IsChecked = false;
        ((DockPanel)Programda.Yazili<TextBlock>(gorunus, t => t.Text, enYazilar.receiptPrinter_config_secondsToPauseBetweenPrints).Parent).Children.OfType<NumberEditor>().Single().Value = 3m;
        Programda.Yazili<TextBox>(gorunus, t => t.Watermark, enYazilar.receiptPrinter_config_invoice_saleInvoice_customTitleForTheBook).Text = "Kitap";
        // The chooser of several products takes the two as its search gives them.
        Programda.Yazili<bskUc_SelectMultipleIds>(gorunus, s => s.GuiLabel, enYazilar.UI_Frm_Ayar_kopUlanylyanHarytlar).Tapylanlar = new Bulunanlar<AraPar_Urun>().fnSetCokluSecim([suyt.Id, cay.Id]);

        Assert.Null(await Programda.Mesaji(() => ayar.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir)));

        // Read afresh from the database (as a start does), a new settings part shows them and a new
        // product card takes the saved VAT.
        Assert.True((await Kesh.doRefreshCache(true)).IsSuccess);
        var a = Kesh.AyarBu;
        // A new settings part reads the company name from the refreshed cache; the other values
        // are read from it directly.
        Assert.Equal(("Bereket", "12-34", true, true, 15m), (new vmAyarlar_Genel().gecerliObje.sirketAdi, a.fax, a.isMusterilereNakitSatilamaz, a.isTerminaleGirishteSelectTerminalFromListYasak, a.dowletTutumy));
        Assert.Equal((false, 3, "Kitap"), (a.mustSablonCekIcin.isAktif_firmaTel, a.mustSablonCekIcin.secondsToPauseBetweenPrints, a.mustSablonCekIcin.titleForDepderinAdy));
        // The frequently used products keep the order they were chosen in.
        Assert.Equal([suyt.Id, cay.Id], a.sluj_lstCokKullanilanUrunler);
        Assert.Equal(15m, (await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt)).gecerliObje.kdv);
    }
}
