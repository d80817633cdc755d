/*
 * Avalonia user control that only loads its markup-defined layout when constructed.
 */
using Avalonia.Controls;
namespace Evletec
{
    public partial class ucRprTek_Par_GelirGider_GaytarylanSatyslar : UserControl
    {
        public ucRprTek_Par_GelirGider_GaytarylanSatyslar()
        {
            // Builds the child controls declared in the paired .axaml markup.
            this.InitializeComponent();
        }
    }
}
