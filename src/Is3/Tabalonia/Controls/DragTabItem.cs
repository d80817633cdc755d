using Avalonia.Controls;

namespace Is3.Tabalonia.Controls;

/// <summary>
/// The tab of one app part in the main window's tab strip; it looks like a plain tab item.
/// </summary>
public class DragTabItem : TabItem
{
    protected override Type StyleKeyOverride => typeof(TabItem);
}
