/*
 * Record holding a font family name, its source, and font bytes written to JSON as base64 text.
 */
using System.Text.Json.Serialization;
using UtilsTorrizo.Json;

namespace velleza;
public record TorrizoFontEntry(string family_name, string source, [property: JsonConverter(typeof(Base64ByteArrayConverter)), JsonIgnore(Condition = JsonIgnoreCondition.Never)] byte[] base64) {
}
