/*
 * Each modifier is a distinct bit, so OR-ing them keeps combinations apart, e.g. Control | Shift
 * gives 6; None is 0.
 */
using Avalonia.Input;

namespace Is3.Input;

public enum KeyModifiers
{
    None = 0,
    Alt = 1,
    Control = 2,
    Shift = 4,
    Meta = 8
}
