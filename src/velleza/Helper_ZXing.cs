/*
 * Turns a string into barcode output in one of three forms: an Avalonia Path filled black, a bare
 * Geometry, or PNG bytes rendered through SkiaSharp. All three go through ConstructOptions. It
 * picks the format-specific ZXing options, gives QR, Data Matrix and Aztec a square size, and lets
 * an optional caller callback adjust the options last. The Path variant also chooses its stretch
 * mode from barcode metadata, so linear codes fill their box while 2D codes keep their aspect
 * ratio.
 */
using System;
using System.Linq;

using Avalonia.Controls.Shapes;
using Path = Avalonia.Controls.Shapes.Path;
using Avalonia.Media;

using SkiaSharp;

using ZXing;
using ZXing.Aztec;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.PDF417;
using ZXing.Presentation;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using ZXing.SkiaSharp;


namespace velleza;
public static class Helper_ZXing
{
    /// <summary>
    /// These three formats are given a square area in ConstructOptions; every other format gets the
    /// full width and height.
    /// </summary>
    private static bool IsSquareMatrixFormat(BarcodeFormat format)
    {
        return format == BarcodeFormat.DATA_MATRIX || format == BarcodeFormat.QR_CODE || format == BarcodeFormat.AZTEC;
    }

    /// <param name="format">i.e QR_CODE</param>
    /// <param name="enPixel">width allocated space in pixel</param>
    /// <param name="boyPixel">height allocated space in pixel</param>
    /// <param name="barcode_margin">default 1</param>
    /// <param name="fn_modify_options">for modifying options optionally. default null</param>
    /// <returns></returns>
    public static Path fnPathControlFromBarcode(BarcodeFormat format, int enPixel, int boyPixel, string data, int barcode_margin = 1, Action<EncodingOptions>? fn_modify_options = null)
    {
        // The options carry the pixel size and margin; the writer scales the barcode's modules
        // into that area.
        var options = ConstructOptions(format, enPixel, boyPixel, barcode_margin, fn_modify_options);
        var writer = new BarcodeWriterGeometry { Format = format, Options = options }; // No callback needed
        var result = writer.Write(data); // 'data' is string like "4894220019276"
        Path p = new Path()
        {
            Data = result,
            Fill = Avalonia.Media.Brushes.Black
        };
        // When metadata is found, 1D codes use Fill so bars stretch to the allocated rectangle,
        // and 2D codes use Uniform so modules stay square.
        var f1d = velleza.Visual_Content.Content_Barcode.BarcodeMeta.tryGetBarcodeMeta(format);
        if (f1d != null)
        {
            if (f1d.Is1D == false)
            {
                p.Stretch = Stretch.Uniform;
            }
            else
            {
                p.Stretch = Stretch.Fill;
            }
        }
        else
        {
            // Formats without metadata fall back to Uniform, treating them like 2D codes so they
            // are never distorted.
            p.Stretch = Stretch.Uniform;
        }
        return p;
    }
    /// <param name="format">i.e QR_CODE</param>
    /// <param name="enPixel">width allocated space in pixel</param>
    /// <param name="boyPixel">height allocated space in pixel</param>
    /// <param name="barcode_margin">default 1</param>
    /// <param name="fn_modify_options">for modifying options optionally. default null</param>
    /// <returns></returns>
    public static Geometry fnGeometryFromBarcode(BarcodeFormat format, int enPixel, int boyPixel, string data, int barcode_margin = 1, Action<EncodingOptions>? fn_modify_options = null)
    {
        // Same geometry as fnPathControlFromBarcode but without wrapping it in a Path, so the
        // caller sets fill and stretch.
        var options = ConstructOptions(format, enPixel, boyPixel, barcode_margin, fn_modify_options);
        var writer = new BarcodeWriterGeometry { Format = format, Options = options }; // No callback needed
        var result = writer.Write(data); // 'data' is string like "4894220019276"
        return result;
    }

    /// <param name="format">i.e QR_CODE (BarcodeFormat)</param>
    /// <param name="enPixel">width allocated space in pixel (int)</param>
    /// <param name="boyPixel">height allocated space in pixel (int)</param>
    /// <param name="barcode_margin">default 1 (int)</param>
    /// <param name="data"></param>
    /// <param name="fn_modify_options">for modifying options optionally. default null (Action<EncodingOptions>)</param>
    /// <returns></returns>
    public static byte[] fnPngBytesFromBarcode(BarcodeFormat format, int enPixel, int boyPixel, string data, int barcode_margin = 1, Action<EncodingOptions>? fn_modify_options = null)
    {
        var options = ConstructOptions(format, enPixel, boyPixel, barcode_margin, fn_modify_options);
        var writer = new ZXing.SkiaSharp.BarcodeWriter() { Format = format, Options = options };

        // The byte array is taken before the using declarations dispose the encoded image and the
        // bitmap at method exit.
        using var bitmap = writer.Write(data);  // This renders your barcode per options
                                                // To PNG bytes:
        using var image = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        return image.ToArray();
    }

    private static EncodingOptions ConstructOptions(BarcodeFormat format, int width_pixels, int height_pixels, int margin = 1, Action<EncodingOptions>? fn_modify_options = null)
    {
        // Every branch sets PureBarcode, so no human-readable text is added under the code.
        bool pure = true;
        EncodingOptions es = null;
        switch (format)
        {
            case BarcodeFormat.AZTEC:
                {
                    es = new AztecEncodingOptions() { CharacterSet = "UTF-8", Margin = margin, PureBarcode = pure };
                    break;
                }
            case BarcodeFormat.DATA_MATRIX:
                {
                    es = new DatamatrixEncodingOptions()
                    {
                        CharacterSet = "UTF-8",
                        Margin = margin,
                        PureBarcode = pure
                    };
                    break;
                }
            case BarcodeFormat.PDF_417:
                {
                    es = new PDF417EncodingOptions() { CharacterSet = "UTF-8", Margin = margin, PureBarcode = pure };
                    break;
                }
            case BarcodeFormat.QR_CODE:
                {
                    // DisableECI is set only for QR codes, alongside the UTF-8 character set.
                    es = new QrCodeEncodingOptions() { CharacterSet = "UTF-8", DisableECI = true, Margin = margin, PureBarcode = pure };
                    break;
                }
            default:
                {
                    // Formats without a dedicated options class get generic options with no
                    // character set.
                    es = new EncodingOptions() { Margin = margin, PureBarcode = pure };
                    break;
                }
        }
        if (IsSquareMatrixFormat(format))
        {
            // Uses the smaller side so the square fits, e.g. 200 x 120 pixels gives 120 x 120.
            int s = System.Math.Min(width_pixels, height_pixels);
            es.Width = s;
            es.Height = s;
            if (format == BarcodeFormat.QR_CODE)
            {
                if (es is QrCodeEncodingOptions o1)
                {
                    // Medium error correction is applied here, but fn_modify_options runs
                    // afterwards and can still change it.
                    o1.ErrorCorrection = ErrorCorrectionLevel.M;
                }
            }
        }
        else
        {
            es.Width = width_pixels;
            es.Height = height_pixels;
        }
        // Runs last, so the callback can override any value set above, including width, height and
        // margin.
        fn_modify_options?.Invoke(es);
        return es;
    }
}
