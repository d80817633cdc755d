/*
 * Avalonia user control whose content is defined in its paired XAML markup, which the constructor
 * loads.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Styling;
using Is3.Islemler;

namespace Is3
{
    public partial class ucRprTekPar_Para_1DepderinHereketleri : UserControl
    {
        public ucRprTekPar_Para_1DepderinHereketleri()
        {
            // Builds the XAML-defined children; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
