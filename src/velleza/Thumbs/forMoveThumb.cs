/*
 * Moves a canvas element when its thumb is dragged. DragStarted finds and caches the parent Canvas
 * in kanvaBaba and stops when the model is missing or locked; otherwise it records the element's
 * rotation in radians and snapshots the model into preEdit. Each DragDelta runs calcDiff to turn
 * the drag vector into a new left and top in DIPs, then writes them to the model's pixel
 * coordinates. DragCompleted converts the last position to millimetres and calls fnCommitEdit.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Media;
using System;

namespace velleza.Thumbs
{
    class forMoveThumb : _forThumb {

        RotateTransform rotateTransform;
        private double angle;
        private Point transformOrigin;

        /// <summary>
        /// Stays null until a DragDelta computes a position. DragStarted resets it, so a refused
        /// drag (no canvas, or a locked model) never commits on completion.
        /// </summary>
        Rect? lastTransform = null;

        private void calcDiff(VectorEventArgs e) {
            var control = (elementAdorned);

            double left = Canvas.GetLeft(control);
            double top = Canvas.GetTop(control);

            var point = new Point(e.Vector.X, e.Vector.Y);

            // The drag vector is rotated by the element's angle before it is added. Example at 90
            // degrees: (10, 0) becomes about (0, 10), so the element moves down the canvas.
            if (angle != 0.0) {
                point = RotateVector2d(e.Vector.X, e.Vector.Y, angle);
            }

            double the_l;
            // Canvas.GetLeft returns NaN when no position was set, so that case counts as 0.
            if (double.IsNaN(left)) the_l = 0d;
            else the_l = left;

            double the_t;
            if (double.IsNaN(top)) the_t = 0d;
            else the_t = top;

            left = the_l + point.X;
            top = the_t + point.Y;

            lastTransform = new Rect(left, top, 0, 0);


        }

        public forMoveThumb(Thumb bunu, Control parent, Func<vmSingleContent> modelGetter) {

            getterModel = modelGetter;
            thumbOzi = bunu;
            elementAdorned = parent;

            thumbOzi.DragStarted += ((s, e) => {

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
            });

            thumbOzi.DragDelta += ((s, e) => {


                if (kanvaBaba is null) return;

                if (model is null || model.IsPositionAndRotationLocked) return;

                calcDiff(e);

                if (lastTransform is Rect r) {
                    model.Koordinat_Sol = ((decimal)r.X);
                    model.Koordinat_Ust = ((decimal)r.Y);
                }
                e.Handled = true;
            });

            thumbOzi.DragCompleted += ((s, e) => {

                if (lastTransform is Rect r) {
                    // Converts the final DIP position with LabelUnits.dip2mm, passing 2 as the
                    // second argument, before fnCommitEdit.
                    model.coordinate_left_mm = LabelUnits.dip2mm((decimal)r.X, 2);
                    model.coordinate_top_mm = LabelUnits.dip2mm((decimal)r.Y, 2);
                    fnCommitEdit();
                }

            });

        }

        static Point RotateVector2d(double x0, double y0, double rad) {
            return new Point(
                x0 * Math.Cos(rad) - y0 * Math.Sin(rad),
                x0 * Math.Sin(rad) + y0 * Math.Cos(rad)
                );
        }

        /// <summary>
        /// Wraps the degree value into one turn before converting it. Example: 450 becomes 90,
        /// which becomes pi/2.
        /// </summary>
        static double D2R(double degree) {
            double value = degree % 360;
            return (value * Math.PI) / 180.0;
        }

    }
}
