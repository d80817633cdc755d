/*
 * Binding converter that returns true for any non-null value and false for null, so despite its
 * name it produces a bool.
 */
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;

namespace velleza;
public class NullToVisibilityConverter : MarkupExtension, IValueConverter {
	public override object ProvideValue(IServiceProvider serviceProvider) {
		return this;
	}
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
		return (value != null) ? true : false;
	}
	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
		// Only one-way conversion is supported; converting back always throws.
		throw new NotSupportedException();
	}
}
