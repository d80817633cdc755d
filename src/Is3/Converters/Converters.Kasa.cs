using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Converters
{
    /// <summary>
    /// A number with the converter parameter added onto it (a negative parameter takes off), e.g.
    /// a pane width less the room of its margins.
    /// </summary>
    public class UssuneGoshCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => System.Convert.ToDouble(value, CultureInfo.InvariantCulture) + System.Convert.ToDouble(parameter ?? 0, CultureInfo.InvariantCulture);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A cash transaction type shown as a colour light enough for the type's name, written on it in
    /// blue, to be read: money in spring green, money out pink, the rest cornsilk.
    /// </summary>
    public class KasaIslemiTipi_ToColor_Cevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tip = System.Convert.ToInt64(value ?? 0L);
            if (tip >= (long)enKasIslTipi.giren_Hepsi && tip < (long)enKasIslTipi.cikan_Hepsi) return RenkCevirici.BrSpringGreen;
            if (tip >= (long)enKasIslTipi.cikan_Hepsi && tip < (long)enKasIslTipi.cikan_Hepsi + 100) return RenkCevirici.VerBrush(Avalonia.Media.Colors.LightPink);
            return RenkCevirici.BrCornsilk;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A cash transaction type shown as its name after the "type" label.
    /// </summary>
    public class KasaIslemiTipi_ToTextWithLabel_Cevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => klYazi.Anx_CLN(enYazilar.common_type_generally) + System.Convert.ToInt64(value ?? 0L).KasaIslTipi();
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// True for the payment types (payment received, payment made), the only ones that can be
    /// tied to an invoice.
    /// </summary>
    public class KasaIslemiTipi2FaturayaAitVisibilityCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tip = System.Convert.ToInt64(value ?? 0L);
            return tip == (long)enKasIslTipi.giren_Tolegden || tip == (long)enKasIslTipi.cikan_Tolege;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
