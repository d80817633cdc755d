/*
 * An Avalonia user control whose pointer-press handler marks the pressed search-result row, but
 * only while the mark checkbox is shown.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3.Converters;
using Obnero.Ortak.Arama;

namespace Is3;

public partial class bskUcArama_SetirJenerikSmartphoneAramada : UserControl
{
    public bskUcArama_SetirJenerikSmartphoneAramada()
    {
        InitializeComponent();
    }

    private void tiklandi_tek_item(object? sender, PointerPressedEventArgs e)
    {
        if (chkMarkUnmark.IsVisible == false) return;

        if (sender is Control ctrl && ctrl.DataContext is AramaNetije_TekSatir swrap)
        {
            // Presses only ever set the flag to true; pressing a marked row again leaves it
            // marked.
            swrap.IsMarked = true;
            return;
        }
    }
}
