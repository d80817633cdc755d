/*
 * Handles presses and holds on search-result rows, opening the row's Id as an Islemler.Urun
 * through _HyperlinkTiklandi.JenerikTiklama, or, for a press while chkMarkUnmark is visible,
 * marking the row instead.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Obnero.Ortak.Arama;

namespace Is3;

public partial class bskUcArama_SetirUrunSmartphoneAramada : UserControl
{
    public bskUcArama_SetirUrunSmartphoneAramada()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Holding opens the row even while chkMarkUnmark is visible.
    /// </summary>
    private async void holding_tek_item(object? sender, HoldingRoutedEventArgs e)
    {
        if (sender is Control control && control.DataContext is AramaNetije_TekSatir arama)
        {
            await _HyperlinkTiklandi.JenerikTiklama(typeof(Islemler.Urun), arama.Id, false);
        }
    }

    private async void Grid_PointerPressed(object? sender, PointerPressedEventArgs e)
    {
        // A press while chkMarkUnmark is visible only sets IsMarked to true; it never clears it.
        if (chkMarkUnmark.IsVisible)
        {
            if (sender is Control control && control.DataContext is AramaNetije_TekSatir arama)
            {
                arama.IsMarked = true;
            }
        }
        else
        {
            if (sender is Control control && control.DataContext is AramaNetije_TekSatir arama)
            {
                await _HyperlinkTiklandi.JenerikTiklama(typeof(Islemler.Urun), arama.Id, false);
            }
        }
    }
}
