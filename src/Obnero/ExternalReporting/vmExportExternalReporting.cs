using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using Parquet.Serialization;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Obnero.ExternalReporting;

/// <summary>
/// View model of the external reports export: writes the cards and the transactions of the local
/// database, in the shapes of this namespace, into a new SQLite file at DbPath and, beside it, one
/// Parquet file for each table.
/// </summary>
public class vmExportExternalReporting : vmBase
{
    private string _DbPath = OrtElz.BOSH;
    public string DbPath { get => _DbPath; set { _DbPath = value; OnPropertyChanged(); } }

    /// <summary>
    /// Only a chosen file changes DbPath; cancelling keeps the earlier value.
    /// </summary>
    public async Task fnSelectDbPath()
    {
        var dosya = await Helper_Excel.VerDosyaAdini_SaveIcin_DB3();
        if (dosya != null) DbPath = dosya.getFilePath();
    }

    public async Task fnDoExportToFile()
    {
        // No path chosen: an error is shown and nothing is exported.
        if (DbPath.isBosh())
        {
            await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(klYazi.belirtiniz(enYazilar.server_adminTask_newDatabaseName)), true);
            return;
        }
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.export_nowExporting);
        // The export runs off the UI thread, and the wait window is closed before the result is
        // shown.
        _IslemSonucu sonuc = await Task.Run(() => fnExport(DbPath));
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        await UzantilarOrtak.isHaltProcessingNeeded(sonuc, true);
    }

    /// <summary>
    /// The export itself; an existing file at the path is replaced.
    /// </summary>
    public static async Task<_IslemSonucu> fnExport(string dbPath)
    {
        try
        {
            // The type name of each entry is used both as the SQLite table and as the suffix of
            // its Parquet file.
            var tablolar = new List<(string ad, Type tip, System.Collections.IList satirlar)>
            {
                Tablo(Kesh.Core.ver_LST_yi<Urun>().Select(x => new ProductSku(x))),
                Tablo(Kesh.Core.ver_LST_yi<SkuExtender>().Select(x => new ExtenderSku(x))),
                Tablo(Kesh.Core.ver_LST_yi<Kontragent>().Select(x => new Counteragent(x))),
                Tablo(Kesh.Core.ver_LST_yi<Walyuta>().Select(x => new Currency(x))),
                Tablo(Kesh.Core.ver_LST_yi<Kurs_Walyuta>().Select(x => new ExchangeRate(x))),
                Tablo(Kesh.Core.ver_LST_yi<Olcu_Birimi>().Select(x => new Measure(x))),
                Tablo(Kesh.Core.ver_LST_yi<Depo>().Select(x => new Warehouse(x))),
                Tablo(Kesh.Core.ver_LST_yi<Hesap>().Select(x => new Book(x))),
                Tablo(Kesh.Core.ver_LST_yi<Terminal>().Select(x => new AppUser(x))),
                Tablo(new[] { new AppSettings(Kesh.AyarBu) }),
            };
            List<Fatura> faturalar = null; List<KassaHerekedi> kasalar = null; List<vwHarytHereketi> hereketler = null;
            // The three lists are assigned only inside the job; they are read after it returns.
            YerliDb.DoDatabaseJob(ses =>
            {
                faturalar = ses.Table<Fatura>().ToList();
                kasalar = ses.Table<KassaHerekedi>().ToList();
                hereketler = ses.Table<vwHarytHereketi>().ToList();
            });
            tablolar.Add(Tablo(faturalar.Select(x => new tx_invoice(x))));
            tablolar.Add(Tablo(kasalar.Select(x => new tx_cash(x))));
            tablolar.Add(Tablo(hereketler.Select(x => new tx_product_flow(x))));

            // An existing file is deleted first, so the tables start empty instead of receiving
            // appended rows.
            if (File.Exists(dbPath)) File.Delete(dbPath);
            using (var db = new SQLiteConnection(dbPath))
            {
                foreach (var (ad, tip, satirlar) in tablolar)
                {
                    // The table and the inserts go by the runtime type, since the rows are held in
                    // a non-generic list.
                    db.CreateTable(tip);
                    db.InsertAll(satirlar, tip);
                }
            }
            // Example: "out/rep.db3" gives "out/rep_ProductSku.parquet", one file per table in the
            // same folder. File.Create overwrites an existing file.
            string klasor = Path.GetDirectoryName(Path.GetFullPath(dbPath));
            string onEk = Path.GetFileNameWithoutExtension(dbPath);
            foreach (var (ad, tip, satirlar) in tablolar)
            {
                using var akim = File.Create(Path.Combine(klasor, onEk + "_" + ad + ".parquet"));
                // The serializer needs the row type as a generic argument, so YazParquet is bound
                // through reflection. The lookup asks for a non-public static method, so making
                // YazParquet public makes GetMethod return null, and the export then ends in the
                // catch.
                await (Task)typeof(vmExportExternalReporting).GetMethod(nameof(YazParquet), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .MakeGenericMethod(tip).Invoke(null, new object[] { satirlar, akim });
            }
            return _IslemSonucu.verOlumluCevap();
        }
        catch (Exception ex)
        {
            return _IslemSonucu.fnCiktiHata(ex.Message);
        }
    }

    /// <summary>
    /// ToList materializes the rows once, so SQLite and Parquet receive the same rows.
    /// </summary>
    private static (string, Type, System.Collections.IList) Tablo<T>(IEnumerable<T> satirlar) => (typeof(T).Name, typeof(T), satirlar.ToList());

    private static async Task YazParquet<T>(System.Collections.IList satirlar, Stream akim) where T : new()
        => await ParquetSerializer.SerializeAsync(satirlar.Cast<T>(), akim);

    public void Closing()
    {
    }
}
