using Avalonia.Input;
using Avalonia.Interactivity;
using Is3.Input;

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
    public static Is3.Input.Key toKey(this Avalonia.Input.Key key)
    {
        // The mapping goes by enum member name, so the value of the result depends only on the
        // name matching in Is3.Input.Key. A name with no match there makes Enum.Parse throw.
        return System.Enum.Parse<Is3.Input.Key>(key.ToString());        
    }

    public static Is3.Input.KeyModifiers toModifier(this Avalonia.Input.KeyModifiers modifier)
    {
        // A combined modifier set is rendered as a comma-separated list such as "Control, Shift",
        // which Enum.Parse accepts only when the target enum has matching flag names.
        return System.Enum.Parse<Is3.Input.KeyModifiers>(modifier.ToString());
    }

    public static Is3.Input.KeyEventArgs toEvent(this Avalonia.Input.KeyEventArgs e)
    {
        var result = new Is3.Input.KeyEventArgs() 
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
