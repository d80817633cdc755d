// Stand-in for YAXLib: YAXSerializer writes an object to XML and reads it back, in YAXLib's layout:
// the root element is named after the type, each member is a child element named after it, lists
// hold one element per item, dictionaries hold KeyValuePair elements with Key and Value. Members
// are chosen by YAXSerializableType/YAXSerializableField; a member missing from the XML throws
// unless YAXErrorIfMissed(Ignore) is on it, which then gives it its DefaultValue.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using YAXLib.Attributes;
using YAXLib.Enums;

namespace YAXLib
{
    /// <summary>
    /// Unlike YAXLib, which reports a missing element with its own YAXElementMissingException, this
    /// stub throws InvalidOperationException.
    /// </summary>
    public class YAXSerializer
    {
        static readonly XNamespace yaxNs = "http://www.sinairv.com/yaxlib/";
        const BindingFlags instanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        readonly Type type;

        public YAXSerializer(Type type)
        {
            this.type = type ?? throw new ArgumentNullException(nameof(type));
        }

        public string Serialize(object obj)
        {
            var root = new XElement(ElementName(type));
            root.Add(new XAttribute(XNamespace.Xmlns + "yaxlib", yaxNs.NamespaceName));
            if (obj != null)
                WriteValue(root, obj, type, new HashSet<object>(ReferenceEqualityComparer.Instance));
            return root.ToString();
        }

        public object Deserialize(string input)
        {
            var root = XElement.Parse(input);
            return ReadValue(root, type, null);
        }

        #region writing
        void WriteValue(XElement element, object value, Type declared, HashSet<object> path)
        {
            if (value == null)
                return;
            var real = value.GetType();
            if (real != declared && !IsSimple(declared) && Nullable.GetUnderlyingType(declared) == null)
                element.Add(new XAttribute(yaxNs + "realtype", real.FullName));

            if (IsSimple(real))
            {
                element.Value = ToText(value);
                return;
            }
            if (real.IsClass && !path.Add(value))
                return;
            try
            {
                if (value is IDictionary dictionary)
                {
                    var (keyType, valueType) = DictionaryTypes(real);
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        var pair = new XElement("KeyValuePairOf" + ElementName(keyType) + ElementName(valueType));
                        var key = new XElement("Key");
                        WriteValue(key, entry.Key, keyType, path);
                        var val = new XElement("Value");
                        WriteValue(val, entry.Value, valueType, path);
                        pair.Add(key, val);
                        element.Add(pair);
                    }
                }
                else if (value is IEnumerable items)
                {
                    var itemType = ItemType(real);
                    foreach (var item in items)
                    {
                        var child = new XElement(ElementName(item?.GetType() ?? itemType));
                        WriteValue(child, item, itemType, path);
                        element.Add(child);
                    }
                }
                else
                {
                    foreach (var member in Members(real))
                    {
                        var child = new XElement(member.Name);
                        WriteValue(child, member.GetValue(value), member.Type, path);
                        element.Add(child);
                    }
                }
            }
            finally
            {
                if (real.IsClass)
                    path.Remove(value);
            }
        }
        #endregion

        #region reading
        object ReadValue(XElement element, Type declared, object existing)
        {
            var realName = (string)element.Attribute(yaxNs + "realtype");
            var target = declared;
            if (realName != null)
                target = FindType(realName) ?? declared;

            var underlying = Nullable.GetUnderlyingType(target);
            if (underlying != null)
                return element.IsEmpty && element.Value.Length == 0 ? null : FromText(element.Value, underlying);
            if (IsSimple(target))
                return FromText(element.Value, target);

            if (typeof(IDictionary).IsAssignableFrom(target))
            {
                var dictionary = (IDictionary)(existing ?? CreateInstance(target));
                dictionary.Clear();
                var (keyType, valueType) = DictionaryTypes(target);
                foreach (var pair in element.Elements())
                {
                    var key = ReadValue(pair.Element("Key"), keyType, null);
                    var valueElement = pair.Element("Value");
                    dictionary[key] = valueElement == null ? null : ReadValue(valueElement, valueType, null);
                }
                return dictionary;
            }
            if (target.IsArray)
            {
                var itemType = target.GetElementType();
                var values = element.Elements().Select(e => ReadValue(e, itemType, null)).ToArray();
                var array = Array.CreateInstance(itemType, values.Length);
                for (int i = 0; i < values.Length; i++)
                    array.SetValue(values[i], i);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(target))
            {
                var list = (IList)(existing ?? CreateInstance(target));
                list.Clear();
                var itemType = ItemType(target);
                foreach (var child in element.Elements())
                    list.Add(ReadValue(child, itemType, null));
                return list;
            }

            var obj = existing != null && existing.GetType() == target ? existing : CreateInstance(target);
            foreach (var member in Members(target))
            {
                var child = element.Element(member.Name);
                if (child == null)
                {
                    var missed = member.Info.GetCustomAttribute<YAXErrorIfMissedAttribute>();
                    if (missed == null || missed.TreatAs == YAXExceptionTypes.Error)
                        throw new InvalidOperationException("No element with the name '" + member.Name + "' is found in '" + element.Name.LocalName + "'.");
                    if (missed.DefaultValue != null)
                        member.SetValue(obj, ConvertDefault(missed.DefaultValue, member.Type));
                    continue;
                }
                var current = member.CanRead && !IsSimple(member.Type) ? member.GetValue(obj) : null;
                var value = ReadValue(child, member.Type, current);
                if (member.CanWrite)
                    member.SetValue(obj, value);
            }
            return obj;
        }

        static object CreateInstance(Type t)
        {
            if (t.IsInterface || t.IsAbstract)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                    t = typeof(Dictionary<,>).MakeGenericType(t.GetGenericArguments());
                else if (t.IsGenericType)
                    t = typeof(List<>).MakeGenericType(t.GetGenericArguments());
            }
            return Activator.CreateInstance(t, true);
        }

        static Type FindType(string fullName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = assembly.GetType(fullName, false);
                if (t != null)
                    return t;
            }
            return null;
        }

        static object ConvertDefault(object value, Type target)
        {
            var t = Nullable.GetUnderlyingType(target) ?? target;
            if (t.IsInstanceOfType(value))
                return value;
            if (t.IsEnum)
                return Enum.ToObject(t, value);
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }
        #endregion

        #region members and types
        sealed class Member
        {
            public MemberInfo Info;
            public string Name => Info.Name;
            public Type Type => Info is PropertyInfo p ? p.PropertyType : ((FieldInfo)Info).FieldType;
            public bool CanRead => Info is FieldInfo || ((PropertyInfo)Info).GetGetMethod(true) != null;
            public bool CanWrite => Info is FieldInfo f ? !f.IsInitOnly : ((PropertyInfo)Info).GetSetMethod(true) != null;
            public object GetValue(object o) => Info is PropertyInfo p ? p.GetValue(o) : ((FieldInfo)Info).GetValue(o);
            public void SetValue(object o, object v)
            {
                if (Info is PropertyInfo p) p.SetValue(o, v);
                else ((FieldInfo)Info).SetValue(o, v);
            }
        }

        static List<Member> Members(Type t)
        {
            var how = t.GetCustomAttribute<YAXSerializableTypeAttribute>(true)?.FieldsToSerialize ?? YAXSerializationFields.PublicPropertiesOnly;
            var result = new List<Member>();
            var seen = new HashSet<string>();
            for (var level = t; level != null && level != typeof(object); level = level.BaseType)
            {
                foreach (var info in level.GetMembers(instanceMembers | BindingFlags.DeclaredOnly))
                {
                    if (info is not PropertyInfo && info is not FieldInfo)
                        continue;
                    if (info is PropertyInfo pi && pi.GetIndexParameters().Length > 0)
                        continue;
                    if (info is FieldInfo fi && fi.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute)))
                        continue;
                    if (seen.Contains(info.Name))
                        continue;
                    bool attributed = info.IsDefined(typeof(YAXSerializableFieldAttribute), true);
                    bool take = how switch
                    {
                        YAXSerializationFields.AttributedFieldsOnly => attributed,
                        YAXSerializationFields.AllFields => attributed || info is FieldInfo || IsPublicReadWrite(info),
                        _ => attributed || IsPublicReadWrite(info),
                    };
                    if (!take)
                        continue;
                    seen.Add(info.Name);
                    result.Add(new Member { Info = info });
                }
            }
            return result;
        }

        static bool IsPublicReadWrite(MemberInfo info)
        {
            return info is PropertyInfo p && p.GetGetMethod() != null && p.GetSetMethod(true) != null;
        }

        static bool IsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid);
        }

        static string ToText(object value)
        {
            return value switch
            {
                DateTime d => d.ToString("o", CultureInfo.InvariantCulture),
                DateTimeOffset d => d.ToString("o", CultureInfo.InvariantCulture),
                double d => d.ToString("R", CultureInfo.InvariantCulture),
                float f => f.ToString("R", CultureInfo.InvariantCulture),
                bool b => b ? "True" : "False",
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                _ => value.ToString()
            };
        }

        static object FromText(string text, Type t)
        {
            if (t == typeof(string))
                return text;
            if (t.IsEnum)
                return Enum.Parse(t, text.Trim(), true);
            if (t == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (t == typeof(DateTimeOffset))
                return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (t == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (t == typeof(Guid))
                return Guid.Parse(text);
            if (t == typeof(bool))
                return bool.Parse(text.Trim());
            if (t == typeof(char))
                return text.Length > 0 ? text[0] : '\0';
            return Convert.ChangeType(text.Trim(), t, CultureInfo.InvariantCulture);
        }

        static Type ItemType(Type t)
        {
            if (t.IsArray)
                return t.GetElementType();
            var enumerable = t.GetInterfaces().Append(t)
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable?.GetGenericArguments()[0] ?? typeof(object);
        }

        static (Type, Type) DictionaryTypes(Type t)
        {
            var dictionary = t.GetInterfaces().Append(t)
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            return dictionary == null ? (typeof(object), typeof(object)) : (dictionary.GetGenericArguments()[0], dictionary.GetGenericArguments()[1]);
        }

        /// <summary>YAXLib's element name of a type: List&lt;String&gt; gives ListOfString.</summary>
        static string ElementName(Type t)
        {
            if (t.IsArray)
                return "ArrayOf" + ElementName(t.GetElementType());
            if (!t.IsGenericType)
                return t.Name;
            var name = t.Name.Substring(0, t.Name.IndexOf('`'));
            return name + "Of" + string.Concat(t.GetGenericArguments().Select(ElementName));
        }
        #endregion
    }
}
