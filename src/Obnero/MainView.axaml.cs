using System.IO;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using cyrivio.Helpers;
using Is3.Islemler;
using LANTAFEN;
using Obnero.Ortak;

namespace Obnero;

/// <summary>
/// The window's content: the main menu of the app parts in the pane, the open parts as tabs beside
/// it, and the topmost grid dialogs are laid over. It registers these with UiUtils.
/// </summary>
public partial class MainView : UserControl
{
    public MainView()
    {
        InitializeComponent();

        UiUtils.fnGet_TopmostGrid = () => grdTopmost;
        UiUtils.fnGet_TopmostTabControl = () => tabParts;
        UiUtils.fnGet_TopmostAppPartHolder = () => grdAppPartHolder;
        UiUtils.fnGet_UnfocusTargetButton = () => btnUnfocusTarget;
        UiUtils.DoOpenMainMenu = () => splitAnaMenu.IsPaneOpen = !splitAnaMenu.IsPaneOpen;

        // The dialogs (cyrivio) open over the same grids.
        DlgUtils.GetTopMostGrid = () => grdTopmost;
        DlgUtils.GetTopMostAppPartsHolder = () => grdAppPartHolder;
        DlgUtils.GetFocusManager = () => TopLevel.GetTopLevel(this)?.FocusManager;
        DlgUtils.GetIsNarrowerThanTablet = () => OrtElzNonStatic.Instance.sluj_isNarrowerThanTablet;
        DlgUtils.GetIsMobileApp = () => OrtElz.isMobileApp;
        DlgUtils.SetClipboardText = (yazi) => OrtElz.OnZalsafenPlatform.Clipboard_SetText(yazi);
        DlgUtils.GetContextMenuMinWidth = () => OrtElzNonStatic.Instance.splitViewPaneWidth;
        DlgUtils.GetContextMenuMaxWidth = () => OrtElzNonStatic.Instance.GenericColumnMinWidth - 10;

        UiUtils.TabsOfTheApp ??= new();
        tabParts.ItemsSource = UiUtils.TabsOfTheApp;
        tabParts.SelectionChanged += (s, e) => AppParts.fnReactToCurrentItemChanging();

        // The menu is built once a terminal is signed in: the connection screen's tab closes then.
        UiUtils.TabsOfTheApp.CollectionChanged += (s, e) =>
        {
            if (OrtElz.sessionCur != null && e.OldItems?.OfType<Control>().Any(t => t.DataContext is Is3.VMler.vmBagSec) == true)
                fnAnaMenuyuOlustur();
        };

        // The start opens the connection screen (pick a database, then sign in).
        this.Loaded += async (s, e) =>
        {
            // The settings saved on close (UmumyGUI.xml), the time zone answer among them, before its check.
            OrtElzNonStatic.fn_sluj_do_Deserialize();
            await UiUtils.fnAfterUiFirstLoaded(this);
            await AppParts.fnPart_Add(new Is3.ucBagSec(false), null);
        };
    }

    /// <summary>
    /// The dialog of the open parts: a row a tab, closed through AppParts.fnPart_Close (its veto
    /// included) or chosen.
    /// </summary>
    async void TiklandiAcykParcalar(object sender, RoutedEventArgs e)
    {
        await new Is3.bskWnd_appPartsActive(UiUtils.TabsOfTheApp, async tab => await AppParts.fnPart_Close(tab),
            tab => AppParts.fnCurrentPart_Set(tab), AppParts.fnCurrentPart_Get()).ShowDialog();
    }

    async void TiklandiKomutlarSearch(object sender, RoutedEventArgs e) => await Helper_Wpf.fnMnu_KomutlarGlobal_Search();

    async void TiklandiKomutlarOther(object sender, RoutedEventArgs e) => await Helper_Wpf.fnMnu_KomutlarGlobal_Other();

    async void TiklandiSonkyWakalar(object sender, RoutedEventArgs e) => await Helper_Arama.fnSonkyWakalar();

    async void TiklandiDil(object sender, RoutedEventArgs e) => await OrtElz.OnAishPlatform.fnChangeLanguageOfUI();

    /// <summary>
    /// Builds the menu from the tree of app parts (enAppPart through descParcaProgramin); only the
    /// parts the current terminal may open are shown.
    /// </summary>
    public void fnAnaMenuyuOlustur()
    {
        if (BazDbInfo.descParcaProgramin.HiyerarshiUstNode == null)
            BazDbInfo.descParcaProgramin.fnReInitializeAppParts();

        var kok = new Helper_AnaMenu.ItemTek();
        Helper_AnaMenu._MenuListesiniOlustur(BazDbInfo.descParcaProgramin.HiyerarshiUstNode.lstCocuklari, kok);
        Helper_AnaMenu.ItemTek.fnTraverseAddBackButtonsAndHints(kok.lstCocuklari);
        ucAnaMenu.DataContext = new Helper_AnaMenu.vmContextMenu(kok.lstCocuklari, null);
    }

    /// <summary>
    /// An offline start needs the local copy of that database, kept under its fingerprint.
    /// </summary>
    public static bool canAppStartOffline(string dbFingerPrint)
    {
        if (dbFingerPrint.isBosh()) return false;
        return File.Exists(YerliDb.Misc.getDbFullPath(dbFingerPrint));
    }
}
