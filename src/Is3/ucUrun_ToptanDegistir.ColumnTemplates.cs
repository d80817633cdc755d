/*
 * Builds the cell templates for a product grid: read-only views and matching editors for barcode,
 * stock quantity, wholesale price and amount, plus a delete button and a product-name link button.
 * Each factory returns a FuncDataTemplate that creates a fresh control per cell, and bindings
 * resolve against the row item as data context. Numeric columns share two helpers:
 * SayiMetniOlustur formats a value through SayiGenelCevirici for display, and
 * SayiDuzenleyiciOlustur builds a two-way NumberEditor. Editors go through HucreOlaylariniBagla,
 * so the barcode, quantity, price and amount editors get the same Loaded and KeyDown handlers.
 */
namespace Is3
{
    using System;
    using Avalonia;
    using Avalonia.Controls;
    using Avalonia.Controls.Templates;
    using Avalonia.Data;
    using Avalonia.Data.Converters;
    using Avalonia.Input;
    using Avalonia.Interactivity;
    using Avalonia.Layout;
    using Avalonia.Media;
    using Is3.Converters;
    using RalleLio.WPF.Controls;

    public partial class ucUrun_ToptanDegistir : UserControl
    {
        /// <summary>
        /// Loaded is a direct event and KeyDown bubbles, so one combined strategy lets
        /// HucreOlaylariniBagla register both with the same flags; the tunnel phase is left out, so
        /// handlers see KeyDown only on the bubble pass.
        /// </summary>
        private const RoutingStrategies DogrudanVeKabarcik = RoutingStrategies.Direct | RoutingStrategies.Bubble;

        private IDataTemplate SilButonuSablonu()
        {
            return new FuncDataTemplate<object>((_, _) =>
            {
                var button = new Button();
                button.AddHandler(Button.ClickEvent, new EventHandler<RoutedEventArgs>(Tiklandi_Sil_TekKalemi), DogrudanVeKabarcik);
                // An empty Binding puts the whole row item into Tag, so Tiklandi_Sil_TekKalemi can
                // read from the sender which row to remove.
                button.Bind(Control.TagProperty, new Binding());
                button.Classes.Add("stilButtonDelete");
                return button;
            });
        }

        private IDataTemplate BarkodSablonu()
        {
            return new FuncDataTemplate<object>((_, _) =>
            {
                var textBlock = new TextBlock();
                // One-way because this is the display-only counterpart of BarkodDuzenlemeSablonu.
                textBlock.Bind(TextBlock.TextProperty, new Binding("Barkod") { Mode = BindingMode.OneWay });
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                return textBlock;
            });
        }

        private IDataTemplate BarkodDuzenlemeSablonu()
        {
            return new FuncDataTemplate<object>((_, _) =>
            {
                var textBox = new TextBox();
                // Two-way so text typed into the cell is written back to the row's Barkod.
                textBox.Bind(TextBox.TextProperty, new Binding("Barkod") { Mode = BindingMode.TwoWay });
                textBox.VerticalAlignment = VerticalAlignment.Center;
                textBox.HorizontalAlignment = HorizontalAlignment.Stretch;
                textBox.Classes.Add("clearButton");
                HucreOlaylariniBagla(textBox);
                return textBox;
            });
        }

        private IDataTemplate UrunLinkiSablonu()
        {
            return new FuncDataTemplate<object>((_, _) =>
            {
                var button = new Button();
                button.Classes.Add("aishhyperlink");
                button.HorizontalAlignment = HorizontalAlignment.Left;
                button.VerticalAlignment = VerticalAlignment.Center;
                button.AddHandler(Button.ClickEvent, new EventHandler<RoutedEventArgs>(OnUrun_Link), DogrudanVeKabarcik);
                // Tag carries the row item for OnUrun_Link, while the button text comes from the
                // row's Adi.
                button.Bind(Control.TagProperty, new Binding());
                button.Bind(ContentControl.ContentProperty, new Binding("Adi"));
                return button;
            });
        }

        private IDataTemplate MiktarSablonu()
        {
            return new FuncDataTemplate<object>((_, _) =>
            {
                var textBlock = new TextBlock();
                textBlock.Bind(TextBlock.TextProperty, new Binding("Stok_Miktari") { Mode = BindingMode.OneWay });
                textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                textBlock.Margin = new Thickness(3, 0, 3, 0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                return textBlock;
            });
        }

        private IDataTemplate MiktarDuzenlemeSablonu()
        {
            // Zero decimal places limits stock quantity editing to whole numbers, unlike the four
            // places used for price and amount.
            return new FuncDataTemplate<object>((_, _) => SayiDuzenleyiciOlustur("Stok_Miktari", 0));
        }

        private IDataTemplate ToptanFiyatSablonu()
        {
            return new FuncDataTemplate<object>((_, _) => SayiMetniOlustur("ToptanFiyat"));
        }

        private IDataTemplate ToptanFiyatDuzenlemeSablonu()
        {
            return new FuncDataTemplate<object>((_, _) => SayiDuzenleyiciOlustur("ToptanFiyat", 4));
        }

        private IDataTemplate TutarSablonu()
        {
            return new FuncDataTemplate<object>((_, _) => SayiMetniOlustur("Tutar"));
        }

        private IDataTemplate TutarDuzenlemeSablonu()
        {
            return new FuncDataTemplate<object>((_, _) => SayiDuzenleyiciOlustur("Tutar", 4));
        }

        private TextBlock SayiMetniOlustur(string yol)
        {
            var textBlock = new TextBlock();
            var binding = new Binding(yol)
            {
                Mode = BindingMode.OneWay,
                Converter = (IValueConverter)new SayiGenelCevirici().ProvideValue(null),
            };
            textBlock.Bind(TextBlock.TextProperty, binding);
            textBlock.Margin = new Thickness(3, 0, 3, 0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.TextAlignment = TextAlignment.Right;
            textBlock.HorizontalAlignment = HorizontalAlignment.Right;
            return textBlock;
        }

        private NumberEditor SayiDuzenleyiciOlustur(string yol, int ondalikBasamak)
        {
            var numberEditor = new NumberEditor();
            // A lower bound of zero keeps the editor from producing negative quantities, prices or
            // amounts.
            numberEditor.Minimum = 0m;
            numberEditor.DecimalPlaces = ondalikBasamak;
            HucreOlaylariniBagla(numberEditor);
            // Two-way so the edited number flows back into the property named by yol on the row
            // item.
            numberEditor.Bind(NumberEditor.ValueProperty, new Binding(yol) { Mode = BindingMode.TwoWay });
            return numberEditor;
        }

        private void HucreOlaylariniBagla(Control control)
        {
            // Both handlers are the class's own grid-cell handlers, so any editor passed here
            // behaves like the other editable cells on load and key press.
            control.AddHandler(Control.LoadedEvent, new EventHandler<RoutedEventArgs>(txtBoxInDataGrid_Loaded), DogrudanVeKabarcik);
            control.AddHandler(InputElement.KeyDownEvent, new EventHandler<KeyEventArgs>(txtBoxInDataGrid_PreviewKeyDown), DogrudanVeKabarcik);
        }
    }
}
