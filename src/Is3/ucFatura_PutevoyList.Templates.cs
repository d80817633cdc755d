/*
 * Builds in code the cell controls for the invoice row list: a menu button, a row number, a detail
 * block and a promo cell. Each cell takes its row item as DataContext, and the clickable parts
 * bind Tag to that item so click handlers elsewhere in the partial class can tell which row raised
 * the event. Localized tooltip and watermark texts go through SetTranslated, which accepts either
 * a binding or a plain value from the translation extension.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Converters;
using Is3.Islemler;

namespace Is3
{
    public partial class ucFatura_PutevoyList : BaseUserControl
    {
        private Control BuildMenuButtonCell()
        {
            var button = new Button();
            button.Classes.Add("stilButtonSearch");
            // Not focusable, so clicking the menu does not take keyboard focus from the row being
            // edited.
            button.Focusable = false;
            button.Content = IkonFont.ep_menu;
            // An empty Binding targets the DataContext itself, so Tag holds the row item and the
            // handler can recover the row from the sender.
            button.Bind(Control.TagProperty, new Binding());
            button.Click += TiklandiTekMustMenusu;
            button.VerticalAlignment = VerticalAlignment.Center;
            button.HorizontalAlignment = HorizontalAlignment.Center;
            return button;
        }

        private Control BuildSiraNoCell()
        {
            var text = new TextBlock();
            text.FontWeight = FontWeight.Bold;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.TextWrapping = TextWrapping.Wrap;
            // OneWay because the row number is only displayed, never edited here.
            text.Bind(TextBlock.TextProperty, new Binding("SiraNo", BindingMode.OneWay));
            return text;
        }

        private Control BuildDetailCell(IServiceProvider services)
        {
            var root = new Grid();
            // Three auto-height rows: the customer selector in row 0, the out-of-order closing
            // control in row 1, and the subtype button with the note box in row 2.
            root.RowDefinitions = new RowDefinitions("Auto,Auto,Auto");
            root.Margin = new Thickness(3);

            var bottomRow = new Grid();
            root.Children.Add(bottomRow);
            // The note box has no SetColumn call, so it sits in column 0 and takes the remaining
            // width, while the 35-pixel subtype button fills the Auto column 1.
            bottomRow.ColumnDefinitions = new ColumnDefinitions("*,Auto");
            Grid.SetRow(bottomRow, 2);

            var subTypeButton = new Button();
            bottomRow.Children.Add(subTypeButton);
            Grid.SetColumn(subTypeButton, 1);
            subTypeButton.Height = 35;
            subTypeButton.Width = 35;
            subTypeButton.Bind(Control.TagProperty, new Binding());
            subTypeButton.Click += Tiklandi_SubType;
            SetTranslated(subTypeButton, ToolTip.TipProperty, enYazilar.common_subtype, services);
            subTypeButton.Classes.Add("stilButtonAccent");
            subTypeButton.Bind(ContentControl.ContentProperty, new Binding("subType", BindingMode.OneWay));

            var noteBox = new TextBox();
            bottomRow.Children.Add(noteBox);
            // Setting Source makes the binding take the brush object itself rather than a property
            // of the row.
            noteBox.Bind(TextBox.ForegroundProperty, new Binding { Source = RenkCevirici.BrRed });
            noteBox.Margin = new Thickness(0, 3, 0, 0);
            noteBox.TextWrapping = TextWrapping.Wrap;
            noteBox.VerticalAlignment = VerticalAlignment.Center;
            SetTranslated(noteBox, TextBox.WatermarkProperty, enYazilar.common_noteSingular_generally, services);
            noteBox.UseFloatingWatermark = true;
            noteBox.Classes.Add("clearButton");
            // TwoWay writes typed notes straight back to the row's BellikGaralamadanGelen
            // property.
            noteBox.Bind(TextBox.TextProperty, new Binding("BellikGaralamadanGelen", BindingMode.TwoWay));

            var outOfOrderClosing = new bskUc_Fat_OutOfOrderClosing();
            root.Children.Add(outOfOrderClosing);
            Grid.SetRow(outOfOrderClosing, 1);
            outOfOrderClosing.Margin = new Thickness(0, 3, 0, 0);

            var customerSelector = new bskUc_SelectSingleId();
            root.Children.Add(customerSelector);
            customerSelector.ArananShey = neAraniyor.Musteri;
            // TwoWay so choosing a customer writes its id back to the row's mustId, and a changed
            // mustId updates the selector.
            customerSelector.Bind(bskUc_SelectSingleId.TapylanProperty, new Binding("mustId", BindingMode.TwoWay));
            Grid.SetRow(customerSelector, 0);
            customerSelector.CanUndefineTheId = false;
            customerSelector.SearchByMode = enSearchByMode.None;
            customerSelector.CanDelete = false;

            return root;
        }

        private Control BuildPromoCell()
        {
            var grid = new Grid();
            grid.VerticalAlignment = VerticalAlignment.Stretch;
            grid.HorizontalAlignment = HorizontalAlignment.Stretch;
            // PointerPressed on the grid makes the whole cell, not only the text, react to a
            // press.
            grid.PointerPressed += Tiklandi_ManualPromo;
            grid.Bind(Control.TagProperty, new Binding());
            // A panel with no background is not hit-tested in its empty areas, so the transparent
            // brush lets presses anywhere in the cell reach the handler.
            grid.Bind(Panel.BackgroundProperty, new Binding { Source = RenkCevirici.BrTransparent });

            var text = new TextBlock();
            grid.Children.Add(text);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Bind(TextBlock.TextProperty, new Binding("isVarPromo", BindingMode.OneWay));

            return grid;
        }

        private static void SetTranslated(AvaloniaObject target, AvaloniaProperty property, enYazilar key, IServiceProvider services)
        {
            // The extension may return a binding, which must be attached with Bind so the target
            // follows it; any other result is a fixed value set once with SetValue.
            object value = new TranslateExtension(key).ProvideValue(services);
            if (value is IBinding binding)
                target.Bind(property, binding);
            else
                target.SetValue(property, value);
        }
    }
}
