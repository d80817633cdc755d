/*
 * Builds the row controls for two item lists in the general settings view, as data templates that
 * Avalonia calls once per item. Each row places a delete button in an auto-width column and the
 * item's display in a star column. The item reaches the row only through the inherited
 * DataContext. The delete button's Tag is bound to that item, so the click handler can tell which
 * row was pressed.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;

namespace Is3;

public partial class ucAyar_Genel : UserControl
{
    /// <summary>
    /// Each read of either property creates a new template. The lambda ignores its arguments and
    /// returns a fresh row, whose bindings resolve later against the DataContext.
    /// </summary>
    public Avalonia.Controls.Templates.IDataTemplate DevirdeSilinecekSablonu => new Avalonia.Controls.Templates.FuncDataTemplate<object>((_, _) => DevirdeSilinecekSatirOlustur());
    public Avalonia.Controls.Templates.IDataTemplate BarkodTeraziSablonu => new Avalonia.Controls.Templates.FuncDataTemplate<object>((_, _) => BarkodTeraziSatirOlustur());

    private Control DevirdeSilinecekSatirOlustur()
    {
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            }
        };

        var btnSil = new Button();
        grid.Children.Add(btnSil);
        Grid.SetColumn(btnSil, 0);
        btnSil.Margin = new Thickness(0, 0, 3, 0);
        btnSil.Content = Dil.klYazi.ToYazi(enYazilar.action_do_deleteGeneric);
        // An empty Binding targets the whole DataContext, so Tag holds the row's item itself
        // rather than one of its properties.
        btnSil.Bind(Control.TagProperty, new Binding());
        btnSil.Click += Tiklandi_DevirdeBunlariSil_RemoveSingle;

        var secici = new bskUc_SelectMultipleIds();
        grid.Children.Add(secici);
        secici.Margin = new Thickness(3, 3, 3, 3);
        Grid.SetColumn(secici, 1);
        // The pair's Key gives the search kind and its Value the found records, both one way; the
        // picker never writes a selection back to the item.
        secici.Bind(bskUc_SelectMultipleIds.ArananSheyProperty,
                    new Binding("Key") { Mode = BindingMode.OneWay });
        secici.Bind(bskUc_SelectMultipleIds.TapylanlarProperty,
                    new Binding("Value") { Mode = BindingMode.OneWay });
        // These three settings leave the picker as a read-only label list: no search box and no
        // way to remove results from it.
        secici.CanSearch = false;
        secici.IsSilebilirAramaSonucu = false;
        secici.IsAutoGuiLabel = true;

        return grid;
    }

    private Control BarkodTeraziSatirOlustur()
    {
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            }
        };

        var btnSil = new Button();
        // Without a SetColumn call, Grid places the button in column 0, the auto-width column.
        grid.Children.Add(btnSil);
        btnSil.VerticalAlignment = VerticalAlignment.Center;
        btnSil.Margin = new Thickness(3, 3, 3, 3);
        btnSil.Content = Dil.klYazi.ToYazi(enYazilar.action_do_deleteGeneric);
        // Keeps the button out of keyboard focus, so clicking or tabbing never moves focus onto
        // it.
        btnSil.Focusable = false;
        btnSil.Bind(Control.TagProperty, new Binding());
        btnSil.Click += btnBarkodTerazi_SilBirini_Click;

        var txtBaslik = new TextBlock();
        grid.Children.Add(txtBaslik);
        txtBaslik.VerticalAlignment = VerticalAlignment.Center;
        // Binds the item itself as the text, not one of its properties.
        txtBaslik.Bind(TextBlock.TextProperty, new Binding());
        Grid.SetColumn(txtBaslik, 1);

        return grid;
    }
}
