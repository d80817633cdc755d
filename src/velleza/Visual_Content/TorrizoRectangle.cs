/*
 * An Avalonia shape that draws a rectangle with rounded corners and can also emit that outline as
 * SVG path data. The drawn geometry and both SVG exports read size and radius through the same
 * GetResolved helpers, so all three clamp the radius to half the shorter side in the same way. One
 * export scales the path into a 100-by-100 box, and the other keeps the control's own units.
 */
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using System;

namespace velleza.Visual_Content;

public class TorrizoRectangle : Shape
{
    public static readonly StyledProperty<double> RadiusProperty =
        AvaloniaProperty.Register<TorrizoRectangle, double>(
            nameof(Radius),
            defaultValue: 0);

    static TorrizoRectangle()
    {
        // Registering these makes Avalonia discard the cached geometry and call
        // CreateDefiningGeometry again; without Bounds, a layout resize would keep drawing the old
        // outline.
        AffectsGeometry<TorrizoRectangle>(
            BoundsProperty,
            RadiusProperty,
            StrokeThicknessProperty);
    }

    public double Radius
    {
        get => GetValue(RadiusProperty);
        set => SetValue(RadiusProperty, value);
    }

    protected override Geometry CreateDefiningGeometry()
    {
        return DefineGeometry();
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        // The control asks only for room for its stroke, so its drawn size comes from an explicit
        // Width or Height or from the arranged bounds.
        return new Size(StrokeThickness, StrokeThickness);
    }

    public double GetResolvedWidth()
    {
        // An explicit Width wins; an unset (NaN) or non-positive value falls back to the arranged
        // bounds, then to 20.
        if (!double.IsNaN(Width) && Width > 0)
            return Width;

        double boundsWidth = Bounds.Width;
        if (!double.IsNaN(boundsWidth) && boundsWidth > 0)
            return boundsWidth;

        return 20;
    }

    public double GetResolvedHeight()
    {
        if (!double.IsNaN(Height) && Height > 0)
            return Height;

        double boundsHeight = Bounds.Height;
        if (!double.IsNaN(boundsHeight) && boundsHeight > 0)
            return boundsHeight;

        return 20;
    }

    public double GetResolvedRadius()
    {
        double value = Radius;
        // A NaN or negative radius becomes 0, which later selects the square-cornered path.
        if (double.IsNaN(value) || value < 0)
            return 0;

        return value;
    }

    private Geometry DefineGeometry()
    {
        var width = GetResolvedWidth();
        var height = GetResolvedHeight();
        var requestedRadius = GetResolvedRadius();
        var maxRadius = Math.Min(width, height) / 2.0;
        // Capping at half the shorter side keeps opposite arcs from overlapping: width 80, height
        // 40 and Radius 30 give a radius of 20, so the short sides become semicircles.
        var radius = Math.Clamp(requestedRadius, 0, maxRadius);

        var geometry = new StreamGeometry();
        using var context = geometry.Open();

        // Radii at or below 0.001 count as zero and produce plain corners instead of
        // near-degenerate arcs.
        if (radius <= 0.001)
        {
            context.BeginFigure(new Point(0, 0), true);
            context.LineTo(new Point(width, 0), true);
            context.LineTo(new Point(width, height), true);
            context.LineTo(new Point(0, height), true);
        }
        else
        {
            // The path starts just after the top-left corner and runs clockwise, with a quarter
            // arc after each straight edge; the last arc returns to the start point.
            context.BeginFigure(new Point(radius, 0), true);
            context.LineTo(new Point(width - radius, 0), true);
            context.ArcTo(new Point(width, radius), new Size(radius, radius), 0, false, SweepDirection.Clockwise, true);
            context.LineTo(new Point(width, height - radius), true);
            context.ArcTo(new Point(width - radius, height), new Size(radius, radius), 0, false, SweepDirection.Clockwise, true);
            context.LineTo(new Point(radius, height), true);
            context.ArcTo(new Point(0, height - radius), new Size(radius, radius), 0, false, SweepDirection.Clockwise, true);
            context.LineTo(new Point(0, radius), true);
            context.ArcTo(new Point(radius, 0), new Size(radius, radius), 0, false, SweepDirection.Clockwise, true);
        }

        context.EndFigure(true);
        return geometry;
    }

    public static string ToNormalizedSvg(TorrizoRectangle source)
    {
        var width = source.GetResolvedWidth();
        var height = source.GetResolvedHeight();
        var radius = source.GetResolvedRadius();

        if (width <= 0 || height <= 0)
            return "M 0 0 H 100 V 100 H 0 Z";

        var maxRadius = Math.Min(width, height) / 2.0;
        var clampedRadius = Math.Clamp(radius, 0, maxRadius);
        if (clampedRadius <= 0.001)
            return "M 0 0 H 100 V 100 H 0 Z";

        // The radius becomes a percentage of each side, so corners turn elliptical when the sides
        // differ: width 200, height 100 and radius 20 give rx 10 and ry 20.
        var rx = (clampedRadius / width) * 100.0;
        var ry = (clampedRadius / height) * 100.0;
        var right = 100.0 - rx;
        var bottom = 100.0 - ry;

        // Invariant formatting keeps '.' as the decimal separator in every culture, and 0.###
        // rounds to three decimals and drops trailing zeros.
        return FormattableString.Invariant($"M {rx:0.###} 0 H {right:0.###} A {rx:0.###} {ry:0.###} 0 0 1 100 {ry:0.###} V {bottom:0.###} A {rx:0.###} {ry:0.###} 0 0 1 {right:0.###} 100 H {rx:0.###} A {rx:0.###} {ry:0.###} 0 0 1 0 {bottom:0.###} V {ry:0.###} A {rx:0.###} {ry:0.###} 0 0 1 {rx:0.###} 0 Z");
    }

    public static string ToAbsoluteSvg(TorrizoRectangle source)
    {
        var width = source.GetResolvedWidth();
        var height = source.GetResolvedHeight();
        var maxRadius = Math.Min(width, height) / 2.0;
        var radius = Math.Clamp(source.GetResolvedRadius(), 0, maxRadius);
        // This uses the same 0.001 threshold as the drawn geometry, but coordinates stay in the
        // control's units.
        if (radius <= 0.001)
            return FormattableString.Invariant($"M 0 0 H {width:0.###} V {height:0.###} H 0 Z");

        var right = width - radius;
        var bottom = height - radius;

        return FormattableString.Invariant($"M {radius:0.###} 0 H {right:0.###} A {radius:0.###} {radius:0.###} 0 0 1 {width:0.###} {radius:0.###} V {bottom:0.###} A {radius:0.###} {radius:0.###} 0 0 1 {right:0.###} {height:0.###} H {radius:0.###} A {radius:0.###} {radius:0.###} 0 0 1 0 {bottom:0.###} V {radius:0.###} A {radius:0.###} {radius:0.###} 0 0 1 {radius:0.###} 0 Z");
    }
}
