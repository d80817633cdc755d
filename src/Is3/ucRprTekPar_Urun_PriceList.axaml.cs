/*
 * Avalonia user control whose content comes entirely from its paired markup.
 */
using Avalonia.Controls;

namespace Is3
{
    public partial class ucRprTekPar_Urun_PriceList : UserControl
    {
        public ucRprTekPar_Urun_PriceList()
        {
            // Builds the controls from the markup; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
