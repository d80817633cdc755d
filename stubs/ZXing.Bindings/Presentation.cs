// Stand-in for ZXing.Presentation (ZXing.Net binding): BarcodeWriterGeometry renders the encoded
// matrix as an Avalonia GeometryGroup, one rectangle per horizontal run of dark modules, one unit
// per module, so a Path can scale it without blur.
using Avalonia;
using Avalonia.Media;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Presentation
{
    public class BarcodeWriterGeometry : BarcodeWriter<GeometryGroup>
    {
        public BarcodeWriterGeometry()
        {
            Renderer = new GeometryRenderer();
        }
    }

    public class GeometryRenderer : IBarcodeRenderer<GeometryGroup>
    {
        public GeometryGroup Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, null);

        public GeometryGroup Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var group = new GeometryGroup { FillRule = FillRule.NonZero };
            foreach (var (x, y, run) in ZXing.SkiaSharp.Runs.Of(matrix))
                group.Children.Add(new RectangleGeometry(new Rect(x, y, run, 1)));
            return group;
        }
    }
}
