/*
 * Avalonia user control whose constructor only loads its markup-defined layout.
 */
using Avalonia;
using Avalonia.Controls;

namespace Evletec;

public partial class ucRprTekPar_Urun_Azalanlar : UserControl
{
    public ucRprTekPar_Urun_Azalanlar()
    {
        InitializeComponent();
    }
}
