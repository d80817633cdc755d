using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UtilsTorrizo.Json
{
    /// <summary>
    /// Converter for byte[] ↔ Base64 string, with error handling.
    /// Use when serializing/deserializing font binary data or images.
    /// </summary>
    public class Base64ByteArrayConverter : JsonConverter<byte[]>
    {
        /// <summary>
        /// Accepts only a JSON string or null. Any other token throws JsonException.
        /// </summary>
        public override byte[] Read(ref Utf8JsonReader reader,
                                    Type typeToConvert,
                                    JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return null;

            if (reader.TokenType != JsonTokenType.String)
                throw new JsonException($"Expected string token for base64 data, got {reader.TokenType}");

            try
            {
                // Reads base64 directly from JSON, no intermediate string
                return reader.GetBytesFromBase64();
            }
            catch (FormatException ex)
            {
                // Malformed base64 surfaces as JsonException, so callers catch a single exception
                // type.
                throw new JsonException("Failed to decode base64 font binary.", ex);
            }
        }

        public override void Write(Utf8JsonWriter writer,
                                   byte[] value,
                                   JsonSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // Efficient base64 encoding directly to writer
            writer.WriteBase64StringValue(value);
        }
    }
}
