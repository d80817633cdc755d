/*
 * Declares attached properties for label elements that hold millimetre and decimal values, and
 * mirrors each one into the matching native Avalonia property whenever it changes. The static
 * constructor registers the change handlers. Margins are converted from mm to device-independent
 * units with LabelUnits.mm2dip and recombined into one Thickness. Stroke thickness is converted
 * the same way, while opacity and miter limit are copied across as doubles without unit
 * conversion. Because the handlers rewrite the native properties, a value set directly on Margin
 * or StrokeThickness is replaced the next time the matching mm property changes.
 */
using System;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;

namespace velleza;


public static class LabelElementProps
{
    /// <summary>
    /// Registered on Control, but only the Shape handler in the static constructor reacts to it, so
    /// on non-Shape controls the value is stored and has no visual effect.
    /// </summary>
    public static readonly AttachedProperty<decimal> StrokeThicknessMmProperty =
     AvaloniaProperty.RegisterAttached<Control, decimal>(
         "StrokeThicknessMm", typeof(LabelElementProps), 0);

    // Clean mm properties (no dip suffix)
    public static readonly AttachedProperty<decimal> MarginLeftMmProperty =
     AvaloniaProperty.RegisterAttached<Control, decimal>(
         "MarginLeftMm", typeof(LabelElementProps), 0);

    public static readonly AttachedProperty<decimal> MarginTopMmProperty =
     AvaloniaProperty.RegisterAttached<Control, decimal>(
         "MarginTop", typeof(LabelElementProps), 0);

    public static readonly AttachedProperty<decimal> MarginRightMmProperty =
     AvaloniaProperty.RegisterAttached<Control, decimal>(
         "MarginRight", typeof(LabelElementProps), 0);

    public static readonly AttachedProperty<decimal> MarginBottomMmProperty =
     AvaloniaProperty.RegisterAttached<Control, decimal>(
         "MarginBottomMm", typeof(LabelElementProps), 0);

    // Opacity for Rectangle/Ellipse (not Canvas/Line)
    public static readonly AttachedProperty<decimal> OpacityProperty =
      AvaloniaProperty.RegisterAttached<Control, decimal>(
          "Opacity", typeof(LabelElementProps), 1.0m);

    public static decimal GetMarginLeftMm(Control element) =>
        element.GetValue(MarginLeftMmProperty);

    public static void SetMarginLeftMm(Control element, decimal value) =>
        element.SetValue(MarginLeftMmProperty, value);

    public static decimal GetMarginTopMm(Control element) =>
  element.GetValue(MarginTopMmProperty);

    public static void SetMarginTopMm(Control element, decimal value) =>
        element.SetValue(MarginTopMmProperty, value);

    public static decimal GetMarginRightMm(Control element) =>
  element.GetValue(MarginRightMmProperty);

    public static void SetMarginRightMm(Control element, decimal value) =>
        element.SetValue(MarginRightMmProperty, value);

    public static decimal GetMarginBottomMm(Control element) =>
  element.GetValue(MarginBottomMmProperty);

    public static void SetMarginBottomMm(Control element, decimal value) =>
        element.SetValue(MarginBottomMmProperty, value);

    public static decimal GetOpacity(Control element) =>
    element.GetValue(OpacityProperty);

    public static void SetOpacity(Control element, decimal value) =>
        element.SetValue(OpacityProperty, value);


    // MiterLimit - in sharp (spikes) , “How pointed do sharp corners (strokes) of closed figures (shapes) get?””
    // 1: never pointed
    // 4: do not draw sharp edges pointier than 4
    // etc.
    // wpf default / Avalonia default: 4
    public static readonly AttachedProperty<decimal> MiterLimitProperty =
          AvaloniaProperty.RegisterAttached<Shape, decimal>(
             "MiterLimit", typeof(LabelElementProps), 4);

    public static Decimal GetStrokeThicknessMm(Shape element) =>
    element.GetValue(StrokeThicknessMmProperty);

    public static void SetStrokeThicknessMm(Shape element, Decimal value) =>
        element.SetValue(StrokeThicknessMmProperty, value);

    public static Decimal GetMiterLimit(Shape element) =>
        element.GetValue(MiterLimitProperty);

    public static void SetMiterLimit(Shape element, Decimal value) =>
        element.SetValue(MiterLimitProperty, value);

    /// <summary>
    /// The handlers are registered on first use of this class, which happens no later than the
    /// first access to one of its property fields, so they are in place before any value can be
    /// set.
    /// </summary>
    static LabelElementProps()
    {
        // Each margin handler reads the other three stored mm values and rebuilds the whole
        // Thickness, so all four sides stay consistent; e.g. left 2 mm gives about 7.559 DIPs
        // while the other sides keep their converted values.
        MarginLeftMmProperty.Changed.AddClassHandler<Control>((ctrl, e) =>
        {
            // NewValue is a boxed decimal, so it is unboxed as decimal before the cast to double.
            var newLeft = LabelUnits.mm2dip((double)(decimal)e.NewValue);
            var top = LabelUnits.mm2dip((double)GetMarginTopMm(ctrl));
            var right = LabelUnits.mm2dip((double)GetMarginRightMm(ctrl));
            var bottom = LabelUnits.mm2dip((double)GetMarginBottomMm(ctrl));
            ctrl.Margin = new Thickness(newLeft, top, right, bottom);
        });

        MarginTopMmProperty.Changed.AddClassHandler<Control>((ctrl, e) =>
        {
            var left = LabelUnits.mm2dip((double)GetMarginLeftMm(ctrl));
            var newTop = LabelUnits.mm2dip((double)(decimal)e.NewValue);
            var right = LabelUnits.mm2dip((double)GetMarginRightMm(ctrl));
            var bottom = LabelUnits.mm2dip((double)GetMarginBottomMm(ctrl));
            ctrl.Margin = new Thickness(left, newTop, right, bottom);
        });

        MarginRightMmProperty.Changed.AddClassHandler<Control>((ctrl, e) =>
        {
            var left = LabelUnits.mm2dip((double)GetMarginLeftMm(ctrl));
            var top = LabelUnits.mm2dip((double)GetMarginTopMm(ctrl));
            var newRight = LabelUnits.mm2dip((double)(decimal)e.NewValue);
            var bottom = LabelUnits.mm2dip((double)GetMarginBottomMm(ctrl));
            ctrl.Margin = new Thickness(left, top, newRight, bottom);
        });

        MarginBottomMmProperty.Changed.AddClassHandler<Control>((ctrl, e) =>
        {
            var left = LabelUnits.mm2dip((double)GetMarginLeftMm(ctrl));
            var top = LabelUnits.mm2dip((double)GetMarginTopMm(ctrl));
            var right = LabelUnits.mm2dip((double)GetMarginRightMm(ctrl));
            var newBottom = LabelUnits.mm2dip((double)(decimal)e.NewValue);
            ctrl.Margin = new Thickness(left, top, right, newBottom);
        });

        // The decimal value is passed straight to Control.Opacity with no clamping, so it is
        // expected in the 0 to 1 range.
        OpacityProperty.Changed.AddClassHandler<Control>((shape, e) =>
        {
            double v = (double)(decimal)e.NewValue;
            shape.Opacity = v;
        });

        // Attached only to Shape instances; the mm value becomes DIPs, e.g. 0.5 mm gives about
        // 1.89.
        StrokeThicknessMmProperty.Changed.AddClassHandler<Shape>((ctrl, e) =>
        {
            ctrl.StrokeThickness = LabelUnits.mm2dip((double)(decimal)e.NewValue);
        });

        // The miter limit is a ratio, so it is copied without mm conversion.
        MiterLimitProperty.Changed.AddClassHandler<Shape>((shape, e) =>
        {
            shape.StrokeMiterLimit = (double)(decimal)e.NewValue;
        });
    }
}
