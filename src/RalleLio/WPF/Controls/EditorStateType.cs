/*
 * Enumerates three editor states with explicit values zero through two.
 */
namespace RalleLio.WPF.Controls
{
    public enum EditorStateType
    {
        Insert = 0,
        Delete = 1,
        Selection = 2
    }
}
