/*
 * Creates a vmEdara as its own DataContext. A click opens a simple search and passes the selected
 * id to that model, except in preview mode.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Islemler;
using Is3.VMler;

namespace Is3
{
    public partial class ucEdara : UserControl
    {
        vmEdara modelBu;

        public ucEdara()
        {
            InitializeComponent();

            modelBu = new vmEdara();
            this.DataContext = modelBu;
        }

        async void Tiklandi_GozleEdara(object sender, RoutedEventArgs e)
        {
            if (modelBu.isPreviewMode)
                return;

            var secilenId = await Helper_Arama.fnBasitAramaYap(neAraniyor.Edara);
            // A null search result skips the update and leaves the model unchanged.
            if (secilenId != null)
                await modelBu.onIdSecilince(secilenId.TekSonuc_Yen!);
        }
    }
}
