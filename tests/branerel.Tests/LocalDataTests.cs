using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Is3;
using Is3.Islemler;
using Is3.POS;
using Is3.Tipler;
using Obnero.Ortak;
using Xunit;

// The program keeps its state (data folder, open database, terminal) in statics, as a single
// desktop app does; tests that set it must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace branerel.Tests;

/// <summary>
/// The program's data folder (one for the test run, in a temp folder, as the program has one), and
/// in it a fresh local database for each test, set the way the program sets them; what a test
/// changed is put back when it ends.
/// </summary>
public class YerliOrtam : IDisposable
{
    static readonly string papka = Directory.CreateTempSubdirectory("branerel_").FullName;
    readonly string eskiYol = OrtElz.YolDataStorage;
    readonly InfoOnemli eskiDb = Kesh.nfoDbUniqueId;
    readonly YerliAyar.kayitli_CouchBag eskiBag = Helper_Couch.bagBu;
    readonly Terminal eskiTerminal = OrtElz.terminalCur;

    static YerliOrtam()
    {
        // What the program's start does before any part opens: its texts, serializers and the
        // folders of its data folder.
        OrtElz.YolDataStorage = papka;
        if (Is3.Dil._klYazi_Inner.AllLanguages == null) LANTAFEN.Startup.Initialize_TheApp();
        Directory.CreateDirectory(Yollar.YerliServerPapkasy);
        Directory.CreateDirectory(Yollar.PosBilgiler);
        // The couch server stand-in keeps its databases there too.
        Environment.SetEnvironmentVariable("COUCHLITE_DATA", papka);
    }

    public YerliOrtam()
    {
        OrtElz.YolDataStorage = papka;
        Kesh.nfoDbUniqueId = new InfoOnemli();
        // Each test starts as the program does: nobody signed in yet.
        OrtElz.sessionCur = null;
        OrtElz.terminalCur = null;
        OrtElz.wasLoggedInSuccessfully = false;
    }

    /// <summary>
    /// A new database of the local server (an empty host names it), chosen as the program's
    /// connection: made empty, then checked and filled as a start does it (IcinCouchDb._fnDb_InitialCheck
    /// writes the design documents, the built-in records and the info document into an empty
    /// database), then the cache read afresh from it (vmBagSec).
    /// </summary>
    public async Task<YerliAyar.kayitli_CouchBag> YerliServerDb()
    {
        var bag = new YerliAyar.kayitli_CouchBag { HostComputer = OrtElz.BOSH, DbName = "db" + Guid.NewGuid().ToString("N") };
        Assert.True((await YerliServer.Write.tryDbCreate(bag.DbName)).IsSuccess);
        var netije = await IcinCouchDb._fnDb_InitialCheck(bag, false);
        Assert.True(netije.IsSuccess, netije.ErrorMessage);
        Helper_Couch.bagBu = bag;
        netije = await Kesh.doRefreshCache(true);
        Assert.True(netije.IsSuccess, netije.ErrorMessage);
        return bag;
    }

    /// <summary>Signs in as the login screen does (clSessionControl.fnSessionOpen): the new database's admin terminal, its password empty.</summary>
    public static async Task AdminGirsin()
    {
        var admin = HelperJson.DerinKopyaJson(Kesh.Get.Tek<Terminal>(OrtElz.IdSluj.Terminal));
        Assert.Equal(enSessionNetije.AllCorrect, await clSessionControl.fnSessionOpen(admin, OrtElz.BOSH, false));
    }

    /// <summary>A record saved as the program saves a card (Isl_Ortak.Ekle: its id, change info, history entry, encrypted), then in the cache.</summary>
    public static async Task Kaydet<T>(T kart) where T : _TemelObje_02_Id
    {
        var netije = await Isl_Ortak.Ekle(enAppPart.__ENUST, kart);
        Assert.True(netije.IsSuccess, netije.fnVerHataMesajini());
    }

    /// <summary>
    /// A credit invoice of one product, made as the invoice part makes it (Isl_Fatura, then its
    /// envelope) and saved as Isl_Zrf.Ekle saves it behind its licence check (Isl_Ortak.Ekle); without
    /// a price the line keeps the card's.
    /// </summary>
    public static async Task FaturaKaydet(enFatTipi tip, Hesap defter, Kontragent musderi, Depo ambar, Urun urun, decimal sany, decimal? fiyat = null)
    {
        var fat = Isl_Fatura._fnYeniFatura();
        fat.Tipi = tip.Degeri();
        fat.odemeTipi = enFatTipi_Odemenin.Veresiye.Degeri();
        (fat.id_defter, fat.id_must1, fat.id_depo1) = (defter.Id, musderi.Id, ambar.Id);
        var kalem = Isl_Fatura.verUrunuBuOlcuyle(Kesh.Get.Kopyasi<Urun>(urun.Id));
        kalem.ekOlcu_Sayisi = sany;
        if (fiyat != null) kalem.esasOlc_FiyatBiri_Iskosuz = fiyat.Value;
        fat.lstKalems.Add(kalem);
        var zarf = await clsPreCheckZarf.fnConstructEnvelope(new List<Fatura> { fat }, false, false, null);
        Assert.True(zarf.IsSuccess, zarf.ErrorMessage);
        clsPreAssignZarf.doAssignTerminalInfo(zarf.fnGetTag<y_Zarf>(), OrtElz.terminalCur);
        clsPreAssignZarf.doAssign(fat);
        clsCalcZarf.fnInvoiceSum(fat);
        await Kaydet(zarf.fnGetTag<y_Zarf>());
    }

    public void Dispose()
    {
        OrtElz.YolDataStorage = eskiYol;
        Kesh.nfoDbUniqueId = eskiDb;
        Helper_Couch.bagBu = eskiBag;
        OrtElz.terminalCur = eskiTerminal;
    }
}

/// <summary>
/// Is3's core: the local database, the local replication server and the receipt printer.
/// </summary>
public class LocalDataTests : YerliOrtam
{
    [Fact]
    public void A_setting_saved_to_the_local_database_is_read_back_from_its_file_in_the_data_folder()
    {
        YerliDb.Do_SingleRowSetting.Set("sonFatura", "T1", "42");
        YerliDb.Do_SingleRowSetting.Set("sonFatura", "T2", "7");

        Assert.Equal("42", YerliDb.Do_SingleRowSetting.Get("sonFatura", "T1"));
        Assert.Equal(OrtElz.BOSH, YerliDb.Do_SingleRowSetting.Get("sonFatura", "T3"));
        Assert.True(YerliDb.Misc.isVarDb(Kesh.nfoDbUniqueId.dbIdentity));
        Assert.Equal(OrtElz.YolDataStorage, Path.GetDirectoryName(YerliDb.Misc.getDbFullPath(Kesh.nfoDbUniqueId.dbIdentity)));
    }

    [Fact]
    public async Task Deleting_the_local_database_waits_for_the_database_job_running_on_it()
    {
        using var girdi = new ManualResetEventSlim();
        using var bitsin = new ManualResetEventSlim();
        var isi = Task.Run(() => YerliDb.DoDatabaseJob(dCon => { girdi.Set(); bitsin.Wait(); dCon.ExecuteScalar<int>("SELECT 1"); }));
        girdi.Wait();
        var sil = Task.Run(() => YerliDb.Misc.deleteTheLocalDatabase(Kesh.nfoDbUniqueId.dbIdentity));
        await Task.Delay(200);
        bitsin.Set();

        await isi;
        Assert.True((await sil).IsSuccess);
        Assert.False(File.Exists(YerliDb.Misc.getDbFullPath(Kesh.nfoDbUniqueId.dbIdentity)));
    }

    // On the UI thread: the database's start shows the program's wait indicator through it.
    [AvaloniaFact]
    public async Task One_replication_round_pushes_the_local_servers_documents_to_a_couch_server_on_loopback_and_the_next_starts_at_its_checkpoint()
    {
        var yerliBag = await YerliServerDb();
        var dinle = new TcpListener(IPAddress.Loopback, 0);
        dinle.Start();
        int port = ((IPEndPoint)dinle.LocalEndpoint).Port;
        dinle.Stop();
        string uzakAdres = $"http://127.0.0.1:{port}/uzak";
        var uzak = new YerliAyar.UnifiedBag { ses = Helper_Couch.verKliyent_FromUrl(uzakAdres) };
        await uzak.ses.Database.PutAsync();
        // The push-only replication of the new database, saved as its settings window saves it.
        var vm = new Is3.VMler.vmSqliteReplicator(new YerliServer.Ayar.tbl_ayarRplk { db_local = yerliBag.DbName, do_get_pull_replication = false });
        vm.gecerliObje.db_remote = uzakAdres;
        var kayit = vm.fnKaydet();
        Assert.True(kayit.IsSuccess, kayit.ErrorMessage);
        var ayar = kayit.fnGetTag<YerliServer.Ayar.tbl_ayarRplk>();

        var gidenler = new List<string>();
        var ilerleme = new Ilerleme(bir => gidenler.Add(bir.ErrorMessage));
        var netije = await YerliServer.YerliServer.fnVerReplicationTask(ayar, ilerleme, CancellationToken.None);
        // A second round starts from the checkpoint the first one left on both sides: nothing to send.
        Assert.True((await YerliServer.YerliServer.fnVerReplicationTask(ayar, ilerleme, CancellationToken.None)).IsSuccess);

        Assert.True(netije.IsSuccess, netije.ErrorMessage);
        Assert.Single(gidenler);
        // The new database's built-in admin terminal is there, and the checkpoint.
        Assert.True((await LantafenServer.getServerBu(uzak).tryGetDoc(OrtElz.IdSluj.Terminal)).IsSuccess);
        Assert.True((await LantafenServer.getServerBu(uzak).tryGetDoc(ayar.sluj_replHash_local_id_push)).IsSuccess);
    }

    [Fact]
    public async Task With_a_couch_server_chosen_its_records_come_into_the_cache_through_its_changes()
    {
        var dinle = new TcpListener(IPAddress.Loopback, 0);
        dinle.Start();
        int port = ((IPEndPoint)dinle.LocalEndpoint).Port;
        dinle.Stop();
        var bag = new YerliAyar.kayitli_CouchBag { HostComputer = $"http://127.0.0.1:{port}", DbName = "db" + Guid.NewGuid().ToString("N"), sluj_User = "admin", sluj_Password = "secret1" };
        Assert.True(YerliAyar.normalBag.fnVerifyBilgileri(bag).IsSuccess);
        await bag.fnVerUnifiedBagi().ses.Database.PutAsync();
        Helper_Couch.bagBu = bag;

        // The save's history entry names the terminal; a new one, as its constructor makes it.
        OrtElz.terminalCur = new Terminal { Id = "terminal_1" };
        var ambar = new Depo { Adi = "Ambar 2" };
        await Kaydet(ambar);

        Assert.Equal("Ambar 2", Kesh.Get.Tek<Depo>(ambar.Id)?.Adi);
    }

    [Fact]
    public void A_connection_read_from_a_URL_keeps_the_servers_port_in_its_address()
    {
        var bag = Helper_Couch.verBag_FromURL("http://admin:secret1@127.0.0.1:5984/kassa");

        Assert.Equal(("http://127.0.0.1:5984/", "kassa", "admin", "secret1"), (bag.HostComputer, bag.DbName, bag.sluj_User, bag.sluj_Password));
    }

    class Ilerleme(Action<_IslemSonucu> bunu) : IProgress<_IslemSonucu>
    {
        public void Report(_IslemSonucu bu) => bunu(bu);
    }

    /// <summary>A network receipt printer on loopback (the test's stand-in of the device): the text of each print job it got.</summary>
    internal sealed class AgYazici : IDisposable
    {
        readonly TcpListener dinle = new(IPAddress.Loopback, 0);
        readonly List<string> isler = new();
        public int Port => ((IPEndPoint)dinle.LocalEndpoint).Port;

        public AgYazici()
        {
            dinle.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    using var tcp = await dinle.AcceptTcpClientAsync();
                    using var ms = new MemoryStream();
                    await tcp.GetStream().CopyToAsync(ms);
                    lock (isler) isler.Add(Encoding.ASCII.GetString(ms.ToArray()));
                }
            });
        }

        public async Task<List<string>> Isler(int sany)
        {
            for (int i = 0; i < 200 && isler.Count < sany; i++) await Task.Delay(50);
            lock (isler) return isler.ToList();
        }

        public void Dispose() => dinle.Stop();
    }

    /// <summary>The receipt printer setting saved as the POS settings save it, pointed at this machine.</summary>
    internal static Ayar_ReceiptPrinter Ayari(AgYazici yazici, int bloklar = 0, int sondanBos = 5)
    {
        _YrdPos.nfo_ReceiptPrinter = new Ayar_ReceiptPrinter
        {
            EnjamynGornusi = YrdStrFormat.Degeri(enTip_ReceiptPrinter.Network),
            printerNameOrIp = "127.0.0.1",
            port = yazici.Port,
            PrintInBlocksOfNumberOfLines = bloklar,
            sondanBosSatirSayisi = sondanBos,
        };
        return _YrdPos.nfo_ReceiptPrinter;
    }

    [Fact]
    public async Task A_receipt_goes_to_the_network_printer_its_saved_setting_names_with_runs_of_blank_lines_made_one()
    {
        using var yazici = new AgYazici();

        await Ayar_ReceiptPrinter.GonderReceiptPrintere(new YekePosPrinterIshi(Ayari(yazici), new List<string> { "Cek 1", "", "", "Jemi 5.00" }));

        // The setting's five feed lines are printed as dots, so they are not trimmed.
        Assert.Equal(new[] { "Cek 1\n\nJemi 5.00" + string.Concat(Enumerable.Repeat("\n.", 5)) }, await yazici.Isler(1));
    }

    [Fact]
    public async Task A_long_receipt_goes_in_blocks_of_the_set_number_of_lines_each_its_own_print_job()
    {
        using var yazici = new AgYazici();

        await Ayar_ReceiptPrinter.GonderReceiptPrintere(new YekePosPrinterIshi(Ayari(yazici, 6, 0), Enumerable.Range(1, 8).Select(bir => "s" + bir).ToList()));

        Assert.Equal(new[] { "s1\ns2\ns3\ns4\ns5\ns6", "s7\ns8" }, await yazici.Isler(2));
    }

    [Fact]
    public async Task The_logo_goes_ahead_of_the_receipt_as_24_dot_bit_image_bands_each_column_top_to_bottom()
    {
        using var yazici = new AgYazici();
        // One column of 24 dots: the lowest of the top eight, two low of the middle eight, one of the bottom eight.
        var dots = new bool[1, 24];
        dots[0, 7] = dots[0, 14] = dots[0, 15] = dots[0, 21] = true;
        Kesh.AyarBu.Logo = new BitmapData { Dots = dots, Width = 1, Height = 24 };
        try
        {
            await Ayar_ReceiptPrinter.GonderReceiptPrintere(new YekePosPrinterIshi(Ayari(yazici, 0, 0), new List<string> { "Cek 1" }));
        }
        finally { Kesh.AyarBu.Logo = null; }

        // ESC 2, ESC 3 24, ESC a 1, then ESC * 33 nL nH with one column's three bytes top to bottom, LF; ESC 3 33, ESC a 0, LF.
        // Compared as bytes: a culture string compare skips control characters.
        var isler = await yazici.Isler(2);
        Assert.Equal(new byte[] { 27, 50, 27, 51, 24, 27, 97, 1, 27, 42, 33, 1, 0, 1, 3, 4, 10, 27, 51, 33, 27, 97, 0, 10 }, Encoding.ASCII.GetBytes(isler[0]));
        Assert.Equal("Cek 1", isler[1]);
    }
}
