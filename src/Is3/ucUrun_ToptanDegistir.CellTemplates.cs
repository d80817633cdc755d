/*
 * Builds Avalonia data templates for grid cells, each creating a new control per cell and binding
 * it to the property path passed in as yol. Display templates bind one-way, so the cell only
 * reflects the row item. Editing templates (number editor, selector, check box) bind two-way, so
 * user changes are written back to the row item. Only the number editor template is an instance
 * method, because it attaches this control's own event handlers.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Converters;
using Is3.Islemler;
using System;
using RalleLio.WPF.Controls;

namespace Is3
{
    public partial class ucUrun_ToptanDegistir : UserControl
    {
        /// <summary>
        /// Shows a number right-aligned, formatted through the converter instance that
        /// SayiGenelCevirici.ProvideValue returns; a new converter is created for every cell.
        /// </summary>
        private static IDataTemplate SayiGosterimSablonu(string yol) =>
            new FuncDataTemplate<object>((_, _) => new TextBlock
            {
                [!TextBlock.TextProperty] = new Binding(yol)
                {
                    Mode = BindingMode.OneWay,
                    Converter = (IValueConverter)new SayiGenelCevirici().ProvideValue(null)
                },
                Margin = new Thickness(3, 0, 3, 0),
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = TextAlignment.Right,
                HorizontalAlignment = HorizontalAlignment.Right
            });

        /// <summary>
        /// Instance method because the handlers attached below belong to this control instance.
        /// </summary>
        private IDataTemplate SayiDuzenlemeSablonu(string yol) =>
            new FuncDataTemplate<object>((_, _) =>
            {
                // Minimum 0 with four decimal places, so a value such as 12.34567 is shown to four
                // places.
                var editor = new NumberEditor
                {
                    Minimum = 0m,
                    DecimalPlaces = 4
                };
                // Handlers are attached to every editor the template creates, so each grid row's
                // editor gets them.
                editor.AddHandler(LoadedEvent, txtBoxInDataGrid_Loaded);
                editor.AddHandler(KeyDownEvent, txtBoxInDataGrid_PreviewKeyDown);
                // Two-way so edited values update the bound property on the row item.
                editor[!NumberEditor.ValueProperty] = new Binding(yol) { Mode = BindingMode.TwoWay };
                return editor;
            });

        /// <summary>
        /// Single-item selector searching neAraniyor.Walyuta, with deletion disabled; the choice
        /// binds two-way to Tapylan.
        /// </summary>
        private static IDataTemplate WalyutaSecimSablonu(string yol) =>
            new FuncDataTemplate<object>((_, _) => new bskUc_SelectSingleId
            {
                ArananShey = neAraniyor.Walyuta,
                CanDelete = false,
                SearchByMode = enSearchByMode.Hyperlink,
                [!bskUc_SelectSingleId.TapylanProperty] = new Binding(yol) { Mode = BindingMode.TwoWay }
            });

        /// <summary>
        /// Centered read-only text that wraps when the column is narrow.
        /// </summary>
        private static IDataTemplate OrtaliMetinSablonu(string yol) =>
            new FuncDataTemplate<object>((_, _) => new TextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                [!TextBlock.TextProperty] = new Binding(yol) { Mode = BindingMode.OneWay },
                TextWrapping = TextWrapping.Wrap
            });

        private static IDataTemplate SagaYasliMetinSablonu(string yol) =>
            new FuncDataTemplate<object>((_, _) => new TextBlock
            {
                [!TextBlock.TextProperty] = new Binding(yol) { Mode = BindingMode.OneWay },
                HorizontalAlignment = HorizontalAlignment.Right
            });

        /// <summary>
        /// Centered check box whose checked state binds two-way to the row item.
        /// </summary>
        private static IDataTemplate OnayKutusuSablonu(string yol) =>
            new FuncDataTemplate<object>((_, _) => new CheckBox
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                [!ToggleButton.IsCheckedProperty] = new Binding(yol) { Mode = BindingMode.TwoWay }
            });
    }
}
