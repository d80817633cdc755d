using Avalonia.Controls;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Threading;
using CrystalReportsApp;
using Is3.Interfaces;
using Is3.Tools;

namespace Is3;

public partial class wndArama_par_Garalama : UserControl {
    public wndArama_par_Garalama() {
        // Bindings are reflection-based, so the DataContext must expose every bound property name.
        InitializeComponent();
    }
}
