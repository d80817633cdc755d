using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using LANTAFEN;
using Obnero;
using Obnero.Ortak;
using RalleLio.WPF.Controls;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The search window (wndArama) at its default size, as a user meets it: its results laid out with
/// room beside the parameter pane and its OK inside the window, a row chosen by a click on it and
/// OK clicked, from the parts that choose through it (the cards as the main menu opens them, the
/// invoice). The cards' saves (Isl_Ortak.Ekle) meet no licence check.
/// </summary>
public class SearchWindowTests : YerliOrtam
{
    // The default size is what these tests see: no size kept by another test's window of the same search
    // (the window stores its size when it closes).
    public SearchWindowTests() { using var bag = YerliAyar.verBag(); bag.DeleteAll<YerliAyar.kayitli_sizesWndArama>(); }

    static void Tikla(Control c, Point yer)
    {
        var top = TopLevel.GetTopLevel(c);
        var p = c.TranslatePoint(yer, top).Value;
        top.MouseDown(p, MouseButton.Left);
        top.MouseUp(p, MouseButton.Left);
    }

    static Rect Yeri(Control c, Visual neresinde) => new Rect(c.TranslatePoint(new Point(), neresinde).Value, c.Bounds.Size);

    /// <summary>
    /// In the window the job opens: the default size (the description's minimum height at most), the
    /// result grid a third of the width at least and OK inside the window, inside the main window;
    /// then the row of the id clicked (right of the name's link when the name column is one, else its
    /// second cell) and OK clicked.
    /// </summary>
    static async Task Sec(Task is_, string id, bool adininYaninda = false)
    {
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama || is_.IsCompleted), "the search window did not open");
        var pencere = (wndArama)UiUtils.TopmostDlg;
        DataGridRow Satir() => pencere.GetVisualDescendants().OfType<DataGridRow>().FirstOrDefault(r => (r.DataContext as Obnero.Ortak.Arama.AramaNetije_TekSatir)?.Id == id);
        // Laid out at the size its behaviour gives it when loaded.
        Assert.True(await Programda.Bekle(() => pencere.IsLoaded && pencere.Bounds.Width == pencere.Width && Satir()?.Bounds.Width > 0), "not listed: " + id);

        var izgara = pencere.FindControl<DataGrid>("grdNetije");
        var ok = pencere.GetVisualDescendants().OfType<Button>().Single(b => "OK".Equals(b.Content));
        Assert.Equal(OrtElzNonStatic.Instance.GenericColumnMinWidth * 1.8, pencere.Bounds.Width);
        Assert.True(izgara.Bounds.Width >= pencere.Bounds.Width / 3, "the result grid is " + izgara.Bounds.Width + " wide");
        Assert.True(new Rect(pencere.Bounds.Size).Contains(Yeri(ok, pencere)), "OK at " + Yeri(ok, pencere) + " in " + pencere.Bounds.Size);
        Assert.True(TopLevel.GetTopLevel(pencere).Bounds.Contains(Yeri(pencere, TopLevel.GetTopLevel(pencere))));

        var hucreler = Satir().GetVisualDescendants().OfType<DataGridCell>().Where(h => h.Content is not CheckBox).ToList();  // not by its tick
        var hucre = adininYaninda || hucreler.Count == 1 ? hucreler[0] : hucreler[1];
        var baglanti = hucre.GetVisualDescendants().OfType<Button>().FirstOrDefault();
        double x = baglanti == null ? hucre.Bounds.Width / 2 : (Yeri(baglanti, hucre).Right + hucre.Bounds.Width) / 2;
        Tikla(hucre, new Point(x, hucre.Bounds.Height / 2));
        Assert.Same(UiUtils.TopmostDlg, pencere);  // no preview opened over it
        Assert.Equal(id, (izgara.SelectedItem as Obnero.Ortak.Arama.AramaNetije_TekSatir)?.Id);
        Tikla(ok, new Point(ok.Bounds.Width / 2, ok.Bounds.Height / 2));
        await is_;
    }

    /// <summary>
    /// In the several-choice window the job opens: the ids ticked when it opens, then the check boxes of the ids
    /// given clicked (a tick toggles) and OK clicked.
    /// </summary>
    static async Task<string[]> Isaretle(Task is_, params string[] idler)
    {
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama || is_.IsCompleted), "the search window did not open");
        var pencere = (wndArama)UiUtils.TopmostDlg;
        var kutular = new System.Collections.Generic.Dictionary<string, CheckBox>();
        Assert.True(await Programda.Bekle(() =>
        {
            foreach (var r in pencere.GetVisualDescendants().OfType<DataGridRow>().Where(r => r.DataContext is Obnero.Ortak.Arama.AramaNetije_TekSatir))
                kutular[((Obnero.Ortak.Arama.AramaNetije_TekSatir)r.DataContext).Id] = r.GetVisualDescendants().OfType<CheckBox>().Single();
            return pencere.IsLoaded && kutular.Count == 3 && kutular.Values.All(k => k.IsEffectivelyVisible && k.Bounds.Width > 0);
        }), "no tick column");
        var isaretliler = kutular.Where(k => k.Value.IsChecked == true).Select(k => k.Key).OrderBy(id => id).ToArray();
        foreach (var id in idler) Tikla(kutular[id], new Point(kutular[id].Bounds.Width / 2, kutular[id].Bounds.Height / 2));
        var ok = pencere.GetVisualDescendants().OfType<Button>().Single(b => "OK".Equals(b.Content));
        Tikla(ok, new Point(ok.Bounds.Width / 2, ok.Bounds.Height / 2));
        await is_;
        return isaretliler;
    }

    [AvaloniaFact]
    public async Task A_column_hidden_in_the_product_search_stays_hidden_after_a_restart_and_is_shown_again_and_a_name_only_search_offers_no_columns()
    {
        var barkod = klYazi.ToYazi(enYazilar.common_barcode_barcodeOfSelf, false);
        async Task<wndArama> Ac(neAraniyor ne)
        {
            _ = Helper_Arama.fnBasitAramaYap(ne);
            Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama { IsLoaded: true }), "the search window did not open");
            return (wndArama)UiUtils.TopmostDlg;
        }
        Button Gozi(wndArama p) => p.GetLogicalDescendants().OfType<Button>().Single(b => Equals(b.Content, IkonFont.ep_eye));
        bool Gorunyar(wndArama p) => p.FindControl<DataGrid>("grdNetije").Columns.Single(c => Equals(c.Header, barkod)).IsVisible;
        void Cevir(wndArama p)  // the eye button's menu: the barcode column chosen
        {
            Gozi(p).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            var menu = Assert.IsType<Helper_AnaMenu.vmContextMenu>(UiUtils.TopmostDlg.DataContext);
            Assert.Contains(menu.gecerliListe, i => i.hat == klYazi.ToYazi(enYazilar.common_label_codeOf, false));
            menu.fnTiklandiItem(menu.gecerliListe.Single(i => i.hat == barkod));
        }

        await Programda.GirisYap(this);
        var pencere = await Ac(neAraniyor.Urun);
        Assert.True(Gozi(pencere).IsVisible && Gorunyar(pencere));
        Cevir(pencere);
        Assert.False(Gorunyar(pencere));
        pencere.Close();

        await Programda.GirisYap(this);
        pencere = await Ac(neAraniyor.Urun);
        Assert.False(Gorunyar(pencere));
        Cevir(pencere);
        Assert.True(Gorunyar(pencere));
        pencere.Close();

        pencere = await Ac(neAraniyor.Terminal);
        Assert.False(Gozi(pencere).IsVisible);
        pencere.Close();
    }

    [AvaloniaFact]
    public async Task The_discount_cards_product_chooser_takes_the_rows_ticked_and_shows_them_ticked_when_reopened()
    {
        await Programda.GirisYap(this);
        var urunler = new[] { "Suyt 1L", "Çaý 250g", "Nan" }.Select((ad, i) => new Urun { Adi = ad, KoduTxt = "K" + i }).ToArray();
        foreach (var urun in urunler) await Kaydet(urun);
        var kart = await Programda.MenudenAc<vmUrun_IskolarGenel>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_IskoGenel);
        var ikisi = new[] { urunler[0].Id, urunler[2].Id }.OrderBy(id => id).ToArray();

        Assert.Empty(await Isaretle(kart.fnSearch_Urun_Izinli(), ikisi));
        Assert.Equal(ikisi, kart.buObj.izinli_Urun.GenelSonucListesi.OrderBy(id => id));
        Assert.Equal(ikisi, await Isaretle(kart.fnSearch_Urun_Izinli(), urunler[0].Id));  // reopened: both ticked; one unticked
        Assert.Equal(urunler[2].Id, kart.buObj.izinli_Urun.GenelSonucListesi.Single());
    }

    [AvaloniaFact]
    public async Task The_search_window_shows_what_it_searches_in_its_title_bar_in_a_colour_of_its_own()
    {
        await Programda.GirisYap(this);
        var is_ = Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, true);
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama { IsLoaded: true }), "the search window did not open");
        var pencere = (wndArama)UiUtils.TopmostDlg;
        var basligi = pencere.GetVisualDescendants().OfType<TextBlock>().Single(t => t.TemplatedParent == pencere && t.Text is { Length: > 0 } && t.Text == pencere.Title);
        var cubugu = (Panel)basligi.GetVisualParent();
        Assert.NotEqual((cubugu.Background as ISolidColorBrush)?.Color, Assert.IsAssignableFrom<ISolidColorBrush>(basligi.Foreground).Color);
        pencere.Close();
        await is_;
    }

    [AvaloniaFact]
    public async Task The_product_cards_F1_lists_the_saved_products_and_the_one_chosen_loads_into_the_card()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        await Kaydet(suyt); await Kaydet(new Urun { Adi = "Çaý 250g", KoduTxt = "C2", temelSatisFiyati = 30m });
        var kart = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);

        var is_ = kart.I_KomutIslet_Islet(enKomutIslet.Ara_Urun);
        Assert.True(await Programda.Bekle(() => (UiUtils.TopmostDlg?.DataContext as vmArama)?.lstNetijeSetirler?.Count == 2));
        var izgara = ((wndArama)UiUtils.TopmostDlg).FindControl<DataGrid>("grdNetije");
        Assert.True(await Programda.Bekle(() => izgara.GetVisualDescendants().OfType<DataGridRow>().Any(r => r.Bounds.Width > 0)));
        Assert.DoesNotContain(izgara.GetVisualDescendants().OfType<CheckBox>(), k => k.IsEffectivelyVisible);  // a single choice: no ticks
        await Sec(is_, suyt.Id, adininYaninda: true);  // the shorter name: its cell has room right of the link
        Assert.Equal((suyt.Id, 12.5m), (kart.gecerliObje.Id, kart.gecerliObje.temelSatisFiyati));
    }

    [AvaloniaFact]
    public async Task The_product_search_shows_a_dollar_priced_products_sale_price_in_the_main_currency_beside_it_where_the_terminal_may_see_it()
    {
        await Programda.GirisYap(this);
        var usd = new Walyuta { Adi = "USD" };
        await Kaydet(usd);
        await Kaydet(new Kurs_Walyuta { Id = BazDbInfo.Id_For_KursWalyuta(OrtElz.IdSluj.Walyuta, usd.Id), IdWalyuta_From = OrtElz.IdSluj.Walyuta, IdWalyuta_To = usd.Id, RateCurrent = 0.25m });
        await Kaydet(new Urun { Adi = "Suyt 1L", KoduTxt = "S1", idFiyatWalyutasy = usd.Id, temelSatisFiyati = 2m, temelAlisFiyati = 1.5m });
        var kart = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);
        OrtElz.terminalCur.izinler_Genel.izinHarytGozlenendeGosmacaWalyutadakylarynEsasyWalyutadakyBahasyHemGorkezilsin = true;

        var is_ = kart.I_KomutIslet_Islet(enKomutIslet.Ara_Urun);
        Assert.True(await Programda.Bekle(() => (UiUtils.TopmostDlg?.DataContext as vmArama)?.lstNetijeSetirler?.Count == 1));
        var satir = ((vmArama)UiUtils.TopmostDlg.DataContext).lstNetijeSetirler.Cast<Obnero.Ortak.Arama.AramaNetije_TekSatir>().Single();
        // The sale price of 2 dollars, at 0.25 dollars a unit of the main currency: 8 of it.
        Assert.EndsWith(OrtElz.EQUAL + 8m.ParayiFormatla(), satir.Ek3);
        UiUtils.TopmostDlg.Close();
        await is_;
    }

    [AvaloniaFact]
    public async Task A_discount_card_with_a_product_chosen_in_the_search_window_is_saved_and_found_again()
    {
        await Programda.GirisYap(this);
        var urun = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        var musderi = new Kontragent { Adi = "Aman", KoduTxt = "M1" };
        await Kaydet(urun); await Kaydet(musderi);
        var kart = await Programda.MenudenAc<vmUrun_IskolarGenel>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_IskoGenel);
        (kart.buObj.Adi, kart.buObj.Priority, kart.buObj.yuzde) = ("Isko 5", 1, 5m);
        // The card's lists of customers and users as their choosers search them.
        var must = Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, true);
        await Sec(must, musderi.Id);
        var terminal = Helper_Arama.fnBasitAramaYap(neAraniyor.Terminal, true);
        await Sec(terminal, OrtElz.IdSluj.Terminal);
        (kart.buObj.izinli_Must, kart.buObj.izinli_Terminal) = ((Bulunanlar<AraPar_KAgent>)must.Result, (Bulunanlar<AraPar_Terminal>)terminal.Result);
        await Sec(kart.fnSearch_Urun_Izinli(), urun.Id);  // the allowed products' chooser
        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));

        var isko = Assert.Single(Kesh.Core.ver_LST_yi<UmumySkidka>());
        await kart.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
        await Sec(kart.I_KomutIslet_Islet(enKomutIslet._Ara_Generic), isko.Id);
        Assert.Equal(("Isko 5", urun.Id), (kart.buObj.Adi, kart.buObj.izinli_Urun.GenelSonucListesi.Single()));
    }

    [AvaloniaFact]
    public async Task The_status_chooser_lists_an_inactive_product_on_its_inactive_choice_and_only_wrong_cash_shows_the_marked_wrong_tick()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1" };
        var pasif = new Urun { Adi = "Nan", KoduTxt = "N1", StatusIsAktif = enObjeStatusu.InAktif_Temporarily.Degeri() };
        await Kaydet(suyt); await Kaydet(pasif);
        var kart = await Programda.MenudenAc<vmUrun>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_Haryt);

        var is_ = kart.I_KomutIslet_Islet(enKomutIslet.Ara_Urun);
        Assert.True(await Programda.Bekle(() => (UiUtils.TopmostDlg?.DataContext as vmArama)?.lstNetijeSetirler?.Count == 1));
        var pencere = (wndArama)UiUtils.TopmostDlg;
        UtilsTorrizo.IdToString<long> Secenek(ComboBox kutu, string yazi) => kutu.Items.OfType<UtilsTorrizo.IdToString<long>>().Single(s => s.Yazi == yazi);
        var kutu = pencere.FindControl<ComboBox>("cmbGostYanl");
        Assert.Equal(Secenek(kutu, klYazi.fnObjeStatusuTipiAramaIcin2Str(enYanlisDogruSoftDelete.aktifler)), kutu.SelectedItem);  // by default the active ones: suyt
        Assert.Equal(suyt.Id, ((vmArama)pencere.DataContext).lstNetijeSetirler.Single().Id);
        kutu.SelectedItem = Secenek(kutu, klYazi.fnObjeStatusuTipiAramaIcin2Str(enYanlisDogruSoftDelete.inaktifler));
        await Sec(is_, pasif.Id, adininYaninda: true);
        Assert.Equal(pasif.Id, kart.gecerliObje.Id);

        // The cash search: "only wrong" shows the tick of the ones marked wrong within the range.
        var kasa = Helper_Arama.fnBasitAramaYap(neAraniyor.Kasa);
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama w && w != pencere));
        pencere = (wndArama)UiUtils.TopmostDlg;
        kutu = pencere.FindControl<ComboBox>("cmbGostYanl");
        var yanlislar = Programda.Yazili<CheckBox>(pencere, k => (k.Content as TextBlock)?.Text, enYazilar.search_transaction_showOnesVoidedInThisPeriod);
        Assert.False(yanlislar.IsVisible);
        kutu.SelectedItem = Secenek(kutu, klYazi.fnFatKasaYanlisTipiAramaIcin2Str(enYanlisDogru.sadeceYanlislar));
        Assert.True(yanlislar.IsVisible);
        pencere.Close();
        await kasa;
    }

    // The promotion tests' products (the second one a promotion product, given) and customers.
    readonly Urun suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 10m }, sowgat = new Urun { Adi = "Suyt 0.5L", KoduTxt = "S2", IsPromo = true };
    readonly Kontragent aman = new Kontragent { Adi = "Aman", KoduTxt = "M1" }, bahar = new Kontragent { Adi = "Bahar", KoduTxt = "M2" };

    /// <summary>
    /// The promotion card as the main menu opens it, not yet saved: a name, the condition's product (suyt) and count
    /// (Nace satysa) and the gift (one sowgat, Nace promo) chosen in the search window.
    /// </summary>
    async Task<(vmUrun_Promo, ucPromoGenel)> PromoKarty(decimal sany)
    {
        var kart = await Programda.MenudenAc<vmUrun_Promo>(enAppPart.M03_Kart__CONTAINER, enAppPart.Kart_PromoGenel);
        var gorunus = Programda.Gorunusi<ucPromoGenel>();
        kart.buPromo.Adi = "2+1";
        foreach (var (yazi, s) in new[] { (enYazilar.UI_Frm_Promo_bolsa_naceSatysa, sany), (enYazilar.UI_Frm_Promo_bolsun_nacePromo, 1m) })
            Programda.Yazili<NumberEditor>(gorunus, n => n.Watermark, yazi).Value = s;
        await Sec(kart.fnUrunAra(kart.kendisi.Formulasy.slujShartGecerli, true), suyt.Id);   // the condition's products
        await Sec(kart.fnUrunAra(kart.kendisi.Formulasy.VerBunlari, false), sowgat.Id);      // the promotion products given
        return (kart, gorunus);
    }

    /// <summary>
    /// The invoice on screen saved: the gifts its promotion question offers (none when no question comes), answered
    /// OK; the save then stops at the licence check. A save within 2 s of the last is taken for a double click, so
    /// it waits that long.
    /// </summary>
    static async Task<(string, decimal)[]> Sowgatlar(vmFatura fatura)
    {
        await Task.Delay(2100);
        var ekle = fatura.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);
        await Programda.Bekle(() => UiUtils.TopmostDlg is bskWnd_FaturaPromoAppliableSelect or cyrivio.MessageBox || ekle.IsCompleted);
        var sorag = UiUtils.TopmostDlg as bskWnd_FaturaPromoAppliableSelect;
        var sowgatlar = sorag?.buModel.lstSecenekler.SelectMany(s => s.lstAppliablePromos).SelectMany(p => p.sluj_oto_promolar).Select(b => (b.Key, b.Value)).ToArray() ?? [];
        sorag?.GetLogicalDescendants().OfType<Button>().Single(b => Equals(b.Content, klYazi.ToYazi(enYazilar.action_okcancel_ok))).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(() => ekle));
        return sowgatlar;
    }

    /// <summary>A new invoice, as the main menu opens it, of that many suyt sold to the customer.</summary>
    async Task<vmFatura> Faturada(decimal sany, Kontragent musderi)
    {
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        (await fatura.UrunEkle_Aramadan(suyt.Id)).ekOlcu_Sayisi = sany;
        fatura.gecerliObje.id_must1 = musderi.Id;
        return fatura;
    }

    [AvaloniaFact]
    public async Task A_promotion_card_for_one_customer_is_found_again_with_its_choices_and_gives_its_gift_on_his_invoice_and_not_another_customers()
    {
        await Programda.GirisYap(this);
        await Kaydet(suyt); await Kaydet(sowgat); await Kaydet(aman); await Kaydet(bahar);
        var (kart, gorunus) = await PromoKarty(2m);
        // "All customers allowed" unticked shows the allowed customers' list; its search chooses one.
        var hemmesi = Programda.Yazili<CheckBox>(gorunus, k => k.Content, enYazilar.UI_Frm_Promo_isMustHepsineIzinli);
        var musderiler = Programda.Yazili<bskUc_SelectMultipleIds>(gorunus, m => m.GuiLabel, enYazilar.UI_Frm_Promo_mustIzinli);
        hemmesi.IsChecked = false;
        Assert.True(musderiler.IsVisible);
        musderiler.GetLogicalDescendants().OfType<Button>().Single(b => b.Classes.Contains("stilButtonSearch")).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        await Sec(Programda.Bekle(() => musderiler.Tapylanlar != null), aman.Id);
        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));

        var promo = Assert.Single(Kesh.Core.ver_LST_yi<PromoUrunun>());
        kart.fnTemizle();
        await Sec(kart.I_KomutIslet_Islet(enKomutIslet._Ara_Generic), promo.Id);
        var (shertAcylan, berAcylan) = (kart.kendisi.Formulasy.lstShertler.Single(), kart.kendisi.Formulasy.VerBunlari);
        Assert.Equal(("2+1", suyt.Id, sowgat.Id, 2m, 1m), (kart.buPromo.Adi, shertAcylan.urns.Single().Key, berAcylan.urns.Single().Key, shertAcylan.toplamSayiTemelOlcude, berAcylan.toplamSayiTemelOlcude));
        Assert.Equal((false, aman.Id), (hemmesi.IsChecked, musderiler.Tapylanlar.GenelSonucListesi.Single()));

        var fatura = await Faturada(2m, aman);
        Assert.Equal(new[] { (sowgat.Id, 1m) }, await Sowgatlar(fatura));
        fatura.gecerliObje.id_must1 = bahar.Id;
        Assert.Empty(await Sowgatlar(fatura));
    }

    [AvaloniaFact]
    public async Task A_price_promotion_by_the_invoice_price_gives_its_gift_when_the_products_sale_total_reaches_its_amount()
    {
        await Programda.GirisYap(this);
        await Kaydet(suyt); await Kaydet(sowgat); await Kaydet(aman);
        var (kart, gorunus) = await PromoKarty(100m);
        // By price ("Bahagora"), which shows the price types: by the invoice's price.
        gorunus.GetLogicalDescendants().OfType<bskUcChooseOneOfThree>().Single().GetLogicalDescendants().OfType<ListBox>().Single().SelectedItem = klYazi.ToYazi(enYazilar.promo_tipi_bahagora);
        var fiyatTipi = gorunus.GetLogicalDescendants().OfType<bskUc_SelectSingleId>().Single();
        Assert.True(fiyatTipi.IsVisible);
        fiyatTipi.Tapylan = enPromo_FiyatTipi.FaturadakiFiyat.Degeri().ToString();
        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));

        // 8 sold at 12.5 on the invoice: 100 by its price (80 by the product's sale price, 8 by count).
        var fatura = await Faturada(8m, aman);
        fatura.gecerliObje.sluj_kalems_normal.Single().ekOlcu_FiyatBiri_Iskosuz = 12.5m;
        Assert.Equal(new[] { (sowgat.Id, 1m) }, await Sowgatlar(fatura));
    }

    [AvaloniaFact]
    public async Task A_gift_step_of_2_gives_a_2_plus_1_two_gifts_for_each_four_sold()
    {
        await Programda.GirisYap(this);
        await Kaydet(suyt); await Kaydet(sowgat); await Kaydet(aman);
        var (kart, gorunus) = await PromoKarty(2m);
        Programda.Yazili<NumberEditor>(gorunus, n => n.Watermark, enYazilar.UI_Frm_Promo_bolsun_nacedenKopelipBerilsin).Value = 2m;
        Assert.Null(await Programda.Mesaji(() => kart.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));

        Assert.Equal(new[] { (sowgat.Id, 2m) }, await Sowgatlar(await Faturada(6m, aman)));  // 6 sold: 4 of them (2 × the step) give 2; not 6 (3 × 2)
    }

    [AvaloniaFact]
    public async Task The_invoice_takes_the_products_chosen_in_its_product_search()
    {
        await Programda.GirisYap(this);
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        var cay = new Urun { Adi = "Çaý 250g", KoduTxt = "C2", temelSatisFiyati = 30m };
        await Kaydet(suyt); await Kaydet(cay);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);

        foreach (var urun in new[] { suyt, cay })
            await Sec(fatura.I_KomutIslet_Islet(enKomutIslet.Ara_Urun), urun.Id);
        Assert.Equal(new[] { suyt.Id, cay.Id }, fatura.gecerliObje.sluj_kalems_normal.Select(k => k.Id_Urun));
    }

    [AvaloniaFact]
    public void The_clear_button_of_an_invoice_type_chooser_clears_the_type_chosen()
    {
        var secici = new bskUc_SelectSingleId { ArananShey = neAraniyor.xSluj_fatTipleri, Tapylan = enFatTipi.CIKAN_SATILAN.Degeri().ToString() };
        secici.GetLogicalDescendants().OfType<Button>().Single(b => b.Classes.Contains("stilButtonDelete")).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(OrtElz.CouchNoId, secici.Tapylan);
    }
}
