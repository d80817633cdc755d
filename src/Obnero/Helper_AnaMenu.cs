/*
 * Builds trees of menu items from app-part descriptors and global commands, and shows them as
 * drill-down popup menus; it also opens calculator and calendar popups. ItemTek nodes link to
 * their parent and children. fnPopup_ContextMenu first gives every node that has children a
 * right-arrow hint and a trailing back button. It then hands the list to vmContextMenu, which
 * swaps the visible list as the user enters a submenu or goes back. On a leaf it stores the item
 * as Result, closes the presenter and runs the item's OnClick, and the awaited popup then returns
 * that Result.
 */
using Avalonia;
using Avalonia.Media;
using Is3;
using Is3.Desc;
using Is3.Islemler;
using Is3.VMler;
using Obnero;
using Obnero.Ortak;
using LANTAFEN;
using cyrivio;
using Dil = Is3.Dil;
using Converters = Is3.Converters;

namespace Obnero;

public static class Helper_AnaMenu
{
    /// <summary>
    /// One node of a menu tree: its caption, icon glyph and font, a click handler, and links up to
    /// its parent and down to its children.
    /// </summary>
    public class ItemTek
    {
        /// <summary>
        /// Back buttons rely on this link: vmContextMenu climbs from a back button to its
        /// grandparent to find the list to return to.
        /// </summary>
        public ItemTek? parent { get; set; }
        public string hat { get; set; }
        public object? Tag { get; set; }
        public List<ItemTek> lstCocuklari { get; set; }
        public Action<ItemTek>? OnClick { get; set; }
        public FontFamily? FontIkonAilesi { get; set; }
        public string FontIkonValue { get; set; } = OrtElz.BOSH;
        public IBrush? renkIkonun { get; set; }
        public double FontIkonSize { get; set; } = 18;
        public bool isBackButton { get; set; }
        /// <summary>
        /// Set to a right-arrow glyph by fnTraverseAddBackButtonsAndHints on every item that has
        /// children, marking it as a submenu.
        /// </summary>
        public string slujHint { get; set; } = OrtElz.BOSH;
        public ItemTek()
        {
            this.parent = null;
            this.hat = OrtElz.BOSH;
            this.Tag = null;
            this.lstCocuklari = [];
            this.isBackButton = false;
            this.OnClick = null;
            this.FontIkonAilesi = IkonFont.FONT_AWESOME;
            this.renkIkonun = Brushes.Black;
        }
        public ItemTek fnSetIconColor(Is3.Tipler.enRenk renk)
        {
            renkIkonun = new SolidColorBrush((Color)OrtElz.OnZalsafenPlatform.ToPlatformColor(renk));
            return this;
        }
        public bool sluj_isChecked { get; set; }
        /// <summary>
        /// Builds a toggle entry whose icon (check mark or blank box) reflects isChecked; a null
        /// isChecked leaves the flag false, so the box shows blank.
        /// </summary>
        public static ItemTek fromShowHide(string header, bool? isChecked = null, Action<bool> setter = null)
        {
            var tek = new ItemTek() { hat = header };
            if (isChecked != null) tek.sluj_isChecked = isChecked.Value;
            if (tek.sluj_isChecked)
            {
                tek.FontIkonAilesi = IkonFont.FONT_MATERIAL;
                tek.FontIkonValue = IkonFont.mdi_check;
            }
            else
            {
                tek.FontIkonAilesi = IkonFont.FONT_MATERIAL;
                tek.FontIkonValue = IkonFont.mdi_checkbox_blank_outline;
            }
            // The handler reads sluj_isChecked at click time and passes its negation to setter,
            // but it does not update the flag or the icon itself. With a null setter, clicking
            // does nothing.
            tek.OnClick += (s) => setter?.Invoke(!tek.sluj_isChecked);
            return tek;
        }
        /// <summary>
        /// Recursively walks the tree. Each item with children gets the arrow hint and, unless its
        /// last child is already a back button, a new one. Calling this again on the same tree adds
        /// no duplicates.
        /// </summary>
        public static void fnTraverseAddBackButtonsAndHints(List<ItemTek> liste)
        {
            if (liste.isYokElemanBunda()) return;
            foreach (var item in liste)
            {
                if (!item.lstCocuklari.isYokElemanBunda())
                {
                    item.slujHint = IkonFont.ep_arrow_right;
                    if (!item.lstCocuklari.Last().isBackButton)
                        EkleBackButton(item);
                    // The recursion also visits the back button just added, but it has no
                    // children, so it is skipped.
                    fnTraverseAddBackButtonsAndHints(item.lstCocuklari);
                }
            }
        }
        /// <summary>
        /// Precondition: parent.lstCocuklari must be non-empty, because Last() throws on an empty
        /// list; the only caller checks this first.
        /// </summary>
        private static void EkleBackButton(ItemTek parent)
        {
            if (!parent.lstCocuklari.Last().isBackButton)
            {
                // The back button's parent is the submenu owner, so parent.parent is the level the
                // user came from.
                ItemTek newBackBtn = new()
                {
                    isBackButton = true,
                    parent = parent,
                    FontIkonValue = IkonFont.ep_arrow_left,
                    FontIkonAilesi = IkonFont.FONT_ENTYPO,
                    renkIkonun = Brushes.Blue
                };
                parent.lstCocuklari.Add(newBackBtn);
            }
        }
    }
    /// <summary>
    /// View model for one open popup menu. It keeps the root list and the list currently shown;
    /// setting gecerliListe raises change notification so the bound view redraws.
    /// </summary>
    public class vmContextMenu : vmBase
    {
        private List<ItemTek> orijinalListe;
        private List<ItemTek> _gecerliListe;
        public Action DoCloseMenu { get; set; }
        public ItemTek Result { get; private set; }
        public List<ItemTek> gecerliListe { get => _gecerliListe; set { _gecerliListe = value; OnPropertyChanged(nameof(gecerliListe)); } }
        public vmContextMenu(List<ItemTek> source, Action closeMenu)
        {
            DoCloseMenu = closeMenu;
            orijinalListe = source;
            gecerliListe = orijinalListe;
        }
        public void fnTiklandiItem(ItemTek bu)
        {
            if (bu != null)
            {
                if (bu.isBackButton)
                {
                    // Example: root item A holds B, and the back button sits among B's children.
                    // Its parent is B and B.parent is A, so A's children are shown. When the
                    // grandparent is missing, it falls back to the root list.
                    if (bu.parent != null && bu.parent.parent != null) gecerliListe = bu.parent.parent.lstCocuklari;
                    else gecerliListe = orijinalListe;
                }
                else if (bu.lstCocuklari.isVarElemanBunda())
                {
                    gecerliListe = bu.lstCocuklari;
                }
                else
                {
                    // Order matters: Result is stored and the close is requested before OnClick
                    // runs, so the handler runs while the menu is already closing.
                    Result = bu;
                    DoCloseMenu?.Invoke();
                    bu.OnClick?.Invoke(bu);
                }
            }
        }
    }
    /// <summary>
    /// Three special parts get generated children (year/month, backup type, export mode) instead of
    /// their descriptor children. Other parts without descriptor children open the part on click.
    /// Containers get no click handler here; their children are added by _MenuListesiniOlustur.
    /// </summary>
    public static ItemTek fromDescAppPart(BazDbInfo.descParcaProgramin desc)
    {
        ItemTek yen = _inner_fromDescAppPart(desc);
        if (desc.ReelParca == enAppPart.Basga_AylikAchar || desc.ReelParca == enAppPart.Basga_YDK_Backup || desc.ReelParca == enAppPart.Basga_Export_Musderi)
        {
            if (desc.ReelParca == enAppPart.Basga_AylikAchar)
            {
                var lst_aylar = TiplerCols.fnAylikAnahtar_Aylar(true).Select(tek => new Ikili<int, string>((int)tek.Id, tek.Yazi)).ToList();
                var lst_yillar = TiplerCols.lstAylikAnahtar_Yillar.Select(tek => new Ikili<int, string>((int)tek.Id, tek.Yazi)).ToList();
                lst_yillar.ForEach(yil =>
                {
                    // Nests months under years: with Y years and M months this yields Y year
                    // entries, each holding M month entries.
                    ItemTek itm_yil = new()
                    {
                        hat = Dil.klYazi.Anx(Dil.klYazi.Anx_CLN(enYazilar.date_generally_year), yil.Value),
                        lstCocuklari = [],
                        parent = yen
                    };
                    yen.lstCocuklari.Add(itm_yil);
                    lst_aylar.ForEach(ay =>
                    {
                        ItemTek itm_ay = new()
                        {
                            hat = ay.Value,
                            lstCocuklari = [],
                            parent = itm_yil
                        };
                        // The (year id, month id) pair stored in Tag is read back by the click
                        // handler through an as-cast.
                        itm_ay.Tag = new Ikili<int, int>(yil.Key, ay.Key);
                        // Async lambdas assigned to the Action OnClick run fire-and-forget: Invoke
                        // returns at the first await without waiting for the dialog.
                        itm_ay.OnClick += async e =>
                        {
                            await new bskWnd_AylikLisans(e.Tag as Ikili<int, int>).ShowDialog();
                        };
                        itm_yil.lstCocuklari.Add(itm_ay);
                    });
                });
            }
            else if (desc.ReelParca == enAppPart.Basga_YDK_Backup)
            {
                ItemTek hepsi = new()
                {
                    hat = Dil.klYazi.ToYazi(enYazilar.server_restoreBackup_backupType_full),
                    FontIkonAilesi = IkonFont.FONT_AWESOME,
                    FontIkonValue = IkonFont.fas_battery_full,
                    renkIkonun = Converters.RenkCevirici.BrGreen,
                    parent = yen
                };
                // The two backup entries differ only in the boolean passed to fnYedekleBazany:
                // false here, true for the second.
                hepsi.OnClick += async grk => await Helper_Couch.fnYedekleBazany(false);
                yen.lstCocuklari.Add(hepsi);
                ItemTek garalanmayanlar = new()
                {
                    hat = Dil.klYazi.ToYazi(enYazilar.server_restoreBackup_backupType_sin_Garalama_y_Bekleyen),
                    FontIkonAilesi = IkonFont.FONT_AWESOME,
                    FontIkonValue = IkonFont.fas_battery_half,
                    renkIkonun = Converters.RenkCevirici.BrRed,
                    parent = yen
                };
                garalanmayanlar.OnClick += async grk => await Helper_Couch.fnYedekleBazany(true);
                yen.lstCocuklari.Add(garalanmayanlar);
            }
            else if (desc.ReelParca == enAppPart.Basga_Export_Musderi)
            {
                ItemTek hicbiri = new()
                {
                    hat = Dil.klYazi.ToYazi(enYazilar.other_asIs),
                    parent = yen
                };
                // The three export entries call fnDo_ExportToFile with (false, false), (true,
                // false) and (true, true) respectively.
                hicbiri.OnClick += async grk => await vmImpExp_KAg.fnDo_ExportToFile(false, false);
                yen.lstCocuklari.Add(hicbiri);
                ItemTek eksonlyg = new()
                {
                    hat = Dil.klYazi.ToYazi(enYazilar.UI_Frm_ImpExp_eksportSonDurumlariyla),
                    parent = yen
                };
                eksonlyg.OnClick += async grk => await vmImpExp_KAg.fnDo_ExportToFile(true, false);
                yen.lstCocuklari.Add(eksonlyg);
                ItemTek eksonlygnyglp = new()
                {
                    hat = Dil.klYazi.ToYazi(enYazilar.UI_Frm_ImpExp_exportYagdaylarynyNagtDepdpereJemlap),
                    parent = yen
                };
                eksonlygnyglp.OnClick += async grk => await vmImpExp_KAg.fnDo_ExportToFile(true, true);
                yen.lstCocuklari.Add(eksonlygnyglp);
            }
        }
        else if (desc.lstCocuklari.isYokElemanBunda())
        {
            yen.OnClick = async (tekitem) =>
            {
                // Relies on Tag still holding the descriptor that _inner_fromDescAppPart put
                // there.
                await AppParts.fnOpenThisPart((tekitem.Tag as BazDbInfo.descParcaProgramin).ReelParca, null, null);
            };
        }
        return yen;
    }

    /// <summary>
    /// Creates the base item. The font family is chosen by the prefix of FontIconName, but the
    /// glyph comes from FontIconValue with spaces removed. An unmatched prefix keeps the
    /// constructor's default font.
    /// </summary>
    private static ItemTek _inner_fromDescAppPart(BazDbInfo.descParcaProgramin desc)
    {
        ItemTek tek = new()
        {
            hat = desc.Title,
            Tag = desc,
            FontIkonSize = 72
        };
        // When FontIconName fails isNotBoshOrMinus, the item keeps the empty glyph and black brush
        // from the constructor.
        if (desc.FontIconName.isNotBoshOrMinus())
        {
            if (desc.FontIconName.StartsWith("ep_"))
            {
                tek.FontIkonAilesi = IkonFont.FONT_ENTYPO;
            }
            else if (desc.FontIconName.StartsWith("fas_"))
            {
                tek.FontIkonAilesi = IkonFont.FONT_AWESOME;
            }
            else if (desc.FontIconName.StartsWith("mdi_"))
            {
                tek.FontIkonAilesi = IkonFont.FONT_MATERIAL;
            }
            tek.FontIkonValue = desc.FontIconValue.Replace(OrtElz.PROBEL, OrtElz.BOSH);
            // The brush is replaced only when the conversion yields a Color; otherwise black
            // remains.
            if (OrtElz.OnZalsafenPlatform.ToPlatformColor(desc.FontIconColor) is Avalonia.Media.Color clr)
            {
                tek.renkIkonun = new SolidColorBrush(clr);
            }
        }
        return tek;
    }
    /// <summary>
    /// An invoice takes priority over an invoice line. When both are null, nothing opens.
    /// </summary>
    public static async Task fnPopup_Calculator(Fatura fatBu, FaturaKalemi kalemBu, string propertyName)
    {
        if (fatBu != null)
            await new bskWnd_Calc(fatBu, propertyName).ShowDialog();
        else if (kalemBu != null)
        {
            if (propertyName.SafeString() != OrtElz.BOSH)
            {
                // The ratio field is skipped when the line's extra unit is the same as its base
                // unit.
                if (propertyName == "ekOlcu_TemeleOrani" && kalemBu.Id_ekOlcu == kalemBu.Id_EsasOlcu) return;
                await new bskWnd_Calc(kalemBu, propertyName).ShowDialog();
            }
            else await new bskWnd_Calc(kalemBu).ShowDialog();
        }
    }
    public static async Task fnPopup_Calculator(Action<decimal?> OnEqualsClicked)
    {
        await new bskWnd_Calc(OnEqualsClicked).ShowDialog();
    }
    public static async Task<ItemTek?> fnPopup_ContextMenu(List<ItemTek> items)
    {
        // An empty list shows nothing and returns null.
        if (items.isYokElemanBunda()) return null;
        // Mutates the caller's tree in place by adding back buttons to nested child lists. Later
        // calls with the same items find them already present.
        ItemTek.fnTraverseAddBackButtonsAndHints(items);
        if (OrtElz.isMobileApp)
        {
            ItemTek clsMnu = new()
            {
                isBackButton = false,
                parent = null,
                FontIkonValue = IkonFont.ep_arrow_left,
                FontIkonAilesi = IkonFont.FONT_ENTYPO,
                renkIkonun = Brushes.Blue
            };
            // Builds a new list, so the caller's top-level list is not changed. The close item has
            // no children, so clicking it is treated as a leaf: it closes the menu and becomes
            // Result, with no OnClick to run.
            items = [.. items, clsMnu];
        }
        new bskUc_ContextMenu();
        MyDialogPresenter presenter = new MyDialogPresenter()
        {
            IsTitleVisible = false,
            IsLightDismissEnabled = true,
            AllowManualResizing = false,
            DoCloseOnEscape = true,
            DesiredStartupLocation = () => MyDialogPresenter.LastPointerReleasedCoordinates?.Position,
            OverlayBackground = Converters.RenkCevirici.BrTransparent
        };
        // Result is only set when a leaf is clicked, so closing by Escape or a click outside
        // leaves it null.
        vmContextMenu vm = new vmContextMenu(items, () => { presenter.Close(); });
        presenter.DataContext = vm;
        presenter.Content = new bskUc_ContextMenu()
        {
            MinWidth = OrtElzNonStatic.Instance.splitViewPaneWidth,
            MaxWidth = OrtElzNonStatic.Instance.GenericColumnMinWidth - 10
        };
        await presenter.ShowDialog();
        return vm.Result;
    }
    public static async Task fnPopup_Calendar(Action<DateTime> OnDateSelected)
    {
        MyDialogPresenter wnd = new MyDialogPresenter()
        {
            DoCloseOnEscape = true,
            IsLightDismissEnabled = true,
            AllowManualResizing = false,
            DesiredStartupLocation = () => MyDialogPresenter.LastPointerReleasedCoordinates?.Position,
            Background = Brushes.Cornsilk,
        };
        Avalonia.Controls.Calendar calendar = new Avalonia.Controls.Calendar()
        {
            SelectionMode = Avalonia.Controls.CalendarSelectionMode.SingleDate,
            SelectedDate = DateTime.Today,
            DisplayDate = DateTime.Today,
            IsTodayHighlighted = true,
        };
        // The window is closed before the callback runs, so the callback runs with the calendar
        // already dismissed.
        calendar.SelectedDatesChanged += (s, e) =>
        {
            if (calendar.SelectedDate != null)
            {
                wnd.Close();
                OnDateSelected?.Invoke(calendar.SelectedDate.Value);
            }
        };
        wnd.Content = calendar;
        await wnd.ShowDialog();
    }

    /// <summary>
    /// Recursively mirrors the descriptor tree under parent. A part without permission is skipped
    /// together with its whole subtree, and only containers are descended into.
    /// </summary>
    public static void _MenuListesiniOlustur(List<BazDbInfo.descParcaProgramin> liste, ItemTek parent)
    {
        foreach (var item in liste)
        {
            if (item.IsVarIzinBuParcaya)
            {
                ItemTek itm = fromDescAppPart(item);
                // Overrides whatever parent fromDescAppPart left, attaching the item to the node
                // being filled.
                itm.parent = parent;
                parent.lstCocuklari.Add(itm);
                if (item.IsContainer)
                {
                    _MenuListesiniOlustur(item.lstCocuklari, itm);
                }
            }
        }
    }
    /// <summary>
    /// Wraps a global command as a menu item, keeping the descriptor in Tag for the click handler.
    /// </summary>
    public static ItemTek fromKomutGlobal(descKomutTipi tek)
    {
        var kui = new ItemTek
        {
            hat = Dil.klYazi.ToYazi(tek.NAME, false),
            Tag = tek
        };
        if (!tek.KeyboardShortcut.isBosh(true))
        {
            // The shortcut text is shown in the icon slot; clearing FontIkonAilesi means it is not
            // drawn with an icon font.
            kui.FontIkonValue = tek.KeyboardShortcut.SafeString();
            kui.FontIkonAilesi = null;
        }
        kui.OnClick = async grk =>
        {
            // The command runs only after a successful login, and only while Tag still holds a
            // descKomutTipi.
            if (OrtElz.wasLoggedInSuccessfully && grk.Tag is descKomutTipi tag)
            {
                await OrtElz.OnZalsafenPlatform.fnRunGlobalCommand(UiUtils.AktifVm, tag.KomutTipi);
            }
        };
        if (OrtElz.OnZalsafenPlatform.ToPlatformColor(tek.Renk) is Color img)
        {
            kui.renkIkonun = Converters.RenkCevirici.VerBrush(img);
        }
        return kui;
    }
}
