// Stand-in for Material.Icons.Avalonia: App.axaml includes <icon:MaterialIconStyles/>; the served
// package needs Avalonia 12, so this is a plain, empty Styles (no icon control is used in the views).
using Avalonia.Styling;

namespace Material.Icons.Avalonia
{
    public class MaterialIconStyles : Styles
    {
    }
}
