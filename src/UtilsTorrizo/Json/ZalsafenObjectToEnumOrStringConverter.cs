/*
 * Converts an object-typed value that holds either a TEnum or a string. JSON numbers are read as
 * TEnum, strings stay strings, and anything else becomes a detached JsonElement.
 */
using System;
using System.Text;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace UtilsTorrizo.Json
{
    public class ZalsafenObjectToEnumOrStringConverter<TEnum> : JsonConverter<object> where TEnum : struct, Enum
    {

        public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Number)
            {
                // Try to convert numeric value into enum
                var num = reader.GetInt64();
                // Enum.ToObject does not check that the number is a defined member, so 99 yields
                // (TEnum)99. A number with a fraction makes GetInt64 throw.
                return Enum.ToObject(typeof(TEnum), num);
            }

            if (reader.TokenType == JsonTokenType.String)
            {
                return reader.GetString();
            }

            // ⬇️ Fallback — properly dispose JsonDocument
            using var doc = JsonDocument.ParseValue(ref reader);
            // Clone copies the element out of the document, so it stays valid after the using
            // disposes doc.
            return doc.RootElement.Clone();
        }

        public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
        {
            if (value is TEnum enumVal)
            {
                writer.WriteNumberValue(Convert.ToInt64(enumVal));
            }
            else if (value is string strVal)
            {
                writer.WriteStringValue(strVal);
            }
            else
            {
                JsonSerializer.Serialize(writer, value, options);
            }
        }
    }
}
