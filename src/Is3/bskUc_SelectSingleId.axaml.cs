/*
 * A single-id picker control that shows a selected id as a link-style button, with an optional
 * label above it, a clear button on the left and a search button on the right. Tapylan holds the
 * selected id as a string, and every change to it redraws the link text through fnSetYazi. The
 * search button writes its result back into Tapylan. The options come from ItemsSource when it is
 * set, and otherwise from the lookup described by ArananShey. The clear button writes either a
 * no-id value or a parent id. Handlers on tiklandiCustomSearch and tiklandiCustomDelete replace
 * the built-in search and clear entirely.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Obnero.Ortak.OrtElz;

namespace Is3;

public partial class bskUc_SelectSingleId : UserControl
{
    public static readonly DirectProperty<bskUc_SelectSingleId, neAraniyor> ArananSheyProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, neAraniyor>(nameof(ArananShey),
            o => o.ArananShey,
            (o, v) => o.ArananShey = v, neAraniyor.Belirsiz);

    /// <summary>
    /// ArananShey has no change handler, so the link text picks up a new value only at the next
    /// fnSetYazi call, such as the one made on Loaded or on a Tapylan change.
    /// </summary>
    private neAraniyor _ArananShey;

    public neAraniyor ArananShey
    {
        get => _ArananShey;
        set { SetAndRaise(ArananSheyProperty, ref _ArananShey, value); }
    }

    /// <summary>
    /// Tapylan is a styled property, so bindings and styles can set it, and each change reaches the
    /// class handler registered in the static constructor.
    /// </summary>
    public static readonly StyledProperty<string> TapylanProperty =
        AvaloniaProperty.Register<bskUc_SelectSingleId, string>(nameof(Tapylan));

    public string Tapylan
    {
        get => GetValue(TapylanProperty);
        set => SetValue(TapylanProperty, value);
    }

    public static readonly DirectProperty<bskUc_SelectSingleId, string> GuiLabelProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, string>(nameof(GuiLabel),
            o => o.GuiLabel,
            (o, v) => o.GuiLabel = v);

    private string _GuiLabel;

    public string GuiLabel
    {
        get => _GuiLabel;
        set
        {
            SetAndRaise(GuiLabelProperty, ref _GuiLabel, value);
            // The handler runs after SetAndRaise on every set, even when the value is unchanged,
            // so the label text and visibility are always rewritten.
            GuiLabelProperty_PropertyChanged(value);
        }
    }


    public static readonly DirectProperty<bskUc_SelectSingleId, enSearchByMode> SearchByModeProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, enSearchByMode>(nameof(SearchByMode),
            o => o.SearchByMode,
            (o, v) => o.SearchByMode = v, enSearchByMode.None);

    /// <summary>
    /// The field initializer gives the starting value, and the search button is visible by default.
    /// The registered None is only the property's unset value.
    /// </summary>
    private enSearchByMode _SearchByMode = enSearchByMode.SearchButton;

    public enSearchByMode SearchByMode
    {
        get => _SearchByMode;
        set
        {
            SetAndRaise(SearchByModeProperty, ref _SearchByMode, value);
            SearchByModeProperty_PropertyChanged(value);
        }
    }

    public static readonly DirectProperty<bskUc_SelectSingleId, bool> CanDeleteProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, bool>(nameof(CanDelete),
            o => o.CanDelete,
            (o, v) => o.CanDelete = v, false);

    /// <summary>
    /// The field starts true, so the clear button is shown until CanDelete is set false. The
    /// registered false is the unset value only.
    /// </summary>
    private bool _CanDelete = true;

    public bool CanDelete
    {
        get => _CanDelete;
        set
        {
            SetAndRaise(CanDeleteProperty, ref _CanDelete, value);
            CanDeleteProperty_PropertyChanged(value);
        }
    }

    public static readonly DirectProperty<bskUc_SelectSingleId, bool> CanUndefineTheIdProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, bool>(nameof(CanUndefineTheId),
            o => o.CanUndefineTheId,
            (o, v) => o.CanUndefineTheId = v, false);

    private bool _CanUndefineTheId;

    public bool CanUndefineTheId
    {
        get => _CanUndefineTheId;
        set { SetAndRaise(CanUndefineTheIdProperty, ref _CanUndefineTheId, value); }
    }

    public static readonly DirectProperty<bskUc_SelectSingleId, bool> IsLinkBoldProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, bool>(nameof(IsLinkBold),
            o => o.IsLinkBold,
            (o, v) => o.IsLinkBold = v, false);

    private bool _IsLinkBold;

    public bool IsLinkBold
    {
        get => _IsLinkBold;
        set
        {
            SetAndRaise(IsLinkBoldProperty, ref _IsLinkBold, value);
            IsLinkBoldProperty_PropertyChanged(value);
        }
    }


    public static readonly DirectProperty<bskUc_SelectSingleId, bool> IsHepsiYazisiIfEmptyProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, bool>(nameof(IsHepsiYazisiIfEmpty),
            o => o.IsHepsiYazisiIfEmpty,
            (o, v) => o.IsHepsiYazisiIfEmpty = v, false);

    private bool _IsHepsiYazisiIfEmpty;

    public bool IsHepsiYazisiIfEmpty
    {
        get => _IsHepsiYazisiIfEmpty;
        set
        {
            SetAndRaise(IsHepsiYazisiIfEmptyProperty, ref _IsHepsiYazisiIfEmpty, value);
            IsHepsiYazisiIfEmptyProperty_PropertyChanged(value);
        }
    }

    public static readonly DirectProperty<bskUc_SelectSingleId, bool> IsHyperlinkVisibleProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, bool>(nameof(IsHyperlinkVisible),
            o => o.IsHyperlinkVisible,
            (o, v) => o.IsHyperlinkVisible = v, false);

    /// <summary>
    /// Starts true without calling the handler, so the label keeps the hidden state it gets in
    /// InitializeComponent until a GuiLabel or IsHyperlinkVisible set changes it.
    /// </summary>
    private bool _IsHyperlinkVisible = true;

    public bool IsHyperlinkVisible
    {
        get => _IsHyperlinkVisible;
        set
        {
            SetAndRaise(IsHyperlinkVisibleProperty, ref _IsHyperlinkVisible, value);
            IsHyperlinkVisible_PropertyChanged(value);
        }
    }


    public static readonly DirectProperty<bskUc_SelectSingleId, enIpucu_Hint> Hint_IpucuProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, enIpucu_Hint>(nameof(Hint_Ipucu),
            o => o.Hint_Ipucu,
            (o, v) => o.Hint_Ipucu = v, enIpucu_Hint._Belirsiz);

    /// <summary>
    /// Read only by fnTiklandiGozle_PreProcess, where one value can block the search.
    /// </summary>
    private enIpucu_Hint _Hint_Ipucu;

    public enIpucu_Hint Hint_Ipucu
    {
        get => _Hint_Ipucu;
        set
        {
            SetAndRaise(Hint_IpucuProperty, ref _Hint_Ipucu, value);
        }
    }

    public static readonly DirectProperty<bskUc_SelectSingleId, Color> LinkColorProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, Color>(nameof(LinkColor),
            o => o.LinkColor,
            (o, v) => o.LinkColor = v, default(Color));

    /// <summary>
    /// This value is not applied at construction; the link gets its starting foreground from
    /// RenkCevirici.BrBlue and changes only when LinkColor is set.
    /// </summary>
    private Color _LinkColor = Colors.Blue;

    public Color LinkColor
    {
        get => _LinkColor;
        set
        {
            SetAndRaise(LinkColorProperty, ref _LinkColor, value);
            LinkColorProperty_PropertyChanged(value);
        }
    }

    /// <summary>
    /// Only List&lt;IdToString&lt;long&gt;&gt;, List&lt;IdToString&lt;string&gt;&gt; and
    /// List&lt;string&gt; are recognised by search and display. Any other list type makes search do
    /// nothing and leaves the link text at the unknown placeholder.
    /// </summary>
    public static readonly DirectProperty<bskUc_SelectSingleId, IList> ItemsSourceProperty =
        AvaloniaProperty.RegisterDirect<bskUc_SelectSingleId, IList>(nameof(ItemsSource),
            o => o.ItemsSource, (o, v) => o.ItemsSource = v);

    private IList _ItemsSource;

    public IList ItemsSource
    {
        get => _ItemsSource;
        set { SetAndRaise(ItemsSourceProperty, ref _ItemsSource, value); }
    }

    public static readonly StyledProperty<bool> IsSmartphoneModeProperty =
        AvaloniaProperty.Register<bskUc_SelectSingleId, bool>(nameof(IsSmartphoneMode));

    public bool IsSmartphoneMode
    {
        get => GetValue(IsSmartphoneModeProperty);
        set => SetValue(IsSmartphoneModeProperty, value);
    }

    /// <summary>
    /// Registered once for the class, so every instance redraws on a Tapylan change, whether the
    /// change comes from code, a binding or _fnsluj_set_tapylan.
    /// </summary>
    static bskUc_SelectSingleId()
    {
        // DONT CHANGE THIS
        TapylanProperty.Changed.AddClassHandler<bskUc_SelectSingleId>((x, e) =>
        {
            x.TapylanProperty_PropertyChanged_Yeni(e);
        });
    }


    public bskUc_SelectSingleId()
    {
        // Builds the child controls before any property setter can run, because the setters'
        // handlers dereference tb_label, tb_link_kendisi and both buttons.
        InitializeComponent();
        // Properties may be set before the control is in the tree, so the text is rebuilt once on
        // load to reflect ArananShey, ItemsSource and Tapylan together.
        Loaded += (s, e) =>
        {
            fnSetYazi();
        };
    }


    #region fnsluj_Search_Is2_Orijinal

    private TextBlock tb_label;
    private Button tb_link_kendisi;
    private Button parca_btnDeleteYap;
    private Button parca_btnSearchYap;

    #endregion

    /// <summary>
    /// Recomputed on every access, so it always describes the current ArananShey.
    /// </summary>
    private Islemler.BazDbInfo.neAraniyorDesc _desc => Islemler.BazDbInfo.verDescNeAraniyor(ArananShey);


    /// <summary>
    /// Lays out a three-column, two-row grid. The label sits in row 0 and the link in row 1, both
    /// in the stretching middle column. The clear and search buttons span both rows at the sides.
    /// The label stays hidden until a non-empty GuiLabel arrives.
    /// </summary>
    private void InitializeComponent()
    {
        var root = new Grid { HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Stretch };
        root.ColumnDefinitions.Add(new ColumnDefinition(1, GridUnitType.Auto));
        root.ColumnDefinitions.Add(new ColumnDefinition(1, GridUnitType.Star));
        root.ColumnDefinitions.Add(new ColumnDefinition(1, GridUnitType.Auto));
        root.RowDefinitions.Add(new RowDefinition(1, GridUnitType.Auto));
        root.RowDefinitions.Add(new RowDefinition(1, GridUnitType.Auto));

        tb_label = new TextBlock
        {
            TextWrapping = TextWrapping.NoWrap,
            TextTrimming = TextTrimming.CharacterEllipsis,
            IsVisible = false,
            Margin = new Avalonia.Thickness(0, 0, 0, 3),
            FontWeight = Avalonia.Media.FontWeight.Bold,
            HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
            VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
            TextAlignment = TextAlignment.Center,
        };
        Grid.SetColumn(tb_label, 1); Grid.SetRow(tb_label, 0);
        root.Children.Add(tb_label);

        tb_link_kendisi = new Avalonia.Controls.Button
        {
            Content = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown),
            Foreground = Converters.RenkCevirici.BrBlue,
            FontWeight = Avalonia.Media.FontWeight.Bold,
            HorizontalContentAlignment = Avalonia.Layout.HorizontalAlignment.Center,
            HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
        };
        tb_link_kendisi.Classes.Add("aishhyperlink");
        Grid.SetColumn(tb_link_kendisi, 1); Grid.SetRow(tb_link_kendisi, 1);
        TextBlock.SetTextWrapping(tb_link_kendisi, TextWrapping.NoWrap);
        TextBlock.SetTextTrimming(tb_link_kendisi, TextTrimming.CharacterEllipsis);
        root.Children.Add(tb_link_kendisi);

        if (OrtElz.isDesktopApp)
        {
            tb_link_kendisi.Click += async (s,e) => await fnShowSelected();
        }
        else
        {
            tb_link_kendisi.Holding += async (s, e) => await fnShowSelected();
        }

        var btnClear = new Button
        {
            Margin = new Avalonia.Thickness(0),
            VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
        };
        Grid.SetColumn(btnClear, 0); Grid.SetRow(btnClear, 0); Grid.SetRowSpan(btnClear, 2);
        btnClear.Classes.Add("stilButtonDelete");
        btnClear.Click += Tiklandi_Clear;
        parca_btnDeleteYap = btnClear;
        root.Children.Add(parca_btnDeleteYap);

        var btnSearch = new Button
        {
            Margin = new Avalonia.Thickness(0),
            VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
        };
        Grid.SetColumn(btnSearch, 2); Grid.SetRow(btnSearch, 0); Grid.SetRowSpan(btnSearch, 2);
        btnSearch.Classes.Add("stilButtonSearch");
        btnSearch.Click += Tiklandi_Gozle;
        parca_btnSearchYap = btnSearch;
        root.Children.Add(parca_btnSearchYap);

        Content = root;
    }




    private void TapylanProperty_PropertyChanged_Yeni(AvaloniaPropertyChangedEventArgs e)
    {
        fnSetYazi();
    }





    public event EventHandler tiklandiCustomSearch;

    public event EventHandler tiklandiCustomDelete;

    /// <summary>
    /// Returns CouchNoId when ArananShey is 0, when Tapylan is null, or when Tapylan counts as no
    /// id by isNoId. Otherwise it returns Tapylan itself, so callers only need a single
    /// isNoId-style check.
    /// </summary>
    private string verIdyi()
    {
        if (ArananShey == 0 || Tapylan == null || Tapylan.ToString().isNoId()) return CouchNoId;

        return Tapylan.ToString();
    }

    private void IsLinkBoldProperty_PropertyChanged(object newValue)
    {
        var link = tb_link_kendisi;

        // Rewrites the link's FontWeight, replacing the Bold set in InitializeComponent.
        if ((bool)newValue == true)
        {
            link.SetValue(TemplatedControl.FontWeightProperty, FontWeight.Bold);
        }
        else
        {
            link.SetValue(TemplatedControl.FontWeightProperty, FontWeight.Normal);
        }
    }

    private void IsHepsiYazisiIfEmptyProperty_PropertyChanged(object newValue)
    {
        fnSetYazi();
    }

    private void IsHyperlinkVisible_PropertyChanged(object newValue)
    {
        // Shows or hides the label and the link together, overriding the label visibility that
        // GuiLabel chose.
        tb_label.IsVisible = (bool)newValue;
        tb_link_kendisi.IsVisible = (bool)newValue;
    }

    private void SearchByModeProperty_PropertyChanged(object newValue)
    {
        var v = (enSearchByMode)newValue;
        // Any mode other than SearchButton hides the search button. In Hyperlink mode the link
        // itself then starts the search through fnShowSelected.
        parca_btnSearchYap.IsVisible = v == enSearchByMode.SearchButton;
    }

    private void CanDeleteProperty_PropertyChanged(object newValue)
    {
        parca_btnDeleteYap.IsVisible = (bool)newValue;
    }

    private void LinkColorProperty_PropertyChanged(object newValue)
    {
        var col = (Color)newValue;
        tb_link_kendisi.Foreground = Converters.RenkCevirici.VerBrush(col);
    }

    private void GuiLabelProperty_PropertyChanged(object newValue)
    {
        var v = newValue.SafeString();
        tb_label.Text = v;
        ToolTip.SetTip(tb_label, v);
        // An empty label takes no space: the text block is hidden whenever the safe string equals
        // BOSH.
        tb_label.IsVisible = v != BOSH;
    }

    private void Tiklandi_Clear(object sender, RoutedEventArgs e)
    {
        // A subscribed tiklandiCustomDelete replaces all built-in clearing, and the subscriber
        // becomes responsible for Tapylan.
        if (CanDelete == false) return;

        if (this.tiklandiCustomDelete != null)
        {
            this.tiklandiCustomDelete(this, EventArgs.Empty);
            return;
        }

        if (ArananShey == 0) return;

        var desc = Islemler.BazDbInfo.verDescNeAraniyor(ArananShey);


        string parentTanimla = null;

        // When the searched type has entity info, its objSluj_Id becomes the value to fall back to
        // instead of no id.
        if (desc.NetijeTipAramanin != null)
        {
            var tablodzFinal = Islemler.BazDbInfo.tryVerEntityInfo(desc.NetijeTipAramanin);

            if (tablodzFinal != null) parentTanimla = tablodzFinal.objSluj_Id;
        }


        // Unless CanUndefineTheId allows a truly empty value, clearing selects that fallback id.
        if (parentTanimla != null && CanUndefineTheId == false)
        {
            _fnsluj_set_tapylan(parentTanimla); //sadece evrensel öge tanımlansın.
            return;
        }

        // Long-id types are cleared to the no-id value too, which verIdyi and fnSetYazi read as no id.
        _fnsluj_set_tapylan(CouchNoId);
    }

    private void _fnsluj_set_tapylan(string yeni_id)
    {
        // Setting an equal value raises no change, so Tapylan is first set to null. For example,
        // if Tapylan is "5" and "5" is written again, it goes "5" to null to "5", firing two
        // changes and forcing fnSetYazi and bindings to run.
        if (Tapylan != null && Tapylan == yeni_id)
        {
            Tapylan = null;
        }

        Tapylan = yeni_id;
    }

    /// <summary>
    /// Runs as an async void event handler, and fnShowSelected also calls it with null arguments,
    /// which it never reads.
    /// </summary>
    private async void Tiklandi_Gozle(object sender, RoutedEventArgs e)
    {
        if (SearchByMode == enSearchByMode.None || ArananShey == neAraniyor.Belirsiz)
            return;

        // A failed pre-check stops the search silently, before a custom handler or any dialog is
        // reached.
        if (fnTiklandiGozle_PreProcess().IsFailure) return;

        if (tiklandiCustomSearch == null)
        {
            if (this.ItemsSource != null)
            {
                if (this.ItemsSource is List<UtilsTorrizo.IdToString<long>> ohan0)
                {
                    UtilsTorrizo.IdToString<long> eskisi;
                    // In Hyperlink mode a two-item list toggles instead of opening a search. With
                    // ids 1 and 2 and Tapylan "1", the matching item is 1 and the other, 2, is
                    // selected. If Tapylan matches neither item, the search dialog opens instead.
                    if (SearchByMode == enSearchByMode.Hyperlink && ohan0.Count == 2 && (eskisi = ohan0.FirstOrDefault(bir => bir.Id.ToString() == Tapylan.SafeString())) != null)
                    {
                        UtilsTorrizo.IdToString<long> basitDegise = ohan0.First(bir => bir != eskisi);
                        _fnsluj_set_tapylan(basitDegise.Id.ToString());
                    }
                    else
                    {
                        (await Islemler.Helper_Arama.fnBasitArama_ValsGeneric(ohan0, bir => bir.Yazi))?.DoIfNotNull(gelen => _fnsluj_set_tapylan(gelen.Id.ToString()));
                    }
                }
                else if (ItemsSource is List<UtilsTorrizo.IdToString<string>> ohan1)
                {
                    UtilsTorrizo.IdToString<string> eskisi;
                    if (SearchByMode == enSearchByMode.Hyperlink && ohan1.Count == 2 && (eskisi = ohan1.FirstOrDefault(bir => bir.Id.ToString() == Tapylan.SafeString())) != null)
                    {
                        UtilsTorrizo.IdToString<string> basitDegise = ohan1.First(bir => bir != eskisi);
                        _fnsluj_set_tapylan(basitDegise.Id);
                    }
                    else
                    {
                        (await Islemler.Helper_Arama.fnBasitArama_ValsGeneric(ohan1, bir => bir.Yazi)).DoIfNotNull(gelen => _fnsluj_set_tapylan(gelen.Id));
                    }
                }
                else if (this.ItemsSource is List<string> ohan2) await Islemler.Helper_Arama.fnBasitArama_ValsString(ohan2).NetijeyleDo(gzl => _fnsluj_set_tapylan(gzl.TekSonuc_Yen));
            }
            else
            {
                // With no ItemsSource, the general search for ArananShey runs. Its single result
                // is written as it is, or converted through verLongIdyi first for long-id types,
                // so that Tapylan holds the long id's string form.
                await Islemler.Helper_Arama.fnBasitAramaYap(ArananShey, false, isSmartphoneMode: IsSmartphoneMode)
                    .NetijeyleDo(gzl =>
                    {
                        if (_desc.IsLongIdType) _fnsluj_set_tapylan(Islemler.BazDbInfo.neAraniyorDesc.verLongIdyi(gzl.TekSonuc_Yen).ToString());
                        else _fnsluj_set_tapylan(gzl.TekSonuc_Yen);
                    });
            }
        }
        else
        {
            this.tiklandiCustomSearch(this, EventArgs.Empty);
        }
    }

    private void fnSetYazi()
    {
        // The checks run in order: with ArananShey 0, or in design mode, the unknown placeholder
        // is shown before any id or lookup is touched.
        if (this.ArananShey == 0)
        {
            tb_link_kendisi.Content = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            return;
        }

        if (OrtElz.IsDesignMode)
        {
            tb_link_kendisi.Content = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            return;
        }

        string _id = verIdyi();


        if (_id.isNoId())
        {
            // IsHepsiYazisiIfEmpty lets an empty selection read as "all" instead of the unknown
            // placeholder.
            if (IsHepsiYazisiIfEmpty)
                tb_link_kendisi.Content = klYazi.ToYazi(enYazilar.common_allnone_all);
            else
                tb_link_kendisi.Content = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);

            return;
        }


        // The placeholder stays whenever no lookup below finds a name.
        string yzi = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);

        if (ItemsSource == null)
        {
            yzi = _desc.fn_arama_adi_from_id(_id);

            // Names of ids that sluj_isYasak flags for the current terminal are replaced with a
            // masking text. This is checked only when a session exists.
            if (sessionCur != null && terminalCur.sluj_isYasak(_id, ArananShey))
            {
                yzi = klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
            }
        }
        else
        {
            if (ItemsSource is List<UtilsTorrizo.IdToString<long>> qidToString)
            {
                // Matches by comparing string forms, so a long id 42 matches a Tapylan of "42".
                var hangisiAdlanacak = qidToString.FirstOrDefault(bir => bir.Id.ToString() == Tapylan.ToString());
                if (hangisiAdlanacak != null) yzi = hangisiAdlanacak.Yazi;
            }
            else if (ItemsSource is List<UtilsTorrizo.IdToString<string>> zidToString)
            {
                var hangisiAdlanacak = zidToString.FirstOrDefault(bir => bir.Id.ToString() == Tapylan.ToString());
                if (hangisiAdlanacak != null) yzi = hangisiAdlanacak.Yazi;
            }
            else if (ItemsSource is List<string> ohan1)
            {
                // Plain string lists display the selected value itself.
                yzi = Tapylan.SafeString();
            }
        }

        tb_link_kendisi.Content = yzi;
    }


    #region PreProcess

    private _IslemSonucu fnTiklandiGozle_PreProcess()
    {
        // Fatura_Must1 blocks the search when the terminal's invoice permission does not allow
        // manual customer selection.
        if (Hint_Ipucu == enIpucu_Hint.Fatura_Must1)
            if (terminalCur.izinler_Fatura.izin_MusteriyiManualSecebilir == false)
                return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();

        return _IslemSonucu.verOlumluCevap();
    }

    #endregion

    private async Task fnShowSelected()
    {
        // In Hyperlink mode, activating the link runs the search instead of opening the selected
        // object.
        if (SearchByMode == enSearchByMode.Hyperlink)
        {
            this.Tiklandi_Gozle(null, null);
            return;
        }

        string _id = verIdyi();

        // Nothing opens for a sluj or no-id value, nor when the searched type has no result type.
        if (OrtElz._isSlujOrNoId(_id)) return;

        if (_desc.NetijeTipAramanin is {} objTip)
        {
            await _HyperlinkTiklandi.JenerikTiklama(objTip, _id, false);
        }
        else return;
    }
}
