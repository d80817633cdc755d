/*
 * Dialog for editing a shape content: the holder constructor stores the holder and its view model,
 * the first Loaded builds and binds vmConfigContent_Shape from them, and OK or Enter hands that
 * model to the callback and closes.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Threading;
using cyrivio;
using Is3;
using System.Windows.Input;


namespace velleza;

public partial class wndConfigContent_Shape : MyDialogPresenter
{
  vmConfigContent_Shape modelBu;
  I_VisualContentHolder originalHolder;
  vmSingleContent content_model;

  public bool WasOkPressed { get; private set; } = false;


  bool _wasUcInitalized = false;

  internal wndConfigContent_Shape()
  {
    InitializeComponent();
    DoCloseOnEscape = true;
    AllowManualResizing = false;
    IsLightDismissEnabled = false;

    this.Loaded += async (s, e) =>
    {
      // Loaded can run again, so the flag keeps the bound model from being rebuilt and losing
      // edits.
      if (_wasUcInitalized)
        return;
      _wasUcInitalized = true;

      modelBu = new vmConfigContent_Shape(content_model, originalHolder);

      DataContext = modelBu;
    };

    OnKeyboardPreview = (olay) =>
    {
      if (olay.Key == Is3.Input.Key.Enter)
      {
        // Null arguments are fine because Tiklandi_OK ignores both.
        Tiklandi_OK(null, null);

        olay.SetWasHandled(true);
      }
    };
  }


  System.Action<vmConfigContent_Shape>? _on_ok;

  internal wndConfigContent_Shape(I_VisualContentHolder bundan, System.Action<vmConfigContent_Shape>? on_ok)
    : this()
  {
    InitializeComponent();
    _on_ok = on_ok;
    originalHolder = bundan;
    // Stays null when the holder's DataContext is not a vmSingleContent.
    content_model = bundan.DataContext as vmSingleContent;
  }



  private void Tiklandi_OK(object sender, RoutedEventArgs e)
  {
    _on_ok?.Invoke(modelBu);
    WasOkPressed = true;
    Close();
  }

}
