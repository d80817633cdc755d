using System;
using System.Globalization;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace UtilsMisc;

/// <summary>
/// {utilsmisc:Theme Key, Fallback=...}: the application resource named Key, or the Fallback when
/// the theme in use has no such resource. A Fallback text that does not convert to the target
/// property's type leaves the property at its default.
/// </summary>
public class ThemeExtension : MarkupExtension
{
    public ThemeExtension(string key)
    {
        Key = key;
    }

    public string Key { get; set; }

    public object Fallback { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        var app = Application.Current;
        if (app != null && app.TryGetResource(Key, app.ActualThemeVariant, out var found))
            return found;

        var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
        var type = (target?.TargetProperty as AvaloniaProperty)?.PropertyType;
        if (Fallback is string text && type != null && type != typeof(object) && type != typeof(string))
        {
            if (type == typeof(double) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                return number;
            if (type.IsEnum && Enum.TryParse(type, text, out var member))
                return member;
            return AvaloniaProperty.UnsetValue;
        }
        return Fallback ?? AvaloniaProperty.UnsetValue;
    }
}
