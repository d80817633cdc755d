/*
 * Edits the text appearance settings of a TextBlock taken from an I_IcerikGorselTutucu, through a
 * vmKimlik_Ayr_Yazi view model. On load the model reads the original TextBlock's settings and
 * shows them on the txtSample preview. OK or Return writes the settings back to the original,
 * stores the model as JSON in NetijeJson and closes the dialog.
 */
using cyrivio;
using Is3.VMler;
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Input;
using Avalonia.Media;
using Is3.Islemler;
using Is3.Converters;
using Obnero.Ortak;
using static Is3.TiplerCols;
using Avalonia.Data;
using Avalonia.Platform;

namespace Is3
{
    public partial class bskWnd_Kimlik_YaziAyarlari : MyDialogPresenter
    {
        Is3.VMler.vmKimlik_Ayr_Yazi modelBu;
        /// <summary>
        /// Keeps its initial OrtElz.BOSH value when the dialog is closed without OK, for example by
        /// Escape.
        /// </summary>
        public string NetijeJson{get;private set;}
        public bskWnd_Kimlik_YaziAyarlari()
        {
            InitializeComponent(true);
            new Behaviors.BehaviorDlgPresenterSize_HyperlinkTiklandi(nameof(bskWnd_Kimlik_YaziAyarlari), this);

            NetijeJson = OrtElz.BOSH;
            DoCloseOnEscape = true;
            Loaded += async (s, e) =>
            {
                // Loaded can fire again if the dialog is attached again, and this flag stops the
                // model from being rebuilt and losing its edits.
                if (_wasUcInitalized) return;
                _wasUcInitalized = true;
                modelBu = new Is3.VMler.vmKimlik_Ayr_Yazi() { tbNusgawy = this.txtSample };
                modelBu.fnBilgileri_Oku(tbOrijinal);
                DataContext = modelBu;
                await OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
                {
                    modelBu.fnBilgileri_Yaz(txtSample, true);
                });
            };
            OnKeyboardPreview = (olay) =>
            {
                if (olay.Key == Is3.Input.Key.Return)
                {
                    Tiklandi_OK(null, null);
                    olay.SetWasHandled(true);
                }
            };
        }
        public bskWnd_Kimlik_YaziAyarlari(I_IcerikGorselTutucu bundan) : this()
        {
            InitializeComponent(true);
            // This runs after this() but before Loaded fires, so fnBilgileri_Oku reads this
            // TextBlock.
            tbOrijinal = (bundan.IcerikGorselHali as TextBlock);
        }
        TextBlock tbOrijinal;
        private bool _wasUcInitalized;
        private void Tiklandi_OK(object sender, RoutedEventArgs e)
        {
            modelBu.fnBilgileri_Yaz(tbOrijinal, true);
            NetijeJson = HelperJson.Serialize(modelBu, true);
            Close();
        }

        private async void TextBlock_Tapped(object sender, TappedEventArgs e)
        {
            Avalonia.Media.Color? rrenk = null;
            var frn = new Is3.bskWnd_ColorPicker(rrenk, (geldiRenk) =>
            {
                // A null color leaves Renk unchanged.
                if (geldiRenk != null)
                    modelBu.Renk =(Avalonia.Media.Color)(geldiRenk);

            });
            await frn.ShowDialog();
        }
    }
}
