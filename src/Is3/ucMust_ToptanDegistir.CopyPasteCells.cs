/*
 * Builds, in code, two nearly identical rows, each a vertical grid with copy and paste icon
 * buttons side by side above a text box. Build_29 and Build_30 differ only in the tooltip and
 * binding path they pass to BuildCopyPasteRow. BuildCopyPasteRow gets the owning control from the
 * service provider, so both buttons send their clicks to that control's handlers.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using System;
using Is3.Converters;

namespace Is3;

public partial class ucMust_ToptanDegistir : UserControl
{
    private partial class XamlClosure_50
    {
        public static object Build_29(IServiceProvider serviceProvider)
        {
            return BuildCopyPasteRow(serviceProvider, "2", "OzelKod2");
        }

        public static object Build_30(IServiceProvider serviceProvider)
        {
            return BuildCopyPasteRow(serviceProvider, "3", "OzelKod3");
        }

        private static TorrizoVerticalGrid BuildCopyPasteRow(IServiceProvider serviceProvider, string tip, string textPath)
        {
            // The cast fails with an exception unless the service provider returns a root object
            // provider whose root is a ucMust_ToptanDegistir.
            var rootProvider = (IRootObjectProvider)serviceProvider.GetService(typeof(IRootObjectProvider));
            var root = (ucMust_ToptanDegistir)rootProvider.RootObject;

            var grid = new TorrizoVerticalGrid();
            grid.Margin = new Thickness(3, 0, 3, 0);

            var buttons = new UniformGrid();
            grid.Children.Add(buttons);
            buttons.Columns = 2;
            buttons.Margin = new Thickness(0, 0, 0, 3);

            buttons.Children.Add(CreateButton(root, IkonFont.fas_copy, tip, RenkCevirici.BrBlack, root.Tiklandi_CopyPaste_Copy));
            buttons.Children.Add(CreateButton(root, IkonFont.fas_paste, tip, RenkCevirici.BrBlue, root.Tiklandi_CopyPaste_Paste));

            var textBox = new TextBox();
            grid.Children.Add(textBox);
            // The path is resolved against the row's data context, for example "OzelKod2" for
            // Build_29, and edits are written back.
            textBox.Bind(TextBox.TextProperty, new Binding(textPath, BindingMode.TwoWay));
            textBox.Classes.Add("clearButton");

            return grid;
        }

        private static Button CreateButton(ucMust_ToptanDegistir root, object icon, string tip, object foreground, EventHandler<RoutedEventArgs> click)
        {
            var button = new Button();
            button.Classes.Add("stilButtonSearch");
            // When the FontAwesome resource is missing or is not a FontFamily, the button keeps
            // its default font.
            if (root.FindResource("FontAwesome") is FontFamily fontFamily)
                button.FontFamily = fontFamily;
            button.Content = icon;
            button.VerticalAlignment = VerticalAlignment.Center;
            button.HorizontalAlignment = HorizontalAlignment.Stretch;
            ToolTip.SetTip(button, tip);
            // A binding with a Source and no path passes the foreground object itself through
            // unchanged.
            button.Bind(TemplatedControl.ForegroundProperty, new Binding { Source = foreground });
            // A binding with no path sets Tag to the button's current data context.
            button.Bind(Control.TagProperty, new Binding());
            button.Click += click;
            return button;
        }
    }
}
