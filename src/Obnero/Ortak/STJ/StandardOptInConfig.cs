using Is3.Islemler;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;



namespace Obnero.Ortak.STJ
{
  /// <summary>
  /// Provides shared, cached option instances to avoid repetitive allocation
  /// and ensure predictable serialization behavior across the project.
  /// </summary>
  public static class StandardOptInConfig
  {
    /// <summary>
    /// Opt-in applies when the type has a Newtonsoft JsonObject attribute with
    /// MemberSerialization.OptIn, or is marked OptInSerialize. Only members carrying JsonProperty
    /// or JsonInclude are then kept. Types with neither mark keep all their properties.
    /// </summary>
    private static void Filter_OptInProperties(JsonTypeInfo typeInfo)
    {
      // Only process complex objects. 
      // We skip Primitives/Strings/Enums because [OptInSerialize] is 
      // meant for POCO properties. This prevents the error entirely.
      if (typeInfo.Kind != JsonTypeInfoKind.Object)
        return;

      bool hasOptIn = false;

      // 1. Check for Newtonsoft attribute
      var njObj = typeInfo.Type.GetCustomAttribute<JsonObjectAttribute>();
      if (njObj != null)
      {
        // Any other MemberSerialization leaves hasOptIn false, so OptInSerialize is still checked.
        hasOptIn = njObj.MemberSerialization == MemberSerialization.OptIn;
      }

      // 2. Check your custom interface/attribute
      if (!hasOptIn)
      {
        hasOptIn = typeInfo.Type.IsDefined(typeof(OptInSerializeAttribute));
      }

      if (!hasOptIn) return;

      // 3. Filter properties
      for (int i = typeInfo.Properties.Count - 1; i >= 0; i--)
      {
        // A property with no backing MemberInfo cannot carry attributes and is kept.
        if (typeInfo.Properties[i].AttributeProvider is not System.Reflection.MemberInfo member) continue;

        bool isIncluded =
            member.IsDefined(typeof(JsonPropertyAttribute), true) ||
            member.IsDefined(typeof(System.Text.Json.Serialization.JsonIncludeAttribute), true);

        if (!isIncluded)
          typeInfo.Properties.RemoveAt(i);
      }
    }

    /// <summary>
    /// Keeps only members marked _attrib_ObjeParcasi, inherited marks included. A type with no
    /// marked members serializes as an empty object.
    /// </summary>
    private static void Filter_ChangeDetection(JsonTypeInfo typeInfo)
    {
      // Only process complex objects. 
      // We skip Primitives/Strings/Enums because the ObjeParcasi 
      // filter is designed for POCO properties.
      if (typeInfo.Kind != JsonTypeInfoKind.Object)
        return;

      // IMPORTANT: Iterate BACKWARDS (from end to start) when removing items from a list 
      // to avoid index shifting errors.
      for (int i = typeInfo.Properties.Count - 1; i >= 0; i--)
      {
        // Safety: Ensure the property has a backing MemberInfo (Field or Property)
        if (typeInfo.Properties[i].AttributeProvider is not System.Reflection.MemberInfo member)
          continue;

        // 2. Check for your specific Custom Attribute [ObjeParcasi]
        // Adjust the namespace 'Is3.Islemler' if your attribute is located elsewhere
        bool hasAttribute = member.IsDefined(typeof(_attrib_ObjeParcasi), inherit: true);

        // 3. Remove if the attribute is missing
        if (!hasAttribute)
        {
          typeInfo.Properties.RemoveAt(i);
        }
      }
    }

    /// <summary>
    /// Gives a fixed property order, so equal objects produce equal JSON whatever the declaration
    /// order. The string comparison is culture-sensitive.
    /// </summary>
    private static void SortPropsAlphabetically(JsonTypeInfo typeInfo)
    {
      if (typeInfo.Kind != JsonTypeInfoKind.Object || typeInfo.Properties.Count <= 1)
        return;

      var sorted = typeInfo.Properties.OrderBy(p => p.Name).ToList();
      // Properties cannot be replaced as a whole, so the list is cleared and refilled in sorted
      // order.
      typeInfo.Properties.Clear();
      foreach (var item in sorted) typeInfo.Properties.Add(item);
    }


    /// <summary>
    /// Standard options for producing compact JSON (no whitespace) optimized for 
    /// network performance and storage efficiency.
    /// </summary>
    public static readonly JsonSerializerOptions Options_Standard_NonIndented = new JsonSerializerOptions
    {
      TypeInfoResolver = new DefaultJsonTypeInfoResolver
      {
        Modifiers = { Filter_OptInProperties, SortPropsAlphabetically }
      },
      PropertyNameCaseInsensitive = true,
      DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
      WriteIndented = false
    };

    /// <summary>
    /// Standard options for producing human-readable, indented JSON.
    /// Ideal for debugging, file storage, or configuration where rapid 
    /// visual inspection is required.
    /// </summary>
    public static readonly JsonSerializerOptions Options_Standard_Indented = new JsonSerializerOptions
    {
      TypeInfoResolver = new DefaultJsonTypeInfoResolver
      {
        Modifiers = { Filter_OptInProperties, SortPropsAlphabetically }
      },
      DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
      WriteIndented = true
    };

    /// <summary>
    /// The filter runs before the sort, so only the kept properties are ordered. Unlike
    /// Options_Standard_NonIndented, property names are read case-sensitively. System.Text.Json
    /// locks an options instance on first use, so these shared fields must not be changed
    /// afterwards.
    /// </summary>
    public static readonly JsonSerializerOptions Options_ChangeDetection_NonIndented = new JsonSerializerOptions
    {
      TypeInfoResolver = new DefaultJsonTypeInfoResolver
      {
        Modifiers = { Filter_ChangeDetection, SortPropsAlphabetically }
      },
      DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
      WriteIndented = false
    };

    /// <summary>
    /// Indented twin of the change-detection options, with the same filter, order and null
    /// handling.
    /// </summary>
    public static readonly JsonSerializerOptions Options_ChangeDetection_Indented = new JsonSerializerOptions
    {
      TypeInfoResolver = new DefaultJsonTypeInfoResolver
      {
        Modifiers = { Filter_ChangeDetection, SortPropsAlphabetically }
      },
      DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
      WriteIndented = true
    };
  }
}
