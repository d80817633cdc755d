using System;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using System.Globalization;

namespace Is3.Converters
{
    public class SayiGenelCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// The cast unboxes, so value must be a boxed decimal; a double, int or null throws here.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //Not: Xaml de bu sekilde kullanilan bu donuşturucu gerçek double degerini gösterir.Bu da displayde hatalı ortaya çıkmasına sebep oluyor.
            // bu nedenle displaye yansıyacak şekilde deger formatlanıp geri gönderiliyor.
            return YrdStrFormat.FormatlaGenel((decimal)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must not be null, or ToString throws before any parsing.
            string str_Givenmiş = value.ToString()!;

            // Text that does not parse goes back unchanged as a string, leaving the binding to
            // reject it rather than this converter.
            if (decimal.TryParse(str_Givenmiş, out decimal rakam))
            {
                return rakam;
            }
            else
            {
                return str_Givenmiş;
            }
        }
    }
}
