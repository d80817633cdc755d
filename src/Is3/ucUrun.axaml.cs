/*
 * Code-behind for a product editing control: the constructor creates a vmUrun view model and makes
 * it the DataContext, and each click handler reads the current object (buModel.gecerliObje) and
 * its Id from that model. Handlers either call view-model methods, call static vmUrun helpers with
 * the Id, or open dialogs whose results are written back onto the current object. Several handlers
 * first return early when the model is in preview mode or the Id counts as empty.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using LorvoZo;
using Is3;
using Is3.Islemler;
using Is3.Tipler;
using Obnero;
using Obnero.Ortak;
using System;
using System.Collections.Generic;

namespace Is3;

public partial class ucUrun : UserControl
{

    /// <summary>
    /// Single view model shared by the bindings and by every handler below.
    /// </summary>
    Is3.VMler.vmUrun buModel;
    public ucUrun()
    {
        // The model exists before InitializeComponent runs, and the DataContext is assigned only
        // after the XAML is loaded.
        this.buModel = new Is3.VMler.vmUrun();
            InitializeComponent(); 
        this.DataContext = buModel;
    }


    private async void TiklandiTekBirininHareketleri(object? sender, RoutedEventArgs e)
    {
        // Three silent exits in order: the terminal lacks the product flow report permission, the
        // model is in preview mode, or the current object has no Id. Only when all pass is the
        // single-product movement report opened.
        if (OrtElz.terminalCur.izinler_Genel.Rapor_Urun_MalAkisi == false)
        {
           
            return;
        }
        if(buModel.isPreviewMode)
        {
            return;
        }
        if (OrtElz.isNoId(buModel.gecerliObje.Id))
        {
            return;
        }
        await ucRprTek.fnOpenTekUrunHarekets(buModel.gecerliObje.Id,false);
    }
    private async void TiklandiDepoDurumlari(object? sender, RoutedEventArgs e)
    {
        // Unlike the movement report, no permission, preview or Id check is made here.
        await Is3.VMler.vmUrun.fnGosterDepoDurumlarini(buModel.gecerliObje.Id);
    }



    private async void Tiklandi_NewSkuExtender(object? sender, RoutedEventArgs e)
    {
        if (buModel.isPreviewMode) return; if (OrtElz.isNoId(buModel.gecerliObje.Id)) return;
        // Works on a cache copy fetched by Id, and stops if none is found or its gornusi is not
        // the product-group type value.
        var grubu = Islemler.Kesh.Get.Kopyasi<Islemler.Urun>(buModel.gecerliObje.Id);
        if (grubu == null)
            return;
        if (grubu.gornusi != enUrunTipi.UrunGrubu.Degeri())
        {
            return;
        }

        // After the extender finishes, the callback reloads the same Id through onIdSecilince so
        // the view shows the changed data.
        await bskWndSkuExtender.fnEkd_Add(buModel.gecerliObje.Id, async () =>
        {
            await buModel.onIdSecilince(buModel.gecerliObje.Id);
        });

        

    }

    private void Tiklandi_KoduTxtYeni(object? sender, RoutedEventArgs e)
    {
        buModel.Tiklandi_KoduTxt_Yeni(true);
    }
 
    private async void Tiklandi_Ekle_EkOlcuyu(object? sender, RoutedEventArgs e)
    {
        await buModel.fnYeniEkOlcu();
    }

    private async void Tiklandi_Ekle_Duzumini(object? sender, RoutedEventArgs e)
    {
        await buModel.fnYeniDuzumEkle();
    }

    private async void Tiklandi_YuklePrihodlari(object? sender, RoutedEventArgs e)
    {
        await Is3.VMler.vmUrun.fnTiklandiGosterPrihodlary(buModel.gecerliObje.Id);
    }

    private async void Tiklandi_YukleSatislari(object? sender, RoutedEventArgs e)
    {
        // Passing null asks for sales without a date range or flow-type filter.
        await Is3.VMler.vmUrun.fnTiklandiGosterSatislari(buModel.gecerliObje.Id, null );
    }
    private async void Tiklandi_YukleSatislari_enPahaly(object? sender, RoutedEventArgs e)
    {
        // The picked range is widened with toTarihBas and toTarihSon before building the filter
        // for the most expensive sales.
        OrtElz.DoIfNotNull(await PredefinedTarihRange.fnPickDateRange(), async (tarihler) => 
        {
            DateTime _bas = tarihler.TarihBas.toTarihBas();
            DateTime _son = tarihler.TarihSon.toTarihSon(); 
            clsWhichProductFlows _secim = new clsWhichProductFlows() { StartDate = _bas, EndDate = _son, FlowType = enWhichProductFlow.Sale_MostExpensive.Degeri() };

            await Is3.VMler.vmUrun.fnTiklandiGosterSatislari(buModel.gecerliObje.Id, _secim);
        });
    }
    private async void Tiklandi_YukleSatislari_enUcuz(object? sender, RoutedEventArgs e)
    {
        // Same flow as the handler above, but the filter asks for the cheapest sales.
        OrtElz.DoIfNotNull(await PredefinedTarihRange.fnPickDateRange(), async (tarihler) =>
        {
            DateTime _bas = tarihler.TarihBas.toTarihBas();
            DateTime _son = tarihler.TarihSon.toTarihSon();
            clsWhichProductFlows _secim = new clsWhichProductFlows() { StartDate = _bas, EndDate = _son, FlowType = enWhichProductFlow.Sale_MostCheap.Degeri() };

            await Is3.VMler.vmUrun.fnTiklandiGosterSatislari(buModel.gecerliObje.Id, _secim);
        });
    }



    private async void Tiklandi_Renk(object? sender, Avalonia.Input.PointerPressedEventArgs e)
    {

        // The picker starts with no color; on cancel the callback gets null, so renki keeps its
        // old value.
        await new bskWnd_ColorPicker(null, geldiRenk =>
        {
            if (geldiRenk != null)
            {
                // Channels are passed in R, G, B, A order, and the hex string replaces the stored
                // color.
                buModel.gecerliObje.renki = Renk.Color2Hex(geldiRenk.Value.R, geldiRenk.Value.G, geldiRenk.Value.B, geldiRenk.Value.A);
            }
        }).ShowDialog();
    }

    private void Tiklandi_Ayir_EkOlcuyu(object? sender, RoutedEventArgs e)
    {
        // The row to remove is taken from the sender's Tag, and nothing happens when
        // there is no tag.
        OrtElz.DoIfNotNull(OrtElz.FromTag<EkOlcu>(sender), (olc) =>
        {

            buModel.gecerliObje.lst_EkOlculer.Remove(olc);
        });
    }

    private void Tiklandi_Ayir_Duzumi(object? sender, RoutedEventArgs e)
    {
        // The tagged name/amount pair is removed from lst_Duzumi, and nothing happens when the
        // sender has no such tag.
        OrtElz.DoIfNotNull(OrtElz.FromTag<Ikili<string, decimal>>(sender), (dzm) =>
        {

            buModel.gecerliObje.lst_Duzumi.Remove(dzm);
        });
    }
    private async void TiklandiSebestoimost(object? sender, RoutedEventArgs e)
    {
        await buModel.fnGosterSebestoimost();
    }
 

}
