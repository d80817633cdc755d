using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UtilsTorrizo;
using cyrivio.Helpers;

namespace cyrivio;

/// <summary>
/// This class represents an item in a hierarchical menu.
/// It can have 0 children (leaf node), in which case you specify OnClick, or it can have more children, in which case you should not specify Onclick.
/// Two Icons are supported. A FontIcon (which is a character of an Icon Font, like MaterialIcons), and also a CustomIcon, which is a Shapes Path with arbitrary content.
/// When CustomIcon is not null, it's the one that's displayed (the FontIcon is ignored) in that case.
/// </summary>
public class MenuEntry
{
    /// <summary>
    /// This is a Func that return a default Font for the Icons. Can be set to null (in which case FontIcon_Family won't be set).
    /// </summary>
    public static Func<FontFamily> GetDefaultIconFont { get; set; } = null;
    /// <summary>
    /// Set on back buttons only. A back button's parent is the entry whose child list holds it, and
    /// OnItemClick uses parent.parent to pick the list to go back to.
    /// </summary>
    public MenuEntry parent { get; set; }
    public object Tag { get; set; }
    public string HeaderText { get; set; }

    /// <summary>
    /// A non-empty list makes this entry a submenu, so OnItemClick opens the list and never runs
    /// OnClick for it.
    /// </summary>
    public List<MenuEntry> lstCocuklari { get; set; }
    public Action<MenuEntry> OnClick { get; set; } = null;
    public FontFamily FontIcon_Family { get; set; }
    public double FontIcon_FontSize { get; set; } = 18.0;
    public string FontIcon_Value { get; set; } = "";
    public IBrush IconColor { get; set; }
    public bool IsItemChecked { get; set; } = false;
    public bool IsBackButton { get; set; }
    public bool HasKids => lstCocuklari.isVarElemanBunda();

    public Control CustomIcon { get; set; } = null;
    public bool IsCustomIcon => CustomIcon != null;


    public MenuEntry()
    {
        this.parent = null;
        this.HeaderText = "";
        this.Tag = null;
        this.lstCocuklari = new List<MenuEntry>();

        this.IsBackButton = false;
        this.OnClick = null;

        // The font is read once, when the entry is built, so changing GetDefaultIconFont later
        // leaves existing entries unchanged.
        var ff = GetDefaultIconFont?.Invoke();
        if (ff != null)
        {
            FontIcon_Family = ff;
        }
        this.IconColor = Brushes.Black;
    }

    public MenuEntry fnSetIconColor(IBrush iconColor)
    {
        this.IconColor = iconColor;
        return this;
    }

    /// <summary>
    /// There are many different styles we can use for the icon.
    /// We also typically return the result as "type T" (fluent coding style), and the return is always in type Path.
    /// </summary>
    public static Avalonia.Controls.Shapes.Path fnConstructPathIcon(string data_path_for_geometry, IBrush brush, bool do_fill_color = false)
    {
        return fnConstructPathIcon(Geometry.Parse(data_path_for_geometry), brush, do_fill_color);
    }

    /// <summary>
    /// There are many different styles we can use for the icon.
    /// We also typically return the result as "type T" (fluent coding style), and the return is always in type Path.
    /// </summary>
    public static Avalonia.Controls.Shapes.Path fnConstructPathIcon(Geometry geometry, IBrush brush, bool do_fill_color = false)
    {
        Avalonia.Controls.Shapes.Path c = new Avalonia.Controls.Shapes.Path {
            Data = geometry,
            Stroke = brush,
            StrokeThickness = 2,
            StrokeLineCap = PenLineCap.Round,
            StrokeJoin = PenLineJoin.Round,
            Stretch = Stretch.Uniform,
            HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
            VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,            
        };
        // By default only the outline is stroked. Filling with the same brush gives a solid shape.
        if (do_fill_color)
        {
            c.Fill = brush;
        }

        return c;
    }

    public MenuEntry fnSetCustomIcon(string data_path_for_geometry, IBrush brush=null, bool do_fill_color=false)
    {
        return fnSetCustomIcon(Geometry.Parse(data_path_for_geometry), brush, do_fill_color);
    }

    /// <summary>
    /// This sets the CustomIcon (which will be displayed instead of the FontIcon)
    /// </summary>
    public MenuEntry fnSetCustomIcon(Geometry geometry, IBrush brush = null, bool do_fill_color = false)
    {
        // An explicit brush wins, then the entry's IconColor, then the theme blue. IconColor is
        // Black from the constructor unless it has been set to null, so the last fallback rarely
        // applies.
        brush ??= IconColor;
        brush ??= DlgBrushes.Instance.BrBlue;

        CustomIcon = fnConstructPathIcon(geometry, brush, do_fill_color);
        return this; // fluent.
    }

    /// <summary>
    /// This provides a very common use-case of a MenuEntry, for showing or hiding certain element, etc. It can be custom overwritten for different needs
    /// </summary>
    /// <param name="isChecked">Prov. True or False (or you can provider null, which will use the current value of the property IsItemChecked in the MenuEntry which will be returned from ths function)</param>
    /// <param name="setter">Should contain code to execcute when item is clicked (usually this is code setting one or more "ShowXYZ" kind of properties in your View Model.</param>
    public static MenuEntry fromShowHide(string header, bool? isChecked, Action<bool> setter)
    {
        var mn = new MenuEntry()
        {
            HeaderText = header,
        };
        if (isChecked != null)
        {
            mn.IsItemChecked = isChecked.Value;
        }

        // The icon is chosen from the state at build time and is not rebuilt on click, so a
        // changed state only shows once the menu is rebuilt.
        var checkboxPath = mn.IsItemChecked
            ? "M8 12L11 15L16 9M4 16.8002V7.2002C4 6.08009 4 5.51962 4.21799 5.0918C4.40973 4.71547 4.71547 4.40973 5.0918 4.21799C5.51962 4 6.08009 4 7.2002 4H16.8002C17.9203 4 18.4796 4 18.9074 4.21799C19.2837 4.40973 19.5905 4.71547 19.7822 5.0918C20 5.5192 20 6.07899 20 7.19691V16.8036C20 17.9215 20 18.4805 19.7822 18.9079C19.5905 19.2842 19.2837 19.5905 18.9074 19.7822C18.48 20 17.921 20 16.8031 20H7.19691C6.07899 20 5.5192 20 5.0918 19.7822C4.71547 19.5905 4.40973 19.2842 4.21799 18.9079C4 18.4801 4 17.9203 4 16.8002Z"
            : "M4 7.2002V16.8002C4 17.9203 4 18.4801 4.21799 18.9079C4.40973 19.2842 4.71547 19.5905 5.0918 19.7822C5.5192 20 6.07899 20 7.19691 20H16.8031C17.921 20 18.48 20 18.9074 19.7822C19.2837 19.5905 19.5905 19.2842 19.7822 18.9079C20 18.4805 20 17.9215 20 16.8036V7.19691C20 6.07899 20 5.5192 19.7822 5.0918C19.5905 4.71547 19.2837 4.40973 18.9074 4.21799C18.4796 4 17.9203 4 16.8002 4H7.2002C6.08009 4 5.51962 4 5.0918 4.21799C4.71547 4.40973 4.40973 4.71547 4.21799 5.0918C4 5.51962 4 6.08009 4 7.2002Z";

        mn.fnSetCustomIcon(checkboxPath);
        // The setter gets the opposite of the state seen at build time. The entry itself is not
        // changed, so the setter has to update the view model.
        mn.OnClick = grk =>
        {
            setter(!mn.IsItemChecked);
        };
        return mn;
    }

    /// <summary>
    /// This function is used by aish after a UI Menu has been defined (used to know when to close existing openned menus)
    /// </summary>
    /// <param name="liste">The entire UI Menu defined so far by the client.</param>
    public static void fnTraverseAddBackButtonsAndHints(List<MenuEntry> liste)
    {
        // The call mutates the given lists in place. Because of the Last().IsBackButton check,
        // calling it again on the same tree adds no second back button.
        if (liste == null || liste.Count == 0) { return; }

        foreach (var entry in liste)
        {
            if (entry.lstCocuklari != null && entry.lstCocuklari.Count > 0)
            {
                if (!entry.lstCocuklari.Last().IsBackButton)
                {
                    var last = entry;
                    if (!last.lstCocuklari.Last().IsBackButton)
                    {
                        var bb = fnNewBackButton(true);
                        bb.parent = last;
                        last.lstCocuklari.Add(bb);
                    }
                }

                // Recursion also goes into submenus that already end with a back button, so deeper
                // levels still get theirs.
                fnTraverseAddBackButtonsAndHints(entry.lstCocuklari);
            }
        }
    }

    /// <summary>
    /// With false, the entry keeps the back icon but acts as a plain leaf. Clicking it closes the
    /// menu and sets Result, since there is no OnClick.
    /// </summary>
    public static MenuEntry fnNewBackButton(bool setIsBackButton)
    {
        return new MenuEntry()
        {
            IsBackButton = setIsBackButton,
            IconColor = Brushes.Blue,
        }.fnSetCustomIcon("M14.389 7.956v4.374l1.056 0.010c7.335 0.071 11.466 3.333 12.543 9.944-4.029-4.661-8.675-4.663-12.532-4.664h-1.067v4.337l-9.884-7.001 9.884-7zM15.456 5.893l-12.795 9.063 12.795 9.063v-5.332c5.121 0.002 9.869 0.26 13.884 7.420-4.547-0.751-14.706-13.884-14.833v-5.381z".Length > 0 ? "M14.389 7.956v4.374l1.056 0.010c7.335 0.071 11.466 3.333 12.543 9.944-4.029-4.661-8.675-4.663-12.532-4.664h-1.067v4.337l-9.884-7.001 9.884-7zM15.456 5.893l-12.795 9.063 12.795 9.063v-5.332c5.121 0.002 9.869 0.26 13.884 7.42 0-4.547-0.751-14.706-13.884-14.833v-5.381z" : null);
    }
}
