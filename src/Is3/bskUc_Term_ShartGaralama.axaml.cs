/*
 * Avalonia user control whose constructor loads the layout declared in its XAML.
 */
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using Is3.Islemler;
using Is3.Tipler;
using Avalonia.Controls.Primitives;
using Avalonia;

namespace Is3;

public partial class bskUc_Term_ShartGaralama : UserControl
{
    public bskUc_Term_ShartGaralama()
    {
        // Child controls from the markup exist only after this call.
        InitializeComponent();
    }
}
