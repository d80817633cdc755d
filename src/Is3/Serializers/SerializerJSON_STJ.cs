/*
 * Implements the same serializer contract with System.Text.Json and takes its write options from
 * the shared StandardOptInConfig. AreObjectsSame and the static GetChanges both serialize through
 * the change-detection options, so only what those options write can count as a difference.
 * GetChanges goes further than a yes or no answer and names the top-level properties whose values
 * differ.
 */
using Obnero.Ortak.STJ;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Obnero.Ortak;
using System.Text.Json.Nodes;

namespace Is3.Serializers
{
    public class SerializerJSON_STJ : ISerializerOrtak
    {


        public string Serialize(object thisObject, bool doFormatOutput = true)
        {


            if (doFormatOutput)
            {
                return JsonSerializer.Serialize(thisObject, Obnero.Ortak.STJ.StandardOptInConfig.Options_Standard_Indented);

            }
            else
            {
                return JsonSerializer.Serialize(thisObject, Obnero.Ortak.STJ.StandardOptInConfig.Options_Standard_NonIndented);
            }


        }

        public T DeSerialize<T>(string input) where T : class
        {

            // No options are passed here, so reading uses the library defaults rather than the
            // configured write options.
            return JsonSerializer.Deserialize<T>(input);

        }

        public object NonJenerikDeSeri(string input, Type tip)
        {
            return JsonSerializer.Deserialize(input, tip);
        }




        public bool AreObjectsSame(object first, object second, bool useChangeDetectionAttribute)
        {

            JsonSerializerOptions _hangiOptions = Obnero.Ortak.STJ.StandardOptInConfig.Options_Standard_NonIndented;

            if (useChangeDetectionAttribute)
            {

                _hangiOptions = Obnero.Ortak.STJ.StandardOptInConfig.Options_ChangeDetection_NonIndented;

            }


            // Both values are written with the same options to UTF-8 bytes and compared byte by
            // byte. Equal therefore means identical JSON output, including property order.
            var _json1Bytes = JsonSerializer.SerializeToUtf8Bytes(first, _hangiOptions);

            var _json2Bytes = JsonSerializer.SerializeToUtf8Bytes(second, _hangiOptions);
            


            return _json1Bytes.SequenceEqual(_json2Bytes);


        }


        /// <summary>
        /// Bir nesnenin değişen property’lerini (adlarıyla birlikte) döndürür.
        /// Birebir eşitlik için daima "Ordinal" kullanır.
        /// </summary>
        public static List<string> GetChanges(object oldItem, object newItem)
        {
            var _sonuc = new List<string>();
            // The same reference, or both values null, means nothing changed. If only one side is
            // null, the list holds the single marker "Error" instead of property names.
            if (oldItem == newItem) return _sonuc;
            if (oldItem == null || newItem == null)
            {
                _sonuc.Add("Error");
                return _sonuc;
            }

          

            // *** ÖNEMLİ ***
            // STJ.Serialize(object) runtime-tip serileştirir.
            // SerializeToNode(object, options) kullanıyoruz → item.GetType() üzerinden yazar.
            var _items1 = System.Text.Json.JsonSerializer.SerializeToNode(oldItem, Obnero.Ortak.STJ.StandardOptInConfig.Options_ChangeDetection_NonIndented)?.AsObject();
            var _items2 = System.Text.Json.JsonSerializer.SerializeToNode(newItem, Obnero.Ortak.STJ.StandardOptInConfig.Options_ChangeDetection_NonIndented)?.AsObject();

            // AsObject requires each result to be a JSON object. A value that serializes to JSON
            // null gives an empty list.
            if (_items1 == null || _items2 == null) return _sonuc;

            // Old’daki her prop için karşılığı yeni’de araştır
            foreach (var pr in  _items1)
            {

                var _propadi = pr.Key;
                // Values are compared as text from JsonNode.ToString. A missing value is turned
                // into the text "null" so that it can still be compared.
                var _propvalus= pr.Value?.ToString();
                if (_propvalus == null) _propvalus = "null";

                if (_items2 != null && _items2.TryGetPropertyValue(_propadi,out JsonNode _neyilebul))
                {
                    var _degersonu = _neyilebul?.ToString ();
                    if (_degersonu == null) _degersonu = "null";


                    // Example: old {A:1,B:"x"} and new {A:2} yield ["A","B"], because A differs
                    // and B is missing. Keys found only in the new object are never visited, so
                    // they are not reported.
                    if (_propvalus != _degersonu)
                    {
                        _sonuc.Add(_propadi);
                    }
                }
                else
                {
                    // Yeni nesnede aynı isimli property yoksa da "olarak değişmiş" say
                    _sonuc.Add(_propadi);
                }


            }

            
            return _sonuc;
        }

    }
}
