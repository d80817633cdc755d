/*
 * Avalonia user control whose constructor only loads its XAML-defined layout.
 */
using Avalonia;
using Avalonia.Controls;

namespace Is3
{
    public partial class ucRprTekPar_Must_WagtyGecenTolegler : UserControl
    {
        public ucRprTekPar_Must_WagtyGecenTolegler()
        {
            // Builds the child controls from the paired XAML markup.
            InitializeComponent();
        }
    }
}
