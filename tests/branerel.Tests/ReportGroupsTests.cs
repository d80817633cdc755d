using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Is3.VMler;
using static LorvoZo.Cmds;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// One report of each remaining group through its part, as the main menu opens it (the stock report
/// is ReportsTests'), on invoices and cash made as the program makes them.
/// </summary>
public class ReportGroupsTests : YerliOrtam
{
    internal readonly Depo ambar = new() { Adi = "Ambar 1" };
    internal readonly Hesap defter = new() { Adi = "Kassa" };
    internal readonly Kontragent musderi = new() { Adi = "Aman", KoduTxt = "M1" };
    internal readonly Urun suyt = new() { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };

    /// <summary>
    /// Signs in; then, on credit, a purchase of 10 at 10 and a sale of 3 at the card's 12.5, and the
    /// customer paying 50 into the book and getting 20 back from it: made as the invoice and cash
    /// parts make them (Isl_Fatura / Isl_KasaIslemi, then their envelope), and saved as Isl_Zrf.Ekle
    /// saves them behind its licence check (Isl_Ortak.Ekle).
    /// </summary>
    internal async Task Veriler()
    {
        await Programda.GirisYap(this);
        await Kaydet(ambar); await Kaydet(defter); await Kaydet(musderi); await Kaydet(suyt);
        foreach (var (tip, sany, fiyat) in new[] { (enFatTipi.GIREN_SATINALINAN, 10m, 10m), (enFatTipi.CIKAN_SATILAN, 3m, 12.5m) })
            await FaturaKaydet(tip, defter, musderi, ambar, suyt, sany, fiyat);
        foreach (var (tip, miktar) in new[] { (enKasIslTipi.giren_Tolegden, 50m), (enKasIslTipi.cikan_Tolege, 20m) })
        {
            var kasa = Isl_KasaIslemi._fnYeniIslem();
            kasa.Tipi = tip.Degeri();
            (kasa.id_defter1, kasa.id_must1, kasa.Miktari) = (defter.Id, musderi.Id, miktar);
            Assert.True(Isl_Zrf.fnKasa_EkleOncesiKontrol(kasa, true).IsSuccess);
            var zarf = clsPreCheckZarf.fnConstructEnvelope(kasa);
            clsPreAssignZarf.doAssignTerminalInfo(zarf, OrtElz.terminalCur);
            await Kaydet(zarf);
        }
    }

    /// <summary>
    /// Opens the report from the main menu and sets its parameters; its calculation passes the
    /// report's own checks and stops at the licence check after them (no key verifies here).
    /// </summary>
    internal static async Task<(vmRapor_TEK, T)> Ac<T>(enAppPart grup, enAppPart tip, Action<T> ayarla) where T : vmRapor_Base
    {
        var rapor = await Programda.MenudenAc<vmRapor_TEK>(enAppPart.M04_Hasabat__CONTAINER, grup, tip);
        var par = Assert.IsType<T>(rapor.GecerliKomutHedefi);
        ayarla(par);
        InvoiceCashFlowTests.Lisansta(await Programda.Mesaji(rapor.fnHesapla));
        return (rapor, par);
    }

    /// <summary>Behind the check: the rows the report's calculation gave, set as vmRapor_Base.fnHesapla sets them.</summary>
    static List<S> Netije<S>(vmRapor_TEK rapor, List<S> satirlar, string ozet = null)
    {
        rapor.NETIJE = new vmRapor_Base._HesaplamaSonucu();
        rapor.NETIJE.fnSetNetije(satirlar, rapor.GecerliKomutHedefi, ozet);
        return rapor.NETIJE.NetijeSetirler.Cast<S>().ToList();
    }

    [AvaloniaFact]
    public async Task One_products_movements_give_its_stock_after_each_newest_first()
    {
        await Veriler();
        var (rapor, par) = await Ac<vmRapor_TEK_Par_Urun_1HarydynHereketleri>(enAppPart.Hasabat_Haryt__CONTAINER,
            enAppPart.Hasabat_Haryt_1HarydynHereketleri, par => par.Id_Urun = suyt.Id);

        var satirlar = Netije(rapor, await _rpr1HarydynHereketleri.fnHesapla(par));

        Assert.Equal(new[] { (Is3.Desc.enEtki.Subtract, 7m), (Is3.Desc.enEtki.Add, 10m) },
            satirlar.Select(bir => (bir.HareketDepoDurumunuNasilEtkiliyor, bir.DurumDeponunHarekettenSonra)));
    }

    [AvaloniaFact]
    public async Task A_customers_movements_give_the_balance_after_each_newest_first_from_invoices_and_cash()
    {
        await Veriler();
        var (rapor, par) = await Ac<vmRapor_TEK_Par_Must_Tek>(enAppPart.Hasabat_Musderi__CONTAINER,
            enAppPart.Hasabat_Musderi_BirMusderininHereketleri, par => { par.Id_Must = musderi.Id; par.fSenaGaramazdan = true; par.fnSetHesapId(defter.Id); });

        var satirlar = Netije(rapor, await _rprMust_HareketTek.fnHesapla(par));

        // Newest first. Owed to the customer: the purchase (10 x 10) and their payment of 50; owed by
        // them: the sale (3 x 12.5) and the 20 paid back to them (the cash type's description lowers
        // the customer, as Cevir2hareketTek maps cash rows).
        Assert.Equal(new[] { 92.5m, 112.5m, 62.5m, 100m }, satirlar.Select(bir => bir.DurumHarekettenSonra));
    }

    [Fact]
    public void An_operational_expense_split_off_a_customers_cash_leaves_the_customers_balance()
    {
        // As Isl_Zrf.Ekle splits it off: an expense with the customer on both sides, which changes no customer.
        var gider = new KassaHerekedi { Tipi = enKasIslTipi.cikan_Cykdajy.Degeri(), id_must1 = "m1", id_must2 = "m1", Miktari = 5m };

        Assert.Equal(Is3.Desc.enEtki.NoChange, gider.Cevir2hareketTek("m1", OrtElz.CouchNoId).etkisiMuste);
    }

    [AvaloniaFact]
    public async Task Income_and_expense_by_invoice_gives_a_sales_profit_over_its_purchase_price()
    {
        await Veriler();
        var (rapor, par) = await Ac<vmRapor_TEK_Par_GelirGider_FaturaBazinda>(enAppPart.Hasabat_GirdejiCykdajy__CONTAINER,
            enAppPart.Hasabat_GirdejiCykdajy_FakturaGora, par =>
            YerliDb.DoDatabaseJob(dCon => par.Fatlar = new Bulunanlar<AraPar_Fatura>().fnSetTekSecim(dCon.Table<Fatura>().ToList().Single(bir => bir.Tipi == enFatTipi.CIKAN_SATILAN.Degeri()).Id)));

        // The report's check filled its real parameters from the invoice; vmRapor_Base.fnHesapla passes its flag on.
        par.realPar.tryToCalcGirisWozwratsyz = par.tryToCalcGirisWozwratsyz;
        var hesap = _rprKarZarar_Kendisi.fnHesapla(par.realPar, false);
        var satir = Assert.Single(Netije(rapor, hesap.lstNetije, hesap.sluj_Netije_Yaziyla));

        Assert.Equal((3m, 30m, 37.5m, 7.5m), (satir.ortakMiktar, satir.toplamFiyat_Gelen, satir.toplamFiyat_Cikan, hesap.sluj_Netije_Parayla));
    }

    [AvaloniaFact]
    public async Task One_books_movements_give_its_cash_after_each_newest_first()
    {
        await Veriler();
        var (rapor, par) = await Ac<vmRapor_TEK_Par_Para_1DepderinHereketleri>(enAppPart.Hasabat_Pul__CONTAINER,
            enAppPart.Hasabat_PulBirDepderinHereketleri, par => par.parDepder = new Bulunanlar<AraPar_Depder>().fnSetTekSecim(defter.Id));

        var satirlar = Netije(rapor, _rpr1DepderinPulHereketleri.fnHesapla(par));

        var walyuta = Isl_Hesap.ver_id_defterWalyutasinin(defter.Id);
        Assert.Equal(new[] { YrdStrFormat.WalyutanyFormatla(30m, walyuta), YrdStrFormat.WalyutanyFormatla(50m, walyuta) },
            satirlar.Select(bir => bir.sluj_DurumHarekettenSonra));
    }
    [AvaloniaFact]
    public async Task The_errors_report_gives_a_sale_and_a_purchase_marked_invalid_their_own_short_type_names()
    {
        await Veriler();
        // Behind Isl_Zrf.YanlisOlarakIsaretle's licence check: each invoice's envelope marked as it marks it.
        List<string> zarflar = null;
        YerliDb.DoDatabaseJob(dCon => zarflar = dCon.Table<Fatura>().ToList().Select(bir => bir.sluj_babaZarfId).ToList());
        foreach (var id in zarflar)
        {
            var zarf = await LantafenServer.GetObjectById_FromServer<y_Zarf>(id);
            (zarf.StatusIsAktif, zarf.yln_bellik, zarf.yln_terminal) = (enStatusFatKasa.Yalnys.Degeri(), "yalnys", OrtElz.terminalCur.Id);
            Assert.True((await Isl_Ortak.Degistir(enAppPart.Faktura_Normal, zarf, true, new List<string> { Hint.Other_doMarkAsInvalid })).IsSuccess);
        }
        var (rapor, par) = await Ac<vmRapor_TEK_Par_Yanlislar>(enAppPart.Hasabat_Yalnyslar__CONTAINER, enAppPart.Hasabat_Yalnyslar, par => { });

        var satirlar = Netije(rapor, await _rprYanlislar.fnHesapla(par));

        Assert.Equal(new[] { enFatTipi.GIREN_SATINALINAN.FatTipi(), enFatTipi.CIKAN_SATILAN.FatTipi() }, satirlar.Select(bir => bir.sluj_Tipi));
    }
}
