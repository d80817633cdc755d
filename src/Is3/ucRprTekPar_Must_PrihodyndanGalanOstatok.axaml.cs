/*
 * Avalonia user control code-behind; construction only loads the layout declared in its XAML.
 */
using Avalonia.Controls;

namespace Is3
{
    public partial class ucRprTekPar_Must_PrihodyndanGalanOstatok : UserControl
    {
        public ucRprTekPar_Must_PrihodyndanGalanOstatok()
        {
            InitializeComponent();
        }
    }
}
