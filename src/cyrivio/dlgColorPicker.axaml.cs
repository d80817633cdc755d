/*
 * Color-picking dialog that binds a view model to its grid, sets the selection from clicked
 * swatches and, on OK, hands the selected color to a callback supplied at construction.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using cyrivio.Helpers;
using Avalonia.Input;
using System;

namespace cyrivio
{
    public partial class dlgColorPicker : MyDialogPresenter
    {
        private vmColorPicker buModel;
        private Action<Color?> onOkTiklandi;

        public dlgColorPicker()
        {
            InitializeComponent();

            base.DoCloseOnEscape= true;
            base.IsLightDismissEnabled= true;
            base.AllowManualResizing= false;

            // Opens where the pointer was last released, or returns null when no release position
            // is recorded.
            base.DesiredStartupLocation = () =>
            {
                var lkor = DlgUtils.LastPointerReleasedCoordinates;
                if (lkor != null)
                {
                    return lkor.Value.Position;
                }
                return null;
            };

            buModel = new vmColorPicker();
            myGridContainer.DataContext = buModel;
        }

        /// <summary>
        /// Chains to the parameterless constructor first so that buModel exists before
        /// SelectedColor is assigned.
        /// </summary>
        public dlgColorPicker(Color? initialColor, Action<Color?> OnConfirmation) : this()
        {
            buModel.SelectedColor = initialColor;
            onOkTiklandi = OnConfirmation;
        }        

        private void TiklandiKnownRenk(object sender, PointerPressedEventArgs e)
        {
            if(sender is Control elm)
            {
                // Clicks on controls whose Tag is not a Color leave the selection unchanged.
                if(elm.Tag is Color clr)
                {
                    buModel.SelectedColor = clr;
                }
            }
        }

        private void TiklandiOK(object? sender, RoutedEventArgs e)
        {
            // Closes before invoking the callback, which may receive null; with the parameterless
            // constructor no callback exists and OK only closes.
            this.Close();
            onOkTiklandi?.Invoke(buModel.SelectedColor);
            return;
        }
    }
}
