/*
 * Mirrors the JSON helper for XML: a shared serializer created by zzzFnSetSerializerIfNull,
 * formatted serialization, tolerant deserialization and a round-trip deep copy.
 */
using System;
using Is3.Serializers;

namespace Obnero.Ortak
{

    public static class HelperYAX
    {
        private static ISerializerOrtak serializerXML;

        public static void zzzFnSetSerializerIfNull()
        {
            if (serializerXML == null)
            {
                serializerXML = new SerializerXML();
            }
        }

        public static string Serialize<T>(T neyi)
            where T : class
        {
            return serializerXML.Serialize(neyi, true);
        }


        public static T DeSerialize<T>(this string girdi, bool nullGeriVeriBasarisizIse = false)
            where T : class
        {
            T output = null;
            var basarili = false;


            // A null girdi throws here, outside the try, and text of five characters or fewer
            // counts as a failure without being parsed.
            if (girdi.Length > 5)
            {

                try
                {
                    output = serializerXML.DeSerialize<T>(girdi);
                    // Success only means that no exception was thrown, so a null returned by the
                    // serializer is passed back as is, even when nullGeriVeriBasarisizIse is
                    // false.
                    basarili = true;
                }
                catch (Exception)
                {

                }

            }


            if (basarili == false)
            {
                if (nullGeriVeriBasarisizIse == false)
                {
                    output = Activator.CreateInstance<T>();
                }
                else
                {
                    output = null;
                }
            }


            return output;
        }

        public static T xmlDerinKopya<T>(this T obj)
            where T : class
        {
            return DeSerialize<T>(Serialize(obj), true);
        }

    }
}
