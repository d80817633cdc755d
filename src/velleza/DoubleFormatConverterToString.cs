/*
 * Rounds a bound double to the nearest whole number and formats it as invariant-culture text; the
 * instance serves as its own markup extension.
 */
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;

namespace velleza {
	public class DoubleFormatConverterToString : MarkupExtension, IValueConverter {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		public object ?Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if ( value == null )
				return value;

			// Math.Round rounds halves to even by default, so 2.5 gives "2" and 3.5 gives "4"; the
			// value must be a boxed double for the cast.
			return Math.Round((double)value).ToString(CultureInfo.InvariantCulture);
		}

		public object ?ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			return null;
		}
	}
}
