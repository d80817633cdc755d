using System;
using System.Collections;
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
using Is3.Filtre;
using Is3.VMler;
using LANTAFEN;
using Obnero.Ortak;
using RalleLio.WPF.Controls;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The report parts with a view of their own (the invoice list, the money flows, the sales and
/// expenses pivot) and two reports' faults, opened from the main menu on ReportGroupsTests' invoices
/// and cash; each stops at the licence check, and behind it computes and exports its .xlsx. Also the
/// invoice list's header buttons, and the current state's list of suspicious documents.
/// </summary>
public class ReportPartsTests : YerliOrtam
{
    readonly ReportGroupsTests veri = new();

    /// <summary>The report's Excel export to a file the save dialog gives: its sheets' names and its cells' texts.</summary>
    internal static async Task<(List<string>, List<string>)> Excele(vmBase rapor)
    {
        var dosya = Path.Combine(OrtElz.YolDataStorage, Guid.NewGuid() + ".xlsx");
        var platforma = OrtElz.OnZalsafenPlatform;
        OrtElz.OnZalsafenPlatform = DosyaSecilen.Bilen(platforma, dosya);
        string mesaj;
        try { mesaj = await Programda.Mesaji(() => rapor.I_KomutIslet_Islet(enKomutIslet.Baska_ExceleExport)); }
        finally { OrtElz.OnZalsafenPlatform = platforma; }
        Assert.True(File.Exists(dosya), mesaj);
        using var kitap = new ClosedXML.Excel.XLWorkbook(dosya);
        return (kitap.Worksheets.Select(s => s.Name).ToList(), kitap.Worksheets.SelectMany(s => s.CellsUsed()).Select(h => h.GetString()).ToList());
    }

    /// <summary>
    /// Opens the invoice list from the menu; its search stops at the licence check, and behind it
    /// the search's choice of all with its default parameters (as the day report's link hands it on).
    /// </summary>
    static async Task<vmRapor_Faturalar> Faturalar()
    {
        var rapor = await Programda.MenudenAc<vmRapor_Faturalar>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Haryt__CONTAINER, enAppPart.Hasabat_Haryt_FakturalarynSanawy);
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(() => rapor.I_KomutIslet_Islet(enKomutIslet._Ara_Generic)));
        await rapor.fnBulunduFaturalar(new Bulunanlar<AraPar_Fatura> { sonucTipi = enAramaSonucu.hepsiSecildi,
            ParamsArama = (AraPar_Fatura)BazDbInfo.verDescNeAraniyor(neAraniyor.Fatura).fn_default_params_for_search() });
        return rapor;
    }

    [AvaloniaFact]
    public async Task The_invoice_list_opens_from_the_menu_lists_the_saved_invoices_and_exports_them()
    {
        await veri.Veriler();
        var rapor = await Faturalar();

        Assert.Equal(37.5m, Assert.Single(((IEnumerable)rapor.vc_Islemler.SourceCollection).Cast<Fatura>()).ToplamPara);
        var (_, hucreler) = await Excele(rapor);
        Assert.Contains("37.5", hucreler);
    }

    [AvaloniaFact]
    public async Task A_column_the_invoice_lists_show_hide_button_hides_and_shows_again_is_stored_once()
    {
        await Programda.GirisYap(this);
        await Programda.MenudenAc<vmRapor_Faturalar>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Haryt__CONTAINER, enAppPart.Hasabat_Haryt_FakturalarynSanawy);
        void Cevir()  // the show/hide button's menu: its first column chosen
        {
            Programda.Gorunusi<ucRpr_ListOf>().FindControl<Button>("btn_showHide").RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            var menu = Assert.IsType<Obnero.Helper_AnaMenu.vmContextMenu>(UiUtils.TopmostDlg.DataContext);
            menu.fnTiklandiItem(menu.gecerliListe[0]);
        }
        Cevir();
        var gorunyanler = Helper_File.fnRead_ShowHide(enAppPart.Hasabat_Haryt_FakturalarynSanawy.ToString());
        Cevir();
        var sonra = Helper_File.fnRead_ShowHide(enAppPart.Hasabat_Haryt_FakturalarynSanawy.ToString());
        Assert.Equal(gorunyanler.Count + 1, sonra.Count);
        Assert.Equal(sonra.Count, sonra.Distinct().Count());
    }

    /// <summary>The header button beside the grid's header text y, if there is one.</summary>
    static bskUcExcelFilterHeaderButton Basligin(DataGrid grid, enYazilar y) => grid.GetVisualDescendants().OfType<bskUcExcelFilterHeaderButton>()
        .SingleOrDefault(b => (b.Parent as StackPanel)?.Children.OfType<TextBlock>().First().Text == y.ToYazi());

    /// <summary>Clicks the header button beside the header text y: the filter view it opens.</summary>
    static async Task<bskUc_FilterExcel> Basliktan(DataGrid grid, enYazilar y)
    {
        Basligin(grid, y).GetVisualDescendants().OfType<Button>().First().RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg?.Content is bskUc_FilterExcel));
        return (bskUc_FilterExcel)UiUtils.TopmostDlg.Content;
    }

    /// <summary>Clicks the filter view's button that reads yazi (its text or its content); the view closes.</summary>
    static async Task Tikla(bskUc_FilterExcel filtr, string yazi)
    {
        filtr.GetLogicalDescendants().OfType<Button>().First(b => b.Content as string == yazi || b.GetLogicalDescendants().OfType<TextBlock>().Any(t => t.Text == yazi))
            .RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg == null));
    }

    [AvaloniaFact]
    public async Task The_invoice_lists_header_buttons_sort_and_filter_its_rows_and_its_total_follows()
    {
        await veri.Veriler();
        var bay = new Kontragent { Adi = "Bay", KoduTxt = "M2" };
        await Kaydet(bay);
        // Three sales in all: 3 to Aman (37.5), then 2 to Bay (25) and 5 to Aman (62.5).
        await FaturaKaydet(enFatTipi.CIKAN_SATILAN, veri.defter, bay, veri.ambar, veri.suyt, 2m);
        await FaturaKaydet(enFatTipi.CIKAN_SATILAN, veri.defter, veri.musderi, veri.ambar, veri.suyt, 5m);
        var rapor = await Faturalar();
        var grid = Programda.Gorunusi<ucRpr_ListOf>().GetLogicalDescendants().OfType<DataGrid>().Single();
        decimal[] Jemler() => ((IEnumerable)grid.ItemsSource).Cast<Fatura>().Select(bir => bir.ToplamPara).ToArray();
        bool Suzgucli(enYazilar y) => Basligin(grid, y).GetVisualDescendants().OfType<TextBlock>().Single(t => t.Text == IkonFont.ep_funnel).IsVisible;
        Assert.True(await Programda.Bekle(() => Basligin(grid, enYazilar.total_generally) != null));
        var ilki = Jemler();
        Assert.Equal(3, ilki.Length);

        var jemi = await Basliktan(grid, enYazilar.total_generally);
        await Tikla(jemi, ((TekFiltreModeli)jemi.DataContext).GUI_Sirala_ZdenAya);
        Assert.Equal(new[] { 62.5m, 37.5m, 25m }, Jemler());
        await Tikla(await Basliktan(grid, enYazilar.total_generally), enYazilar.filterAndSort_sort_general_noSorting.ToYazi());
        Assert.Equal(ilki, Jemler());

        // The customer's texts are ticked; Bay unticked hides his sale, and the total follows.
        var musderi = await Basliktan(grid, enYazilar.common_customerSingular);
        CheckBox Bay() => musderi.GetVisualDescendants().OfType<CheckBox>().SingleOrDefault(c => c.Content as string == "[M2] Bay");
        Assert.True(await Programda.Bekle(() => Bay() != null));
        Bay().IsChecked = false;
        await Tikla(musderi, enYazilar.action_okcancel_ok.ToYazi());
        Assert.Equal(new[] { 37.5m, 62.5m }, Jemler().Order());
        Assert.Contains("100", rapor.vc_Islemler.sluj_toplam);
        Assert.True(Suzgucli(enYazilar.common_customerSingular));

        // Greater than 50 on the total keeps the larger sale; the total's header shows its filter mark.
        Assert.False(Suzgucli(enYazilar.total_generally));
        jemi = await Basliktan(grid, enYazilar.total_generally);
        var buyukler = jemi.GetLogicalDescendants().OfType<Expander>().First();
        buyukler.GetLogicalDescendants().OfType<CheckBox>().Single().IsChecked = true;
        buyukler.GetLogicalDescendants().OfType<NumberEditor>().Single(n => n.DecimalPlaces == 4).Value = 50m;
        await Tikla(jemi, enYazilar.action_okcancel_ok.ToYazi());
        Assert.Equal(new[] { 62.5m }, Jemler());
        Assert.True(Suzgucli(enYazilar.total_generally));
    }

    [AvaloniaFact]
    public async Task The_current_state_lists_an_envelope_changed_after_it_was_saved_and_nothing_with_its_tick_off()
    {
        await veri.Veriler();
        // Behind Isl_Zrf's licence check: the sale's envelope changed as it is changed (Isl_Ortak.Degistir), its second revision.
        string id = null;
        YerliDb.DoDatabaseJob(dCon => id = dCon.Table<Fatura>().ToList().Single(bir => bir.Tipi == enFatTipi.CIKAN_SATILAN.Degeri()).sluj_babaZarfId);
        var zarf = await LantafenServer.GetObjectById_FromServer<y_Zarf>(id);
        zarf.lst_fatura[0].Bellik = "uytgedildi";
        Assert.True((await Isl_Ortak.Degistir(enAppPart.Faktura_Normal, zarf)).IsSuccess);
        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_SuWagtkyYagday);
        var gorunus = Programda.Gorunusi<ucRprTek>();
        var par = (vmRapor_TEK_Par_SonDurum)rapor.GecerliKomutHedefi;

        // The calculate button stops at the licence check, then the result panel makes its lists;
        // behind the check, the result as vmRapor_Base.fnHesapla gives it. The panel's last list is the suspicious one.
        async Task<List<TekDokuman>> Hesapla()
        {
            Programda.Yazili<Button>(gorunus, b => b.Content, enYazilar.action_do_calculate).RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.True(await Programda.Bekle(() => UiUtils.TopmostDlg is cyrivio.MessageBox));
            var kutu = (cyrivio.MessageBox)UiUtils.TopmostDlg;
            InvoiceCashFlowTests.Lisansta(Programda.Yazisi(kutu));
            kutu.Close();
            Assert.True(await Programda.Bekle(() => gorunus.myShuwagtkyYagday.GetLogicalDescendants().OfType<DataGrid>().Count() == 7));
            rapor.NETIJE = await vmRapor_Base.fnHesapla(par, enAppPart.Hasabat_SuWagtkyYagday);
            return ((IEnumerable)gorunus.myShuwagtkyYagday.GetLogicalDescendants().OfType<DataGrid>().Last().ItemsSource).Cast<TekDokuman>().ToList();
        }

        Assert.True(par.doLookForSuspiciousTxs);
        var satir = Assert.Single(await Hesapla());
        Assert.Equal((id, klYazi.inSqBrackets(enYazilar.suspicious_tx_uytgedilipdir)), (satir.IdInCouchDb, satir.sluj_bellikNameBolupdyr));
        par.doLookForSuspiciousTxs = false;
        Assert.Empty(await Hesapla());
    }

    [AvaloniaFact]
    public async Task The_money_flows_open_from_the_menu_list_the_saved_cash_rows_and_export_them()
    {
        await veri.Veriler();
        var rapor = await Programda.MenudenAc<vmRapor_ParaAkishi>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Pul__CONTAINER, enAppPart.Hasabat_PullarynHereketleri);
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(() => rapor.I_KomutIslet_Islet(enKomutIslet._Ara_Generic)));

        // Behind it: the search's choice of all with its default parameters, the payments received.
        await rapor.fnBulunduKasaIslemleri(new Bulunanlar<AraPar_Kasa> { sonucTipi = enAramaSonucu.hepsiSecildi,
            ParamsArama = (AraPar_Kasa)BazDbInfo.verDescNeAraniyor(neAraniyor.Kasa).fn_default_params_for_search() });

        Assert.Equal(50m, Assert.Single(((IEnumerable)rapor.vc_Islemler.SourceCollection).Cast<KassaHerekedi>()).Miktari);
        var (_, hucreler) = await Excele(rapor);
        Assert.Contains("50", hucreler);
    }

    [AvaloniaFact]
    public async Task Sales_and_expenses_opens_its_pivot_from_the_menu_and_exports_the_books_sales()
    {
        await veri.Veriler();
        var rapor = await Programda.MenudenAc<vmRapor_PIVOT>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_SalesAndExpenses);
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(rapor.fnHesapla));

        rapor.NETIJE = await vmRapor_BaseForPivot.fnHesapla(rapor.GecerliKomutHedefi, enAppPart.Hasabat_SalesAndExpenses);

        var (_, hucreler) = await Excele(rapor);
        Assert.Contains(veri.defter.Adi, hucreler);
        Assert.Contains(hucreler, h => h.Contains("37.5"));
    }

    [AvaloniaFact]
    public async Task The_pivots_calculate_button_on_the_local_copy_closes_its_wait_window()
    {
        await veri.Veriler();
        await Programda.MenudenAc<vmRapor_PIVOT>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_SalesAndExpenses);
        // Started on the local copy, the pivot computes nothing and leaves no result.
        OrtElz.isAppRun_Offline = true;
        try
        {
            Programda.Yazili<Button>(Programda.Gorunusi<ucRpr_PivotTable>(), b => b.Content, enYazilar.action_do_calculate)
                .RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Assert.True(await Programda.Bekle(() => !OrtElzNonStatic.Instance.IsAppBusy), "the wait window stayed open");
        }
        finally { OrtElz.isAppRun_Offline = false; }
    }

    [AvaloniaFact]
    public async Task Goods_received_from_a_customer_give_what_is_left_of_his_receipt()
    {
        await veri.Veriler();
        var (rapor, par) = await ReportGroupsTests.Ac<vmRapor_TEK_Par_Must_PrihodyndanGalan>(enAppPart.Hasabat_Musderi__CONTAINER,
            enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany, par => par.Id_Must = veri.musderi.Id);

        // Behind the check, as _fnHesapla_Inner runs it: the stock up to DateTime.MaxValue's day.
        rapor.NETIJE = await vmRapor_Base.fnHesapla(par, enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany);

        var satir = Assert.IsType<_rprUrun_OstatokStukda>(Assert.Single(rapor.NETIJE.NetijeSetirler));
        Assert.Equal((7m, 70m), (satir.jemiAmbarlarda, satir.toplam_parayla));
        var (_, hucreler) = await Excele(rapor);
        Assert.Contains("Suyt 1L", hucreler);
    }

    [AvaloniaFact]
    public async Task The_days_result_exports_its_sheets_named_by_plain_texts()
    {
        await veri.Veriler();
        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_BirGununNetijesi);
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(rapor.fnHesapla));

        rapor.NETIJE = await vmRapor_Base.fnHesapla(rapor.GecerliKomutHedefi, enAppPart.Hasabat_BirGununNetijesi);

        var (sayfalar, _) = await Excele(rapor);
        Assert.Contains("Invoice (All)", sayfalar);
    }
}
