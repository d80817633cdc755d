using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;

namespace Is3.Controls
{
    /// <summary>
    /// Shows its content with a small badge (a count or a glyph) at the edge given by
    /// BadgePosition. An empty or zero badge is not shown.
    /// </summary>
    public class Badged : ContentControl
    {
        /// <summary>
        /// Any object can be a badge. It is shown through its ToString text.
        /// </summary>
        public static readonly StyledProperty<object> BadgeProperty =
            AvaloniaProperty.Register<Badged, object>(nameof(Badge));

        /// <summary>
        /// The default puts the badge centred on the right edge.
        /// </summary>
        public static readonly StyledProperty<BadgePosition> BadgePositionProperty =
            AvaloniaProperty.Register<Badged, BadgePosition>(nameof(BadgePosition), BadgePosition.Right);

        public object Badge
        {
            get => GetValue(BadgeProperty);
            set => SetValue(BadgeProperty, value);
        }

        public BadgePosition BadgePosition
        {
            get => GetValue(BadgePositionProperty);
            set => SetValue(BadgePositionProperty, value);
        }

        private Border _badge;
        private TextBlock _badgeText;

        /// <summary>
        /// The template is built in code and replaces the default template for every Badged. The
        /// badge border is not part of the content, so it stays when the content changes.
        /// </summary>
        static Badged()
        {
            TemplateProperty.OverrideDefaultValue<Badged>(new FuncControlTemplate<Badged>((o, scope) =>
            {
                var presenter = new ContentPresenter { Name = "PART_ContentPresenter" };
                presenter.Bind(ContentPresenter.ContentProperty, o.GetObservable(ContentProperty));
                // The font size and colours are fixed here. Only the font family follows the
                // control.
                var text = new TextBlock { FontSize = 11, Foreground = Brushes.White, FontWeight = FontWeight.Bold };
                text.Bind(TextBlock.FontFamilyProperty, o.GetObservable(FontFamilyProperty));
                // Every time the template is applied, the fields are pointed at the new parts.
                // Older parts are no longer updated.
                o._badgeText = text;
                o._badge = new Border
                {
                    Background = Brushes.OrangeRed,
                    CornerRadius = new CornerRadius(8),
                    MinWidth = 16,
                    Padding = new Thickness(4, 0),
                    IsHitTestVisible = false,
                    Child = text,
                };
                var grid = new Grid();
                grid.Children.Add(presenter);
                // The badge is added after the presenter, so it is drawn on top of the content.
                grid.Children.Add(o._badge);
                // The current Badge and BadgePosition are applied while the template is being
                // built, so no property change is needed to show them.
                o.fnYerlestir();
                return grid;
            }));
            // These handlers can run before any template exists. fnYerlestir returns early in that
            // case.
            BadgeProperty.Changed.AddClassHandler<Badged>((o, _) => o.fnYerlestir());
            BadgePositionProperty.Changed.AddClassHandler<Badged>((o, _) => o.fnYerlestir());
        }

        private void fnYerlestir()
        {
            // Until the template has been applied there are no parts to update.
            if (_badge == null) return;
            var b = Badge;
            _badgeText.Text = b?.ToString();
            // Only null, an empty text and the exact text "0" hide the badge. "00" or "0.0" still
            // show.
            _badge.IsVisible = b != null && b.ToString() != string.Empty && b.ToString() != "0";

            var p = BadgePosition;
            // Left, LeftTop and LeftBottom go to the left edge, and Top and Bottom are centred.
            // Every other position, including RightTop and RightBottom, goes to the right.
            _badge.HorizontalAlignment = p is BadgePosition.Left or BadgePosition.LeftTop or BadgePosition.LeftBottom ? HorizontalAlignment.Left
                                       : p is BadgePosition.Top or BadgePosition.Bottom ? HorizontalAlignment.Center : HorizontalAlignment.Right;
            // Bottom, RightBottom and LeftBottom go to the bottom, and Left and Right are centred.
            // Every other position goes to the top.
            _badge.VerticalAlignment = p is BadgePosition.Bottom or BadgePosition.RightBottom or BadgePosition.LeftBottom ? VerticalAlignment.Bottom
                                     : p is BadgePosition.Left or BadgePosition.Right ? VerticalAlignment.Center : VerticalAlignment.Top;
            // A negative margin pushes the badge past the content edge: 8 outward on the edge it
            // sits on, and 6 on every side for the corner positions.
            _badge.Margin = p switch
            {
                BadgePosition.Right => new Thickness(0, 0, -8, 0),
                BadgePosition.Left => new Thickness(-8, 0, 0, 0),
                BadgePosition.Top => new Thickness(0, -8, 0, 0),
                BadgePosition.Bottom => new Thickness(0, 0, 0, -8),
                _ => new Thickness(-6),
            };
        }
    }
}
