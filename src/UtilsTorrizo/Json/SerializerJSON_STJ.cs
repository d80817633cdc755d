/*
 * Serializes with one of the two shared StandardOptInConfig option sets, indented or compact, and
 * deserializes to a generic or a runtime type.
 */
using System;

using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

using UtilsTorrizo.Serialization;

namespace UtilsTorrizo.Json
{
    public class SerializerJSON_STJ : ISerializerOrtak
    {

        public string Serialize(object thisObject, bool doFormatOutput = true)
        {

            if (doFormatOutput)
            {
                return JsonSerializer.Serialize(thisObject, options: StandardOptInConfig.Options_Standard_Indented);
            }
            else
            {
                return JsonSerializer.Serialize(thisObject, options: StandardOptInConfig.Options_Standard_NonIndented);
            }
        }

        /// <summary>
        /// Both reading methods call JsonSerializer without options, so the opt-in filter,
        /// case-insensitive names and cycle handling of StandardOptInConfig do not apply when
        /// reading.
        /// </summary>
        public T DeSerialize<T>(string input) where T : class
        {
            return JsonSerializer.Deserialize<T>(input);
        }

        public object NonJenerikDeSeri(string input, Type tip)
        {
            return JsonSerializer.Deserialize(json: input, returnType: tip);
        }
    }
}
