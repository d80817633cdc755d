using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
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
    }

    /// <summary>A new database of the local server (an empty host names it), chosen as the program's connection.</summary>
    public async Task<YerliAyar.kayitli_CouchBag> YerliServerDb()
    {
        var bag = new YerliAyar.kayitli_CouchBag { HostComputer = OrtElz.BOSH, DbName = "db" + Guid.NewGuid().ToString("N") };
        Assert.True((await YerliServer.Write.tryDbCreate(bag.DbName)).IsSuccess);
        // As choosing a database does (vmBagSec): the connection, then the cache read afresh from it.
        Helper_Couch.bagBu = bag;
        Assert.True((await Kesh.doRefreshCache(true)).IsSuccess);
        return bag;
    }

    /// <summary>
    /// Records in the local server and, through the program's change feed (Kesh.doRefreshCache), in
    /// the local database and the cache. Isl_Ortak.Ekle gives each record its id and change info and
    /// then sends it as an encrypted _DTO whose key is in the encrypted resource the first commit does
    /// not hold; so the records go behind that step, in the plain form the program also reads back
    /// (a document with its $dokuman_tipi).
    /// </summary>
    public static async Task Kaydet(params string[] belgeler)
    {
        var yaz = await LantafenServer.getServerBu(Helper_Couch.bagBu).BulkUpdate(OrtElz.BOSH, true, belgeler);
        Assert.True(yaz.IsSuccess, yaz.ErrorMessage);
        var oku = await Kesh.doRefreshCache();
        Assert.True(oku.IsSuccess, oku.ErrorMessage);
    }

    public static string Belge<T>(T bu) where T : _TemelObje_02_Id
    {
        if (!bu.Id.notNoId()) bu.fnSet_Id();
        BazDbInfo.EntityInfo._Atamalar_UytgemeInfo(bu);
        var jo = HelperJson.DerinKopyaToJObject(bu);
        jo.Remove(ForCouchDb.FLD._rev);
        return jo.ToString();
    }

    /// <summary>A terminal with the program's permission presets of its type (the login that sets it is the test's start).</summary>
    public static Terminal Terminali(enTerminalTipi tip)
    {
        // Terminal's constructor stores an encrypted empty password (the same missing key), so it
        // is made without it and given what the constructor gives but the password.
        var ter = (Terminal)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(Terminal));
        ter.Id = "terminal_" + tip;
        ter.Tipi = YrdStrFormat.Degeri(tip);
        ter.izinler_Genel = new Izin_Ana(tip);
        ter.izinler_Fatura = new Izin_Fatura(tip);
        ter.izinler_Kasa = new Izin_Kasa(tip);
        ter.ayrIzin_AcilabilenYerler = new Is3.Izinler.clYasakli_ve_Izinli<long>();
        ter.ayrIzin_Depo = new Is3.Izinler.clYasakli_ve_Izinli<string>();
        ter.ayrIzin_Hesap = new Is3.Izinler.clYasakli_ve_Izinli<string>();
        ter.ayrIzin_KAg = new Is3.Izinler.clYasakli_ve_Izinli<string>();
        ter.ayrIzin_Urun = new Is3.Izinler.clYasakli_ve_Izinli<string>();
        return OrtElz.terminalCur = ter;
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
/// 001_Is3's core: the local database, the local replication server and the receipt printer.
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
    public async Task One_replication_round_pushes_the_local_servers_documents_to_a_couch_server_on_loopback_and_the_next_starts_at_its_checkpoint()
    {
        var yerliBag = await YerliServerDb();
        var yaz = await YerliServer.Write.tryWriteSingleDoc(yerliBag.DbName, "{\"_id\":\"belge1\",\"deger\":\"42\"}");
        Assert.True(yaz.IsSuccess, yaz.ErrorMessage);

        var dinle = new TcpListener(IPAddress.Loopback, 0);
        dinle.Start();
        int port = ((IPEndPoint)dinle.LocalEndpoint).Port;
        dinle.Stop();
        var ayar = new YerliServer.Ayar.tbl_ayarRplk { db_local = yerliBag.DbName, db_remote = $"http://127.0.0.1:{port}/uzak", do_get_pull_replication = false };
        var uzak = new YerliAyar.UnifiedBag { ses = Helper_Couch.verKliyent_FromUrl(ayar.db_remote) };
        await uzak.ses.Database.PutAsync();

        // fnVerReplicationTask first reads the setting row back from the replicator's database, whose
        // key comes from the encrypted resource the first commit does not hold; the round begins
        // behind that read, with the push it runs for this row.
        var gidenler = new List<string>();
        var ilerleme = new Ilerleme(bir => gidenler.Add(bir.ErrorMessage));
        var netije = await YerliServer.YerliServer._fnBirYon(ayar.sluj_replHash_local_id_push,
            new YerliAyar.UnifiedBag { dbSqliteServerName = yerliBag.DbName }, uzak, ayar.batch_size, ilerleme, CancellationToken.None);
        // A second round starts from the checkpoint the first one left on both sides: nothing to send.
        await YerliServer.YerliServer._fnBirYon(ayar.sluj_replHash_local_id_push,
            new YerliAyar.UnifiedBag { dbSqliteServerName = yerliBag.DbName }, uzak, ayar.batch_size, ilerleme, CancellationToken.None);

        Assert.True(netije.IsSuccess, netije.ErrorMessage);
        Assert.Equal(new[] { "1 / 1" }, gidenler);
        var belge = await LantafenServer.getServerBu(uzak).tryGetDoc("belge1");
        Assert.True(belge.IsSuccess);
        Assert.Contains("\"42\"", belge.fnGetTag<string>());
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

        Terminali(enTerminalTipi.Satici);
        var ambar = new Depo { Adi = "Ambar 2" };
        await Kaydet(Belge(ambar));

        Assert.Equal("Ambar 2", Kesh.Get.Tek<Depo>(ambar.Id)?.Adi);
    }

    class Ilerleme(Action<_IslemSonucu> bunu) : IProgress<_IslemSonucu>
    {
        public void Report(_IslemSonucu bu) => bunu(bu);
    }

    /// <summary>A network receipt printer on loopback (the test's stand-in of the device): the text of each print job it got.</summary>
    sealed class AgYazici : IDisposable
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
    static Ayar_ReceiptPrinter Ayari(AgYazici yazici, int bloklar = 0, int sondanBos = 5)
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
}
