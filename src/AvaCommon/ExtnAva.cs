using System;
using System.IO;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using Is3.Islemler;

namespace AvaCommon
{
    public static class ExtnAva
    {
        public static IImmutableBrush Color2Brush(this Color renk) => new ImmutableSolidColorBrush(renk);

        public static string Color2Hex(this Color renk) => Renk.Convert2Hex(renk);

        /// <summary>
        /// The action runs on the UI thread, and the returned task completes only after it has
        /// finished there.
        /// </summary>
        public static async Task InvokeOnMainThread(Action bunu) => await Dispatcher.UIThread.InvokeAsync(bunu);
    }

    public static class ExtnBitmap
    {
        /// <summary>
        /// Renders the visual at its laid-out size, scaled so its longer side is at most maxSide
        /// pixels, and gives the PNG as base64.
        /// </summary>
        public static string CaptureVisualThumbnailBase64(Visual visual, int maxSide)
        {
            var size = visual.Bounds.Size;
            // A visual that has not been laid out, or has a zero side, returns an empty string and
            // not a PNG.
            if (size.Width <= 0 || size.Height <= 0)
                return "";
            // The scale is never above 1, so a small visual is never enlarged. Example: an 800x400
            // visual with maxSide 200 gives scale 0.25.
            double scale = Math.Min(1.0, maxSide / Math.Max(size.Width, size.Height));
            // Each side is truncated but kept at least 1 pixel. In the example above this gives
            // 200x100 pixels.
            var pixels = new PixelSize(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
            // The DPI is lowered by the same scale (96 becomes 24 in the example), so the whole
            // laid-out visual maps onto the smaller bitmap.
            using var bitmap = new RenderTargetBitmap(pixels, new Vector(96 * scale, 96 * scale));
            bitmap.Render(visual);
            using var ms = new MemoryStream();
            bitmap.Save(ms);
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
