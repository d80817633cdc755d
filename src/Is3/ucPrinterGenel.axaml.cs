/*
 * Creates its own view model as the data context and, on a click outside preview mode, runs a
 * printer search and passes the found result's id to that model.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Media.TextFormatting;
using Is3.Filtre;
using Is3.Islemler;
using Is3.VMler;
using System;
using static System.Net.Mime.MediaTypeNames;

namespace Is3;

public partial class ucPrinterGenel : UserControl
{
    private vmPrinterUmumy buModel;

    public ucPrinterGenel()
    {
        InitializeComponent();

        buModel = new vmPrinterUmumy();
        this.DataContext = buModel;
    }

    private async void Tiklandi_GozlePrinter(object? sender, RoutedEventArgs e)
    {
        // preview modda bu sayfada gozle cok anlamsız. sadece önizleme visual olsun.
        if (buModel.isPreviewMode)
            return;

        // On a null result the model is left unchanged.
        I_Bulunanlar? bnl = await Helper_Arama.fnBasitAramaYap(neAraniyor.Printer);
        if (bnl != null)
        {
            // TekSonuc_Yen is passed on as the selected id.
            await buModel.onIdSecilince(bnl.TekSonuc_Yen);
        }

    }
}
