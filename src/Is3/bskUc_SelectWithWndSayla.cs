/*
 * A picker control for one search category (ArananShey) that keeps a list of selected IDs
 * (Tapylanlar) and shows a summary of it on its button. The button's handler opens a selection
 * window seeded with the current list and writes any non-null result back to Tapylanlar. A second
 * handler shows the selected items as a sorted list of names, masking prohibited ones. Setting
 * Tapylanlar, IsHepsiYazisiIfEmpty or IsAutoGuiLabel reruns fnSetYaziyi, so the button caption
 * follows those values.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Flurl.Http;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using static Obnero.Ortak.OrtElz;

namespace Is3
{
    public partial class bskUc_SelectWithWndSayla : UserControl
    {
        #region xaml

        /// <summary>
        /// Category being searched; it drives sorting, naming, masking and the auto label. Both
        /// click handlers stop at once when it equals 0.
        /// </summary>
        public static readonly DirectProperty<bskUc_SelectWithWndSayla, neAraniyor> ArananSheyProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectWithWndSayla, neAraniyor>(nameof(ArananShey),
            o => o.ArananShey, (o, v) => o.ArananShey = v, neAraniyor.Belirsiz);

        public neAraniyor ArananShey
        {
            get => _ArananShey;
            set => SetAndRaise(ArananSheyProperty, ref _ArananShey, value);
        }
        neAraniyor _ArananShey = neAraniyor.Belirsiz;




        public static readonly DirectProperty<bskUc_SelectWithWndSayla, List<string>?> TapylanlarProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectWithWndSayla, List<string>>(nameof(Tapylanlar),
            o => o.Tapylanlar, (o, v) => o.Tapylanlar = v);

        /// <summary>
        /// Any assignment, including one from the selection window or from a binding, raises the
        /// change and then rebuilds the button caption.
        /// </summary>
        public List<string> Tapylanlar
        {
            get => _Tapylanlar;
            set
            {
                SetAndRaise(TapylanlarProperty, ref _Tapylanlar, value);
                fnSetYaziyi();
            }
        }
        List<string> _Tapylanlar = null;



        public static readonly DirectProperty<bskUc_SelectWithWndSayla, string?> GuiLabelProperty =
           AvaloniaProperty.RegisterDirect<bskUc_SelectWithWndSayla, string>(nameof(GuiLabel),
           o => o.GuiLabel, (o, v) => o.GuiLabel = v);

        /// <summary>
        /// The setter writes straight to tb_label and hides it when the value is null or empty, so
        /// no separate binding is needed for the label.
        /// </summary>
        public string GuiLabel
        {
            get => _GuiLabel;
            set
            {
                SetAndRaise(GuiLabelProperty, ref _GuiLabel, value);
                tb_label.Text = value;
                tb_label.IsVisible = !string.IsNullOrEmpty(value);
            }
        }
        string _GuiLabel;


        public static readonly DirectProperty<bskUc_SelectWithWndSayla, bool> IsHepsiYazisiIfEmptyProperty =
              AvaloniaProperty.RegisterDirect<bskUc_SelectWithWndSayla, bool>(nameof(IsHepsiYazisiIfEmpty),
              o => o.IsHepsiYazisiIfEmpty, (o, v) => o.IsHepsiYazisiIfEmpty = v);

        /// <summary>
        /// Eğer hiç birşey seçilmemişse butonda "Hepsi" yazacak
        /// </summary>
        public bool IsHepsiYazisiIfEmpty
        {
            get => _IsHepsiYazisiIfEmpty;
            set
            {
                SetAndRaise(IsHepsiYazisiIfEmptyProperty, ref _IsHepsiYazisiIfEmpty, value);
                fnSetYaziyi();
            }
        }
        bool _IsHepsiYazisiIfEmpty = false;




        public static readonly DirectProperty<bskUc_SelectWithWndSayla, bool> IsAutoGuiLabelProperty =
             AvaloniaProperty.RegisterDirect<bskUc_SelectWithWndSayla, bool>(nameof(IsAutoGuiLabel),
              o => o.IsAutoGuiLabel, (o, v) => o.IsAutoGuiLabel = v);

        /// <summary>
        /// Butonda aranan şeyin türü (mesela "Zaman") başta yazılacak
        /// </summary>
        public bool IsAutoGuiLabel
        {
            get => _IsAutoGuiLabel;
            set
            {
                SetAndRaise(IsAutoGuiLabelProperty, ref _IsAutoGuiLabel, value);
                fnSetYaziyi();
            }
        }
        bool _IsAutoGuiLabel = false;


        #endregion
        #region Private

        /// <summary>
        /// Looked up again on each access, so it always matches the current ArananShey.
        /// </summary>
        BazDbInfo.neAraniyorDesc _desc => BazDbInfo.verDescNeAraniyor(ArananShey);


        #endregion




        public bskUc_SelectWithWndSayla()
        {
            InitializeComponent();
        }




        /// <summary>
        /// Opens the selection window with the current list. A null result leaves the selection
        /// unchanged. A non-null one replaces it, and the setter then refreshes the caption.
        /// </summary>
        private async void Tiklandi_Gozle(object sender, RoutedEventArgs e)
        {
            if (ArananShey == 0)
            {
                return;
            }

            var yeni = await Helper_Arama.fnWndSaylaBasitArama(ArananShey,
                Tapylanlar, null, null);

            yeni.DoIfNotNull(ntj =>
            {
                Tapylanlar = ntj;   // BURADA ÜZERİNE ATANIYOR, BBÇ.
            });

            return;
        }

        /// <summary>
        /// Reports the current selection in a message box. An empty list gives the "all" text when
        /// IsHepsiYazisiIfEmpty is set, and the nothing-found text otherwise; this check must come
        /// before the plain empty check.
        /// </summary>
        private async void Tiklandi_HangilerSecili(object sender, RoutedEventArgs e)
        {
            if (ArananShey == 0)
            {
                // With no category there is nothing to sort or name, so only an error result is
                // shown.
                await _IslemSonucu.fnCiktiHata(enYazilar.other_category_qstMarksUnknown).isHaltProcessingNeeded();
                return;
            }


            if (Tapylanlar.isYokElemanBunda() && IsHepsiYazisiIfEmpty)
            {
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(klYazi.ToYazi(enYazilar.common_allnone_all), null);
                return;
            }

            if (Tapylanlar.isYokElemanBunda())
            {
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(klYazi.ToYazi(enYazilar.search_common_nothingWasFound), null);
                return;
            }


            // IDs are ordered for the category before naming, so the list follows that order
            // rather than the order of selection.
            var tapIDsSorted = Kesh._Sirala(Tapylanlar, ArananShey).ToList();

            var tapYazilar = tapIDsSorted.Select(bir =>
            {
                // if the object is prohibited then returns the masked text
                return
                !terminalCur.sluj_isYasak(bir, ArananShey) ? _desc.fn_arama_adi_from_id(bir)
                : klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
            }).ToList();



            // Caption plus count, a blank line, then one name per line; three IDs give the count 3
            // followed by three lines.
            var msgCont = klYazi.Anx_SPC(enYazilar.search_common_foundItemsCount) + tapYazilar.Count 
            + NEWLINE_DOUBLE + string.Join(NEWLINE, tapYazilar);

            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(msgCont, null);

            return;
        }




        /// <summary>
        /// Rebuilds the button text from the optional category prefix and the selection state.
        /// </summary>
        private void fnSetYaziyi()
        {
            var sender = this;

            var oky = BOSH;
            if (sender.IsAutoGuiLabel)
            {
                // Prefix is the category's friendly type name followed by a dot and a space, used
                // only when IsAutoGuiLabel is true.
                oky = BazDbInfo.verDescNeAraniyor(ArananShey).FriendlyTypeName() + NOKTA + PROBEL;
            }


            // An empty selection shows the prefix with either the "all" text or the
            // unknown-category text, never a count.
            if (Tapylanlar.isYokElemanBunda())
            {
                if (sender.IsHepsiYazisiIfEmpty)
                {
                    sender.run_yaziyla.Content = oky + klYazi.ToYazi(enYazilar.common_allnone_all);
                    return;
                }

                sender.run_yaziyla.Content = oky + klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                return;
            }
            else
            {
                // A non-empty selection shows the prefix, the selected-items caption and the
                // number of IDs; two IDs put 2 after the caption.
                sender.run_yaziyla.Content =
                    klYazi.Anx(klYazi.Anx_CLN(klYazi.Anx(
                            oky,
                            enYazilar.search_common_selectedItemsCount))
                            ,
                            Tapylanlar.Count());
            }
        }
    }
}
