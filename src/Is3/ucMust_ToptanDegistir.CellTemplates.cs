/*
 * Builds the Avalonia data templates that grid cells use, in code rather than markup. Each factory
 * takes a property path, or none for the delete button, and returns a FuncDataTemplate that makes
 * a fresh control for every cell it realises. Each control binds to that path on the row item, or
 * to the whole item. Editors register the class's own Loaded and KeyDown handlers, and buttons
 * register its click handlers, all with one shared routing choice.
 */
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using Avalonia.Controls;

namespace Is3
{
    using Avalonia;
    using Avalonia.Controls;
    using Avalonia.Controls.Templates;
    using Avalonia.Data;
    using Avalonia.Input;
    using Avalonia.Interactivity;
    using Avalonia.Layout;
    using System;

    public partial class ucMust_ToptanDegistir : UserControl
    {
        /// <summary>
        /// Handlers registered with this run both on their own control and when the event bubbles
        /// up from child elements; passing false at each AddHandler means events already marked
        /// handled do not reach them.
        /// </summary>
        private const RoutingStrategies DogrudanVeKabarcik = RoutingStrategies.Direct | RoutingStrategies.Bubble;

        // Button that deletes the row it sits in; the row item travels in Tag.
        private IDataTemplate SilmeButonuSablonu()
        {
            return new FuncDataTemplate<object>((veri, kapsam) =>
            {
                var buton = new Button();
                buton.AddHandler(Button.ClickEvent, new EventHandler<RoutedEventArgs>(Tiklandi_Sil_TekKalemi), DogrudanVeKabarcik, false);
                // A Binding with no path targets the cell's DataContext itself, so Tag holds the
                // whole row item for the delete handler.
                buton.Bind(Control.TagProperty, new Binding());
                buton.Classes.Add("stilButtonDelete");
                return buton;
            });
        }

        // Read-only centred text cell.
        private IDataTemplate OkunurMetinSablonu(string yol)
        {
            return new FuncDataTemplate<object>((veri, kapsam) =>
            {
                var metin = new TextBlock();
                // OneWay means the cell only shows the value; nothing typed here could flow back
                // to the row item.
                metin.Bind(TextBlock.TextProperty, new Binding(yol, BindingMode.OneWay));
                metin.VerticalAlignment = VerticalAlignment.Center;
                metin.HorizontalAlignment = HorizontalAlignment.Center;
                return metin;
            });
        }

        // Editable text cell.
        private IDataTemplate DuzenlenirMetinSablonu(string yol)
        {
            return new FuncDataTemplate<object>((veri, kapsam) =>
            {
                var kutu = new TextBox();
                // TwoWay writes edits back to the property named by yol on the row item.
                kutu.Bind(TextBox.TextProperty, new Binding(yol, BindingMode.TwoWay));
                kutu.VerticalAlignment = VerticalAlignment.Center;
                kutu.HorizontalAlignment = HorizontalAlignment.Stretch;
                kutu.Classes.Add("clearButton");
                // The number editor registers the same two handlers, so both editor kinds share
                // Loaded and key handling.
                kutu.AddHandler(Control.LoadedEvent, new EventHandler<RoutedEventArgs>(txtBoxInDataGrid_Loaded), DogrudanVeKabarcik, false);
                kutu.AddHandler(InputElement.KeyDownEvent, new EventHandler<KeyEventArgs>(txtBoxInDataGrid_PreviewKeyDown), DogrudanVeKabarcik, false);
                return kutu;
            });
        }

        // Link-styled button that opens the customer of the row.
        private IDataTemplate MusteriBaglantiSablonu(string yol)
        {
            return new FuncDataTemplate<object>((veri, kapsam) =>
            {
                var buton = new Button();
                buton.Classes.Add("aishhyperlink");
                buton.HorizontalAlignment = HorizontalAlignment.Left;
                buton.VerticalAlignment = VerticalAlignment.Center;
                buton.AddHandler(Button.ClickEvent, new EventHandler<RoutedEventArgs>(OnMust_Link), DogrudanVeKabarcik, false);
                // As with the delete button, Tag carries the row item, while Content shows only
                // the value at yol.
                buton.Bind(Control.TagProperty, new Binding());
                buton.Bind(ContentControl.ContentProperty, new Binding(yol));
                return buton;
            });
        }

        // Read-only right-aligned number cell.
        private IDataTemplate SayiMetinSablonu(string yol)
        {
            return new FuncDataTemplate<object>((veri, kapsam) =>
            {
                var metin = new TextBlock();
                metin.Bind(TextBlock.TextProperty, new Binding(yol, BindingMode.OneWay));
                metin.HorizontalAlignment = HorizontalAlignment.Right;
                // Three units on each side keep right-aligned digits off the cell edges.
                metin.Margin = new Thickness(3, 0, 3, 0);
                metin.VerticalAlignment = VerticalAlignment.Center;
                return metin;
            });
        }

        // Whole-number editor cell that does not go below zero.
        private IDataTemplate SayiDuzenleyiciSablonu(string yol)
        {
            return new FuncDataTemplate<object>((veri, kapsam) =>
            {
                var sayi = new RalleLio.WPF.Controls.NumberEditor();
                // A minimum of 0 with zero decimal places sets the editor up for whole,
                // non-negative values.
                sayi.Minimum = 0m;
                sayi.DecimalPlaces = 0;
                sayi.AddHandler(Control.LoadedEvent, new EventHandler<RoutedEventArgs>(txtBoxInDataGrid_Loaded), DogrudanVeKabarcik, false);
                sayi.AddHandler(InputElement.KeyDownEvent, new EventHandler<KeyEventArgs>(txtBoxInDataGrid_PreviewKeyDown), DogrudanVeKabarcik, false);
                // The Value binding is set after the limits and handlers, and TwoWay sends the
                // edited number back to the row item.
                sayi.Bind(RalleLio.WPF.Controls.NumberEditor.ValueProperty, new Binding(yol, BindingMode.TwoWay));
                return sayi;
            });
        }
    }
}
