/*
 * Avalonia user control whose constructor just loads its XAML-defined layout.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Threading;

namespace Is3;

public partial class wndArama_par_Garalama : UserControl {
    public wndArama_par_Garalama() {
        InitializeComponent();
    }
}
