/*
 * Avalonia user control whose constructor only builds its XAML-defined layout.
 */
using Avalonia.Controls;

namespace Is3
{
    public partial class ucRprTekPar_Must_DogumGunler : UserControl
    {
        public ucRprTekPar_Must_DogumGunler()
        {
            InitializeComponent();
        }
    }
}
