/*
 * Defines Avalonia attached properties that DataGrid columns, DataGrids and other controls carry
 * to turn filtering, sorting, show/hide, layout saving and width serialization on or off, along
 * with a column's binding path, a custom id and a star-length flag. The static constructor
 * registers each property with its owner type and default value. Each Get/Set pair only reads or
 * writes that value on the object it is given. UseStarLength is the only property that reacts to
 * changes: its handler asks a parent TorrizoVerticalGrid or TorrizoHorizontalGrid to rebuild its
 * rows or columns.
 */
using Avalonia;
using Avalonia.Controls;
using System.Linq;

namespace Is3.Filtre
{
    /// <summary>
    /// These are the available attached properties for the filtre extensions for DataGrids
    /// </summary>
    public class AttachedOzellikler
    {
        //indicates whether filtering should be enabled for a particular datagrids columns or not
        public static readonly AttachedProperty<bool> AllowFilterProperty;
        /// <summary>
        /// Chooses the search-window mode for a column's filter and defaults to
        /// Islemler.neAraniyor.Belirsiz.
        /// </summary>
        public static readonly AttachedProperty<Is3.Islemler.neAraniyor> AllowFilterSearchWindowProperty;

        //indicates whether sorting should be enabled for a particular datagrids columns or not
        public static readonly AttachedProperty<bool> AllowSortProperty;

        //indicates whether showing/hiding of a particular datagrids columns should be enabled or not
        public static readonly AttachedProperty<bool> AllowHideShowProperty;

        //indicates whether saving/exporting the layout of the entire datagrid should be enabled or not
        public static readonly AttachedProperty<bool> AllowSaveLayoutProperty;

        //indicates the Binding.Path to use when saving a column's width or visible state
        public static readonly AttachedProperty<string> BindingPathProperty;

        //indiciates whether an individual column should not have its width serialized/deserialized (written to/read from the layout file)
        public static readonly AttachedProperty<bool> IgnoreColumnWidthSerializationProperty;

        /// <summary>
        /// Defaults to an empty string, so GetIdOzel on a column where it was never set returns ""
        /// rather than null.
        /// </summary>
        public static readonly AttachedProperty<string> IdOzelProperty;
        /// <summary>
        /// Registered for Control rather than DataGridColumn, so any child placed in the Torrizo
        /// grid types can carry it.
        /// </summary>
        public static readonly AttachedProperty<bool> UseStarLengthProperty;

        /// <summary>
        /// The readonly fields can only be assigned here, and the runtime runs this once before any
        /// member of the class is first used.
        /// </summary>
        static AttachedOzellikler()
        {
            AllowFilterProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, DataGridColumn, bool>("AllowFilter", false);
            AllowFilterSearchWindowProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, DataGridColumn, Islemler.neAraniyor>("AllowFilterSearchWindow", Islemler.neAraniyor.Belirsiz);

            AllowSortProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, DataGridColumn, bool>("AllowSort", false);
            // Show/hide and layout saving default to true, while filter and sort default to false.
            // A column is hideable and a grid saves its layout unless it opts out.
            AllowHideShowProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, DataGridColumn, bool>("AllowHideShow", true);
            AllowSaveLayoutProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, DataGrid, bool>("AllowSaveLayout", true);
            // No default is passed, so an unset BindingPath reads as null.
            BindingPathProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, DataGridColumn, string>("BindingPath");
            IgnoreColumnWidthSerializationProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, DataGridColumn, bool>("IgnoreColumnWidthSerialization", false);

            IdOzelProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, DataGridColumn, string>("IdOzel", "");

            UseStarLengthProperty = AvaloniaProperty.RegisterAttached<AttachedOzellikler, Control, bool>("UseStarLength", false);
            // Runs on every change of UseStarLength on any Control. For example, setting it to
            // true on a child of a TorrizoVerticalGrid triggers one RebuildRows call. A control
            // with any other parent, or with no parent, gets no rebuild.
            UseStarLengthProperty.Changed.AddClassHandler<Control>((control, e) =>
            {
                if (control.Parent is TorrizoVerticalGrid vertical && vertical != null)
                {
                    vertical.RebuildRows();
                }
                else if (control.Parent is TorrizoHorizontalGrid horizontal && horizontal != null)
                {
                    horizontal.RebuildColumns();
                }
            });
        }

        /// <summary>
        /// Static Get/Set pairs like this one are the accessors that allow the property to be set
        /// with attached-property syntax in markup.
        /// </summary>
        public static bool GetUseStarLength(Control obj)
        {
            return obj.GetValue(UseStarLengthProperty);
        }

        public static void SetUseStarLength(Control obj, bool value)
        {
            obj.SetValue(UseStarLengthProperty, value);
        }

        public static string GetIdOzel(DataGridColumn obj) { return obj.GetValue(IdOzelProperty); }
        public static void SetIdOzel(DataGridColumn obj, string deger) { obj.SetValue(IdOzelProperty, deger); }

        public static string GetBindingPath(DataGridColumn obj) { return obj.GetValue(BindingPathProperty); }
        public static void SetBindingPath(DataGridColumn obj, string value) { obj.SetValue(BindingPathProperty, value); }

        public static bool GetAllowSaveLayout(DataGrid obj) { return obj.GetValue(AllowSaveLayoutProperty); }
        public static void SetAllowSaveLayout(DataGrid obj, bool value) { obj.SetValue(AllowSaveLayoutProperty, value); }

        public static bool GetAllowHideShow(DataGridColumn obj) { return obj.GetValue(AllowHideShowProperty); }
        public static void SetAllowHideShow(DataGridColumn obj, bool value) { obj.SetValue(AllowHideShowProperty, value); }

        public static bool GetAllowFilter(DataGridColumn obj) { return obj.GetValue(AllowFilterProperty); }
        public static void SetAllowSort(DataGridColumn obj, bool value) { obj.SetValue(AllowSortProperty, value); }
        public static bool GetAllowSort(DataGridColumn obj) { return obj.GetValue(AllowSortProperty); }
        public static void SetAllowFilter(DataGridColumn obj, bool value) { obj.SetValue(AllowFilterProperty, value); }

        /// <summary>
        /// Returns the column's neAraniyor value, or Belirsiz if none was set.
        /// </summary>
        public static Islemler.neAraniyor GetAllowFilterSearchWindow(DataGridColumn obj) { return obj.GetValue(AllowFilterSearchWindowProperty); }
        public static void SetAllowFilterSearchWindow(DataGridColumn obj, Islemler.neAraniyor value) { obj.SetValue(AllowFilterSearchWindowProperty, value); }

        public static bool GetIgnoreColumnWidthSerialization(DataGridColumn obj) { return obj.GetValue(IgnoreColumnWidthSerializationProperty); }
        /// <summary>
        /// Passing true keeps this column's width out of the saved layout. It does not affect
        /// whether the column is visible.
        /// </summary>
        public static void SetIgnoreColumnWidthSerialization(DataGridColumn obj, bool doIgnoreThisColumn) { obj.SetValue(IgnoreColumnWidthSerializationProperty, doIgnoreThisColumn); }
    }
}
