/*
 * Builds two shared JsonSerializerOptions that differ only in WriteIndented. Both use a resolver
 * whose modifiers run in order on every contract. First, Filter_OptInProperties strips unmarked
 * properties from types carrying OptInSerializeAttribute; then SortPropsAlphabetically orders what
 * remains. Every other type keeps its normal property set, only sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

using UtilsTorrizo.Serialization;

namespace UtilsTorrizo.Json
{
    public static class StandardOptInConfig
    {
        public static readonly JsonSerializerOptions Options_Standard_NonIndented;
        public static readonly JsonSerializerOptions Options_Standard_Indented;

        static StandardOptInConfig()
        {
            // Relaxed escaping writes non-ASCII text and characters such as < and & unescaped, and
            // names match case-insensitively when reading. Null-valued properties are not skipped,
            // and a reference back to an object already on the path is written as null instead of
            // throwing.
            Options_Standard_NonIndented = new JsonSerializerOptions()
            {
                TypeInfoResolver = new DefaultJsonTypeInfoResolver()
                {
                    Modifiers = 
                    { 
                        Filter_OptInProperties,
                        SortPropsAlphabetically
                    }
                },

                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                PropertyNameCaseInsensitive = true,
                DefaultIgnoreCondition = JsonIgnoreCondition.Never,
                WriteIndented = false,
                ReferenceHandler = ReferenceHandler.IgnoreCycles,
            };

            // Same settings as above except WriteIndented. Serialize picks either set by its flag,
            // so keep both in step when changing one.
            Options_Standard_Indented = new JsonSerializerOptions()
            {
                TypeInfoResolver = new DefaultJsonTypeInfoResolver()
                {
                    Modifiers = 
                    { 
                        Filter_OptInProperties,
                        SortPropsAlphabetically
                    }
                },

                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                PropertyNameCaseInsensitive = true,
                DefaultIgnoreCondition = JsonIgnoreCondition.Never,
                WriteIndented = true,
                ReferenceHandler = ReferenceHandler.IgnoreCycles,
            };

        }

        private static void Filter_OptInProperties(JsonTypeInfo typeInfo)
        {
            if (typeInfo.Kind != JsonTypeInfoKind.Object) return;
            // inherit: true also covers types that derive from a marked base class.
            if (!typeInfo.Type.IsDefined(typeof(OptInSerializeAttribute), inherit: true))
            {
                return;
            }

            // 📌 Iterate backwards to avoid index shifting when removing
            for (int i = typeInfo.Properties.Count - 1; i >= 0; i--)
            {
                JsonPropertyInfo jsonProp = typeInfo.Properties[i];

                // 📍 Get member via AttributeProvider
                if (jsonProp.AttributeProvider is not MemberInfo memberInfo) continue;

                // 📌 Opt-in requirement: remove if there's NO attribute of this type
                bool includeAttr = memberInfo.IsDefined(typeof(JsonIncludeAttribute), true);
                bool nameAttr = memberInfo.IsDefined(typeof(JsonPropertyNameAttribute), true);
                bool requiredAttr = memberInfo.IsDefined(typeof(JsonRequiredAttribute), true);
                bool extDataAttr = memberInfo.IsDefined(typeof(JsonExtensionDataAttribute), true);

                // A property survives only if it has at least one of these four attributes. For
                // example, a public property with [JsonPropertyName] stays, while a plain one is
                // dropped.
                if (!includeAttr && !nameAttr && !requiredAttr && !extDataAttr)
                {
                    typeInfo.Properties.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// p.Name is the JSON name, after any JsonPropertyName rename. OrderBy uses the current
        /// culture's string comparison, so alpha sorts before Zeta, an order that ordinal
        /// comparison would reverse.
        /// </summary>
        private static void SortPropsAlphabetically(JsonTypeInfo typeInfo)
        {
            if (typeInfo.Kind != JsonTypeInfoKind.Object || typeInfo.Properties.Count <= 1)
                return;

            // Copy and sort by property name
            List<JsonPropertyInfo> sorted =
                typeInfo.Properties
                        .OrderBy(p => p.Name)
                        .ToList();

            // Remove and re-add so Properties list order == serialization order
            typeInfo.Properties.Clear();
            foreach (var p in sorted)
                typeInfo.Properties.Add(p);
        }
    }
}
