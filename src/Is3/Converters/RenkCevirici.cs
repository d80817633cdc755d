/*
 * Turns stored colour values into Avalonia brushes for XAML bindings, and turns brushes' colours
 * back into stored form. The class works as a markup extension that hands back itself. All brushes
 * come from VerBrush, which keeps one SolidColorBrush per distinct Color in a static dictionary,
 * so equal colours get the same brush instance. Convert gives white for an empty value and
 * otherwise parses the value with Renk.Convert2Color. ConvertBack encodes a Color with
 * Renk.Convert2Base64.
 */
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
        /// Brush cache keyed by Color; nothing here removes entries, so it grows by one for each
        /// distinct colour requested.
        /// </summary>
        static Dictionary<Color, SolidColorBrush> _islenenler = new();
        /// <summary>The named colours' shared brushes.</summary>
        public static SolidColorBrush BrTransparent => VerBrush(Colors.Transparent);
        public static SolidColorBrush BrBlue => VerBrush(Colors.Blue);
        public static SolidColorBrush BrWhite => VerBrush(Colors.White);
        public static SolidColorBrush BrBlack => VerBrush(Colors.Black);
        public static SolidColorBrush BrRed => VerBrush(Colors.Red);
        public static SolidColorBrush BrCornsilk => VerBrush(Colors.Cornsilk);
        public static SolidColorBrush BrGreen => VerBrush(Colors.Green);
        public static SolidColorBrush BrYellow => VerBrush(Colors.Yellow);
        public static SolidColorBrush BrSpringGreen => VerBrush(Colors.SpringGreen);
        public static SolidColorBrush BrGray => VerBrush(Colors.Gray);
        public static SolidColorBrush BrSteelBlue => VerBrush(Colors.SteelBlue);
        /// <summary>
        /// Parses text such as "#FF0000" with Color.Parse; that yields alpha FF, equal to
        /// Colors.Red, so it returns the same cached brush as BrRed.
        /// </summary>
        public static SolidColorBrush VerBrush(string _htmlRenk)
        {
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
            // A value whose string form equals OrtElz.BOSH skips Renk.Convert2Color and gets the
            // shared white brush.
            if (str == OrtElz.BOSH)
            {
                return VerBrush(Colors.White);
            }
            Color renk = Renk.Convert2Color(str);
            return VerBrush(renk);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a Color; any other type makes the cast throw InvalidCastException.
            return Renk.Convert2Base64((Color)value);
        }
    }
}
