/*
 * Each test signs in and drives a report as the main menu opens it. The stock report is tried
 * twice. Empty, its export and its calculation each refuse with a message and leave no result.
 * After a purchase of 10 and a sale of 3, its calculation passes its own checks and stops at the
 * licence check; the test then runs the stock calculation directly, sets the result as the base
 * does, and exports it. The last two tests cover a template that cannot be opened and a rate
 * history computed twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Is3;
using Obnero.Ortak;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Is3.VMler;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Reports through their parts, as the main menu opens them (see Programda for where the tests begin).
/// </summary>
public class ReportsTests : YerliOrtam
{
    [AvaloniaFact]
    public async Task The_stock_report_exports_nothing_before_it_is_calculated_and_is_not_calculated_without_its_products_chosen()
    {
        await Programda.GirisYap(this);
        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Haryt__CONTAINER, enAppPart.Hasabat_Haryt_Ostatok);

        // Nothing has been calculated yet, so the export gives its no-data message instead of
        // writing a file.
        Assert.Contains(klYazi.ToYazi(enYazilar.rpr_Excele_KayitEdilecekBilgiYok),
            await Programda.Mesaji(() => rapor.I_KomutIslet_Islet(enKomutIslet.Baska_ExceleExport)));
        // With no product chosen, the calculation's own check names the product search as the
        // thing to fill first.
        Assert.Contains(klYazi.ilkBilenSaylan(neAraniyor.Urun), await Programda.Mesaji(rapor.fnHesapla));

        // Both refusals leave the result unset.
        Assert.Null(rapor.NETIJE);
    }

    [AvaloniaFact]
    public async Task The_stock_report_gives_a_products_stock_from_its_invoices_and_exports_it_to_an_xlsx_file()
    {
        await Programda.GirisYap(this);
        var ambar = new Depo { Adi = "Ambar 1" };
        var defter = new Hesap { Adi = "Kassa" };
        var musderi = new Kontragent { Adi = "Aman", KoduTxt = "M1" };
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };
        await Kaydet(ambar); await Kaydet(defter); await Kaydet(musderi); await Kaydet(suyt);
        // A purchase of 10 and a sale of 3, made as the invoice part makes them (Isl_Fatura, then
        // their envelope) and saved as Isl_Zrf.Ekle saves them behind its licence check (Isl_Ortak.Ekle).
        foreach (var (tip, sany) in new[] { (enFatTipi.GIREN_SATINALINAN, 10m), (enFatTipi.CIKAN_SATILAN, 3m) })
            await FaturaKaydet(tip, defter, musderi, ambar, suyt, sany);
        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, enAppPart.Hasabat_Haryt__CONTAINER, enAppPart.Hasabat_Haryt_Ostatok);
        ((vmRapor_TEK_Par_Urun_Ostatok)rapor.GecerliKomutHedefi).Urunler = new Bulunanlar<AraPar_Urun>().fnSetTekSecim(suyt.Id);

        // Its checks pass; the licence check after them stays in force (no key verifies here).
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(rapor.fnHesapla));
        // Behind it, the stock report's calculation as vmRapor_Base.fnHesapla runs it for this report.
        var par = (vmRapor_TEK_Par_Urun_Ostatok)rapor.GecerliKomutHedefi;
        // The rows and summary text that fnHesaplamaBitti takes are read back from par.netije_lst
        // and par.netije_yaziyla below.
        par.fnHesaplamaBitti(_rprUrun_OstatokStukda.fnHesapla_UIden(par));
        rapor.NETIJE = new vmRapor_Base._HesaplamaSonucu();
        rapor.NETIJE.fnSetNetije(par.netije_lst, par, par.netije_yaziyla);
        var satir = Assert.IsType<_rprUrun_OstatokStukda>(Assert.Single(rapor.NETIJE.NetijeSetirler));
        // Buying 10 and selling 3 leaves 7, all in the one warehouse, so the total and that
        // warehouse's stock are both 7.
        Assert.Equal((7m, 7m), (satir.jemiAmbarlarda, satir.sluj_fnVerStokDurumunu(ambar.Id)));

        var (_, hucreler) = await ReportPartsTests.Excele(rapor);
        Assert.Contains("Suyt 1L", hucreler);
        // The stock of 7 appears in the export as the cell text "7".
        Assert.Contains("7", hucreler);
    }

    [AvaloniaFact]
    public async Task A_template_that_does_not_open_ends_the_reports_file_save_with_its_error()
    {
        await Programda.GirisYap(this);
        _IslemSonucu netije = null;

        // Three arbitrary bytes do not open as a template, so the save reports a message, and
        // netije, set inside the call, holds the failure.
        Assert.NotNull(await Programda.Mesaji(async () => netije = await OrtRpr.fnDosyayiKaydet(OrtRpr.verNewTemplate(), new byte[] { 1, 2, 3 }, new MemoryStream())));
        Assert.True(netije.IsFailure);
    }

    [AvaloniaFact]
    public async Task The_rate_history_report_run_twice_gives_the_rate_and_its_history_once_each_time()
    {
        await Programda.GirisYap(this);
        var usd = new Walyuta { Adi = "USD" };
        await Kaydet(usd);
        var id = BazDbInfo.Id_For_KursWalyuta(OrtElz.IdSluj.Walyuta, usd.Id);
        await Kaydet(new Kurs_Walyuta { Id = id, IdWalyuta_From = OrtElz.IdSluj.Walyuta, IdWalyuta_To = usd.Id, RateCurrent = 0.25m });
        // The cached rate is given a history of one earlier rate, 0.2.
        Kesh.Get.Tek<Kurs_Walyuta>(id).lst_tarih_bunun = new List<Kurs_Walyuta> { new Kurs_Walyuta { RateCurrent = 0.2m } };
        var par = new vmRapor_TEK_Par_PulWalyutaKursTarihi { IdKursWalyutaIstenen = id };

        // The first run's result is discarded. The second run must still give 0.25 then 0.2, with
        // nothing carried over from the first.
        vmRapor_TEK_Par_PulWalyutaKursTarihi.fnHesapla(par);
        Assert.Equal(new[] { 0.25m, 0.2m }, vmRapor_TEK_Par_PulWalyutaKursTarihi.fnHesapla(par).Select(k => k.RateCurrent));
    }
}
