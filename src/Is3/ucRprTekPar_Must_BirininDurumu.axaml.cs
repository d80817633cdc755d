/*
 * Avalonia user control whose constructor builds its XAML-defined layout via InitializeComponent.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace Is3;

public partial class ucRprTekPar_Must_BirininDurumu : UserControl
{
    public ucRprTekPar_Must_BirininDurumu()
    {
        // Named child controls from the XAML are set up only after this call.
        InitializeComponent();
    }
}
