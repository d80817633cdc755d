/*
 * Avalonia control that owns its view model as data context; one click runs the change command,
 * another opens a single-choice search and hands the picked id to the view model.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.Islemler;
using Is3.VMler;

namespace Is3
{
    public partial class ucWalyuta_Kurs : UserControl
    {
        public vmWalyuta_Kurs modelBu { get; private set; }
        public ucWalyuta_Kurs()
        {
            InitializeComponent();

            modelBu = new vmWalyuta_Kurs();

            DataContext = modelBu;
        }


        async void Tiklandi_Degistir(object sender, RoutedEventArgs e)
        {
            await modelBu.I_KomutIslet_Islet(enKomutIslet.EKD_Degistir);
        }

        async void Tiklandi_GozleKursWalyuta(object sender, RoutedEventArgs e)
        {
            // In preview mode the search never opens and the selection stays as it is.
            if (modelBu.isPreviewMode)
                return;

            var lrSonuc = await Helper_Arama.fnBasitAramaYap(
                     gozlenyanZat: neAraniyor.Kurs_Walyuta,
                     cokluAramaYapilsin: false);

            // A null search result skips the update.
            if (lrSonuc != null)
            {
                await modelBu.onIdSecilince(lrSonuc.TekSonuc_Yen);
            }
        }
    }
}
