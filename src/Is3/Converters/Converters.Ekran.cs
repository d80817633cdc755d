using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;

namespace Is3.Converters
{
    /// <summary>
    /// A narrow screen (a true flag, or a width narrower than a tablet) lays a split view's pane
    /// over the content; a wide one keeps it beside the content.
    /// </summary>
    public class zalsafenSplitViewOverlayMobileScreenCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => zalsafenMobileScreenBackgroundCevirici.isNarrow(value) ? SplitViewDisplayMode.Overlay : SplitViewDisplayMode.Inline;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// The pane of a split view over the content (narrow screen) gets a solid background; beside it,
    /// none.
    /// </summary>
    public class zalsafenMobileScreenBackgroundCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => isNarrow(value) ? RenkCevirici.BrWhite : RenkCevirici.BrTransparent;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

        internal static bool isNarrow(object value) => value switch
        {
            bool b => b,
            double d => d <= 600, // the width OrtElzNonStatic.fnCalcIsNarrowerThanTablet calls narrower than a tablet
            _ => false
        };
    }

    /// <summary>
    /// The 1-based row number of an item (first value) in the grid's rows (second value: the grid
    /// or its item list).
    /// </summary>
    public class RowNumberConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(IList<object?> values, Type targetType, object? parameter, CultureInfo culture)
        {
            if (values.Count < 2 || values[0] == null) return string.Empty;
            IEnumerable? satirlar = values[1] is DataGrid grid ? grid.ItemsSource : values[1] as IEnumerable;
            if (satirlar == null) return string.Empty;
            int sira = satirlar.Cast<object>().ToList().IndexOf(values[0]);
            return sira < 0 ? string.Empty : (sira + 1).ToString(culture);
        }
    }
}
