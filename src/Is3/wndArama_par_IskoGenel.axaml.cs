/*
 * Avalonia user control that loads its XAML layout and, once loaded, focuses a text box unless the
 * shared narrow-screen flag is true.
 */
using Is3.Islemler;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;

namespace Is3;



public partial class wndArama_par_IskoGenel : UserControl
{
    public wndArama_par_IskoGenel()
    {
        InitializeComponent();

        // Focus waits for Loaded because a control not yet attached cannot take focus.
        this.Loaded += delegate
       {
           if (OrtElzNonStatic.Instance.sluj_isNarrowScreen is false)
           {
               txtUmumySkidkaAdi.Focus();
           }
       };
    }

}
