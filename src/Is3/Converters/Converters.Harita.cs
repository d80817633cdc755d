using System;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using System.Globalization;
using GMap.NET.MapProviders;

namespace Is3.Converters
{
    /// <summary>The map tile source setting (a provider's DbId, Helper_Tipler.lstMapTileSource) to its provider.</summary>
    public class HaritaTipiCevirici : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Returning this lets XAML use the converter directly as a markup extension, with one
        /// instance for each use.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed long that equals Bing's DbId selects Bing. An int, null or any other id
            // falls back to OpenStreetMap.
            if (value is long id && id == BingMapProvider.Instance.DbId) return BingMapProvider.Instance;
            return OpenStreetMapProvider.Instance;
        }

        /// <summary>
        /// Anything that is not a GMapProvider, including null, is stored as OpenStreetMap's DbId.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (value as GMapProvider)?.DbId ?? OpenStreetMapProvider.Instance.DbId;
    }
}
