/*
 * Serializes objects to and from XML with YAXLib, building a new serializer for the relevant type
 * on each call. Equality is judged by comparing the two serialized strings.
 */
using Obnero.Ortak;
using System;
using YAXLib;

namespace Is3.Serializers
{
  public class SerializerXML : ISerializerOrtak
    {
        public string Serialize(object thisObject, bool doFormatOutput = true)
        {

            // The serializer is built from the runtime type, so thisObject must not be null.
            // doFormatOutput is not consulted.
            var _srl = new YAXSerializer(thisObject.GetType());
            return _srl.Serialize(thisObject);


        }

        public T DeSerialize<T>(string input) where T : class
        {


            var _srl = new YAXSerializer(typeof(T));
            object? _sonuc = _srl.Deserialize(input);

            return (T)_sonuc;
        }

        public object NonJenerikDeSeri(string input, Type tip)
        {
            var _srl = new YAXSerializer(tip);
            return _srl.Deserialize(input);
        }

        public bool AreObjectsSame(object first, object second, bool useChangeDetectionAttribute)
        {

            string _str1 = Serialize(first);
            string _str2 = Serialize(second);

            return _str1 == _str2;


        }
    }
}
