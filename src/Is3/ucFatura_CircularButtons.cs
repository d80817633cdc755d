/*
 * A button panel whose click handlers each forward a press to the vmFatura in DataContext or to
 * static helpers. The DataContext is the only state the handlers share. Every view-model call is
 * awaited. The upload and download handlers run the same sequence: issue a command, await
 * _fnAzajykGarash with 200, then refresh the cache.
 */
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Interactivity;
using cyrivio;
using Is3.VMler;
using Is3.Islemler;
using Obnero;
using Obnero.Ortak;

namespace Is3;

public partial class ucFatura_CircularButtons : UserControl
{
    /// <summary>
    /// Evaluated on every access with "as", so it follows DataContext changes. It is null whenever
    /// DataContext is not a vmFatura, and handlers that use it need a vmFatura set first.
    /// </summary>
    vmFatura buModel => DataContext as vmFatura;

    public ucFatura_CircularButtons()
    {
        InitializeComponent();
        // Runs after InitializeComponent, so it sees the controls already loaded from markup.
        BuildLayout();
    }

    private async void btn_Ekle_Click(object sender, RoutedEventArgs e)
    {
        await buModel.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle);
    }

    /// <summary>
    /// Builds four colour entries and shows them as a popup menu; picking one writes a colour to
    /// gecerliObje.sluj_buyruk_rengi.
    /// </summary>
    private async void Tiklandi_BuyrukRenki(object sender, RoutedEventArgs e)
    {
        var menu_entries = new List<MenuEntry>();

        var me = new MenuEntry() { HeaderText = Kesh.AyarBu.isim_renk_yeshil, IconColor = Converters.RenkCevirici.BrGreen, FontIcon_Value = IkonFont.fas_fill, FontIcon_Family = IkonFont.FONT_AWESOME };
        // The lambda reads buModel when the entry is clicked, not when the menu is built, so it
        // uses whatever DataContext is current at that moment.
        me.OnClick = (_) => { buModel.gecerliObje.sluj_buyruk_rengi = OrtElz.renk_yeshil; };
        menu_entries.Add(me);

        // Reassigning me is harmless, because each lambda captures only buModel and a constant,
        // not the variable me.
        me = new MenuEntry() { HeaderText = Kesh.AyarBu.isim_renk_sari, IconColor = Converters.RenkCevirici.BrYellow, FontIcon_Value = IkonFont.fas_fill, FontIcon_Family = IkonFont.FONT_AWESOME };
        me.OnClick = (_) => { buModel.gecerliObje.sluj_buyruk_rengi = OrtElz.renk_sari; };
        menu_entries.Add(me);

        me = new MenuEntry() { HeaderText = Kesh.AyarBu.isim_renk_kirmizi, IconColor = Converters.RenkCevirici.BrRed, FontIcon_Value = IkonFont.fas_fill, FontIcon_Family = IkonFont.FONT_AWESOME };
        me.OnClick = (_) => { buModel.gecerliObje.sluj_buyruk_rengi = OrtElz.renk_kirmizi; };
        menu_entries.Add(me);

        me = new MenuEntry() { HeaderText = Kesh.AyarBu.isim_renk_mavi, IconColor = Converters.RenkCevirici.BrBlue, FontIcon_Value = IkonFont.fas_fill, FontIcon_Family = IkonFont.FONT_AWESOME };
        me.OnClick = (_) => { buModel.gecerliObje.sluj_buyruk_rengi = OrtElz.renk_mavi; };
        menu_entries.Add(me);

        // The handler finishes only after the popup call returns; the colour is set later by the
        // chosen entry's OnClick.
        await vmContextMenu.fnPopup_ContextMenu(menu_entries);
    }

    private void btn_PrintKopyaSayisi_Click(object sender, RoutedEventArgs e)
    {
        buModel.Tiklandi_PrintKopyaSayisi();
    }

    private async void Tiklandi_JemlapCapEt(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_JemlapCapEtFatlary(true);
    }

    private async void Tiklandi_BekleyenFatura_Upload(object sender, RoutedEventArgs e)
    {
        // Both guards must pass; otherwise the handler returns without issuing the command or
        // refreshing the cache.
        if (!buModel.isPreviewMode) // onizlemede yapacak bir sey yok.
        {
            if (!OrtElz.IsAppMode_Draft) // taslakda yapacak bir sey yok.
            {
                await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_BekleyenFatura_Upload);
                // The cache refresh comes after the command and the _fnAzajykGarash await, so it
                // reflects the upload's result.
                await VMler.vmBase._fnAzajykGarash(200);
                await Kesh.doRefreshCache(false, null);
            }
        }
    }

    private async void Tiklandi_BekleyenFatura_Download(object sender, RoutedEventArgs e)
    {
        if (!buModel.isPreviewMode) // onizlemede yapacak bir sey yok.
        {
            if (!OrtElz.IsAppMode_Draft) // taslakda yapacak bir sey yok.
            {
                // Mirrors the upload handler with the download command and the same two guards and
                // follow-up steps.
                await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_BekleyenFatura_Download);
                await VMler.vmBase._fnAzajykGarash(200);
                await Kesh.doRefreshCache(false, null);
            }
        }
    }

    private async void Tiklandi_DiffFaturayi(object sender, RoutedEventArgs e)
    {
        await buModel.fnDiff_Faturayi();
    }

    private async void btnGaralama_Upload_Click(object sender, RoutedEventArgs e)
    {
        // Unlike the pending-invoice handlers, these run with no preview or draft check.
        await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_Upload);
        await VMler.vmBase._fnAzajykGarash(200);
        await Kesh.doRefreshCache(false, null);
    }

    private async void btnGaralama_Download_Click(object sender, RoutedEventArgs e)
    {
        await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_Download);
        await VMler.vmBase._fnAzajykGarash(200);
        await Kesh.doRefreshCache(false, null);
    }

    private async void Tiklandi_UrunKisayollar(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_CokKullanilanUrunler();
    }

    private async void Tiklandi_FaturaUrunleriIcindeAramaYap(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_FaturaUrunleriIcindeAramaYap();
    }

    private async void Tiklandi_ResepteGoreGaralamalar(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_DuzumeGoraGaralamalar();
    }

    private async void tiklandi_gozle_haryt(object sender, RoutedEventArgs e)
    {
        // This search goes through the generic command dispatcher with Ara_Urun, while the
        // neighbouring search handlers call dedicated view-model methods.
        await buModel.I_KomutIslet_Islet(enKomutIslet.Ara_Urun);
    }

    private async void tiklandi_gozle_musderi(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_GozleMusderi();
    }

    private async void tiklandi_gozle_depder(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_GozleDepder();
    }

    private async void tiklandi_gozle_gornushFaktura(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_GozleGornushFaktura();
    }

    private async void tiklandi_gozle_tolegGornushini(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_GozleTolegFatGornushini();
    }

    private async void tiklandi_sendSmsToThese(object sender, RoutedEventArgs e)
    {
        // Calls OrtElz directly with neAraniyor.Fatura and never touches buModel, so it works even
        // when DataContext is not a vmFatura.
        await OrtElz.fnSendSmsBunlara(neAraniyor.Fatura);
    }

    private async void clicked_fromQrCode_useForNormalCase(object sender, RoutedEventArgs e)
    {
        // The two QR handlers differ only in the useForPreview flag passed to the same method.
        await buModel.Tiklandi_QrCodeOkuma(useForPreview: false);
    }

    private async void clicked_fromQrCode_useForPreview(object sender, RoutedEventArgs e)
    {
        await buModel.Tiklandi_QrCodeOkuma(useForPreview: true);
    }
}
