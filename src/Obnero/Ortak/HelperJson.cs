/*
 * Wraps one shared JSON serializer in static and extension methods that serialize, deserialize and
 * deep-copy objects by round trip. The serializer field stays null until zzzFnSetSerializerIfNull
 * runs, and every other method goes through it, so that call has to come first. Deserialize is the
 * core reader. The copy helpers feed serialized text back into it, and the paged pair splits a
 * sequence into pages that are serialized separately and then merged back into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Serializers;
using Newtonsoft.Json.Linq;

namespace Obnero.Ortak
{

    public static class HelperJson
    {
        private static ISerializerOrtak serializerJSON;

        public static void zzzFnSetSerializerIfNull()
        {
            if (serializerJSON == null)
            {
                serializerJSON = new SerializerJSON();
            }
        }
        public static string Serialize(this object input, bool formatOutput = true)
        {
            return serializerJSON.Serialize(input, formatOutput);
        }

        public static string JsonSerialize(this object input, bool isDegilSadeJson = true)
        {
            return Serialize(input, isDegilSadeJson);
        }


        /// <summary>
        /// Any exception is swallowed and reported as null, including one thrown because the
        /// serializer was never set.
        /// </summary>
        public static object NonJenerikDeSeri(string input, Type tip)
        {
            try
            {
                return serializerJSON.NonJenerikDeSeri(input, tip);
            }
            catch (Exception)
            {
                return null;
            }
        }


        public static T Deserialize<T>(this string input, bool fBasarisizIseNullReturn = false)
                where T : class
        {
            T output = null;
            input = input.SafeString();

            // Inputs shorter than two characters skip parsing entirely and fall through to the
            // fallback at the end.
            if (input.Length > 1)
            {

                try
                {
                    output = serializerJSON.DeSerialize<T>(input);
                }
                catch (Exception)
                {
                }

                // This second attempt handles text that parses as a JSON string whose content is
                // itself JSON: the outer string is decoded first, and its content is then read as
                // T.
                if (output == null)
                {
                    try
                    {
                        output = serializerJSON.DeSerialize<T>(serializerJSON.DeSerialize<string>(input));
                    }
                    catch (Exception)
                    {
                    }
                }


            }
            // On failure a new T comes from its parameterless constructor unless
            // fBasarisizIseNullReturn is true; if T has no such constructor, Activator throws
            // here.
            return output == null && !fBasarisizIseNullReturn ? Activator.CreateInstance<T>() : output;
        }



        public static T DerinKopyaJson<T>(this T obje) where T : class
        {
            if (obje == null)
            {
                return default(T);
            }
            // Passing true means a failed round trip returns null instead of an empty new object.
            return HelperJson.Deserialize<T>(HelperJson.Serialize(obje, true), true);
        }

        public static JObject DerinKopyaToJObject<T>(this T obje) where T : class
        {
            return HelperJson.Deserialize<JObject>(HelperJson.Serialize(obje, true), true);
        }

        public static List<T> DerinKopyaJson_PagedListMethod<T>(this List<T> liste, int pageSize = 300)
        {
            var bundan = HelperJson.SerializeToPagedList(liste, pageSize);
            return HelperJson.DeSerializeFromPagedList<T>(bundan);
        }


        public static List<T> DerinKopyaJson_PagedListMethod<T>(this System.Collections.ObjectModel.ObservableCollection<T> liste, int pageSize = 300)
        {
            var bundan = HelperJson.SerializeToPagedList(liste, pageSize);
            return HelperJson.DeSerializeFromPagedList<T>(bundan);

        }



        public static T DerinKopyaFromJObject<T>(this object obj, bool fBasarisizIseNullReturn = false)
               where T : class
        {
            // The flag defaults to false, so a failed conversion yields a new T rather than null.
            return HelperJson.Deserialize<T>(HelperJson.Serialize(obj, true), fBasarisizIseNullReturn);
        }

        public static List<string> SerializeToPagedList<T>(IEnumerable<T> input, int pageSize = 300, bool formatOutput = false)
        {

            var liste = new List<string>();

            var bolunmus = input.DoPartition(pageSize);
            _ = new List<long>().DoPartition(pageSize);

            foreach (var item in bolunmus)
            {

                liste.Add(HelperJson.Serialize(item, formatOutput));
            }

            return liste;
        }



        public static List<T> DeSerializeFromPagedList<T>(List<string> bundan)
        {
            var donen = new List<T>();
            if (bundan == null || bundan.Count == 0)
            {
                return donen;
            }

            // Each page is read as List<T> with the default fallback, so a page that cannot be
            // parsed contributes an empty list and its items are missing from the result.
            foreach (var item in bundan.Select(bir => HelperJson.Deserialize<List<T>>(bir)))
            {
                donen.AddRange(item);
            }

            return donen;

        }

    }
}
