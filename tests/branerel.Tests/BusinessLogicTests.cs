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
using Is3.JenerikExcelExport;
using Is3.VMler;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Storage and business logic of Is3's Islemler, on data each test makes in a fresh local
/// database.
/// </summary>
public class BusinessLogicTests : YerliOrtam
{
    // The tests that make a database run on the UI thread: a start shows the program's wait indicator through it.
    static string YeniDb() => Path.Combine(Path.GetTempPath(), "branerel_logic_" + System.Guid.NewGuid().ToString("N") + ".db");

    [Fact]
    public void A_row_is_stored_in_the_table_its_attribute_names_and_only_its_marked_columns()
    {
        using var dCon = new SQLite.SQLiteConnection(YeniDb());
        dCon.CreateTable<Obnero.Maps.aishTile>();

        dCon.Insert(new Obnero.Maps.aishTile { X = 3, Y = 4, Zoom = 5, Tile = new byte[] { 1 } });

        Assert.Equal(1, dCon.ExecuteScalar<int>("select count(*) from Tiles where X = 3 and Y = 4"));
        Assert.Equal(7, dCon.ExecuteScalar<int>("select count(*) from pragma_table_info('Tiles')"));
        Assert.Equal(5, dCon.Table<Obnero.Maps.aishTile>().First().Zoom);
    }

    Hesap defter = new Hesap { Adi = "Kassa" };
    Kontragent musderi = new Kontragent { Adi = "Aman", KoduTxt = "M1" };
    Depo ambar = new Depo { Adi = "Ambar 1" };
    Urun suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m };

    async Task Kartlar()
    {
        await YerliServerDb();
        await AdminGirsin();
        await Kaydet(defter); await Kaydet(musderi); await Kaydet(ambar); await Kaydet(suyt);
    }

    /// <summary>An invoice as the invoice part makes it (Isl_Fatura), its lines from the product card.</summary>
    Fatura Faturasi(enFatTipi tip, decimal sany)
    {
        var fat = Isl_Fatura._fnYeniFatura();
        fat.Tipi = tip.Degeri();
        fat.odemeTipi = enFatTipi_Odemenin.Veresiye.Degeri();
        fat.id_defter = defter.Id;
        fat.id_must1 = musderi.Id;
        fat.id_depo1 = ambar.Id;
        var kalem = Isl_Fatura.verUrunuBuOlcuyle(Kesh.Get.Kopyasi<Urun>(suyt.Id));
        kalem.ekOlcu_Sayisi = sany;
        fat.lstKalems.Add(kalem);
        return fat;
    }

    /// <summary>A cash transaction as the cash part makes it (Isl_KasaIslemi).</summary>
    KassaHerekedi Kasasi(enKasIslTipi tip, decimal miktar)
    {
        var kasa = Isl_KasaIslemi._fnYeniIslem();
        kasa.Tipi = tip.Degeri();
        kasa.id_defter1 = defter.Id;
        kasa.id_must1 = musderi.Id;
        kasa.Miktari = miktar;
        return kasa;
    }

    /// <summary>
    /// What Isl_Zrf.Ekle does to an envelope behind its first step, the licence check (which no key
    /// passes here), up to Isl_Ortak.Ekle: its checks of stock or of the book's money, the revise
    /// lock, and the envelope is saved as Isl_Zrf.Ekle saves it (Isl_Ortak.Ekle), the cache then
    /// read afresh as the invoice part does.
    /// </summary>
    static async Task<_IslemSonucu> Ekle(y_Zarf zarf)
    {
        clsPreAssignZarf.doAssignTerminalInfo(zarf, OrtElz.terminalCur);
        foreach (var fat in zarf.lst_fatura ?? new List<Fatura>())
        {
            clsPreAssignZarf.doAssign(fat);
            clsCalcZarf.fnInvoiceSum(fat);
            Assert.True(clsPreCheckZarf.fnInvoice_Basic(fat, false).IsSuccess);
        }
        var netije = zarf.sluj_isInvoiceTx ? await clsPreCheckZarf.isEnough_depodaUrun(zarf, false, new List<string>()) : clsPreCheckZarf.isEnough_hesapdaPara(zarf, false);
        if (netije.IsSuccess) netije = clsSwerkaZarf.doControl(zarf);
        if (netije.IsSuccess) netije = await Isl_Ortak.Ekle(enAppPart.Faktura_Normal, zarf, false, new List<string>());
        await Kesh.doRefreshCache();
        return netije;
    }

    /// <summary>What the licence check answers where no key verifies (with or without an install id).</summary>
    static string[] Lisansda => new[] { enYazilar.licensekey_error_syntheticIDisBlank.ToYazi(), enYazilar.licensekey_msg_unlockKeyIsAbsentForPeriod.ToYazi() };

    static void Basarili(_IslemSonucu netije) => Assert.True(netije.IsSuccess, netije.fnVerHataMesajini());

    /// <summary>The invoice part's way to an envelope (clsPreCheckZarf), then Ekle.</summary>
    static async Task<_IslemSonucu> Ekle(Fatura fat)
    {
        var zarf = await clsPreCheckZarf.fnConstructEnvelope(new List<Fatura> { fat }, false, false, null);
        Assert.True(zarf.IsSuccess, zarf.ErrorMessage);
        return await Ekle(zarf.fnGetTag<y_Zarf>());
    }

    /// <summary>The cash part's way (vmKasa: its check, then an envelope of one transaction), then Ekle.</summary>
    static async Task<_IslemSonucu> Ekle(KassaHerekedi kasa)
    {
        var netije = Isl_Zrf.fnKasa_EkleOncesiKontrol(kasa, true);
        return netije.IsFailure ? netije : await Ekle(clsPreCheckZarf.fnConstructEnvelope(kasa));
    }

    [AvaloniaFact]
    public async Task An_invoice_saved_with_its_lines_changes_the_stock_and_the_customers_balance()
    {
        await Kartlar();
        // The program's save stops first at the licence check; the test goes on behind it (Ekle).
        Assert.Contains((await Isl_Zrf.Ekle(enAppPart.Faktura_Normal, new y_Zarf(), OrtElz.terminalCur, new List<string>())).fnVerHataMesajini(), Lisansda);

        Basarili(await Ekle(Faturasi(enFatTipi.GIREN_SATINALINAN, 10)));
        Basarili(await Ekle(Faturasi(enFatTipi.CIKAN_SATILAN, 3)));

        Assert.Equal(7m, YerliDbEnSon.fnHesapla_UrunOstatok(new List<string> { suyt.Id })[suyt.Id].sluj_fnVerStokDurumunu(ambar.Id));
        // A purchase is owed to the customer (+10 x 12.5), a sale on credit is owed by them (-3 x 12.5).
        Assert.Equal(125m - 37.5m, YerliDbEnSon.fnHesapla_MustOstatok(new List<string> { musderi.Id }, null)[musderi.Id].fnVerDurumu(defter.Id));
    }

    [AvaloniaFact]
    public async Task A_product_that_may_not_go_negative_is_not_sold_beyond_its_stock_in_the_warehouse()
    {
        suyt.isEksiyeGidebilir = false;
        await Kartlar();
        Basarili(await Ekle(Faturasi(enFatTipi.GIREN_SATINALINAN, 2)));

        var netije = await Ekle(Faturasi(enFatTipi.CIKAN_SATILAN, 3));

        Assert.Equal(enYazilar.zarf_fatYetersizUrun.ToYazi(), netije.fnVerHataMesajini());
        Basarili(await Ekle(Faturasi(enFatTipi.CIKAN_SATILAN, 2)));
        Assert.Equal(0m, YerliDbEnSon.fnHesapla_UrunOstatok(new List<string> { suyt.Id })[suyt.Id].sluj_fnVerStokDurumunu(ambar.Id));
    }

    [AvaloniaFact]
    public async Task A_cash_transaction_changes_the_books_balance()
    {
        await Kartlar();

        Basarili(await Ekle(Kasasi(enKasIslTipi.giren_Tolegden, 50)));
        Basarili(await Ekle(Kasasi(enKasIslTipi.cikan_Tolege, 20)));

        Assert.Equal(30m, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id)[defter.Id]);
    }

    [AvaloniaFact]
    public async Task Paying_out_more_than_the_book_holds_is_refused_and_the_balance_stays()
    {
        await Kartlar();
        Basarili(await Ekle(Kasasi(enKasIslTipi.giren_Tolegden, 50)));

        var netije = await Ekle(Kasasi(enKasIslTipi.cikan_Tolege, 80));

        Assert.Contains(enYazilar.zarf_kasaYetersizPara.ToYazi(), netije.fnVerHataMesajini());
        Assert.Equal(50m, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id)[defter.Id]);
    }

    [AvaloniaFact]
    public async Task The_envelopes_funds_check_refuses_paying_out_more_than_the_book_holds()
    {
        await Kartlar();
        Basarili(await Ekle(Kasasi(enKasIslTipi.giren_Tolegden, 50)));

        Basarili(clsYeterliVarmiZarf.fnHesapdaPara(clsPreCheckZarf.fnConstructEnvelope(Kasasi(enKasIslTipi.giren_Tolegden, 10)), false));
        Assert.Contains(enYazilar.zarf_kasaYetersizPara.ToYazi(),
            clsYeterliVarmiZarf.fnHesapdaPara(clsPreCheckZarf.fnConstructEnvelope(Kasasi(enKasIslTipi.cikan_Tolege, 80)), false).fnVerHataMesajini());
    }

    [AvaloniaFact]
    public async Task A_cash_type_the_terminals_permissions_forbid_is_stopped_and_the_others_go_through()
    {
        await Kartlar();
        OrtElz.terminalCur.izinler_Kasa.ayrIzinKasaTipi.hs_yasakli.Add(enKasIslTipi.cikan_Cykdajy.Degeri());

        var netije = await Ekle(Kasasi(enKasIslTipi.cikan_Cykdajy, 5));

        Assert.Equal(enYazilar.zarf_izinYokTerminal_buTipKasaya.ToYazi(), netije.fnVerHataMesajini());
        Basarili(await Ekle(Kasasi(enKasIslTipi.giren_Tolegden, 5)));
        Assert.Equal(5m, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id)[defter.Id]);
    }

    [AvaloniaFact]
    public async Task The_current_stock_report_gives_each_warehouses_stock_and_their_total_now_and_as_of_a_date()
    {
        await Kartlar();
        var ambar2 = new Depo { Adi = "Ambar 2" };
        await Kaydet(ambar2);
        Basarili(await Ekle(Faturasi(enFatTipi.GIREN_SATINALINAN, 10)));
        var gecis = Faturasi(enFatTipi.DEPOLARARASI, 4);
        gecis.id_depo2 = ambar2.Id;
        Basarili(await Ekle(gecis));

        // The stock report's engine, as vmRapor_Base runs it behind the licence check of vmRapor_TEK:
        // now (from the balance table) and as of a date (from the movements).
        var par = new vmRapor_TEK_Par_Urun_Ostatok { Urunler = new Bulunanlar<AraPar_Urun>().fnSetTekSecim(suyt.Id) };
        var simdi = Assert.Single(_rprUrun_OstatokStukda.fnHesapla_UIden(par));
        par.fSonDurumuHesapla = false;
        par.Tarih = System.DateTime.Now;
        var tarihde = Assert.Single(_rprUrun_OstatokStukda.fnHesapla_UIden(par));

        foreach (var satir in new[] { simdi, tarihde })
        {
            Assert.Equal(6m, satir.sluj_fnVerStokDurumunu(ambar.Id));
            Assert.Equal(4m, satir.sluj_fnVerStokDurumunu(ambar2.Id));
            Assert.Equal(10m, satir.jemiAmbarlarda);
        }
    }

    [AvaloniaFact]
    public async Task Marking_an_invoice_invalid_needs_the_terminals_permission_and_with_it_still_stops_at_the_licence_check()
    {
        await Kartlar();
        Basarili(await Ekle(Faturasi(enFatTipi.GIREN_SATINALINAN, 10)));
        string idZarf = null;
        YerliDb.DoDatabaseJob(dCon => idZarf = dCon.Table<Fatura>().First().sluj_babaZarfId);

        OrtElz.terminalCur.izinler_Genel.Fatura = true;
        OrtElz.terminalCur.izinler_Fatura.izin_YanlisOlarakIsaretleyebilir = false;
        var yasak = await Isl_Zrf.YanlisOlarakIsaretle(enAppPart.Faktura_Normal, idZarf, "yalnys", new List<string>());
        OrtElz.terminalCur.izinler_Fatura.izin_YanlisOlarakIsaretleyebilir = true;
        var izinli = await Isl_Zrf.YanlisOlarakIsaretle(enAppPart.Faktura_Normal, idZarf, "yalnys", new List<string>());

        Assert.Equal(enYazilar.zarf_fatYanlisIsaretlemeyeIzninizYok.ToYazi(), yasak.fnVerHataMesajini());
        Assert.Contains(izinli.fnVerHataMesajini(), Lisansda);
        Assert.Equal(10m, YerliDbEnSon.fnHesapla_UrunOstatok(new List<string> { suyt.Id })[suyt.Id].jemiAmbarlarda);
    }

    [AvaloniaFact]
    public async Task A_product_list_exported_to_xlsx_and_imported_back_holds_the_same_products()
    {
        await YerliServerDb();
        await AdminGirsin();
        var sany = new Olcu_Birimi { Adi = "sany" };
        await Kaydet(sany);
        var urunler = new[]
        {
            new Urun { Adi = "Suyt 1L", KoduTxt = "S1", OlcuBirimi = sany.Id, temelSatisFiyati = 12.5m, temelAlisFiyati = 10m, OzelKod1 = "sut" },
            new Urun { Adi = "Çaý 100g", KoduTxt = "C2", OlcuBirimi = sany.Id, temelSatisFiyati = 30m, lst_Barkodlar = new() { "4820000000017" } },
        };
        await Kaydet(urunler[0]); await Kaydet(urunler[1]);
        var dosya = Path.Combine(OrtElz.YolDataStorage, System.Guid.NewGuid() + ".xlsx");

        // vmImpExp_Urun.fnDoExportToFile behind its product search and save dialogs.
        var rapor = new TekExcelRaporu<Urun>(1, 1, true);
        foreach (var sutun in _ImportExportAyari.fnVerAyarUrunIcin().lst_sutuns.Where(bir => bir.bilgiExportEdici != null))
            rapor.fnEkleBilgiOkuyucu(sutun.Name, null, sutun.bilgiExportEdici, sutun.dataFormat);
        using (var yaz = File.Create(dosya))
            Basarili(Helper_Epp.fnYazRaporuSyncfusion(rapor, yaz, Kesh.Core.ver_LST_yi<Urun>()));
        // The import, with the file chosen in its open dialog.
        var platforma = OrtElz.OnZalsafenPlatform;
        OrtElz.OnZalsafenPlatform = DosyaSecilen.Bilen(platforma, dosya);
        try
        {
            var netije = await vmImpExp_Urun.fnDo_ReadFromFile_Inner();

            Basarili(netije);
            Assert.Equal(urunler.Select(bir => (bir.KoduTxt, bir.Adi, bir.OlcuBirimi, bir.temelSatisFiyati, bir.temelAlisFiyati, bir.OzelKod1, string.Join(";", bir.lst_Barkodlar))),
                netije.fnGetTag<List<Urun>>().Select(bir => (bir.KoduTxt, bir.Adi, bir.OlcuBirimi, bir.temelSatisFiyati, bir.temelAlisFiyati, bir.OzelKod1, string.Join(";", bir.lst_Barkodlar))));
        }
        finally { OrtElz.OnZalsafenPlatform = platforma; }
    }
}

/// <summary>
/// The program's platform services, but with the given file chosen in its open-file and save-file
/// dialogs (no user picks one here).
/// </summary>
public class DosyaSecilen : System.Reflection.DispatchProxy
{
    I_PlatformZalsafen asil;
    string dosya;

    public static I_PlatformZalsafen Bilen(I_PlatformZalsafen asil, string dosya)
    {
        var bu = Create<I_PlatformZalsafen, DosyaSecilen>();
        ((DosyaSecilen)(object)bu).asil = asil;
        ((DosyaSecilen)(object)bu).dosya = dosya;
        return bu;
    }

    /// <summary>Runs the job with the file pickers answering the file, then puts the platform back and deletes the file.</summary>
    public static async Task Secilende(string dosya, System.Func<Task> bunu)
    {
        var platforma = OrtElz.OnZalsafenPlatform;
        OrtElz.OnZalsafenPlatform = Bilen(platforma, dosya);
        try { await bunu(); }
        finally { OrtElz.OnZalsafenPlatform = platforma; File.Delete(dosya); }
    }

    protected override object Invoke(System.Reflection.MethodInfo yol, object[] parametreler) =>
        yol.Name is nameof(I_PlatformZalsafen.VerDosyaAdini_OpenIcin_Generic) or nameof(I_PlatformZalsafen.VerDosyaAdini_SaveIcin_Generic)
            ? Task.FromResult(new AvaCommon.lantafenStorageItem((Avalonia.Platform.Storage.IStorageFile)System.Activator.CreateInstance(
                typeof(Avalonia.Platform.Storage.IStorageFile).Assembly.GetType("Avalonia.Platform.Storage.FileIO.BclStorageFile"), new FileInfo(dosya))))
            : yol.Invoke(asil, parametreler);
}
