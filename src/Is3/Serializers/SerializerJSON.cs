/*
 * Converts objects to and from JSON text with Newtonsoft.Json behind the shared ISerializerOrtak
 * contract. The constructor builds one settings object that Serialize and NonJenerikDeSeri reuse.
 * Its nested resolver sorts properties by name, so the output does not depend on the order in
 * which members are declared.
 */
using Obnero.Ortak;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Is3.Serializers
{
    public class SerializerJSON : ISerializerOrtak
    {
        private readonly JsonSerializerSettings _settings;
        public SerializerJSON()
        {

            // Dates are written in ISO form and keep their original kind (UTC, local or
            // unspecified) on a round trip. Date-like strings are read back as DateTimeOffset.
            _settings = new JsonSerializerSettings
            {
                ContractResolver = new OrderedContractResolver(),
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateParseHandling = DateParseHandling.DateTimeOffset,
                DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
            };

        }

        public string Serialize(object thisObject, bool doFormatOutput = true)
        {
          

            if (doFormatOutput)
            {
                return JsonConvert.SerializeObject(thisObject, Formatting.Indented, _settings);

            }
            else
            {
                return JsonConvert.SerializeObject(thisObject, Formatting.None, _settings);

            }



        }

        public T DeSerialize<T>(string input) where T : class
        {

            return JsonConvert.DeserializeObject<T>(input);
        }

        public object NonJenerikDeSeri(string input, Type tip)
        {
            return JsonConvert.DeserializeObject(input, tip, _settings);
        }

        public class OrderedContractResolver : DefaultContractResolver
        {

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                // OrderBy uses the default string comparer, so properties named "Zeta" and "Alpha"
                // are written with Alpha first. Properties with equal names keep their relative
                // order.
                return base.CreateProperties(type, memberSerialization).OrderBy(p => p.PropertyName).ToList();


            }
        }

        public bool AreObjectsSame(object first, object second, bool useChangeDetectionAttribute)
        {

            // Both sides go through the same helper with the same flag, so the result is plain
            // text equality of the two outputs.
            var _str1 = HelperJson.JsonSerialize(first, true);
            var _str2 = HelperJson.JsonSerialize(second, true);

            return _str1 == _str2;


        }
    }
}
