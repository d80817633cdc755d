/*
 * Edits a vmKimlik's Kagyz on a deep JSON copy held as DataContext, so closing without OK leaves
 * the original untouched. OK, by button or Return, validates the copy, assigns it back and closes.
 * The standard-size picker writes its choice into the copy only.
 */
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using cyrivio;

namespace Is3
{
    public class bskWnd_Kimlik_PaperSettings : MyDialogPresenter
    {
        private vmKimlik modelBu;

        public bskWnd_Kimlik_PaperSettings()
        {
            InitializeComponent(true);
            DoCloseOnEscape = true;
            OnKeyboardPreview = olay =>
            {
                if (olay.Key == Is3.Input.Key.Return)
                {
                    Tiklandi_Ok(null, null);
                    olay.SetWasHandled(true);
                }
            };
        }

        /// <summary>
        /// Chaining to this() loads the XAML and key handling before the copy becomes DataContext.
        /// </summary>
        public bskWnd_Kimlik_PaperSettings(vmKimlik buVm) : this()
        {
            modelBu = buVm;
            DataContext = HelperJson.DerinKopyaJson<vmKimlik_Ayr_Kagyz>(buVm.Kagyz);
        }

        private async void Tiklandi_Ok(object sender, RoutedEventArgs e)
        {
            vmKimlik_Ayr_Kagyz grkMdl = DataContext as vmKimlik_Ayr_Kagyz;
            if (await UzantilarOrtak.isHaltProcessingNeeded(vmKimlik_Ayr_Kagyz.ValidatePageSettings(grkMdl), true))
            {
                return;
            }
            // Hands over the edited copy itself rather than copying its fields.
            modelBu.Kagyz = grkMdl;
            Close();
        }

        private async void Tiklandi_Select_StandardSize(object sender, RoutedEventArgs e)
        {
            vmKimlik_Ayr_Kagyz grkMdl = DataContext as vmKimlik_Ayr_Kagyz;
            var secilen = await Helper_Arama.fnBasitArama_ValsGeneric(velleza.TiplerCols.lstStandardPageSizes, bir => bir.Key, null, null);
            // A null result leaves both sizes as they were; otherwise the chosen Value's Key goes
            // to mm_en and its Value to mm_boy.
            OrtElz.DoIfNotNull(secilen, gelen =>
            {
                grkMdl.mm_en = gelen.Value.Key;
                grkMdl.mm_boy = gelen.Value.Value;
            });
        }

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
        }
    }
}
