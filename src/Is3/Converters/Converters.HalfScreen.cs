using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;

namespace Is3.Converters
{
    /// <summary>
    /// Half of the given screen height, for lists that may take at most half the screen; a value
    /// that is no number leaves the height unlimited.
    /// </summary>
    public class zalsafenGenericHalfScreenHeightConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is double d ? d / 2 : double.PositiveInfinity;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
