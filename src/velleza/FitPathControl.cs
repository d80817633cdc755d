/*
 * Draws a path geometry scaled and positioned to fit the control's size, with the stroke kept
 * inside the edges. Data takes the geometry directly, and DataString takes path markup that is
 * parsed into Data. Any non-None Stretch set on the base shape is moved into FitStretch, and
 * Stretch is reset to None. The fitted geometry is rebuilt when bounds, data, fit mode or stroke
 * change.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Avalonia.Reactive;

namespace velleza
{
    public class FitPathControl : Shape
    {
        public static readonly StyledProperty<Geometry?> DataProperty =
            AvaloniaProperty.Register<FitPathControl, Geometry?>(nameof(Data));

        public static readonly StyledProperty<string?> DataStringProperty =
            AvaloniaProperty.Register<FitPathControl, string?>(nameof(DataString));

        public static readonly StyledProperty<Stretch> FitStretchProperty =
            AvaloniaProperty.Register<FitPathControl, Stretch>(nameof(FitStretch), Stretch.Fill);

        static FitPathControl()
        {
            // Defaulting to None stops the base shape from stretching, because
            // DefineFittedGeometry does the fitting through FitStretch instead.
            StretchProperty.OverrideDefaultValue<FitPathControl>(Stretch.None);

            StretchProperty.Changed.AddClassHandler<FitPathControl>((ctrl, e) =>
            {
                if (e.NewValue is Stretch s && s != Stretch.None)
                {
                    ctrl.FitStretch = s;
                    // Resetting to None stops the base class from stretching the fitted geometry a
                    // second time, and the None value fails the check above, so the handler does
                    // not loop.
                    ctrl.SetCurrentValue(StretchProperty, Stretch.None);
                }
            });

            DataStringProperty.Changed.AddClassHandler<FitPathControl>((ctrl, e) =>
            {
                var s = e.NewValue as string;
                // Blank or whitespace-only text clears Data.
                ctrl.Data = string.IsNullOrWhiteSpace(s) ? null : StreamGeometry.Parse(s);
            });

            // Bounds is listed so that a resize rebuilds the fitted geometry.
            AffectsGeometry<FitPathControl>(
                BoundsProperty,
                DataProperty,
                FitStretchProperty,
                StrokeThicknessProperty,
                StrokeProperty);
        }

        public Geometry? Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        public string? DataString
        {
            get => GetValue(DataStringProperty);
            set => SetValue(DataStringProperty, value);
        }

        public Stretch FitStretch
        {
            get => GetValue(FitStretchProperty);
            set => SetValue(FitStretchProperty, value);
        }

        protected override Geometry? CreateDefiningGeometry() => DefineFittedGeometry();

        protected override Size MeasureOverride(Size availableSize)
        {
            // Stroke counts only when a brush is set and the thickness is positive, the same rule
            // DefineFittedGeometry uses.
            double stroke = (Stroke != null && StrokeThickness > 0) ? StrokeThickness : 0;

            if (Data != null)
            {
                var b = Data.Bounds;
                // The desired size is the geometry's own extent plus one stroke width, whatever
                // availableSize is.
                return new Size(b.Width + stroke, b.Height + stroke);
            }
            return new Size(stroke, stroke);
        }

        public double GetResolvedWidth()
        {
            // An explicit Width wins, then the laid-out Bounds, then a fallback of 20 when neither
            // is a positive number.
            if (!double.IsNaN(Width) && Width > 0) return Width;
            var b = Bounds.Width;
            if (!double.IsNaN(b) && b > 0) return b;
            return 20;
        }

        public double GetResolvedHeight()
        {
            if (!double.IsNaN(Height) && Height > 0) return Height;
            var b = Bounds.Height;
            if (!double.IsNaN(b) && b > 0) return b;
            return 20;
        }

        private Geometry? DefineFittedGeometry()
        {
            var g = Data;
            if (g == null) return null;

            var bounds = g.Bounds;
            // A geometry with zero width or height, such as a horizontal line, would divide by
            // zero in the scale factors, so it is returned unfitted.
            if (bounds.Width <= 0 || bounds.Height <= 0) return g;

            double outerW = GetResolvedWidth();
            double outerH = GetResolvedHeight();

            double stroke = (Stroke != null && StrokeThickness > 0) ? StrokeThickness : 0;
            // Half the stroke is reserved on each side. For example, an outer width of 20 with
            // stroke 2 leaves availW 18, starting at x 1.
            double padLeft = stroke / 2.0, padTop = stroke / 2.0;
            double availW = Math.Max(0, outerW - stroke);
            double availH = Math.Max(0, outerH - stroke);

            if (availW <= 0 || availH <= 0)
                return new StreamGeometry();

            double sx = 1.0, sy = 1.0, tx = 0.0, ty = 0.0;

            switch (FitStretch)
            {
                case Stretch.Fill:
                    sx = availW / bounds.Width;
                    sy = availH / bounds.Height;
                    tx = padLeft - bounds.X * sx;
                    ty = padTop - bounds.Y * sy;
                    break;

                case Stretch.Uniform:
                    // For bounds 10x5 in an 18x18 area, the scale is min(1.8, 3.6) = 1.8, so the
                    // height becomes 9 and is centred with an extra (18 - 9) / 2 = 4.5.
                    var uniform = Math.Min(availW / bounds.Width, availH / bounds.Height);
                    sx = sy = uniform;
                    var uw = bounds.Width * uniform;
                    var uh = bounds.Height * uniform;
                    tx = padLeft + (availW - uw) / 2.0 - bounds.X * uniform;
                    ty = padTop + (availH - uh) / 2.0 - bounds.Y * uniform;
                    break;

                case Stretch.UniformToFill:
                    // The larger factor covers the whole area, and the overflow is centred so it
                    // spills equally past both edges.
                    var fill = Math.Max(availW / bounds.Width, availH / bounds.Height);
                    sx = sy = fill;
                    var fw = bounds.Width * fill;
                    var fh = bounds.Height * fill;
                    tx = padLeft + (availW - fw) / 2.0 - bounds.X * fill;
                    ty = padTop + (availH - fh) / 2.0 - bounds.Y * fill;
                    break;

                case Stretch.None:
                default:
                    // Without scaling, this only moves the geometry's top-left corner onto the
                    // padding corner.
                    tx = padLeft - bounds.X;
                    ty = padTop - bounds.Y;
                    break;
            }

            var m = new Matrix(sx, 0, 0, sy, tx, ty);

            var group = new GeometryGroup { FillRule = FillRule.NonZero };
            // The transform is set on a wrapping group, so the Data geometry itself is left
            // unchanged.
            group.Transform = new MatrixTransform(m);
            group.Children.Add(g);

            return group;
        }
    }
}
