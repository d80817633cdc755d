// Stand-in for ZXing.SkiaSharp (ZXing.Net binding): BarcodeWriter renders the encoded matrix to an
// SKBitmap, dark modules black on white.
using SkiaSharp;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.SkiaSharp
{
    public class BarcodeWriter : BarcodeWriter<SKBitmap>
    {
        public BarcodeWriter()
        {
            Renderer = new SKBitmapRenderer();
        }
    }

    /// <summary>
    /// Colours here are fixed black on white; ZXing.Net's SKBitmapRenderer takes them from its
    /// Foreground and Background properties.
    /// </summary>
    public class SKBitmapRenderer : IBarcodeRenderer<SKBitmap>
    {
        public SKBitmap Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, null);

        public SKBitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var bitmap = new SKBitmap(matrix.Width, matrix.Height, SKColorType.Rgba8888, SKAlphaType.Premul);
            using var canvas = new SKCanvas(bitmap);
            canvas.Clear(SKColors.White);
            using var paint = new SKPaint { Color = SKColors.Black, IsAntialias = false, Style = SKPaintStyle.Fill };
            foreach (var (x, y, run) in Runs.Of(matrix))
                canvas.DrawRect(new SKRect(x, y, x + run, y + 1), paint);
            canvas.Flush();
            return bitmap;
        }
    }

    /// <summary>Horizontal runs of dark modules of a matrix, row by row.</summary>
    internal static class Runs
    {
        public static IEnumerable<(int x, int y, int length)> Of(BitMatrix matrix)
        {
            for (int y = 0; y < matrix.Height; y++)
            {
                int x = 0;
                while (x < matrix.Width)
                {
                    if (!matrix[x, y]) { x++; continue; }
                    int start = x;
                    while (x < matrix.Width && matrix[x, y]) x++;
                    yield return (start, y, x - start);
                }
            }
        }
    }
}
