/*
 * Code-behind for an Avalonia control that lists invoice line items in a phone layout. Each
 * handler reads the line item from the sender's Tag, then passes it to the invoice view model or
 * opens its product through the shared link handler.
 */
using Obnero.Ortak;
using Avalonia.Controls;
using Avalonia.Interactivity;
using AvaCommon;

namespace Is3
{
  public partial class ucFatura_DataGridSmartphone : UserControl
  {
    public ucFatura_DataGridSmartphone()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Null when DataContext is not a vmFatura.
    /// </summary>
    public VMler.vmFatura buModel => DataContext as VMler.vmFatura;

    private async void Tiklandi_Kalem_Menusu(object sender, RoutedEventArgs e)
    {
      // The button's Tag is bound to the row's line item, so this identifies which line's
      // menu opens.
      Islemler.FaturaKalemi faturaKalemi = sender.FromTag<Islemler.FaturaKalemi>();

      await buModel.Tiklandi_TekKalemMenusu(faturaKalemi);
    }

    /// <summary>
    /// Runs on a press-and-hold gesture, not a plain click.
    /// </summary>
    private async void Tiklandi_UrunAdi(object sender, Avalonia.Input.HoldingRoutedEventArgs e)
    {
      Islemler.FaturaKalemi kalem = sender.FromTag<Islemler.FaturaKalemi>();

      // A sender whose Tag holds no line item opens nothing.
      if (kalem == null)
        return;

      // Opens the product record by the line's product id.
      await _HyperlinkTiklandi.JenerikTiklama(typeof(Islemler.Urun), kalem.Id_Urun, false);
    }
  }
}
