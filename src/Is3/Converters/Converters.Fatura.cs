using System;
using System.Collections.Generic;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using Is3.Islemler;

namespace Is3.Converters
{
    /// <summary>
    /// A discount (first value, decimal) with its add/subtract kind (second value, long) as the text
    /// the invoice shows, e.g. "- 5%".
    /// </summary>
    public class IskontoCevirici : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(IList<object> values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Count < 2 || values[0] is not decimal isko || values[1] is not long addSubtract) { return null; }
            return Isl_Fatura.toSlujDiscount(isko, addSubtract);
        }
    }

    /// <summary>
    /// An invoice line (FaturaKalemi) as a brush of its product's colour; no line or no colour
    /// gives white.
    /// </summary>
    public class Converter_ProductColor : MarkupExtension, IValueConverter
    {
        static readonly RenkCevirici renkCevirici = new RenkCevirici();
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => renkCevirici.Convert((value as FaturaKalemi)?.slujUrunBu?.renki, targetType, parameter, culture);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
