using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using velleza.Thumbs;

namespace velleza
{
    /// <summary>
    /// One element's box on the label canvas: the rendered content in labelContentOneBorder, placed,
    /// sized and turned from its vmSingleContent (DataContext), with thumbs to move, resize and rotate it.
    /// </summary>
    public class ucVisualContentSingle : UserControl, I_VisualContentHolder
    {
        public Border labelContentOneBorder { get; } = new Border();

        public object ContentAsAvaControl
        {
            get => labelContentOneBorder.Child;
            set => labelContentOneBorder.Child = value as Control;
        }

        public ucVisualContentSingle()
        {
            Bind(Canvas.LeftProperty, new Binding(nameof(vmSingleContent.Koordinat_Sol)));
            Bind(Canvas.TopProperty, new Binding(nameof(vmSingleContent.Koordinat_Ust)));
            Bind(WidthProperty, new Binding(nameof(vmSingleContent.RazmerEn_Pixelde)));
            Bind(HeightProperty, new Binding(nameof(vmSingleContent.RazmerBoy_Pixelde)));
            var turn = new RotateTransform();
            RenderTransform = turn;
            // Turning about the centre keeps the box in place. Canvas.Left and Top still give its
            // unturned corner.
            RenderTransformOrigin = RelativePoint.Center;
            // A RotateTransform has no DataContext of its own, so the angle binding names the
            // current one as Source and is made again on each change.
            DataContextChanged += (s, e) => turn.Bind(RotateTransform.AngleProperty, new Binding(nameof(vmSingleContent.DonmeAcisi)) { Source = DataContext });

            // This thumb fills the whole box, so a drag anywhere on the content moves it.
            var move = new Thumb { Background = Brushes.Transparent, Opacity = 0 };
            var resize = new Thumb { Width = 8, Height = 8, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Bottom, Background = Brushes.DodgerBlue };
            var rotate = new Thumb { Width = 8, Height = 8, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top, Background = Brushes.DodgerBlue };
            foreach (var t in new[] { resize, rotate })
                t.Bind(IsVisibleProperty, new Binding(nameof(vmSingleContent.IsSelected)));
            // The theme gives a Thumb no look, and a thumb with none takes no pointer: each draws its background.
            foreach (var t in new[] { move, resize, rotate })
                t.Template = new FuncControlTemplate<Thumb>((th, _) => new Border { [!Border.BackgroundProperty] = th[!BackgroundProperty] });

            // The frame is not hit-testable, so presses on it reach the move thumb below.
            var frame = new Border { BorderThickness = new Thickness(1), BorderBrush = Brushes.DodgerBlue, IsHitTestVisible = false };
            frame.Bind(IsVisibleProperty, new Binding(nameof(vmSingleContent.IsSelected)));

            // Later children lie on top. The corner thumbs win over the move thumb, which covers
            // the content.
            Content = new Grid { Children = { labelContentOneBorder, move, frame, resize, rotate } };

            // DataContext is read at each drag, so a new view model is followed.
            new forMoveThumb(move, this, () => DataContext as vmSingleContent);
            new forResizeThumb(resize, this, () => DataContext as vmSingleContent);
            new forRotateThumb(rotate, this, () => DataContext as vmSingleContent);
        }
    }
}
