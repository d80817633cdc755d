/*
 * Dialog that edits a working copy of a connection record bound as DataContext. On save it
 * validates the copy and exposes a fresh copy in Netije before closing. Fields can also be filled
 * by parsing a URL from the clipboard.
 */
using cyrivio;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Is3.Converters;
using static Is3.Islemler.YerliAyar;
using Obnero.Ortak;
using static Obnero.Ortak.OrtElz;

namespace Is3
{
    public partial class bskWnd_BagMaglumat : MyDialogPresenter
    {
        kayitli_CouchBag buModel;

        /// <summary>
        /// Stays null unless save passes validation, so a null result means the dialog closed
        /// without saving.
        /// </summary>
        public kayitli_CouchBag Netije { get; set; }

        public bskWnd_BagMaglumat()
        {
            this.InitializeComponent();
            buModel = new kayitli_CouchBag();
            this.DataContext = buModel;
        }

        public bskWnd_BagMaglumat(kayitli_CouchBag bagForEdit) : this()
        {
            if (bagForEdit != null)
            {
                // A deep copy means unsaved edits never touch the caller's object; a null argument
                // keeps the empty model.
                buModel = HelperJson.DerinKopyaJson(bagForEdit);
                this.DataContext = buModel;
            }
        }


        private async void Tiklandi_Save(object sender, RoutedEventArgs e)
        {
            if (await normalBag.fnVerifyBilgileri(buModel).isHaltProcessingNeeded(true))
                return;

            Netije = HelperJson.DerinKopyaJson(buModel);
            this.Close();
        }


        private async void TiklandiParseFromClipboard(object sender, RoutedEventArgs e)
        {
            string strClipboard = (await OnZalsafenPlatform.Clipboard_GetText()).SafeString();
            // Clipboard text only prefills the prompt; the user's edited answer is what gets
            // parsed.
            strClipboard = (await OnZalsafenPlatform.fn_PromptInput(OrtElz.APP_NAME, strClipboard)).SafeString();

            if (strClipboard.isBosh()) return;

            var netije = Helper_Couch.verBag_FromURL(strClipboard);

            // Without both database name and host, the parse is ignored and the model stays
            // unchanged.
            if (netije.DbName.isBosh() || netije.HostComputer.isBosh())
                return;


            buModel.DbName = netije.DbName;
            buModel.HostComputer = netije.HostComputer;
            buModel.sluj_User = netije.sluj_User;
            buModel.sluj_Password = netije.sluj_Password;
        }
    }
}
