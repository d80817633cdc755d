using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Is3.VMler;
using LANTAFEN;
using Obnero;
using Obnero.Ortak;
using Obnero.Ortak.Arama;
using Xunit;
using static LorvoZo.Cmds;

namespace branerel.Tests;

/// <summary>
/// An invoice and cash transactions made in their parts as the main menu opens them, saved, and
/// found again through the program's own search window (wndArama).
/// </summary>
public class InvoiceCashFlowTests : YerliOrtam
{
    Hesap defter = new Hesap { Adi = "Kassa" };
    Kontragent musderi = new Kontragent { Adi = "Aman", KoduTxt = "M1" };
    Depo ambar = new Depo { Adi = "Ambar 1" };
    Urun suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m, temelAlisFiyati = 10m };
    Urun cay = new Urun { Adi = "Çaý 100g", KoduTxt = "C2", temelSatisFiyati = 30m, temelAlisFiyati = 25m };

    /// <summary>What the licence check answers where no key verifies (with or without an install id).</summary>
    internal static void Lisansta(string mesaj) => Assert.True(System.Array.Exists(new[] { enYazilar.licensekey_error_syntheticIDisBlank, enYazilar.licensekey_msg_unlockKeyIsAbsentForPeriod },
        bir => mesaj?.Contains(bir.ToYazi()) == true), mesaj);

    /// <summary>
    /// What Isl_Zrf.Ekle does to an envelope behind its first step, the licence check (which no key
    /// passes here): its checks of the invoices and the stock, or of the book's money, the revise
    /// lock, and the envelope saved as it then saves it (Isl_Ortak.Ekle).
    /// </summary>
    internal static async Task LisansinArkasinda(y_Zarf zarf)
    {
        clsPreAssignZarf.doAssignTerminalInfo(zarf, OrtElz.terminalCur);
        foreach (var fat in zarf.lst_fatura ?? new List<Fatura>())
        {
            clsPreAssignZarf.doAssign(fat);
            clsCalcZarf.fnInvoiceSum(fat);
            Basarili(clsPreCheckZarf.fnInvoice_Basic(fat, false));
        }
        var netije = zarf.sluj_isInvoiceTx ? await clsPreCheckZarf.isEnough_depodaUrun(zarf, false, new List<string>()) : clsPreCheckZarf.isEnough_hesapdaPara(zarf, false);
        Basarili(netije);
        Basarili(clsSwerkaZarf.doControl(zarf));
        await Kaydet(zarf);
    }

    static void Basarili(_IslemSonucu netije) => Assert.True(netije.IsSuccess, netije.fnVerHataMesajini());

    /// <summary>Runs a job that opens the search window, chooses there as sec says, and clicks OK.</summary>
    internal static async Task Aramada(Task is_, System.Action<vmArama, List<AramaNetije_TekSatir>, DataGrid> sec)
    {
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama || is_.IsCompleted));
        var pencere = Assert.IsType<wndArama>(UiUtils.TopmostDlg);
        var arama = (vmArama)pencere.DataContext;
        List<AramaNetije_TekSatir> Satirlar() => arama.lstNetijeSetirler?.Cast<AramaNetije_TekSatir>().Where(bir => bir?.Id != null).ToList() ?? new();
        await Programda.Bekle(() => Satirlar().Count > 0);
        sec(arama, Satirlar(), pencere.FindControl<DataGrid>("grdNetije"));
        arama.onTiklandiResult_Ok();
        await is_;
    }

    [AvaloniaFact]
    public async Task A_sale_invoice_of_two_products_for_a_customer_is_saved_and_found_again_in_the_invoice_search()
    {
        await Programda.GirisYap(this);
        await Kaydet(defter); await Kaydet(musderi); await Kaydet(ambar); await Kaydet(suyt); await Kaydet(cay);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        var fat = fatura.gecerliObje;
        fat.Tipi = enFatTipi.CIKAN_SATILAN.Degeri();
        (fat.id_must1, fat.id_defter, fat.id_depo1) = (musderi.Id, defter.Id, ambar.Id);
        // Each product ticked in the product search, one search each: two at once put the lines
        // grid's quantity cell in edit mode, and the next rebind of the lines throws in the
        // DataGrid while the App's styles hold no DataGrid theme (the grid has no template).
        foreach (var urun in new[] { suyt, cay })
            await Aramada(fatura.I_KomutIslet_Islet(enKomutIslet.Ara_Urun), (arama, _, _) => arama.lst_isaretliler = new() { urun.Id });
        Assert.Equal(new[] { suyt.Id, cay.Id }, fatura.gecerliObje.sluj_kalems_normal.Select(k => k.Id_Urun));

        // The save stops at the licence check (no key verifies here) with the program's message.
        Lisansta(await Programda.Mesaji(() => fatura.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
        // Behind it, the envelope vmFatura.fnEkle makes of the invoice, saved as Isl_Zrf.Ekle goes on.
        var kaydedilen = clsCalcZarf.fnMake_invoiceForInsert(fatura.gecerliObje);
        var zarf = await clsPreCheckZarf.fnConstructEnvelope(new List<Fatura> { kaydedilen }, true, false, new List<string>());
        Basarili(zarf);
        await LisansinArkasinda(zarf.fnGetTag<y_Zarf>());

        // A new invoice on screen; the saved one chosen in the invoice search is loaded back.
        await fatura.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
        await Aramada(fatura.I_KomutIslet_Islet(enKomutIslet.Ara_Fatura), (_, satirlar, tablo) => tablo.SelectedItem = satirlar.Single());
        Assert.Equal(zarf.fnGetTag<y_Zarf>().Id, fatura.gecerliObje.sluj_babaZarfId);
        Assert.Equal(musderi.Id, fatura.gecerliObje.id_must1);
        Assert.Equal(new[] { suyt.Id, cay.Id }, fatura.gecerliObje.sluj_kalems_normal.Select(k => k.Id_Urun));
        // Paid in cash, the terminal's payment type: the book holds the total.
        Assert.Equal((enFatTipi_Odemenin.Nakit.Degeri(), 42.5m), (fatura.gecerliObje.odemeTipi, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id)[defter.Id]));
    }

    [AvaloniaFact]
    public async Task A_cash_receipt_and_a_cash_payment_on_a_book_are_saved_and_change_its_balance()
    {
        await Programda.GirisYap(this);
        await Kaydet(defter); await Kaydet(musderi);
        var kasa = await Programda.MenudenAc<vmKasa>(enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.KassaHereketi_Normal);

        foreach (var (tip, miktar) in new[] { (enKasIslTipi.giren_Tolegden, 50m), (enKasIslTipi.cikan_Tolege, 20m) })
        {
            var islem = kasa.gecerliObje;
            islem.Tipi = tip.Degeri();
            (islem.id_defter1, islem.id_must1, islem.Miktari) = (defter.Id, musderi.Id, miktar);
            if (tip == enKasIslTipi.giren_Tolegden)
                // The save stops at the licence check (no key verifies here) with the program's message.
                Lisansta(await Programda.Mesaji(() => kasa.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle)));
            // Behind it, as vmKasa.fnEkle goes on: its check, the envelope of the transaction, saved.
            var toEkle = HelperJson.DerinKopyaJson(islem);
            Basarili(Isl_Zrf.fnKasa_EkleOncesiKontrol(toEkle, true));
            await LisansinArkasinda(clsPreCheckZarf.fnConstructEnvelope(toEkle));
            await kasa.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
        }

        Assert.Equal(30m, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id)[defter.Id]);
    }

    /// <summary>
    /// A cash receipt of miktar from the customer on the book, saved from the cash form as its add goes
    /// on behind the licence check; the form cleared, and the receipt loaded back with the cash search (F5).
    /// </summary>
    async Task<vmKasa> Tahsilat(decimal miktar)
    {
        var kasa = await Programda.MenudenAc<vmKasa>(enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.KassaHereketi_Normal);
        kasa.gecerliObje.Tipi = enKasIslTipi.giren_Tolegden.Degeri();
        (kasa.gecerliObje.id_defter1, kasa.gecerliObje.id_must1, kasa.gecerliObje.Miktari) = (defter.Id, musderi.Id, miktar);
        await LisansinArkasinda(clsPreCheckZarf.fnConstructEnvelope(HelperJson.DerinKopyaJson(kasa.gecerliObje)));
        await kasa.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
        await Aramada(kasa.I_KomutIslet_Islet(enKomutIslet.Ara_KasaIslemi), (_, satirlar, tablo) => tablo.SelectedItem = satirlar.Single());
        return kasa;
    }

    [AvaloniaFact]
    public async Task F9_on_a_loaded_cash_transaction_takes_its_reason_and_a_yes_and_marks_it_invalid_so_it_is_listed_only_as_wrong_and_leaves_the_book()
    {
        await Programda.GirisYap(this);
        await Kaydet(defter); await Kaydet(musderi);
        var kasa = await Tahsilat(50m);
        var islem = kasa.gecerliObje;

        // With its reason box empty, F9 asks for the reason; none given, it is refused.
        var f9 = kasa.I_KomutIslet_Islet(enKomutIslet.EKD_YanlisOlaraIsaretle);
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is bskWndSingleLineInputWithValidation));
        UiUtils.TopmostDlg.GetLogicalDescendants().OfType<Button>().First().RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Contains(enYazilar.common_error_provideReasonWhyTransactionIsBeingMarkedAsInvalid.ToYazi(), await Programda.Mesaji(() => f9));

        // The reason in its box: F9 asks to confirm, and the yes goes on to the marking, which stops at the licence check.
        islem.ylnBellik = "yalnys";
        await Task.Delay(2000);  // a second F9 within 2 seconds is taken for a double press
        f9 = kasa.I_KomutIslet_Islet(enKomutIslet.EKD_YanlisOlaraIsaretle);
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox));
        var soru = UiUtils.TopmostDlg;
        Assert.Contains(enYazilar.cashtx_pleaseConfirmMarkingAsInvalid.ToYazi(), Programda.Yazisi((cyrivio.MessageBox)soru));
        soru.GetLogicalDescendants().OfType<Button>().First(b => (b.Content as string) == enYazilar.common_yesno_yes.ToYazi()).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg != soru));
        Lisansta(await Programda.Mesaji(() => f9));

        // Behind it, the envelope marked with that reason as Isl_Zrf.YanlisOlarakIsaretle marks it.
        var zarf = await LantafenServer.GetObjectById_FromServer<y_Zarf>(islem.sluj_babaZarfId);
        (zarf.StatusIsAktif, zarf.yln_bellik, zarf.yln_terminal) = (enStatusFatKasa.Yalnys.Degeri(), islem.ylnBellik, OrtElz.terminalCur.Id);
        Basarili(await Isl_Ortak.Degistir(enAppPart.KassaHereketi_Normal, zarf, true, new List<string> { Hint.Other_doMarkAsInvalid }));
        await Kesh.doRefreshCache();

        // The cash search (F5) asked for the wrong ones only lists it, and loads it back marked so.
        var ara = kasa.I_KomutIslet_Islet(enKomutIslet.Ara_KasaIslemi);
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is wndArama));
        var arama = (vmArama)UiUtils.TopmostDlg.DataContext;
        arama.fnVerParTipli<AraPar_Kasa>().gostYanl = enYanlisDogru.sadeceYanlislar.Degeri();
        arama.fnAramayiYenile();
        await Aramada(ara, (_, satirlar, tablo) => tablo.SelectedItem = satirlar.Single());
        Assert.Equal((islem.Id, enStatusFatKasa.Yalnys.Degeri(), "yalnys"), (kasa.gecerliObje.Id, kasa.gecerliObje.isYanlis, kasa.gecerliObje.ylnBellik));
        // The book no longer holds its money.
        Assert.Equal(0m, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id).GetValueOrDefault(defter.Id));
    }

    [AvaloniaFact]
    public async Task F9_on_the_cash_payment_of_a_sale_invoice_loaded_in_the_cash_form_is_refused_as_the_invoices_own()
    {
        await Programda.GirisYap(this);
        await Kaydet(defter); await Kaydet(musderi); await Kaydet(ambar); await Kaydet(suyt);
        // A sale paid in cash (the terminal's payment type), saved behind the licence check.
        var fat = Isl_Fatura._fnYeniFatura();
        (fat.Tipi, fat.id_must1, fat.id_defter, fat.id_depo1) = (enFatTipi.CIKAN_SATILAN.Degeri(), musderi.Id, defter.Id, ambar.Id);
        fat.lstKalems.Add(Isl_Fatura.verUrunuBuOlcuyle(Kesh.Get.Kopyasi<Urun>(suyt.Id)));
        var zarf = await clsPreCheckZarf.fnConstructEnvelope(new List<Fatura> { fat }, true, false, new List<string>());
        Basarili(zarf);
        await LisansinArkasinda(zarf.fnGetTag<y_Zarf>());

        // Its payment, found in the cash search and loaded with its reason given, is not marked on its own.
        var kasa = await Programda.MenudenAc<vmKasa>(enAppPart.M02_KassaHereketi__CONTAINER, enAppPart.KassaHereketi_Normal);
        await Aramada(kasa.I_KomutIslet_Islet(enKomutIslet.Ara_KasaIslemi), (_, satirlar, tablo) => tablo.SelectedItem = satirlar.Single());
        kasa.gecerliObje.ylnBellik = "yalnys";
        Assert.Contains(PriroTo.clWritingTorrizo.ToYazi(Evletec.enTorrizoWriting.ui_frm_cashTx_error_partialOrFullPaymentOfInvoiceCanNotBeMarkedAsInvoidIndependentlyOfIt, klYazi.CurrentLang),
            await Programda.Mesaji(() => kasa.I_KomutIslet_Islet(enKomutIslet.EKD_YanlisOlaraIsaretle)));
    }

    /// <summary>Clicks the button of the preview on top whose tip reads y, once the preview shows it.</summary>
    internal static async Task Dugmesi(enYazilar y)
    {
        Button Bu() => UiUtils.TopmostDlg?.GetVisualDescendants().OfType<Button>().SingleOrDefault(b => Equals(ToolTip.GetTip(b), y.ToYazi()));
        Assert.True(await Programda.Bekle(() => Bu() != null), y.ToString());
        Bu().RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
    }

    [AvaloniaFact]
    public async Task F12_prints_a_loaded_cash_receipt_with_its_customer_amount_and_balances_F11_writes_it_from_the_receipt_template_and_its_preview_does_both()
    {
        await Programda.GirisYap(this);
        await Kaydet(defter); await Kaydet(musderi);
        using var yazici = new LocalDataTests.AgYazici();
        LocalDataTests.Ayari(yazici);
        var kasa = await Tahsilat(50m);

        // F12: the receipt printer prints the customer, the amount, the balance before and after.
        await kasa.I_KomutIslet_Islet(enKomutIslet.Baska_Print);
        var cek = Assert.Single(await yazici.Isler(1));
        foreach (var satir in new[] { "[M1] Aman", klYazi.Anx_CLN(enYazilar.receiptPrinter_pulSumma) + 50m.ParayiFormatla(defter.Id),
            klYazi.Anx_CLN(enYazilar.receiptPrinter_onkiYagdagyy), klYazi.Anx_CLN(enYazilar.common_result_generally) })
            Assert.Contains(satir, cek);
        // F11: the receipt template filled with the same.
        var yazilmali = new[] { SablonMustCekIcin.fnFormatla(musderi.Id), UzantilarOrtak.ParayiTmParayaCevir(50m, defter.Id), 0m.toKAgDurumuYaziyla(defter.Id), 50m.toKAgDurumuYaziyla(defter.Id) };
        var (_, hucreler) = await ReportPartsTests.Excele(kasa);
        Assert.Empty(yazilmali.Except(hucreler));
        Assert.DoesNotContain(hucreler, h => h.Contains("<#"));

        // The preview of the transaction (a report's or a search row's link) prints and writes it the same.
        var onizleme = typeof(KassaHerekedi).JenerikTiklama(kasa.gecerliObje.Id);
        await Dugmesi(enYazilar.previewOf_komut_capEt);
        Assert.Equal(cek, (await yazici.Isler(2)).Last());
        var dosya = Path.Combine(OrtElz.YolDataStorage, Guid.NewGuid() + ".xlsx");
        await DosyaSecilen.Secilende(dosya, async () =>
        {
            await Dugmesi(enYazilar.previewOf_komut_excele);
            Assert.True(await Programda.Bekle(() => File.Exists(dosya) && new FileInfo(dosya).Length > 0));
            using var kitap = new ClosedXML.Excel.XLWorkbook(dosya);
            Assert.Equal(hucreler, kitap.Worksheets.SelectMany(s => s.CellsUsed()).Select(h => h.GetString()));
        });
        UiUtils.TopmostDlg.Close();
        await onizleme;
    }

    [AvaloniaFact]
    public async Task The_history_button_of_an_invoice_preview_lists_the_saved_versions_of_its_record()
    {
        await Programda.GirisYap(this);
        await Kaydet(defter); await Kaydet(musderi); await Kaydet(ambar); await Kaydet(suyt);
        // An invoice saved, then marked invalid behind the licence check: two versions of its envelope.
        await LocalDataTests.FaturaKaydet(enFatTipi.CIKAN_SATILAN, defter, musderi, ambar, suyt, 2m);
        Fatura fat = null;
        YerliDb.DoDatabaseJob(dCon => fat = dCon.Table<Fatura>().Single());
        var zarf = await LantafenServer.GetObjectById_FromServer<y_Zarf>(fat.sluj_babaZarfId);
        (zarf.StatusIsAktif, zarf.yln_bellik, zarf.yln_terminal) = (enStatusFatKasa.Yalnys.Degeri(), "yalnys", OrtElz.terminalCur.Id);
        Basarili(await Isl_Ortak.Degistir(enAppPart.Faktura_Normal, zarf, true, new List<string> { Hint.Other_doMarkAsInvalid }));
        await Kesh.doRefreshCache();

        var onizleme = typeof(Fatura).JenerikTiklama(fat.Id);
        await Dugmesi(enYazilar.previewOf_komut_wakalary);
        Helper_AnaMenu.vmContextMenu Menu() => UiUtils.TopmostDlg?.GetLogicalDescendants().OfType<bskUc_ContextMenu>().FirstOrDefault()?.DataContext as Helper_AnaMenu.vmContextMenu;
        Assert.True(await Programda.Bekle(() => Menu() != null));
        // One entry a version, each with the invoice's summary line.
        Assert.Equal(2, Menu().gecerliListe.Count(i => i.hat.Contains("[M1] Aman")));
        UiUtils.TopmostDlg.Close();
        UiUtils.TopmostDlg.Close();
        await onizleme;
    }

    [AvaloniaFact]
    public async Task F11_writes_a_saved_sale_and_purchase_invoice_from_the_built_in_templates_the_start_puts_in_the_template_folder_or_from_the_users_own()
    {
        await Programda.GirisYap(this);
        Assert.All(new[] { "Invoice.xlsx", "Invoice_Sale.xlsx", "Receipt.xlsx" }, ad => Assert.True(File.Exists(Path.Combine(Yollar.SablonKlasoruYolu, ad)), ad));
        await Kaydet(defter); await Kaydet(musderi); await Kaydet(ambar); await Kaydet(suyt); await Kaydet(cay);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);

        foreach (var tip in new[] { enFatTipi.GIREN_SATINALINAN, enFatTipi.CIKAN_SATILAN })
        {
            await fatura.I_KomutIslet_Islet(enKomutIslet.Baska_Temizle);
            fatura.gecerliObje.Tipi = tip.Degeri();
            (fatura.gecerliObje.id_must1, fatura.gecerliObje.id_defter, fatura.gecerliObje.id_depo1) = (musderi.Id, defter.Id, ambar.Id);
            await fatura.UrunEkle_Aramadan(suyt.Id);
            await fatura.UrunEkle_Aramadan(cay.Id);
            // Saved behind the licence stop as vmFatura.fnEkle goes on, then loaded back as the invoice search does.
            var zarf = await clsPreCheckZarf.fnConstructEnvelope(new List<Fatura> { clsCalcZarf.fnMake_invoiceForInsert(fatura.gecerliObje) }, true, false, new List<string>());
            await LisansinArkasinda(zarf.fnGetTag<y_Zarf>());
            await fatura.onIdSecilince(zarf.fnGetTag<y_Zarf>().lst_fatura.Single().Id);

            var (_, hucreler) = await ReportPartsTests.Excele(fatura);
            var fat = fatura.gecerliObje;
            Assert.Contains(fat.KoduTxt, hucreler);
            Assert.Contains(UzantilarOrtak.ParayiTmParayaCevir(fat.ToplamPara, defter.Id), hucreler);
            Assert.All(new[] { musderi.Adi, suyt.Adi, cay.Adi }, ad => Assert.Contains(hucreler, h => h.Contains(ad)));
        }

        // A sale template the user put in the template folder is used in the built-in one's place.
        var ozi = Path.Combine(Yollar.SablonKlasoruYolu, "Faktura_Satys.xlsx");
        using (var kitap = new ClosedXML.Excel.XLWorkbook())
        {
            kitap.AddWorksheet("Own").Cell("A1").Value = "Own <#code>";
            kitap.SaveAs(ozi);
        }
        try { Assert.Equal(new[] { "Own " + fatura.gecerliObje.KoduTxt }, (await ReportPartsTests.Excele(fatura)).Item2); }
        finally { File.Delete(ozi); }
    }

    [AvaloniaFact]
    public async Task F11_writes_the_sale_invoice_of_a_customer_born_on_29_February_dated_in_a_year_without_one()
    {
        await Programda.GirisYap(this);
        musderi.sluj_birthday = new DateTime(2000, 2, 29);
        await Kaydet(defter); await Kaydet(musderi); await Kaydet(ambar); await Kaydet(suyt);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Normal>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Normal);
        fatura.gecerliObje.Tipi = enFatTipi.CIKAN_SATILAN.Degeri();
        (fatura.gecerliObje.id_must1, fatura.gecerliObje.id_defter, fatura.gecerliObje.id_depo1) = (musderi.Id, defter.Id, ambar.Id);
        await fatura.UrunEkle_Aramadan(suyt.Id);
        var yeni = clsCalcZarf.fnMake_invoiceForInsert(fatura.gecerliObje);
        yeni.Tarihi = new DateTime(2025, 3, 1);
        var zarf = await clsPreCheckZarf.fnConstructEnvelope(new List<Fatura> { yeni }, true, false, new List<string>());
        await LisansinArkasinda(zarf.fnGetTag<y_Zarf>());
        await fatura.onIdSecilince(zarf.fnGetTag<y_Zarf>().lst_fatura.Single().Id);
        Assert.Equal(2025, fatura.gecerliObje.Tarihi.Year);
        // The greeting of a birthday up to three days ahead is asked for.
        Kesh.AyarBu.mustSablonCekIcin.daysBeforeStartingToCongratulateCustomerBirthday = 3;

        Assert.Contains(fatura.gecerliObje.KoduTxt, (await ReportPartsTests.Excele(fatura)).Item2);
    }
}
