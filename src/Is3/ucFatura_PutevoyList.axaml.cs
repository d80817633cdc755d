/*
 * Code-behind for an Avalonia user control that shows a grid of per-customer invoice rows driven
 * by a vmPutevoyList view model. The constructor adds the fixed template columns to grdTopar,
 * builds the view model around that grid and makes it the DataContext. Most handlers then forward
 * to view-model methods or open dialogs, writing any result back into the view model or into the
 * row item taken from the sender's Tag.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using RalleLio.WPF.Controls;
using cyrivio;

namespace Is3;
using UtilsTorrizo;

public partial class ucFatura_PutevoyList : BaseUserControl
{
    /// <summary>
    /// Created in the constructor and used by every handler, so it must exist before any event can
    /// fire.
    /// </summary>
    VMler.vmPutevoyList buModel;
    public ucFatura_PutevoyList()  {
        InitializeComponent();
        // The row columns of .Templates.cs come first; the view model adds a column a product.
        foreach (Func<Control> build in new Func<Control>[] { BuildMenuButtonCell, BuildSiraNoCell, () => BuildDetailCell(null), BuildPromoCell })
            grdTopar.Columns.Add(new DataGridTemplateColumn { CellTemplate = new Avalonia.Controls.Templates.FuncDataTemplate<object>((_, _) => build()) });
        // Created only after the fixed columns are in place, so any columns the view model adds
        // come after them.
        buModel = new VMler.vmPutevoyList(grdTopar);
        buModel.aksiyonAfterBulkFaturaLoading = () =>
        {
            // Setting ItemsSource to null and then back to the same collection makes the grid
            // rebuild all its rows after a bulk load.
            var cachedSource = grdTopar.ItemsSource;
            grdTopar.ItemsSource = null;
            grdTopar.ItemsSource = cachedSource;
        };

        DataContext = buModel;
        OrtElz.fnSetSingleClickEdit(grdTopar);
    }

    private async void TiklandiCountLineItems_AnaOlcuyeGore(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        // The two count handlers differ only in the boolean they pass to the same view-model
        // method.
        await buModel.TiklandiHesaplaKalemAdetlerini(true);
    }
    private async void TiklandiCountLineItems_EkOlcuyeGore(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        await buModel.TiklandiHesaplaKalemAdetlerini(false);
    }
    private async void Tiklandi_ExcelExportHelp(object sender, Avalonia.Interactivity.RoutedEventArgs e) {        
        await bskWnd_ChangeLogProgramin.fnShowToparFaturaExcelExportHelp();
    }
    private async void YeniKod_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        await buModel._fnBaska_YeniKod();
    }
    private void TarihSimdi_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        buModel.Tarihi = DateTime.Now;
    }
    private async void btn_Ekle_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        await buModel.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);
    }

    private void Tiklandi_ChangeKursWalyuta(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        buModel.conversionRateWalyuta = num_kursWalyuta.Value;
    }
    private async void BirlestirFakturalaryF4de_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        var lstGelenFaturalar = await buModel.fnRayonaGoraToparFaktura();
        // A null result means there is nothing to show, so no dialog opens.
        if (lstGelenFaturalar == null) return;

        MyDialogPresenter.LastPointerReleasedCoordinates = null;
        var bsk = new bskWnd_RayonaGoraToparFaktura(lstGelenFaturalar);
        await bsk.ShowDialog();
    }
    private async void GaralamaFakturalar_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        // These steps run in order: the cache refresh starts only after the load and the wait have
        // finished.
        await buModel.fnYukleFromGaralamalar();
        await vmBase._fnAzajykGarash(200);
        await Is3.Islemler.Kesh.doRefreshCache(false);
    }
    private async void Tiklandi_ManualPromo(object sender, Avalonia.Input.PointerPressedEventArgs e) {
        var goz = OrtElz.FromTag<vmPutevoyList_TekMust>(sender);
        var fclz = goz._fnFatura();
        await bskWnd_FaturaTopar_ManualPromo.fnManualPromo(buModel.verDesc.isSonKTelzem, fclz, goz.sluj_Promolar);
        // Reset once the dialog has closed, whatever the user did in it.
        goz.isVarPromo = null;
    }
    private async void TiklandiTekMustMenusu(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        await buModel.fnTiklandiTekMustMenusu(OrtElz.FromTag<vmPutevoyList_TekMust>(sender));
    }

    private async void Tiklandi_KursTersine(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        // The two currency names are passed in the reverse order of their numbering, together with
        // the current rate; the callback stores the chosen rate back in the view model.
        await bskWnd_KursWalyutaTersine.fnGoster(buModel.sluj_adi_walyuta_defter2, buModel.sluj_adi_walyuta_defter1, buModel.conversionRateWalyuta,(dty) =>
        {
            buModel.conversionRateWalyuta = dty;
        });

    }
    private async void Tiklandi_GozleDepder(object sender, EventArgs e) {
        await buModel.Tiklandi_DefterSec();
    }
    private void TiklandiShowHideParams(object sender, RoutedEventArgs e) {
        mySplitView.IsPaneOpen = !mySplitView.IsPaneOpen;
    }

    private async void Tiklandi_Search_PaymentType(object sender, PointerPressedEventArgs e) {
        // In preview mode the payment type cannot be changed, so no search opens.
        if (buModel.isPreviewMode) return;
        var f = Helper_Arama.fnBasitAramaYap(neAraniyor.xSluj_odemeTipleri);
        await OrtElz.NetijeyleDo(f, (gzl) =>
        {
            // The single result is turned into text and parsed as a long; long.Parse throws if
            // that text is not a whole number.
            buModel.odemeTipi = long.Parse(gzl.TekSonuc_Yen.ToString());
        });
    }

    private async void Tiklandi_SubType(object sender, Avalonia.Interactivity.RoutedEventArgs e) {
        var cbz = OrtElz.FromTag<vmPutevoyList_TekMust>(sender);

        // Runs only when the sender's Tag yields a row item.
        if (cbz != null)
        {
            var myAyar = Kesh.AyarBu;
            var f1 = await Helper_Arama.fnBasitArama_ValsGeneric<IdToString<string>>(TiplerCols.lst_FaturaSubtypes, (a) =>
            {
                // For the list entry, an id whose converted text equals the id is shown alone;
                // otherwise the id goes through klYazi.Anx_CLN and the converted text is appended.
                string convStr = myAyar.mustSablonCekIcin.fnConvertFatSubtype(a.Id);
                if (a.Id == convStr) return a.Id;
                return klYazi.Anx_CLN(a.Id) + convStr;
            });
            // The row's subType changes only when the search returns a selection.
            f1.DoIfNotNull((gln) => cbz.subType = gln.Id);

        }
    }
}
