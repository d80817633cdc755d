/*
 * Code-behind for a user control that reads its DataContext as a vmTekIcerik. Through
 * I_IcerikGorselTutucu, it lets callers read or replace the control held inside the brdrAna
 * border.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;
using Is3.VMler;
using Obnero.Ortak;

namespace Is3
{
    public partial class bskUcKimlikTek : UserControl, I_IcerikGorselTutucu
    {
        public vmTekIcerik? modelBu
        {
            // Gives null when DataContext is unset or of another type.
            get { return this.DataContext as vmTekIcerik; }
        }
        public object? IcerikGorselHali
        {
            get { return brdrAna.Child; }
            // A value that is not a Control makes this cast throw InvalidCastException.
            set { brdrAna.Child = (Control?)value; }
        }
        public bskUcKimlikTek()
        {
            this.InitializeComponent();
        }
    }
}
