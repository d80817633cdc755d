using Avalonia.Input;
using Avalonia.Interactivity;
using aish_keyboard;

namespace cyrivio;

/// <summary>
/// This helper is used by cyrivio + other libs (like aish_avalonia), where the view (code behind window) needs to ForwardKey from
/// Avalonia events, to event/actions in a view model. Allows the MainWindow to ahve calls for fwd events, without reliance on
/// Avalonia types in the main assembly.
/// </summary>
public static class Helper_Keyboard
{
    /// <summary>
    /// Notice we kind of assume that 
    ///  - The enum types are all + / - equal
    ///  - The names of each, and the values of each in both enum types are the same.
    /// This is a bit risky. In addition, we don't check for parse errors.
    /// </summary>
    public static aish_keyboard.Key toKey(this Avalonia.Input.Key key)
    {
        // The mapping goes by enum member name, so the value of the result depends only on the
        // name matching in aish_keyboard.Key. A name with no match there makes Enum.Parse throw.
        return System.Enum.Parse<aish_keyboard.Key>(key.ToString());        
    }

    public static aish_keyboard.KeyModifiers toModifier(this Avalonia.Input.KeyModifiers modifier)
    {
        // A combined modifier set is rendered as a comma-separated list such as "Control, Shift",
        // which Enum.Parse accepts only when the target enum has matching flag names.
        return System.Enum.Parse<aish_keyboard.KeyModifiers>(modifier.ToString());
    }

    public static aish_keyboard.KeyEventArgs toEvent(this Avalonia.Input.KeyEventArgs e)
    {
        var result = new aish_keyboard.KeyEventArgs() 
        {
            Key = e.Key.toKey(),
            KeyModifiers = e.KeyModifiers.toModifier(),
            Source = e.Source,
            OriginalEvent = e,
        };
        // Handled is read and written through OriginalEvent, so marking the translated event
        // handled also marks the Avalonia event and stops its further routing.
        result.SetWasHandled = (bool was_handled) => 
        {
            (result.OriginalEvent as Avalonia.Input.KeyEventArgs).Handled = was_handled;                
        };

        result.GetWasHandled = () =>
        {
            return (result.OriginalEvent as Avalonia.Input.KeyEventArgs).Handled;
        };

        return result;
    }
}
