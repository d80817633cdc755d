/*
 * Avalonia user control that, once loaded, focuses txtDefterAdi unless the shared Instance's
 * sluj_isNarrowScreen flag is set.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using static Is3.Islemler.OrtElzNonStatic;

namespace Is3;

public partial class wndArama_par_JenerikAdi : UserControl
{
    public wndArama_par_JenerikAdi()
    {
        InitializeComponent();
        this.Loaded += async (s, e) =>
        {
            if (!Instance.sluj_isNarrowScreen)
                txtDefterAdi.Focus();
        };


    }
}
