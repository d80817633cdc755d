/*
 * Drives a drill-down context menu shown in a dialog. The view model holds the root list and the
 * list currently displayed, and OnItemClick either moves between levels or finishes with a leaf.
 * fnPopup_ContextMenu adds back buttons to every submenu, builds a MyDialogPresenter with a
 * ucContextMenu as content, waits for it to close, and returns the leaf that was picked, or null
 * if none was. fnPopup_Calendar shows a calendar in the same kind of dialog and passes the chosen
 * date to a callback.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Media;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UtilsTorrizo.Misc;
using static UtilsTorrizo.ExtensionsTorrizo;
using cyrivio.Helpers;

namespace cyrivio;

/// <summary>
/// Main :: https://docs.avaloniaui.net/docs/guides/app-development/custom-controls-templating/creating-a-view-model-for-the-custom-menu-control
/// </summary>
public class vmContextMenu : BaseNotifyChanged
{
    List<MenuEntry> orijinalListe;
    private List<MenuEntry> _gecerliListe;
    /// <summary>
    /// The list the view shows; replacing it raises a change notification so the menu redraws at
    /// the new level.
    /// </summary>
    public List<MenuEntry> gecerliListe { get => _gecerliListe;
        set {
            _gecerliListe = value;
            OnPropertyChanged(nameof(gecerliListe));
        } }

    public Action DoCloseMenu {get;set;}
    /// <summary>
    /// Stays null unless a leaf is clicked, which is how fnPopup_ContextMenu tells a dismissal from
    /// a choice.
    /// </summary>
    public MenuEntry Result {get;private set;}


    public vmContextMenu(List<MenuEntry> source, Action closeMenu)
    {
        this.DoCloseMenu = closeMenu;
        this.orijinalListe = source;
        this.gecerliListe = this.orijinalListe;
    }

    public void OnItemClick(MenuEntry bu)
    {
        if(bu != null)
        {
            if (bu.IsBackButton)
            {
                // A back button's parent is the entry whose submenu holds it. If that entry has a
                // parent, the view returns to the grandparent's children, which is the level
                // holding the entry; otherwise it returns to the root list.
                if(bu.parent != null && bu.parent.parent != null)
                {
                    this.gecerliListe = bu.parent.parent.lstCocuklari;
                }
                else
                {
                    this.gecerliListe = orijinalListe;
                }
                return;
            }

            // An entry with children opens its submenu instead of completing; only childless
            // entries become Result.
            if(bu.lstCocuklari != null && bu.lstCocuklari.Count > 0) 
            {
                this.gecerliListe = bu.lstCocuklari;
            }
            else
            {
                // Result is set before closing so the awaiting popup sees it, and the menu closes
                // before OnClick runs.
                Result = bu;
                DoCloseMenu?.Invoke();

                if(bu.OnClick != null)
                {
                    bu.OnClick(bu);
                }
            }
        }
    }

    /// <summary>
    /// Shows a "nice" Context Menu (you can set a custom control for appearance). It allows to go beyond the limitation of the built in AvaloniaUIs context menu (doesn't work well with embedded elements / custom text)
    /// </summary>
    public static async Task<MenuEntry> fnPopup_ContextMenu(List<MenuEntry> items)
    {
        // Check that there are items to show...
        if(items == null || items.Count == 0) { return null; }

        // Add back hints as needed.
        MenuEntry.fnTraverseAddBackButtonsAndHints(items);

        // On a mobile app, add a closing button at the end of the root menu
        if (DlgUtils.GetIsMobileApp.Invoke())
        {
            // On mobile this extra entry has IsBackButton false and no children, so clicking it
            // takes the leaf path: it becomes Result, closes the menu and has no OnClick to run.
            // The spread builds a new list, so the caller's list does not get this entry.
            var backButton = MenuEntry.fnNewBackButton(false);
            items = [.. items, backButton];
        }

        // Inject the styles needed for the look.
        _ = new ucContextMenu();

        // Add a view model and close action
        MyDialogPresenter wnd = null;

        wnd = new MyDialogPresenter()
        {
            IsTitleVisible = false,
            IsLightDismissEnabled = true,
            AllowManualResizing = false,

            DoCloseOnEscape = true,
            DesiredStartupLocation = () => DlgUtils.LastPointerReleasedCoordinates?.Position,
            OverlayBackground = DlgBrushes.Instance.BrTransparent,
        };

        // The view model's close action closes this dialog, which lets the await below finish.
        var view_model = new vmContextMenu(items, () =>
        {
            wnd.Close();
        });
        wnd.DataContext = view_model;

        wnd.Content = new ucContextMenu()
        {
            MinWidth = DlgUtils.GetContextMenuMinWidth(),
            MaxWidth = DlgUtils.GetContextMenuMaxWidth()
        };

        // If the dialog closed by Escape or light dismiss, no leaf set Result, so null is
        // returned.
        await wnd.ShowDialog(null);

        return view_model.Result;
    }

    public static async Task fnPopup_Calendar(Action<DateTime> OnDateSelected)
    {
        var wnd = new MyDialogPresenter()
        {
            DoCloseOnEscape = true,
            IsLightDismissEnabled = true,
            AllowManualResizing = false,                        
            DesiredStartupLocation = () => DlgUtils.LastPointerReleasedCoordinates?.Position,
            Background = Avalonia.Media.Brushes.Cornsilk,
        };

        var calendar = new Avalonia.Controls.Calendar
        {
            SelectionMode = CalendarSelectionMode.SingleDate,
            SelectedDate = DateTime.Today,
            DisplayDate = DateTime.Today,
            IsTodayHighlighted = true,
        };

        // The handler is attached after SelectedDate is set to today, so the initial selection
        // does not trigger it. A later selection closes the dialog first and then calls
        // OnDateSelected.
        calendar.SelectedDatesChanged += (s, e) =>
        {
            if (calendar.SelectedDate.HasValue)
            {
                wnd.Close();
                OnDateSelected?.Invoke(calendar.SelectedDate.Value);
            }
        };

        wnd.Content = calendar;

        await wnd.ShowDialog(null);
    }
}
