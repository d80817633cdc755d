/*
 * Settings panel for general options: the constructor builds the view model and makes it the data
 * context, and each handler then edits that model's current object. The handlers maintain the
 * scale barcode template list, load or clear a printer logo, start the run of
 * vmAyarlar_Genel.fnDevirYap, and keep the list of found items for oc_DevirdeSil.
 */
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Obnero.Ortak;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using AvaCommon;

namespace Is3;

public partial class ucAyar_Genel : UserControl
{
    /// <summary>
    /// Created once in the constructor and shared by every handler, so edits to its collections are
    /// what the bound controls show.
    /// </summary>
    vmAyarlar_Genel buModel;
    public ucAyar_Genel()
    {
        InitializeComponent();
        ucTerminal.fnIzinleriGoster(pnlCekSecenekleri, typeof(SablonMustCekIcin));
        buModel = new vmAyarlar_Genel();
        this.DataContext = buModel;
    }
    void btnBarkodTerazi_SilBirini_Click(object sender, RoutedEventArgs e)
    {
        // The template to delete comes from the clicked button's Tag, and an empty value does
        // nothing.
        var s = sender.FromTag<string>();
        if (s.SafeString() == OrtElz.BOSH)
            return;
        if (buModel.gecerliObje.ocTeraziBarkodlari.Contains(s))
        {
            buModel.gecerliObje.ocTeraziBarkodlari.Remove(s);
        }
    }
    async void btnBarkodTerazi_EkleBirini_Click(object sender, RoutedEventArgs e)
    {
        OrtElz.OnZalsafenPlatform.fnBeforeEkdKomutlari(enKomutIslet.EKD_Ekle);
        // The upper-cased input is only validated; the normalized out value ss is what gets
        // checked for duplicates and stored.
        var s = buModel.sluj_yeniBarkodTereziShablony.SafeString().ToUpperInvariant();
        if (s == OrtElz.BOSH)
            return;
        if (!BarkodluTerazidenGelenBilgi.IsCorrectTemplate(s, out var ss))
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Ayar_Genel_barkodScalesFormatIsIncorrect) 
                              .isHaltProcessingNeeded(true);
            return;
        }
        // A template already in the list is ignored without a message.
        if (buModel.gecerliObje.ocTeraziBarkodlari.Contains(ss))
        {
            return;
        }
        buModel.gecerliObje.ocTeraziBarkodlari.Add(ss);
    }
    async void Tiklandi_BarkodluTerazi_About(object sender, RoutedEventArgs e)
    {
        await OrtElz.OnZalsafenPlatform.MsgBox_Basit(enYazilar.other_explanationForBarcodeOfBarcodeScales.ToYazi());
    }
    async void TiklandiDevirYap(object sender, RoutedEventArgs e)
    {
        var dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_ZIP();
        // A null name means the save dialog was cancelled.
        if (dosya_adi == null)
            return;
        // The cache is refreshed first, and if its result asks to halt, fnDevirYap is never
        // called.
        if (await (await Kesh.doRefreshCache(true)).isHaltProcessingNeeded(true))
            return;

        await vmAyarlar_Genel.fnDevirYap(this.buModel, dosya_adi);
    }
    void Tiklandi_Logo_Clear(object sender, RoutedEventArgs e)
    {
        // Setting Logo to null clears the logo.
        buModel.gecerliObje.Logo = null;
    }
    async void Tiklandi_Logo_SelectImage(object sender, RoutedEventArgs e)
    {
        //(1) simülasyon modunda, sus
        if (this.buModel.isPreviewMode)
            return;

        //(2) güncel dosya adını verelim
        var dosya_adi = await Helper_Excel.VerDosyaAdini_OpenIcin_Resim();
        if (dosya_adi == null)
            return;

        //(3) işleyelim
        try
        {
            // Converts a percentage to a fraction, so 80 becomes 0.8; values outside [0.01, 1),
            // such as 0 or 100, fall back to 0.8.
            float threshdold = (float)this.buModel.gecerliObje.slujBlackThreshold / 100;
            if (threshdold < 0.01f || threshdold >= 1.00f)
                threshdold = 0.8f;

            var o100 = ResimIsle.fnCekPrinterIcin_GetBitmapData(await dosya_adi.OpenReadAsync(), threshdold);
            // An image wider or taller than 1000 pixels is reported with its size and not stored.
            if (o100.Width > 1000 || o100.Height > 1000)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.receiptPrinterLogo_imageSizeIs.Anx_CLN().Anx(o100.Width).Anx_SPC()
                    + OrtElz.IKS.Anx_SPC().Anx(o100.Height).Anx_NL().Anx(enYazilar.receiptPrinterLogo_imageShouldntBeBiggerThan))
                    .isHaltProcessingNeeded(true);
                return;
            }
            buModel.gecerliObje.Logo = o100;
        }
        catch (System.Exception bahar)
        {
            // Any failure while opening or converting the file is shown with its message, and the
            // current logo is kept.
            await _IslemSonucu.fnCiktiHata(enYazilar.receiptPrinterLogo_imageCouldntBeOpened.ToYazi()
                + OrtElz.NOKTA.Anx_SPC() + bahar.Message)
                .isHaltProcessingNeeded(true);
            return;
        }
    }
    async void Tiklandi_DevirdeBunlariSil(object sender, RoutedEventArgs e)
    {
        // Pairs each search type with its display name so the picker can show the Value while the
        // Key drives the next search.
        List<Ikili<neAraniyor, string>> ocAramaTurleri = new List<neAraniyor>
        {
            neAraniyor.Depo,
                neAraniyor.Hesap,
                neAraniyor.Musteri,
                neAraniyor.PromoAksiya,
                neAraniyor.Terminal,

                neAraniyor.IskontoGenel,
                neAraniyor.Urun
        }.Select(bir =>
        {
            return new Ikili<neAraniyor, string>(bir, BazDbInfo.verDescNeAraniyor(bir).FriendlyTypeName());
        }).ToList();
        (await Helper_Arama.fnBasitArama_ValsGeneric<Ikili<neAraniyor, string>>(ocAramaTurleri, bir => bir.Value))
            .DoIfNotNull(async gelen =>
            {
                // If a type is picked, a search for it runs, and any found item is stored together
                // with that type.
                var istenen = gelen.Key;
                await Helper_Arama.fnBasitAramaYap(istenen)
                                  .NetijeyleDo(bulunan =>
                                  {
                                      buModel.oc_DevirdeSil.Add(new Ikili<neAraniyor, I_Bulunanlar>(istenen, bulunan));
                                  });
            });
    }
    void Tiklandi_DevirdeBunlariSil_RemoveSingle(object sender, RoutedEventArgs e)
    {
        // The Tag holds the same pair object that was added to the list, so Remove takes that
        // entry out.
        var s = sender.FromTag<Ikili<neAraniyor, I_Bulunanlar>>();
        if (s == null)
            return;
        buModel.oc_DevirdeSil.Remove(s);
    }
    async void TiklandiHelpAboutFileUpload(object sender, RoutedEventArgs e)
    {
        await bskWnd_ChangeLogProgramin.fnShowFileUploadHelp();
    }
}
