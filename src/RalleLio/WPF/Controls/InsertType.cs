/*
 * Chooses insertion relative to a separator: before is zero, after one.
 */
using RalleLio.WPF.Controls;

namespace RalleLio.WPF.Controls
{
    public enum InsertType
    {
        BeforeSeparator = 0,
        AfterSeparator = 1
    }

}
