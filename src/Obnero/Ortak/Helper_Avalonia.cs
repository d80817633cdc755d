/*
 * Finds the focus manager of the top-level window holding a visual, or returns null when there is
 * no top level.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;

namespace Obnero.Ortak
{
    public static class Helper_Avalonia
    {
        public static IFocusManager fnGetFocusManager(Visual fromThis)
        {
            return (TopLevel.GetTopLevel(fromThis))?.FocusManager;
        }
    }

}
