/*
 * Rotates an element when its thumb is dragged around the element's centre. The pointer handlers
 * are added with handledEventsToo set, so they still run after the Thumb has handled the events. A
 * left-button press fixes the pivot at the element's centre in Canvas coordinates, records the
 * pointer's offset from it and the model's DonmeAcisi, then sets _isDragging. Each move measures
 * the signed angle swept since the press and rounds it to whole degrees. It then stores
 * initialAngle plus that amount through LabelUnits.ToCanonicalRotation. Release or loss of capture
 * calls fnCommitEdit and ends the drag.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.VisualTree;
using System;

namespace velleza.Thumbs
{
    class forRotateThumb : _forThumb {
        private decimal initialAngle;

        // in canvas coordinates
        private Vector startVector;
        private Point centerPoint;
        /// <summary>
        /// Set only after every check in the press handler passes, so pointer moves after a refused
        /// press do nothing.
        /// </summary>
        private bool _isDragging;

        public forRotateThumb(Thumb bunu, Control parent, Func<vmSingleContent> modelGetter) {
            getterModel = modelGetter;
            thumbOzi = bunu;
            elementAdorned = parent;

            thumbOzi.AddHandler(InputElement.PointerPressedEvent, RotateThumb_PointerPressed, RoutingStrategies.Bubble, true);
            thumbOzi.AddHandler(InputElement.PointerMovedEvent, RotateThumb_PointerMoved, RoutingStrategies.Bubble, true);
            thumbOzi.AddHandler(InputElement.PointerReleasedEvent, RotateThumb_PointerReleased, RoutingStrategies.Bubble, true);
            thumbOzi.AddHandler(InputElement.PointerCaptureLostEvent, RotateThumb_PointerCaptureLost, RoutingStrategies.Bubble, true);
        }

        private void RotateThumb_PointerPressed(object sender, PointerPressedEventArgs e) {

            if (kanvaBaba is null) kanvaBaba = elementAdorned.FindAncestorOfType<Canvas>();

            if (kanvaBaba is null) return;

            if (model is null || model.IsPositionAndRotationLocked) return;
            if (!e.GetCurrentPoint(thumbOzi).Properties.IsLeftButtonPressed) return;

            preEdit = model.CopyShallow();

            model.Baba.seciliTekIcerik = model;

            var control = elementAdorned;

            if (control.Bounds.Width <= 0 || control.Bounds.Height <= 0) return;

            // Forces the pivot to the centre so that the rotation and the measured vectors share
            // the same point.
            control.RenderTransformOrigin = RelativePoint.Center;
            var origin = control.RenderTransformOrigin;
            var originPx = origin.ToPixels(control.Bounds.Size);
            // Converts the pivot from element pixels to Canvas coordinates. A null result means no
            // transform between the two was found, and the press is aborted.
            var center = control.TranslatePoint(originPx, kanvaBaba);
            if (!center.HasValue) return;

            centerPoint = center.Value;
            var pointer = e.GetPosition(kanvaBaba);
            startVector = pointer - centerPoint;

            var rot = control.RenderTransform as RotateTransform;
            if (rot == null) {
                rot = new RotateTransform();
                control.RenderTransform = rot;
            }

            initialAngle = model.DonmeAcisi;

            preEdit = model.CopyShallow();

            _isDragging = true;
        }

        private void RotateThumb_PointerMoved(object sender, PointerEventArgs e) {

            if (kanvaBaba is null) return;

            if (model is null || model.IsPositionAndRotationLocked) return;
            if (!_isDragging) return;

            var pointer = e.GetPosition(kanvaBaba);
            var currentVector = pointer - centerPoint;

            decimal angleDelta = (decimal)AngleBetween(startVector, currentVector);
            // Math.Round on a decimal rounds halves to even, so a sweep of 2.5 degrees adds 2 and
            // 3.5 adds 4.
            angleDelta = initialAngle + (Math.Round(angleDelta, 0));

            model.rotation_angle = LabelUnits.ToCanonicalRotation(angleDelta);
            elementAdorned.InvalidateMeasure();
        }

        private void RotateThumb_PointerReleased(object sender, PointerReleasedEventArgs e) {
            fnCommitEdit();
            _isDragging = false;
        }

        /// <summary>
        /// Ends the drag the same way as a release when capture is taken away without one.
        /// </summary>
        private void RotateThumb_PointerCaptureLost(object sender, PointerCaptureLostEventArgs e) {
            fnCommitEdit();
            _isDragging = false;
        }

        /// <summary>
        /// Gives the signed angle in degrees from vector1 to vector2, using the cross product as
        /// the sine and the dot product as the cosine, in the range -180 to 180. Example: (1,0) to
        /// (0,1) gives sin 1 and cos 0, so 90.
        /// </summary>
        private double AngleBetween(Vector vector1, Vector vector2) {
            // sine of the angle between the vectors
            var sin = vector1.X * vector2.Y - vector2.X * vector1.Y;

            // cosine of the angle
            var cos = vector1.X * vector2.X + vector1.Y * vector2.Y;

            // arc-tangent
            return Math.Atan2(sin, cos) * (180 / Math.PI);
        }
    }
}
