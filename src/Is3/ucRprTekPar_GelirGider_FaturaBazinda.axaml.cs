/*
 * Avalonia user control; its constructor only builds the layout declared in its paired XAML.
 */
using Avalonia.Controls;

namespace Is3;

public partial class ucRprTekPar_GelirGider_FaturaBazinda : UserControl
{
    public ucRprTekPar_GelirGider_FaturaBazinda()
    {
        InitializeComponent();
    }
}
