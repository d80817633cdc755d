using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using LANTAFEN;
using MyCouch;
using MyCouch.Net;
using MyCouch.Responses;
using Obnero.Ortak;
using Xunit;

namespace branerel.Tests;

/// <summary>The database's backup and its restore into a new database, and the replication to a couch server that asks for a login.</summary>
public class BackupReplicationTests : YerliOrtam
{
    /// <summary>
    /// What Helper_Couch.fnYedekleBazany writes behind its licence check (which no key passes here):
    /// the database's changes in batches, filtered as a backup filters them, one entry a batch, then
    /// the info entry.
    /// </summary>
    static async Task<string> Yedekle(YerliAyar.kayitli_CouchBag bag)
    {
        var dosya = Path.Combine(OrtElz.YolDataStorage, System.Guid.NewGuid() + ".zip");
        using (var arhiw = new ZipArchive(File.Create(dosya), ZipArchiveMode.Create))
        {
            string since = OrtElz.BOSH;
            for (int sayac = 1; ; sayac++)
            {
                var baras = await LantafenServer.getServerBu(bag).tryGetChanges(since, 1000);
                Assert.True(baras.IsSuccess, baras.ErrorMessage);
                var setirler = baras.fnGetTag<System.Collections.Generic.List<ChangesResponse<string>.Row>>();
                if (setirler.Count == 0) break;
                since = setirler.Last().Seq;
                var liste = Helper_Couch._filtreleGelenObjeleri(setirler.Select(bir => bir.IncludedDoc.parse_to_JObject()).ToList(), false, false);
                Helper_Zip.Ekle_Arhiwe(sayac.ToString().PadLeft(6, '0') + OrtElz.EXTEN_JSON, arhiw, liste.JsonSerialize(false));
            }
            Helper_Zip.Ekle_Arhiwe(OrtElz.filename_infoOnemli, arhiw, Kesh.nfoDbUniqueId.JsonSerialize(false));
        }
        return dosya;
    }

    // On the UI thread: the restore shows the program's wait window.
    [AvaloniaFact]
    public async Task A_backup_restores_into_a_new_database_with_its_records_and_a_new_info_record()
    {
        var bag = await YerliServerDb();
        await AdminGirsin();
        var ambar = new Depo { Adi = "Ambar 2" };
        await Kaydet(ambar);
        var dosya = await Yedekle(bag);

        // The connection's "Import from backup" (ucBagSec), on a new empty database, the zip chosen in its open dialog.
        var yeni = new YerliAyar.kayitli_CouchBag { HostComputer = OrtElz.BOSH, DbName = "db" + System.Guid.NewGuid().ToString("N") };
        Assert.True((await YerliServer.Write.tryDbCreate(yeni.DbName)).IsSuccess);
        var platforma = OrtElz.OnZalsafenPlatform;
        OrtElz.OnZalsafenPlatform = DosyaSecilen.Bilen(platforma, dosya);
        try
        {
            var netije = await _BackupRestore.doRestore(yeni);
            Assert.True(netije.IsSuccess, netije.ErrorMessage);
        }
        finally { OrtElz.OnZalsafenPlatform = platforma; }

        Assert.True((await LantafenServer.getServerBu(yeni).tryGetDoc(ambar.Id)).IsSuccess);
        var info = await LantafenServer.getServerBu(yeni).other_tryGetInfoOnemli();
        Assert.True(info.IsSuccess, info.ErrorMessage);
        Assert.NotEqual(Kesh.nfoDbUniqueId.dbIdentity, info.fnGetTag<InfoOnemli>().dbIdentity);
    }

    // On the UI thread: the database's start shows the program's wait indicator through it.
    [AvaloniaFact]
    public async Task Replication_sends_the_records_to_a_couch_server_that_asks_for_a_login_with_the_login_in_its_address()
    {
        var yerliBag = await YerliServerDb();
        var dinle = new TcpListener(IPAddress.Loopback, 0);
        dinle.Start();
        int port = ((IPEndPoint)dinle.LocalEndpoint).Port;
        dinle.Stop();
        string uzakAdres = $"http://admin:secret1@127.0.0.1:{port}/uzak";
        var uzak = new YerliAyar.UnifiedBag { ses = Helper_Couch.verKliyent_FromUrl(uzakAdres) };
        await uzak.ses.Database.PutAsync();
        // The server then asks for a login, as the connection screen's auto-configure sets it (its last step).
        var serwer = new MyCouchServerClient(new ServerConnectionInfo($"http://admin:secret1@127.0.0.1:{port}"));
        Assert.True((await serwer.Connection.SendAsync(new HttpRequest(HttpMethod.Put, ForCouchDb.URL._config_3x + "/chttpd/require_valid_user").SetJsonContent("\"true\""))).IsSuccessStatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await new MyCouchClient(new DbConnectionInfo($"http://127.0.0.1:{port}", "uzak")).Database.GetAsync()).StatusCode);

        var vm = new Is3.VMler.vmSqliteReplicator(new YerliServer.Ayar.tbl_ayarRplk { db_local = yerliBag.DbName, do_get_pull_replication = false });
        vm.gecerliObje.db_remote = uzakAdres;
        var kayit = vm.fnKaydet();
        Assert.True(kayit.IsSuccess, kayit.ErrorMessage);
        var netije = await YerliServer.YerliServer.fnVerReplicationTask(kayit.fnGetTag<YerliServer.Ayar.tbl_ayarRplk>(), new Progress<_IslemSonucu>(), CancellationToken.None);

        Assert.True(netije.IsSuccess, netije.ErrorMessage);
        Assert.True((await LantafenServer.getServerBu(uzak).tryGetDoc(OrtElz.IdSluj.Terminal)).IsSuccess);
    }
    // A pull (new_edits false) of a revision whose parent the local database never had, as the replication sends it.
    [AvaloniaFact]
    public async Task A_parent_revision_known_only_from_a_replicated_childs_history_is_asked_for_and_then_taken()
    {
        var bag = await YerliServerDb();
        Assert.True((await YerliServer.Write.tryWriteDocs(bag.DbName, ["{\"_id\":\"k1\",\"_rev\":\"2-b\",\"_revisions\":{\"start\":2,\"ids\":[\"b\",\"a\"]}}"], false)).IsSuccess);

        var fark = await YerliServer.Read.tryGetRefsDiff(bag.DbName, "{\"k1\":[\"1-a\",\"2-b\"]}");
        Assert.True(fark.IsSuccess, fark.ErrorMessage);
        Assert.Equal(["1-a"], fark.fnGetTag<string>().parse_to_JObject()["k1"]?[ForCouchDb.FLD.missing]?.ToObject<string[]>());
        var yaz = await YerliServer.Write.tryWriteDocs(bag.DbName, ["{\"_id\":\"k1\",\"_rev\":\"1-a\",\"_revisions\":{\"start\":1,\"ids\":[\"a\"]}}"], false);
        Assert.True(yaz.IsSuccess, yaz.ErrorMessage);
    }
    [AvaloniaFact]
    public async Task The_create_database_question_names_the_database_and_the_measure_names_title_its_chosen_option()
    {
        await Programda.Baslat();
        var bag = new YerliAyar.kayitli_CouchBag { HostComputer = OrtElz.BOSH, DbName = "db" + Guid.NewGuid().ToString("N") };
        // The connection's start on a database that does not exist: the question, left unanswered.
        var soru = await Programda.Mesaji(() => ((vmBagSec)UiUtils.AktifVm).fn_02_tiklandiStart(bag));
        Assert.Contains(string.Format(klYazi.ToYazi(enYazilar.server_databasenotfound), bag.DbName), soru);

        // The print settings of the group invoices by region, as that window holds them.
        var secim = new bskWnd_RayonaGoraToparFaktura().GetLogicalDescendants().OfType<bskUcToparFatura_PrintWhat>().Single()
            .GetLogicalDescendants().OfType<bskUcChooseOneOfThree>().Single(bir => bir.Name == "uc_olcHarpSany");
        secim.Tapylan = "2";
        Assert.Equal(string.Format(klYazi.ToYazi(enYazilar.measurename_length_title), klYazi.ToYazi(enYazilar.measurename_length_2chars)), secim.GuiLabel);
    }
}
