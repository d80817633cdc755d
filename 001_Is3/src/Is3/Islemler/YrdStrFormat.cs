using Is3.Islemler;
using Obnero.Ortak;
using UtilsTorrizo;

namespace Is3
{
    /// <summary>
    /// Number, money and enum-value formatting used by cards, invoices and reports.
    /// </summary>
    public static class YrdStrFormat
    {
        /// <summary>
        /// How many decimals FormatlaGenel shows: olanKadarBirak keeps as many as the value has
        /// (up to 4).
        /// </summary>
        public enum FMTS { olanKadarBirak = 4 }

        public static long Degeri(object idBu) => ExtensionsTorrizo.Degeri(idBu);

        public static decimal fnRoundTheNumber(decimal miktar, long decimalPlaces = 4) => ExtensionsTorrizo.fnRoundTheNumber(miktar, decimalPlaces);

        public static decimal fnNegate(decimal miktar) => ExtensionsTorrizo.fnNegate(miktar);

        public static decimal fnToPercentage(decimal amount, decimal totalAmount, long decimalPlaces = 2) => ExtensionsTorrizo.fnToPercentage(amount, totalAmount, decimalPlaces);

        public static string FormatlaGenel(decimal miktar, int sifirdanSonraRakamSayisi = 0) => ExtensionsTorrizo.FormatlaGenel(miktar, sifirdanSonraRakamSayisi);

        public static string FormatlaGenel(decimal miktar, FMTS fmt) => ExtensionsTorrizo.FormatlaGenel(miktar, (int)fmt);

        /// <summary>
        /// The amount with two decimals; with a book, followed by the name of the book's currency.
        /// </summary>
        public static string ParayiFormatla(decimal miktar, string id_defter = null)
        {
            string txt = ExtensionsTorrizo.FormatlaGenel(miktar, 2);
            if (id_defter == null) return txt;
            return txt + OrtElz.PROBEL + Isl_Hesap.ver_adini_defterWalyutasinin(id_defter, true);
        }

        /// <summary>
        /// The amount with two decimals followed by the currency's name.
        /// </summary>
        public static string WalyutanyFormatla(decimal miktar, string id_walyuta)
        {
            return ExtensionsTorrizo.FormatlaGenel(miktar, 2) + OrtElz.PROBEL + Kesh.Get._iSlujAdi<Walyuta>(id_walyuta);
        }
    }
}
