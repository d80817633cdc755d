/*
 * Builds, in code, the item templates for two lists in this control: condition rows laid out in a
 * horizontal wrap panel, and product rows with a quantity editor. Every button binds its Tag to
 * the row's data item, so the click handlers can tell from the sender which item was clicked. The
 * rows keep no state of their own and reach their data only through bindings.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Converters;
using System;
using RalleLio.WPF.Controls;

namespace Is3;

public partial class ucPromoGenel : UserControl
{
    /// <summary>
    /// Items-panel template that wraps condition rows onto new lines when the horizontal space runs
    /// out.
    /// </summary>
    public ITemplate<Panel?> ShertPaneliSablonu { get; } =
        new FuncTemplate<Panel?>(() => new WrapPanel { Orientation = Orientation.Horizontal });

    /// <summary>
    /// Each read of this property returns a new template, and that template builds a fresh row for
    /// every item it renders.
    /// </summary>
    public IDataTemplate ShertSablonu => new FuncDataTemplate<object>((_, _) => ShertOlustur());

    public IDataTemplate UrunShertiSablonu => new FuncDataTemplate<object>((_, _) => UrunShertiOlustur());

    private Control ShertOlustur()
    {
        var grid = new TorrizoHorizontalGrid();

        var ayirButonu = new Button { Margin = new Thickness(3, 3, 3, 3) };
        grid.Children.Add(ayirButonu);
        // A Binding with no path binds to the DataContext itself, so Tag holds the whole row item.
        ayirButonu.Bind(Control.TagProperty, new Binding());
        ayirButonu.Click += TiklandiShert_Ayir;
        ayirButonu.Classes.Add("stilButtonDelete");

        var shertButonu = new Button { Margin = new Thickness(3, 3, 3, 3) };
        grid.Children.Add(shertButonu);
        shertButonu.Bind(Control.TagProperty, new Binding());
        shertButonu.Bind(ContentControl.ContentProperty, new Binding("sluj_adi") { Mode = BindingMode.OneWay });
        shertButonu.Click += TiklandiShert;

        var ekleButonu = new Button { Margin = new Thickness(3, 3, 3, 3) };
        grid.Children.Add(ekleButonu);
        ekleButonu.Bind(Control.TagProperty, new Binding());
        ekleButonu.Classes.Add("stilButtonSearch");
        ekleButonu.Content = Obnero.Ortak.OrtElz.PLUS;
        ekleButonu.Click += TiklandiShert_EkleBundanSonraya;

        var operandButonu = new Button { Margin = new Thickness(3, 3, 3, 3) };
        grid.Children.Add(operandButonu);
        // The brush comes from a static Source rather than the data item, so every operand button
        // uses the same red background.
        operandButonu.Bind(TemplatedControl.BackgroundProperty, new Binding { Source = RenkCevirici.BrRed });
        operandButonu.Bind(Control.TagProperty, new Binding());
        operandButonu.Bind(ContentControl.ContentProperty, new Binding("sluj_logicalOperandSonrakiyle") { Mode = BindingMode.OneWay });
        operandButonu.Click += TiklandiShert_LogicalOperandSuffix;
        // The operator button is shown only while the item reports that an and/or suffix applies.
        operandButonu.Bind(Visual.IsVisibleProperty, new Binding("sluj_isVisibleAndOrSuffix") { Mode = BindingMode.OneWay });

        return grid;
    }

    private Control UrunShertiOlustur()
    {
        // Columns: delete button and quantity editor take their natural width, and the product
        // name fills the rest.
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("Auto,Auto,*"),
            Margin = new Thickness(0, 0, 0, 3)
        };

        var silButonu = new Button();
        grid.Children.Add(silButonu);
        Grid.SetColumn(silButonu, 0);
        silButonu.Margin = new Thickness(0, 0, 3, 0);
        silButonu.VerticalAlignment = VerticalAlignment.Center;
        silButonu.Classes.Add("stilButtonDelete");
        silButonu.Bind(Control.TagProperty, new Binding());
        silButonu.Click += Tiklandi_Sil_UrunBirini_Sherti;

        var miktarEditoru = new NumberEditor();
        grid.Children.Add(miktarEditoru);
        miktarEditoru.Width = 70;
        Grid.SetColumn(miktarEditoru, 1);
        miktarEditoru.Margin = new Thickness(3, 0, 3, 0);
        // The TwoWay binding writes edits back to the item's Value, which cannot go below 0 and
        // has at most 4 decimal places.
        miktarEditoru.Bind(NumberEditor.ValueProperty, new Binding("Value") { Mode = BindingMode.TwoWay });
        miktarEditoru.Minimum = 0m;
        miktarEditoru.DecimalPlaces = 4;

        var urunAdi = new TextBlock();
        grid.Children.Add(urunAdi);
        urunAdi.VerticalAlignment = VerticalAlignment.Center;
        urunAdi.TextWrapping = TextWrapping.Wrap;
        Grid.SetColumn(urunAdi, 2);
        // The name text comes from the item's Key, passed through the converter that
        // UrunAdiCevirici returns from ProvideValue.
        urunAdi.Bind(TextBlock.TextProperty, new Binding("Key")
        {
            Converter = (IValueConverter)new UrunAdiCevirici().ProvideValue(null!)
        });

        return grid;
    }
}
