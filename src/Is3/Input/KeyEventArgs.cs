/*
 * Carries a key press with its modifiers, both None by default, and lets handlers read or set the
 * handled flag through supplied delegates.
 */
using System;
using Avalonia.Input;
using Avalonia.Interactivity;

namespace Is3.Input
{
    public class KeyEventArgs : EventArgs
    {
        public Key Key { get; init; }
        public KeyModifiers KeyModifiers { get; init; }
        public object Source { get; set; }
        public object OriginalEvent { get; set; }

        public Action<bool> SetWasHandled { get; set; }
        public Func<bool> GetWasHandled { get; set; }

        public KeyEventArgs()
        {
            Key = Key.None;
            KeyModifiers = KeyModifiers.None;
        }
    }
}
