/*
 * Hosts its own vmOlcuGenel as data context and, on click, runs a simple unit-of-measure search
 * whose chosen result goes to that model.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;

namespace Is3;

public partial class ucOlcuGenel : UserControl
{
    public ucOlcuGenel()
    {
        InitializeComponent();
        buModel = new();
        DataContext = buModel;
    }

    vmOlcuGenel buModel;
    private async void Tiklandi_GozleOlceg(object? sender, RoutedEventArgs e)
    {
        // In preview mode the click is ignored, so no search opens.
        if (buModel.isPreviewMode) { return; }

        var secilen_i = await Helper_Arama.fnBasitAramaYap(neAraniyor.OlcuBirimi, false, null, null, null, null, null, null, null, null, null);
        // A null result leaves the model unchanged.
        if (secilen_i != null)
        {
            await buModel.onIdSecilince(secilen_i.TekSonuc_Yen);
        }
    }


}
