/*
 * Code-behind for a user control whose constructor only loads its markup through
 * InitializeComponent.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace Is3
{
    public partial class ucRprTekPar_Urun_Top10satishlar : UserControl
    {
        public ucRprTekPar_Urun_Top10satishlar()
        {
            InitializeComponent();
        }
    }
}
