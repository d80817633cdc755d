using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Globalization;

namespace UtilsTorrizo.Json
{
    /// <summary>
    /// Prevents case where a datetime's "pardon" goes over min / max values
    /// </summary>
    public class SafeDateTimeJsonConverter : JsonConverter<DateTime>
    {
        /// <summary>
        /// Values pass through with their Kind unchanged. Only local times that overflow on
        /// conversion to UTC are clamped to MinValue or MaxValue. A bad or empty string also gives
        /// MinValue.
        /// </summary>
        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            try
            {
                // 🚀 1. Alan: Native STJ Zero-Allocation Reader (ISO 8601 uyumlu standard girdiler için)
                if (reader.TokenType == JsonTokenType.String && reader.TryGetDateTime(out var dtRaw))
                {
                    return EnsureSafe(dtRaw);
                }

                // 🚀 2. Alan: RoundTrip Fallback (standart dışı formatlar için)
                var str = reader.GetString();
                if (string.IsNullOrWhiteSpace(str))
                    return DateTime.MinValue;

                if (DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var dtRT))
                {
                    return EnsureSafe(dtRT);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// EnsureSafe catches the overflow itself, so the catch here handles only failures inside
        /// WriteStringValue.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            try
            {
                // Standart ISO 8601 yazdırma
                var safeValue = EnsureSafe(value);
                writer.WriteStringValue(safeValue);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Fallback stringe döküm
                var fallback = value.Ticks < TimeSpan.FromDays(1).Ticks ? DateTime.MinValue : DateTime.MaxValue;
                writer.WriteStringValue(fallback);
            }
        }

        /// <summary>
        /// DateTime'ın raw DateTimeKind özelliğini kirletmez, sadece UTC'ye güvenli şekilde çevrilip çevrilemediğini test eder.
        /// Invalid ise DateTime.MinValue veya DateTime.MaxValue döner.
        /// </summary>
        private static DateTime EnsureSafe(DateTime dt)
        {
            try
            {
                // Eğer Kind == Local ise UTC'ye çevrilirken aşma olabilir — bu yüzden kontrol ediyoruz
                if (dt.Kind == DateTimeKind.Local)
                {
                    _ = dt.ToUniversalTime();
                }
                return dt;
            }
            catch (ArgumentOutOfRangeException)
            {
                return dt.Ticks < TimeSpan.FromDays(1).Ticks ? DateTime.MinValue : DateTime.MaxValue;
            }
        }
    }
}
