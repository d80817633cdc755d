/*
 * Lets the user edit seven font sizes on an object obtained from OrtElzNonStatic.fn_make_a_copy,
 * which is bound as the view's DataContext. Tiklandi_Save checks that every size lies between 8
 * and 100, copies the values onto the shared Instance, applies the normal text size globally and
 * serializes. Tiklandi_Defaults refills the working object from a newly constructed one.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using LANTAFEN;
using cyrivio;

namespace Is3;

public partial class bskWnd_AppFontSizes : MyDialogPresenter
{
    /// <summary>
    /// Working object edited through bindings; Save reads it and Defaults writes into it.
    /// </summary>
    private Islemler.OrtElzNonStatic model;

    public bskWnd_AppFontSizes()
    {
        InitializeComponent(true);

        model = Islemler.OrtElzNonStatic.fn_make_a_copy();
        DataContext = model;
        base.DoCloseOnEscape = true;
        // Pressing Return runs the same save path as the button and marks the key as handled.
        base.OnKeyboardPreview = olay =>
                                 {
                                     if (olay.Key == Input.Key.Return)
                                     {
                                         Tiklandi_Save(null, null);
                                         olay.SetWasHandled(true);
                                     }
                                 };
    }

    private void Tiklandi_Defaults(object? sender, RoutedEventArgs e)
    {
        // A fresh instance supplies the default values; only the seven font fields are copied, so
        // other members of model keep their values.
        Islemler.OrtElzNonStatic tmp = new Islemler.OrtElzNonStatic();

        model.FontSize_FaturaLineItems = tmp.FontSize_FaturaLineItems;
        model.FontSize_NormalText      = tmp.FontSize_NormalText;
        model.FontSize_Heading0        = tmp.FontSize_Heading0;
        model.FontSize_Heading1        = tmp.FontSize_Heading1;
        model.FontSize_Heading2        = tmp.FontSize_Heading2;
        model.FontSize_Heading3        = tmp.FontSize_Heading3;
        model.FontSize_Heading4        = tmp.FontSize_Heading4;
    }

    private void Tiklandi_Save(object? sender, RoutedEventArgs e)
    {
        // Any size below 8 makes the method return silently, so nothing is saved; for example,
        // Heading2 = 7 stops here.
        if (model.FontSize_NormalText   < 8 ||
            model.FontSize_Heading0     < 8 ||
            model.FontSize_FaturaLineItems     < 8 ||
            model.FontSize_Heading1     < 8 ||
            model.FontSize_Heading2     < 8 ||
            model.FontSize_Heading3     < 8 ||
            model.FontSize_Heading4     < 8)
            return;

        if (model.FontSize_NormalText   > 100 ||
            model.FontSize_Heading0     > 100 ||
            model.FontSize_FaturaLineItems     > 100 ||
            model.FontSize_Heading1     > 100 ||
            model.FontSize_Heading2     > 100 ||
            model.FontSize_Heading3     > 100 ||
            model.FontSize_Heading4     > 100)
            return;

        // Values are written onto the shared Instance, not onto model.
        Islemler.OrtElzNonStatic tmp = Islemler.OrtElzNonStatic.Instance;

        tmp.FontSize_FaturaLineItems = model.FontSize_FaturaLineItems;
        tmp.FontSize_NormalText      = model.FontSize_NormalText;
        tmp.FontSize_Heading0        = model.FontSize_Heading0;
        tmp.FontSize_Heading1        = model.FontSize_Heading1;
        tmp.FontSize_Heading2        = model.FontSize_Heading2;
        tmp.FontSize_Heading3        = model.FontSize_Heading3;
        tmp.FontSize_Heading4        = model.FontSize_Heading4;

        // Only the normal text size is applied globally; the other sizes are only stored and then
        // serialized.
        UiUtils.fnSetGlobalFontSize(Islemler.OrtElzNonStatic.Instance.FontSize_NormalText);
        Islemler.OrtElzNonStatic.fn_sluj_doSerialize();
    }

}
