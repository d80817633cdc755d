/*
 * Avalonia user control code-behind whose constructor only loads the XAML layout, adding no
 * behavior.
 */
using Is3.Islemler;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;

namespace Is3;



public partial class wndArama_par_GaramaBekleyen : UserControl
{
    public wndArama_par_GaramaBekleyen()
    {
        InitializeComponent();
    }

}
