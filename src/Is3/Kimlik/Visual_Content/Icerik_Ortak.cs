/*
 * Defines content kinds that can be placed and rendered as Avalonia controls: a text block, a
 * static image held as base64 text, and a family of vector shapes. Each kind overrides members of
 * _Ortak_VisualContent: an id string, a localized or literal short description, a menu icon, and
 * fnRender, which builds a new control for given data and size. Property editing has two sides:
 * do_edit_properties shows a UI and returns a JSON string, and do_set_properties applies a JSON
 * string to the holder's rendered control in IcerikGorselHali. Image kinds share a stretch editor
 * through _Ortak_Surat, and shapes share stroke and stretch defaults through _Ortak_WpfShape.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Controls;
using Is3.VMler;

namespace Is3.Kimlik.Visual_Content
{
    /// <summary>
    /// Shows the content's data as centered, wrapping text, and accepts both bound data and static
    /// strings.
    /// </summary>
    public class Icerik_Yazi : _Ortak_VisualContent
    {
        public override bool IsData_BindingSupported => true;
        public override bool IsData_StaticStringSupported => true;
        public override bool IsEditPropertiesSupported => true;
        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_text);
        public override string ContentId => "bamanow_simpletext";
        public override object ContentDescription_Icon => Helper_Wpf._Olustur_MenuItem_FontIkonunu("fas_ad", "ABC");

        /// <summary>
        /// Builds a new TextBlock on each call; width and height are not used here, so sizing is
        /// left to layout.
        /// </summary>
        public override object fnRender(object data, double width, double height, bool forPrinting = false)
        {
            TextBlock o_netice = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                TextTrimming = Avalonia.Media.TextTrimming.CharacterEllipsis,
                TextAlignment = TextAlignment.Center
            };

            string strNetice = data.SafeString();
            // An empty value gets a placeholder on screen, but stays empty when printing. An empty
            // string is not a number, so in the printing case it also skips the numeric branch and
            // prints nothing.
            if (strNetice == OrtElz.BOSH && !forPrinting)
                strNetice = enYazilar.priceLabel_yourTextHere.ToYazi();
            else if (IsNumber(data))
            {
                // A float or double outside decimal's range, or NaN, makes this conversion throw
                // OverflowException.
                decimal meblaq = Convert.ToDecimal(data);
                // Whole values get 0 decimals and others get 2: 12.00m equals Math.Round(12.00m),
                // so it takes the first branch. 12.50m rounds to 12 under banker's rounding, is
                // unequal, and gets 2 decimals.
                if (meblaq == Math.Round(meblaq))
                    strNetice = YrdStrFormat.FormatlaGenel(meblaq, 0);
                else
                    strNetice = YrdStrFormat.FormatlaGenel(meblaq, 2);

                // Numbers are shown without an ellipsis, so a narrow box cannot cut digits off
                // silently; wrapping still applies.
                o_netice.TextTrimming = Avalonia.Media.TextTrimming.None;
            }

            o_netice.Text = strNetice;

            return o_netice;
        }

        /// <summary>
        /// Only signed integer types and floating types count: byte, ushort, uint and ulong values
        /// skip numeric formatting and show their SafeString text.
        /// </summary>
        bool IsNumber(object value)
        {
            return value is sbyte
                   || value is short
                   || value is int
                   || value is long
                   || value is float
                   || value is double
                   || value is decimal;
        }

        /// <summary>
        /// Opens the text settings dialog for this holder, waits for it to close, and returns its
        /// NetijeJson as a string.
        /// </summary>
        public override async Task<string> do_edit_properties(I_IcerikGorselTutucu bunun)
        {
            var ayrWnd = new bskWnd_Kimlik_YaziAyarlari(bunun);
            await ayrWnd.ShowDialog();
            return ayrWnd.NetijeJson.SafeString();
        }

        public override void do_set_properties(I_IcerikGorselTutucu buna, string propsJson)
        {
            // The cast yields null if the rendered control is not a TextBlock.
            var buSeriLi = buna.IcerikGorselHali as TextBlock;
            var ayr = propsJson.Deserialize<vmKimlik_Ayr_Yazi>();

            // When the JSON gives no settings object, default settings are first filled from the
            // TextBlock's current state. Writing them back then leaves the control's values as
            // they were.
            if (ayr==null)
            {
                ayr = new vmKimlik_Ayr_Yazi();
                ayr.fnBilgileri_Oku(buSeriLi);
            }

            ayr.fnBilgileri_Yaz(buSeriLi);
        }
    }
    /// <summary>
    /// Renders an image whose data is the base64 text of the image file bytes.
    /// </summary>
    public class Icerik_FotoStatik : _Ortak_Surat
    {
        /// <summary>
        /// Decoded bitmaps are shared by all instances and keyed by the whole base64 string; this
        /// code only adds entries.
        /// </summary>
        static ConcurrentDictionary<String, Bitmap> _dicSuratlar;
        /// <summary>
        /// The getter creates the dictionary on first use through IfNull_New.
        /// </summary>
        public static ConcurrentDictionary<String, Bitmap> dicSuratlar { get => OrtElz.IfNull_New(ref _dicSuratlar); set => _dicSuratlar = value; }
        public override bool IsData_StaticByteArraySupported => true;
        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_image);
        public override object ContentDescription_Icon => Helper_Wpf._Olustur_MenuItem_FontIkonunu("ep_images", IkonFont.ep_images);
        public override string ContentId => "bamanow_statik_foto";
        public override object fnRender(object data, double width, double height, bool forPrinting = false)
        {
            Bitmap o_suret = null;

            if (data != null)
            {
                // Any non-string data makes this cast throw InvalidCastException.
                String key = (String)data;

                if (!dicSuratlar.ContainsKey(key))
                {
                    // Invalid base64 or an image that cannot be built is swallowed and leaves no
                    // entry, so each later render of the same key tries the decode again. Two
                    // concurrent renders may both decode, and TryAdd keeps only the first bitmap.
                    try
                    {
                        var bytes = Convert.FromBase64String(key);
                        dicSuratlar.TryAdd(key, ResimIsle.ver_BimImg(bytes));
                    }
                    catch (Exception)
                    {

                    }

                }

                // This second check is needed because the decode above may have failed and added
                // nothing.
                if (dicSuratlar.ContainsKey(key))
                    o_suret = dicSuratlar[key];
            }

            // Missing or undecodable data falls back to a question-mark icon rendered at the
            // requested width and height.
            if (o_suret == null)
                o_suret = ResimIsle.ver_BmpImg(Helper_Wpf._Olustur_MenuItem_FontIkonunu("fas_question_circle", IkonFont.fas_question_circle), width, height);

            var o_suretBox = new Image
            {
                Source = o_suret,
            };

            // High-quality interpolation smooths the bitmap when the Image scales it.
            RenderOptions.SetBitmapInterpolationMode(o_suretBox, BitmapInterpolationMode.HighQuality);

            return o_suretBox;
        }

        /// <summary>
        /// The picked file is read and stored on the holder as StaticByte data in base64, the form
        /// fnRender decodes. A null file name is taken as a cancelled dialog. Being async void,
        /// exceptions from the file read do not reach the caller.
        /// </summary>
        public override async void TiklandiResimSec(I_IcerikGorselTutucu tutucu)
        {
            var dosyaAdi = await Helper_Excel.VerDosyaAdini_OpenIcin_Resim();
            if (dosyaAdi == null)
                return;

            var bytes = await Helper_File.fnReadAllBytes(dosyaAdi);
            var base64 = Convert.ToBase64String(bytes);
            vmKimlik.fnSetData_TekIcerikIcin(tutucu, enKimlik_DataSource.StaticByte, base64);
        }
    }
    /// <summary>
    /// Adds stretch-mode editing for image content kinds.
    /// </summary>
    public abstract class _Ortak_Surat : _Ortak_VisualContent
    {
        public override bool IsEditPropertiesSupported => true;
        public override async Task<string> do_edit_properties(I_IcerikGorselTutucu bunun)
        {
            // dynamic lets this work with any rendered control that has a Stretch property; a
            // control without one fails at run time.
            dynamic dinamikObje = bunun.IcerikGorselHali;
            var netice = OrtElz.BOSH;
            // The user picks from a list of stretch types; with no selection the method returns an
            // empty string.
            var selected = await Helper_Arama.fnBasitArama_ValsGeneric(TiplerCols.lst_stretchTipleri, tek => tek.I_sluj_Adi);
            selected.DoIfNotNull(tek => {
                // Maps the chosen id to Avalonia's Stretch, and any id other than None, Uniform or
                // UniformToFill gives Fill.
                var avTip = (enStretch)tek.I_sluj_Id;
                var stretchObj = Stretch.Fill;
                if (avTip == enStretch.None)
                    stretchObj = Stretch.None;
                else if (avTip == enStretch.Uniform)
                    stretchObj = Stretch.Uniform;
                else if (avTip == enStretch.UniformToFill)
                    stretchObj = Stretch.UniformToFill;

                // The choice is applied to the live control at once and also returned as JSON so
                // it can be applied again later.
                dinamikObje.Stretch = stretchObj;
                netice = HelperJson.JsonSerialize(stretchObj, true);
            });
            return netice;
        }

        public override void do_set_properties(I_IcerikGorselTutucu buna, string propsJson)
        {
            // An empty or null JSON string leaves the control's stretch unchanged.
            if (propsJson.SafeString() == OrtElz.BOSH)
                return;

            dynamic dinamikObje = buna.IcerikGorselHali;
            var ayr = JsonConvert.DeserializeObject<Stretch>(propsJson);
            dinamikObje.Stretch = ayr;
        }
    }
    /// <summary>
    /// Base for shape content kinds, which take no data; each subclass supplies a new Shape from
    /// ver_ShapeToRender.
    /// </summary>
    public abstract class _Ortak_WpfShape : _Ortak_VisualContent
    {
        public abstract Shape ver_ShapeToRender();
        public override bool IsData_AnyTypeSupported => false;
        public override bool IsEditPropertiesSupported => true;

        public override object ContentDescription_Icon
        {
            get
            {
                // A new shape is built for each icon because an Avalonia control can have only one
                // visual parent.
                var buBorder = new Border();
                buBorder.Child = ver_ShapeToRender();
                buBorder.Padding = new Avalonia.Thickness(5);

                return buBorder;
            }
        }

        /// <summary>
        /// Data, width and height are ignored; the shape's size comes from Stretch.Fill and the
        /// layout it is placed in.
        /// </summary>
        public override object fnRender(object data, double width, double height, bool forPrinting = false)
        {
            return ver_ShapeToRender();
        }

        /// <summary>
        /// Overwrites any stretch set by the shape with Fill and gives a black stroke 3 units
        /// thick. It returns the same instance so callers can return it directly.
        /// </summary>
        public Shape _Set_Defaults(Shape sekil)
        {
            sekil.Stroke = Brushes.Black;
            sekil.StrokeThickness = 3;
            sekil.Stretch = Stretch.Fill;

            return sekil;
        }
    }
    /// <summary>
    /// A 50 by 50 ellipse with a transparent fill, so only its outline is visible.
    /// </summary>
    public class Icerik_WpfShape_Ellipse : _Ortak_WpfShape
    {
        public override string ContentId => "bamanow_wpfshape_ellipse";

        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_shapeEllipse);

        public override Shape ver_ShapeToRender()
        {
            var sekil = new Ellipse
            {
                Fill = Brushes.Transparent,
                Height = 50,
                Width = 50,
            };

            return _Set_Defaults(sekil);
        }
    }
    public class Icerik_WpfShape_Line : _Ortak_WpfShape
    {
        public override string ContentId => "bamanow_wpfshape_line";

        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_shapeLine);

        public override Shape ver_ShapeToRender()
        {
            // A horizontal line from x 1 to x 60 at y 0; with Stretch.Fill only the proportions of
            // these coordinates matter.
            var sekil = new Line
            {
                StartPoint = new Avalonia.Point(1, 0),
                EndPoint = new Avalonia.Point(60, 0),
            };

            return _Set_Defaults(sekil);
        }
    }
    public class Icerik_WpfShape_Rectangle : _Ortak_WpfShape
    {
        public override string ContentId => "bamanow_wpfshape_rectangle";

        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_shapeRectangle);

        public override Shape ver_ShapeToRender()
        {
            var sekil = new Rectangle
            {
                Fill = Avalonia.Media.Brushes.Transparent,
                Height = 50,
                Width = 50,
            };

            return _Set_Defaults(sekil);
        }
    }
    public class Icerik_WpfShape_Triangle : _Ortak_WpfShape
    {
        public override string ContentId => "bamanow_wpfshape_triangle";

        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_shapeTriangle);

        public override Shape ver_ShapeToRender()
        {
            // Negative y points upward, so the apex at (30, -45) sits above a base running from x
            // 0 to 60.
            var lst = new List<Avalonia.Point>();
            lst.Add(new Avalonia.Point(0, 0));
            lst.Add(new Avalonia.Point(30, -45));
            lst.Add(new Avalonia.Point(60, 0));

            var sekil = new Polygon
            {
                Points = lst
            };

            return _Set_Defaults(sekil);
        }
    }
    public class Icerik_WpfShape_Arrow : _Ortak_WpfShape
    {
        public override string ContentId => "bamanow_wpfshape_arrow";

        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_shapeArrow);

        public override Shape ver_ShapeToRender()
        {
            // k scales the unit coordinates by 10. The shaft spans y 15 to 25 up to x 60, the head
            // spans y 10 to 30, and the tip is at (80, 20).
            var k = 10;
            var sekil = new Polygon
            {
                Points = new List<Avalonia.Point> {
                    new Avalonia.Point (0*k, 1.5*k),
                    new Avalonia.Point (6*k, 1.5*k),

                    new Avalonia.Point (6*k, 1*k),
                    new Avalonia.Point (8*k, 2*k),
                    new Avalonia.Point (6*k, 3*k),
                    new Avalonia.Point (6*k, 2.5*k),

                    new Avalonia.Point (0*k, 2.5*k)
                }
            };
            return _Set_Defaults(sekil);
        }
    }
    public class Icerik_WpfShape_Star : _Ortak_WpfShape
    {
        public override string ContentId => "bamanow_wpfshape_star";

        public override string ContentDescription_Short => klYazi.ToYazi(enYazilar.priceLabel_contentType_shapeStar);

        public override Shape ver_ShapeToRender()
        {
            // Ten points alternate between outer tips and inner corners, starting with the right
            // tip at (-5, -150); the top tip is at (-125, -235).
            var lst = new List<Avalonia.Point>();
            lst.Add(new Avalonia.Point(-5, -150));
            lst.Add(new Avalonia.Point(-95, -150));
            lst.Add(new Avalonia.Point(-125, -235));
            lst.Add(new Avalonia.Point(-155, -150));
            lst.Add(new Avalonia.Point(-245, -150));
            lst.Add(new Avalonia.Point(-175, -95));
            lst.Add(new Avalonia.Point(-200, -10));
            lst.Add(new Avalonia.Point(-125, -60));
            lst.Add(new Avalonia.Point(-50, -10));
            lst.Add(new Avalonia.Point(-75, -95));

            var sekil = new Polygon
            {
                Points = lst
            };

            return _Set_Defaults(sekil);
        }
    }


    /// <summary>
    /// Uses the custom geometry shapes defined below, with a literal, not localized, description.
    /// </summary>
    public class Icerik_WpfShape_Library_Chevron : _Ortak_WpfShape
    {
        public override string ContentDescription_Short => "Chevron";
        public override string ContentId => "bamanow_wpfshape_library_chevron";

        public override Shape ver_ShapeToRender()
        {
            var sekil = new Chevron();
            return _Set_Defaults(sekil);
        }
    }
    public class Icerik_WpfShape_Library_Hexagon : _Ortak_WpfShape
    {
        public override string ContentDescription_Short => "Hexagon"; 
        public override string ContentId => "bamanow_wpfshape_library_hexagon"; 

        public override Shape ver_ShapeToRender()
        {
            var sekil = new Hexagon();
            return _Set_Defaults(sekil);
        }
    }
    public class Icerik_WpfShape_Library_RoundedSidesRectangle : _Ortak_WpfShape
    {
        public override string ContentDescription_Short => "RoundedSidesRectangle";
        public override string ContentId => "bamanow_wpfshape_library_roundedsidesrectangle";

        public override Shape ver_ShapeToRender()
        {
            var sekil = new RoundedSidesRectangle();
            return _Set_Defaults(sekil);
        }
    }
    /// <summary>
    /// A filled inverted V: from (0,40) up to the peak (20,0), down to (40,40), left 10 units, back
    /// up to (20,20) and down to (10,40). This leaves a stroke 10 units wide at the base. Round
    /// joins soften the corners.
    /// </summary>
    public class Chevron : Shape
    {
        public Chevron()
        {
            Stretch = Stretch.Fill;
            StrokeJoin = PenLineJoin.Round;
        }

        /// <summary>
        /// Avalonia asks for the defining geometry when it builds the shape, and each call parses
        /// the path again.
        /// </summary>
        protected override Geometry CreateDefiningGeometry()
        {
            return GetGeometry();
        }

        private Geometry GetGeometry()
        {
            return Geometry.Parse(
                "M 0, 40 " +
                "l 20, -40 " +
                "l 20, 40 " +
                "h -10 " +
                "l -10, -20 " +
                "l -10, 20 " +
                "Z");
        }
    }
    public class Hexagon : Shape
    {
        public Hexagon()
        {
            Stretch = Stretch.Fill;
        }

        protected override Geometry CreateDefiningGeometry()
        {
            return GetGeometry();
        }

        private Geometry GetGeometry()
        {
            var side = 100;
            // hyp is the side over the square root of 2: 10000 / 2 = 5000, and its root, 70.71,
            // rounds to 71. Because it is a whole number, the formatted path text contains no
            // culture decimal separator.
            var hyp = Math.Round(Math.Sqrt(Math.Pow(side, 2) / 2), 0);

            // With hyp 71 the path runs (71,0), (171,0), (242,71), (171,142), (71,142), (0,71),
            // giving a hexagon with flat top and bottom edges.
            return Geometry.Parse(
                string.Format("M {0},0 " +
                              "h {1} " + 
                              "l {0},{0} " +
                              "l -{0},{0} " +
                              "h -{1} " +
                              "l -{0},-{0} " +
                              "Z", hyp, side));
        }
    }
    public class RoundedSidesRectangle : Shape
    {
        public RoundedSidesRectangle()
        {
            Stretch = Stretch.Fill;
        }

        protected override Geometry CreateDefiningGeometry()
        {
            return GetGeometry();
        }

        private Geometry GetGeometry()
        {
            // Two horizontal edges 100 units long, from (20,10) to (120,10) and from (120,110) to
            // (20,110), are joined by arcs of radius 100. Each arc spans a 100-unit chord, so the
            // ends bulge outward gently rather than forming semicircles.
            return Geometry.Parse(
               "M 20,10 " +

               // Draw the top side
               "h 100 " +

               // Right rounded end
               "a 100,100,45,0,1,0,100 " +

               // Draw the bottom
               "h -100 " +

               // Left rounded end
               "a 100,100,-45,0,1,0,-100 " +

               // Close the shape
               "Z");
        }
    }
}
