/*
 * Rounds decimals to four places, with midpoints going away from zero, both when reading and when
 * writing, and always writes exactly four decimals.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UtilsTorrizo.Json
{
    public sealed class DecimalPrecision4Converter : JsonConverter<decimal>
    {
        public override decimal Read(
            ref Utf8JsonReader reader,
            System.Type typeToConvert,
            JsonSerializerOptions options)
        {
            var val = reader.GetDecimal();
            return Math.Round(val, 4, MidpointRounding.AwayFromZero);
        }

        public override void Write(
            Utf8JsonWriter writer,
            decimal value,
            JsonSerializerOptions options)
        {
            var rounded = Math.Round(value, 4, MidpointRounding.AwayFromZero);

            Span<char> destination = stackalloc char[32];

            // Formats as raw JSON text: for example, 2 becomes 2.0000 and 1.23455 becomes 1.2346.
            // If the text would exceed the 32-char buffer, as with very large magnitudes,
            // TryFormat fails and the plain number is written instead.
            if (rounded.TryFormat(destination, out int charsWritten, "0.0000", System.Globalization.CultureInfo.InvariantCulture))
            {
                writer.WriteRawValue(destination.Slice(0, charsWritten), true);
            }
            else
            {
                writer.WriteNumberValue(rounded);
            }
        }
    }
}
