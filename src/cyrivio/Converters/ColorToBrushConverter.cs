/*
 * Lets XAML bindings turn a Color value into a SolidColorBrush. ProvideValue returns the instance
 * itself, so the converter can be used inline as a markup extension. Any input that is not a Color
 * yields null, and ConvertBack always returns null.
 */
using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace cyrivio.Converters
{
    public class ColorToBrushConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        public object? Convert(object? value, Type? targetType, object? parameter, CultureInfo? culture)
        {
            if (value is Color color)
            {
                return new SolidColorBrush(color);
            }

            return null;
        }

        public object? ConvertBack(object? value, Type? targetType, object? parameter, CultureInfo? culture)
        {
            return null;
        }
    }
}
