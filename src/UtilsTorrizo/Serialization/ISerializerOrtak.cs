/*
 * Declares object-to-string serialization, with optional formatting, and string-to-reference-type
 * deserialization.
 */
namespace UtilsTorrizo.Serialization;

public interface ISerializerOrtak
{
    string Serialize(object thisObject, bool doFormatOutput = true);
    T? DeSerialize<T>(string input) where T : class;
}
