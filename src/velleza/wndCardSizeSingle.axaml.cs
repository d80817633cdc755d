/*
 * A dialog for editing a label's width and height in millimetres: on first load it copies the
 * model's values into two numeric inputs, and Tiklandi_Ok (also run by Enter) writes them back,
 * sets IsOkTiklandi and closes.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using AvaCommon;
using cyrivio;
using Is3;
using RalleLio.WPF.Controls;

using Is3.Input;

namespace velleza;

public partial class wndCardSizeSingle : MyDialogPresenter {

    /// <summary>
    /// Set only by Tiklandi_Ok, so the caller can tell a confirmed close from other closes such as
    /// Escape.
    /// </summary>
    public bool IsOkTiklandi { get; private set; }

    vmLabel modelBu;
    bool _wasUcInitalized;

    public wndCardSizeSingle() {
        InitializeComponent();
        DoCloseOnEscape = true;
        IsLightDismissEnabled = false;

        Loaded += (s, e) => {
            // Guards against a repeated Loaded overwriting the user's edits with the model values.
            if (_wasUcInitalized)
                return;
            _wasUcInitalized = true;

            // Needs modelBu set by the parameterised constructor before the dialog loads.
            num_Boyu_mm.Value  = modelBu.razmer_mm_boy;
            num_Eni_mm.Value   = modelBu.razmer_mm_en;
            IsOkTiklandi     = false;
        };

        OnKeyboardPreview = (KeyEventArgs olay) => {
            if (olay.Key == Key.Enter) {
                // Passing nulls works because the handler ignores both arguments.
                Tiklandi_Ok(null, null);
                olay.SetWasHandled(true);
            }
        }; 
    }

    public wndCardSizeSingle(vmLabel buModel) : this()
    {
        modelBu = buModel;
        DataContext = modelBu;
    }

    void Tiklandi_Ok(object sender, RoutedEventArgs e) {
        // The model is changed in place only here, so a close by Escape leaves it untouched.
        modelBu.razmer_mm_en    = num_Eni_mm.Value;
        modelBu.razmer_mm_boy   = num_Boyu_mm.Value;
        IsOkTiklandi  = true;

        Close();
    }
}
