using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Islemler;
using Is3.VMler;

namespace Is3;

/// <summary>
/// The terminal card (AppParts: Kart_Terminal): edits one terminal through vmTerminal.
/// </summary>
public partial class ucTerminal : UserControl
{
    public vmTerminal? modelBu => DataContext as vmTerminal;
    public ucTerminal()
    {
        InitializeComponent();
        this.DataContext = new vmTerminal();
    }
    private async void Tiklandi_GozleTerminal(object? sender, RoutedEventArgs e)
    {
        if (modelBu != null) await modelBu.I_KomutIslet_Islet(enKomutIslet.Ara_Terminal);
    }
}
