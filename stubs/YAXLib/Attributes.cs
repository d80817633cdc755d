// Stand-in for YAXLib: the attributes and enums the program's settings classes carry.
namespace YAXLib.Enums
{
    public enum YAXSerializationFields
    {
        AllFields,
        PublicPropertiesOnly,
        AttributedFieldsOnly
    }

    public enum YAXExceptionTypes
    {
        Ignore,
        Warning,
        Error
    }
}

namespace YAXLib.Attributes
{
    using YAXLib.Enums;

    /// <summary>Which members of the class are written; PublicPropertiesOnly when absent.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class YAXSerializableTypeAttribute : Attribute
    {
        public YAXSerializationFields FieldsToSerialize { get; set; } = YAXSerializationFields.PublicPropertiesOnly;
    }

    /// <summary>Marks a field or property to be written.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class YAXSerializableFieldAttribute : Attribute
    {
    }

    /// <summary>How a member missing from the XML is treated, and the value it then gets.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class YAXErrorIfMissedAttribute : Attribute
    {
        public YAXErrorIfMissedAttribute(YAXExceptionTypes treatAs)
        {
            TreatAs = treatAs;
        }

        public YAXExceptionTypes TreatAs { get; }

        public object DefaultValue { get; set; }
    }
}
