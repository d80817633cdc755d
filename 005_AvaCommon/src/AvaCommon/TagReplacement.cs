using Avalonia;
using Avalonia.Controls;


namespace AvaCommon
{
    /// <summary>
    /// An attached "Tag" property kept separate from Control.Tag, so its values do not mix with the
    /// built-in one.
    /// </summary>
    public class TagReplacement
    {
        public static readonly AttachedProperty<object> TagProperty = AvaloniaProperty.RegisterAttached<TagReplacement, Control, object>("Tag");

        public static object GetTag(Control eleman)
        {
            return eleman.GetValue(TagProperty);
        }

        public static void SetTag(Control eleman, object value)
        {
            eleman.SetValue(TagProperty, value);
        }
    }
}
