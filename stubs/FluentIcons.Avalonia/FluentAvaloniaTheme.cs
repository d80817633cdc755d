// Stand-in for FluentIcons.Avalonia: App.axaml includes <Icons:FluentAvaloniaTheme />; the served
// package needs Avalonia 12, so this is a plain, empty Styles that the Fluent theme beside it covers.
using Avalonia.Styling;

namespace FluentIcons.Avalonia
{
    public class FluentAvaloniaTheme : Styles
    {
    }
}
