/*
 * A dialog for managing the Excel templates kept in the template folder, listing every .xlsx file
 * there by name only. Each row's buttons carry a file name in their tag, which the delete and
 * export handlers join back onto the folder path. Delete and import change the folder, so after a
 * delete attempt, or a successful import, the list is rebuilt. Export only copies a template out
 * to a location the user picks. Each action reports its outcome through the shared message and
 * error helpers.
 */
using Avalonia.Input;
using Avalonia.Interactivity;
using Is3.Islemler;
using Obnero.Ortak;
using AvaCommon;
using System;
using System.Linq;
using cyrivio;

namespace Is3
{
    public partial class bskWnd_ExcelTemplates : MyDialogPresenter
    {
        /// <summary>
        /// Sets up the dialog so it closes on an outside click or Escape and keeps a fixed size,
        /// then fills the list at once.
        /// </summary>
        public bskWnd_ExcelTemplates()
        {
            InitializeComponent();
            IsLightDismissEnabled = true;
            DoCloseOnEscape       = true;
            base.AllowManualResizing  = false;
            // The position is read lazily when the dialog opens, so it follows the latest pointer
            // release, or null if none was recorded.
            DesiredStartupLocation = () => LastPointerReleasedCoordinates?.Position;
            Title = Dil.klYazi.ToYazi(enYazilar.common_filetypes_excel);
            fnRefreshList();
        }
        void fnRefreshList()
        {
            // The source is cleared before the new list is assigned, so the control drops its
            // previous items.
            listboxFiles.ItemsSource = null;
            // Only bare file names are stored, sorted, for example "a.xlsx" before "b.xlsx".
            listboxFiles.ItemsSource = System.IO.Directory.EnumerateFiles(Yollar.SablonKlasoruYolu, "*.xlsx")
                .ToList().Select(bir => System.IO.Path.GetFileName(bir)).OrderBy(bir => bir).ToList();
        }
        async void fnTiklandi_Birini_Sil(Object sender, RoutedEventArgs e)
        {
            string sablon = OrtElz.FromTag<string>(sender).SafeString();
            // An empty tag means no template was named, so nothing happens.
            if (sablon == OrtElz.BOSH)
                return;
            string file = System.IO.Path.Combine(Yollar.SablonKlasoruYolu, sablon);
            // A file that is already gone is ignored without refreshing the list.
            if (!System.IO.File.Exists(file))
                return;
            if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(enYazilar.other_deleteThisFileQuestion, sablon))
                return;
            try
            {
                System.IO.File.Delete(file);
                HataBelirsiz.fnMesajEkle(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.common_deleteActionCompletedSuccessfully), sablon));
            }
            catch (Exception hata)
            {
                await _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.common_error_deleteActionFailed), hata.Message)).isHaltProcessingNeeded();
            }
            // This runs after both success and a reported failure.
            fnRefreshList();
        }
        async void fnTiklandi_Birini_Export(Object sender, RoutedEventArgs e)
        {
            string sablon = OrtElz.FromTag<string>(sender).SafeString();
            if (sablon == OrtElz.BOSH)
                return;
            string tmplPath = System.IO.Path.Combine(Yollar.SablonKlasoruYolu, sablon);
            try
            {
                lantafenStorageItem itmStg = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX(sablon);
                // Null means the user cancelled the save dialog.
                if (itmStg == null) return;

                using System.IO.Stream fs = await itmStg.OpenWriteAsync();
                // The whole template is read into memory and then written to the chosen target.
                byte[] srcData = await System.IO.File.ReadAllBytesAsync(tmplPath);
                await fs.WriteAsync(srcData);
                await fs.FlushAsync();
                HataBelirsiz.fnMesajEkle(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.export_successfullyCompletedExporting), sablon));
            }
            catch (Exception ex)
            {
                await _IslemSonucu.fnCiktiHata(ex).isHaltProcessingNeeded();
            }
        }
        async void fnTiklandi_Import(Object sender, RoutedEventArgs e)
        {
            lantafenStorageItem srcFile = await Helper_Excel.VerDosyaAdini_OpenIcin();
            if (srcFile == null) return;
            string isf = srcFile.Name;
            string destPath = System.IO.Path.Combine(Yollar.SablonKlasoruYolu, isf);
            // A clashing name is refused, because FileMode.Create below would otherwise overwrite
            // the existing template.
            if (System.IO.File.Exists(destPath))
            {
                await _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.export_errorFailedToExport), enYazilar.uniq_olmali_fileName)).isHaltProcessingNeeded();
                return;
            }
            try
            {
                using var destStream = new System.IO.FileStream(destPath, System.IO.FileMode.Create);
                using var srcStream  = await srcFile.OpenReadAsync();
                await srcStream.CopyToAsync(destStream); 
                await destStream.FlushAsync();
                HataBelirsiz.fnMesajEkle(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.common_importjob_importComplete), isf));
            }
            catch (Exception ex)
            {
                await _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.common_importjob_importFailed), ex.Message)).isHaltProcessingNeeded();
                // On failure the refresh is skipped.
                return;
            }
            fnRefreshList();
        }
    }
}
