/*
 * Hosts one bskUc_SelectSingleId inside a Grid built in code that sits at the top-left instead of
 * stretching.
 */
using Avalonia.Controls;
using Avalonia.Layout;

namespace Is3
{
    public partial class ucTorrizoHost : UserControl
    {
        public ucTorrizoHost()
        {
            InitializeComponent();

            var _g = new Grid();
            _g.VerticalAlignment=  VerticalAlignment.Top;
            _g.HorizontalAlignment=  HorizontalAlignment.Left;
            // This runs after InitializeComponent, so it replaces any content declared in the
            // XAML.
            this.Content = _g;

            var uc = new bskUc_SelectSingleId();
            _g.Children.Add(uc);
        }
    }
}
