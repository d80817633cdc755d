/*
 * Avalonia user control whose code-behind only loads its XAML layout when constructed.
 */
using Avalonia.Controls;
using Serilog;
using Is3.Islemler;
namespace Is3
{
    public partial class ucRprTekPar_GelirGider_Top10 : UserControl
    {

        public ucRprTekPar_GelirGider_Top10()
        {
            InitializeComponent();
        }
    }
}
