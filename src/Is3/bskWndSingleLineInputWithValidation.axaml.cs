/*
 * Shows a modal one-line prompt, in plain-text or password mode, and keeps the confirmed text in
 * my_Netije. The constructor chooses which input is visible and focused. The Return key and the OK
 * button both go through Tiklandi_OK. When my_fnValidate is set, its result passes through
 * isHaltProcessingNeeded, and the dialog stays open if that returns true. Closing by Escape leaves
 * my_Netije null.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using Is3.Input;
using Obnero.Ortak;
using Avalonia.Input;
using static Obnero.Ortak.UzantilarOrtak;
using cyrivio;

namespace Is3;

public partial class bskWndSingleLineInputWithValidation : MyDialogPresenter
{
    bool isPasswordPrompt;
    public string my_Netije { get; private set; }
    public Func<string, _IslemSonucu> my_fnValidate { get; set; }

    /// <summary>
    /// Opens a plain-text prompt with no initial text.
    /// </summary>
    public bskWndSingleLineInputWithValidation() : this(null, false)
    {
    }

    public bskWndSingleLineInputWithValidation(string initialData, bool IsPasswordPrompt)
    {
        InitializeComponent();
        this.DoCloseOnEscape = true;
        this.my_Netije = null;
        this.my_fnValidate = null;
        this.isPasswordPrompt = IsPasswordPrompt;

        // In password mode the text box is hidden and ignored, and the password box starts empty.
        this.txtGirdi.Text = initialData;
        this.txtGirdi.IsVisible = !IsPasswordPrompt;
        this.txtPassword.IsVisible = IsPasswordPrompt;

        this.Loaded += (x, y) =>
        {
            if (isPasswordPrompt)
                this.txtPassword.Focus();
            else
            {
                this.txtGirdi.Focus();
                // Prefilled text is selected so that typing replaces it. An empty box is left as
                // is.
                if (txtGirdi.Text.SafeString() != OrtElz.BOSH)
                    this.txtGirdi.SelectAll();
            }
        };

        this.OnKeyboardPreview = (olay) =>
        {
            if (olay.Key == global::Is3.Input.Key.Return)
            {
                // Tiklandi_OK ignores its arguments, so nulls are passed. Marking the key handled
                // stops Return from being processed further.
                Tiklandi_OK(null, null);
                olay.SetWasHandled(true);
            }
        };
    }

    private async void Tiklandi_OK(object sender, RoutedEventArgs e)
    {
        string girdi = this.txtGirdi.Text.SafeString();
        if (isPasswordPrompt) girdi = this.txtPassword.Text.SafeString();

        if (my_fnValidate != null)
        {
            bool bool_hata = await isHaltProcessingNeeded(my_fnValidate(girdi), true);
            // A failed validation returns early, leaving my_Netije unset so the user can correct
            // the input.
            if (bool_hata) return;

            my_Netije = girdi;
            this.Close();
        }
        else
        {
            my_Netije = girdi;
            this.Close();
        }
    }
}
