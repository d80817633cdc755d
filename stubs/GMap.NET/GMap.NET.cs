// Stand-in for GMap.NET: the point, marker and provider types and the Avalonia map control, with
// only the members the program calls. No tile server is reached: the control draws a tile from
// the tile cache folder when it holds one (<local app data>/GMap.NET/TileCache/<provider id>/
// <zoom>/<x>/<y>.png), else a blank tile; markers are placed by the Web Mercator projection.
using System.Collections.ObjectModel;
using System.ComponentModel;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using GMap.NET.MapProviders;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng) { Lat = lat; Lng = lng; }
        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public enum MouseWheelZoomType { MousePositionAndCenter, MousePositionWithoutCenter, ViewCenter }
    public enum ScaleModes { Integer, ScaleUp, ScaleDown, Dynamic }

    /// <summary>A point on the map; LocalPositionX/Y are its place in the control, kept up to date by it.</summary>
    public class GMapMarker : INotifyPropertyChanged
    {
        public GMapMarker(PointLatLng pos, Avalonia.GMapControl map = null) { Position = pos; Map = map; }
        public PointLatLng Position { get; set; }
        public Avalonia.GMapControl Map { get; }
        public Control Shape { get; set; }
        public int ZIndex { get; set; }
        public object Tag { get; set; }
        double _x, _y;
        public double LocalPositionX { get => _x; internal set { _x = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LocalPositionX))); } }
        public double LocalPositionY { get => _y; internal set { _y = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LocalPositionY))); } }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
        public abstract int DbId { get; }
        public abstract string Name { get; }
    }
    public class OpenStreetMapProvider : GMapProvider
    {
        public static readonly OpenStreetMapProvider Instance = new();
        public override int DbId => 1;
        public override string Name => "OpenStreetMap";
    }
    public class BingMapProvider : GMapProvider
    {
        public static readonly BingMapProvider Instance = new();
        public override int DbId => 2;
        public override string Name => "BingMap";
    }
}

namespace GMap.NET.Avalonia
{
    public class GMapControl : Control
    {
        public static readonly StyledProperty<double> ZoomProperty = AvaloniaProperty.Register<GMapControl, double>(nameof(Zoom), 2);
        public static readonly StyledProperty<int> MinZoomProperty = AvaloniaProperty.Register<GMapControl, int>(nameof(MinZoom), 1);
        public static readonly StyledProperty<int> MaxZoomProperty = AvaloniaProperty.Register<GMapControl, int>(nameof(MaxZoom), 18);
        public static readonly StyledProperty<bool> FillEmptyTilesProperty = AvaloniaProperty.Register<GMapControl, bool>(nameof(FillEmptyTiles), true);
        public static readonly StyledProperty<ScaleModes> ScaleModeProperty = AvaloniaProperty.Register<GMapControl, ScaleModes>(nameof(ScaleMode));
        public static readonly StyledProperty<bool> MouseWheelZoomEnabledProperty = AvaloniaProperty.Register<GMapControl, bool>(nameof(MouseWheelZoomEnabled), true);
        public static readonly StyledProperty<MouseWheelZoomType> MouseWheelZoomTypeProperty = AvaloniaProperty.Register<GMapControl, MouseWheelZoomType>(nameof(MouseWheelZoomType));
        public static readonly StyledProperty<GMapProvider> MapProviderProperty = AvaloniaProperty.Register<GMapControl, GMapProvider>(nameof(MapProvider), OpenStreetMapProvider.Instance);

        public double Zoom { get => GetValue(ZoomProperty); set => SetValue(ZoomProperty, Math.Clamp(value, MinZoom, MaxZoom)); }
        public int MinZoom { get => GetValue(MinZoomProperty); set => SetValue(MinZoomProperty, value); }
        public int MaxZoom { get => GetValue(MaxZoomProperty); set => SetValue(MaxZoomProperty, value); }
        public bool FillEmptyTiles { get => GetValue(FillEmptyTilesProperty); set => SetValue(FillEmptyTilesProperty, value); }
        public ScaleModes ScaleMode { get => GetValue(ScaleModeProperty); set => SetValue(ScaleModeProperty, value); }
        public bool MouseWheelZoomEnabled { get => GetValue(MouseWheelZoomEnabledProperty); set => SetValue(MouseWheelZoomEnabledProperty, value); }
        public MouseWheelZoomType MouseWheelZoomType { get => GetValue(MouseWheelZoomTypeProperty); set => SetValue(MouseWheelZoomTypeProperty, value); }
        public GMapProvider MapProvider { get => GetValue(MapProviderProperty); set => SetValue(MapProviderProperty, value); }

        PointLatLng _position;
        public PointLatLng Position { get => _position; set { _position = value; _yenile(); } }
        public PointLatLng CenterPosition { get => _position; set { _position = value; _yenile(); } }
        public ObservableCollection<GMapMarker> Markers { get; } = new();

        /// <summary>The folder cached tiles are read from; nothing is fetched.</summary>
        public static string TileCacheFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GMap.NET", "TileCache");

        public GMapControl()
        {
            ClipToBounds = true;
            Markers.CollectionChanged += (s, e) => _yenile();
            PropertyChanged += (s, e) =>
            {
                if (e.Property == ZoomProperty || e.Property == MapProviderProperty || e.Property == BoundsProperty) _yenile();
            };
        }

        static double _tileX(double lng, int z) => (lng + 180.0) / 360.0 * (1 << z);
        static double _tileY(double lat, int z)
        {
            var r = lat * Math.PI / 180.0;
            return (1.0 - Math.Log(Math.Tan(r) + 1.0 / Math.Cos(r)) / Math.PI) / 2.0 * (1 << z);
        }
        /// <summary>
        /// Zoom is rounded to a whole level and tiles are drawn unscaled. ScaleMode is never read,
        /// unlike GMap.NET, which draws fractional zoom levels.
        /// </summary>
        int _z => (int)Math.Round(Math.Clamp(Zoom, MinZoom, MaxZoom));

        void _yenile()
        {
            int z = _z;
            double cx = _tileX(_position.Lng, z) * 256, cy = _tileY(_position.Lat, z) * 256;
            foreach (var m in Markers)
            {
                m.LocalPositionX = _tileX(m.Position.Lng, z) * 256 - cx + Bounds.Width / 2;
                m.LocalPositionY = _tileY(m.Position.Lat, z) * 256 - cy + Bounds.Height / 2;
            }
            InvalidateVisual();
        }

        protected override void OnPointerWheelChanged(PointerWheelEventArgs e)
        {
            base.OnPointerWheelChanged(e);
            if (!MouseWheelZoomEnabled) return;
            // MouseWheelZoomType is ignored here. The wheel always steps one level about the view
            // centre, where GMap.NET by default zooms at the mouse position.
            Zoom = _z + Math.Sign(e.Delta.Y);
            e.Handled = true;
        }

        public override void Render(DrawingContext context)
        {
            int z = _z, n = 1 << z;
            double cx = _tileX(_position.Lng, z) * 256 - Bounds.Width / 2, cy = _tileY(_position.Lat, z) * 256 - Bounds.Height / 2;
            var bos = new SolidColorBrush(Color.FromRgb(0xEE, 0xEE, 0xEE));
            var cizgi = new Pen(new SolidColorBrush(Color.FromRgb(0xDD, 0xDD, 0xDD)));
            for (int x = (int)Math.Floor(cx / 256); x * 256 - cx < Bounds.Width; x++)
                for (int y = (int)Math.Floor(cy / 256); y * 256 - cy < Bounds.Height; y++)
                {
                    var rect = new Rect(x * 256 - cx, y * 256 - cy, 256, 256);
                    var dosya = Path.Combine(TileCacheFolder, (MapProvider?.DbId ?? 0).ToString(), z.ToString(), (((x % n) + n) % n).ToString(), y + ".png");
                    if (y >= 0 && y < n && File.Exists(dosya))
                    {
                        using var bmp = new Bitmap(dosya);
                        context.DrawImage(bmp, rect);
                    }
                    else if (FillEmptyTiles) context.DrawRectangle(bos, cizgi, rect);
                }
        }
    }
}
