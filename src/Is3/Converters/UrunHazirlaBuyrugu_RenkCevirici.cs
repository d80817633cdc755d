using System;
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using Obnero.Ortak;

namespace Is3.Converters
{
    /// <summary>
    /// Brush of a product-preparation order's colour (an html colour such as OrtElz.renk_yeshil).
    /// An order with no colour is sent as green, so it is shown green.
    /// </summary>
    public class UrunHazirlaBuyrugu_RenkCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = value.SafeString();
            if (str == OrtElz.BOSH)
            {
                str = OrtElz.renk_yeshil;
            }
            return RenkCevirici.VerBrush(str);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return BindingOperations.DoNothing;
        }
    }
}
