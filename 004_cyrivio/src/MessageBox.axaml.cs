using Avalonia.Controls;
using UtilsMisc;

namespace cyrivio;

/// <summary>
/// Possible answers from the dialog; None means no button was chosen.
/// </summary>
public enum MessageBoxResult
{
    None = 0,
    OK = 1,
    Cancel = 2,
    /// <summary>
    /// Values skip 3 to 5, so do not assume they are contiguous.
    /// </summary>
    Yes = 6,
    No = 7,
}
