/*
 * A user control that shows how many ids a search has picked, and lets the user run, clear and
 * list that pick. Each bindable direct property stores its value with SetAndRaise and then calls a
 * matching handler. That handler shows or hides a button, sets the label, or rebuilds the link
 * text through fnSetYaziyi. The search button either raises tiklandiCustomSearch for the host or
 * runs the built-in search and stores its result in Tapylanlar, which refreshes the text. Clicking
 * the link on desktop, or holding it elsewhere, opens a message box that lists the picked ids by
 * name.
 */
using System.Collections;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using static Obnero.Ortak.OrtElz;

namespace Is3 {
    // MARK: HELPEKLER -------------
    public partial class bskUc_SelectMultipleIds : UserControl {
        /// <summary>
        /// Selects the kind of record being searched; neAraniyor.Belirsiz blocks searching and
        /// listing and makes the link show the unknown text.
        /// </summary>
        public static readonly DirectProperty<bskUc_SelectMultipleIds, neAraniyor> ArananSheyProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, neAraniyor>(nameof(ArananShey), o => o.ArananShey,
                (o, v) => o.ArananShey = v, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Every direct property here goes through its CLR accessor in the getter and setter
        /// lambdas, so a binding that writes the value also runs that accessor's change handler.
        /// </summary>
        public static readonly DirectProperty<bskUc_SelectMultipleIds, I_Bulunanlar> TapylanlarProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, I_Bulunanlar>(nameof(Tapylanlar), o => o.Tapylanlar,
                (o, v) => o.Tapylanlar = v, defaultBindingMode: BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_SelectMultipleIds, string> GuiLabelProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, string>(nameof(GuiLabel), o => o.GuiLabel, (o, v) => o.GuiLabel = v,
                defaultBindingMode: BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_SelectMultipleIds, bool> CanSearchProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, bool>(nameof(CanSearch),
                o => o.CanSearch, (o, v) => o.CanSearch = v, false, BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_SelectMultipleIds, bool> IsOlsunEskiAramaSonucuProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, bool>(nameof(IsOlsunEskiAramaSonucu),
                o => o.IsOlsunEskiAramaSonucu, (o, v) => o.IsOlsunEskiAramaSonucu = v, false, BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_SelectMultipleIds, bool> IsSilebilirAramaSonucuProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, bool>(nameof(IsSilebilirAramaSonucu),
                o => o.IsSilebilirAramaSonucu, (o, v) => o.IsSilebilirAramaSonucu = v, false, BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_SelectMultipleIds, bool> IsHepsiYazisiIfEmptyProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, bool>(nameof(IsHepsiYazisiIfEmpty),
                o => o.IsHepsiYazisiIfEmpty, (o, v) => o.IsHepsiYazisiIfEmpty = v, false, BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_SelectMultipleIds, bool> IsAutoGuiLabelProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, bool>(nameof(IsAutoGuiLabel),
                o => o.IsAutoGuiLabel, (o, v) => o.IsAutoGuiLabel = v, false, BindingMode.OneWay);

        public static readonly DirectProperty<bskUc_SelectMultipleIds, IList> ItemsSourceProperty =
            AvaloniaProperty.RegisterDirect<bskUc_SelectMultipleIds, IList>(nameof(ItemsSource), o => o.ItemsSource,
                (o, v) => o.ItemsSource = v);

        /// <summary>
        /// A styled property, unlike the others; it is read only to pass on to the built-in search.
        /// </summary>
        public static readonly StyledProperty<bool> IsSmartphoneModeProperty =
            AvaloniaProperty.Register<bskUc_SelectMultipleIds, bool>(nameof(IsSmartphoneMode), defaultValue: false);

        // --- BoundProperties: Locals ---
        private neAraniyor _ArananShey;
        private I_Bulunanlar _Tapylanlar;
        /// <summary>
        /// Compared with BOSH in GuiLabelProperty_PropertyChanged to decide whether the label row
        /// is shown.
        /// </summary>
        private string _GuiLabel = BOSH;
        /// <summary>
        /// Starts true to match the search button, which is created visible; the handler that hides
        /// it runs only when the setter is called.
        /// </summary>
        private bool _CanSearch = true;
        private bool _IsOlsunEskiAramaSonucu = true;
        /// <summary>
        /// Starts true to match the delete button, which is created visible until the setter runs
        /// its handler.
        /// </summary>
        private bool _IsSilebilirAramaSonucu = true;
        private bool _IsHepsiYazisiIfEmpty;
        private bool _IsAutoGuiLabel;
        private IList? _ItemsSource;

        private TextBlock tb_label;
        private Button tb_link_kendisi;
        private Button btnDeleteSearchResult;
        private Button btnSearchYap;

        // MARK: PROPERTIES ---------

        private BazDbInfo.neAraniyorDesc _desc => BazDbInfo.verDescNeAraniyor(ArananShey);

        // MARK: EVENTS -------------
        public event EventHandler? tiklandiCustomSearch;

        // MARK: BoundProperties: Accessors
        public neAraniyor ArananShey {
            get => _ArananShey;
            set {
                // Only stores and raises; the link text picks up a new value on the next
                // fnSetYaziyi call, such as from Loaded or a Tapylanlar change.
                SetAndRaise(ArananSheyProperty, ref _ArananShey, value);
            }
        }

        public I_Bulunanlar Tapylanlar {
            get => _Tapylanlar;
            set {
                SetAndRaise(TapylanlarProperty, ref _Tapylanlar, value);
                // The handler runs on every set, even when SetAndRaise sees an equal value and
                // raises nothing.
                TapylanlarProperty_PropertyChanged(value);
            }
        }

        public string GuiLabel {
            get => _GuiLabel;
            set {
                SetAndRaise(GuiLabelProperty, ref _GuiLabel, value);
                GuiLabelProperty_PropertyChanged(value);
            }
        }

        public bool CanSearch {
            get => _CanSearch;
            set {
                SetAndRaise(CanSearchProperty, ref _CanSearch, value);
                CanSearchProperty_PropertyChanged(value);
            }
        }

        public bool IsOlsunEskiAramaSonucu {
            get => _IsOlsunEskiAramaSonucu;
            set {
                SetAndRaise(IsOlsunEskiAramaSonucuProperty, ref _IsOlsunEskiAramaSonucu, value);
            }
        }

        public bool IsSilebilirAramaSonucu {
            get => _IsSilebilirAramaSonucu;
            set {
                SetAndRaise(IsSilebilirAramaSonucuProperty, ref _IsSilebilirAramaSonucu, value);
                IsSilebilirAramaSonucu_PropertyChanged(value);
            }
        }

        public bool IsHepsiYazisiIfEmpty {
            get => _IsHepsiYazisiIfEmpty;
            set {
                SetAndRaise(IsHepsiYazisiIfEmptyProperty, ref _IsHepsiYazisiIfEmpty, value);
                IsHepsiYazisiIfEmptyProperty_PropertyChanged(value);
            }
        }

        public bool IsAutoGuiLabel {
            get => _IsAutoGuiLabel;
            set {
                SetAndRaise(IsAutoGuiLabelProperty, ref _IsAutoGuiLabel, value);
                IsAutoGuiLabelProperty_PropertyChanged(value);
            }
        }

        public IList? ItemsSource {
            get => _ItemsSource;
            set {
                SetAndRaise(ItemsSourceProperty, ref _ItemsSource, value);
            }
        }


        public bool IsSmartphoneMode {
            get => GetValue(IsSmartphoneModeProperty);
            set => SetValue(IsSmartphoneModeProperty, value);
        }

        public bskUc_SelectMultipleIds() {
            // Must come first, because every property handler dereferences the controls it
            // creates.
            InitializeComponent();
            // Rebuilds the link text once loaded, picking up values such as ArananShey that have
            // no handler of their own.
            Loaded += delegate { fnSetYaziyi(); };

            // Desktop builds open the list on a click; other platforms use the Holding gesture, a
            // press and hold.
            if (OrtElz.isDesktopApp) {
                tb_link_kendisi.Click += async (s, e) => { await fnShowSelected(); };
            } else {
                tb_link_kendisi.Holding += async (s, e) => { await fnShowSelected(); };
            }
        }

        /// <summary>
        /// Builds a three-column, two-row grid. The delete button sits in column 0 and the search
        /// button in column 2, both spanning both rows. The stretched middle column holds the
        /// hidden label above the link-styled button.
        /// </summary>
        private void InitializeComponent() {
            var grid = new Grid() {
                ColumnDefinitions = new ColumnDefinitions {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) }, //0
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, //1
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) }  //2
                },
                RowDefinitions = new RowDefinitions {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) }
                },
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            tb_label = new TextBlock {
                TextWrapping = TextWrapping.NoWrap, TextTrimming = TextTrimming.CharacterEllipsis,
                IsVisible = false,
                Margin = new Thickness(0, 0, 0, 3), FontWeight = FontWeight.Bold,
                HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(tb_label, 1);
            Grid.SetRow(tb_label, 0);
            grid.Children.Add(tb_label);

            tb_link_kendisi = new Button {
                HorizontalAlignment = HorizontalAlignment.Center,
                Content = enYazilar.other_category_qstMarksUnknown.ToYazi(),
                Foreground = RenkCevirici.BrBlue,
                FontWeight = FontWeight.Bold,
                HorizontalContentAlignment = HorizontalAlignment.Center
            };
            tb_link_kendisi.Classes.Add("aishhyperlink");
            Grid.SetColumn(tb_link_kendisi, 1);
            Grid.SetRow(tb_link_kendisi, 1);
            TextBlock.SetTextWrapping(tb_link_kendisi, TextWrapping.NoWrap);
            TextBlock.SetTextTrimming(tb_link_kendisi, TextTrimming.CharacterEllipsis);
            grid.Children.Add(tb_link_kendisi);

            btnDeleteSearchResult = new Button {
                Margin = new Thickness(0), VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(btnDeleteSearchResult, 0);
            Grid.SetRow(btnDeleteSearchResult, 0);
            Grid.SetRowSpan(btnDeleteSearchResult, 2);
            btnDeleteSearchResult.Classes.Add("stilButtonDelete");
            btnDeleteSearchResult.Click += Tiklandi_Clear;
            grid.Children.Add(btnDeleteSearchResult);

            btnSearchYap = new Button {
                Margin = new Thickness(0), VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(btnSearchYap, 2);
            Grid.SetRow(btnSearchYap, 0);
            Grid.SetRowSpan(btnSearchYap, 2);
            btnSearchYap.Classes.Add("stilButtonSearch");
            btnSearchYap.Click += Tiklandi_Gozle;
            grid.Children.Add(btnSearchYap);

            Content = grid;
        }

        private void CanSearchProperty_PropertyChanged(object newValue) {
            btnSearchYap.IsVisible = (bool)newValue;
        }

        private void IsSilebilirAramaSonucu_PropertyChanged(object newValue) {
            btnDeleteSearchResult.IsVisible = (bool)newValue;
        }

        private void GuiLabelProperty_PropertyChanged(object newValue) {
            // SafeString turns the value into a string; the label row is visible only when that
            // text differs from BOSH.
            var GuiLabel = newValue.SafeString();
            tb_label.Text = GuiLabel;
            tb_label.IsVisible = GuiLabel != BOSH;
        }

        private void IsAutoGuiLabelProperty_PropertyChanged(object newValue) {
            fnSetYaziyi();
        }

        private void TapylanlarProperty_PropertyChanged(object newValue) {
            fnSetYaziyi();
        }

        private void IsHepsiYazisiIfEmptyProperty_PropertyChanged(object newValue) {
            fnSetYaziyi();
        }


        /// <summary>
        /// Setting null first means that a search returning the same object as the current one
        /// still passes through a real change, so bindings are notified; fnSetYaziyi runs for both
        /// sets.
        /// </summary>
        void _fnsluj_set_tapylan(I_Bulunanlar yeniTapylan) {
            if (Tapylanlar != null) {
                Tapylanlar = null;
            }

            Tapylanlar = yeniTapylan;
        }

        // --- HANDLERSS, EVENT HANDLERS ---
        private async void Tiklandi_Gozle(object sender, RoutedEventArgs e) {
            // Does nothing unless searching is enabled and a record kind is chosen.
            if (!(CanSearch && ArananShey != neAraniyor.Belirsiz)) return;
            // When any handler is subscribed, the built-in search is skipped and this control
            // leaves Tapylanlar unchanged.
            if (tiklandiCustomSearch == null) {
                I_Bulunanlar tapylanEski = null;
                // When IsOlsunEskiAramaSonucu is false, the search receives null instead of the
                // current result.
                if (IsOlsunEskiAramaSonucu) {
                    tapylanEski = Tapylanlar;
                }

                // The callback passed to NetijeyleDo stores the found result through
                // _fnsluj_set_tapylan, and the Tapylanlar setter then refreshes the link text.
                await Helper_Arama.fnBasitAramaYap(ArananShey, true, tapylanEski, isSmartphoneMode: IsSmartphoneMode)
                    .NetijeyleDo((gzl) => { _fnsluj_set_tapylan(gzl); });
            } else {
                tiklandiCustomSearch(this, EventArgs.Empty);
            }
        }

        private void Tiklandi_Clear(object sender, RoutedEventArgs e) {
            // Setting null makes the link fall back to the all or unknown text.
            if (IsSilebilirAramaSonucu) _fnsluj_set_tapylan(null);
        }

        // --- MISC METHODS ---
        private void fnSetYaziyi() {
            // In the designer, only the placeholder text is shown, so no descriptions or results
            // are touched.
            if (OrtElz.IsDesignMode) {
                tb_link_kendisi.Content = enYazilar.other_category_qstMarksUnknown.ToYazi();
                return;
            }

            var me = this;

            var sadeceLabel = BOSH;
            // With IsAutoGuiLabel on, the prefix is the unknown text when no kind is chosen.
            // Otherwise it is the friendly type name from the kind's description followed by
            // klYazi.Anx_SPC(NOKTA). With it off, the prefix stays BOSH.
            if (IsAutoGuiLabel) {
                if (me.ArananShey == neAraniyor.Belirsiz)
                    sadeceLabel = klYazi.Anx_SPC(enYazilar.other_category_qstMarksUnknown);
                else
                    sadeceLabel = BazDbInfo.verDescNeAraniyor(me.ArananShey).FriendlyTypeName() + klYazi.Anx_SPC(NOKTA);
            }

            // With no result or no record kind, the link shows the prefix plus the all text when
            // IsHepsiYazisiIfEmpty is set, otherwise the unknown text.
            if (me.Tapylanlar == null || me.ArananShey == neAraniyor.Belirsiz) {
                if (me.IsHepsiYazisiIfEmpty)
                    me.tb_link_kendisi.Content = sadeceLabel + (enYazilar.common_allnone_all.ToYazi());
                else
                    me.tb_link_kendisi.Content = sadeceLabel + (enYazilar.other_category_qstMarksUnknown.ToYazi());
                return;
            }

            // Otherwise the link joins the prefix, the selected-items text and the number of ids
            // in CachedGenelSonucListesi, so a result holding 3 ids ends with 3. An empty list
            // still takes this path and shows 0.
            var saymaklizi = klYazi.Anx(klYazi.Anx_CLN(klYazi.Anx(sadeceLabel, enYazilar.search_common_selectedItemsCount)),
                me.Tapylanlar.CachedGenelSonucListesi.Count());
            me.tb_link_kendisi.Content = saymaklizi;
        }


        private async Task fnShowSelected() {
            if (ArananShey == neAraniyor.Belirsiz) {
                // An unset record kind is reported as an error through _IslemSonucu instead of a
                // list.
                await _IslemSonucu.fnCiktiHata(enYazilar.other_category_qstMarksUnknown).isHaltProcessingNeeded(true);
                return;
            }

            // Must precede the next check: with IsHepsiYazisiIfEmpty set, a null result means all,
            // matching the link text; otherwise it falls through to nothing found.
            if (Tapylanlar == null && IsHepsiYazisiIfEmpty) {
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(enYazilar.common_allnone_all.ToYazi());
                return;
            }

            if (Tapylanlar == null ||
                Tapylanlar.CachedGenelSonucListesi.isYokElemanBunda()) {
                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(enYazilar.search_common_nothingWasFound.ToYazi());
                return;
            }

            // Ids are ordered by Kesh._Sirala for the record kind before any names are looked up,
            // so the listed names follow that order.
            var sirali_deger = Kesh._Sirala(Tapylanlar.CachedGenelSonucListesi, ArananShey);

            // Each id becomes display text. Ids for which terminalCur.sluj_isYasak is true are
            // masked before any lookup.
            var bir = sirali_deger.Select(IDD => {
                if (terminalCur.sluj_isYasak(IDD, ArananShey))
                    return enYazilar.common_nameOfProhibitedObjectMaskHideInUI.ToYazi();
                if (ItemsSource == null)
                    return _desc.fn_arama_adi_from_id(IDD);
                // Only these exact List types are recognised. For long ids the match compares
                // Id.ToString() to the id, so Id 42 matches "42". Any other IList type, or an id
                // missing from the list, gives the unknown text.
                if (ItemsSource is List<UtilsTorrizo.IdToString<long>> uzunListe) {
                    var bulunan = uzunListe.FirstOrDefault((uno) => uno.Id.ToString() == IDD);
                    if (bulunan != null) return bulunan.Yazi;
                } else if (ItemsSource is List<UtilsTorrizo.IdToString<string>> yaziListe) {
                    var bulunan = yaziListe.FirstOrDefault((uno) => uno.Id == IDD);
                    if (bulunan != null) return bulunan.Yazi;
                } else if (ItemsSource is List<string>) {
                    return IDD;
                }
                return enYazilar.other_category_qstMarksUnknown.ToYazi();
            }).ToList();

            // Message layout: the found-items text with the total, two line breaks, then one name
            // per line in sorted order.
            var ff = klYazi.Anx(klYazi.Anx_NL(klYazi.Anx_NL(klYazi.Anx(klYazi.Anx_CLN(enYazilar.search_common_foundItemsCount),
                sirali_deger.Count))), String.Join(NEWLINE, bir));

            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(ff);
        }
    }
}
