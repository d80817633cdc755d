// Stand-in for Syncfusion.XlsIO: the enums and the colour type the program uses.
namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel97to2003, Excel2007, Excel2010, Excel2013, Excel2016, Xlsx }

    /// <summary>
    /// ExcelHAlign lists only four values here, while the library's enum also has further
    /// alignments such as fill and justify, so code using those would not compile against this
    /// stub.
    /// </summary>
    public enum ExcelHAlign { HAlignGeneral, HAlignLeft, HAlignCenter, HAlignRight }

    public enum ExcelVAlign { VAlignTop, VAlignCenter, VAlignBottom }

    public enum ExcelPageOrientation { Portrait, Landscape }

    public enum ExcelHyperLinkType { None, Url, File, Unc, Workbook }

    public enum ExcelKnownColors { Black, White, Red, Blue, Green, Yellow, Grey_50_percent }

    public enum TableBuiltInStyles { None, TableStyleLight1, TableStyleLight9, TableStyleLight19, TableStyleMedium2, TableStyleMedium9 }

    public enum PivotBuiltInStyles { None, PivotStyleLight16, PivotStyleMedium2, PivotStyleDark20 }

    public enum PivotAxisTypes { None, Row, Column, Page, Data }

    public enum PivotSubtotalTypes { None, Sum, Count, Average, Max, Min }
}

namespace Syncfusion.Drawing
{
    public readonly struct Color
    {
        Color(byte a, byte r, byte g, byte b)
        {
            A = a; R = r; G = g; B = b;
        }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public static Color FromArgb(int alpha, int red, int green, int blue) => new Color((byte)alpha, (byte)red, (byte)green, (byte)blue);

        public static Color Gray => FromArgb(255, 128, 128, 128);
        public static Color Red => FromArgb(255, 255, 0, 0);
        public static Color Blue => FromArgb(255, 0, 0, 255);
        public static Color Yellow => FromArgb(255, 255, 255, 0);
        public static Color SpringGreen => FromArgb(255, 0, 255, 127);
        public static Color White => FromArgb(255, 255, 255, 255);
    }
}
