/*
 * Avalonia user control with no code behaviour; its content comes from paired XAML.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Is3
{
    public partial class ucRprTekPar_GunSonucu : UserControl
    {
        public ucRprTekPar_GunSonucu()
        {
            // Builds the control's visual tree from that XAML when constructed.
            AvaloniaXamlLoader.Load(this);
        }
    }
}
