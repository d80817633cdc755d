/*
 * Builds each product-list row in code: a delete button, a numeric editor and a wrapping name
 * label in three grid columns, with the last column taking the remaining width. Each row binds to
 * its item's Value and Key, and the button carries the item itself in its Tag.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using System;
using RalleLio.WPF.Controls;

namespace Is3
{
    public partial class ucPromoGenel : UserControl
    {
        /// <summary>
        /// The item and scope arguments are ignored, so all per-item data reaches the row through
        /// bindings on its data context.
        /// </summary>
        public FuncDataTemplate<object> UrunSablonu => new FuncDataTemplate<object>((urun, kapsam) => UrunSatiriOlustur());

        private Grid UrunSatiriOlustur()
        {
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("Auto,Auto,*"),
                Margin = new Thickness(0, 0, 0, 3)
            };

            var silButonu = new Button
            {
                Margin = new Thickness(0, 0, 3, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(silButonu, 0);
            silButonu.Classes.Add("stilButtonDelete");
            // A binding with no path binds to the whole data context, so Tag holds the row's item
            // when Click fires.
            silButonu.Bind(Control.TagProperty, new Binding());
            silButonu.Click += Tiklandi_Sil_UrunBirini_Berilyani;
            grid.Children.Add(silButonu);

            var degerEditoru = new NumberEditor
            {
                Width = 70,
                Margin = new Thickness(3, 0, 3, 0),
                Minimum = 0m,
                DecimalPlaces = 4
            };
            Grid.SetColumn(degerEditoru, 1);
            // Two-way, so edits write back to the item's Value; Minimum and DecimalPlaces keep it
            // non-negative with up to four decimals.
            degerEditoru.Bind(NumberEditor.ValueProperty, new Binding("Value", BindingMode.TwoWay));
            grid.Children.Add(degerEditoru);

            var urunAdi = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                TextWrapping = TextWrapping.Wrap
            };
            Grid.SetColumn(urunAdi, 2);
            urunAdi.Bind(TextBlock.TextProperty, new Binding("Key") { Converter = new Is3.Converters.UrunAdiCevirici() });
            grid.Children.Add(urunAdi);

            return grid;
        }
    }
}
