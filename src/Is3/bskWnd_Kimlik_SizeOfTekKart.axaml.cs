/*
 * Dialog for editing a vmKimlik's width and height in millimetres through two numeric fields. The
 * fields are filled from the model on first load, and the model changes only when the user
 * confirms with OK or Return. Callers read IsOkTiklandi after the dialog closes to tell a confirm
 * from a cancel.
 */
using cyrivio;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.VMler;
using Is3.Converters;
using Is3.Islemler;

namespace Is3
{
    public partial class bskWnd_Kimlik_SizeOfTekKart : MyDialogPresenter
    {
        public bool IsOkTiklandi { get; private set; }
        private vmKimlik modelBu;
        private bool _wasUcInitalized;
        public bskWnd_Kimlik_SizeOfTekKart()
        {
            InitializeComponent();
            DoCloseOnEscape = true;
            this.Loaded += delegate
            {
                // Loaded can fire again, and without this guard a second load would overwrite the
                // user's unsaved edits with the model's values.
                if (_wasUcInitalized)
                    return;

                _wasUcInitalized = true;

                num_Boyu_mm.Value = modelBu.razmer_mm_boy;
                num_Eni_mm.Value = modelBu.razmer_mm_en;


                IsOkTiklandi = false;
            };


            OnKeyboardPreview = (olay) =>
            {
                if (olay.Key == Is3.Input.Key.Return)
                {
                    // Return takes the same path as the OK button, so the model is written and the
                    // dialog closes.
                    Tiklandi_Ok(null, null);
                    olay.SetWasHandled(true);
                }
            };
        }

        /// <summary>
        /// Chaining to this() wires the Loaded and key handlers first, and the model is assigned
        /// before Loaded can read it.
        /// </summary>
        public bskWnd_Kimlik_SizeOfTekKart(vmKimlik buModel) : this()
        {
            modelBu = buModel;


            DataContext = modelBu;



        }

        private void Tiklandi_Ok(object sender, RoutedEventArgs e)
        {


            // The model is written only here, so closing with Escape leaves it unchanged and
            // IsOkTiklandi false.
            modelBu.razmer_mm_en = num_Eni_mm.Value;
            modelBu.razmer_mm_boy = num_Boyu_mm.Value;

            IsOkTiklandi = true;
            Close();



        }

    }
}
