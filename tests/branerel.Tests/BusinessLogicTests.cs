using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// Storage and business logic of 001_Is3's Islemler, on data each test makes in a fresh local
/// database.
/// </summary>
public class BusinessLogicTests : YerliOrtam
{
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
    Kontragent musderi = new Kontragent { Adi = "Aman" };
    Depo ambar = new Depo { Adi = "Ambar 1" };
    Urun suyt = new Urun { Adi = "Suyt 1L", temelSatisFiyati = 12.5m };

    async Task Kartlar()
    {
        await YerliServerDb();
        Terminali(enTerminalTipi.Admin);
        // With the cards, the database's general revise lock, one of the records a new database
        // starts with (their resource files are not in the first commit).
        await Kaydet(Belge(new Swerka_Gulp { Id = OrtElz.IdSluj.SwerkaGulp }), Belge(defter), Belge(musderi), Belge(ambar), Belge(suyt));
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
    /// lock, and the envelope is recorded as Kaydet says.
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
        var netije = zarf.lst_kasa != null ? clsPreCheckZarf.isEnough_hesapdaPara(zarf, false) : await clsPreCheckZarf.isEnough_depodaUrun(zarf, false, new List<string>());
        if (netije.IsSuccess) netije = clsSwerkaZarf.doControl(zarf);
        if (netije.IsSuccess) await Kaydet(Belge(zarf));
        return netije;
    }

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

    [Fact]
    public async Task An_invoice_saved_with_its_lines_changes_the_stock_and_the_customers_balance()
    {
        await Kartlar();

        Basarili(await Ekle(Faturasi(enFatTipi.GIREN_SATINALINAN, 10)));
        Basarili(await Ekle(Faturasi(enFatTipi.CIKAN_SATILAN, 3)));

        Assert.Equal(7m, YerliDbEnSon.fnHesapla_UrunOstatok(new List<string> { suyt.Id })[suyt.Id].sluj_fnVerStokDurumunu(ambar.Id));
        // A purchase is owed to the customer (+10 x 12.5), a sale on credit is owed by them (-3 x 12.5).
        Assert.Equal(125m - 37.5m, YerliDbEnSon.fnHesapla_MustOstatok(new List<string> { musderi.Id }, null)[musderi.Id].fnVerDurumu(defter.Id));
    }

    [Fact]
    public async Task A_cash_transaction_changes_the_books_balance()
    {
        await Kartlar();

        Basarili(await Ekle(Kasasi(enKasIslTipi.giren_Tolegden, 50)));
        Basarili(await Ekle(Kasasi(enKasIslTipi.cikan_Tolege, 20)));

        Assert.Equal(30m, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id)[defter.Id]);
    }

    [Fact]
    public async Task Paying_out_more_than_the_book_holds_is_refused_and_the_balance_stays()
    {
        await Kartlar();
        Basarili(await Ekle(Kasasi(enKasIslTipi.giren_Tolegden, 50)));

        var netije = await Ekle(Kasasi(enKasIslTipi.cikan_Tolege, 80));

        Assert.Contains(enYazilar.zarf_kasaYetersizPara.ToYazi(), netije.fnVerHataMesajini());
        Assert.Equal(50m, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id)[defter.Id]);
    }

    [Fact]
    public async Task A_cash_type_the_terminals_permissions_forbid_is_stopped_and_the_others_go_through()
    {
        await Kartlar();
        OrtElz.terminalCur.izinler_Kasa.ayrIzinKasaTipi.hs_yasakli.Add(enKasIslTipi.cikan_Cykdajy.Degeri());

        var netije = await Ekle(Kasasi(enKasIslTipi.cikan_Cykdajy, 5));

        Assert.Equal(enYazilar.zarf_izinYokTerminal_buTipKasaya.ToYazi(), netije.fnVerHataMesajini());
        Basarili(await Ekle(Kasasi(enKasIslTipi.giren_Tolegden, 5)));
        Assert.Equal(5m, YerliDbEnSon.fnHesapla_DefterOstatok(defter.Id)[defter.Id]);
    }
}
