using System;
using System.Collections;
using System.Linq;
using System.Text;
using UtilsTorrizo;

namespace Obnero.Ortak;

/// <summary>Text and list forms the card and settings screens call; the logic is the one of UtilsTorrizo.ExtensionsTorrizo.</summary>
public static partial class Uzantilar
{
    /// <summary>Equal regardless of case (invariant culture), as a login name is matched.</summary>
    public static bool fnIsInvariantEqual(this string? buna, string? bununla) => string.Equals(buna, bununla, StringComparison.InvariantCultureIgnoreCase);
    /// <summary>True when the text holds only digits (a starred barcode stem).</summary>
    public static bool fnAreNumbersOnly(this string? buna) => !string.IsNullOrEmpty(buna) && buna.All(char.IsDigit);
}
