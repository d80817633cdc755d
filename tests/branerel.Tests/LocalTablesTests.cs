using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using LANTAFEN;
using Obnero.Ortak;
using Obnero.Ortak.Arama;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The screens that read the local database's own tables (written as the changes come in,
/// Kesh.fnWrite2LocalDb): the touch invoice's product tiles, the events of the audit report, the
/// drafts of the draft list and search, the orders to prepare, and the product card's sales.
/// </summary>
public class LocalTablesTests : YerliOrtam
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test saves its own fresh cards.
    /// </summary>
    readonly Depo ambar = new() { Adi = "Ambar 1" };
    readonly Hesap defter = new() { Adi = "Kassa" };
    readonly Kontragent musderi = new() { Adi = "Aman", KoduTxt = "M1" };
    readonly Urun suyt = new() { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
    readonly Urun cay = new() { Adi = "Cay 100g", KoduTxt = "C2", temelSatisFiyati = 30m };

    static void Lisansta(string mesaj) => InvoiceCashFlowTests.Lisansta(mesaj);

    [AvaloniaFact]
    public async Task The_touch_invoice_shows_the_saved_products_as_tiles_and_a_tap_adds_one_to_the_invoice()
    {
        await Programda.GirisYap(this);
        await Kaydet(suyt); await Kaydet(cay);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Dokunmatik>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Dokunmatik);
        var kafeller = UiUtils.fnGet_TopmostAppPartHolder().GetLogicalDescendants().OfType<bskUc_AraDokunmatikUrun>()
            .Single(bir => bir.DataContext == fatura).FindControl<ListBox>("lb_urunler");
        List<Button> Kafeller() => kafeller.GetVisualDescendants().OfType<Button>().ToList();

        Assert.True(await Programda.Bekle(() => Kafeller().Count == 2), "tiles: " + Kafeller().Count);
        // Each tile's Tag holds a product Id. cay's tile comes first although it was saved second,
        // so index 1 below is suyt's.
        Assert.Equal(new[] { cay.Id, suyt.Id }, Kafeller().Select(OrtElz.FromTag<string>));
        Kafeller()[1].RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

        // The tap adds the line asynchronously, so the test waits for it before checking.
        Assert.True(await Programda.Bekle(() => fatura.gecerliObje.sluj_kalems_normal.Any()));
        Assert.Equal(new[] { suyt.Id }, fatura.gecerliObje.sluj_kalems_normal.Select(k => k.Id_Urun));
    }

    [AvaloniaFact]
    public async Task The_audit_report_lists_the_events_of_the_saved_cards_found_in_the_event_search()
    {
        await Programda.GirisYap(this);
        await Kaydet(musderi); await Kaydet(suyt);
        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Audit);
        var par = Assert.IsType<vmRapor_TEK_Par_Waka>(rapor.GecerliKomutHedefi);
        // The report's event chooser (bskUc_SelectMultipleIds) runs the event search; all its rows are marked.
        await InvoiceCashFlowTests.Aramada(Helper_Arama.fnBasitAramaYap(neAraniyor.waka, true).NetijeyleDo(gzl => par.parWakalar = (Bulunanlar<AraPar_Waka>)gzl),
            (arama, satirlar, _) => arama.lst_isaretliler = satirlar.Select(bir => bir.Id).ToList());

        Lisansta(await Programda.Mesaji(rapor.fnHesapla));
        // Behind the check, the audit report's calculation as vmRapor_Base.fnHesapla runs it.
        var idler = par.parWakalar.GenelSonucListesi;
        var satirlar = new List<AramaNetije_TekSatir>();
        YerliDb.DoDatabaseJob(ses => satirlar.AddRange(BazDbInfo.verDescNeAraniyor(neAraniyor.waka)
            .fnAramaNetije_fromListe(ses.Table<YerliDb.KayitliWaka>().ToList().Where(bir => idler.Contains(bir.IdInCouchDb)).ToList())));

        var eklenen = BazDbInfo.fnFriendlyWakaOlayTipi(enWakaTipi.ekd_added.Degeri());
        // Only "added" events are compared. The card name is the part of Ek3 before the first
        // NOKTA, and sorting makes the save order irrelevant.
        Assert.Equal(new[] { "Aman", "Suyt 1L" }, satirlar.Where(bir => bir.Adi == eklenen).Select(bir => bir.Ek3.Split(OrtElz.NOKTA)[0]).OrderBy(bir => bir));
    }

    [AvaloniaFact]
    public async Task A_draft_sent_from_the_touch_invoice_is_found_in_the_draft_search_and_listed_by_the_draft_list_report()
    {
        await Programda.GirisYap(this);
        await Kaydet(ambar); await Kaydet(defter); await Kaydet(musderi); await Kaydet(suyt);
        var fatura = await Programda.MenudenAc<vmFatura_Dummy_Dokunmatik>(enAppPart.M01_Faktura__CONTAINER, enAppPart.Faktura_Dokunmatik);
        var fat = fatura.gecerliObje;
        fat.Tipi = enFatTipi.CIKAN_SATILAN.Degeri();
        (fat.id_must1, fat.id_defter, fat.id_depo1) = (musderi.Id, defter.Id, ambar.Id);
        await fatura.UrunEkle_Aramadan(suyt.Id, silinenleriGelsinmi: false, del360Check: true);
        // The draft upload asks which terminal gets the draft (no rule names one): this one.
        await InvoiceCashFlowTests.Aramada(fatura.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_Upload),
            (_, satirlar, tablo) => tablo.SelectedItem = satirlar.Single(bir => bir.Id == OrtElz.terminalCur.Id));

        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Haryt__CONTAINER, enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy);
        var par = Assert.IsType<vmRapor_TEK_Par_Urun_GaralamaFaturaListesi>(rapor.GecerliKomutHedefi);
        await InvoiceCashFlowTests.Aramada(par.I_KomutIslet_Islet(enKomutIslet.Ara_Fatura), (_, satirlar, tablo) => tablo.SelectedItem = satirlar.Single());

        Lisansta(await Programda.Mesaji(rapor.fnHesapla));
        // Behind the check, the report's calculation as vmRapor_Base.fnHesapla runs it.
        var taslak = Assert.Single(await vmRapor_TEK_Par_Urun_GaralamaFaturaListesi.fnHesapla(par));
        // One unit of suyt at its base price of 12.5 makes the draft total 12.5.
        Assert.Equal((musderi.Id, 12.5m), (taslak.id_must1, taslak.ToplamPara));
    }

    [AvaloniaFact]
    public async Task Two_sale_invoices_of_a_product_prepared_by_this_terminal_are_listed_on_the_order_preparation_screen()
    {
        await Programda.GirisYap(this);
        // This is set before saving so that the stored card names this terminal as the one that
        // prepares it.
        suyt.hazirlansinBuTerminalTarafindan = OrtElz.terminalCur.Id;
        await Kaydet(ambar); await Kaydet(defter); await Kaydet(musderi); await Kaydet(suyt);
        // The purchase of 10 stocks the product. Only the two sales become orders to prepare.
        foreach (var (tip, sany) in new[] { (enFatTipi.GIREN_SATINALINAN, 10m), (enFatTipi.CIKAN_SATILAN, 1m), (enFatTipi.CIKAN_SATILAN, 2m) })
            await FaturaKaydet(tip, defter, musderi, ambar, suyt, sany);

        var ekran = await Programda.MenudenAc<vmBuyrukUrunHazirla>(enAppPart.M06_Basga__CONTAINER, enAppPart.Basga_BuyrukUrunHazirla);

        // The orders come out in reverse of the order the invoices were saved: 2 first, then 1.
        Assert.Equal(new[] { (suyt.Id, 2m), (suyt.Id, 1m) },
            ekran.oc_buyruklar.Select(bir => (bir.sluj_Buyruk.kalemBuyrugun.Id_Urun, bir.sluj_Buyruk.kalemBuyrugun.ekOlcu_Sayisi)));
        // With no column choice saved yet, the list shows all its columns.
        var tablo = UiUtils.fnGet_TopmostAppPartHolder().GetLogicalDescendants().OfType<ucBuyrukUrunHazirla>().Single().FindControl<DataGrid>("grdBu");
        Assert.All(tablo.Columns, sutun => Assert.True(sutun.IsVisible));

        // The screen polls the orders every 30 s while the program runs; the next test is a new start without it.
        var zamanlayicilar = (List<DispatcherTimer>)typeof(Dispatcher).GetField("_timers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Dispatcher.UIThread);
        // Exactly one timer must belong to the screen. Stopping it keeps its ticks out of later
        // tests.
        Assert.Single(zamanlayicilar.ToList(), z => (typeof(DispatcherTimer).GetField("Tick", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(z) as System.EventHandler)?.Target is ucBuyrukUrunHazirla).Stop();
    }

    [AvaloniaFact]
    public async Task The_product_cards_most_expensive_sales_of_today_list_a_sale_made_today()
    {
        await Programda.GirisYap(this);
        await Kaydet(ambar); await Kaydet(defter); await Kaydet(musderi); await Kaydet(suyt);
        await FaturaKaydet(enFatTipi.CIKAN_SATILAN, defter, musderi, ambar, suyt, 2m);  // stamped now

        // "Today" picked on the card's link, the range as ucUrun.Tiklandi_YukleSatislari_enPahaly hands it on.
        var satislar = await YerliDb.GetBy.fnYukleMalAkislari(suyt.Id, new LorvoZo.clsWhichProductFlows
            { StartDate = System.DateTime.Today.toTarihBas(), EndDate = System.DateTime.Today.toTarihSon(), FlowType = LorvoZo.enWhichProductFlow.Sale_MostExpensive.Degeri() });
        // Only the one sale is returned, with its quantity of 2.
        Assert.Equal(2m, Assert.Single(satislar.fnGetTag<List<vwHarytHereketi>>()).ekOlcu_Sayisi);
    }
}
