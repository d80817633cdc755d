/*
 * Builds the label designer's item layouts in code and handles their delete clicks.
 * BuildDesignerLayout stacks a header row (delete button, preview, caption) above a description
 * and a details line, all bound to the item's data context. The two other builders return empty
 * vertical or horizontal grids. The delete button holds its data context in Tag and calls back
 * into the ucLabelDesigner found as the template's root object, which passes that Tag to
 * DeleteLabelObject.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.LogicalTree;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using cyrivio.Helpers;
using Avalonia.Media.Imaging;
using Avalonia.VisualTree;
using ZXing;
using ZXing.Common;
using ZXing.SkiaSharp;
using System;
using velleza;
using AvaCommon;
using Avalonia.Input;

namespace velleza
{
    public partial class ucLabelDesigner : UserControl
    {
        /// <summary>
        /// Click handler for each item's delete button. The sender's Tag is cast to string before
        /// it reaches DeleteLabelObject, so Tag must hold a string or the cast throws.
        /// </summary>
        void TiklandiSilBirini_Kart(object sender, RoutedEventArgs e)
        {
            var me = (Control)sender;
            DeleteLabelObject((string)me.GetValue(Control.TagProperty)!);
        }

        private static class LabelTemplates
        {
            public static object BuildEmptyVerticalGrid(IServiceProvider serviceProvider)
            {
                return new TorrizoVerticalGrid();
            }

            public static object BuildDesignerLayout(IServiceProvider serviceProvider)
            {
                // The owning designer is found through the XAML root object provider. With a null
                // provider or a different root this yields null, and the delete button is still
                // built but gets no click handler.
                var designer = (serviceProvider?.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider)?.RootObject as ucLabelDesigner;

                var root = new TorrizoVerticalGrid
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch
                };

                // Delete button goes in the left Auto column, the preview in the stretching middle
                // column and the caption in the right Auto column. Children are added out of
                // column order, so Grid.SetColumn decides placement, not insertion order.
                var header = new Grid
                {
                    ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto")
                };
                root.Children.Add(header);

                var deleteButton = new Button
                {
                    HorizontalAlignment = HorizontalAlignment.Center
                };
                deleteButton.Classes.Add("stilButtonDelete");
                Grid.SetColumn(deleteButton, 0);
                // A Binding with no path binds Tag to the data context itself, which is what the
                // click handler later reads.
                deleteButton.Bind(Control.TagProperty, new Binding());
                if (designer != null)
                {
                    // Registered for Direct and Bubble routing so the button's own Click reaches
                    // the designer's handler.
                    deleteButton.AddHandler(Button.ClickEvent, designer.TiklandiSilBirini_Kart, RoutingStrategies.Direct | RoutingStrategies.Bubble);
                }
                header.Children.Add(deleteButton);

                var captionText = new TextBlock
                {
                    Margin = new Thickness(3),
                    VerticalAlignment = VerticalAlignment.Center
                };
                // Brush and font size come from shared singleton sources rather than the data
                // context, so every item uses the same dialog styling.
                captionText.Bind(TextBlock.ForegroundProperty, new Binding("ForegroundBrush") { Source = DlgBrushes.Instance });
                Grid.SetColumn(captionText, 2);
                captionText.Bind(TextBlock.FontSizeProperty, new Binding("FontSize") { Source = DlgUtils.Instance });
                captionText.Bind(TextBlock.TextProperty, new Binding("Caption") { Mode = BindingMode.OneWay });
                header.Children.Add(captionText);

                // Uniform with DownOnly shrinks a large preview to fit 24x24 but never enlarges a
                // small one. For example, a 48x30 child, padding included, scales by 0.5 to 24x15.
                var previewBox = new Viewbox
                {
                    Width = 24,
                    Height = 24,
                    Stretch = Stretch.Uniform,
                    StretchDirection = StretchDirection.DownOnly
                };
                Grid.SetColumn(previewBox, 1);
                var previewContent = new ContentControl
                {
                    Padding = new Thickness(5)
                };
                // The path reaches through the item's Preview property. OneWay means item changes
                // update the preview and nothing is written back.
                previewContent.Bind(ContentControl.ContentProperty, new Binding("Preview.Content") { Mode = BindingMode.OneWay });
                previewBox.Child = previewContent;
                header.Children.Add(previewBox);

                var descriptionText = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(3),
                    VerticalAlignment = VerticalAlignment.Center
                };
                descriptionText.Bind(TextBlock.TextProperty, new Binding("Preview.Text") { Mode = BindingMode.OneWay });
                root.Children.Add(descriptionText);

                var detailsText = new TextBlock
                {
                    Margin = new Thickness(0, 3, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    TextTrimming = TextTrimming.CharacterEllipsis
                };
                // Details stays on one line and is cut with an ellipsis, unlike the wrapping
                // description above it.
                detailsText.Bind(TextBlock.TextProperty, new Binding("Details") { Mode = BindingMode.OneWay });
                detailsText.Bind(TextBlock.ForegroundProperty, new Binding("ForegroundBrush") { Source = DlgBrushes.Instance });
                root.Children.Add(detailsText);

                return root;
            }

            /// <summary>
            /// Returns a bare horizontal grid; the service provider is not used.
            /// </summary>
            public static object BuildEmptyHorizontalGrid(IServiceProvider serviceProvider)
            {
                return new TorrizoHorizontalGrid();
            }
        }
    }
}
