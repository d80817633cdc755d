/*
 * Drives an Avalonia control for an allowed/forbidden pair whose DataContext is either a long- or
 * a string-typed clYasakli_ve_Izinli. The allowed and forbidden buttons call the model's
 * fnSearchYap with true or false: by Click on desktop, by press-and-hold otherwise. The
 * context-menu handler picks whichever model is present, checks it, and shows a popup with a copy
 * item. It adds three paste items only when MyCopyPaste holds a pair of the same generic type
 * under the model's global_uniq_obj_type.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Izinler;
using Obnero.Ortak;
using AvaCommon;
using System;
using System.Threading.Tasks;

namespace Is3
{
    public partial class bskUc_IzinliYasakli_Pair : UserControl
    {
        /// <summary>
        /// These casts are re-evaluated on each access, so they follow DataContext changes made
        /// after construction.
        /// </summary>
        private clYasakli_ve_Izinli<long>? model_long => DataContext as clYasakli_ve_Izinli<long>;
        private clYasakli_ve_Izinli<string>? model_string => DataContext as clYasakli_ve_Izinli<string>;
        public bskUc_IzinliYasakli_Pair()
        {
            this.InitializeComponent();

            // Touch platforms get Holding instead of Click, so a long press is needed to start the
            // search.
            if (OrtElz.isDesktopApp)
            {
                btn_izinli!.Click += async (s, e) => await fnAllowed();
                btn_yasakli!.Click += async (s, e) => await fnForbidden();
            }
            else
            {
                btn_izinli!.Holding += async (s, e) =>  await fnAllowed();
                btn_yasakli!.Holding += async (s, e) => await fnForbidden();
            }
        }

        private async Task fnGosterMenuyu<T>(Is3.Izinler.clYasakli_ve_Izinli<T> bunaGore, object sender)
        {
            // This key is used both to store copies and to look up what can be pasted, so only
            // pairs sharing it can exchange lists.
            var doper = bunaGore.global_uniq_obj_type;

            // If validation fails (for example, _ArananShey is 0), no menu is shown at all, not
            // even the copy item.
            if (await UzantilarOrtak.isHaltProcessingNeeded(fn_izini_validate<T>(bunaGore))) return;
            var cc = new System.Collections.Generic.List<Obnero.Helper_AnaMenu.ItemTek>();

            cc.Add(new()
            {
                hat = Dil.klYazi.ToYazi(enYazilar.action_copypaste_copy),
                renkIkonun = Converters.RenkCevirici.BrBlue,
                FontIkonAilesi = IkonFont.FONT_AWESOME,
                FontIkonValue = IkonFont.fas_copy,
                OnClick = (grk) => fn_izini_copy<T>(bunaGore)
            });


            // The `as` cast yields null when nothing is stored or the stored pair has another
            // generic argument; then only the copy item is offered.
            var pasta_frm = AvaCommon.MyCopyPaste.getObject(doper);
            var pasti = pasta_frm as Is3.Izinler.clYasakli_ve_Izinli<T>;
            if (pasti != null)
            {
                cc.Add(new()
                {
                    hat = Dil.klYazi.Anx_NL(enYazilar.action_copypaste_paste) + Dil.klYazi.ToYazi(enYazilar.alloweProhibitedPair_copyPaste_both),
                    FontIkonAilesi = IkonFont.FONT_AWESOME,
                    FontIkonValue = IkonFont.fas_paste,
                    renkIkonun = Converters.RenkCevirici.BrGreen,
                    OnClick = (grk) =>
                    {
                        // Only this "both" paste carries IsHepsiYasak over; the single-list pastes
                        // below leave the flag unchanged.
                        bunaGore.IsHepsiYasak = pasti.IsHepsiYasak;
                        bunaGore.hs_izinli = HelperJson.DerinKopyaJson(pasti.hs_izinli);
                        bunaGore.hs_yasakli = HelperJson.DerinKopyaJson(pasti.hs_yasakli);
                    }
                });

                cc.Add(new()
                {
                    hat = Dil.klYazi.Anx_NL(enYazilar.action_copypaste_paste) + Dil.klYazi.ToYazi(enYazilar.alloweProhibitedPair_copyPaste_allowedOnes),
                    FontIkonAilesi = IkonFont.FONT_AWESOME,
                    FontIkonValue = IkonFont.fas_paste,
                    renkIkonun = Converters.RenkCevirici.BrGreen,
                    OnClick = (grk) => bunaGore.hs_izinli = HelperJson.DerinKopyaJson(pasti.hs_izinli)
                });

                cc.Add(new()
                {
                    hat = Dil.klYazi.Anx_NL(enYazilar.action_copypaste_paste) + Dil.klYazi.ToYazi(enYazilar.alloweProhibitedPair_copyPaste_prohibitedOnes),
                    FontIkonAilesi = IkonFont.FONT_AWESOME,
                    FontIkonValue = IkonFont.fas_paste,
                    renkIkonun = Converters.RenkCevirici.BrGreen,
                    OnClick = (grk) => bunaGore.hs_yasakli = HelperJson.DerinKopyaJson(pasti.hs_yasakli)
                });
            }


            await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(cc);
        }


        /// <summary>
        /// When neither model is set, an error result is passed to isHaltProcessingNeeded, which
        /// decides whether to stop here.
        /// </summary>
        private async void Tiklandi_ContextMenu(object sender, RoutedEventArgs e)
        {
            if (model_long == null && model_string == null)
            {
                if (await UzantilarOrtak.isHaltProcessingNeeded(Obnero.Ortak._IslemSonucu
                    .fnCiktiHata($"long/string models are both NULL")))
                    return;
            }

            // When a long model is present it is used; the string model is used otherwise.
            if (model_long != null)
                await fnGosterMenuyu(model_long, sender);
            else
                await fnGosterMenuyu(model_string!, sender);
        }


        private Obnero.Ortak._IslemSonucu fn_izini_validate<T>(Is3.Izinler.clYasakli_ve_Izinli<T> bunu)
        {
            // A zero _ArananShey counts as undefined, and the menu is refused.
            if (bunu._ArananShey == 0)
                return Obnero.Ortak._IslemSonucu.fnCiktiHata("_ArananShey is BELIRSIZ!");
            return Obnero.Ortak._IslemSonucu.verOlumluCevap();
        }
        private void fn_izini_copy<T>(Is3.Izinler.clYasakli_ve_Izinli<T> bunu)
        {
            // _ArananShey is set explicitly on the copy, so the stored object keeps it even if the
            // JSON round trip does not.
            var _ = HelperJson.DerinKopyaJson(bunu);
            _._ArananShey = bunu._ArananShey;
            MyCopyPaste.putObject(bunu.global_uniq_obj_type, _);
        }

        /// <summary>
        /// true selects the allowed side; fnForbidden passes false. If both models were non-null,
        /// both would be searched in turn.
        /// </summary>
        private async Task fnAllowed()
        {
            if (model_long != null)
                await model_long.fnSearchYap(true);

            if(model_string!=null)
                await model_string.fnSearchYap(true);
        }

        private async Task fnForbidden()
        {
            if (model_long != null)
                await model_long.fnSearchYap(false);

            if (model_string != null)
                await model_string.fnSearchYap(false);
        }
    }
}
