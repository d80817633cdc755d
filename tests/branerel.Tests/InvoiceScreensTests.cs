using System.Collections.Generic;
using System.IO;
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
using Is3.Tipler;
using Is3.VMler;
using LANTAFEN;
using Obnero;
using Obnero.Ortak;
using RalleLio.WPF.Controls;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The invoice, group invoice and group cash screens as the main menu opens them: what they show
/// and print of the lines put on them.
/// </summary>
public class InvoiceScreensTests : YerliOrtam
{
    /// <summary>
    /// xUnit makes a new instance for each test, so a test that changes these cards (barcodes,
    /// extra units) affects no other test.
    /// </summary>
    Urun suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
    Urun cay = new Urun { Adi = "Cay 100g", KoduTxt = "C2", temelSatisFiyati = 30m };
    Kontragent aman = new Kontragent { Adi = "Aman", KoduTxt = "M1" };
    Kontragent bahar = new Kontragent { Adi = "Bahar", KoduTxt = "M2" };

    [AvaloniaFact]
    public async Task A_new_invoice_screen_shows_the_products_added_to_it_in_its_lines_grid_and_the_type_chosen()
    {
        await Programda.GirisYap(this);
        await Kaydet(suyt); await Kaydet(cay);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);

        await fatura.UrunEkle_Aramadan(suyt.Id);
        await fatura.UrunEkle_Aramadan(cay.Id);

        var setirler = Programda.Gorunusi<ucFatura>().grdSetirlerNormal.grdBu;
        // ItemsSource is null until the grid is bound, hence the null-conditional.
        Assert.True(await Programda.Bekle(() => setirler.ItemsSource?.Cast<FaturaKalemi>().Count() == 2));

        // A line's delete button removes its own line.
        Button sil = null;
        // Delete buttons live in the row templates, so they are searched in the visual tree. The
        // test waits for the rows to be realized, then picks Suyt's by its line.
        Assert.True(await Programda.Bekle(() => (sil = setirler.GetVisualDescendants().OfType<Button>().FirstOrDefault(b => b.Classes.Contains("stilButtonDelete") && (b.DataContext as FaturaKalemi)?.Id_Urun == suyt.Id)) != null));
        sil.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        // After the click only Cay's line remains.
        Assert.Equal(cay.Id, fatura.gecerliObje.sluj_kalems_normal.Single().Id_Urun);

        // A type chosen shows as the invoice's type.
        fatura.gecerliObje.Tipi = (long)enFatTipi.GIREN_SATINALINAN;
        var tipi = klYazi.FatTipi(enFatTipi.GIREN_SATINALINAN, false);
        Assert.True(await Programda.Bekle(() => Programda.Gorunusi<ucFatura>().GetLogicalDescendants().OfType<TextBlock>().Any(t => t.Text == tipi)));
    }

    [AvaloniaFact]
    public async Task Either_barcode_of_a_product_typed_into_the_invoice_barcode_box_or_scanned_between_the_readers_saved_prefix_and_suffix_adds_its_line()
    {
        await Programda.GirisYap(this);
        // Both barcodes must find Suyt, not just the first.
        suyt.lst_Barkodlar = ["4894220019272", "5901234123457"];
        await Kaydet(suyt); await Kaydet(cay);
        var ayar = await Programda.MenudenAc<vmAyarlar_Genel>(enAppPart.M05_Sazlayys__CONTAINER, enAppPart.Sazlayys_Global);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        var kutu = Programda.Gorunusi<ucFatura>().FindControl<TextBox>("_txtBoxBarkod");

        // The last entry is the first barcode wrapped in the prefix "A" and suffix "Z". It can
        // find Suyt only once those are saved.
        foreach (var barkod in suyt.lst_Barkodlar.Append("A4894220019272Z"))
        {
            // The last is scanned once the reader's prefix and suffix are saved on general settings.
            if (barkod[0] == 'A')
            {
                (ayar.gecerliObje.slujAyrBarkodOkuyucu.ekOn, ayar.gecerliObje.slujAyrBarkodOkuyucu.ekSon) = ("A", "Z");
                await ayar.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir);
            }
            // Clearing before each entry lets Single check that each barcode adds exactly one
            // line.
            await fatura.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
            kutu.Text = barkod;
            // Enter in the box starts the lookup.
            kutu.RaiseEvent(new KeyEventArgs { RoutedEvent = InputElement.KeyDownEvent, Key = Key.Enter });
            Assert.True(await Programda.Bekle(() => fatura.gecerliObje.sluj_kalems_normal.Any()), barkod);
            Assert.Equal(suyt.Id, fatura.gecerliObje.sluj_kalems_normal.Single().Id_Urun);
        }
    }

    [AvaloniaFact]
    public async Task The_group_invoice_exchange_rate_button_shows_the_rate_turned_round_and_takes_back_the_one_entered()
    {
        await Programda.GirisYap(this);
        var topar = await Programda.MenudenAc<vmPutevoyList>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_PutevoyList);
        Programda.Yazili<Button>(Programda.Gorunusi<ucFatura_PutevoyList>(), b => b.Content, enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is bskWnd_KursWalyutaTersine));
        UiUtils.TopmostDlg.GetLogicalDescendants().OfType<NumberEditor>().Single().Value = 4m;
        Programda.Yazili<Button>(UiUtils.TopmostDlg, b => b.Content, enYazilar.action_okcancel_ok).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        // The dialog shows the rate turned round, so an entered 4 is stored as 1 / 4 = 0.25.
        Assert.Equal(0.25m, topar.conversionRateWalyuta);
    }

    [AvaloniaFact]
    public async Task A_group_invoice_of_two_customers_is_saved_into_the_book_chosen_on_its_pane_at_its_rate_shown_with_the_new_code_shown()
    {
        await Programda.GirisYap(this);
        var usd = new Walyuta { Adi = "USD" };
        await Kaydet(usd);
        var defter = new Hesap { Adi = "Dollar", IdWalyuta = usd.Id };
        await Kaydet(defter); await Kaydet(suyt); await Kaydet(aman); await Kaydet(bahar);
        // The rate's Id is derived from the from/to currency pair. Here one unit of the main
        // currency is 0.25 USD.
        await Kaydet(new Kurs_Walyuta { Id = BazDbInfo.Id_For_KursWalyuta(OrtElz.IdSluj.Walyuta, usd.Id), IdWalyuta_From = OrtElz.IdSluj.Walyuta, IdWalyuta_To = usd.Id, RateCurrent = 0.25m });
        var topar = await Programda.MenudenAc<vmPutevoyList>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_PutevoyList);
        var panel = Programda.Gorunusi<ucFatura_PutevoyList>();

        // The pane's book chooser searches; the dollar book chosen there shows its rate in the rate box.
        var secici = Programda.Yazili<bskUc_SelectSingleId>(panel, s => s.GuiLabel, enYazilar.common_bookSingular);
        secici.GetLogicalDescendants().OfType<Button>().Single(b => b.Classes.Contains("stilButtonSearch")).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        // The search is answered in the callback; the wait ends when the chosen book reaches the
        // sheet.
        await InvoiceCashFlowTests.Aramada(Programda.Bekle(() => topar.IdHesap == defter.Id), (_, satirlar, tablo) => tablo.SelectedItem = satirlar.Single(s => s.Id == defter.Id));
        Assert.Equal(0.25m, panel.num_kursWalyuta.Value);
        // New Code shows in the code box.
        Programda.Yazili<Button>(panel, b => b.Content, enYazilar.action_do_newCode).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        var kod = Programda.Yazili<TextBox>(panel, t => t.Watermark, enYazilar.search_transaction_codeOfInvoice);
        Assert.True(await Programda.Bekle(() => !string.IsNullOrEmpty(kod.Text)));

        topar.fnSutunEkle(suyt.Id);
        // fnMustEkle returns the customer's row, indexed by product Id.
        topar.fnMustEkle(aman.Id)[suyt.Id].bu.ekOlcu_Sayisi = 2;
        topar.fnMustEkle(bahar.Id)[suyt.Id].bu.ekOlcu_Sayisi = 3;
        var kayit = await LantafenServer.GetObjectById_FromServer<y_Zarf>((await Kaydedildi(topar)).Id);
        Assert.Equal(new[] { (aman.Id, defter.Id, 0.25m), (bahar.Id, defter.Id, 0.25m) }, kayit.lst_fatura.Select(f => (f.id_must1, f.id_defter, f.conversionRateWalyuta)));
        // Only the first invoice takes the screen's code (see Kaydedildi).
        Assert.Equal(kod.Text, kayit.lst_fatura[0].KoduTxt);
        // Each line's price is in dollars and its main-currency price is the product's.
        Assert.All(kayit.lst_fatura.Select(f => f.lstKalems.Single()), k => Assert.Equal((3.125m, 12.5m), (k.esasOlc_FiyatBiri_Iskosuz, k.anaOlcuAnaDovizFiyatBiriIskosuz)));
    }

    [AvaloniaFact]
    public async Task A_group_invoice_row_at_a_rate_of_a_quarter_given_another_customer_keeps_its_price_at_that_rate()
    {
        await Programda.GirisYap(this);
        await Kaydet(suyt); await Kaydet(aman); await Kaydet(bahar);
        var topar = await Programda.MenudenAc<vmPutevoyList>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_PutevoyList);
        // The rate is set before the row is added, so its price comes out at 12.5 × 0.25 = 3.125,
        // not 12.5.
        topar.conversionRateWalyuta = 0.25m;
        topar.fnSutunEkle(suyt.Id);
        var satir = topar.fnMustEkle(aman.Id);
        var fiyat = satir[suyt.Id].bu.esasOlc_FiyatBiri_Iskosuz;
        Assert.NotEqual(suyt.temelSatisFiyati, fiyat);

        // Another customer must not reprice the row at the main-currency price.
        satir._ChangeKAgent(bahar.Id);
        Assert.Equal(fiyat, satir[suyt.Id].bu.esasOlc_FiyatBiri_Iskosuz);
    }

    /// <summary>
    /// The sheet saved (F6) stops at the licence; behind it, the group envelope vmPutevoyList.fnEkle
    /// makes of the rows (the first leads and takes the code), saved.
    /// </summary>
    static async Task<y_Zarf> Kaydedildi(vmPutevoyList topar)
    {
        // Saving from the screen stops at the licence. The steps behind it are repeated here on
        // the sheet's single group.
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(() => topar.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        var fatlar = Assert.Single(await topar.fnRayonaGoraToparFaktura()).lst_fatura;
        // Every invoice is marked part of the group; only the first leads and takes the code.
        fatlar.ForEach(f => f.isGrupParcasi = true);
        (fatlar[0].isGruptaIlk, fatlar[0].KoduTxt) = (true, topar.KoduTxt);
        var zarf = (await clsPreCheckZarf.fnConstructEnvelope(fatlar, true, false, new List<string>())).fnGetTag<y_Zarf>();
        await InvoiceCashFlowTests.LisansinArkasinda(zarf);
        return zarf;
    }

    [AvaloniaFact]
    public async Task A_group_invoice_cell_edits_its_own_count_unit_ratio_and_price_and_the_saved_group_fills_its_preview_and_the_sheet_on_F4_where_F9_marks_it_all_invalid()
    {
        await Programda.GirisYap(this);
        var gap = new Olcu_Birimi { Adi = "Gap" };
        await Kaydet(gap);
        suyt.lst_EkOlculer = [new EkOlcu { olcuId = gap.Id, temeleOrani = 12 }];
        await Kaydet(suyt); await Kaydet(cay); await Kaydet(aman); await Kaydet(bahar);
        var topar = await Programda.MenudenAc<vmPutevoyList>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_PutevoyList);
        var sutun = topar.fnSutunEkle(suyt.Id);
        topar.fnSutunEkle(cay.Id);
        topar.fnMustEkle(aman.Id);
        topar.fnMustEkle(bahar.Id)[cay.Id].bu.ekOlcu_Sayisi = 1;

        // Aman's Suyt cell in its editor: 2 boxes (the unit link), 10 to the box, at 2 each.
        var hucre = Assert.IsType<bskUc_PutLis_Cell_EditIcin>(((DataGridTemplateColumn)sutun.colDataGrid).CellEditingTemplate.Build(topar.ocMustler[0]));
        var kalem = topar.ocMustler[0][suyt.Id].bu;
        hucre.num_EkOlcuSayisi.Value = 2;
        hucre.GetLogicalDescendants().OfType<Button>().Single().RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        // The unit button opens a context menu dialog that lists the units.
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg?.DataContext is Helper_AnaMenu.vmContextMenu));
        var olculer = (Helper_AnaMenu.vmContextMenu)UiUtils.TopmostDlg.DataContext;
        olculer.fnTiklandiItem(olculer.gecerliListe.Single(i => i.hat == "Gap"));
        Assert.True(await Programda.Bekle(() => kalem.Id_ekOlcu == gap.Id));
        Assert.True(hucre.num_temeleOrani.IsEffectivelyVisible);
        (hucre.num_temeleOrani.Value, hucre.num_fiyatBiriIskosuz.Value) = (10, 2);
        // Only that cell and Aman's total change; F4's sheets total the same.
        Assert.Equal((40m, 30m, 70m), (topar.ocMustler[0].JemiSumma, topar.ocMustler[1].JemiSumma, topar.JemiSummaUmumy));
        Assert.False(topar.ocMustler[1][suyt.Id].IsVarUrun());
        // The ratio set on the cell stays off the column's sample, which keeps 1.
        Assert.Equal(1m, sutun.sampleUrn.ekOlcu_TemeleOrani);
        Assert.Equal(new[] { 40m, 30m }, Assert.Single(await topar.fnRayonaGoraToparFaktura()).lst_fatura.Select(f => f.ToplamPara));

        var zarf = await Kaydedildi(topar);
        // Clearing the sheet makes the later F4 show what was loaded from the save.
        await topar.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
        // Its preview (from the group invoice search or the history) shows its rows and totals.
        var onizleme = _HyperlinkTiklandi.fnTiklandiZarf(neAraniyor.Fatura_Topar, await YerliDb.GetBy.FaturaId_Zarfi(zarf.lst_fatura[0].Id));
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg?.GetLogicalDescendants().OfType<ucFatura_PutevoyList>().Any() == true));
        var gorulen = (vmPutevoyList)UiUtils.TopmostDlg.GetLogicalDescendants().OfType<ucFatura_PutevoyList>().Single().DataContext;
        Assert.Equal((2, 70m), (gorulen.ocMustler.Count, gorulen.JemiSummaUmumy));
        UiUtils.TopmostDlg.Close();
        await onizleme;
        // F9 on the invoice screen, for one of its invoices, is refused.
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        await fatura.onIdSecilince(zarf.lst_fatura[1].Id);
        // On the invoice screen no go-on question is asked, hence false.
        Assert.Contains(enYazilar.UI_Frm_Fat_toparFakturanyBardeYanlysEdipBolmayar.ToYazi(), await Nedeni(fatura, false));
        // F4 on the group screen loads the one chosen in the group invoice search.
        await InvoiceCashFlowTests.Aramada(topar.I_KomutIslet_Islet(enKomutIslet.Ara_Fatura), (_, satirlar, tablo) => tablo.SelectedItem = satirlar[0]);
        Assert.Equal(new[] { (aman.Id, 40m), (bahar.Id, 30m) }, topar.ocMustler.Select(m => (m.mustId, m.JemiSumma)));
        Assert.Equal(zarf.lst_fatura[0].KoduTxt, topar.KoduTxt);

        // F9 (taken once in 2 s) asks for the reason and whether to go on, then marks the whole envelope, which the licence stops.
        await Task.Delay(2000);
        InvoiceCashFlowTests.Lisansta(await Nedeni(topar, true));
    }

    /// <summary>F9 on the screen, with a reason given when asked (and yes to going on, soralsa): the message it ends in.</summary>
    static async Task<string> Nedeni(vmBase ekran, bool soralsa)
    {
        // Not awaited here: the command waits on the dialogs answered below, and its message is
        // collected at the end.
        var f9 = ekran.I_KomutIslet_Islet(enKomutIslet.EKD_YanlisOlaraIsaretle);
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is bskWndSingleLineInputWithValidation));
        var nedeni = (bskWndSingleLineInputWithValidation)UiUtils.TopmostDlg;
        nedeni.txtGirdi.Text = "yalnys";
        nedeni.GetLogicalDescendants().OfType<Button>().First().RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        if (soralsa)
        {
            Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox));
            var sorag = UiUtils.TopmostDlg;
            Programda.Yanitla(enYazilar.common_yesno_yes);
            // The message is read only once the question has gone.
            await Programda.Bekle(() => UiUtils.TopmostDlg != sorag);
        }
        return await Programda.Mesaji(() => f9);
    }

    [AvaloniaFact]
    public async Task F12_prints_the_invoice_on_screen_with_its_product_lines_to_the_receipt_printer()
    {
        await Programda.GirisYap(this);
        await Kaydet(suyt); await Kaydet(cay);
        using var yazici = new LocalDataTests.AgYazici();
        LocalDataTests.Ayari(yazici);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        await fatura.UrunEkle_Aramadan(suyt.Id);
        await fatura.UrunEkle_Aramadan(cay.Id);

        await fatura.I_KomutIslet_Islet(enKomutIslet.Baska_Print);

        var cek = Assert.Single(await yazici.Isler(1));
        Assert.Contains("Suyt 1L", cek);
        Assert.Contains("Cay 100g", cek);
    }

    // The picture the invoice sheet's customer_gpsqrcode cell takes (vmFatura_Excel).
    [Fact]
    public void The_invoice_sheets_customer_map_picture_is_the_qr_code_asked_for()
    {
        var png = Helper_ZXing.fnRenderBarcodeQrCodeToRawBytes(ZXing.BarcodeFormat.QR_CODE, 300, 300, "geo:37.95,58.38");

        using var surat = SixLabors.ImageSharp.Image.Load<SixLabors.ImageSharp.PixelFormats.Rgba32>(png);
        // PureBarcode tells the reader the picture holds only the code, with nothing around it.
        var okalan = new ZXing.ImageSharp.BarcodeReader<SixLabors.ImageSharp.PixelFormats.Rgba32> { Options = { PureBarcode = true } }.Decode(surat);
        Assert.Equal((ZXing.BarcodeFormat.QR_CODE, "geo:37.95,58.38"), (okalan?.BarcodeFormat, okalan?.Text));
    }

    [AvaloniaFact]
    public async Task The_group_invoice_counts_its_items_and_its_sheets_and_column_totals_hold_the_product_quantities()
    {
        await Programda.GirisYap(this);
        await Kaydet(suyt); await Kaydet(cay); await Kaydet(aman); await Kaydet(bahar);
        var topar = await Programda.MenudenAc<vmPutevoyList>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_PutevoyList);
        var sutun = topar.fnSutunEkle(cay.Id);
        topar.fnSutunEkle(suyt.Id);
        topar.fnMustEkle(aman.Id)[cay.Id].bu.ekOlcu_Sayisi = 2;
        topar.fnMustEkle(bahar.Id)[cay.Id].bu.ekOlcu_Sayisi = 5;
        topar.ocMustler[0][suyt.Id].bu.ekOlcu_Sayisi = 3;

        // Items: 2 + 5 Cay and 3 Suyt make 10.
        Assert.Contains("10", await Programda.Mesaji(() => topar.TiklandiHesaplaKalemAdetlerini(true)));
        // The Cay column holds 2 + 5 = 7.
        Assert.Contains("7", sutun.sluj_HarytJemiStuk_ToplamYazisiyla);
        // The combined sheet F4 prints for the group: a column a product, a row a customer.
        var grup = Assert.Single(await topar.fnRayonaGoraToparFaktura());
        var sahypa = vmPutevoyList._ToparExcelEksport.fnOlusturExcelleri(null, grup.lst_fatura, grup.rayon_must)
            .fnHazirlaForPrint_Is2011(false, false).Workbook.Worksheets.First();
        // Row 3 holds the product names in the order their columns were added. Row 4 is Aman,
        // whose Suyt count is 3.
        Assert.Equal(("Cay 100g", "Suyt 1L"), (sahypa.Cells[3, 3].Text, sahypa.Cells[3, 4].Text));
        Assert.Contains("3", sahypa.Cells[4, 4].Text);
    }

    [AvaloniaFact]
    public async Task Group_cash_shows_its_columns_on_a_fresh_start_and_its_save_question_gives_each_customers_balance_after_it()
    {
        await Programda.GirisYap(this);
        await Kaydet(aman); await Kaydet(bahar);
        var kasa = await Programda.MenudenAc<vmKasa_Topar>(enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.KassaHereketi_Topar);
        var tablo = Programda.Gorunusi<ucKasa_Topar>().grdKasa;
        Assert.True(await Programda.Bekle(() => tablo.IsLoaded));
        // On a fresh start every column that may be hidden or shown is visible.
        Assert.All(tablo.Columns.Where(Is3.Filtre.AttachedOzellikler.GetAllowHideShow), sutun => Assert.True(sutun.IsVisible));

        kasa.fnMustEkle(aman.Id).Miktari = 10m;
        kasa.fnMustEkle(bahar.Id).Miktari = 15m;
        var sorag = await Programda.Mesaji(() => kasa.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle));

        // The balances are shown with two decimals, so 10m reads "10.00".
        Assert.Contains("10.00", sorag);
        Assert.Contains("15.00", sorag);
    }

    [AvaloniaFact]
    public async Task The_invoice_screens_question_mark_shows_the_names_an_invoice_template_takes()
    {
        await Programda.GirisYap(this);
        await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        var soragy = Programda.Gorunusi<ucFatura>().GetLogicalDescendants().OfType<Button>().Single(b => (b.Content as string) == "?");
        Assert.Equal(klYazi.ToYazi(enYazilar.UI_Frm_Fat_tooltipExcelTemplateFileNames), ToolTip.GetTip(soragy));
        Assert.True(await Programda.Bekle(() => soragy.IsLoaded));

        // The desktop opens the page with its default browser (xdg-open): one here keeps what it is given.
        var papka = Directory.CreateTempSubdirectory("xdg_").FullName;
        var acylan = Path.Combine(papka, "acylan.html");
        File.WriteAllText(Path.Combine(papka, "xdg-open"), $"#!/bin/sh\ncp \"$1\" {acylan}.tmp && mv {acylan}.tmp {acylan}\n");
        // Without the execute bit the script could not be run as xdg-open.
        File.SetUnixFileMode(Path.Combine(papka, "xdg-open"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var yol = System.Environment.GetEnvironmentVariable("PATH");
        // Putting the folder first on PATH makes this script the xdg-open that is found.
        System.Environment.SetEnvironmentVariable("PATH", papka + ":" + yol);
        try
        {
            soragy.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.True(await Programda.Bekle(() => File.Exists(acylan)));
        }
        finally { System.Environment.SetEnvironmentVariable("PATH", yol); }
        // The page shows the template names HTML-escaped, as &lt;#name&gt;.
        Assert.All(new[] { "code", "customer", "sum", "T.Product", "T.PriceTotal" }, ad => Assert.Contains("&lt;#" + ad + "&gt;", File.ReadAllText(acylan)));
    }
}
