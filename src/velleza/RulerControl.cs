using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;

namespace velleza;
/// <summary>
/// Draws a ruler in centimetres or inches along its width or height.
/// </summary>
public class RulerControl : Control {
	// Avalonia rendering constants
	private const double DipsPerInch = 96.0;
	/// <summary>
	/// 96 DIPs per inch divided by 25.4 mm per inch gives about 3.7795 DIPs per millimetre.
	/// </summary>
	private const double DipsPerMm = DipsPerInch / 25.4; // ~3.7795

	public static readonly StyledProperty<Orientation> OrientationProperty =
		AvaloniaProperty.Register<RulerControl, Orientation>(nameof(Orientation), Orientation.Horizontal);

	public static readonly StyledProperty<bool> IsInchesRulerProperty =
		AvaloniaProperty.Register<RulerControl, bool>(nameof(IsInchesRuler), false);

	public Orientation Orientation {
		get => GetValue(OrientationProperty);
		set => SetValue(OrientationProperty, value);
	}

	public bool IsInchesRuler {
		get => GetValue(IsInchesRulerProperty);
		set => SetValue(IsInchesRulerProperty, value);
	}

	static RulerControl() {
		// Mark properties as affecting rendering so Avalonia knows to call Render when they change
		AffectsRender<RulerControl>(OrientationProperty, IsInchesRulerProperty);
	}

	public override void Render(DrawingContext context) {
		base.Render(context);

		// Draw Background
		context.DrawRectangle(Brushes.Cornsilk, null, new Rect(Bounds.Size));

		// Define Pen for Ticks
		var tickPen = new Pen(Brushes.Black, 1);
		// Font measurement and sizing
		var typeface = Typeface.Default;

		// The ruler runs along the width when horizontal, otherwise along the height.
		double totalLength = Orientation == Orientation.Horizontal ? Bounds.Width : Bounds.Height;

		if ( IsInchesRuler )
			RenderInches(context, tickPen, typeface, totalLength);
		else
			RenderCentimeters(context, tickPen, typeface, totalLength);
	}

	/// <summary>
	/// Ticks use a fixed 6 DIPs per 1/16 inch, so one inch spans 96 DIPs, matching DipsPerInch.
	/// </summary>
	private void RenderInches(DrawingContext context, Pen pen, Typeface typeface, double totalLength) {
		// Visual spacing for 1/16 inch is 6.0 pixels
		double minorStep = 6.0;

		int totalMinorSteps = (int)( totalLength / minorStep );

		for ( int i = 0; i <= totalMinorSteps; i++ ) {
			double offset = i * minorStep;
			int tickLength = 2; // Default 1/16 tick

			// Later checks override earlier ones, so each tick gets the length of its largest
			// division.
			if ( i % 2 == 0 ) tickLength = 4; // 1/8 tick
			if ( i % 4 == 0 ) tickLength = 6; // 1/4 tick
			if ( i % 8 == 0 ) tickLength = 9; // 1/2 tick
			if ( i % 16 == 0 ) tickLength = 12; // Full inch tick

			// Labels appear only on whole-inch ticks; integer division gives the inch number, e.g.
			// i=32 gives "2".
			DrawTickAndLabel(context, pen, typeface, offset, tickLength, i % 16 == 0, ( i / 16 ).ToString());
		}
	}

	/// <summary>
	/// Draws one tick per millimetre, with longer ticks every 5 mm and a labelled tick every 10 mm.
	/// </summary>
	private void RenderCentimeters(DrawingContext context, Pen pen, Typeface typeface, double totalLength) {
		// Render 1mm minor ticks
		int totalMinorSteps = (int)( totalLength / DipsPerMm );

		for ( int i = 0; i <= totalMinorSteps; i++ ) {
			double offset = i * DipsPerMm;
			int tickLength = 2; // Default 1mm tick

			if ( i % 5 == 0 ) tickLength = 5; // 0.5cm (5mm) tick
			if ( i % 10 == 0 ) tickLength = 10; // 1cm (10mm) tick

			// Integer division labels whole centimetres, e.g. i=30 gives "3".
			DrawTickAndLabel(context, pen, typeface, offset, tickLength, i % 10 == 0, ( i / 10 ).ToString());
		}
	}

	/// <summary>
	/// Ticks start at the top or left edge; offset is measured along the ruler.
	/// </summary>
	private void DrawTickAndLabel(DrawingContext context, Pen pen, Typeface typeface, double offset, int tickLength, bool isMajorTick, string label) {
		if ( Orientation == Orientation.Horizontal ) {
			// Draw vertical tick line
			context.DrawLine(pen, new Point(offset, 0), new Point(offset, tickLength));

			if ( isMajorTick ) {
				var text = CreateFormattedText(label, typeface);
				// Draw label positioned right below the tick
				context.DrawText(text, new Point(offset + 2, tickLength));
			}
		}
		else {
			// Draw horizontal tick line
			context.DrawLine(pen, new Point(0, offset), new Point(tickLength, offset));

			if ( isMajorTick ) {
				var text = CreateFormattedText(label, typeface);
				// Draw label positioned right to the right of the tick
				context.DrawText(text, new Point(tickLength + 2, offset - ( text.Height / 2 )));
			}
		}
	}

	/// <summary>
	/// Labels use a fixed size of 10 in black.
	/// </summary>
	private FormattedText CreateFormattedText(string text, Typeface typeface) {
		return new FormattedText(
			text,
			System.Globalization.CultureInfo.CurrentCulture,
			FlowDirection.LeftToRight,
			typeface,
			10,
			Brushes.Black);
	}
}
