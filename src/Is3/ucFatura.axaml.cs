/*
 * Event handlers behind an invoice editing control. Most button and pointer handlers pass the
 * click to the view model buModel and await it, either through I_KomutIslet_Islet with an
 * enKomutIslet value or through a dedicated Tiklandi_ method. A few handlers write straight into
 * buModel.gecerliObje, the invoice being edited. Several return early while buModel.isPreviewMode
 * is true, so a previewed invoice is left unchanged. Focus handling runs on the main thread and
 * caches the inner text box of an AutoCompleteBox in autoBoxUrun_Inner for later calls.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Obnero;
using Obnero.Ortak;
using Is3.Islemler;
using Is3.VMler;
using Is3.Converters;
using System.Collections.Generic;
using static Obnero.Helper_AnaMenu;
using Newtonsoft.Json;
using System.Linq;

namespace Is3
{
    public partial class ucFatura : BaseUserControl
    {
        /// <summary>
        /// Null or hidden elements are ignored. Otherwise grdSetirlerNormal, when present, gets the
        /// element first, and then focus moves on the main thread: a TextBox has all its text
        /// selected so typing replaces it, and an AutoCompleteBox has its text reset to OrtElz.BOSH
        /// before its inner text box gets focus.
        /// </summary>
        void _fnSetFocus_Ortak(InputElement eleman)
        {
            if (eleman == null) return;
            if (eleman.IsVisible == false) return;
            grdSetirlerNormal?._fnSetFocus_Ortak(eleman);

            // The returned task is not awaited, so this method returns before focus has actually
            // moved.
            OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
            {
                eleman.Focus(NavigationMethod.Unspecified);
                if (eleman is TextBox tb)
                {
                    tb.SelectAll();
                }
                else if (eleman is AutoCompleteBox autoBox)
                {
                    autoBox.SetValue(AutoCompleteBox.TextProperty, OrtElz.BOSH);

                    // The inner box is searched for only once and then kept in the field, so later
                    // calls reuse it whichever AutoCompleteBox is passed in.
                    if (autoBoxUrun_Inner == null)
                    {
                        var texboxler = autoBox.GetVisualDescendants().OfType<TextBox>();
                        // First throws InvalidOperationException if no visual descendant is named
                        // PART_TextBox.
                        autoBoxUrun_Inner = texboxler.First(bir => bir.Name == "PART_TextBox");
                    }
                    autoBoxUrun_Inner.Focus(NavigationMethod.Unspecified);
                    autoBoxUrun_Inner.Focus(NavigationMethod.Unspecified);
                }
                return;
            }).ConfigureAwait(false);
        }

        async void btn_Ekle_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e) { await buModel.I_KomutIslet_Islet(enKomutIslet.EKD_Ekle); }

        void btn_PrintKopyaSayisi_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e) { buModel.Tiklandi_PrintKopyaSayisi(); }

        async void btnGaralama_Upload_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_Upload);
            // The cache refresh starts only after the upload command and the 200 pause have both
            // finished.
            await vmBase._fnAzajykGarash(200); await Kesh.doRefreshCache(false, null);
        }

        async void btnGaralama_Download_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.I_KomutIslet_Islet(enKomutIslet.Fatura_GaralamaFatura_Download);
            // Same order as the upload handler: command, then pause, then a cache refresh with the
            // same arguments.
            await vmBase._fnAzajykGarash(200); await Kesh.doRefreshCache(false, null);
        }

        async void Tiklandi_UrunKisayollar(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.Tiklandi_CokKullanilanUrunler();
        }

        async void Tiklandi_DiffFaturayi(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.fnDiff_Faturayi();
        }
        async void Tiklandi_ExcelExportHelp(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await bskWnd_ChangeLogProgramin.fnShowExcelFaturaExportHelp();
        }
        async void Tiklandi_FaturaUrunleriIcindeAramaYap(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.Tiklandi_FaturaUrunleriIcindeAramaYap();
        }

        async void tiklandi_gozle_haryt(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.I_KomutIslet_Islet(enKomutIslet.Ara_Urun);
        }

        async void tiklandi_gozle_musderi(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.Tiklandi_GozleMusderi();
        }



        async void tiklandi_gozle_depder(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.Tiklandi_GozleDepder();
        }

        async void tiklandi_gozle_gornushFaktura(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.Tiklandi_GozleGornushFaktura();
        }

        async void tiklandi_gozle_tolegGornushini(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.Tiklandi_GozleTolegFatGornushini();
        }

        /// <summary>
        /// Sends an SMS through OrtElz for the Fatura search type; buModel is not involved.
        /// </summary>
        async void tiklandi_sendSmsToThese(object sender, Avalonia.Interactivity.RoutedEventArgs e) { await OrtElz.fnSendSmsBunlara(neAraniyor.Fatura); }
        async void Tiklandi_YeniKoduTxt(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.Tiklandi_YeniKoduTxt();
        }

        #region BuyrukRenki
        async void Tiklandi_BuyrukRenki(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Builds a four-item popup menu. Each item takes its label from a Kesh.AyarBu setting
            // and shows a filled icon in the matching brush. Clicking an item sets the current
            // invoice's sluj_buyruk_rengi to the matching OrtElz colour constant. The grk argument
            // is ignored.
            List<ItemTek> tkler = new List<ItemTek>();
            tkler.Add(new ItemTek() { hat = Kesh.AyarBu.isim_renk_yeshil, renkIkonun = RenkCevirici.BrGreen, FontIkonValue = IkonFont.fas_fill, FontIkonAilesi = IkonFont.FONT_AWESOME, OnClick = (grk =>
            {
                buModel.gecerliObje.sluj_buyruk_rengi = OrtElz.renk_yeshil;
            }
            )});
            tkler.Add(new ItemTek() { hat = Kesh.AyarBu.isim_renk_sari, renkIkonun = RenkCevirici.BrYellow, FontIkonValue = IkonFont.fas_fill, FontIkonAilesi = IkonFont.FONT_AWESOME, OnClick = (grk =>
            {
                buModel.gecerliObje.sluj_buyruk_rengi = OrtElz.renk_sari;
            }) });
            tkler.Add(new ItemTek() { hat = Kesh.AyarBu.isim_renk_kirmizi, renkIkonun = RenkCevirici.BrRed, FontIkonValue = IkonFont.fas_fill, FontIkonAilesi = IkonFont.FONT_AWESOME, OnClick = (grk =>
            {
                buModel.gecerliObje.sluj_buyruk_rengi = OrtElz.renk_kirmizi;
            }) });
            tkler.Add(new ItemTek() { hat = Kesh.AyarBu.isim_renk_mavi, renkIkonun = RenkCevirici.BrBlue, FontIkonValue = IkonFont.fas_fill, FontIkonAilesi = IkonFont.FONT_AWESOME, OnClick = (grk =>
            {
                buModel.gecerliObje.sluj_buyruk_rengi = OrtElz.renk_mavi;
            }) });
            // The colour is written only from inside an item's OnClick, so closing the menu
            // without choosing leaves it unchanged.
            await Helper_AnaMenu.fnPopup_ContextMenu(tkler);
        }
        #endregion

        async void Tiklandi_ResepteGoreGaralamalar(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            await buModel.Tiklandi_DuzumeGoraGaralamalar();
        }

        async void Tiklandi_KursTersine(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Opens the window with the two ledger currency names in swapped order, defter2 first
            // and then defter1, plus the current rate. The callback writes the value it returns
            // back into conversionRateWalyuta.
            await bskWnd_KursWalyutaTersine.fnGoster(
              buModel.gecerliObje.sluj_adi_walyuta_defter2,
              buModel.gecerliObje.sluj_adi_walyuta_defter1,
              buModel.gecerliObje.conversionRateWalyuta,
              deger => { buModel.gecerliObje.conversionRateWalyuta = deger; });
        }

        void Tiklandi_ChangeKursWalyuta(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Copies the numeric control's Value as it stands, with no preview-mode check.
            buModel.gecerliObje.conversionRateWalyuta = num_kursWalyuta.Value;
        }

        void fnGoster_Calc(Fatura fatBu, FaturaKalemi kalemBu, string degisenNe)
        {
            // The calculator opens only in touch mode and never in preview mode. degisenNe names
            // the invoice property to edit, taken through nameof by the callers.
            if (buModel.isPreviewMode == true) return;
            if (buModel.IsDokunmatikMod == false) return;
            fnPopup_Calc(fatBu, kalemBu, degisenNe);
        }

        void ButtonAlinanPara_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Passing null for the line item aims the calculator at a field of the invoice itself
            // rather than at a row.
            fnGoster_Calc(buModel.gecerliObje, null, nameof(Fatura.sluj_AlinanPara));
        }

        void ButtonIskonto_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            fnGoster_Calc(buModel.gecerliObje, null, nameof(Fatura.iskonto));
        }

        async void Tiklandi_ManualPromoAksiya(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            // Gives the promo window the current invoice and its promo line collection together
            // with the verDesc flag.
            await bskWnd_FaturaTopar_ManualPromo.fnManualPromo(buModel.verDesc.isSonKTelzem, buModel.gecerliObje, buModel.gecerliObje.sluj_kalems_promo);
        }


        #region INTERNAL FUNCTIONS

        /// <summary>
        /// Being async void, this returns to fnGoster_Calc before the popup closes, and no caller
        /// can observe an exception from it.
        /// </summary>
        async void fnPopup_Calc(Fatura fatBu, FaturaKalemi kalemBu, string degisenNe)
        {
            await Helper_AnaMenu.fnPopup_Calculator(fatBu, kalemBu, degisenNe);
        }

        void Tiklandi_SilDepderi(object sender, EventArgs e)
        {
            // Runs synchronously; whatever the model does to remove the ledger is not awaited
            // here.
            buModel.Tiklandi_DefterSil();
        }


        async void Tiklandi_GozleDepder(object sender, EventArgs e)
        {
            await buModel.Tiklandi_DefterSec();
        }

        async void Tiklandi_Search_TypeOfTransaction(object sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            // Unlike the button handler tiklandi_gozle_gornushFaktura, this pointer-pressed
            // version does nothing in preview mode.
            if (buModel.isPreviewMode == true) return;
            await buModel.Tiklandi_GozleGornushFaktura();
        }

        async void Tiklandi_Search_PaymentType(object sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            // Same preview guard as above, in front of the payment-type picker.
            if (buModel.isPreviewMode == true) return;
            await buModel.Tiklandi_GozleTolegFatGornushini();
        }

        async void Tiklandi_Search_BellikHashtag(object sender, Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (buModel.isPreviewMode == true) return;
            // Uses a static call on vmFatura with OrtElz.LongNoId. A null result means nothing was
            // chosen, and Bellik then keeps its old value.
            string bellikHashtagKod = await vmFatura.Tiklandi_GozleBellikHashtag(OrtElz.LongNoId);
            if (bellikHashtagKod != null)
            {
                buModel.gecerliObje.Bellik = bellikHashtagKod;
            }
        }
        #endregion
    }

}
