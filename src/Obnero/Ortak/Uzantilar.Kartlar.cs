using System;
using System.Linq;

namespace Obnero.Ortak;

/// <summary>Text forms the card and settings screens call.</summary>
public static partial class Uzantilar
{
    /// <summary>Equal regardless of case (invariant culture), as a login name is matched.</summary>
    public static bool fnIsInvariantEqual(this string? buna, string? bununla) => string.Equals(buna, bununla, StringComparison.InvariantCultureIgnoreCase);
    /// <summary>True when the text holds only digits (a starred barcode stem).</summary>
    public static bool fnAreNumbersOnly(this string? buna) => !string.IsNullOrEmpty(buna) && buna.All(char.IsDigit);
}
