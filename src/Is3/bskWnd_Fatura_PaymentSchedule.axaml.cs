/*
 * Shows a modal dialog whose grid edits a caller-supplied collection of payment-schedule entries
 * in place. Row add and delete buttons change that collection directly, and OK passes it to the
 * save callback before closing.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Is3.Behaviors;
using Is3.Converters;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection.PortableExecutable;
using System.Threading.Tasks;
using cyrivio;
using AvaCommon;

namespace Is3
{
    public partial class bskWnd_Fatura_PaymentSchedule : MyDialogPresenter
    {
        /// <summary>
        /// This is the caller's own instance, so added or removed rows persist even if the dialog
        /// is closed without OK.
        /// </summary>
        ObservableCollection<Aux_Invc_PayBy> lstSchedule;
        Action<ObservableCollection<Aux_Invc_PayBy>> onSave;
        public bskWnd_Fatura_PaymentSchedule()
        {
            InitializeComponent();
            DoCloseOnEscape = true;
        }
        /// <summary>
        /// Both fields must be set before ShowDialog, because the click handlers read them; the
        /// grid binds to the collection itself, not a copy.
        /// </summary>
        public static async Task fnEkd_Edit(ObservableCollection<Aux_Invc_PayBy> lst, Action<ObservableCollection<Aux_Invc_PayBy>> onSave)
        {
            var ekd = new bskWnd_Fatura_PaymentSchedule();
            ekd.lstSchedule = lst;
            ekd.grdBu.ItemsSource = ekd.lstSchedule;
            ekd.onSave = onSave;
            new BehaviorDlgPresenterSize_HyperlinkTiklandi("wndInvcWithDateToCloseByPaymentSchedule", ekd);
            await ekd.ShowDialog();
        }
        void TiklandiSilBirini(object sender, RoutedEventArgs e)
        {
            var prm = ((Button)sender).FromTag<Aux_Invc_PayBy>();
            // The Contains check makes a click on an entry already removed do nothing.
            if (prm != null && lstSchedule != null && lstSchedule.Contains(prm))
            {
                lstSchedule.Remove(prm);
            }
        }
        void Tiklandi_Ok(object sender, RoutedEventArgs e)
        {
            if (lstSchedule.isYokElemanBunda())
                return;

            onSave?.Invoke(lstSchedule);
            this.Close();
        }

        void Tiklandi_NewRow(object sender, RoutedEventArgs e)
        {
            if (lstSchedule != null)
            {
                // The grid shows the new default entry at once because the collection raises
                // change notifications.
                lstSchedule.Add(new Aux_Invc_PayBy() { });
            }
        }

    }
}
