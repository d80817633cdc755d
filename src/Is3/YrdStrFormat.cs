using Is3.Islemler;
using Obnero.Ortak;

namespace Is3
{
    using UtilsTorrizo;
    /// <summary>
    /// Number, money and enum-value formatting used by cards, invoices and reports; the decimal
    /// helpers also serve as extension methods.
    /// </summary>
    public static class YrdStrFormat
    {
        /// <summary>
        /// How many decimals FormatlaGenel shows: olanKadarBirak keeps as many as the value has
        /// (up to 4).
        /// </summary>
        public enum FMTS { olanKadarBirak = 4 }

        public static long Degeri(object idBu) => ExtensionsTorrizo.Degeri(idBu);

        public static decimal fnRoundTheNumber(this decimal miktar, long decimalPlaces = 4) => ExtensionsTorrizo.fnRoundTheNumber(miktar, decimalPlaces);

        public static decimal fnNegate(this decimal miktar) => ExtensionsTorrizo.fnNegate(miktar);

        public static decimal fnToPercentage(this decimal amount, decimal totalAmount, long decimalPlaces = 2) => ExtensionsTorrizo.fnToPercentage(amount, totalAmount, decimalPlaces);

        public static string FormatlaGenel(this decimal miktar, int sifirdanSonraRakamSayisi = 0) => ExtensionsTorrizo.FormatlaGenel(miktar, sifirdanSonraRakamSayisi);

        public static string FormatlaGenel(this decimal miktar, FMTS fmt) => ExtensionsTorrizo.FormatlaGenel(miktar, (int)fmt);

        /// <summary>
        /// The amount with two decimals; with a book, followed by the name of the book's currency.
        /// </summary>
        public static string ParayiFormatla(this decimal miktar, string id_defter = null)
        {
            string txt = ExtensionsTorrizo.FormatlaGenel(miktar, 2);
            if (id_defter == null) return txt;
            return txt + OrtElz.PROBEL + Isl_Hesap.ver_adini_defterWalyutasinin(id_defter, true);
        }

        /// <summary>
        /// The amount with two decimals followed by the currency's name.
        /// </summary>
        public static string WalyutanyFormatla(this decimal miktar, string id_walyuta)
        {
            return ExtensionsTorrizo.FormatlaGenel(miktar, 2) + OrtElz.PROBEL + Kesh.Get._iSlujAdi<Walyuta>(id_walyuta);
        }
    }
}
