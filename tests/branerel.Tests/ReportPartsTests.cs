using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The report parts with a view of their own (the invoice list, the money flows, the sales and
/// expenses pivot) and two reports' faults, opened from the main menu on ReportGroupsTests' invoices
/// and cash; each stops at the licence check, and behind it computes and exports its .xlsx.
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

    [AvaloniaFact]
    public async Task The_invoice_list_opens_from_the_menu_lists_the_saved_invoices_and_exports_them()
    {
        await veri.Veriler();
        var rapor = await Programda.MenudenAc<vmRapor_Faturalar>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Haryt__CONTAINER, enAppPart.Hasabat_Haryt_FakturalarynSanawy);
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(() => rapor.I_KomutIslet_Islet(enKomutIslet._Ara_Generic)));

        // Behind it: the search's choice of all with its default parameters, the sales (as the day report's link hands it on).
        await rapor.fnBulunduFaturalar(new Bulunanlar<AraPar_Fatura> { sonucTipi = enAramaSonucu.hepsiSecildi,
            ParamsArama = (AraPar_Fatura)BazDbInfo.verDescNeAraniyor(neAraniyor.Fatura).fn_default_params_for_search() });

        Assert.Equal(37.5m, Assert.Single(((IEnumerable)rapor.vc_Islemler.SourceCollection).Cast<Fatura>()).ToplamPara);
        var (_, hucreler) = await Excele(rapor);
        Assert.Contains("37.5", hucreler);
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
