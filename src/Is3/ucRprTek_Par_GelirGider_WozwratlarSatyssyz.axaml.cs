/*
 * Avalonia user control whose constructor only builds its markup-defined layout via
 * InitializeComponent.
 */
using Avalonia.Controls;
using Is3.Islemler;

namespace Is3
{
    public partial class ucRprTek_Par_GelirGider_WozwratlarSatyssyz : UserControl
    {
        public ucRprTek_Par_GelirGider_WozwratlarSatyssyz()
        {
            InitializeComponent();
        }
    }
}
