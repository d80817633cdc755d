/*
 * Avalonia user control whose constructor only loads its paired XAML layout.
 */
using Avalonia.Controls;

namespace Is3
{
    public partial class ucRprTekPar_Para_Top10akishlar : UserControl
    {
        public ucRprTekPar_Para_Top10akishlar()
        {
            // Builds the controls declared in the markup before anything uses them.
            this.InitializeComponent();

        }
    }
}
