/*
 * Converts Avalonia keyboard values into the Is3.Input equivalents by matching enum member names.
 * It also wraps an Avalonia key event so later code can read and write its Handled flag through
 * delegates.
 */
using Avalonia.Diagnostics;
using Avalonia.Input;
using Avalonia.Markup.Xaml.Converters;
using Avalonia.Styling;
using Avalonia.Threading;
using Obnero.Ortak;
using System;


namespace Is3
{
    public static class Helper_Keyboard
    {
        public static Input.Key toKey(this Avalonia.Input.Key key)
        {
            // Conversion goes by member name, so Enum.Parse throws if Is3.Input.Key has no member
            // spelled like the Avalonia key.
            return (Input.Key)Enum.Parse(typeof(Input.Key), key.ToString());
        }

        public static Input.KeyModifiers toModifier(this Avalonia.Input.KeyModifiers modifier)
        {
            // Combined flags print as a comma list such as "Control, Shift", which Enum.Parse
            // accepts as long as each name exists in the Is3 enum.
            return (Input.KeyModifiers)Enum.Parse(typeof(Input.KeyModifiers), modifier.ToString());
        }


        public static Input.KeyEventArgs toEvent(this KeyEventArgs e)
        {
            var result = new Input.KeyEventArgs()
            {
                Key = e.Key.toKey(),
                KeyModifiers = e.KeyModifiers.toModifier(),
                Source = e.Source,
                OriginalEvent = e
            };
            // Writes go straight to the original Avalonia event, so marking the wrapper handled
            // also marks the routed event handled.
            result.SetWasHandled = new Action<bool>((was_handled) =>
            {
                (result.OriginalEvent as KeyEventArgs).Handled = was_handled;

            }
            );

            result.GetWasHandled = new Func<bool>(() =>
            {
                return (result.OriginalEvent as KeyEventArgs).Handled;
            }
            );
            return result;
        }



    }



}
