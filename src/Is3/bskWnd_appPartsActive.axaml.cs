/*
 * Shows the given tabs in a popup list as pairs of a view model's title and the view model itself,
 * and puts a check prefix on the current tab. The click handlers read the clicked pair from the
 * sender's Tag. They find the tab in the original list whose view model has the same UniqueId,
 * close the popup, then pass that tab to the caller's close or select callback.
 */
using cyrivio;
using AvaCommon;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.Converters;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Media;
using static Obnero.Ortak.OrtElz;
namespace Is3;

public partial class bskWnd_appPartsActive : MyDialogPresenter
{
    Action<TabItem> fnDoClose;
    Action<TabItem> fnDoSelect;
    private IList<object> originalList;

    public bskWnd_appPartsActive()
    {
        InitializeComponent();

        this.DoCloseOnEscape = true;
        this.IsLightDismissEnabled = true;
    }

    /// <summary>
    /// Every item in liste must be a TabItem whose DataContext is a vmBase.
    /// </summary>
    public bskWnd_appPartsActive(IList<object> liste, Action<TabItem> onClose, Action<TabItem> onSelect, object currentItem):this()
    {
        originalList = liste;
        lstActiveAppParts.ItemsSource = liste.Cast<TabItem>().Select(itm =>
        {
            Ikili<string,vmBase> b = new Ikili<string, vmBase>((itm.DataContext as vmBase).TitleGecerli, itm.DataContext as vmBase);
            // This is a reference comparison, so only the same TabItem instance gets the check
            // mark.
            if (currentItem != null && itm == currentItem)
            {
                b.Key = OrtElz.inProbel("✓") + b.Key;    
            }

            return b;
        });
        fnDoClose = onClose;
        fnDoSelect = onSelect;
    }

    void TiklandiKapatBuParcayi(object sender, RoutedEventArgs e)
    {
        Ikili<string, vmBase> tgVal = sender.FromTag<Ikili<string, vmBase>>();
        // The displayed pair holds only the view model, so the tab is found again by its UniqueId.
        TabItem b = originalList.Cast<TabItem>().FirstOrDefault(uno => (uno.DataContext as vmBase).UniqueId == tgVal.Value.UniqueId);
        if (b == null)
        {
            return;
        }
        
        Close();
        fnDoClose?.Invoke(b);
    }

    void TiklandiSelectBuParcayi(object sender, RoutedEventArgs e)
    {
        // With one tab or none there is nothing to switch to, so the popup just closes without
        // calling onSelect.
        if (originalList.isYokElemanBunda() || originalList.Count ==1 )
        {
            Close();
            return;
        }
        Ikili<string, vmBase> tgVal = sender.FromTag<Ikili<string, vmBase>>();
        TabItem b = originalList.Cast<TabItem>().FirstOrDefault(uno => (uno.DataContext as vmBase).UniqueId == tgVal.Value.UniqueId);
        // If no tab matches, the popup stays open and no callback runs.
        if (b == null)
        {
            return;
        }
        Close();
        fnDoSelect?.Invoke(b);
    }
}
