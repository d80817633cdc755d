/*
 * Shows a modal dialog for a vmFatura_PromoAppliableSelect and hands back either that same view
 * model or null. fnConfirmAutoPromos waits briefly, builds the window with the model as
 * DataContext, attaches a sizing behavior, and awaits ShowDialog. OK (button or Return) copies the
 * DataContext into Netije before closing. Cancel, Escape or light dismiss close it with Netije
 * still null.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Behaviors;
using Is3.Input;
using Is3.VMler;
using System.Threading.Tasks;
using cyrivio;

namespace Is3
{
    public partial class bskWnd_FaturaPromoAppliableSelect : MyDialogPresenter
    {
        public vmFatura_PromoAppliableSelect buModel => DataContext as vmFatura_PromoAppliableSelect;
        /// <summary>
        /// Stays null unless OK runs, so callers treat null as cancelled.
        /// </summary>
        public vmFatura_PromoAppliableSelect Netije { get; set; }

        public bskWnd_FaturaPromoAppliableSelect()
        {
            this.InitializeComponent();
            Netije = null;

            DoCloseOnEscape = true;
            IsLightDismissEnabled = true;
            // Yields null when the coordinates were cleared, as fnConfirmAutoPromos does.
            DesiredStartupLocation = () => LastPointerReleasedCoordinates?.Position;
            OnKeyboardPreview = (olay) =>
            {
                if (olay.Key == Key.Return)
                {
                    // Handling Return here keeps it from reaching other controls.
                    olay.SetWasHandled(true);
                    Tiklandi_Ok(null, null);
                }
            };
        }

        private void Tiklandi_Ok(object sender, RoutedEventArgs e)
        {
            // The caller gets back the instance it passed in.
            this.Netije = buModel;
            this.Close();
        }
        private void Tiklandi_Cancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public static async Task<vmFatura_PromoAppliableSelect> fnConfirmAutoPromos(vmFatura_PromoAppliableSelect bundan)
        {
            await vmBase._fnAzajykGarash(100);

            var _pencere = new bskWnd_FaturaPromoAppliableSelect { DataContext = bundan };
            _ = new BehaviorDlgPresenterSize_HyperlinkTiklandi("WindowSize_For_PromoOtomatikAktifleriSech_For_Fat_Normal_ve_Topar", _pencere);

            MyDialogPresenter.LastPointerReleasedCoordinates = null; //pencereyi ekranın ortasında açması için öyle yapıyorum.
            await _pencere.ShowDialog();

            // ShowDialog finishes only after Close, so Netije is final here.
            return _pencere.Netije;
        }
    }
}
