// Stand-in for ZXing.ImageSharp (ZXing.Net binding): BarcodeWriter<TPixel> renders the encoded
// matrix to an ImageSharp image, BarcodeReader<TPixel> decodes an ImageSharp image.
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.ImageSharp
{
    public class BarcodeWriter<TPixel> : ZXing.BarcodeWriter<Image<TPixel>> where TPixel : unmanaged, IPixel<TPixel>
    {
        public BarcodeWriter()
        {
            Renderer = new ImageSharpRenderer<TPixel>();
        }
    }

    /// <summary>
    /// Colours here are fixed black on white; ZXing.Net's renderers take them from their Foreground
    /// and Background properties.
    /// </summary>
    public class ImageSharpRenderer<TPixel> : IBarcodeRenderer<Image<TPixel>> where TPixel : unmanaged, IPixel<TPixel>
    {
        public Image<TPixel> Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, null);

        public Image<TPixel> Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            TPixel black = default, white = default;
            black.FromRgba32(new Rgba32(0, 0, 0, 255));
            white.FromRgba32(new Rgba32(255, 255, 255, 255));
            var image = new Image<TPixel>(matrix.Width, matrix.Height);
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    image[x, y] = matrix[x, y] ? black : white;
            return image;
        }
    }

    public class BarcodeReader<TPixel> : ZXing.BarcodeReader<Image<TPixel>> where TPixel : unmanaged, IPixel<TPixel>
    {
        public BarcodeReader() : base(image => Luminance(image))
        {
        }

        static LuminanceSource Luminance(Image<TPixel> image)
        {
            var rgba = new byte[image.Width * image.Height * 4];
            using (var copy = image.CloneAs<Rgba32>())
                copy.CopyPixelDataTo(rgba);
            return new RGBLuminanceSource(rgba, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.RGBA32);
        }
    }
}
