/*
 * Stands in for elements whose content type is not recognized, so a label containing them can
 * still load and be edited. fnRender returns an invisible, non-interactive panel for printing. On
 * screen it draws an amber bordered box with a warning icon, the element's original type name and
 * an explanatory line. Only the shared margin, flip and opacity props are kept in the bag, written
 * once for a blank new item and applied back by doSetProperties.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using Is3;
using System.Collections.Generic;
using UtilsTorrizo;
using Evletec;

namespace velleza.Visual_Content
{
    /// <summary>
    /// Placeholder for content ids unknown to this build. It carries no data,
    /// is left blank on print and keeps its common geometry properties.
    /// </summary>
    public class Content_UnknownPlaceholder : _ContentCommon_Base
    {
        /// <summary>
        /// A fixed id rather than one derived from the class name as in other content types.
        /// </summary>
        public static string canonic_content_id { get; } = "unknown_placeholder";

        public override string ContentId => canonic_content_id;
        public override string ContentDescription_Short => "Unrecognized Element";
        public override string ContentDescription_Group => "System";

        public override bool IsPlaceholderUnknownType => true;

        // Degrade gracefully: unknown element = opaque, not data-bearing.
        public override bool IsData_AnyTypeSupported => false;
        public override bool IsData_BindingSupported => false;
        public override bool IsData_Static_ManualStringSupported => false;
        public override bool IsData_Static_RasterImageBytesSupported => false;
        public override bool IsData_Static_SvgImageBytesSupported => false;
        public override bool IsEditOf_PropertiesSupported => false;
        public override bool IsEditOf_ContentStretchSupported => false;

        /// <summary>
        /// The same warning-triangle geometry is reused as the header icon in fnRender.
        /// </summary>
        public override object? ContentDescription_Icon => Helper_Content.fnSetDefaultSize(this, new Border
        {
            Child = new Avalonia.Controls.Shapes.Path
            {
                Data = StreamGeometry.Parse("M12,2L1,21H23L12,2M12,6L19.53,19H4.47L12,6M11,10V14H13V10H11M11,16V18H13V16H11Z"),
                Fill = new SolidColorBrush(Color.Parse("#D97706")),
                Stroke = Brushes.Black,
                StrokeThickness = 2,
                Stretch = Stretch.Fill,
                Margin = new Avalonia.Thickness(3),
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
            }
        });

        public override object? fnRender(vmSingleContent? model, bool is_blank_new_item, object? data, double width, double height, bool forPrinting = false)
        {
            // A width or height of zero or less becomes NaN, so the panel sizes automatically.
            // Opacity 0 with hit testing off keeps it invisible and unclickable while it still
            // occupies layout space.
            if (forPrinting)
            {
                // blank on print: the placeholder must not appear on the physical label
                return new Panel { Width = width > 0 ? width : double.NaN, Height = height > 0 ? height : double.NaN, Opacity = 0, IsHitTestVisible = false };
            }

            // model is dereferenced here, so a non-print render requires a model. The localized
            // unknown text is used only when IcerikTipi is empty.
            string orijinalTip = HelperUi.ToYazi(enTorrizoWriting.yazi_BILINMEYEN);
            if (model!.IcerikTipi.notBosh())
            {
                orijinalTip = model.IcerikTipi.SafeString();
            }

            // The background alpha of 30 out of 255 gives roughly a 12% amber tint, so content
            // behind stays visible.
            var border = new Border
            {
                BorderBrush = new SolidColorBrush(Color.Parse("#B45309")),
                BorderThickness = new Avalonia.Thickness(1.5),
                Background = new SolidColorBrush(Color.FromArgb(30, 245, 158, 11)),
                CornerRadius = new Avalonia.CornerRadius(2),
                ClipToBounds = true,
                Padding = new Avalonia.Thickness(4)
            };

            // The Auto row fits the header, and the star row gives the body all the remaining
            // height.
            var grid = new Grid
            {
                RowDefinitions = new RowDefinitions("Auto,*"),
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Stretch,
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Stretch
            };

            var header = new StackPanel
            {
                Orientation = Avalonia.Layout.Orientation.Horizontal,
                Spacing = 4,
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Left
            };
            header.Children.Add(new Avalonia.Controls.Shapes.Path
            {
                Data = Avalonia.Media.Geometry.Parse("M12,2L1,21H23L12,2M12,6L19.53,19H4.47L12,6M11,10V14H13V10H11M11,16V18H13V16H11Z"),
                Fill = new SolidColorBrush(Color.Parse("#B45309")),
                Width = 13,
                Height = 13,
                Stretch = Avalonia.Media.Stretch.Uniform,
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center
            });
            // Trimming with an ellipsis keeps a long type name from widening the header past the
            // box.
            header.Children.Add(new TextBlock
            {
                Text = "[" + orijinalTip + "]",
                FontSize = 10,
                FontWeight = FontWeight.Bold,
                Foreground = new SolidColorBrush(Color.Parse("#92400E")),
                TextTrimming = Avalonia.Media.TextTrimming.CharacterEllipsis,
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center
            });
            Grid.SetRow(header, 0);

            var body = new TextBlock
            {
                Text = HelperUi.ToYazi(enTorrizoWriting.yazi_raboKeepRendering),
                FontSize = 9,
                Foreground = new SolidColorBrush(Color.Parse("#78350F")),
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                TextAlignment = Avalonia.Media.TextAlignment.Center,
                TextWrapping = Avalonia.Media.TextWrapping.Wrap
            };
            Grid.SetRow(body, 1);

            grid.Children.Add(header);
            grid.Children.Add(body);
            border.Child = grid;
            // The tooltip explains on hover that the element is skipped when printing.
            ToolTip.SetTip(border, HelperUi.ToYazi(enTorrizoWriting.yazi_IgnoredOnPrint));

            // Applied after the tree is built. It sets only the dimensions whose preferred value
            // is positive.
            Helper_Content.fnSetDefaultSize(this, border);

            // blank fresh placeholder: capture its geometry as flat props
            if (is_blank_new_item && model != null && model.arbitrary_props == null)
            {
                // Unlike text content, an existing bag is never replaced here, so props loaded
                // with the element survive.
                model.arbitrary_props = new Dictionary<string, string>();
                Helper_Content.toBag_commonProps(border, model.arbitrary_props);
            }
            return border;
        }

        /// <summary>
        /// The target is the holder's content control if present, otherwise object_itself. With a
        /// null bag, nothing is applied.
        /// </summary>
        public override void doSetProperties(vmSingleContent parent, I_VisualContentHolder? holder, Avalonia.Controls.Control object_itself)
        {
            Avalonia.Controls.Control? target = null;
            if (holder != null)
            {
                var zol = holder.ContentAsAvaControl as Avalonia.Controls.Control;
                if (zol != null) { target = zol; }
            }
            if (target == null)
            {
                if (object_itself is Avalonia.Controls.Control T) { target = T; }
            }
            if (target != null && parent.arbitrary_props != null)
            {
                Helper_Content.fromBag_commonProps(parent.arbitrary_props, target);
            }
        }
    }
}
