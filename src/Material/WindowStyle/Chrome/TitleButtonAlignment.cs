/*
 * Enumerates where a window's title buttons are placed, with Default as the zero value.
 */
namespace Material.WindowStyle.Chrome
{
    public enum TitleButtonAlignment
    {
        Default = 0,
        Left = 1,
        Right = 2
    }
}
