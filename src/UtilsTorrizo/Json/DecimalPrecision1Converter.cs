using System.Text.Json;
using System.Text.Json.Serialization;

#nullable enable

namespace UtilsTorrizo.Json
{
    /// <summary>
    /// <para>
    /// Serileştirmede ondalıklı sayıları (decimal) yuvarlar (round edilir).
    /// </para>
    /// 
    /// <example>
    /// <para>
    /// Aşağıdaki gibi bir örnek düşünelim: 
    /// 
    /// 0.00000003 -&gt; 0
    /// 0.000075 -&gt; 0
    /// 0.000625 -&gt; 0
    /// 0.004375 -&gt; 0
    /// </para>
    /// 
    /// </example>
    /// </summary>
    public sealed class DecimalPrecision1Converter : JsonConverter<decimal>
    {
        /// <summary>
        /// Incoming values are rounded to one place with midpoint away from zero, so 0.25 reads as
        /// 0.3 and -0.25 as -0.3.
        /// </summary>
        public override decimal Read(ref Utf8JsonReader reader,
                                     Type typeToConvert,
                                     JsonSerializerOptions options)
        {
            // GERİ GELİŞTE YUVARLAMA YAPILDI.
            return Math.Round(reader.GetDecimal(), 1, MidpointRounding.AwayFromZero);
        }

        public override void Write(Utf8JsonWriter writer,
                                   decimal value,
                                   JsonSerializerOptions options)
        {
            // The value is rounded as on read, so the output keeps one decimal whatever precision
            // came in.
            var rounded = Math.Round(value, 1, MidpointRounding.AwayFromZero);

            Span<char> buffer = stackalloc char[32];

            // "0.0" always writes one decimal, so 2 goes out as 2.0; if formatting fails, the
            // rounded value is written as a normal number.
            if (rounded.TryFormat(buffer, out var charsWritten, "0.0".AsSpan(), System.Globalization.CultureInfo.InvariantCulture))
                writer.WriteRawValue(buffer.Slice(0, charsWritten), skipInputValidation: true);
            else
                writer.WriteNumberValue(rounded);
        }
    }
}
