/*
 * Shows a barcode settings dialog for one visual content holder. The internal constructor stores
 * the holder, its content model and an OK callback. On the first Loaded event, a
 * vmConfigContent_Barcode is built from that model and holder and becomes the DataContext. The OK
 * handler, reached from the button or the Enter key, passes that view model to the callback,
 * records the OK and closes.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using Is3;
using System;
using Avalonia.Input;
using Is3.Input;
using cyrivio;

namespace velleza
{
    /// <summary>
    /// Dialog for configuring barcode options (GS1/ECI toggles, ECC level and fill color).
    /// </summary>
    public partial class wndConfigContent_Barcode : MyDialogPresenter
    {
        #region Constructors
        #region Avalonia-essentials
        /// <summary>
        /// Set to true only in Tiklandi_OK, so it stays false when the dialog is closed by Escape
        /// or any other way.
        /// </summary>
        public bool WasOkPressed { get; private set; }
        //-------------------------------------------------------------------------
        #endregion Avalonia-essentials

        public wndConfigContent_Barcode()
        {
            InitializeComponent(true);

            DoCloseOnEscape = true;

            AllowManualResizing = false;
            IsLightDismissEnabled = false;

            // Loaded fires after the internal constructor has stored content_model and
            // originalHolder, so the view model receives them; the flag stops a repeated Loaded
            // from replacing the view model and losing edits.
            this.Loaded += async (s, e) =>
            {
                if(_wasUcInitalized) return;

                _wasUcInitalized = true;

                modelBu = new vmConfigContent_Barcode(content_model, originalHolder);
                DataContext = modelBu;
            };

            OnKeyboardPreview = (olay) =>
            {
                // Enter goes down the same OK path as the button, passing null sender and args.
                if(olay.Key == Is3.Input.Key.Enter)
                {
                    Tiklandi_OK(null, null);
                    olay.SetWasHandled(true);
                }
            };
        }
        //-------------------------------------------------------------------------
        internal wndConfigContent_Barcode(I_VisualContentHolder bundan, Action<vmConfigContent_Barcode> on_ok) : this()
        {
            InitializeComponent(true);

            _on_ok = on_ok;
            originalHolder = bundan;
            // The `as` cast leaves content_model null when the holder's DataContext is not a
            // vmSingleContent.
            content_model = bundan.DataContext as vmSingleContent;
        }
        #endregion Constructors

        #region Handlers
        private void Tiklandi_OK(object sender, RoutedEventArgs e)
        {
            // Hand the model to the caller, then close and signal OK
            _on_ok?.Invoke(modelBu);
            WasOkPressed = true;
            Close();
        }
        #endregion Handlers

        #region ViewModel
        /// <summary>
        /// Null until the first Loaded event, so an OK before then hands null to the callback.
        /// </summary>
        private vmConfigContent_Barcode modelBu;
        //-------------------------------------------------------------------------
        private I_VisualContentHolder originalHolder;
        private  vmSingleContent content_model;
        //-------------------------------------------------------------------------
        private bool _wasUcInitalized = false;
        private Action<vmConfigContent_Barcode> _on_ok;
        #endregion ViewModel
    }
}
