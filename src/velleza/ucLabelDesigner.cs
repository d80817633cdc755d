/*
 * Builds a small framed toolbar in code with two icon buttons: an add button showing a plus icon
 * and a select-from-group button showing a drawn chevron. Build_4 returns the outer Border as the
 * root of the built tree. Clicks on both buttons go to handlers on the owning ucLabelDesigner.
 * Tooltip, plus icon and visibility bind to the current data context, while the frame and chevron
 * colors come from the shared DlgBrushes instance.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Path = Avalonia.Controls.Shapes.Path;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using cyrivio.Helpers;
using AvaCommon;
using Is3;


namespace velleza
{
    public partial class ucLabelDesigner : UserControl
    {
        private partial class XamlClosure_2
        {
            public static object Build_4(System.IServiceProvider b)
            {
                // The owner comes from the service provider so that the click handlers can be
                // instance methods of the control. If the root object is not a ucLabelDesigner,
                // the cast throws.
                var rootProvider = (IRootObjectProvider)b.GetService(typeof(IRootObjectProvider));
                var owner = (ucLabelDesigner)rootProvider.RootObject;

                var border = new Border();
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                // The explicit Source makes this binding ignore the data context and follow the
                // shared brush object instead.
                border.Bind(Border.BorderBrushProperty, new Binding("BorderBrushUserControl") { Source = DlgBrushes.Instance });
                border.Padding = new Thickness(3, 3, 3, 3);
                border.Margin = new Thickness(3, 3, 5, 3);
                border.CornerRadius = new CornerRadius(5, 5, 5, 5);
                border.Background = new ImmutableSolidColorBrush(16777215u);

                var grid = new TorrizoHorizontalGrid();
                border.Child = grid;

                var btnAdd = new Button();
                grid.Children.Add(btnAdd);
                btnAdd.Margin = new Thickness(0, 0, 0, 0);
                btnAdd.Classes.Add("stilBtnPossibleVisualContentMainUI");
                // With Direct plus Bubble, the handler runs when the button raises Click itself
                // and also when Click bubbles up from inside its content.
                btnAdd.AddHandler(Button.ClickEvent, new EventHandler<RoutedEventArgs>(owner.Tiklandi_EkleContent), RoutingStrategies.Direct | RoutingStrategies.Bubble);
                btnAdd.Bind(ToolTip.TipProperty, new Binding("AciklamaAdd") { Mode = BindingMode.OneWay });
                // A binding with no path puts the button's whole data context into Tag.
                btnAdd.Bind(Control.TagProperty, new Binding());

                var viewboxAdd = new Viewbox();
                btnAdd.Content = viewboxAdd;
                viewboxAdd.VerticalAlignment = VerticalAlignment.Stretch;
                viewboxAdd.HorizontalAlignment = HorizontalAlignment.Stretch;
                viewboxAdd.Stretch = Stretch.Uniform;
                // DownOnly lets the icon shrink to fit the button but never grow past its natural
                // size.
                viewboxAdd.StretchDirection = StretchDirection.DownOnly;

                var plusContent = new ContentControl();
                viewboxAdd.Child = plusContent;
                // This binding has no Source, so it resolves against the data context and the plus
                // icon comes from there.
                plusContent.Bind(ContentControl.ContentProperty, new Binding("GeomPlus") { Mode = BindingMode.OneWay });

                var btnSelectFromGroup = new Button();
                grid.Children.Add(btnSelectFromGroup);
                btnSelectFromGroup.Margin = new Thickness(1, 0, 0, 0);
                btnSelectFromGroup.Classes.Add("stilBtnPossibleVisualContentMainUI");
                btnSelectFromGroup.AddHandler(Button.ClickEvent, new EventHandler<RoutedEventArgs>(owner.Tiklandi_SelectFromGroup), RoutingStrategies.Direct | RoutingStrategies.Bubble);
                // The data context's flag decides whether this second button is shown at all.
                btnSelectFromGroup.Bind(Visual.IsVisibleProperty, new Binding("BtnSelectFromGroupVisible") { Mode = BindingMode.OneWay });
                btnSelectFromGroup.Bind(Control.TagProperty, new Binding());

                var viewboxSelect = new Viewbox();
                btnSelectFromGroup.Content = viewboxSelect;
                viewboxSelect.VerticalAlignment = VerticalAlignment.Stretch;
                viewboxSelect.HorizontalAlignment = HorizontalAlignment.Stretch;
                viewboxSelect.Stretch = Stretch.Uniform;
                viewboxSelect.StretchDirection = StretchDirection.DownOnly;

                var arrow = new Path();
                viewboxSelect.Child = arrow;
                // The path data draws an open V from (0,0) down to (4,4) and back up to (8,0),
                // which makes an 8 by 4 chevron pointing down.
                arrow.Data = Geometry.Parse("M 0,0 L 4,4 L 8,0");
                arrow.Bind(Shape.StrokeProperty, new Binding("BorderBrushUserControl") { Source = DlgBrushes.Instance });
                arrow.StrokeThickness = 1.5;
                arrow.HorizontalAlignment = HorizontalAlignment.Center;
                arrow.VerticalAlignment = VerticalAlignment.Center;

                // Only the border is returned; the grid and the buttons are reached through its
                // Child.
                return border;
            }
        }
    }
}
