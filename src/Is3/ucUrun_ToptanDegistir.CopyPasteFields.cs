/*
 * Builds a small copy/paste field for markup: a row of two icon buttons above a text box whose
 * text is bound two-way to the data item's Detay. The root control is pulled from the service
 * provider so that each button's click goes to that control's copy or paste handler and its
 * FontAwesome resource can be found.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace Is3 {
public partial class ucUrun_ToptanDegistir : UserControl {
private partial class XamlClosure_52 {
/// <summary>
/// Build_26 and Build_27 differ only in the tooltip text they pass.
/// </summary>
public static object Build_26(IServiceProvider serviceProvider) {
return BuildCopyPasteField(serviceProvider, "3");
}

public static object Build_27(IServiceProvider serviceProvider) {
return BuildCopyPasteField(serviceProvider, "4");
}

private static TorrizoVerticalGrid BuildCopyPasteField(IServiceProvider serviceProvider, string tip) {
// The cast throws if the markup root is not a ucUrun_ToptanDegistir.
var root = (ucUrun_ToptanDegistir)((IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider))!).RootObject;

var grid = new TorrizoVerticalGrid();
grid.Margin = new Thickness(3, 0, 3, 0);

var buttons = new UniformGrid();
grid.Children.Add(buttons);
// Two columns place copy and paste side by side, in the order added.
buttons.Columns = 2;
buttons.Margin = new Thickness(0, 0, 0, 3);

buttons.Children.Add(CreateButton(root, IkonFont.fas_copy, tip, Is3.Converters.RenkCevirici.BrBlack, root.Tiklandi_CopyPaste_Copy));
buttons.Children.Add(CreateButton(root, IkonFont.fas_paste, tip, Is3.Converters.RenkCevirici.BrBlue, root.Tiklandi_CopyPaste_Paste));

var textBox = new TextBox();
grid.Children.Add(textBox);
textBox.Bind(TextBox.TextProperty, new Binding("Detay") { Mode = BindingMode.TwoWay });
textBox.Classes.Add("clearButton");

return grid;
}

private static Button CreateButton(ucUrun_ToptanDegistir root, object icon, string tip, object brush, EventHandler<RoutedEventArgs> click) {
var button = new Button();
button.Classes.Add("stilButtonSearch");
button.FontFamily = (FontFamily)root.FindResource("FontAwesome")!;
button.Content = icon;
button.VerticalAlignment = VerticalAlignment.Center;
button.HorizontalAlignment = HorizontalAlignment.Stretch;
ToolTip.SetTip(button, tip);
button.Bind(TemplatedControl.ForegroundProperty, new Binding { Source = brush });
// An empty binding keeps Tag equal to the button's current DataContext.
button.Bind(Control.TagProperty, new Binding());
button.AddHandler(Button.ClickEvent, click, RoutingStrategies.Direct | RoutingStrategies.Bubble);
return button;
}
}
}
}
