/*
 * Avalonia user control whose code-behind only loads its XAML layout.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Is3
{
    public partial class ucRprTekPar_SonDurum : UserControl
    {
        public ucRprTekPar_SonDurum()
        {
            this.InitializeComponent();
        }

    }
}
