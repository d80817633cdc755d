/*
 * When the control loads on a wide screen, moves keyboard focus to txtMustKodu or txtMustAdi; on
 * narrow screens no focus is set.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Platform;

namespace Is3
{
    public partial class wndArama_par_KAgent : UserControl
    {
        public wndArama_par_KAgent()
        {
            InitializeComponent();

            // Focus is set in Loaded because the text boxes can only take focus once attached to
            // the visual tree.
            Loaded += (s, e) =>
            {
                //mobile 
                if (Is3.Islemler.OrtElzNonStatic.Instance.sluj_isNarrowScreen == false)
                {
                    // A terminal permission flag picks txtMustKodu; otherwise txtMustAdi gets
                    // focus.
                    if (Obnero.Ortak.OrtElz.terminalCur.izinler_Genel.izin_baska_KAgentKoduAdindanDahaOnemli)
                    {
                        txtMustKodu.Focus();
                    }
                    else
                        txtMustAdi.Focus();
                }

                

            };
        }
    }
}
