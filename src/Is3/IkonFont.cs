/*
 * Exposes three icon font families from the running application's resources, plus one separated
 * string built from the TiplerCols.lst_fatAsgBinoAkislar entries.
 */
using System.Linq;
using Obnero.Ortak;

namespace Is3
{
    public static partial class IkonFont
    {
        /// <summary>
        /// Rebuilt on every read: each list entry goes through Dil.klYazi.FatTipi with true, then
        /// the results are joined with OrtElz.VIRGUL.
        /// </summary>
        public static string joined_asgBingoTiplerFat => TiplerCols.lst_fatAsgBinoAkislar.Select(bir => Dil.klYazi.FatTipi(bir, true)).BirlestirToString(OrtElz.VIRGUL);

        /// <summary>
        /// Looked up on each access, and the as cast gives null when the resource is not a
        /// FontFamily.
        /// </summary>
        public static Avalonia.Media.FontFamily FONT_AWESOME => Avalonia.Application.Current.Resources["FontAwesome"] as Avalonia.Media.FontFamily;

        public static Avalonia.Media.FontFamily FONT_ENTYPO => Avalonia.Application.Current.Resources["FontEntypo"] as Avalonia.Media.FontFamily;

        public static Avalonia.Media.FontFamily FONT_MATERIAL => Avalonia.Application.Current.Resources["FontMaterial"] as Avalonia.Media.FontFamily;
    }
}
