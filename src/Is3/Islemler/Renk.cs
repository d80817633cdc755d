/*
 * Converts colors between Avalonia Color values, a Base64 form of their four ARGB bytes, and
 * "#rrggbb" hex text. Both directions keep per-process dictionaries so each color or string is
 * converted only once. Unparseable strings come back as Transparent, and IsleFonRengiUrunIcin uses
 * that to replace them with white.
 */
using Avalonia.Media;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Is3.Islemler
{
    public static class Renk
    {
        /// <summary>
        /// Created on the first Convert2Base64 call; entries are never removed.
        /// </summary>
        static Dictionary<Avalonia.Media.Color, string> dicRenklerBase64 = null;
        /// <summary>
        /// Holds only strings that decoded successfully; failed inputs are not cached and are
        /// decoded again on each call.
        /// </summary>
        private static Dictionary<string, Avalonia.Media.Color> _islenenRenkler = new Dictionary<string, Avalonia.Media.Color>();



        public static string IsleFonRengiUrunIcin(string buRengi)
        {

            // Both bad input and a stored Transparent color map to Transparent here, and either is
            // replaced by white's Base64, "/////w==".
            if (Convert2Color(buRengi) == Avalonia.Media.Colors.Transparent)
                buRengi = Convert2Base64(Avalonia.Media.Colors.White);


            return buRengi;
        }
        public static string Convert2Base64(Avalonia.Media.Color buRenk)
        {
            if (dicRenklerBase64 == null)
                dicRenklerBase64 = new Dictionary<Avalonia.Media.Color, string>();
            if (!dicRenklerBase64.ContainsKey(buRenk))
            {
                // Byte order A, R, G, B matches the order Convert2Color reads back in FromArgb, so
                // the two methods round-trip.
                var byteRenk = new byte[] { buRenk.A, buRenk.R, buRenk.G, buRenk.B };

                dicRenklerBase64.Add(buRenk, Convert.ToBase64String(byteRenk));
            }

            return dicRenklerBase64[buRenk];
        }
        public static Avalonia.Media.Color Convert2Color(string input)
        {
            try
            {
                // Null input, invalid Base64 or fewer than four bytes all throw inside this block;
                // bytes beyond the fourth are ignored.
                if (!_islenenRenkler.ContainsKey(input))
                {
                    var byteRenk1 = Convert.FromBase64String(input);
                    _islenenRenkler.Add(input, Avalonia.Media.Color.FromArgb(byteRenk1[0], byteRenk1[1], byteRenk1[2], byteRenk1[3]));
                }


                return _islenenRenkler[input];
            }
            catch (Exception)
            {
                // Any failure yields Transparent instead of an exception.
                return Avalonia.Media.Colors.Transparent;
            }
        }

        public static string Color2Hex(byte red, byte green, byte blue, byte alpha)
        {
            // Red 255, green 128, blue 0 gives "#ff8000": two lowercase hex digits for each
            // channel.
            return "#" + red.ToString("x2") + green.ToString("x2") + blue.ToString("x2");
        }
        public static string Convert2Hex(Avalonia.Media.Color buRenk)
        {
            return Color2Hex(buRenk.R, buRenk.G, buRenk.B, buRenk.A);
        }
    }

}
