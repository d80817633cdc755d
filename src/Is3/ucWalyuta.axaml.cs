/*
 * Builds its own view model as the data context, and on a click outside preview mode runs a simple
 * search and hands the single result to that model.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Is3.Islemler;
using Is3.VMler;
using System;

namespace Is3;

public partial class ucWalyuta : UserControl
{
    vmWalyuta modelBu;
    public ucWalyuta()
    {
        InitializeComponent();

        modelBu = new vmWalyuta();
        DataContext = modelBu;
    }

    private async void Tiklandi_GozleWalyuta(object? sender, RoutedEventArgs e)
    {
        // Preview mode returns before any search opens.
        if (modelBu.isPreviewMode == true) return;

        var ekran = await Helper_Arama.fnBasitAramaYap(neAraniyor.Walyuta);
        // A null result leaves the model untouched.
        if (ekran != null)
        {
            await modelBu.onIdSecilince(ekran.TekSonuc_Yen);
        }
    }



}
