/*
 * Extension helpers for Avalonia controls. They read a control's Tag or DataContext as a class
 * type, find an ancestor of a type and search the visual tree depth first for a ScrollViewer or
 * ScrollBar. They also focus a TextBox and bind one control's DataContext to a UserControl's. The
 * Tag and DataContext readers give null when the object is not a Control or the value is not a T.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;

using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AvaCommon
{
    public static class UtilsAvaTorrizo
    {
        /// <summary>
        /// Reads the control's Tag as T; gives null when the object is not a Control or the
        /// tag is not a T.
        /// </summary>
        public static T FromTag<T>(this object bundan) where T : class
        {
            if (bundan is Control kontrol)
            {
                var aranan = kontrol.Tag as T;
                if (aranan != null)
                    return aranan;
            }

            return default;
        }

        public static T FromDataContext<T>(this object sender) where T : class
        {
            if (sender is Control kontrol)
                return kontrol.DataContext as T;

            return default;
        }

        public static T FindParentOfType<T>(this Control bundan) where T : class
        {
            // The logical tree is searched first, and the visual tree only when no logical
            // ancestor of type T exists.
            var kontrol = bundan.FindLogicalAncestorOfType<T>();
            
            if (kontrol == null)
                kontrol = bundan.FindAncestorOfType<T>(); // Dialog view/usercontrol larda LogicalAncestorOfType NULL dönüyor - Ozaman böyle bir element araması yap

            return kontrol;
        }

        public static ScrollViewer? GetScrollViewer(this Visual bundan) 
        {
            if (bundan == null)
                return null;

            ScrollViewer buldugum = null;

            var cocuklar = bundan.GetVisualChildren();
            // The search is depth first in child order: each child is tested and then searched
            // recursively before its next sibling. The result is therefore the first ScrollViewer
            // in that order, not the shallowest one. The starting visual itself is never tested.
            if (cocuklar != null && cocuklar.Count() > 0)
            {
                foreach (var bir in cocuklar)
                {
                    var can_scroll_viewer = bir as ScrollViewer;
                    if (can_scroll_viewer != null)
                    {
                        buldugum = can_scroll_viewer;
                        break;
                    }

                    // A failed subtree search returns null, which leaves buldugum null so the loop
                    // moves on to the next sibling.
                    buldugum = bir.GetScrollViewer();
                    if (buldugum != null)
                        break;
                }
            }

            return buldugum;
        }

        public static ScrollBar? GetScrollBar(this Visual bundan, Orientation orientation = Orientation.Vertical) 
        {
            if (bundan == null)
                return null;

            ScrollBar buldugum = null;

            var cocuklar = bundan.GetVisualChildren();
            if (cocuklar != null && cocuklar.Count() > 0)
            {
                foreach (var bir in cocuklar)
                {
                    var can_scroll_bar = bir as ScrollBar;
                    // Same depth-first search as GetScrollViewer, but a ScrollBar counts only when
                    // its Orientation matches; by default only vertical bars are found.
                    if (can_scroll_bar != null && can_scroll_bar.Orientation == orientation)
                    {
                        buldugum = can_scroll_bar;
                        break;
                    }

                    buldugum = bir.GetScrollBar(orientation);
                    if (buldugum != null)
                        break;
                }
            }

            return buldugum;
        }

        /// <summary>
        /// Gives null when the DataContext is not a T.
        /// </summary>
        public static T VerDataContextAsVM<T>(this StyledElement eleman) where T : class
        {
            return eleman.DataContext as T;
        }

        /// <summary>
        /// Nothing happens for a null box, and the text is selected after Focus only when selectAll
        /// is true.
        /// </summary>
        public static void fnTextBoxSetFocus(this TextBox bu, bool selectAll = false)
        {
            if (bu != null)
            {
                bu.Focus();
                if (selectAll)
                    bu.SelectAll();
            }
        }

        public static void fnOlustur_DataContextBaglantisini(Control pnc, UserControl ucBu) 
        {
            // The source is the UserControl and the path is "DataContext", so pnc follows every
            // later DataContext change of ucBu, one way only.
            Binding cag = new()
            {
                Source = ucBu,
                Path = $"{nameof(ucBu.DataContext)}".ToString(),
                Mode = BindingMode.OneWay,
            };
            pnc.Bind(Control.DataContextProperty, cag);
        }
    }
}
