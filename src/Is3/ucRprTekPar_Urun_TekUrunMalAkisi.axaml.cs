/*
 * Avalonia user control whose constructor just builds its XAML-defined layout.
 */
using Avalonia.Controls;
using Is3.Islemler;
using Is3.Tipler;


namespace Is3;

// Raporon tüm parametreleri burada olacak.

public partial class ucRprTekPar_Urun_TekUrunMalAkisi : UserControl
{
    public ucRprTekPar_Urun_TekUrunMalAkisi()
    {
        // Loads the paired XAML markup into this control.
        InitializeComponent();
    }
}
