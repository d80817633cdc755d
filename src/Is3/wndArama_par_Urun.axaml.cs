/*
 * Code-behind for a search-filter view that focuses the name box once loaded unless the screen is
 * narrow, and passes each click to an async method on the bound data context.
 */
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Islemler;

namespace Is3
{
    public partial class wndArama_par_Urun : UserControl
    {
        public wndArama_par_Urun()
        {
            InitializeComponent();


            // Focus waits for Loaded because the box can take focus only once it is attached.
            Loaded += (s, e) =>
            {
                if (!OrtElzNonStatic.Instance.sluj_isNarrowScreen)
                {
                    txtUrunAdi.Focus();
                }
            };
        }

        private async void fnTiklandiBuUrunlerIcindeAramaYap(object? sender, EventArgs e)
        {
            await (DataContext as AraPar_Urun).fnBuUrunlerIcindeAramaYap();
        }

        private async void fnTiklandiHints(object? sender, RoutedEventArgs e)
        {
            await (DataContext as AraPar_Urun).fnSearchHints();
        }
    }
}
