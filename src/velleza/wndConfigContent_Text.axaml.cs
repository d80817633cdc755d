/*
 * Runs a dialog that edits a text content's settings through a vmConfigContent_Text model. The
 * two-argument constructor stores the content holder, its vmSingleContent and an OK callback. On
 * the first Loaded event the dialog builds the model from these, fills it from the content's
 * arbitrary_props and binds it as DataContext. Three tap handlers let the user pick a system font,
 * a built-in font or an uploaded font file, and each one sets both the family name and the font
 * source on the model. OK, or the period key, passes the model to the callback, sets WasOkPressed
 * and closes the dialog.
 */
using Is3.Input;
using AvaCommon;
using cyrivio;
using cyrivio.Helpers;
using velleza.Fonts;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3;
using System;
using System.Collections.Generic;
using UtilsTorrizo;
using Evletec;

namespace velleza
{
    public partial class wndConfigContent_Text : MyDialogPresenter
    {
        private vmConfigContent_Text modelBu;
        private I_VisualContentHolder originalHolder;
        private vmSingleContent content_model;
        /// <summary>
        /// Set on the first Loaded so the model is built only once, even if Loaded fires again.
        /// </summary>
        private bool _wasUcInitalized = false;
        private Action<vmConfigContent_Text> _on_ok;
        public bool WasOkPressed { get; private set; } = false;

        internal wndConfigContent_Text()
        {           
            this.InitializeComponent();

            DoCloseOnEscape = true;
            AllowManualResizing = false;
            IsLightDismissEnabled = false;

            // Reads content_model and originalHolder, which only the two-argument constructor
            // assigns, so they must be set before the dialog loads.
            Loaded += async (s, e) =>
            {
                if (_wasUcInitalized)
                    return;
                _wasUcInitalized = true;
                modelBu = new vmConfigContent_Text(content_model,originalHolder);
                // Change notification is off while fromDictionary copies arbitrary_props into the
                // model. It is turned back on before the model becomes the DataContext.
                modelBu.doDisableChangeNotification = true;
                vmConfigContent_Text.fromDictionary(content_model.arbitrary_props, modelBu);
                modelBu.doDisableChangeNotification = false;
                DataContext = modelBu;
            };

            OnKeyboardPreview = (olay) =>
            {
                // The period key works as a keyboard shortcut for OK. The event is then marked
                // handled.
                if (olay.Key == Is3.Input.Key.OemPeriod)
                {
                    Tiklandi_OK(null, null);
                    olay.SetWasHandled(true);
                }
            };
        }

        /// <summary>
        /// Runs the parameterless setup first. content_model is null when the holder's DataContext
        /// is not a vmSingleContent.
        /// </summary>
        internal wndConfigContent_Text(I_VisualContentHolder bundan,Action<vmConfigContent_Text> on_ok):
            this()
        {
            InitializeComponent();
            _on_ok = on_ok;
            this.originalHolder = bundan;
            content_model = bundan.DataContext as vmSingleContent;
        }

        private void Tiklandi_OK(object sender, RoutedEventArgs e)
        {
            // The callback gets the model before WasOkPressed is set and before the dialog closes.
            _on_ok?.Invoke(modelBu);
            WasOkPressed = true;
            Close();
        }

        private async void Tapped_FontSystem(object sender, Avalonia.Input.TappedEventArgs e)
        {
            // The picker receives the current family name. The model changes only when the picker
            // reports a result, so cancelling leaves both font fields unchanged.
            var wnd = new wndSelectFromUniformGrid(modelBu.lstSystemFontFamilyNames, modelBu.FontAilesi, 3);
            await wnd.ShowDialog(null);

            if (wnd.HasResult)
            {
                modelBu.FontAilesi = wnd.Result;
                // The source is stored together with the family name, so the model knows which
                // list the name came from.
                modelBu.font_source = enFontSource.system.Degeri();
            }
        }

        private async void Tapped_FontBuiltIn(object sender, Avalonia.Input.TappedEventArgs e)
        {
            var wnd = new wndSelectFromUniformGrid(modelBu.lstBuiltInFontFamilyNames, modelBu.FontAilesi, 3);
            await wnd.ShowDialog(null);

            if (wnd.HasResult)
            {
                modelBu.FontAilesi = wnd.Result;
                modelBu.font_source = enFontSource.built_in.Degeri();
            }
        }

        private async void Tapped_FontCustom(object sender, Avalonia.Input.TappedEventArgs e)
        {
            // One filter entry whose label comes from the UI texts and which allows the TTF and
            // OTF extensions.
            var ext = new System.Collections.Generic.List<PairTorrizo<string, List<string>>>
        {
            new PairTorrizo<string, List<string>>(
                    HelperUi.ToYazi(enTorrizoWriting.extension_filter_font),
                new List<string> {
                    ConstantsTorrizo.Extn.EXTEN_FONT_TTF,
                    ConstantsTorrizo.Extn.EXTEN_FONT_OTF
                }
            )
        };

            var rslt = await AvaCommon.ExtnFile.VerDosyaAdini_OpenIcin_Generic(
                TopLevel.GetTopLevel(this),
                ext);

            // A null result means no file was chosen, and nothing changes.
            if (rslt is null)
                return;

            try
            {
                var stream = await rslt.OpenReadAsync();
                // The same stream is later passed to IngestCustomFont.
                var metadata = HelperFont.fnLightInspectFont(stream);

                // --- 1. Validation: Gatekeeping ---
                if (metadata == null || string.IsNullOrWhiteSpace(metadata.FamilyName))
                {
                    await HelperUi.isHaltProcessingNeeded(ProcRsltTorrizo.fnError(
                        "Invalid Font. The uploaded file is not a supported TrueType or OpenType font."));
                    return;
                }

                string uploadedFamilyName = metadata.FamilyName;

                // --- 2. Duplicate Check ---
                var substitute = HelperFont.fnMyFontName(uploadedFamilyName);
                // Any substitute other than Fallback means a built-in match exists, so the upload
                // is refused and the model is left as it was.
                if (substitute.Key != HelperFont.enFontSubstitute.Fallback)
                {
                    await HelperUi.isHaltProcessingNeeded(ProcRsltTorrizo.fnError(
                        $"Built-in Font Available. The designer already includes an optimized, compatible version ({substitute.Value}). Using built-in font instead."));
                    return;
                }

                // --- 3. License Validation ---
                var licenseCheck = HelperFont.IsPermissiveLicense(metadata);
                // A failed license check stops the upload and shows the check's full error text.
                if (licenseCheck.IsFailure)
                {
                    await HelperUi.isHaltProcessingNeeded(ProcRsltTorrizo.fnError(
                        $"Unsupported Font License '{metadata.FamilyName}' cannot be uploaded".Anx_NL().Anx_NL()
                        + HelperUi.doGet_FullErrorMessage(licenseCheck).Anx_NL().Anx_NL()
                        + "To keep shared labels fully portable and compliant, only open-source fonts (SIL OFL, Apache 2.0, MIT) are supported."));
                    return;
                }

                // --- 4. Ingestion ---
                uploadedFamilyName = LabelFontManager.Current.IngestCustomFont(stream);

                // The model takes the family name returned by ingestion, which can differ from
                // metadata.FamilyName. It is updated only when that name is non-empty.
                if (!string.IsNullOrEmpty(uploadedFamilyName))
                {
                    modelBu.FontAilesi = uploadedFamilyName;
                    modelBu.font_source = enFontSource.custom_upload.Degeri();
                }
            }
            catch (Exception ex)
            {
                // An exception from opening, inspecting or ingesting the file is shown as an error
                // instead of escaping the async void handler.
                await HelperUi.isHaltProcessingNeeded(ProcRsltTorrizo.fnError(ex));
            }
        }
    }
}
