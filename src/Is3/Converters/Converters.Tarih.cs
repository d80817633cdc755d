using System;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using System.Globalization;
using Obnero.Ortak;

namespace Is3.Converters
{
    /// <summary>A date shown with its time.</summary>
    public class TarihUzunCevirici : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Returning this lets XAML use the converter directly as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime tarih) return UzantilarOrtak.FormatlaTarihi(tarih, true);
            // A DateTimeOffset is moved to local time before formatting, so the shown time is the
            // local clock time and not the stored offset's.
            if (value is DateTimeOffset tarihOfs) return UzantilarOrtak.FormatlaTarihi(tarihOfs.LocalDateTime, true);
            // Null and any other type pass through unchanged.
            return value;
        }

        /// <summary>
        /// This is a one-way converter. A two-way binding that writes back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>A date shown without its time.</summary>
    public class TarihKisaCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime tarih) return UzantilarOrtak.FormatlaTarihi(tarih, false);
            // As in the long form, the offset value is first moved to local time, so the local
            // date is shown.
            if (value is DateTimeOffset tarihOfs) return UzantilarOrtak.FormatlaTarihi(tarihOfs.LocalDateTime, false);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>An amount of money shown with two decimals.</summary>
    public class FiyatCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only decimal is formatted. A double or an int passes through as it is.
            if (value is decimal miktar) return YrdStrFormat.ParayiFormatla(miktar);
            return value;
        }

        /// <summary>
        /// One-way only. Writing back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
