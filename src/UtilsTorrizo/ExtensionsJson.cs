/*
 * Extension helpers that parse text into a JsonObject and test whether a given field name is
 * present on it or absent from it.
 */
using System.Text.Json.Nodes;

namespace UtilsTorrizo;

public static class ExtensionsJson
{

    /// <summary>
    /// Invalid JSON makes JsonNode.Parse throw, and a root that is not an object makes AsObject
    /// throw. The literal text null parses to a null node, which gives null here.
    /// </summary>
    public static JsonObject? parse_to_JsonObject(this string o)
    {
        return JsonNode.Parse(o)?.AsObject();
    }

    public static bool isVarField(this JsonObject? bunda, string fieldBu)
    {
        return bunda.ContainsKey(fieldBu);
    }
    public static bool isYokField(this JsonObject? bunda, string fieldBu)
    {
        return !bunda.isVarField(fieldBu);
    }
}
