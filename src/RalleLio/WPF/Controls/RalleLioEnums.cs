/*
 * Enumerates editor state kinds and whether an insertion goes before or after a separator.
 */
namespace RalleLio.WPF.Controls
{
    public enum EditorStateType
    {
        Insert = 0,
        Delete = 1,
        Selection = 2
    }


    public enum InsertType
    {
        BeforeSeparator = 0,
        AfterSeparator = 1
    }
}
