/*
 * Avalonia user control code-behind whose constructor only loads its AXAML-defined layout.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Threading;
using Is3.Tipler;
using System.Runtime.CompilerServices;

namespace Is3;

public partial class ucRprTekPar_Urun_PriceTag : UserControl
{
    public ucRprTekPar_Urun_PriceTag()
    {
        // Builds the control's content from its paired AXAML markup.
        InitializeComponent();
    }

}
