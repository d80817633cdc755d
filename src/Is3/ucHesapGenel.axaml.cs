/*
 * Avalonia user control that creates one vmHesap as its DataContext; its click handlers either
 * hand work to that model or run a search and write the chosen result back into it.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.VMler;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3;

public partial class ucHesapGenel : UserControl
{
    vmHesap buModel;
    public ucHesapGenel()
    {
        InitializeComponent();

        // The model is created here, and the handlers below use it directly.
        buModel = new vmHesap();
        this.DataContext = buModel;
    }

    async void tiklandi_gruplarmenusu(object sender, RoutedEventArgs e)
    {
        await OrtElz.NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(Kesh.Get.fnGetGroupsOf_Depder(), null, null),
            (gelen) =>
            {
                // The chosen value is written only when a current object exists; otherwise it is
                // discarded.
                if (buModel != null && buModel.gecerliObje != null)
                    buModel.gecerliObje.Bellik = gelen.TekSonuc_Yen.SafeString();
            });
    }

    async private void Tiklandi_HesapDurumunuGoster(object sender, RoutedEventArgs e)
    {
        await buModel.fnGosterHesapDurumunu();
    }

    private async void Tiklandi_BulunanHesaplardakiParalariSeciliDeftereAktar(object sender, RoutedEventArgs e)
    {
        await buModel.fnPullaryBirHasabaJemle();
    }

    private async void Tiklandi_GozleDepder(object sender, RoutedEventArgs e)
    {
        // In preview mode no search is opened.
        if (buModel.isPreviewMode)
            return;
        var bul = await Helper_Arama.fnBasitAramaYap(neAraniyor.Hesap);
        // A null search result leaves the model unchanged.
        if (bul != null)
            await buModel.onIdSecilince(bul.TekSonuc_Yen);
    }
}
