/*
 * Wraps one shared serializer instance in static helpers for writing JSON, forgiving reading, and
 * deep copies made by a JSON round trip. The static constructor creates the serializer before any
 * helper runs. Every helper funnels into Serialize or Deserialize, so writing uses the
 * StandardOptInConfig option sets while reading uses JsonSerializer's defaults. The paged helpers
 * serialize a sequence chunk by chunk and later concatenate the deserialized chunks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using UtilsTorrizo.Json;

namespace UtilsTorrizo
{
    public static class HelperJson
    {
        static UtilsTorrizo.Json.SerializerJSON_STJ stjSerializer = null;
        static HelperJson()
        {
            zzzFnSetSerializerIfNull();
        }

        /// <summary>
        /// Creates the serializer only while the field is null, so calling this again after the
        /// static constructor changes nothing.
        /// </summary>
        public static void zzzFnSetSerializerIfNull()
        {
            if (stjSerializer == null)
            {
                stjSerializer = new Json.SerializerJSON_STJ();
            }
        }
        public static string Serialize(object input, bool indent_output = true)
        {
            return stjSerializer.Serialize(input, indent_output);
        }

        public static string JsonSerialize(this object input, bool indent_output = true)
        {
            return HelperJson.Serialize(input, indent_output);
        }

        public static T Deserialize<T>(string input, bool null_if_failure = false) where T : class
        {
            return Deserialize(input, typeof(T), null_if_failure) as T;
        }

        public static object Deserialize(string input, Type targetType, bool null_if_failure = false)
        {
            object retVal = null;

            // After SafeString, inputs shorter than two characters, such as "5", are never parsed
            // and fall through to the final step.
            input = input.SafeString();
            if (input.Length > 1)
            {
                try
                {
                    var deseri_sonuc = stjSerializer.NonJenerikDeSeri(input, targetType);
                    if (deseri_sonuc != null)
                    {
                        retVal = deseri_sonuc;
                    }
                }
                catch (Exception exc_stj)
                {
                    // The exception is swallowed so the string-wrapped fallback below still gets a
                    // chance.
                    var exmsg = exc_stj.Message;
                }

                // Handles JSON that was serialized twice. A string token whose text is {"A":1}
                // fails the direct parse, is then read as a plain string, and that text is parsed
                // into targetType.
                if (retVal == null)
                {
                    try
                    {
                        var serstring = stjSerializer.DeSerialize<string>(input);
                        if (serstring != null)
                        {
                            retVal = stjSerializer.NonJenerikDeSeri(serstring, targetType);
                        }
                    }
                    catch (Exception exc_newton)
                    {
                        var exmsg = exc_newton.Message;
                    }
                }
            }
            // With null_if_failure false, no null is returned. targetType then needs a public
            // parameterless constructor or must be a value type, otherwise Activator throws.
            if (retVal == null && null_if_failure == false)
            {
                retVal = Activator.CreateInstance(targetType);
            }

            return retVal;
        }


        public static T DeepCopyJson<T>(this T obje, bool null_if_failure = false) where T : class
        {
            if (obje == null)
            {
                return null;
            }
            var serialized = HelperJson.Serialize(obje);
            // Uses the runtime type, so an object held as its base type is copied as its derived
            // type.
            var copied = HelperJson.Deserialize(serialized, obje.GetType(), null_if_failure);
            return copied as T;
        }

        /// <summary>
        /// Reads back as T rather than as the source type, so matching properties can be copied
        /// into a different type.
        /// </summary>
        public static T DeepCopyJson<T>(object obje, bool null_if_failure = false) where T : class
        {
            if (obje == null)
            {
                return null;
            }

            var serialized = HelperJson.Serialize(obje);
            return HelperJson.Deserialize<T>(serialized, null_if_failure);
        }


        public static System.Text.Json.Nodes.JsonObject DeepCopyToJsonObject<T>(
            this T obje) where T : class
        {
            // obje must serialize to a JSON object; a collection serializes to an array, and
            // AsObject then throws.
            var yazi = HelperJson.Serialize(obje);
            return System.Text.Json.Nodes.JsonNode.Parse(yazi).AsObject();
        }

        public static List<T> DeepCopyJson_PagedListMethod<T>(this List<T> liste, int page_size = 300)
        {
            var yazilar = SerializeToPagedList(liste, page_size);

            return DeSerializeFromPagedList<T>(yazilar);
        }

        public static List<T> DeepCopyJson_PagedListMethod<T>(this ObservableCollection<T> liste, int page_size = 300)
        {
            var yazilar = SerializeToPagedList(liste, page_size);

            return DeSerializeFromPagedList<T>(yazilar);
        }


        /// <summary>
        /// Useful when 00MB-big objects with a lot of files.
        /// </summary>
        public static List<string> SerializeToPagedList<T>(IEnumerable<T> input, int page_size = 300, bool indent_output = false)
        {
            var retVal = new List<string>();

            var paging_res = input.DoPartition(page_size);
            foreach (var page in paging_res)
            {
                string result = Serialize(page, indent_output);
                retVal.Add(result);
            }

            return retVal;
        }

        public static List<T> DeSerializeFromPagedList<T>(List<string> input)
        {
            var retVal = new List<T>();
            if (input == null || input.Count == 0) return retVal;

            // null_if_failure is false here, so an unparsable page gives an empty list and adds
            // nothing rather than failing the call.
            var temp_res = input.Select(bir => Deserialize<List<T>>(bir));
            foreach (var dog in temp_res)
            {
                retVal.AddRange(dog);
            }

            return retVal;
        }
    }
}
