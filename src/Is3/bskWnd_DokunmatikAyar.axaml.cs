/*
 * Dialog presenter whose constructor loads its XAML layout, then switches on both its escape-close
 * and light-dismiss flags.
 */
using Avalonia.Controls;
using cyrivio;

namespace Is3
{
    public partial class bskWnd_DokunmatikAyar : MyDialogPresenter
    {
        public bskWnd_DokunmatikAyar()
        {
            InitializeComponent();
            // The chained assignment gives both flags the same value, true.
            DoCloseOnEscape                 =
            IsLightDismissEnabled           = true;
        }
    }
}
