using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3;
using Is3.Islemler;
using Obnero.Ortak;
using System;

namespace Is3
{
	public partial class wndArama_par_Waka : UserControl
	{
		public wndArama_par_Waka()
		{
			InitializeComponent();
		}

        /// <summary>
        /// async void because it is a Click handler; an exception thrown from the awaited export is
        /// not returned to any caller.
        /// </summary>
        private async void Tiklandi_Export_ImHereWakalaryny(object sender, RoutedEventArgs e)
        {
            var wnd = OrtElz.FindParentOfType<wndArama>(this);
            // When the control is not hosted inside a wndArama, the click does nothing.
            if (wnd != null)
            {
                await wndArama_Helper.fnExportImHereWakalari(wnd.modelBu);
            }
        }
    }
}
