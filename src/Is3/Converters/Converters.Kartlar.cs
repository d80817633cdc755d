using System;
using System.Globalization;
using System.IO;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using Avalonia.Media.Imaging;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3.Converters
{
    /// <summary>
    /// A product id shown as the product's name.
    /// </summary>
    public class UrunAdiCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Kesh.Get._iSlujAdi<Urun>(value.SafeString());
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A product id shown as the name of the product's base unit.
    /// </summary>
    public class UrunEsasOlcusuCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Kesh.Get._iSlujAdi<Olcu_Birimi>(Kesh.Get.Kopyasi<Urun>(value.SafeString())?.OlcuBirimi.SafeString());
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// A unit id shown as the unit's name.
    /// </summary>
    public class AdiOlcununCevirici : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Kesh.Get._iSlujAdi<Olcu_Birimi>(value.SafeString());
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// Image bytes shown as a bitmap; no bytes give no image.
    /// </summary>
    public class CeviriciBytes2BitmapImage : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider) => this;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is byte[] { Length: > 0 } baytlar ? new Bitmap(new MemoryStream(baytlar)) : null;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
