/*
 * Gathers static hooks that the hosting app assigns so dialog code can reach the top-level grid,
 * the focus manager, the clipboard, the current language, layout checks and context menu widths,
 * plus font sizes exposed for binding. Open dialogs are found by scanning the children of the grid
 * from GetTopMostGrid for MyDialogPresenter_Inner wrappers, whose Content holds the dialog. The
 * font size properties are instance members reached through the singleton Instance, and each one
 * calls Fonts on every read.
 */
using Avalonia;
using Avalonia.Input;
using AvaCommon;
using cyrivio.moq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UtilsTorrizo.Misc;
using Avalonia.Controls;
using System.Linq;

namespace cyrivio.Helpers;


/// <summary>
/// These dialog utils hold the shared hooks, settings and lookups used when showing dialogs and popups.
/// </summary>
public class DlgUtils : BaseNotifyChanged
{
    // Events, functions

    public static DlgUtils Instance { get; private set; } = new DlgUtils();

    /// <summary>
    /// During creation of MyDialogPresenter_Inner, this property will be set by the constructor of MyDialogPresenter_Inner, allowing certain kinds of logics
    /// to determine the location.
    /// </summary>
    public static PointerPoint? LastPointerReleasedCoordinates { get; set; }

    /// <summary>
    /// These hooks start null and must be assigned by the host before anything invokes them.
    /// TopmostDlg and GetOpenDlgsOfKind check GetTopMostGrid for null, but invoking any unset hook
    /// directly throws a NullReferenceException.
    /// </summary>
    public static Func<IFocusManager> GetFocusManager { get; set; }
    public static Func<Grid> GetTopMostGrid { get; set; }
    public static Func<Grid> GetTopMostAppPartsHolder { get; set; }

    public static Func<bool> GetIsNarrowerThanTablet { get; set; }
    public static Func<string> fnGetCurrentLang { get; set; }
    public static Func<string, Task> SetClipboardText { get; set; }
    public static Func<bool> GetIsMobileApp { get; set; }

    public static Func<double> GetContextMenuMinWidth { get; set; }
    public static Func<double> GetContextMenuMaxWidth { get; set; }


    /// <summary>
    /// Defaults to a factory that returns a new MoqFontSizes on each call, so the font properties
    /// below work before the host supplies its own sizes.
    /// </summary>
    public static Func<I_FontSizes> Fonts { get; set; } = () => new MoqFontSizes();


    /// <summary>
    /// The last child of the top grid counts as the topmost dialog. The result is null if the hook
    /// or the grid is null, if that child is not a MyDialogPresenter_Inner, or if its Content is
    /// not a MyDialogPresenter.
    /// </summary>
    public static MyDialogPresenter TopmostDlg
    {
        get
        {
            if (GetTopMostGrid != null)
            {
                var mostTopGrid = GetTopMostGrid.Invoke();
                if(mostTopGrid != null)
                {
                    return (mostTopGrid.Children.LastOrDefault() as MyDialogPresenter_Inner)?.Content as MyDialogPresenter;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Collects, in child order, the Content of each MyDialogPresenter_Inner in the top grid whose
    /// content type is exactly T; subclasses of T do not match. Returns an empty list if the hook
    /// or the grid is missing.
    /// </summary>
    public static List<T> GetOpenDlgsOfKind<T>() where T : class
    {
        var lstResults = new List<T>();

        if (GetTopMostGrid != null)
        {
            var mostTopGrid = GetTopMostGrid.Invoke();
            if (mostTopGrid != null)
            {
                foreach(var q in mostTopGrid.Children)
                {
                    if (q is MyDialogPresenter_Inner pi)
                    {
                        if (pi.Content != null && pi.Content.GetType() == typeof(T))
                        {
                            lstResults.Add(pi.Content as T);
                        }
                    }
                }
            }
        }

        return lstResults;
    }

    /// <summary>
    /// With the default Fonts, FontSize_Heading0 reads 28 from a freshly built MoqFontSizes.
    /// </summary>
    public double FontSize_Heading0 => Fonts().FontSize_Heading0;
    public double FontSize_Heading1 => Fonts().FontSize_Heading1;
    public double FontSize_Heading2 => Fonts().FontSize_Heading2;
    public double FontSize_Heading3 => Fonts().FontSize_Heading3;
    public double FontSize_Heading4 => Fonts().FontSize_Heading4;

    public double FontSize_NormalText => Fonts().FontSize_NormalText;
    public double FontSize_Large30 => Fonts().FontSize_Large30;
    public double FontSize_Large32 => Fonts().FontSize_Large32;
    public double FontSize_Large36 => Fonts().FontSize_Large36;
    public double FontSize_Large40 => Fonts().FontSize_Large40;
    public double FontSize_Large48 => Fonts().FontSize_Large48;
    public double FontSize_Small10 => Fonts().FontSize_Small10;

    public double FontSize_MenuFontIcon_Large => Fonts().FontSize_MenuFontIcon_Large;
    public double FontSize_MenuFontIcon_Large2 => Fonts().FontSize_MenuFontIcon_Large2;
    public double FontSize_MenuFontIcon_Small => Fonts().FontSize_MenuFontIcon_Small;

    /// <summary>
    /// Starts as true and raises a change notification on every set, even when the value is
    /// unchanged.
    /// </summary>
    public bool IsNoDlgOverBase { get => _IsNoDlgOverBase; set { _IsNoDlgOverBase = value; OnPropertyChanged(nameof(IsNoDlgOverBase)); } }
    private bool _IsNoDlgOverBase = true;
    private DlgUtils() { }

}
