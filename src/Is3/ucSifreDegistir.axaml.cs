/*
 * Creates its own view model, sets it as the data context and forwards a custom-search event to
 * that model as a command.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Is3.Islemler;
using System;

namespace Is3
    {
        public partial class ucSifreDegistir : UserControl
        {
            Is3.VMler.vmSifreDegistir buModel;
            public ucSifreDegistir()
            {
                InitializeComponent();
                buModel = new Is3.VMler.vmSifreDegistir();
                DataContext = buModel;
            }


            /// <summary>
            /// Runs the Ara_Terminal command on the model; because the handler is async void, the
            /// event source cannot await it.
            /// </summary>
            private async void bskUc_SelectSingleId_tiklandiCustomSearch(object? sender, EventArgs e)
            {
                await buModel.I_KomutIslet_Islet(enKomutIslet.Ara_Terminal);
            }
        }
    }
