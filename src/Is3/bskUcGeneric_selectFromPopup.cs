/*
 * A dropdown-style control that shows the name matching the selected long id from a list of
 * id/name options and lets the user pick another by clicking. A pointer release on the inner grid
 * awaits Helper_Arama.fnBasitArama_ValsGeneric with the options and their names, and a non-null
 * result is written to StatusGecerli. The StatusGecerli setter re-renders the label through
 * fnSetYazi and the overridable fnSetYazi_ASIL. CanSelectFromList both gates the picker and shows
 * or hides the arrow glyph.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia;
using Avalonia.Interactivity;
using Avalonia.Utilities;
using Obnero.Ortak;
using Is3.Dil;
using Is3.Islemler;
using Is3.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace Is3
{
    public class bskUcGeneric_selectFromPopup : BaseUserControl
    {
        public List<_I_IdAdi<long>> lstSecenekler { get; private set; }
        TextBlock tb_yazi_hali, tb_selector;
        public bskUcGeneric_selectFromPopup()
        {
            VerticalContentAlignment = Avalonia.Layout.VerticalAlignment.Center;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            // The transparent brush makes the whole grid hit-testable, so a click on empty space
            // in either column still raises PointerReleased.
            Grid grdMain = new Grid() { Height = 35, ColumnDefinitions = { new ColumnDefinition(Avalonia.Controls.GridLength.Star), new ColumnDefinition(Avalonia.Controls.GridLength.Auto) }, Background = RenkCevirici.BrTransparent };
            grdMain.PointerReleased += async (x, y) => await _fn_sec_listeden();
          
            tb_selector = new TextBlock() { Margin = new Thickness(3), Text = IkonFont.ep_triangle_down, FontFamily = IkonFont.FONT_ENTYPO, FontSize = 18, VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center, TextAlignment = TextAlignment.Center, TextWrapping = TextWrapping.Wrap, MaxLines = 2, Foreground = RenkCevirici.BrBlue };
            grdMain.Children.Add(tb_selector);
                Grid.SetColumn(tb_selector, 1);

                tb_yazi_hali = new TextBlock() { Margin = new Thickness(3), HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Stretch, VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center, TextWrapping = TextWrapping.Wrap, MaxLines = 2, TextAlignment = TextAlignment.Center  , TextTrimming = TextTrimming.CharacterEllipsis, FontWeight= FontWeight.Bold,Text = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown) };
            
            grdMain.Children.Add(tb_yazi_hali);
            // Re-renders once attached, so the label reflects the current value even if
            // StatusGecerli was never assigned after construction.
            this.Loaded += (x, y) => fnSetYazi();
            Content = grdMain;
        }

        public bskUcGeneric_selectFromPopup(List<_I_IdAdi<long>> _lstSecenekler) : this()
        {
            lstSecenekler = _lstSecenekler;
        }
        #region Values
        /// <summary>
        /// Starts at long.MinValue, so unless an option uses that id the lookup finds nothing and
        /// the label shows the unknown-category text.
        /// </summary>
        private long _StatusGecerli = long.MinValue;
        public long StatusGecerli
        {
            get
            {
                return _StatusGecerli;
            }
            set
            {
                // The label is refreshed on every assignment, even when the value is unchanged.
                SetAndRaise(StatusGecerliProperty, ref _StatusGecerli, value);
                this.fnSetYazi();
            }
        }

        public static readonly DirectProperty<bskUcGeneric_selectFromPopup, long> StatusGecerliProperty =
      AvaloniaProperty.RegisterDirect<bskUcGeneric_selectFromPopup, long>(
         "StatusGecerli", o => (o.StatusGecerli), (o, v) => (o.StatusGecerli) = v,0);
        #endregion values

        #region Values
        private bool _CanSelectFromList = true;
        public bool CanSelectFromList
        {
            get
            {
                return _CanSelectFromList;
            }
            set
            {
                SetAndRaise(CanSelectFromListProperty, ref _CanSelectFromList, value);
                // When selection is disabled the arrow is hidden, and _fn_sec_listeden ignores
                // clicks.
                if (tb_selector != null) tb_selector.IsVisible = value;
            }
        }

        public static readonly DirectProperty<bskUcGeneric_selectFromPopup, bool> CanSelectFromListProperty =
      AvaloniaProperty.RegisterDirect<bskUcGeneric_selectFromPopup, bool>(
         "CanSelectFromList", o => (o.CanSelectFromList), (o, v) => (o.CanSelectFromList) = v);
        #endregion values
       
        /// <summary>
        /// Takes the first option whose id equals secilen. With options (1,"A") and (2,"B"),
        /// secilen 2 gives "B" and secilen 5 gives the unknown-category text. A null list also
        /// gives the unknown text. Subclasses can override this to change how an id becomes text.
        /// </summary>
        public virtual void fnSetYazi_ASIL(long secilen, TextBlock _tb)
        {
            var bul = lstSecenekler?.Where(bir => bir.I_sluj_Id == secilen).FirstOrDefault();
            var sonuc = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            if(bul != null)  sonuc = bul.I_sluj_Adi;
            _tb.Text = sonuc;
        }
        private void fnSetYazi()
        {
            fnSetYazi_ASIL(StatusGecerli, tb_yazi_hali);
        }

        /// <summary>
        /// The result of the picker is applied only when it is non-null. Because the change goes
        /// through the StatusGecerli setter, the label updates as well.
        /// </summary>
        async Task _fn_sec_listeden()
        {
            if (CanSelectFromList)
            {
                (await Helper_Arama.fnBasitArama_ValsGeneric(lstSecenekler, (bir) => bir.I_sluj_Adi)).DoIfNotNull((gelen) => StatusGecerli = gelen.I_sluj_Id);
            }
        }
    }
}
