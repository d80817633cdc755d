/*
 * Builds the controls that fill the data grid's cells, each bound by the given path to a property
 * of its row. Editor text boxes and checkboxes write user changes back to the row through two-way
 * bindings, while the text blocks only display the value. Editor text boxes also get this class's
 * loaded and key-down handlers, so they behave like the class's other in-grid text boxes.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Platform;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Newtonsoft.Json;
namespace Is3
{
  public partial class ucMust_ToptanDegistir : UserControl
  {
    // Editing cell: clearable text box bound two-way to the row property.
    private TextBox CreateCellEditor(string bindingPath)
    {
      var textBox = new TextBox
      {
        VerticalAlignment = VerticalAlignment.Center,
        HorizontalAlignment = HorizontalAlignment.Stretch
      };
      textBox.Bind(TextBox.TextProperty, new Binding(bindingPath, BindingMode.TwoWay));
      textBox.Classes.Add("clearButton");
      // Direct and Bubble together make each handler run both when the event is raised on the text
      // box itself and when it bubbles up from a child inside its template.
      textBox.AddHandler(Control.LoadedEvent, txtBoxInDataGrid_Loaded, RoutingStrategies.Direct | RoutingStrategies.Bubble);
      textBox.AddHandler(InputElement.KeyDownEvent, txtBoxInDataGrid_PreviewKeyDown, RoutingStrategies.Direct | RoutingStrategies.Bubble);
      return textBox;
    }

    // Display cell: centred text bound one-way to the row property.
    private TextBlock CreateCellText(string bindingPath)
    {
      var textBlock = new TextBlock
      {
        VerticalAlignment = VerticalAlignment.Center,
        HorizontalAlignment = HorizontalAlignment.Center
      };
      textBlock.Bind(TextBlock.TextProperty, new Binding(bindingPath, BindingMode.OneWay));
      return textBlock;
    }

    // Display cell for longer text that wraps.
    private TextBlock CreateWrappedCellText(string bindingPath)
    {
      var textBlock = new TextBlock
      {
        HorizontalAlignment = HorizontalAlignment.Center,
        VerticalAlignment = VerticalAlignment.Center
      };
      textBlock.Bind(TextBlock.TextProperty, new Binding(bindingPath, BindingMode.OneWay));
      // Wrapping only takes effect when the column width is narrower than the text.
      textBlock.TextWrapping = TextWrapping.Wrap;
      return textBlock;
    }

    // Yes/no cell: centred checkbox bound two-way to the row property.
    private CheckBox CreateCellCheckBox(string bindingPath)
    {
      var checkBox = new CheckBox
      {
        HorizontalAlignment = HorizontalAlignment.Center
      };
      // Because the binding is two-way, each click writes the new checked state straight back to
      // the row property.
      checkBox.Bind(CheckBox.IsCheckedProperty, new Binding(bindingPath, BindingMode.TwoWay));
      return checkBox;
    }
  }
}
