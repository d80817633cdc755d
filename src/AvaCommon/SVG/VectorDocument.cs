/*
 * Holds a vector drawing as JSON-serializable data and turns it into Avalonia visuals. A
 * VectorDocument carries a size and an ordered list of VectorElement path records, and it
 * round-trips through JSON using the VectorJsonContext metadata. Two renderers walk the same
 * element list in the same order: ToCanvas builds one Path control per element, and ToDrawingGroup
 * builds GeometryDrawings, which ToDrawingImage then wraps. Both renderers prepend a fill-rule
 * prefix to each path string, apply an optional six-value matrix, and drop any element whose
 * building throws.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Path = Avalonia.Controls.Shapes.Path;

namespace AvaCommon.SVG;

/// <summary>
/// Elements are drawn in list order, so later entries paint over earlier ones in both the Canvas
/// and the DrawingGroup output.
/// </summary>
public sealed class VectorDocument
{
    /// <summary>
    /// Width and Height size only the Canvas built by ToCanvas; ToDrawingGroup never reads them.
    /// </summary>
    [JsonPropertyName("width")]
    public double Width { get; set; } = 100;

    [JsonPropertyName("height")]
    public double Height { get; set; } = 100;

    [JsonPropertyName("elements")]
    public List<VectorElement> Elements { get; set; } = [];

    // Serialize this document to JSON.
    public string ToJson(bool indented = false)
    {
        // The indented flag only selects which context metadata is used; the JSON property names
        // stay the same either way.
        return JsonSerializer.Serialize(
            this,
            indented ? VectorJsonContext.DefaultIndented.VectorDocument : VectorJsonContext.Default.VectorDocument
        );
    }

    // Deserialize a JSON string into a VectorDocument.
    public static VectorDocument? FromJson(string json)
    {
        // System.Text.Json returns null when the input is the JSON literal null and throws a
        // JsonException on malformed text, so callers must handle both.
        return JsonSerializer.Deserialize(json, VectorJsonContext.Default.VectorDocument);
    }

    #region Rendering Methods

    // Convert the VectorDocument into an Avalonia Canvas (Visual Tree)
    public Canvas ToCanvas()
    {
        var canvas = new Canvas
        {
            Width = Width,
            Height = Height
        };

        foreach (var element in Elements)
        {
            // Elements with empty or whitespace-only path data are skipped before parsing and
            // produce no child.
            if (!string.IsNullOrWhiteSpace(element.PathData))
            {
                try {
                    // Prepend the fill rule unless the path data already starts with one
                    string pathData = element.PathData;
                    // Any data starting with F or f is taken to carry its own fill rule. In
                    // Avalonia path markup, F0 means EvenOdd and F1 means NonZero, so "M0 0 L10
                    // 10" with fillRule "evenodd" becomes "F0 M0 0 L10 10", and every other
                    // fillRule value becomes F1.
                    if (!pathData.StartsWith("F", StringComparison.OrdinalIgnoreCase))
                    {
                        pathData = element.FillRule.Equals("evenodd", StringComparison.OrdinalIgnoreCase) 
                                   ? "F0 " + pathData 
                                   : "F1 " + pathData;
                    }

                    var geometry = StreamGeometry.Parse(pathData);

                    // The six values map in order to M11, M12, M21, M22, M31 and M32. For example,
                    // [1,0,0,1,10,5] shifts the path 10 right and 5 down. Arrays of any other
                    // length are ignored, and an identity matrix adds no transform.
                    if (element.Transform != null && element.Transform.Length == 6)
                    {
                        var matrix = new Matrix(element.Transform[0], element.Transform[1], element.Transform[2], element.Transform[3], element.Transform[4], element.Transform[5]);
                        if (!matrix.IsIdentity)
                            geometry.Transform = new MatrixTransform(matrix);
                    }

                    // Unlike ToDrawingGroup, this path passes Opacity through unclamped and leaves
                    // StrokeMiterLimit unused.
                    var path = new Path
                    {
                        Data = geometry,
                        Fill = SvgColorHelper.FromHtmlHex(element.Fill),
                        Stroke = SvgColorHelper.FromHtmlHex(element.Stroke),
                        StrokeThickness = element.StrokeWidth,
                        Opacity = element.Opacity,
                        StrokeLineCap = SvgShapeHelper.ToPenLineCap(element.StrokeLineCap),
                        StrokeJoin = SvgShapeHelper.ToPenLineJoin(element.StrokeLineJoin),
                        StrokeDashOffset = element.StrokeDashOffset
                    };

                    if (element.StrokeDashArray != null && element.StrokeDashArray.Length > 0)
                        path.StrokeDashArray = new AvaloniaList<double>(element.StrokeDashArray);

                    // Because the add is the last step inside the try, an element that fails
                    // partway never leaves a half-built child on the canvas.
                    canvas.Children.Add(path);
                }
                catch 
                {
                    // Skip malformed paths so the rest of the icon can still render
                }
            }
        }

        return canvas;
    }

    // Convert the VectorDocument into an Avalonia DrawingGroup (High Resolution Presentation)
    public DrawingGroup ToDrawingGroup()
    {
        var group = new DrawingGroup();

        foreach (var element in Elements)
        {
            if (!string.IsNullOrWhiteSpace(element.PathData))
            {
                try
                {
                    string pathData = element.PathData;
                    if (!pathData.StartsWith("F", StringComparison.OrdinalIgnoreCase))
                    {
                        pathData = element.FillRule.Equals("evenodd", StringComparison.OrdinalIgnoreCase)
                                   ? "F0 " + pathData
                                   : "F1 " + pathData;
                    }

                    var geometry = StreamGeometry.Parse(pathData);

                    if (element.Transform != null && element.Transform.Length == 6)
                    {
                        var matrix = new Matrix(element.Transform[0], element.Transform[1], element.Transform[2], element.Transform[3], element.Transform[4], element.Transform[5]);
                        if (!matrix.IsIdentity)
                            geometry.Transform = new MatrixTransform(matrix);
                    }

                    IBrush? fillBrush = SvgColorHelper.FromHtmlHex(element.Fill);
                    Pen? strokePen = null;
                    // A pen is made only when the stroke parses to a brush and the width is
                    // positive, so a zero width means the element has fill only.
                    IBrush? strokeBrush = SvgColorHelper.FromHtmlHex(element.Stroke);

                    if (strokeBrush is not null && element.StrokeWidth > 0)
                    {
                        strokePen = new Pen
                        {
                            Brush = strokeBrush,
                            Thickness = element.StrokeWidth,
                            LineCap = SvgShapeHelper.ToPenLineCap(element.StrokeLineCap),
                            LineJoin = SvgShapeHelper.ToPenLineJoin(element.StrokeLineJoin),
                            MiterLimit = element.StrokeMiterLimit
                        };
                        
                        // Here the dash offset travels inside the DashStyle. ToCanvas instead sets
                        // StrokeDashOffset on the Path even when no dash array exists.
                        if (element.StrokeDashArray != null && element.StrokeDashArray.Length > 0)
                            strokePen.DashStyle = new DashStyle(new AvaloniaList<double>(element.StrokeDashArray), element.StrokeDashOffset);
                    }

                    var drawing = new GeometryDrawing
                    {
                        Geometry = geometry,
                        Brush = fillBrush,
                        Pen = strokePen
                    };

                    // Only an opacity below 1 gets a wrapping group. A value of 1.5 is drawn
                    // directly at full opacity, and -0.2 is clamped to 0 in the nested group.
                    if (element.Opacity < 1.0)
                    {
                        var group2 = new DrawingGroup { Opacity = Math.Clamp(element.Opacity, 0.0, 1.0) };
                        group2.Children.Add(drawing);
                        group.Children.Add(group2);
                    }
                    else
                    {
                        group.Children.Add(drawing);
                    }
                }
                catch
                {
                    // Skip malformed paths so the rest of the icon can still render
                }
            }
        }

        return group;
    }

    // Convert the VectorDocument into a DrawingImage for use in UI elements
    public DrawingImage ToDrawingImage() => new DrawingImage { Drawing = ToDrawingGroup() };

    #endregion Rendering Methods
}

public sealed class VectorElement
{
    /// <summary>
    /// Path data is kept as raw path markup. A leading F or f selects its own fill rule and
    /// overrides FillRule.
    /// </summary>
    [JsonPropertyName("d")]
    public string PathData { get; set; } = string.Empty;

    /// <summary>
    /// JsonIgnoreCondition.Never makes these properties serialize even when null or default,
    /// whatever the global ignore setting is.
    /// </summary>
    [JsonPropertyName("fill")]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string Fill { get; set; } = "#000000ff";

    // Optional configuration parameters from SVG source files to preserve visual fidelity.
    [JsonPropertyName("fillRule")]
    public string FillRule { get; set; } = "nonzero";

    [JsonPropertyName("stroke")]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public string? Stroke { get; set; }

    [JsonPropertyName("strokeWidth")]
    public double StrokeWidth { get; set; } = 1;

    [JsonPropertyName("strokeLineCap")]
    public string StrokeLineCap { get; set; } = "butt";

    [JsonPropertyName("strokeLineJoin")]
    public string StrokeLineJoin { get; set; } = "miter";

    [JsonPropertyName("strokeMiterLimit")]
    public double StrokeMiterLimit { get; set; } = 4.0;

    [JsonPropertyName("strokeDashArray")]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public double[]? StrokeDashArray { get; set; }

    [JsonPropertyName("strokeDashOffset")]
    public double StrokeDashOffset { get; set; } = 0;

    /// <summary>
    /// Read as-is by ToCanvas and clamped to 0..1 by ToDrawingGroup.
    /// </summary>
    [JsonPropertyName("opacity")]
    public double Opacity { get; set; } = 1;

    [JsonPropertyName("transform")]
    [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public double[]? Transform { get; set; }
}
