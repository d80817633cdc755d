/*
 * Resizes a canvas element from an edge or corner thumb, shifting its position to account for the
 * element's rotation. Drag start caches the Canvas, the rotation angle, the render-transform
 * origin and a preEdit snapshot. Each DragDelta calls calcDiff, which chooses the edges to move
 * from the thumb's own VerticalAlignment and HorizontalAlignment, then writes position and size in
 * pixels to the model. DragCompleted converts the last Rect to millimetres and calls fnCommitEdit.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using System;

namespace velleza.Thumbs
{
    class forResizeThumb : _forThumb {



        RotateTransform rotateTransform;
        private double angle;
        private Point transformOrigin;

        /// <summary>
        /// Holds left, top, width and height from the last calcDiff. It is null after DragStarted,
        /// so a refused drag skips the commit.
        /// </summary>
        Rect? lastTransform = null;

        public forResizeThumb(Thumb bunu, Control parent, Func<vmSingleContent> modelGetter) {

            getterModel = modelGetter;
            thumbOzi = bunu;
            elementAdorned = parent;

            thumbOzi.DragStarted += ResizeThumb_DragStarted;
            thumbOzi.DragDelta += ResizeThumb_DragDelta;
            thumbOzi.DragCompleted += ThumbOzi_DragCompleted;

        }

        void ThumbOzi_DragCompleted(object sender, VectorEventArgs e) {

            // Runs only when at least one DragDelta produced a Rect. All four values go through
            // LabelUnits.dip2mm before fnCommitEdit.
            if (lastTransform is Rect r) {
                model.coordinate_left_mm = LabelUnits.dip2mm((decimal)r.X, 2);
                model.coordinate_top_mm = LabelUnits.dip2mm((decimal)r.Y, 2);
                model.size_width_mm = LabelUnits.dip2mm((decimal)r.Width, 2);
                model.size_height_mm = LabelUnits.dip2mm((decimal)r.Height, 2);

                fnCommitEdit();
            }

        }

        private void calcDiff(VectorEventArgs e) {
            var control = (elementAdorned);

            double left = double.IsNaN(Canvas.GetLeft(control)) ? 0 : Canvas.GetLeft(control);
            double top = double.IsNaN(Canvas.GetTop(control)) ? 0 : Canvas.GetTop(control);
            double newWidth = control.Width;
            double newHeight = control.Height;
            double deltaVertical, deltaHorizontal;

            VerticalAlignment myVertAlign = thumbOzi.VerticalAlignment;

            // A Top thumb moves the top edge and a Bottom thumb moves the bottom edge. Center or
            // Stretch leaves the height alone, so a middle side thumb changes only one axis.
            switch (myVertAlign) {
                case VerticalAlignment.Top:
                    // The delta is capped at Height - MinHeight, so height never drops below
                    // MinHeight. Example: with Height 100 and MinHeight 20, a drag of Y +90 gives
                    // delta 80 and a new height of 20. At angle 0, top grows by 80 and left is
                    // unchanged.
                    deltaVertical = Math.Min(e.Vector.Y, control.Height - control.MinHeight);
                    top = top + (deltaVertical * Math.Cos(-angle)) + (transformOrigin.Y * deltaVertical * (1 - Math.Cos(-angle)));
                    left = left + (deltaVertical * Math.Sin(-angle)) - (transformOrigin.Y * deltaVertical * Math.Sin(-angle));
                    newHeight = newHeight - deltaVertical;
                    break;
                case VerticalAlignment.Bottom:
                    // The sign is flipped because dragging a bottom edge down grows the element.
                    // Example: Y +30 gives delta -30, so a height of 100 becomes 130, and at angle
                    // 0 top and left stay put.
                    deltaVertical = Math.Min(-e.Vector.Y, newHeight - control.MinHeight);
                    top = top + (transformOrigin.Y * deltaVertical * (1 - Math.Cos(-angle)));
                    left = left - (deltaVertical * transformOrigin.Y * Math.Sin(-angle));
                    newHeight = newHeight - deltaVertical;
                    break;
                default:
                    break;
            }

            HorizontalAlignment myHorzAlign = thumbOzi.HorizontalAlignment;

            switch (myHorzAlign) {
                case HorizontalAlignment.Left:
                    // The same cap applies to width. At angle 0, a Left drag of X +15 moves left
                    // by 15 and shrinks width by 15. When the element is rotated, the sine and
                    // cosine terms also shift both coordinates.
                    deltaHorizontal = Math.Min(e.Vector.X, newWidth - control.MinWidth);
                    top = top + (deltaHorizontal * Math.Sin(angle)) - (transformOrigin.X * deltaHorizontal * Math.Sin(angle));
                    left = left + (deltaHorizontal * Math.Cos(angle)) + (transformOrigin.X * deltaHorizontal * (1 - Math.Cos(angle)));
                    newWidth = newWidth - deltaHorizontal;
                    break;
                case HorizontalAlignment.Right:
                    // Right edge example: X +30 gives delta -30, so width grows by 30. Position
                    // changes only through the rotation terms, which are zero at angle 0.
                    deltaHorizontal = Math.Min(-e.Vector.X, newWidth - control.MinWidth);
                    top = top - (transformOrigin.X * deltaHorizontal * Math.Sin(angle));
                    left = left + (deltaHorizontal * transformOrigin.X * (1 - Math.Cos(angle)));
                    newWidth = newWidth - deltaHorizontal;
                    break;

                default:
                    break;
            }
            lastTransform = new Rect(left, top, newWidth, newHeight);
        }

        private void ResizeThumb_DragStarted(object sender, VectorEventArgs e) {

            lastTransform = null;

            if (kanvaBaba is null) kanvaBaba = AvaCommon.UtilsAvaTorrizo.FindParentOfType<Canvas>(elementAdorned);

            if (kanvaBaba is null) return;

            if (model is null || model.IsPositionAndRotationLocked) return;

            model.Baba.seciliTekIcerik = model;

            transformOrigin = elementAdorned.RenderTransformOrigin.Point;
            rotateTransform = elementAdorned.RenderTransform as RotateTransform;

            if (rotateTransform is not null) angle = rotateTransform.Angle * Math.PI / 180.0;
            else angle = 0.0;

            preEdit = model.CopyShallow();


        }



        void ResizeThumb_DragDelta(object? sender, VectorEventArgs e) {

            if (kanvaBaba is null) return;

            // Reads the model fresh from getterModel into a local, shadowing the inherited model
            // member for the rest of this handler.
            var model = getterModel?.Invoke();

            if (model is null) return;
            if (model.IsPositionAndRotationLocked) return;

            calcDiff(e);

            if (lastTransform is Rect r) {
                model.Koordinat_Sol = ((decimal)r.X);
                model.Koordinat_Ust = ((decimal)r.Y);
                model.RazmerEn_Pixelde = ((decimal)r.Width);
                model.RazmerBoy_Pixelde = ((decimal)r.Height);

                e.Handled = true;
            }

        }

    }
}
