using System;
using System.Collections.Generic;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using System.Globalization;
using Avalonia.Media;
using Obnero.Ortak;
using Is3.Islemler;

namespace Is3.Converters
{
    public class RenkCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        /// <summary>
        /// Brushes are cached per colour, so equal colours share one instance; the cache never
        /// shrinks and is not synchronised across threads.
        /// </summary>
        static Dictionary<Color, SolidColorBrush> _islenenler = new();
        public static SolidColorBrush VerBrush(string _htmlRenk)
        {
            // Color.Parse throws on text it cannot read as a colour.
            return VerBrush(Color.Parse(_htmlRenk));
        }
        public static SolidColorBrush VerBrush(Color renk)
        {
            if (!_islenenler.ContainsKey(renk))
            {
                _islenenler.Add(renk, new SolidColorBrush(renk));
            }
            return _islenenler[renk];
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = value.SafeString();
            // Empty input shows white instead of reaching the colour parser.
            if (str == OrtElz.BOSH)
            {
                return VerBrush(Colors.White);
            }
            Color renk = Renk.Convert2Color(str);
            return VerBrush(renk);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a boxed Color, or the cast throws.
            return Renk.Convert2Base64((Color)value);
        }
    }
}
