/*
 * Builds the control from its markup and, once it is loaded, moves keyboard focus to txtDefterAdi
 * unless a shared flag reports a narrow screen.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Interactivity;
using Is3.Islemler;

namespace Evletec
{
    public partial class wndArama_par_Defter : UserControl
    {
        public wndArama_par_Defter()
        {
            InitializeComponent();

            // Waiting for Loaded means the text box is already in the visual tree when Focus is
            // called.
            Loaded += (s, e) =>
            {
                if (!OrtElzNonStatic.Instance.sluj_isNarrowScreen)
                {
                    txtDefterAdi.Focus();
                }
            };
        }
    }
}
