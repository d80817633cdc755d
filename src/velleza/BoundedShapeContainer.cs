using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using System;

namespace velleza {
	/// <summary>
	/// Decorator that insets its Shape child by the stroke thickness so the stroke stays inside the
	/// container's bounds.
	/// </summary>
	public class BoundedShapeContainer : Decorator {
		static BoundedShapeContainer() {
			// Changing the child triggers a new measure.
			AffectsMeasure<BoundedShapeContainer>(ChildProperty);
		}

		protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change) {
			base.OnPropertyChanged(change);

			if ( change.Property == ChildProperty ) {
				// Unsubscribe from old Shape
				if ( change.OldValue is Shape oldShape ) {
					// Unsubscribing the old shape keeps it from triggering arranges on this
					// container after replacement.
					oldShape.PropertyChanged -= Shape_PropertyChanged;
				}

				// Subscribe to new Shape
				if ( change.NewValue is Shape newShape ) {
					// Clear any explicit size so the container decides the shape's bounds
					newShape.ClearValue(Layoutable.WidthProperty);
					// An explicit Width or Height would override the inset size computed in
					// arrange.
					newShape.ClearValue(Layoutable.HeightProperty);

					newShape.PropertyChanged += Shape_PropertyChanged;
				}
			}
		}

		private void Shape_PropertyChanged(object? sender, AvaloniaPropertyChangedEventArgs e) {
			// Invalidate arrange when StrokeThickness changes
			// This ensures the child is inset again by the new thickness
			if ( e.Property == Shape.StrokeThicknessProperty ) {
				// Only arrange is invalidated; the desired size from measure stays stale until
				// something else triggers a measure.
				InvalidateArrange();
			}
		}

		/// <summary>
		/// Measures the child in the space left after removing one full stroke thickness, then
		/// reports the outer size.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize) {
			if ( Child == null )
				return new Size();

			// Get the shape's current stroke thickness
			double strokeThickness = ( Child as Shape )?.StrokeThickness ?? 0;

			// Reduce available space by stroke thickness
			// This represents the inset rectangle where the shape will be drawn
			Size childAvailableSize = new Size(
				Math.Max(0, availableSize.Width - strokeThickness),
				Math.Max(0, availableSize.Height - strokeThickness)
			);

			// Measure child with reduced size
			Child.Measure(childAvailableSize);
			Size childDesiredSize = Child.DesiredSize;

			// If child has no natural size, use available space
			// This handles Rectangle/Ellipse that have no size constraints
			double width = childDesiredSize.Width;
			double height = childDesiredSize.Height;

			// Shapes with no natural size fill the finite available space; under an infinite
			// constraint they stay 0 wide or high.
			if ( width == 0 && !double.IsInfinity(availableSize.Width) ) {
				width = Math.Max(0, availableSize.Width - strokeThickness);
			}
			if ( height == 0 && !double.IsInfinity(availableSize.Height) ) {
				height = Math.Max(0, availableSize.Height - strokeThickness);
			}

			// Return the OUTER bounding box size (including stroke thickness)
			// This ensures WrapPanel and other parents allocate enough space
			return new Size(width + strokeThickness, height + strokeThickness);
		}

		/// <summary>
		/// Example: finalSize 100x50 with stroke 4 arranges the child at (2,2) with size 96x46.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize) {
			if ( Child == null )
				return finalSize;

			// Get stroke thickness
			double strokeThickness = ( Child as Shape )?.StrokeThickness ?? 0;
			double halfThickness = strokeThickness / 2.0;

			// Calculate inset rectangle (shape bounds)
			// We INSET by halfThickness on each side because:
			// - Shape is centered on its bounds
			// - Stroke extends outward by halfThickness
			// - So shape bounds must be inset to keep stroke within finalSize
			double childWidth = Math.Max(0, finalSize.Width - strokeThickness);
			double childHeight = Math.Max(0, finalSize.Height - strokeThickness);

			Rect childBounds = new Rect(
				halfThickness,
				halfThickness,
				childWidth,
				childHeight
			);

			// Arrange child in inset position
			Child.Arrange(childBounds);

			return finalSize;
		}
	}
}
