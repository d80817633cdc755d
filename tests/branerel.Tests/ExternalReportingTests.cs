using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.ExternalReporting;
using Obnero.Ortak;
using Parquet.Serialization;
using Xunit;

namespace branerel.Tests;

/// <summary>
/// The external reports export (Obnero/ExternalReporting) of data made in a fresh local database.
/// </summary>
public class ExternalReportingTests : YerliOrtam
{
    // On the UI thread: the database's start and the export show the program's wait indicator through it.
    [AvaloniaFact]
    public async Task The_export_writes_the_cards_into_a_sqlite_file_and_a_parquet_file_a_table()
    {
        await YerliServerDb();
        await AdminGirsin();
        await Kaydet(new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m }); await Kaydet(new Kontragent { Adi = "Aman", KoduTxt = "M1" });
        var vm = new vmExportExternalReporting { DbPath = Path.Combine(OrtElz.YolDataStorage, "hasabat.db3") };

        await vm.fnDoExportToFile();

        using (var akim = File.OpenRead(Path.Combine(OrtElz.YolDataStorage, "hasabat_ProductSku.parquet")))
        {
            var urun = Assert.Single((await ParquetSerializer.DeserializeAsync<ProductSku>(akim)).Data);
            Assert.Equal(("S1", "Suyt 1L", 12.5m), (urun.code, urun.name, urun.price_base_sale));
        }
        using (var akim = File.OpenRead(Path.Combine(OrtElz.YolDataStorage, "hasabat_Counteragent.parquet")))
            // Beside the new database's built-in "no customer".
            Assert.Single((await ParquetSerializer.DeserializeAsync<Counteragent>(akim)).Data, bir => bir.name == "Aman");
        using var db = new SQLite.SQLiteConnection(vm.DbPath);
        Assert.Equal(1, db.ExecuteScalar<int>("select count(*) from " + db.GetMapping<ProductSku>().TableName));
    }
    // The distributor export of the product movement report (Zenvelix.Export) behind its licence check, as its button calls it.
    [AvaloniaFact]
    public async Task The_distributor_export_gives_two_customers_whose_city_differs_only_in_case_one_region()
    {
        await YerliServerDb();
        await AdminGirsin();
        var edara = new Edara { Adi = "Bolum", izinli_hesap = new Is3.Bulunanlar<Is3.AraPar_Depder>().fnSetTekSecim(OrtElz.IdSluj.Defter), izinli_depo = new Is3.Bulunanlar<Is3.AraPar_Ambar>().fnSetTekSecim(OrtElz.IdSluj.Depo) };
        await Kaydet(edara);
        await Kaydet(new Urun { Adi = "Suyt 1L", KoduTxt = "S1", lst_Barkodlar = ["4894220019272"] });
        await Kaydet(new Kontragent { Adi = "Aman", KoduTxt = "M1", zenvelix_adres_shaher = "Mary" });
        await Kaydet(new Kontragent { Adi = "Batyr", KoduTxt = "M2", zenvelix_adres_shaher = "MARY" });

        Assert.Equal(2, Eksport(edara, "REGIONS").Split('\n').Length);
    }

    [AvaloniaFact]
    public async Task The_distributor_export_writes_an_active_customer_of_a_sale_as_not_blocked()
    {
        await YerliServerDb();
        await AdminGirsin();
        var (defter, ambar, aman) = (new Hesap { Adi = "Kassa" }, new Depo { Adi = "Ambar 1" }, new Kontragent { Adi = "Aman", KoduTxt = "M1" });
        var suyt = new Urun { Adi = "Suyt 1L", KoduTxt = "S1", temelSatisFiyati = 12.5m, lst_Barkodlar = ["4894220019272"] };
        await Kaydet(defter); await Kaydet(ambar); await Kaydet(aman); await Kaydet(suyt);
        var edara = new Edara { Adi = "Bolum", izinli_hesap = new Is3.Bulunanlar<Is3.AraPar_Depder>().fnSetTekSecim(defter.Id), izinli_depo = new Is3.Bulunanlar<Is3.AraPar_Ambar>().fnSetTekSecim(ambar.Id) };
        await Kaydet(edara);
        await LocalDataTests.FaturaKaydet(enFatTipi.CIKAN_SATILAN, defter, aman, ambar, suyt, 2m);

        // CUST_BLOCKED, the seventh field.
        Assert.Equal("0", Eksport(edara, "CUSTOMERS").Split('~')[6]);
    }

    /// <summary>The text of the file named dosya in the distributor export for the department edara.</summary>
    static string Eksport(Edara edara, string dosya)
    {
        var netije = Zenvelix.Export.DoExport(new Is3.VMler.vmRapor_TEK_Par_Urun_MalAkisi { par_Zenvelix_Edara = edara.Id, par_Zenvelix_FileNameCode = "AB" });

        Assert.True(netije.IsSuccess, netije.ErrorMessage);
        var akim = (Stream)netije.Tag;
        akim.Position = 0;
        using var zip = new ZipArchive(akim);
        using var okay = new StreamReader(zip.GetEntry($"ZENVELIX_AB_{dosya}.TXT")!.Open());
        return okay.ReadToEnd();
    }
}
