/*
 * Avalonia user control code-behind whose constructor only calls InitializeComponent to build its
 * markup-defined view.
 */
using Avalonia.Controls;
using Avalonia;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace Is3
{
    public partial class bskUcFiyatdanAyirEkle : UserControl
    {
        public bskUcFiyatdanAyirEkle()
        {
            this.InitializeComponent();

        }
    }
}
