/*
 * Helpers that move images between Avalonia bitmaps, byte arrays and streams, resize them with
 * ImageSharp or SkiaSharp, trim fully transparent borders, and convert between pictures and the
 * boolean dot grid of Is3.POS.BitmapData. The crop routine stores its search bounds in a
 * YeniClassSearch instance, fills them through row and column scans, and then hands that
 * instance's CropTo to Mutate as the crop step. The three dot-grid loaders re-encode their input
 * as PNG in a MemoryStream and pass it to the MemoryStream overload, which does the thresholding.
 */
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using SkiaSharp;
using Image = SixLabors.ImageSharp.Image;

namespace Is3;

public static class ResimIsle
{
    /// <summary>
    /// Created on first access with quality 75, then the same instance is returned on each later
    /// call.
    /// </summary>
    private static JpegEncoder _myJpegEncoder;
    public static JpegEncoder myJpegEncoder {
        get {
            if (_myJpegEncoder is null) {
                _myJpegEncoder = new JpegEncoder() { Quality = 75 };
            }
            return _myJpegEncoder;
        }
    }
    
    /// <summary>
    /// Both structs are passed by ref into the YeniClassSearch scans, so the scans read the same
    /// alpha value and image that CropSpaceAroundImage set up.
    /// </summary>
    private struct structSampleInfo {
        public byte transparan;
    }
    private struct structYenImageBundan {
        public Image<Rgba32> bmp;
    }
    /// <summary>
    /// The stream is rewound first because callers such as ver_memStreamHalini hand over a stream
    /// whose position is at the end of what was just written.
    /// </summary>
    public static Bitmap ver_BmpImg(this MemoryStream ms)
    {
        ms.Seek(0, SeekOrigin.Begin);
        return new Bitmap(ms);
    }
    /// <summary>
    /// A null array gives null; otherwise the bytes are wrapped in a stream and decoded.
    /// </summary>
    public static Bitmap ver_BimImg(this byte [] byteArray)
    {
        if (byteArray == null) return null;
        return ver_BmpImg(new MemoryStream(byteArray));
    }
    public static Bitmap ver_BmpImg_FromFile(string dosya_adi)
    {
        var stream = new MemoryStream(File.ReadAllBytes(dosya_adi));
        return ver_BmpImg(stream);
    }

    /// <summary>
    /// The control is measured and arranged at the requested size and rendered into a 96 DPI
    /// target. The size is truncated to whole pixels, so 60.7 wide gives 60. The result is
    /// re-encoded and decoded again to return a plain Bitmap.
    /// </summary>
    public static Bitmap? ver_BmpImg(this Control eleman, double width = 60, double height = 60)
    {
        var s = new Avalonia.Size(width, height);
        eleman.Measure(s);
        eleman.Arrange(new Avalonia.Rect(s));
        var bit = new RenderTargetBitmap(new Avalonia.PixelSize((int)s.Width, (int)s.Height), new Avalonia.Vector(96, 96));
        bit.Render(eleman);
        return ver_BmpImg(ver_memStreamHalini(bit));
    }

    /// <summary>
    /// Scales in place so that the longer side equals max_side_length and the aspect ratio is kept.
    /// For example, 800x600 with a limit of 200 gives a divisor of 4 and a result of 200x150. An
    /// image that is smaller than the limit is enlarged.
    /// </summary>
    public static void fnResize(this Image bunu, int max_side_length)
    {
        double deductor = bunu.Size().Width / (double)max_side_length;
        if (bunu.Size().Height > bunu.Size().Width) deductor = bunu.Size().Height / (double)max_side_length;
        int new_width = (int)(bunu.Size().Width / deductor);
        int new_height = (int)(bunu.Size().Height / deductor);
        bunu.Mutate(i => i.Resize(new_width, new_height));
    }
    /// <summary>
    /// Save leaves the position at the end of the written data, so readers must seek to the start,
    /// as ver_BmpImg does.
    /// </summary>
    public static MemoryStream ver_memStreamHalini(this Bitmap imageIn)
    {
        MemoryStream ms = new MemoryStream();
        imageIn.Save(ms);
        return ms;
    }

    private static Bitmap? _BosSurat;
    /// <summary>
    /// Built once as a 48x48 image whose pixels keep the default Rgba32 value, then cached.
    /// </summary>
    public static Bitmap BosSurat {
        get {
            if (_BosSurat == null) {
                _BosSurat = fnVerBoshResimBytes(48, 48).ver_BimImg();
            }
            return _BosSurat;
        }
    }
    /// <summary>
    /// If both sides already fit, the original bytes come back unchanged in their original format.
    /// Otherwise the image is scaled like fnResize and encoded at quality 100, for example
    /// 3000x2000 with a limit of 1000 becomes 1000x666 after truncation. In that branch the
    /// returned stream is left at its end.
    /// </summary>
    public static MemoryStream fnResizeUsingSkia(Stream stream, int max_side_length, SkiaSharp.SKEncodedImageFormat format = SKEncodedImageFormat.Jpeg) {
        SkiaSharp.SKBitmap bitmap = SKBitmap.Decode(stream);
        MemoryStream msTurn = new MemoryStream();
        if (bitmap.Width <= (max_side_length) && bitmap.Height <= (max_side_length)) {
            msTurn = new MemoryStream(stream.toByteArrayYen());
        } else {
            double deductor = bitmap.Width / (double)max_side_length;
            if (bitmap.Height > bitmap.Width) deductor = bitmap.Height / (double)max_side_length;
            int new_width = (int)(bitmap.Width / deductor);
            int new_height = (int)(bitmap.Height / deductor);
            SKFilterQuality dekho = SKFilterQuality.Medium;
            if (new_width > bitmap.Width || new_height > bitmap.Height) {
                dekho = SKFilterQuality.High;
            }
            bitmap = bitmap.Resize(new SKImageInfo(new_width, new_height), dekho);
            bitmap.Encode(msTurn, format, 100);
        }
        return msTurn;
    }

    /// <summary>
    /// A null stream gives null. A seekable stream is rewound, and a MemoryStream returns its whole
    /// contents through ToArray whatever its position. Any other stream is copied from its current
    /// position.
    /// </summary>
    public static async Task<byte[]> toByteArrayYenAsync(this Stream stream)
    {
        byte[] bytesTurn = null;
        if (stream != null) {
            if (stream.CanSeek) {
                stream.Seek(0, SeekOrigin.Begin);
            }
            if (stream is MemoryStream) {
                bytesTurn = ((MemoryStream)stream).ToArray();
            } else {
                MemoryStream yenms = new MemoryStream();
                await stream.CopyToAsync(yenms);
                bytesTurn = yenms.ToArray();
            }
        }
        return bytesTurn;
    }
    public static byte[] toByteArrayYen(this Stream stream)
    {
        byte[] bytesTurn = null;
        if (stream != null) {
            if (stream.CanSeek) {
                stream.Seek(0, SeekOrigin.Begin);
            }
            if (stream is MemoryStream) {
                bytesTurn = ((MemoryStream)stream).ToArray();
            } else {
                MemoryStream yenms = new MemoryStream();
                stream.CopyTo(yenms);
                bytesTurn = yenms.ToArray();
            }
        }
        return bytesTurn;
    }
    /// <summary>
    /// Returns PNG bytes trimmed of leading and trailing rows and columns whose pixels all have
    /// alpha 0. It returns null for null input and returns the input unchanged if loading or
    /// encoding throws.
    /// </summary>
    public static byte[] CropSpaceAroundImage(byte[] bundan)
    {
        if (bundan == null) return null;
        structSampleInfo spleinfo;
        byte[] yenBytes = null;
        spleinfo.transparan = SixLabors.ImageSharp.Color.Transparent.ToPixel<Rgba32>().A; // we assume background color is transparent
        try {
            structYenImageBundan yeni;
            yeni.bmp = Image.Load<Rgba32>(bundan);
            using (yeni.bmp) {
                var ozf = new YeniClassSearch() {
                    w = yeni.bmp.Width,
                    h = yeni.bmp.Height,
                    topmost = 0
                };
                // Find how many rows from topmost are the same
                for(int y=0;y<ozf.h;y++) {
                    // topmost ends at the index of the last transparent row in the leading run, or
                    // stays 0 when row 0 has content. For example, if rows 0 and 1 are
                    // transparent, topmost becomes 1.
                    if (!ozf.IsRowTransparent(y, ref spleinfo, ref yeni)) break;
                    ozf.topmost = y;
                }

                int bottommost = 0;
                // bottommost ends at the first row of the trailing transparent run, for example 8
                // when rows 8 and 9 of 10 are transparent. It stays 0 when the last row has
                // content.
                for(int y=ozf.h-1;y>=0;y--) {
                    if (!ozf.IsRowTransparent(y, ref spleinfo, ref yeni)) break;
                    bottommost = y;
                }
                ozf.leftmost = 0;
                int rightmost = 0;
                // Find how many columns from leftmost are the same
                for(int x=0;x<ozf.w;x++) {
                    if (!ozf.IsColumnTransparent(x, ref spleinfo, ref yeni)) break;
                    ozf.leftmost = x;
                }
                for(int x=ozf.w-1;x>=0;x--) {
                    if (!ozf.IsColumnTransparent(x, ref spleinfo, ref yeni)) break;
                    rightmost = x;
                }

                // A zero here means the edge scan stopped at once, so the far edge becomes the
                // full size. For example, with 10 rows where rows 0 and 1 are transparent and row
                // 9 has content, the crop covers rows 1 to 9.
                if (rightmost == 0) rightmost = ozf.w; // As reached left
                if (bottommost == 0) bottommost = ozf.h; // As reached top.

                ozf.croppedWidth = rightmost - ozf.leftmost;
                ozf.croppedHeight = bottommost - ozf.topmost;
                // A zero span falls back to the full dimension so that Crop never gets an empty
                // rectangle.
                if (ozf.croppedWidth == 0) {
                    ozf.leftmost = 0;
                    ozf.croppedWidth = ozf.w;
                }
                if (ozf.croppedHeight == 0) {
                    ozf.topmost = 0;
                    ozf.croppedHeight = ozf.h;
                }
                yeni.bmp.Mutate(ozf.CropTo);
                MemoryStream ms = new MemoryStream();
                yeni.bmp.SaveAsPng(ms);
                ms.Seek(0, SeekOrigin.Begin);
                yenBytes = ms.ToArray();
            }
        } catch (Exception) {
        }
        // Reached after a swallowed exception, so the caller gets the original bytes back.
        if (yenBytes == null) yenBytes = bundan;
        return yenBytes;
    }
    public static byte[] ToBytes(this Image<Rgba32> surat)
    {
        MemoryStream ms = new MemoryStream();
        surat.SaveAsPng(ms);
        ms.Seek(0, SeekOrigin.Begin);
        return ms.ToArray();
    }
    /// <summary>
    /// Produces PNG bytes of a width-by-height image whose pixels keep the default Rgba32 value.
    /// </summary>
    public static byte[] fnVerBoshResimBytes(int width, int height)
    {
        byte[] bytesTurn = null;
        using (var surat = new Image<Rgba32>(width, height)) {
            bytesTurn = surat.ToBytes();
        }
        return bytesTurn;

    }
    /// <summary>
    /// Dots is indexed [x, y], the same layout that fnCekPrinterIcin_GetBitmapData fills. A true
    /// entry becomes a black pixel and a false entry becomes a white one, and the result is encoded
    /// as PNG.
    /// </summary>
    public static byte[] fnDoretNormalImageFromPosLogo(Is3.POS.BitmapData data)
    {
        Image<Rgba32> bit = new Image<Rgba32>(data.Width, data.Height);
        Rgba32 renk_of_black = SixLabors.ImageSharp.Color.Black.ToPixel<Rgba32>();
        Rgba32 renk_of_White = SixLabors.ImageSharp.Color.White.ToPixel<Rgba32>();

        for (int x = 0; x < data.Width; x++)
            for (int y = 0; y < data.Height; y++) {
                Rgba32 col = renk_of_White;
                if (data.Dots[x, y]) col = renk_of_black;
                bit[x, y] = col;
            }
        MemoryStream ms = new MemoryStream();
        bit.SaveAsPng(ms);
        ms.Seek(0, SeekOrigin.Begin);
        return ms.ToArray();
    }
    /// <summary>
    /// The PNG copy is a MemoryStream, so this call resolves to the MemoryStream overload, which
    /// rewinds it, and not back to this one.
    /// </summary>
    public static Is3.POS.BitmapData fnCekPrinterIcin_GetBitmapData(Stream dosya_adi, float grayscaleThreshold = 0.8f)
    {
        var resim = Image.Load(dosya_adi);
        MemoryStream ms = new MemoryStream();
        resim.SaveAsPng(ms);
        return fnCekPrinterIcin_GetBitmapData(ms, grayscaleThreshold);
    }
    public static Is3.POS.BitmapData fnCekPrinterIcin_GetBitmapData(string dosya_adi, float grayscaleThreshold = 0.8f) {
        
        var bit = Image.Load(dosya_adi);        
        MemoryStream ms = new MemoryStream();
        bit.SaveAsPng(ms);

        return fnCekPrinterIcin_GetBitmapData(ms, grayscaleThreshold);
    }
    /// <summary>
    /// Thresholds outside 0.01 to 0.99 are replaced by 0.8. A dot is true when the weighted gray is
    /// below the scaled threshold, so (100,100,100) gives gray 100 &lt; 204 and is marked, while
    /// white is not. Alpha is not considered.
    /// </summary>
    public static Is3.POS.BitmapData fnCekPrinterIcin_GetBitmapData(MemoryStream ms, float grayscaleThreshold = 0.8f) {
        ms.Seek(0, SeekOrigin.Begin);
        var image = Image.Load<Rgba32>(ms);
        if (grayscaleThreshold < 0.01f || grayscaleThreshold > 0.99f) {
            grayscaleThreshold = 0.8f;
        }
        // Scaled to the gray range, e.g. 0.8 gives 204, and compared directly with a weighted gray
        // value in 0..255.
        var grayscaleThresholdInt = (int)(255.0f * grayscaleThreshold);
        bool[,] boolArray = new bool[image.Width, image.Height];
        for (int j = 0; j < image.Height; j++) {
            for (int i = 0; i < image.Width; i++) {
                var pixelColor = image[i, j];
                
                // The weights sum to about 1, so pure white reaches 255.
                var gray = (int)( ((double)pixelColor.R) *0.299d + ((double)pixelColor.G) * 0.587d + ((double)pixelColor.B) *0.114d);
                
                boolArray[i, j] = gray < grayscaleThresholdInt;
            }
        }
        return new Is3.POS.BitmapData() {
            Dots = boolArray, 
            Width = image.Width, 
            Height = image.Height 
        };
    }

    /// <summary>
    /// Holds the image size and crop rectangle that CropSpaceAroundImage fills before CropTo reads
    /// them inside Mutate.
    /// </summary>
    private sealed class YeniClassSearch {
        public int w;
        public int h;
        public int leftmost;
        public int topmost;
        public int croppedWidth;
        public int croppedHeight;

        /// <summary>
        /// A row counts only if every pixel's alpha equals the stored transparent alpha, so a
        /// single partly visible pixel makes it content. IsColumnTransparent applies the same test
        /// down a column.
        /// </summary>
        internal bool IsRowTransparent(int r, ref structSampleInfo a, ref structYenImageBundan b) {
            for(int x=0;x<w;x++) {
                if (b.bmp[x,r].A != a.transparan) {
                    return false;
                }
            }
            return true;
        }
        internal bool IsColumnTransparent(int c, ref structSampleInfo a, ref structYenImageBundan b) {
            for(int y=0;y<h;y++) {
                if (b.bmp[c,y].A != a.transparan) {
                    return false;
                }
            }
            return true;
        }
        internal void CropTo(IImageProcessingContext x) {
            x.Crop(new Rectangle(leftmost, topmost, croppedWidth, croppedHeight));
        }
    }

}
