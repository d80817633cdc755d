/*
 * Gathers shared string constants in nested static classes: bind addresses and boolean text,
 * character sets for checking or building text, symbols and separators, and file extensions. Most
 * are read-only properties set once on first use of their nested class, and a few are computed on
 * each access. The barcode set is built from the combined letters-and-digits set, so edits to the
 * lower, upper or digit sets carry into it.
 */
namespace UtilsTorrizo;

public static class ConstantsTorrizo
{
    public static class Misc
    {
        public static string  bindaddress_local { get; } = "127.0.0.1";
        public static string bindaddress_global { get; } = "0.0.0.0";

        public static string boolean_true { get; } = "true";
        public static string boolean_false { get; } = "false";
    }

    public static class Alphabets
    {
        public static string ascii_letters_lower { get; } = "abcdefghijklmnopqrstuvwxyz";
        public static string ascii_letters_upper { get; } = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Computed on each access by joining lower, upper and digits (62 characters), so it can
        /// use ascii_digits, declared below it, without depending on initializer order.
        /// </summary>
        public static string ascii_letters_and_digits => ascii_letters_lower + ascii_letters_upper + ConstantsTorrizo.Alphabets.ascii_digits;
        public static string ascii_digits { get; } = "1234567890";
        /// <summary>
        /// Only lowercase letters, digits and the period; uppercase names or other punctuation fall
        /// outside this set.
        /// </summary>
        public static string ascii_uploaded_filename { get; } = "abcdefghijklmnopqrstuvwxyz1234567890.";
        public static string allowfor_id_generally { get; } = "abcdefghijklmnopqrstuvwxyz0123456789_-";
        public static string allowfor_db_name { get; } = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_";
        /// <summary>
        /// Evaluated once when Alphabets is first initialized: the 62 letters and digits plus 25
        /// space and punctuation characters, 87 in all.
        /// </summary>
        public static string allowfor_barcode_code128 { get; } = ConstantsTorrizo.Alphabets.ascii_letters_and_digits + " !\"#$%&'()*+,-./:;<=>?@^_";
    }

    public static class Symb
    {
        public static string http { get; } = "http://";
        public static string https { get; } = "https://";

        public static string LESS_OR_EQUAL { get; } = "≤";
        public static string SIMGE_SAGA => "❯";
        public static string SIMGE_YUKARI { get; } = "⮝";

        public static string LEGIT { get; } = "LEGIT";
        public static string UNKNOWN { get; } = "UNKNOWN";
        public static string ALTCIZGI { get; } = "_";
        public static string AMPERSAND { get; } = "&";
        public static string BOSH { get; } = "";
        public static string MINUS { get; } = "-";
        public static string NEWLINE_DOUBLE { get; } = "\n\n";
        public static string NEWLINE { get; } = "\n";
        public static string TAB { get; } = "\t";
        public static string PROBEL { get; } = " ";
        public static string EXCLAMATION { get; } = "!";
        public static string PLUS { get; } = "+";
        public static string IKS { get; } = "x";
        /// <summary>
        /// COLON, SLASH, VIRGUL, EQUAL and STRELKA_THEN carry a space on each side, so joining text
        /// with them adds padding; the single-character symbols do not.
        /// </summary>
        public static string COLON { get; } = " : ";
        public static string SEMICOLON { get; } = ";";
        public static string DIKCYZYK { get; } = "|";
        public static string SLASH { get; } = " / ";
        public static string YILDIZ { get; } = "*";
        public static string SORAG { get; } = "?";
        public static string VIRGUL { get; } = " , ";
        public static string NOKTA { get; } = ".";
        public static string YUZDE { get; } = "%";
        public static string EQUAL { get; } = " = ";
        public static string STRELKA_THEN { get; } = " → ";
        public static string BUYUKTUR { get; } = ">";
        public static string KUCUKTUR { get; } = "<";

        /// <summary>
        /// Returned as a char rather than a string like the other symbols, for char-based calls
        /// such as Split or Replace.
        /// </summary>
        public static char CHAR_NonBreakingSpace { get => '\u00A0'; }
    }

    // Genel amaçlı eklentileri şurada topladım. Mac, Windows, Linux.
    public static class Extn
    {
        /// <summary>
        /// Each extension includes its leading dot, so it can be appended directly to a base file
        /// name or compared with Path.GetExtension results.
        /// </summary>
        public static string EXTEN_DB3 { get; } = ".db3";
        public static string EXTEN_ZIP { get; } = ".zip";
        public static string EXTEN_JSON { get; } = ".json";
        public static string EXTEN_KML { get; } = ".kml";
        public static string EXTEN_XLSX { get; } = ".xlsx";
        public static string EXTEN_XLS { get; } = ".xls";
        public static string EXTEN_BMP { get; } = ".bmp";
        public static string EXTEN_PNG { get; } = ".png";
        public static string EXTEN_JPG { get; } = ".jpg";
        public static string EXTEN_JPEG { get; } = ".jpeg";
        public static string EXTEN_XML { get; } = ".xml";
        public static string EXTEN_XPS { get; } = ".xps";
        public static string EXTEN_PDF { get; } = ".pdf";
        public static string EXTEN_TXT { get; } = ".txt";
        public static string EXTEN_HTML { get; } = ".html";
        public static string EXTEN_SVG { get; } = ".svg";
        public static string EXTEN_FONT_TTF { get; } = ".ttf";
        public static string EXTEN_FONT_OTF { get; } = ".otf";
    }
}
