/*
 * Shows a dialog for editing a list of strings, seeded by splitting the constructor text and held
 * as an ObservableCollection in DataContext. The user adds entries from txtBarkodYeni with the
 * Return key or the add button, and removes them through each item's Tag. On OK the list is joined
 * back into NETIJE, at most five per line, before the dialog closes.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Is3.Input;
using Obnero.Ortak;
using cyrivio;
using AvaCommon;

namespace Is3
{
    public partial class bskWnd_Fatura_Kalem_Belligi : MyDialogPresenter
    {
        /// <summary>
        /// Reads DataContext on every access, so it is null unless the string constructor has set
        /// the collection.
        /// </summary>
        private ObservableCollection<string> oc_Barkodlar => DataContext as ObservableCollection<string>;

        public string NETIJE { get; private set; }

        public bskWnd_Fatura_Kalem_Belligi()
        {
            InitializeComponent();

            // Stays null if the dialog is dismissed without OK; OK with an empty list yields
            // OrtElz.BOSH instead.
            NETIJE = null;
            DoCloseOnEscape= true;
            IsLightDismissEnabled = true;
            DesiredStartupLocation = () => LastPointerReleasedCoordinates?.Position ;

            OnKeyboardPreview = olay =>
            {
                if (olay.Key == Key.Return)
                {
                    // Return adds the typed entry and is marked handled so nothing else reacts to
                    // it.
                    btnBarkod_Ekle_Click(null, null);
                    olay.SetWasHandled(true);
                }
            };
        }

        public bskWnd_Fatura_Kalem_Belligi(string bellikler, string title = null) : this()
        {
            // Splits only on the first character of each separator and drops BOSH pieces;
            // duplicates in the input are kept.
            var oc_Barkodlar = new ObservableCollection<string>(bellikler.Split( [OrtElz.NEWLINE[0], OrtElz.PROBEL[0]] ).Select(bir => bir.SafeString()).Where(bir => bir != OrtElz.BOSH).ToList());
            DataContext = oc_Barkodlar; //mevcut bilgileri basla

            if (title.SafeString() != OrtElz.BOSH)
                Title = title.SafeString() + OrtElz.inProbel(OrtElz.MINUS) + Title;

            Loaded += (s, e) => {  txtBarkodYeni.Focus(); };
        }

        private void btnBarkod_Ekle_Click(object sender, RoutedEventArgs e)
        {
            var netBarkod = txtBarkodYeni.Text.SafeString();

            // Blank or already listed entries are not added; the text is selected so the user can
            // overwrite it.
            if (netBarkod != OrtElz.BOSH && !oc_Barkodlar.Contains(netBarkod))
            {
                oc_Barkodlar?.Add(netBarkod);
                txtBarkodYeni.Text = OrtElz.BOSH;
            }
            else txtBarkodYeni.SelectAll(); //tamamini sec, yeni deger koyalim
        }

        private void TiklandiSilBirini(object sender, RoutedEventArgs e)
        {
            // Each row's Tag carries its string, and Remove deletes only the first equal entry.
            var barkod = sender.FromTag<string>().SafeString();
            if (oc_Barkodlar != null && oc_Barkodlar.Contains(barkod))
                oc_Barkodlar.Remove(barkod);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var satirdaKacTane = 5; 
            if (oc_Barkodlar.isVarElemanBunda())
            {
                if (oc_Barkodlar.Count > satirdaKacTane)
                {
                    // Each part from DoPartition is joined with PROBEL, and the parts are joined
                    // with NEWLINE.
                    var ayirNetBir = oc_Barkodlar.DoPartition(satirdaKacTane).Select(tekParca => string.Join(OrtElz.PROBEL, tekParca));
                    NETIJE = string.Join(OrtElz.NEWLINE, ayirNetBir);
                }
                else NETIJE = string.Join(OrtElz.NEWLINE,oc_Barkodlar);
            }
            else NETIJE = OrtElz.BOSH;

            this.Close();
        }
    }
}
