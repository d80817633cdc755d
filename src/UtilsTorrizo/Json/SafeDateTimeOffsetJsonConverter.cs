/*
 * Reads and writes DateTimeOffset as ISO 8601 text. Empty, null or unparsable input maps to
 * DateTimeOffset.MinValue, and values whose UTC conversion fails are pulled to the UTC-aligned
 * boundaries MinUtc or MaxUtc.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UtilsTorrizo.Json
{
    public class SafeDateTimeOffsetJsonConverter : JsonConverter<DateTimeOffset>
    {
        // Calculate UTC-aligned boundary values once to avoid repeated allocations
        private static readonly DateTimeOffset MinUtc = DateTimeOffset.MinValue.ToOffset(TimeSpan.Zero);
        private static readonly DateTimeOffset MaxUtc = DateTimeOffset.MaxValue.ToOffset(TimeSpan.Zero);

        public override DateTimeOffset Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            try
            {
                // Zero-allocation path for standard ISO 8601 JSON strings
                if (reader.TokenType == JsonTokenType.String && reader.TryGetDateTimeOffset(out var dto))
                {
                    return EnsureUtcSafe(dto);
                }

                // Fallback path for non-standard formats
                var str = reader.GetString();
                // A JSON null token gives a null string here, and so MinValue. A token that is
                // neither string nor null makes GetString throw InvalidOperationException, which
                // the filter below does not catch.
                if (string.IsNullOrWhiteSpace(str))
                    return DateTimeOffset.MinValue;

                // Second chance for strings that the reader's ISO parser rejects, parsed with
                // invariant culture.
                if (DateTimeOffset.TryParse(str, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out var parsed))
                {
                    return EnsureUtcSafe(parsed);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentOutOfRangeException)
            {
                return DateTimeOffset.MinValue;
            }

            return DateTimeOffset.MinValue;
        }

        public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options)
        {
            // Reading UtcDateTime first means an out-of-range value throws before anything is
            // written, so the catch can still write a single fallback string.
            try
            {
                // Validate current offset boundaries before serializing
                _ = value.UtcDateTime;

                // Write using the standard ISO 8601 format
                writer.WriteStringValue(value);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Fallback: Serialize boundaries back to valid UTC strings if writing fails
                var safeVal = value.Ticks < TimeSpan.FromDays(1).Ticks ? MinUtc : MaxUtc;

                // Round-trip "O" format
                writer.WriteStringValue(safeVal.ToString("O", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        private static DateTimeOffset EnsureUtcSafe(DateTimeOffset dto)
        {
            try
            {
                _ = dto.UtcDateTime;
                return dto;
            }
            catch (ArgumentOutOfRangeException)
            {
                // Ticks counts the offset-local clock. Below 14 hours, the largest allowed offset,
                // the value is taken as underflow and pinned to MinUtc; otherwise it is pinned to
                // MaxUtc. Write uses a one-day threshold instead.
                return dto.Ticks < TimeSpan.FromHours(14).Ticks ? MinUtc : MaxUtc;
            }
        }
    }
}
