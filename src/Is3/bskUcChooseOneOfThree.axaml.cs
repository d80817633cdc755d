/*
 * Shows a set of options as a one-row list box and keeps the two-way string property Tapylan in
 * step with the chosen option. ItemsSource may be a List of UtilsTorrizo.IdToString<long>, a List
 * of IdToString<string> or a List<string>; the list box gets matching display strings in the same
 * order, so a list-box index maps straight back to an ItemsSource element. Picking an item writes
 * that element's Id, or the string itself, to Tapylan. Changes to Tapylan or ItemsSource, and the
 * Loaded event, call fnSetYazi, which finds the element matching Tapylan and selects it. GuiLabel
 * sets a caption that is hidden when empty.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Interactivity;
using Avalonia.Media;
using System;
using System.Collections;
using System.Collections.Generic;
using Obnero.Ortak;
using System.Linq;
using Is3.Converters;

namespace Is3
{
    public partial class bskUcChooseOneOfThree : UserControl
    {
        public static readonly StyledProperty<string> TapylanProperty =
           Avalonia.AvaloniaProperty.Register<bskUcChooseOneOfThree, string>(nameof(Tapylan), defaultBindingMode: Avalonia.Data.BindingMode.TwoWay);
        public string Tapylan
        {
            get { return GetValue(TapylanProperty); }
            set
            {
                SetValue(TapylanProperty, value);
            }
        }

        public static readonly DirectProperty<bskUcChooseOneOfThree, string>
            GuiLabelProperty = AvaloniaProperty.RegisterDirect<bskUcChooseOneOfThree, string>("GuiLabel", o => o.GuiLabel, (o, v) => o.GuiLabel = v);

        private string _GuiLabel;
        public string GuiLabel
        {
            get => _GuiLabel;
            set
            {
                SetAndRaise(GuiLabelProperty, ref _GuiLabel, value);
                // This runs on every set, even when SetAndRaise finds the value unchanged, so the
                // caption text and visibility are always refreshed.
                GuiLabelProperty_PropertyChanged(value);
            }
        }

        public static readonly StyledProperty<IList> ItemsSourceProperty =
            AvaloniaProperty.Register<bskUc_SelectSingleId, IList>(nameof(ItemsSource));
        public IList ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        public static readonly StyledProperty<IBrush> OptionsBackgroundProperty =
            Avalonia.AvaloniaProperty.Register<bskUcChooseOneOfThree, Avalonia.Media.IBrush>(nameof(OptionsBackgroundProperty));
        public Avalonia.Media.IBrush OptionsBackground
        {
            get { return GetValue(OptionsBackgroundProperty); }
            set
            {
                SetValue(OptionsBackgroundProperty, value);
            }
        }



        static bskUcChooseOneOfThree()
        {
            // Class handlers are registered once per type and passed the instance whose property
            // changed.
            TapylanProperty.Changed.AddClassHandler<bskUcChooseOneOfThree>((x, e) => x.TapylanProperty_PropertyChanged_Yeni(e));

            OptionsBackgroundProperty.Changed.AddClassHandler<bskUcChooseOneOfThree>((x, e) =>
            {
                // Clearing OptionsBackground makes the list transparent instead of leaving the
                // previous brush.
                if (x.OptionsBackground == null)
                {
                    x.lb_secenekler.Background = RenkCevirici.BrTransparent;
                }
                else
                {
                    x.lb_secenekler.Background = x.OptionsBackground;
                }
            });
            ItemsSourceProperty.Changed.AddClassHandler<bskUcChooseOneOfThree>((x, e) =>
            {
                List<string> liste = new List<string>();
                // Only these three list types are recognised. Any other IList leaves liste empty,
                // so no options show and fnSetYazi selects nothing.
                if (x.ItemsSource is List<UtilsTorrizo.IdToString<long>> l)
                {
                    liste = l.Select(bir => bir.Yazi).ToList();
                }
                else if (x.ItemsSource is List<UtilsTorrizo.IdToString<string>> s)
                {
                    liste = s.Select(bir => bir.Yazi).ToList();
                }
                else if (x.ItemsSource is List<string> sl)
                {
                    liste = HelperJson.DerinKopyaJson<List<string>>(sl);
                }

                if (liste.isVarElemanBunda())
                {
                    // One column per option gives equal widths. For example, three options give
                    // Columns = 3, laid out in a single row.
                    x.lb_secenekler.ItemsPanel = new FuncTemplate<Panel>(() => new UniformGrid()
                    {
                        Columns = liste.Count,
                        Margin = new Thickness(0)
                    });
                }
                else
                {
                    // An empty option list gets a TorrizoHorizontalGrid panel instead, since a
                    // UniformGrid would have zero columns.
                    x.lb_secenekler.ItemsPanel =
                    new FuncTemplate<Panel>(() => new TorrizoHorizontalGrid());
                }

                // The selection is matched against Tapylan again for the new options.
                x.lb_secenekler.ItemsSource = liste;
                x.fnSetYazi();
            });

        }
        public bskUcChooseOneOfThree()
        {
            this.InitializeComponent();

            // Tapylan may be set before the control is loaded, so the selection is applied again
            // once it is.
            this.Loaded += (s, e) =>
            {
                fnSetYazi();
            };

            this.lb_secenekler.SelectionChanged += (x, y) =>
            {
                // Indexing below assumes ItemsSource has the selected position, so an empty source
                // is skipped.
                if (ItemsSource.hasNoElements())
                {
                    return;
                }

                // The selection is cleared when fnSetYazi finds no match. Returning here keeps
                // Tapylan as it was rather than blanking it.
                if (lb_secenekler.SelectedIndex == -1)
                {
                    return;
                }

                int secilenIndex = lb_secenekler.SelectedIndex;
                if (ItemsSource is List<UtilsTorrizo.IdToString<long>> l)
                {
                    var eleman = l[secilenIndex];
                    if (eleman != null)
                    {
                        // The long Id is turned into text because Tapylan is a string. fnSetYazi
                        // then compares it with Id.ToString() to find the element again.
                        Tapylan = eleman.Id.SafeString();
                    }
                }
                else if (ItemsSource is List<UtilsTorrizo.IdToString<string>> s)
                {
                    var eleman = s[secilenIndex];
                    if (eleman != null)
                    {
                        Tapylan = eleman.Id;
                    }
                }
                else if (ItemsSource is List<string> str)
                {
                    Tapylan = str[secilenIndex];
                }
            };

        }


        private void GuiLabelProperty_PropertyChanged(object newValue)
        {
            string yazi = newValue.SafeString();
            tb_label.Text = yazi;
            // The caption takes no space when the text equals OrtElz.BOSH.
            tb_label.IsVisible = yazi != OrtElz.BOSH;
        }
        private void TapylanProperty_PropertyChanged_Yeni(AvaloniaPropertyChangedEventArgs e)
        {
            fnSetYazi();
        }
        /// <summary>
        /// Finds the index of the element whose Id, or string value, matches Tapylan. For example,
        /// with elements (Id 5, "A") and (Id 7, "B") and Tapylan "7", the index is 1. If Ids
        /// repeat, the first match wins.
        /// </summary>
        private void fnSetYazi()
        {
            int secilenIndex = -1;
            if (this.ItemsSource is List<UtilsTorrizo.IdToString<long>> l)
            {
                var eleman = l.FirstOrDefault(bir => bir.Id.ToString() == Tapylan.SafeString());
                if (eleman != null)
                {
                    secilenIndex = l.IndexOf(eleman);
                }
            }
            else if (ItemsSource is List<UtilsTorrizo.IdToString<string>> s)
            {
                var eleman = s.FirstOrDefault(bir => bir.Id.ToString() == Tapylan.SafeString());
                if (eleman != null)
                {
                    secilenIndex = s.IndexOf(eleman);
                }
            }
            else if (ItemsSource is List<string> str)
            {
                secilenIndex = str.IndexOf(Tapylan.SafeString());
            }
            // The value -1 clears the selection. Setting an index also fires SelectionChanged,
            // which writes back the same Id; a styled property does not raise Changed for an equal
            // value, so the loop stops there.
            lb_secenekler.SelectedIndex = secilenIndex;

        }
    }
}
