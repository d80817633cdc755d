/*
 * Code-behind for an Avalonia user control: it builds the layout, creates one vmKasa, makes it the
 * DataContext, and turns button and pointer events into calls on that model or on shared helpers.
 * The four invoice handlers share one sequence: run a command through the model, then await
 * vmBase._fnAzajykGarash, then refresh the Kesh cache. Most other handlers open a dialog or search
 * and write the result into fields of buModel.gecerliObje.
 */
using Is3.Islemler;
using Is3.VMler;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Obnero.Ortak;
using Avalonia;
using Avalonia.Input;
using System;
using static Is3.Islemler.Kesh;
using static Obnero.Ortak.UzantilarOrtak;
using static Is3.VMler.vmBase;

namespace Is3;

public partial class ucKasa : UserControl
{
    /// <summary>
    /// Created once in the constructor and never replaced, so every handler works on the same model
    /// and its current gecerliObje.
    /// </summary>
    private vmKasa buModel;
    public ucKasa()
    {
        InitializeComponent();
        BuildLayout();
        // The model is assigned only after InitializeComponent and BuildLayout, so bindings
        // resolve once DataContext is set on the next line.
        buModel = new vmKasa();
        this.DataContext = buModel;
    }

    private async void btn_BekleyenFaturaUpload_Click(object sender, RoutedEventArgs e)
    {
        // Each step is awaited, so the cache refresh starts only after the command and
        // _fnAzajykGarash finish. As an async void handler, any exception is not returned to the
        // caller.
        await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_BekleyenFatura_Upload);
        await vmBase._fnAzajykGarash();
        await Kesh.doRefreshCache();
    }

    private async void btn_BekleyenFaturaDownload_Click(object sender, RoutedEventArgs e)
    {
        await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_BekleyenFatura_Download);
        await vmBase._fnAzajykGarash();
        await Kesh.doRefreshCache();
    }
    private async void btn_GaralamaFaturaUpload_Click(object sender, RoutedEventArgs e)
    {
        await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_Upload);
        await vmBase._fnAzajykGarash();
        await Kesh.doRefreshCache();
    }

    private async void btn_GaralamaFaturaDownload_Click(object sender, RoutedEventArgs e)
    {
        await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_Download);
        await vmBase._fnAzajykGarash();
        await Kesh.doRefreshCache();
    }

    void Tiklandi_Shimdi(object sender, RoutedEventArgs e) => buModel.Tiklandi_TarihShimdi();
    async void tiklandi_sendSmsToThese(object sender, RoutedEventArgs e) =>
        await OrtElz.fnSendSmsBunlara(neAraniyor.Kasa);


    private async void Tiklandi_SubType(object sender, RoutedEventArgs e)
    {
        var l = await vmKasa.fnGozleSubType(buModel.gecerliObje.Tipi);
        // A null result leaves subType unchanged.
        if (l != null)
            buModel.gecerliObje.subType = l.SafeString();
    }

    /// <summary>
    /// The return value of isHaltProcessingNeeded is discarded here.
    /// </summary>
    private async void Tiklandi_GozleFatura(object sender, RoutedEventArgs e) =>
        await UzantilarOrtak.isHaltProcessingNeeded(
            await vmKasa.fnGozleFaktura_FakturaTolegiUcin(buModel.gecerliObje), true);
    private void Tiklandi_DeleteFatura(object sender, RoutedEventArgs e) =>
        vmKasa.fnDeleteFaktura_FakturaTolegiUcin(buModel.gecerliObje);

    private async void Tiklandi_KursTersine(object sender, RoutedEventArgs e)
    {
        // The callback writes the dialog's chosen value back into Conversion_Rate.
        await bskWnd_KursWalyutaTersine.fnGoster(buModel.gecerliObje.sluj_adi_walyuta_defter1,
            buModel.gecerliObje.sluj_adi_walyuta_defter2, buModel.gecerliObje.Conversion_Rate,
            (decimal deger) => { buModel.gecerliObje.Conversion_Rate = deger; });
    }

    private async void Tiklandi_AutoConversionRate(object sender, RoutedEventArgs e) =>
        await bskWnd_kursWalyutaFrom2Miktar.fnGoster(buModel.gecerliObje);

    private async void btn_Ekle_Click(object sender, RoutedEventArgs e) => await buModel.I_KomutIslet_Islet(Islemler.enKomutIslet.EKD_Ekle);

    void Tiklandi_ClearNote(object sender, RoutedEventArgs e) => buModel.gecerliObje.Bellik = OrtElz.BOSH;
    void Tiklandi_ClearNoteIfMarkedAsInvalid(object sender, RoutedEventArgs e) => buModel.gecerliObje.ylnBellik = OrtElz.BOSH;

    private async void Tiklandi_Search_TypeOfTransaction(object sender, PointerPressedEventArgs e)
    {
        // In preview mode the search is not opened at all.
        if (buModel.isPreviewMode) return;
        await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.xSLuj_kasaTipleri), (gzl) =>
        {
            // long.Parse throws if the selected value's text is not a whole number.
            buModel.gecerliObje.Tipi = long.Parse(gzl.TekSonuc_Yen.ToString());
        });
    }
}
