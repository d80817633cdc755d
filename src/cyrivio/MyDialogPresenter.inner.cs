/*
 * Hosts a MyDialogPresenter as its Content and keeps it placed inside this control's bounds. The
 * dialog's position is held in the KoordinatSol and KoordinatUst styled properties, and fnCenter
 * recomputes it whenever this control or the dialog changes size. The first fnCenter pass chooses
 * a spot, next to PlacementTarget, at DesiredStartupLocation or centred. Later passes only pull
 * the dialog back inside the edges. Thumbs found in the dialog's own template move or resize it,
 * and tapping PART_Kanwa closes it when light dismiss is on.
 */
#nullable disable

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.VisualTree;
using System;

namespace cyrivio
{
    /// <summary>
    /// Expects its Content to be a MyDialogPresenter, which OnApplyTemplate casts into
    /// partHakikiDlg before wiring size and drag events.
    /// </summary>
    class MyDialogPresenter_Inner : ContentControl
    {
        // ─── DİSPLAY STYLED PROPERTIES ──────────────────────────────────
        public static readonly StyledProperty<IBrush> OverlayBackgroundProperty =
            AvaloniaProperty.Register<MyDialogPresenter_Inner, IBrush>(nameof(OverlayBackground));

        /// <summary>
        /// Left offset of the dialog inside this control. Every move and resize reads and writes it
        /// through _get_canvas_left and _set_canvas_left.
        /// </summary>
        public static readonly StyledProperty<double> KoordinatSolProperty =
            AvaloniaProperty.Register<MyDialogPresenter_Inner, double>(nameof(KoordinatSol), 0.0);

        public static readonly StyledProperty<double> KoordinatUstProperty =
            AvaloniaProperty.Register<MyDialogPresenter_Inner, double>(nameof(KoordinatUst), 0.0);

        /// <summary>
        /// Read only by _kanwa_Tapped, and only when that part exists in the template.
        /// </summary>
        public static readonly StyledProperty<bool> IsLightDismissEnabledProperty =
            AvaloniaProperty.Register<MyDialogPresenter_Inner, bool>(nameof(IsLightDismissEnabled), false);

        public static readonly StyledProperty<bool> AllowManualResizingProperty =
            AvaloniaProperty.Register<MyDialogPresenter_Inner, bool>(nameof(AllowManualResizing), true);

        // ─── DİSPLAY INLINE PROPERTIES ──────────────────────────────────
        public Visual PlacementTarget { get; set; }
        /// <summary>
        /// Used only on the first placement when no attached PlacementTarget is set, and still
        /// clamped into the client area afterwards.
        /// </summary>
        public Point? DesiredStartupLocation { get; set; }

        public IBrush OverlayBackground
        {
            get => GetValue(OverlayBackgroundProperty);
            set => SetValue(OverlayBackgroundProperty, value);
        }

        public double KoordinatSol
        {
            get => GetValue(KoordinatSolProperty);
            set => SetValue(KoordinatSolProperty, value);
        }

        public double KoordinatUst
        {
            get => GetValue(KoordinatUstProperty);
            set => SetValue(KoordinatUstProperty, value);
        }

        public bool IsLightDismissEnabled
        {
            get => GetValue(IsLightDismissEnabledProperty);
            set => SetValue(IsLightDismissEnabledProperty, value);
        }

        public bool AllowManualResizing
        {
            get => GetValue(AllowManualResizingProperty);
            set => SetValue(AllowManualResizingProperty, value);
        }

        // ─── PART_ FIELDS ───────────────────────────────────────────────
        Thumb _dragZone;
        Thumb _dragLeft;
        Thumb _dragRight;
        Thumb _dragDown;
        Thumb _dragUp;
        Thumb _dragLeftCorner;
        Thumb _dragRightCorner;
        /// <summary>
        /// Set from Content in OnApplyTemplate. Most layout helpers dereference it, so they assume
        /// the template has been applied.
        /// </summary>
        MyDialogPresenter partHakikiDlg;
        Canvas _kanwa;
        Grid _underContentGrid;

        // ─── PRIVATE FIELDS ─────────────────────────────────────────────
        double _min_content_height = 240;
        double _min_content_width  = 360;
        bool   _internalSizeChange;
        /// <summary>
        /// False until the first successful placement. fnCenter(true) clears it so the next pass
        /// places the dialog from scratch.
        /// </summary>
        bool   _was_once_centered;

        // ─── Layout Getter Helpers ──────────────────────────────────────
        double _max_content_width  => base.Bounds.Width  - partHakikiDlg.Margin.Left - partHakikiDlg.Margin.Right;
        double _max_content_height => base.Bounds.Height - partHakikiDlg.Margin.Top  - partHakikiDlg.Margin.Bottom;
        /// <summary>
        /// The smallest allowed coordinates come from this control's own Margin, not the dialog's.
        /// </summary>
        double _min_sol            => Margin.Left;
        double _min_ust            => Margin.Top;

        /// <summary>
        /// Uses the explicit Width and Height only when both are set. If either is NaN, both come
        /// from the laid-out Bounds, so a set Width with an auto Height still reports the bounds
        /// width.
        /// </summary>
        Size fnCalcSizeDesired()
        {
            if (!double.IsNaN(partHakikiDlg.Width) && !double.IsNaN(partHakikiDlg.Height))
                return new Size(partHakikiDlg.Width, partHakikiDlg.Height);
            return new Size(partHakikiDlg.Bounds.Width, partHakikiDlg.Bounds.Height);
        }

        public void fnCenter(bool force_recenter = false)
        {
            if (force_recenter)
                _was_once_centered = false;

            // Resize handlers set this flag just before changing the dialog's Width or Height. The
            // SizeChanged that follows then lands here, clears the flag and skips one pass, so a
            // drag is not undone by re-clamping.
            if (_internalSizeChange)
            {
                _internalSizeChange = false;
                return;
            }

            if (partHakikiDlg == null) return;

            Size desired = fnCalcSizeDesired();
            // Returns early before the first layout, while the dialog or this control still has no
            // size, so no position is computed from zeros.
            if (desired.Width == 0 && desired.Height == 0)
                return;

            if (Bounds.Width == 0 && Bounds.Height == 0)
                return;

            // This control's own MinWidth and MinHeight are pushed onto the dialog as a floor.
            if (desired.Width < MinWidth)
                partHakikiDlg.Width = MinWidth;
            if (desired.Height < MinHeight)
                partHakikiDlg.Height = MinHeight;

            // A MaxWidth or MaxHeight of 10 or less is ignored. The NaN check guards against an
            // unset value.
            if (!double.IsNaN(MaxWidth) && MaxWidth > 10 && MaxWidth < partHakikiDlg.Width)
                partHakikiDlg.Width = MaxWidth;
            if (!double.IsNaN(MaxHeight) && MaxHeight > 10 && MaxHeight < partHakikiDlg.Height)
                partHakikiDlg.Height = MaxHeight;

            // Capping the dialog's MaxWidth and MaxHeight at the available area keeps layout from
            // growing it past the client.
            partHakikiDlg.MaxHeight = _max_content_height;
            partHakikiDlg.MaxWidth  = _max_content_width;

            if (partHakikiDlg.Width > _max_content_width)
                partHakikiDlg.Width = _max_content_width;
            if (partHakikiDlg.Height > _max_content_height)
                partHakikiDlg.Height = _max_content_height;

            double client_width       = Bounds.Width;
            double client_height      = Bounds.Height;
            double content_width      = partHakikiDlg.Bounds.Width;
            double content_height     = partHakikiDlg.Bounds.Height;

            // An explicit Width or Height takes precedence over Bounds, which may not yet reflect
            // a value just assigned above.
            if (!double.IsNaN(partHakikiDlg.Width))  content_width  = partHakikiDlg.Width;
            if (!double.IsNaN(partHakikiDlg.Height)) content_height = partHakikiDlg.Height;

            if (!_was_once_centered)
            {
                double final_x = _min_sol;
                double final_y = _min_ust;

                // Tries to place the dialog beside the target with an 8-unit gap, in the order
                // right, left, below, above. Each option must leave 10 units to the client edge.
                // For example, with a client 1000 wide, a target right edge of 300 and content 400
                // wide, 300+8+400=708 fits within 990, so x becomes 308 and y becomes the target's
                // top.
                if (PlacementTarget != null && PlacementTarget.IsAttachedToVisualTree())
                {
                    // A null matrix, meaning no transform could be computed, leaves the position
                    // at the minimum coordinates.
                    Matrix? matris = PlacementTarget.TransformToVisual(this);
                    if (matris != null)
                    {
                        Rect target_local  = new Rect(0, 0, PlacementTarget.Bounds.Width, PlacementTarget.Bounds.Height);
                        Rect global_bounds = target_local.TransformToAABB((Matrix)matris);

                        if (global_bounds.Right + 8 + content_width <= client_width - 10)
                        {
                            final_x = global_bounds.Right + 8;
                            final_y = global_bounds.Top;
                        }
                        else if (global_bounds.Left - 8 - content_width >= 10)
                        {
                            final_x = (global_bounds.Left - 8) - content_width;
                            final_y = global_bounds.Top;
                        }
                        else if (global_bounds.Bottom + 8 + content_height <= client_height - 10)
                        {
                            final_x = global_bounds.Left;
                            final_y = global_bounds.Bottom + 8;
                        }
                        else if (global_bounds.Top - 8 - content_height >= 10)
                        {
                            final_x = global_bounds.Left;
                            final_y = (global_bounds.Top - 8) - content_height;
                        }
                        else
                        {
                            // When no side fits, the dialog is right-aligned 10 units from the
                            // client edge, level with the target's top.
                            final_x = (client_width - content_width - 10);
                            final_y = global_bounds.Top;
                        }
                    }
                }
                else if (DesiredStartupLocation != null)
                {
                    final_x = DesiredStartupLocation.Value.X;
                    final_y = DesiredStartupLocation.Value.Y;
                }
                else
                {
                    // Centres only on an axis where the content is smaller. For example, a client
                    // 1000 wide and content 400 wide gives x = 300; an axis that does not fit
                    // stays at the minimum.
                    if (content_width < client_width)
                        final_x = (client_width - content_width) / 2.0;
                    if (content_height < client_height)
                        final_y = (client_height - content_height) / 2.0;
                }

                // Math.Max keeps the upper bound at or above the lower one, because Math.Clamp
                // throws when min exceeds max. For example, content 990 wide in a client 1000 wide
                // gives max(_min_sol, 0), so x becomes _min_sol.
                final_x = Math.Clamp(final_x, _min_sol, Math.Max(_min_sol, client_width  - content_width  - 10));
                final_y = Math.Clamp(final_y, _min_ust, Math.Max(_min_ust, client_height - content_height - 10));

                _set_canvas_left(final_x);
                _set_canvas_top(final_y);
                _was_once_centered = true;
            }
            else
            {
                double cur_left = _get_canvas_left();
                double cur_top  = _get_canvas_top();

                // After the first placement, the current position is pushed back inside the right
                // and bottom edges. The minimum checks run second, so they win when the content is
                // larger than the client.
                if (cur_left + content_width > client_width - 10)
                    cur_left = client_width - content_width - 10;
                if (cur_left < _min_sol)
                    cur_left = _min_sol;

                if (cur_top + content_height > client_height - 10)
                    cur_top = client_height - content_height - 10;
                if (cur_top < _min_ust)
                    cur_top = _min_ust;

                _set_canvas_left(cur_left);
                _set_canvas_top(cur_top);
            }
        }

        protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
        {
            base.OnApplyTemplate(e);

            // Both template parts are optional, and the tap handlers are attached only when they
            // are found.
            _kanwa = e.NameScope.Find<Canvas>("PART_Kanwa");
            _underContentGrid = e.NameScope.Find<Grid>("PART_UnderContentGrid");

            if (_kanwa != null)
                _kanwa.Tapped += _kanwa_Tapped;

            if (_underContentGrid != null)
                _underContentGrid.Tapped += _underContentGrid_Tapped;

            partHakikiDlg = this.Content as MyDialogPresenter;

            // Both size changes route into fnCenter, which is how resizing the window or the
            // dialog keeps it in bounds.
            partHakikiDlg.SizeChanged += (x, y) => fnCenter();
            this.SizeChanged          += (x, y) => fnCenter();

            // The thumbs belong to the dialog's template, so they can only be looked up once that
            // template has been applied, not in this control's own.
            partHakikiDlg.TemplateApplied += (_, y) =>
            {
                var scope = y.NameScope;
                _dragZone        = scope.Find<Thumb>("PART_WindowDragZone");
                _dragLeft        = scope.Find<Thumb>("PART_thumbLeft");
                _dragRight       = scope.Find<Thumb>("PART_thumbRight");
                _dragDown        = scope.Find<Thumb>("PART_thumbDown");
                _dragUp          = scope.Find<Thumb>("PART_thumbUp");
                _dragLeftCorner  = scope.Find<Thumb>("PART_thumbBottomLeftCorner");
                _dragRightCorner = scope.Find<Thumb>("PART_thumbBottomRightCorner");

                if (_dragZone != null)
                    _dragZone.DragDelta += _dragZone_DragDelta;

                if (_dragLeft != null)
                    _dragLeft.DragDelta += _dragLeft_DragDelta;

                if (_dragRight != null)
                    _dragRight.DragDelta += _dragRight_DragDelta;

                if (_dragDown != null)
                    _dragDown.DragDelta += _dragDown_DragDelta;

                if (_dragUp != null)
                    _dragUp.DragDelta += _dragUp_DragDelta;

                if (_dragLeftCorner != null)
                    _dragLeftCorner.DragDelta += _dragLeftCorner_DragDelta;

                if (_dragRightCorner != null)
                    _dragRightCorner.DragDelta += _dragRightCorner_DragDelta;
            };
        }

        void _underContentGrid_Tapped(object sender, TappedEventArgs e)
        {
            // Marking the tap as handled stops it from reaching later handlers on the route that
            // ignore handled events.
            e.Handled = true;
        }

        void _kanwa_Tapped(object sender, TappedEventArgs e)
        {
            // Closes the dialog only when light dismiss is enabled; otherwise the tap is ignored.
            if (IsLightDismissEnabled)
                partHakikiDlg?.Close();
        }

        // ─── RESIZE LOGIC ────────────────────────────────────────────────

        void _dragLeft_DragDelta(object sender, VectorEventArgs e)
        {
            double x_delta = e.Vector.X;
            fn_Sola(x_delta);
        }

        /// <summary>
        /// Clamps to the range from _min_content_width to _max_content_width. The upper bound is
        /// applied last, so it wins when the available space is below the minimum.
        /// </summary>
        double fnSanitize_NewWidth(double yeni_en)
        {
            if (yeni_en < _min_content_width)
                yeni_en = _min_content_width;
            if (yeni_en > _max_content_width)
                yeni_en = _max_content_width;
            return yeni_en;
        }

        double fnSanitize_NewHeight(double yeni_boy)
        {
            if (yeni_boy < _min_content_height)
                yeni_boy = _min_content_height;
            if (yeni_boy > _max_content_height)
                yeni_boy = _max_content_height;
            return yeni_boy;
        }

        /// <summary>
        /// Moves the left edge by delta and changes the width by minus delta, so the right edge
        /// stays put. For example, left 100, width 500 and delta -20 give left 80 and width 520.
        /// </summary>
        void fn_Sola(double delta)
        {
            double yeni_konum = _get_canvas_left() + delta;
            double yeni_en = fnCalcSizeDesired().Width - delta;
            yeni_en = fnSanitize_NewWidth(yeni_en);

            // The whole step is dropped, not clamped, if the left edge would pass _min_sol or the
            // width would reach the minimum. This keeps position and width from drifting apart.
            if (yeni_konum < _min_sol) return;
            if (yeni_en <= _min_content_width) return;

            _set_canvas_left(yeni_konum);
            // The flag must be set before Width changes, so that the SizeChanged it raises reaches
            // fnCenter while the flag is still set.
            _internalSizeChange = true;
            partHakikiDlg.Width = yeni_en;
        }

        void fn_Saga(double delta)
        {
            double yeni_en = fnCalcSizeDesired().Width + delta;
            yeni_en = fnSanitize_NewWidth(yeni_en);

            // The flag is set only when the width actually changes. An unchanged Width triggers no
            // size change, and a flag left set would swallow the next real fnCenter pass.
            if (yeni_en != partHakikiDlg.Width) _internalSizeChange = true;
            partHakikiDlg.Width = yeni_en;
        }

        /// <summary>
        /// Mirrors fn_Sola for the top edge, but also drops the step when the height reaches the
        /// maximum.
        /// </summary>
        void fn_Yukari(double delta)
        {
            double yeni_konum = _get_canvas_top() + delta;
            double yeni_boy = fnCalcSizeDesired().Height - delta;
            yeni_boy = fnSanitize_NewHeight(yeni_boy);

            if (yeni_konum < _min_ust) return;
            if (yeni_boy <= _min_content_height) return;
            if (yeni_boy >= _max_content_height) return;

            _set_canvas_top(yeni_konum);
            _internalSizeChange = true;
            partHakikiDlg.Height = yeni_boy;
        }

        void fn_AltTarafa(double delta)
        {
            double yeni_boy = fnCalcSizeDesired().Height + delta;
            yeni_boy = fnSanitize_NewHeight(yeni_boy);

            if (yeni_boy != partHakikiDlg.Height) _internalSizeChange = true;
            partHakikiDlg.Height = yeni_boy;
        }

        void _dragRight_DragDelta(object sender, VectorEventArgs e)
        {
            double x_delta = e.Vector.X;
            fn_Saga(x_delta);
        }

        void _dragDown_DragDelta(object sender, VectorEventArgs e)
        {
            double y_delta = e.Vector.Y;
            fn_AltTarafa(y_delta);
        }

        void _dragUp_DragDelta(object sender, VectorEventArgs e)
        {
            double y_delta = e.Vector.Y;
            fn_Yukari(y_delta);
        }

        /// <summary>
        /// Combines the left-edge and bottom-edge resizes. Each call sets its own skip flag
        /// independently.
        /// </summary>
        void _dragLeftCorner_DragDelta(object sender, VectorEventArgs e)
        {
            fn_Sola(e.Vector.X);
            fn_AltTarafa(e.Vector.Y);
        }

        void _dragRightCorner_DragDelta(object sender, VectorEventArgs e)
        {
            fn_Saga(e.Vector.X);
            fn_AltTarafa(e.Vector.Y);
        }

        /// <summary>
        /// Moves the dialog without any bounds check. Any overshoot is corrected only when the next
        /// fnCenter pass runs.
        /// </summary>
        void _dragZone_DragDelta(object sender, VectorEventArgs e)
        {
            fnTryToSetLeft(e.Vector.X);
            fnTryToSetTop(e.Vector.Y);
        }

        void fnTryToSetLeft(double delta_x)
        {
            double volan = _get_canvas_left() + delta_x;
            _set_canvas_left(volan);
        }

        void fnTryToSetTop(double delta_y)
        {
            double volan = _get_canvas_top() + delta_y;
            _set_canvas_top(volan);
        }

        /// <summary>
        /// Removes the named handlers added in OnApplyTemplate. The size-change lambdas stay
        /// attached.
        /// </summary>
        protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
        {
            if (_kanwa != null)
            {
                _kanwa.Tapped -= _kanwa_Tapped;
            }

            if (_underContentGrid != null)
            {
                _underContentGrid.Tapped -= _underContentGrid_Tapped;
            }

            if (_dragZone != null)
            {
                _dragZone.DragDelta -= _dragZone_DragDelta;
            }

            if (_dragLeft != null)
                _dragLeft.DragDelta -= _dragLeft_DragDelta;

            if (_dragRight != null)
                _dragRight.DragDelta -= _dragRight_DragDelta;

            if (_dragDown != null)
                _dragDown.DragDelta -= _dragDown_DragDelta;

            if (_dragUp != null)
                _dragUp.DragDelta -= _dragUp_DragDelta;

            if (_dragLeftCorner != null)
                _dragLeftCorner.DragDelta -= _dragLeftCorner_DragDelta;

            if (_dragRightCorner != null)
                _dragRightCorner.DragDelta -= _dragRightCorner_DragDelta;

            base.OnDetachedFromVisualTree(e);
        }

        /// <summary>
        /// Removes each handler before adding it, so it ends up subscribed exactly once. Removing a
        /// handler that is not attached does nothing.
        /// </summary>
        protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnAttachedToVisualTree(e);

            if (_kanwa != null) { _kanwa.Tapped -= _kanwa_Tapped; _kanwa.Tapped += _kanwa_Tapped; }
            if (_underContentGrid != null) { _underContentGrid.Tapped -= _underContentGrid_Tapped; _underContentGrid.Tapped += _underContentGrid_Tapped; }
            if (_dragZone != null) { _dragZone.DragDelta -= _dragZone_DragDelta; _dragZone.DragDelta += _dragZone_DragDelta; }
            if (_dragLeft != null) { _dragLeft.DragDelta -= _dragLeft_DragDelta; _dragLeft.DragDelta += _dragLeft_DragDelta; }
            if (_dragRight != null) { _dragRight.DragDelta -= _dragRight_DragDelta; _dragRight.DragDelta += _dragRight_DragDelta; }
            if (_dragDown != null) { _dragDown.DragDelta -= _dragDown_DragDelta; _dragDown.DragDelta += _dragDown_DragDelta; }
            if (_dragUp != null) { _dragUp.DragDelta -= _dragUp_DragDelta; _dragUp.DragDelta += _dragUp_DragDelta; }
            if (_dragLeftCorner != null) { _dragLeftCorner.DragDelta -= _dragLeftCorner_DragDelta; _dragLeftCorner.DragDelta += _dragLeftCorner_DragDelta; }
            if (_dragRightCorner != null) { _dragRightCorner.DragDelta -= _dragRightCorner_DragDelta; _dragRightCorner.DragDelta += _dragRightCorner_DragDelta; }
        }

        /// <summary>
        /// Position is read from and written to the styled properties rather than kept in fields,
        /// so anything bound to KoordinatSol or KoordinatUst sees each move.
        /// </summary>
        double _get_canvas_left() => KoordinatSol;
        double _get_canvas_top()  => KoordinatUst;

        void _set_canvas_left(double deger)
        {
            KoordinatSol = deger;
        }

        void _set_canvas_top(double deger)
        {
            KoordinatUst = deger;
        }
    }
}
