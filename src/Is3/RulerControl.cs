/*
 * Draws a millimetre ruler on a cornsilk background, along the control's width or height depending
 * on Orientation. Render turns the control's extent into a whole number of millimetres at 96 DIP
 * per inch. It then draws one tick per millimetre, with longer ticks every 5 and 10 mm, and labels
 * each 10 mm tick with its centimetre count. Registering Orientation as affecting render makes a
 * change of orientation trigger a redraw.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Rendering;

namespace Is3;

public class RulerControl : Control
{
    // Milimetre başına piksel (Avalonia'da 1 DIP = 1/96 inç kabul edilir)
    private const double DipsPerMm = 96.0 / 25.4; // ≈ 3.7795275591

    public static readonly StyledProperty<Orientation> OrientationProperty;

    public Orientation Orientation
    {
        get => GetValue(OrientationProperty);
        set => SetValue(OrientationProperty, value);
    }

    static RulerControl()
    {
        // Orientation Affects-Render olarak işaretlendi
        OrientationProperty = AvaloniaProperty.Register<RulerControl, Orientation>(
            nameof(Orientation), default(Orientation), false, Avalonia.Data.BindingMode.OneWay, null, null, false);

        // Without this call, changing Orientation would leave the old drawing on screen until
        // something else invalidated the control.
        AffectsRender<RulerControl>(OrientationProperty);
    }

    public override void Render(DrawingContext context)
    {
        base.Render(context);

        // Fon rengi
        context.DrawRectangle(Brushes.Cornsilk, null, new Rect(Bounds.Size));

        Pen blackPen = new(Brushes.Black, 1.0,null,PenLineCap.Flat,PenLineJoin.Miter,10);
        Typeface typeface = Typeface.Default;

        // The millimetre count is truncated, not rounded. For example, a width of 100 DIP gives
        // 100 / 3.7795 ≈ 26.46, so 26, and ticks are drawn for 0 through 26 mm.
        int maxMm = (int)((Orientation == Orientation.Horizontal ? Bounds.Width : Bounds.Height) / DipsPerMm);

        // Cetvel çiz
        for (int i = 0; i <= maxMm; i++)
        {
            double position = i * DipsPerMm;
            int tickHeight = 2; // 2 piksel (veya DIP)
            // The checks run from least to most specific so the later one wins. At i = 10, the
            // height is first set to 5 and then overwritten with 10.
            if (i % 5 == 0) tickHeight = 5;
            if (i % 10 == 0) tickHeight = 10;

            if (Orientation == Orientation.Horizontal)
            {
                context.DrawLine(blackPen, new Point(position, 0), new Point(position, tickHeight));
                if (i % 10 == 0)
                {
                    // The label counts centimetres, so the tick at i = 20 mm shows "2".
                    FormattedText text = CreateFormattedText((i / 10).ToString(), typeface);
                    context.DrawText(text, new Point(position + 2, tickHeight)); // 2 DIP boşluk
                }
            }
            else
            {
                context.DrawLine(blackPen, new Point(0, position), new Point(tickHeight, position));
                if (i % 10 == 0)
                {
                    FormattedText text = CreateFormattedText((i / 10).ToString(), typeface);
                    // Subtracting half the text height centres the label vertically on its tick
                    // instead of hanging it below.
                    context.DrawText(text, new Point(tickHeight + 2, position - text.Height/2)); // 2 DIP boşluk
                }
            }
        }
    }

    private FormattedText CreateFormattedText(string text, Typeface typeface)
    {
        return new FormattedText(
            text,
            System.Globalization.CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            typeface,
            10,
            Brushes.Black);
    }
}
