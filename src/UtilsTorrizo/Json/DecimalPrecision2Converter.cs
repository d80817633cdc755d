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
    /// Aşağıdaki gibi bir örnek düşünelim: <br></br><br></br>
    /// 
    /// 0.00000003 -&gt; 0<br></br>
    /// 0.000075 -&gt; 0<br></br>
    /// 0.000625 -&gt; 0<br></br>
    /// 0.004375 -&gt; 0
    /// </para>
    /// 
    /// </example>
    /// </summary>
    public sealed class DecimalPrecision2Converter : JsonConverter<decimal>
    {
        /// <summary>
        /// Incoming values are rounded to two places with midpoint away from zero, so 2.345 reads
        /// as 2.35 and -2.345 as -2.35.
        /// </summary>
        public override decimal Read(ref Utf8JsonReader reader,
                                     Type typeToConvert,
                                     JsonSerializerOptions options)
        {
            // GERİ GELİŞTE YUVARLAMA YAPILDI.
            return Math.Round(reader.GetDecimal(), 2, MidpointRounding.AwayFromZero);
        }

        public override void Write(Utf8JsonWriter writer,
                                   decimal value,
                                   JsonSerializerOptions options)
        {
            // The value is rounded the same way as on read, so a read followed by a write gives
            // back the same number.
            var rounded = Math.Round(value, 2, MidpointRounding.AwayFromZero);

            // Thirty-two chars holds the widest decimal in "0.00" form: up to 29 digits, a sign
            // and a point.
            Span<char> buffer = stackalloc char[32];

            // The "0.00" format always writes two decimals with a point, so 1.5 goes out as 1.50;
            // the raw text is written without a further check.
            if (rounded.TryFormat(buffer, out var charsWritten, "0.00".AsSpan(), System.Globalization.CultureInfo.InvariantCulture))
                writer.WriteRawValue(buffer.Slice(0, charsWritten), skipInputValidation: true);
            else
                writer.WriteNumberValue(rounded);
        }
    }
}
