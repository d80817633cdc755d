/*
 * Avalonia user control; its constructor only builds the layout declared in its paired markup.
 */
using Avalonia;
using Avalonia.Controls;

namespace Evletec;

public partial class ucRprTekPar_Urun_GaralamaFaturaListesi : UserControl
{
    public ucRprTekPar_Urun_GaralamaFaturaListesi()
    {
        InitializeComponent();
    }
}
