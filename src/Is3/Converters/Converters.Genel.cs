using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;

namespace Is3.Converters
{
    /// <summary>
    /// The sort direction of a grid column (null none, true A to Z, false Z to A) as its arrow glyph.
    /// </summary>
    public class SiraYonuToTextCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
        {
            true => IkonFont.ep_arrow_up,
            false => IkonFont.ep_arrow_down,
            _ => string.Empty
        };
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A number that may be null for a double property: null counts as 0; back, the double goes to the
    /// source's own number type.
    /// </summary>
    public class NullToDoubleConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? 0d : System.Convert.ToDouble(value, culture);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tip = Nullable.GetUnderlyingType(targetType) ?? targetType;
            return value == null ? null : System.Convert.ChangeType(value, tip, culture);
        }
    }
}
