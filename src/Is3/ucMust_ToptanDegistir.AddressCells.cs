/*
 * Builds the visual pieces for address and code cells bound to each data item, created on demand
 * from a service provider when the templates are instantiated. Read-only cells are TextBlocks with
 * one-way bindings; editable cells are TextBoxes with two-way bindings that route load and key
 * events to handlers on the owning control. The last builder combines copy and paste buttons with
 * an editable box.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace Is3
{
    public partial class ucMust_ToptanDegistir : UserControl
    {
        private partial class XamlClosure_50
        {
            /// <summary>
            /// The provider must supply an IRootObjectProvider whose root is a
            /// ucMust_ToptanDegistir; otherwise the cast or the RootObject access throws before any
            /// control is made.
            /// </summary>
            public static object Build_23(System.IServiceProvider serviceProvider)
            {
                var root = (ucMust_ToptanDegistir)((IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider))).RootObject;
                var textBox = new TextBox
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Stretch
                };
                // Two-way mode writes typed text back to Adres_Jay on the current data context, so
                // the item's property must be settable.
                textBox.Bind(TextBox.TextProperty, new Binding("Adres_Jay") { Mode = BindingMode.TwoWay });
                textBox.Classes.Add("clearButton");
                // Direct plus Bubble lets the handler run whether the event is raised on this box
                // itself or bubbles up from a child element inside its template.
                textBox.AddHandler(Control.LoadedEvent, root.txtBoxInDataGrid_Loaded, RoutingStrategies.Direct | RoutingStrategies.Bubble);
                textBox.AddHandler(InputElement.KeyDownEvent, root.txtBoxInDataGrid_PreviewKeyDown, RoutingStrategies.Direct | RoutingStrategies.Bubble);
                return textBox;
            }

            /// <summary>
            /// Needs no root object because it attaches no handlers, only a one-way display of
            /// Adres_Korpus.
            /// </summary>
            public static object Build_24(System.IServiceProvider serviceProvider)
            {
                var textBlock = new TextBlock
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center
                };
                textBlock.Bind(TextBlock.TextProperty, new Binding("Adres_Korpus") { Mode = BindingMode.OneWay });
                return textBlock;
            }

            /// <summary>
            /// Editable counterpart of Build_24 over the same Adres_Korpus property, wired to the
            /// same shared handlers as Build_23.
            /// </summary>
            public static object Build_25(System.IServiceProvider serviceProvider)
            {
                var root = (ucMust_ToptanDegistir)((IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider))).RootObject;
                var textBox = new TextBox
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Stretch
                };
                textBox.Bind(TextBox.TextProperty, new Binding("Adres_Korpus") { Mode = BindingMode.TwoWay });
                textBox.Classes.Add("clearButton");
                textBox.AddHandler(Control.LoadedEvent, root.txtBoxInDataGrid_Loaded, RoutingStrategies.Direct | RoutingStrategies.Bubble);
                textBox.AddHandler(InputElement.KeyDownEvent, root.txtBoxInDataGrid_PreviewKeyDown, RoutingStrategies.Direct | RoutingStrategies.Bubble);
                return textBox;
            }

            /// <summary>
            /// One-way display of Adres_Kwartira; edits made in the TextBox from Build_27 reach it
            /// only through the item's change notification.
            /// </summary>
            public static object Build_26(System.IServiceProvider serviceProvider)
            {
                var textBlock = new TextBlock
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center
                };
                textBlock.Bind(TextBlock.TextProperty, new Binding("Adres_Kwartira") { Mode = BindingMode.OneWay });
                return textBlock;
            }

            /// <summary>
            /// Same construction as Build_25, except that the two-way binding targets
            /// Adres_Kwartira.
            /// </summary>
            public static object Build_27(System.IServiceProvider serviceProvider)
            {
                var root = (ucMust_ToptanDegistir)((IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider))).RootObject;
                var textBox = new TextBox
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Stretch
                };
                textBox.Bind(TextBox.TextProperty, new Binding("Adres_Kwartira") { Mode = BindingMode.TwoWay });
                textBox.Classes.Add("clearButton");
                textBox.AddHandler(Control.LoadedEvent, root.txtBoxInDataGrid_Loaded, RoutingStrategies.Direct | RoutingStrategies.Bubble);
                textBox.AddHandler(InputElement.KeyDownEvent, root.txtBoxInDataGrid_PreviewKeyDown, RoutingStrategies.Direct | RoutingStrategies.Bubble);
                return textBox;
            }

            public static object Build_28(System.IServiceProvider serviceProvider)
            {
                var root = (ucMust_ToptanDegistir)((IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider))).RootObject;
                // The outer vertical container stacks the button row above the text box in the
                // order the children are added.
                var verticalGrid = new TorrizoVerticalGrid
                {
                    Margin = new Thickness(3, 0, 3, 0)
                };

                // With two columns, the first added button takes the left cell and the second the
                // right; the bottom margin of 3 separates the row from the box below.
                var buttonGrid = new UniformGrid
                {
                    Columns = 2,
                    Margin = new Thickness(0, 0, 0, 3)
                };
                verticalGrid.Children.Add(buttonGrid);

                var copyButton = new Button();
                buttonGrid.Children.Add(copyButton);
                copyButton.Classes.Add("stilButtonSearch");
                // If the FontAwesome resource is missing or is not a FontFamily, the button keeps
                // its inherited font while still showing the icon content.
                if (root.TryFindResource("FontAwesome", out object copyFont) && copyFont is FontFamily copyFontFamily)
                {
                    copyButton.FontFamily = copyFontFamily;
                }
                copyButton.Content = IkonFont.fas_copy;
                copyButton.VerticalAlignment = VerticalAlignment.Center;
                copyButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                ToolTip.SetTip(copyButton, "1");
                // A binding with a Source and no path yields the source object itself, here used
                // as the foreground brush.
                copyButton.Bind(TemplatedControl.ForegroundProperty, new Binding { Source = Converters.RenkCevirici.BrBlack });
                // An empty binding passes the current data context into Tag, so the click handler
                // can reach the row's item through the sender.
                copyButton.Bind(Control.TagProperty, new Binding());
                copyButton.AddHandler(Button.ClickEvent, root.Tiklandi_CopyPaste_Copy, RoutingStrategies.Direct | RoutingStrategies.Bubble);

                // Built like the copy button, but with the paste icon, a different brush and the
                // paste handler.
                var pasteButton = new Button();
                buttonGrid.Children.Add(pasteButton);
                pasteButton.Classes.Add("stilButtonSearch");
                if (root.TryFindResource("FontAwesome", out object pasteFont) && pasteFont is FontFamily pasteFontFamily)
                {
                    pasteButton.FontFamily = pasteFontFamily;
                }
                pasteButton.Content = IkonFont.fas_paste;
                pasteButton.VerticalAlignment = VerticalAlignment.Center;
                pasteButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                ToolTip.SetTip(pasteButton, "1");
                pasteButton.Bind(TemplatedControl.ForegroundProperty, new Binding { Source = Converters.RenkCevirici.BrBlue });
                pasteButton.Bind(Control.TagProperty, new Binding());
                pasteButton.AddHandler(Button.ClickEvent, root.Tiklandi_CopyPaste_Paste, RoutingStrategies.Direct | RoutingStrategies.Bubble);

                // The code box gets only the clear-button class and a two-way binding to OzelKod1;
                // no Loaded or KeyDown handlers are attached here.
                var textBox = new TextBox();
                verticalGrid.Children.Add(textBox);
                textBox.Bind(TextBox.TextProperty, new Binding("OzelKod1") { Mode = BindingMode.TwoWay });
                textBox.Classes.Add("clearButton");

                return verticalGrid;
            }
        }
    }
}
