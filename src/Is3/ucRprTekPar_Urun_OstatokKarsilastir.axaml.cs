/*
 * Avalonia control with two handlers that each run a simple search and pass its result list to the
 * report's parameter model for merging. The model is looked up again on each use, so it is
 * whatever the current command target is when the search returns.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3;

public partial class ucRprTekPar_Urun_OstatokKarsilastir : UserControl
{
    VMler.vmRapor_TEK buModel => base.DataContext as VMler.vmRapor_TEK;
    VMler.vmRapor_TEK_Par_Urun_OstatokKarsilastir modelOzi => buModel.GecerliKomutHedefi.verAs<VMler.vmRapor_TEK_Par_Urun_OstatokKarsilastir>();

    public ucRprTekPar_Urun_OstatokKarsilastir()
    {
        InitializeComponent();
    }

    async void Birlestir_Garalamalary(object sender, RoutedEventArgs e)
    {
        await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_Garalama),  async gzl => 
        {
            await modelOzi.fnBirlestirGaralamalary(gzl.GenelSonucListesi);
        });
    }

    async void Birlestir_Yygnalanlary(object sender, RoutedEventArgs e)
    {
        // Same flow as the handler above, but the search is for pending invoices; the results
        // still go to fnBirlestirGaralamalary.
        await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_BekleyenFatura),  async gzl => 
        {
            await modelOzi.fnBirlestirGaralamalary(gzl.GenelSonucListesi);
        });
    }


}
