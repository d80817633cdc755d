/*
 * A System.Text.Json converter for object-typed values that hold either a TEnum or a plain string.
 * On read, numeric tokens become boxed TEnum values and string tokens stay strings. Any other
 * token comes back as a cloned JsonElement. On write, TEnum values go out as their integer value,
 * strings as strings, and anything else through the serializer with the same options.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Is3.Serializers
{
    public class ZalsafenObjectToEnumOrStringConverter<TEnum> :
        JsonConverter<object>
        where TEnum : struct, Enum
    {
        public override object? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.Number:
                    {
                        // GetInt64 throws on numbers with a fraction or outside the long range.
                        // Enum.ToObject does not check for a defined member, so 99 yields a TEnum
                        // holding 99 even if no member has that value.
                        long longValue = reader.GetInt64();
                        return System.Enum.ToObject(typeof(TEnum), longValue);
                    }
                case JsonTokenType.String:
                    {
                        // Deserialize as a string
                        string value = reader.GetString()!;
                        return value;
                    }
                // The element is cloned because the JsonDocument that owns its memory is disposed
                // when the using block ends.
                default:
                    // Gerekirse başka tipler için... 
                    using (JsonDocument doc = JsonDocument.ParseValue(ref reader))
                        return doc.RootElement.Clone();
            }
        }

        public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
        {
            // Eğer enum tipinde ise sayı olarak yaz
            if (value is TEnum enumValue)
            {
                // Enum sayı değeri olarak yaz
                writer.WriteNumberValue(Convert.ToInt64(enumValue));
                return;
            }
            if (value is string strVal)
            {
                writer.WriteStringValue(strVal);
                return;
            }
            // Diğer tiplerde object'in default serialization'unu kullan
            JsonSerializer.Serialize(writer, value, options);
        }
    }
}
