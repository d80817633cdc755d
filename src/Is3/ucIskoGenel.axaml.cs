using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using System;
using System.Text.Json.Nodes;

namespace Is3
{
    public partial class ucIskoGenel : UserControl
    {
        /// <summary>
        /// View model shared as DataContext; it is built once in the constructor and every handler
        /// below forwards to it.
        /// </summary>
        private vmUrun_IskolarGenel buModel;

        public ucIskoGenel()
        {
            InitializeComponent();
            buModel = new();
            this.DataContext = buModel;
        }

        private async void Tiklandi_Misal(object sender, RoutedEventArgs e)
        {
            await buModel.fnTiklandiMisaliniVer();
        }


        private async void Tiklandi_GozleSkidka(object sender, RoutedEventArgs e)
        {
            // In preview mode the search is never opened, so the selection cannot change.
            if (buModel.isPreviewMode)
            {
                return;
            }
            I_Bulunanlar x = await Helper_Arama.fnBasitAramaYap(neAraniyor.IskontoGenel);
            // A null search result leaves the model untouched; otherwise its TekSonuc_Yen value is
            // handed to onIdSecilince.
            if (x != null)
            {
                await buModel.onIdSecilince(x.TekSonuc_Yen);
            }

        }



            /// <summary>
            /// Allowed and forbidden product searches are each delegated to the model's method of
            /// the same name.
            /// </summary>
            private async void fnSearch_Urun_Izinli(object sender, EventArgs e)
        {
            await buModel.fnSearch_Urun_Izinli();
        }
        
        private async void fnSearch_Urun_Yasakli(object sender, EventArgs e)
        {
            await buModel.fnSearch_Urun_Yasakli();
        }


    }
}
