/*
 * Code-behind for an Avalonia user control whose constructor only loads its XAML-defined layout.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace Evletec
{
    public partial class ucRprTekPar_GelirGider_UrunBazinda : UserControl
    {
        public ucRprTekPar_GelirGider_UrunBazinda()
        {
            // Builds the visual tree from the paired XAML markup.
            InitializeComponent();
        }
    }
}
