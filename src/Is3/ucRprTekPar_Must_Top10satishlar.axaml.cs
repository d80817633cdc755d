/*
 * Avalonia user control that only loads its XAML-defined layout on construction.
 */
using Avalonia.Controls;

namespace Is3
{
    public partial class ucRprTekPar_Must_Top10satishlar : UserControl
    {
        public ucRprTekPar_Must_Top10satishlar()
        {
            InitializeComponent(true);
        }
    }
}
