/*
 * Button handlers for a product goods-flow report: each one reads the
 * vmRapor_TEK_Par_Urun_MalAkisi parameters from the current command target of the data context and
 * deep-copies them with DerinKopyaJson before use. Two handlers pass that copy to
 * _rprUrun_MalAkisi report routines. The Zenvelix export handler checks the division, fills blank
 * codes with defaults, puts the date range in order, refreshes the cache, builds the export in
 * memory and writes it to a zip file the user picks.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Dil;
using AvaCommon;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using static Obnero.Ortak.HelperJson;
using System;
using System.Collections.Generic;
using System.IO;
using static Obnero.Ortak.OrtElz;

namespace Is3;

public partial class ucRprTekPar_Urun_MalAkisi : UserControl
{
    /// <summary>
    /// Null whenever the DataContext is not a vmRapor_TEK.
    /// </summary>
    VMler.vmRapor_TEK? buModel => DataContext as VMler.vmRapor_TEK;

    public ucRprTekPar_Urun_MalAkisi()
    {
        InitializeComponent();
    }

    async void Button_HakykySatyslar_Click(object sender, RoutedEventArgs e)
    {
        // The report gets the copy returned by DerinKopyaJson, not the bound parameter object.
        var par = buModel.GecerliKomutHedefi.verAs<vmRapor_TEK_Par_Urun_MalAkisi>().DerinKopyaJson();
        await _rprUrun_MalAkisi.fnHakikiSatislar(par);
    }

    async void Tiklandi_ZenvelixExport(object sender, RoutedEventArgs e)
    {
        vmRapor_TEK_Par_Urun_MalAkisi? parNormal = buModel.GecerliKomutHedefi.verAs<vmRapor_TEK_Par_Urun_MalAkisi>();
        if (parNormal is not null) { parNormal = parNormal.DerinKopyaJson(); }

        // A missing division id, or one absent from the cache, ends the export with an error
        // before the wait window starts.
        if (parNormal.par_Zenvelix_Edara.isNoId()
            || Kesh.Get.IsYok<Edara>(parNormal.par_Zenvelix_Edara))
        {
            await ( _IslemSonucu
                .fnCiktiHata(klYazi.belirtiniz(enYazilar.common_companyDivisionSingular)))
                .isHaltProcessingNeeded(true);
            return;
        }

        // The wait window is stopped explicitly when no file is chosen and after the write
        // succeeds.
        await OnAishPlatform.fnBeklePenceresi_Start();

        // SafeString runs before the blank checks below, so each empty code is replaced by the
        // default.
        parNormal.par_Zenvelix_BranchCode = parNormal.par_Zenvelix_BranchCode.SafeString();
        parNormal.par_Zenvelix_CountryCode = parNormal.par_Zenvelix_CountryCode.SafeString();
        parNormal.par_Zenvelix_CurrencyCode = parNormal.par_Zenvelix_CurrencyCode.SafeString();
        parNormal.par_Zenvelix_FileNameCode = parNormal.par_Zenvelix_FileNameCode.SafeString();
        
        // A freshly constructed parameter object supplies the default codes.
        vmRapor_TEK_Par_Urun_MalAkisi varsayilan = new();
        if (parNormal.par_Zenvelix_BranchCode.isBosh())
        { parNormal.par_Zenvelix_BranchCode = varsayilan.par_Zenvelix_BranchCode; }

        if (parNormal.par_Zenvelix_CountryCode.isBosh())
        { parNormal.par_Zenvelix_CountryCode = varsayilan.par_Zenvelix_CountryCode; }

        if (parNormal.par_Zenvelix_CurrencyCode.isBosh())
        { parNormal.par_Zenvelix_CurrencyCode = varsayilan.par_Zenvelix_CurrencyCode; }

        if (parNormal.par_Zenvelix_FileNameCode.isBosh())
        { parNormal.par_Zenvelix_FileNameCode = varsayilan.par_Zenvelix_FileNameCode; }

        // Swaps reversed dates, e.g. start 10 Mar and end 1 Mar become start 1 Mar and end 10 Mar,
        // so the end date in the file name is the later one.
        if (parNormal.par_Zenvelix_TarihBas > parNormal.par_Zenvelix_TarihSon)
        {
            DateTime geciciTarih = parNormal.par_Zenvelix_TarihBas;
            parNormal.par_Zenvelix_TarihBas = parNormal.par_Zenvelix_TarihSon;
            parNormal.par_Zenvelix_TarihSon = geciciTarih;
        }

        _IslemSonucu barlag;

        barlag = await Kesh.doRefreshCache(false);
        if (await barlag.isHaltProcessingNeeded(false)) { return; }

        barlag = Zenvelix.Export.DoExport(parNormal);
        if (await barlag.isHaltProcessingNeeded(false)) { return; }
        // After a successful export, the result's Tag holds the generated content as a
        // MemoryTributary.
        MemoryTributary ms = (MemoryTributary)barlag.Tag;

        lantafenStorageItem? item;
        // The file name carries the file-name code and the end date, e.g. code "AB" ending on 31
        // Jan 2025 gives "ZENVELIX_AB_20250131" plus the zip extension.
        item = await Helper_Excel.VerDosyaAdini_SaveIcin_ZIP($"ZENVELIX_{parNormal.par_Zenvelix_FileNameCode}_{parNormal.par_Zenvelix_TarihSon.ToString("yyyyMMdd")}{OrtElz.EXTEN_ZIP}");
        // Without a save target nothing is written.
        if (item is null) 
        { 
            await OnAishPlatform.fnBeklePenceresi_Stop(); 
            return; 
        }

        try
        {
            using (Stream destinationStream = await item.OpenWriteAsync())
            {
                // Rewinds so the copy starts from the first byte wherever the export left the
                // position.
                ms.Seek(0, SeekOrigin.Begin);
                ms.CopyTo(destinationStream);
                destinationStream.Flush();
            }

            await OnAishPlatform.fnBeklePenceresi_Stop();
            await OnAishPlatform.MsgBox_Basit(klYazi.ToYazi(enYazilar.common_msg_successfullySavedToFile));
        }
        catch (Exception err)
        {
            // The error text is followed by a blank line and the exception message.
            await (_IslemSonucu
                .fnCiktiHata(
                    klYazi.ToYazi(enYazilar.common_error_failedToSaveToFile) +
                    OrtElz.NEWLINE_DOUBLE +
                    err.Message))
                .isHaltProcessingNeeded(true);
        }
    }

    async void Tiklandi_AsgBingoAkislari(object sender, RoutedEventArgs e)
    {
        // As with the real-sales report, the report routine gets the deep copy.
        var par = buModel.GecerliKomutHedefi.verAs<vmRapor_TEK_Par_Urun_MalAkisi>().DerinKopyaJson();
        await _rprUrun_MalAkisi.fnAsgBingoAkislar(par);
    }
}
