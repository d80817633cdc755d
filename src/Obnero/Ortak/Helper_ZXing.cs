/*
 * Renders barcodes with ZXing either to bytes through ImageSharp and Is3.ResimIsle or to a vector
 * Path for Avalonia, and also rasterizes Avalonia controls. Both barcode methods build the same
 * options; for PDF_417 only, they also set a width and convert the data text. toImageControl
 * relies on toPng to render a control to PNG bytes, then wraps those bytes in an Image control.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using ZXing;
using ZXing.Common;
using ZXing.ImageSharp;
using ZXing.Presentation;
using SixLabors.ImageSharp.PixelFormats;
using System.IO;
using Avalonia.Controls.Shapes;
using Is3;

namespace Obnero.Ortak
{
    public static class Helper_ZXing
    {
        public static byte[] fnRenderBarcodeQrCodeToRawBytes(BarcodeFormat format, int enPixel, int boyPixel, string data)
        {
            var options = new EncodingOptions()
            {
                Height = boyPixel,
                Margin = 1, // Sabit bir margin, ihtiyaca gore degistirilebilir.
                PureBarcode = true,//QR code icerisinde gorunen bilgileri koymuyor.
            };

            // Only PDF_417 gets an explicit width and has its text passed through Utf16ToUtf8;
            // other formats keep the options' default width.
            if (format == ZXing.BarcodeFormat.PDF_417)
            {
                data = Uzantilar_String.Utf16ToUtf8(data);
                options.Width = enPixel;
            }



            var writer = new ZXing.ImageSharp.BarcodeWriter<Rgba32>
            {
                Format = format,
                Options = options
            };
            return Is3.ResimIsle.ToBytes(writer.Write(data));
        }   
        public static Avalonia.Controls.Shapes.Path fnRenderBarcodeQrCode(BarcodeFormat format, int enPixel, int boyPixel, string data)
        {

            var options = new EncodingOptions()
            {
                Height = boyPixel,
                Margin = 1, // Sabit bir margin, ihtiyaca göre değiştirilebilir.
                PureBarcode = true,
            };

            if (format == ZXing.BarcodeFormat.PDF_417)
            {
                data = Uzantilar_String.Utf16ToUtf8(data);
                options.Width = enPixel;
            }


            var presentationWriter = new ZXing.Presentation.BarcodeWriterGeometry
            {
                Format = format,
                Options = options,
            };


            // Barkod verisini GeometryGroup olarak al
            GeometryGroup geometryGroup = presentationWriter.Write(data);
            // Uniform stretch scales the geometry to whatever size the Path is given while keeping
            // its aspect ratio.
            Avalonia.Controls.Shapes.Path pathElement = new Avalonia.Controls.Shapes.Path
            {
                Data = geometryGroup,
                Fill = Brushes.Black,
                Stretch = Stretch.Uniform
            };


            return pathElement;

        }


        public static Avalonia.Controls.Image toImageControl<T>(this T source)
            where T : Control
        {
            // The source needs explicit finite Width and Height, because toPng casts them to pixel
            // counts and the Image below reuses them as its own size.
            var ms = new MemoryStream(source.toPng());

            var img = new Avalonia.Media.Imaging.Bitmap(ms);
            var imageControl = new Avalonia.Controls.Image()
            {
                Width = source.Width,
                Height = source.Height,
                Stretch = Avalonia.Media.Stretch.Uniform,
                Source = img
            };

            // High-quality interpolation keeps the bitmap smooth when the Image is scaled.
            RenderOptions.SetBitmapInterpolationMode(imageControl, BitmapInterpolationMode.HighQuality);
            return imageControl;
        }

        public static byte[] toPng(
                this Control source,
                Vector? dpi = null)
        {
            var pixelSize = new PixelSize((int)source.Width, (int)source.Height);
            var size = new Size(source.Width, source.Height);
            var result = new MemoryStream();

            // At the default 96 dpi one logical unit is one pixel. With a dpi of 192, a 100 by 50
            // control renders to 200 by 100 pixels, and fractional sizes are truncated.
            if (!dpi.HasValue)
            {
                dpi = new Vector(96, 96); // Default
            }
            else
            {
                // pixelSize must be modified to take into account the higher resultant resolution
                pixelSize = new PixelSize(
                    (int)(source.Width * dpi.Value.X / 96),
                    (int)(source.Height * dpi.Value.Y / 96)
                );
            }


            using (var renderTarget = new RenderTargetBitmap(pixelSize, dpi.Value))
            {
                // Measure and Arrange lay the control out at its own size so its layout is current
                // when rendered; this replaces whatever layout it had before.
                source.Measure(size);
                source.Arrange(new Rect(size));
                renderTarget.Render(source);
                renderTarget.Save(result);
            }

            return result.ToArray();
        }





    }



}
