/*
 * Reads a flat JSON object into an ordinal string-to-string dictionary, turning numbers, booleans
 * and null into text instead of failing. Writes the dictionary back as an object whose values are
 * all strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UtilsTorrizo.Json
{
    public sealed class RobustStringDictionaryConverter : JsonConverter<Dictionary<string, string>>
    {
        public override Dictionary<string, string> Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException("Expected StartObject token.");
            }

            // Ordinal comparison: keys that differ only in case, such as Id and ID, stay separate
            // entries.
            var dict = new Dictionary<string, string>(StringComparer.Ordinal);

            while (reader.Read())
            {
                // End of current JSON object
                if (reader.TokenType == JsonTokenType.EndObject)
                    return dict;

                if (reader.TokenType != JsonTokenType.PropertyName)
                    throw new JsonException("Expected PropertyName token.");

                var propName = reader.GetString();

                // Move to the value token
                reader.Read();

                // Dispatch by token type
                var value = reader.TokenType switch
                {
                    JsonTokenType.String => reader.GetString() ?? string.Empty,
                    JsonTokenType.Null => string.Empty,
                    JsonTokenType.Number => reader.HasValueSequence ? Encoding.UTF8.GetString(reader.ValueSequence) : Encoding.UTF8.GetString(reader.ValueSpan),
                    JsonTokenType.True => "true",
                    JsonTokenType.False => "false",
                    _ => reader.GetString(),
                };

                // Numbers keep their source text, so 1.50 stays "1.50", and null becomes an empty
                // string. A nested object or array reaches GetString, which throws for those
                // tokens. A repeated key keeps its last value.
                dict[propName!] = value;
            }

            return dict;
        }

        public override void Write(
            Utf8JsonWriter writer,
            Dictionary<string, string> value,
            JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            foreach (var (propName, propValue) in value)
            {
                // A null value is written as JSON null, which the reader turns into an empty
                // string on the way back. Numbers and booleans also come back as strings.
                writer.WriteString(propName, propValue);
            }

            writer.WriteEndObject();
        }
    }
}
