/*
 * Builds the view from markup, then on load focuses the promo name box unless the screen is
 * narrow.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.Islemler;

namespace Is3;

public partial class wndArama_par_Promo : UserControl
{
    public wndArama_par_Promo()
    {
        InitializeComponent();

        // Focus waits for Loaded so the box is in the visual tree when focused.
        Loaded += (s, e) =>
        {
            if (!(OrtElzNonStatic.Instance.sluj_isNarrowScreen))
                txtPromoAdi.Focus(NavigationMethod.Unspecified);
        };
    }
}
