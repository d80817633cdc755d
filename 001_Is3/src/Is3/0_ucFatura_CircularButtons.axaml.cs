using Avalonia.Controls;

namespace Is3
{
    public partial class ucFatura_CircularButtons : UserControl
    {
    }
}
