/*
 * Shows a set of options as one row of equal cells inside a ListBox, with an optional caption
 * above it, and keeps the selection in step with the string property Tapylan. Assigning
 * ItemsSource turns any of five list shapes into a list of display strings, then picks the items
 * panel and reselects. Tapylan and the ListBox selection feed each other: fnSetYazi turns Tapylan
 * into a SelectedIndex, and the SelectionChanged handler writes the chosen item's Id, Key or text
 * back into Tapylan. Both directions rely on the display list keeping the same order as
 * ItemsSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using cyrivio.Helpers;
using AvaCommon;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Styling;
using Avalonia.Media;
using UtilsTorrizo;
using static UtilsTorrizo.ConstantsTorrizo;


namespace cyrivio
{
    /// <summary>
    /// Bir label ve altında 3 Option içeren (Süper Adı = "Choose One of Three") ücü kontrol
    /// 
    /// label varsa üstte Grid.Row=0,
    /// altta Border içinde ListBox, Grid.Row=1
    /// 
    /// ListBox'ın ItemPanelı UniformGrid, ItemTemplatei AutoFitTextBlock.
    /// </summary>
    public partial class UcChooseOneOfThree : UserControl
    {
        /// <summary>
        /// Backing field for the direct property GuiLabelProperty; besides storing the value, the
        /// setter also pushes it into tb_label.
        /// </summary>
        string _GuiLabel;
        public string GuiLabel
        {
            get => _GuiLabel;
            set
            {
                SetAndRaise(GuiLabelProperty, ref _GuiLabel, value);
                GuiLabelProperty_PropertyChanged(value);
            }
        }

        /// <summary>
        /// Two-way by default, so a bound value receives the picked key. It holds the chosen item's
        /// Id or Key as text, or the string itself for a List&lt;string&gt;.
        /// </summary>
        public static readonly StyledProperty<string> TapylanProperty =
            AvaloniaProperty.Register<UcChooseOneOfThree, string>(nameof(Tapylan), defaultBindingMode: BindingMode.TwoWay);

        public string Tapylan
        {
            get { return GetValue(TapylanProperty); }
            set { SetValue(TapylanProperty, value); }
        }

        public static readonly DirectProperty<UcChooseOneOfThree, string> GuiLabelProperty =
            AvaloniaProperty.RegisterDirect<UcChooseOneOfThree, string>(nameof(GuiLabel), o => o.GuiLabel, (o, v) => o.GuiLabel = v, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Only List&lt;IdToString&lt;long&gt;&gt;, List&lt;PairTorrizo&lt;long, string&gt;&gt;,
        /// List&lt;IdToString&lt;string&gt;&gt;, List&lt;PairTorrizo&lt;string, string&gt;&gt; and
        /// List&lt;string&gt; are recognised; any other IList leaves the ListBox with an empty list
        /// and no selection.
        /// </summary>
        public static readonly StyledProperty<IList> ItemsSourceProperty =
            AvaloniaProperty.Register<UcChooseOneOfThree, IList>(nameof(ItemsSource), defaultBindingMode: BindingMode.OneWay);

        public IList ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly StyledProperty<IBrush> OptionsBackgroundProperty =
            AvaloniaProperty.Register<UcChooseOneOfThree, IBrush>("OptionsBackgroundProperty", defaultBindingMode: BindingMode.OneWay);

        public IBrush OptionsBackground
        {
            get { return GetValue(OptionsBackgroundProperty); }
            set { SetValue(OptionsBackgroundProperty, value); }
        }

        /// <summary>
        /// Class handlers are registered once here and run for every instance whenever the matching
        /// styled property changes.
        /// </summary>
        static UcChooseOneOfThree()
        {
            TapylanProperty.Changed.AddClassHandler<UcChooseOneOfThree>((x, e) => x.TapylanProperty_PropertyChanged_Yeni(e));

            OptionsBackgroundProperty.Changed.AddClassHandler<UcChooseOneOfThree>((x, e) =>
            {
                // A null brush falls back to Transparent instead of being handed to the ListBox.
                if (x.OptionsBackground == null)
                {
                    x.lb_secenekler.Background = Brushes.Transparent;
                    return;
                }

                x.lb_secenekler.Background = x.OptionsBackground;
            });

            // differentiate with string, pairs and idtostring<t>
            ItemsSourceProperty.Changed.AddClassHandler<UcChooseOneOfThree>((x, e) =>
            {
                // The type tests are independent, but an IList can match at most one of these
                // exact list types, so at most one branch fills liste.
                List<string> liste = [];
                if (x.ItemsSource is List<IdToString<long>> ll1)
                {
                    liste = ll1.Select(bir => bir.Yazi).ToList();
                }
                if (x.ItemsSource is List<PairTorrizo<long, string>> ll2)
                {
                    liste = ll2.Select(bir => bir.Value).ToList();
                }
                if (x.ItemsSource is List<IdToString<string>> ll3)
                {
                    liste = ll3.Select(bir => bir.Yazi).ToList();
                }
                if (x.ItemsSource is List<PairTorrizo<string, string>> ll4)
                {
                    liste = ll4.Select(bir => bir.Value).ToList();
                }


                if (x.ItemsSource is List<string> ll5)
                {
                    liste = ll5.DeepCopyJson();
                }

                // When this check passes, the UniformGrid gets one column per option, so three
                // strings give three equal-width cells in a single row.
                if (liste.isVarElemanBunda())
                {
                    x.lb_secenekler.ItemsPanel = new FuncTemplate<Panel?>(() => new UniformGrid
                    {
                        Columns = liste!.Count,
                        Margin = new Thickness(0),
                    });
                }
                else
                {
                    x.lb_secenekler.ItemsPanel = new FuncTemplate<Panel?>(() => new Is3.TorrizoHorizontalGrid());
                }


                // The ListBox shows only the strings; the original items stay in ItemsSource and
                // are reached by index.
                x.lb_secenekler.ItemsSource = liste;
                // Reselect after the options change, because Tapylan may have been set before the
                // options existed.
                x.fnSetYazi();
            });

        }


        public UcChooseOneOfThree()
        {
            InitializeComponent();
            // fnSetYazi runs again once the control is loaded, so an initial Tapylan selects its
            // item.
            Loaded += (s, e) =>
            {
                fnSetYazi();
            };

            lb_secenekler.SelectionChanged += (x, y) =>
            {
                if (ItemsSource.hasNoElements()) return;
                // Index -1 means the selection was cleared, for example by fnSetYazi finding no
                // match; returning here keeps Tapylan from being overwritten.
                if (lb_secenekler.SelectedIndex == -1) return;
                // The index into the display list is used directly on ItemsSource. This works
                // because liste was built from it in the same order.
                var sira = lb_secenekler.SelectedIndex;
                if (ItemsSource is List<IdToString<long>> ll1)
                {
                    var sec = ll1[sira];
                    if (sec != null)
                        Tapylan = sec.Id!.SafeString();
                }
                if (ItemsSource is List<PairTorrizo<long, string>> ll2)
                {
                    var sec = ll2[sira];
                    if (sec != null)
                        Tapylan = sec.Key!.SafeString();
                }
                if (ItemsSource is List<IdToString<string>> ll3)
                {
                    var sec = ll3[sira];
                    if (sec != null)
                        Tapylan = sec.Id;
                }
                if (ItemsSource is List<PairTorrizo<string, string>> ll4)
                {
                    var sec = ll4[sira];
                    if (sec != null)
                        Tapylan = sec.Key;
                }
                // Plain strings carry no separate key, so the text itself becomes Tapylan.
                if (ItemsSource is List<string> ll5)
                {
                    var sec = ll5[sira];
                    Tapylan = sec;
                }
            };
        }


        private void GuiLabelProperty_PropertyChanged(object? newValue)
        {
            var newVal = newValue.SafeString();
            tb_label.Text = newVal;
            // The caption row is hidden when the converted text equals Symb.BOSH.
            tb_label.IsVisible = newVal != Symb.BOSH;
        }

        private void TapylanProperty_PropertyChanged_Yeni(AvaloniaPropertyChangedEventArgs e)
        {
            fnSetYazi();
        }

        /// <summary>
        /// Maps Tapylan back to a ListBox index by comparing it with each item's Id or Key through
        /// ToString. For example, Tapylan "7" selects the item whose Id is 7. With duplicate keys
        /// the first one wins, and no match leaves -1, which clears the selection.
        /// </summary>
        private void fnSetYazi()
        {
            // Tapylan: Id, Key, Yazi(string)
            var matches = -1;
            if (ItemsSource is List<IdToString<long>> ll1)
            {
                var it = ll1.FirstOrDefault(bir => bir.Id.ToString() == Tapylan.SafeString());
                if (it != null)
                    matches = ll1.IndexOf(it);
            }
            if (ItemsSource is List<PairTorrizo<long, string>> ll2)
            {
                var it = ll2.FirstOrDefault(bir => bir.Key.ToString() == Tapylan.SafeString());
                if (it != null)
                    matches = ll2.IndexOf(it);
            }
            if (ItemsSource is List<IdToString<string>> ll3)
            {
                var it = ll3.FirstOrDefault(bir => bir.Id.ToString() == Tapylan.SafeString());
                if (it != null)
                    matches = ll3.IndexOf(it);
            }
            if (ItemsSource is List<PairTorrizo<string, string>> ll4)
            {
                var it = ll4.FirstOrDefault(bir => bir.Key.ToString() == Tapylan.SafeString());
                if (it != null)
                    matches = ll4.IndexOf(it);
            }
            if (ItemsSource is List<string> ll5)
            {
                var it = Tapylan.SafeString();
                matches = ll5.IndexOf(it);
            }

            // When the index changes, SelectionChanged fires and writes the matched key back into
            // Tapylan; for -1 that handler returns early.
            lb_secenekler.SelectedIndex = matches;
        }
    }
}
