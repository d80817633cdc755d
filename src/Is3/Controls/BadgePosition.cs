/*
 * Lists eight positions, implicitly numbered from 0 (Right) to 7 (LeftBottom): the four plain
 * sides first, then four two-part combinations.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Media;
using Avalonia.Threading;

namespace Is3.Controls
{
    public enum BadgePosition
    {
        Right,
        Left,
        Top,
        Bottom,
        RightTop,
        RightBottom,
        LeftTop,
        LeftBottom
    }
}
