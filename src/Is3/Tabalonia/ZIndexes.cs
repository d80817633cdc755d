/*
 * Fixed ZIndex constants near int.MaxValue: Selected is highest, PointerOver is one below it and
 * NonSelected is ten below, so a selected element draws above hovered and non-selected ones.
 */
namespace Is3.Tabalonia;
public static class ZIndexes
{
    
    public const int Selected = int.MaxValue;
    public const int PointerOver = int.MaxValue - 1;
    
    public const int NonSelected = int.MaxValue - 10;
}
