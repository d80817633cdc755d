using Avalonia.Media;

using System;
using System.Globalization;

namespace AvaCommon.SVG
{
    /// <summary>
    /// Helper class for converting colors between Avalonia Color and HTML hex string.
    /// </summary>
    public static class SvgColorHelper
    {
        /// <summary>
        /// Converts an Avalonia color to its HTML hex string representation (e.g. "#RRGGBB").
        /// </summary>
        public static string ToHtmlHex(Color color)
        {
            return $"#{color.R:x2}{color.G:x2}{color.B:x2}";
        }

        /// <summary>
        /// Converts an HTML hex string (e.g. "#RRGGBB") to an Avalonia ISolidColorBrush.
        /// Returns null if the string represents "none" or invalid hex.
        /// </summary>
        public static IBrush? FromHtmlHex(string hex)
        {
            if (string.IsNullOrWhiteSpace(hex))
                return null;
            if (!TryParseHtmlColor(hex, out var color))
                return null;
            return new SolidColorBrush(color, 1.0);
        }

        /// <summary>
        /// Parses an HTML hex string or common HTML color name into an Avalonia Color.
        /// </summary>
        public static bool TryParseHtmlColor(string input, out Color color)
        {
            color = default;
            if (string.IsNullOrWhiteSpace(input))
                return false;

            input = input.Trim();

            if (input.Equals("none", StringComparison.OrdinalIgnoreCase) || input.StartsWith("url(", StringComparison.OrdinalIgnoreCase))
                return false;

            if (input.StartsWith("#"))
            {
                var hex = input.AsSpan(1);
                // Eight digits parse as #RRGGBBAA, and the alpha is parsed only to validate the
                // digits.
                if (hex.Length == 8)
                {
                    // #RRGGBBAA, alpha is ignored
                    if (byte.TryParse(hex.Slice(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte r) &&
                        byte.TryParse(hex.Slice(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte g) &&
                        byte.TryParse(hex.Slice(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte b) &&
                        byte.TryParse(hex.Slice(6, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte a))
                    {
                        // Alpha is forced to 255; for example "#FF000080" gives opaque red.
                        color = Color.FromArgb(255, r, g, b);
                        return true;
                    }
                }
                else if (hex.Length == 6)
                {
                    if (byte.TryParse(hex.Slice(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte r) &&
                        byte.TryParse(hex.Slice(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte g) &&
                        byte.TryParse(hex.Slice(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte b))
                    {
                        color = Color.FromArgb(255, r, g, b);
                        return true;
                    }
                }
                else if (hex.Length == 4)
                {
                    // #RGBA
                    return TryParseHtmlColor($"#{hex[0]}{hex[0]}{hex[1]}{hex[1]}{hex[2]}{hex[2]}{hex[3]}{hex[3]}", out color);
                }
                else if (hex.Length == 3)
                {
                    // #RGB
                    return TryParseHtmlColor($"#{hex[0]}{hex[0]}{hex[1]}{hex[1]}{hex[2]}{hex[2]}ff", out color);
                }
            }

            // Fallback: try Avalonia parser for names like "red", "blue", etc.
            return Color.TryParse(input, out color);
        }
    }
}
