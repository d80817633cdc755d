/*
 * Hosts a MyDialogPresenter as its Content and places it inside its own bounds. It centers the
 * dialog or puts it at DesiredStartupLocation, keeps its size between minimum and maximum limits,
 * lets a drag zone move it, and lets edge and corner thumbs resize it. The position lives in
 * KoordinatSol and KoordinatUst, and the size in the dialog's Width and Height. OnApplyTemplate
 * has to run first: it finds the parts, takes the dialog from Content, and hooks the SizeChanged
 * of both controls to fnOrtala. The thumbs are hooked once the dialog's own template applies, and
 * the resize code sets _internalSizeChange so the SizeChanged it causes skips one placement pass.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.VisualTree;
using Avalonia.Input;
using Avalonia.Styling;
using Avalonia.Threading;
using Avalonia.Reactive;
using Avalonia.Animation.Easings;
using System.Runtime.CompilerServices;


namespace Evletec
{
    public  class MyDialogPresenter_Inner : ContentControl
    {
        public static readonly StyledProperty<IBrush?> OverlayBackgroundProperty =
           AvaloniaProperty.Register<MyDialogPresenter_Inner, IBrush?>(nameof(OverlayBackground), omitBindingMode: true);
        /// <summary>
        /// Left position of the hosted dialog. Every move, resize and placement in this class reads
        /// and writes the horizontal position through this property, and the vertical one through
        /// KoordinatUst.
        /// </summary>
        public static readonly StyledProperty<double> KoordinatSolProperty =
          AvaloniaProperty.Register<MyDialogPresenter_Inner, double>(nameof(KoordinatSol), omitBindingMode: true);

        public static readonly StyledProperty<double> KoordinatUstProperty =
         AvaloniaProperty.Register<MyDialogPresenter_Inner, double>(nameof(KoordinatUst), omitBindingMode: true);

        /// <summary>
        /// When true, a tap that reaches PART_Kanwa closes the dialog; it is false by default.
        /// </summary>
        public static readonly StyledProperty<bool> IsLightDismissEnabledProperty =
            AvaloniaProperty.Register<MyDialogPresenter_Inner, bool>(
                nameof(IsLightDismissEnabled), defaultValue: false, omitBindingMode: true);

        public static readonly StyledProperty<bool> AllowManualResizingProperty =
           AvaloniaProperty.Register<MyDialogPresenter_Inner, bool>(
               nameof(AllowManualResizing), defaultValue: true, omitBindingMode: true);

        /// <summary>
        /// Optional top-left position requested for the dialog. fnOrtala adjusts it to fit the area
        /// and writes the adjusted point back, so later passes place the dialog at the same spot
        /// instead of centering it again.
        /// </summary>
        public Point? DesiredStartupLocation { get; set; }

        /// <summary>
        /// Thumbs from the dialog's template, filled in when that template applies. Any of them
        /// stays null if the template has no part with that name, and every use checks for null.
        /// </summary>
        private Thumb? _dragZone;
        private Thumb? _dragLeft, _dragRight, _dragDown, _dragUp, _dragLeftCorner, _dragRightCorner;
        private MyDialogPresenter? partHakikiDlg;

        /// <summary>
        /// Lower bounds for sizes set by the resize thumbs. fnOrtala uses this control's MinWidth
        /// and MinHeight instead.
        /// </summary>
        private double _min_content_height = 240;
        private double _min_content_width = 360;

        private Canvas? _kanwa;
        private Grid? _underContentGrid;

        /// <summary>
        /// Set just before a drag changes the dialog's size, so the SizeChanged it raises makes
        /// fnOrtala return once without moving the dialog away from the thumb.
        /// </summary>
        private bool _internalSizeChange = default;

        public IBrush? OverlayBackground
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

        /// <summary>
        /// Largest allowed dialog width: this control's width minus the dialog's left and right
        /// margins. It reads partHakikiDlg, so it only works after OnApplyTemplate.
        /// </summary>
        private double _max_content_width
        {
            get => this.Bounds.Width - partHakikiDlg.Margin.Left - partHakikiDlg.Margin.Right;
        }

        private double _max_content_height
        {
            get => this.Bounds.Height - partHakikiDlg.Margin.Top - partHakikiDlg.Margin.Bottom;
        }

        /// <summary>
        /// Smallest left and top positions that fn_Sola and fn_Yukari accept. They are also the
        /// position used when the dialog doesn't fit, and they come from this control's own margin.
        /// </summary>
        private double _min_sol { get => this.Margin.Left; }
        private double _min_ust { get => this.Margin.Top; }

        /// <summary>
        /// Returns the dialog's explicit Width and Height when both are set (not NaN), otherwise
        /// its laid-out Bounds. A size set by dragging is therefore read before layout has caught
        /// up.
        /// </summary>
        private Size fnIstenen()
        {
            if(!double.IsNaN(partHakikiDlg.Width) && !double.IsNaN(partHakikiDlg.Height))
            {
                return new Size(partHakikiDlg.Width, partHakikiDlg.Height);
            }
            return new Size(partHakikiDlg.Bounds.Width, partHakikiDlg.Bounds.Height);
        }

        /// <summary>
        /// Sizes and places the dialog. It runs on every SizeChanged of either the dialog or this
        /// control.
        /// </summary>
        private void fnOrtala()
        {
            // A SizeChanged caused by a drag resize clears the flag and stops here, so the dialog
            // stays where the thumb left it.
            if (_internalSizeChange)
            {
                _internalSizeChange = false;
                return;
            }

            Size istenen_boyut = fnIstenen();

            // Before the first layout both sizes are zero, and nothing can be computed yet.
            if (istenen_boyut.Width == 0 && istenen_boyut.Height == 0) return;
            if (this.Bounds.Width == 0 && this.Bounds.Height == 0) return;

            // The dialog is first grown to this control's MinWidth and MinHeight. The size is then
            // read again so the maximum checks below see the new values.
            if (istenen_boyut.Width < this.MinWidth)
            {
                partHakikiDlg.Width = this.MinWidth;
            }

            if (istenen_boyut.Height < this.MinHeight)
            {
                partHakikiDlg.Height = this.MinHeight;
            }

            istenen_boyut = fnIstenen();

            // MaxWidth and MaxHeight follow this control's current bounds, so a shrinking host
            // also limits the dialog's layout.
            partHakikiDlg.MaxHeight = _max_content_height;
            partHakikiDlg.MaxWidth = _max_content_width;

            if (istenen_boyut.Width > _max_content_width)
            {
                partHakikiDlg.Width = _max_content_width;
            }
            if (istenen_boyut.Height > _max_content_height)
            {
                partHakikiDlg.Height = _max_content_height;
            }

            // The free area is this control's full size. Each position starts at the margin, and
            // it keeps that value when the dialog is as wide or as tall as the area.
            double add_left_begin = this.Bounds.Width;
            double add_top_begin = this.Bounds.Height;

            double pos_left = _min_sol;
            double pos_top = _min_ust;

            // Placement uses the laid-out Bounds, which may still hold the size from before the
            // Width and Height changes made above.
            double actual_dialog_width = partHakikiDlg.Bounds.Width;
            double actual_dialog_height = partHakikiDlg.Bounds.Height;

            // 1. Yatay Ortalama ve Sınır Kontrolü
            if (actual_dialog_width < add_left_begin)
            {
                // Zaten sığıyorsa ortala
                pos_left = (add_left_begin - actual_dialog_width) / 2;

                // Example: in an area 1000 wide, a dialog 400 wide is centered at left 300. A
                // desired X of 800 would overflow (800 + 400 > 1000), so it becomes 1000 - 400 -
                // 20 = 580, and it is never below 0.
                if (DesiredStartupLocation != null)
                {
                    double desiredLeft = DesiredStartupLocation.Value.X;

                    // Clamp X so it never goes off-screen
                    if (desiredLeft + actual_dialog_width > add_left_begin)
                    {
                        desiredLeft = add_left_begin - actual_dialog_width - 20; // Move left by 20px
                        if (desiredLeft < 0) desiredLeft = 0;
                    }

                    pos_left = desiredLeft;
                }
            }

            // 2. Dikey Ortalama ve Sınır Kontrolü
            if (actual_dialog_height < add_top_begin)
            {
                // The same rule applies vertically. The centered top is replaced by the desired Y,
                // which is pulled up to 20 units above the bottom when it would overflow and
                // floored at 0.
                pos_top = (add_top_begin - actual_dialog_height) / 2;

                if (DesiredStartupLocation != null)
                {
                    // Clamp Y so it never goes off-screen
                    double desiredTop = DesiredStartupLocation.Value.Y;

                    if (desiredTop + actual_dialog_height > add_top_begin)
                    {
                        desiredTop = add_top_begin - actual_dialog_height - 20; // Move up by 20px
                        if (desiredTop < 0) desiredTop = 0;
                    }

                    pos_top = desiredTop;
                }
            }

            // The point is only stored back when a location was requested. Without one, each pass
            // centers the dialog again.
            if (DesiredStartupLocation != null)
            {
                this.DesiredStartupLocation = new Point(pos_left, pos_top);
            }

            _set_canvas_left(pos_left);
            _set_canvas_top(pos_top);
        }
        /// <summary>
        /// Finds the overlay parts and the hosted dialog and wires their events. The thumb handlers
        /// wait until the dialog's own template applies.
        /// </summary>
        protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
        {
            base.OnApplyTemplate(e);

            _kanwa = e.NameScope.Find<Canvas>("PART_Kanwa");
            _underContentGrid = e.NameScope.Find<Grid>("PART_UnderContentGrid");

            if (_kanwa is not null)
                _kanwa.Tapped += _kanwa_Tapped;

            if (_underContentGrid is not null)
                _underContentGrid.Tapped += _underContentGrid_Tapped;

            // Content must be a MyDialogPresenter at this point, because the lines below use
            // partHakikiDlg directly.
            partHakikiDlg = this.Content as MyDialogPresenter;

            // A size change in either the dialog or this control runs fnOrtala again, which keeps
            // the dialog fitted and placed.
            partHakikiDlg.SizeChanged += (x, y) => { fnOrtala(); };
            this.SizeChanged += (x, y) => { fnOrtala(); };

            // The thumb parts live in the dialog's template, so they can only be found once that
            // template applies.
            partHakikiDlg.TemplateApplied += (x, y) =>
            {
                _dragZone = y.NameScope.Find<Thumb>("PART_WindowDragZone");
                _dragLeft = y.NameScope.Find<Thumb>("PART_thumbLeft");
                _dragRight = y.NameScope.Find<Thumb>("PART_thumbRight");
                _dragDown = y.NameScope.Find<Thumb>("PART_thumbDown");
                _dragUp = y.NameScope.Find<Thumb>("PART_thumbUp");
                _dragLeftCorner = y.NameScope.Find<Thumb>("PART_thumbBottomLeftCorner");
                _dragRightCorner = y.NameScope.Find<Thumb>("PART_thumbBottomRightCorner");

                if (_dragZone != null) _dragZone.DragDelta += _dragZone_DragDelta;

                if (_dragLeft != null) _dragLeft.DragDelta += _dragLeft_DragDelta;
                if (_dragRight != null) _dragRight.DragDelta += _dragRight_DragDelta;
                if (_dragDown != null) _dragDown.DragDelta += _dragDown_DragDelta;
                if (_dragUp != null) _dragUp.DragDelta += _dragUp_DragDelta;
                if (_dragLeftCorner != null) _dragLeftCorner.DragDelta += _dragLeftCorner_DragDelta;
                if (_dragRightCorner != null) _dragRightCorner.DragDelta += _dragRightCorner_DragDelta;
            };


        }

        /// <summary>
        /// Marks taps on the content area as handled, so ordinary handlers further up the tree
        /// don't get them. This includes the light-dismiss handler when this grid sits inside
        /// PART_Kanwa.
        /// </summary>
        private void _underContentGrid_Tapped(object? sender, TappedEventArgs e)
        {
            e.Handled = true;
        }

        private void _kanwa_Tapped(object? sender, TappedEventArgs e)
        {
            if (IsLightDismissEnabled)
            {
                partHakikiDlg?.Close();
            }
        }

        private void _dragLeft_DragDelta(object? sender, VectorEventArgs e)
        {
            double dragX = e.Vector.X;
            fn_Sola(dragX);
        }

        /// <summary>
        /// Clamps a width to the range from _min_content_width to _max_content_width;
        /// fnSanitize_YeniBoy does the same for heights.
        /// </summary>
        double fnSanitize_YeniEn(double yeni_en)
        {
            if (yeni_en < _min_content_width) yeni_en = _min_content_width;
            if (yeni_en > _max_content_width) yeni_en = _max_content_width;

            return yeni_en;
        }
        double fnSanitize_YeniBoy(double yeni_boy)
        {
            if (yeni_boy < _min_content_height) yeni_boy = _min_content_height;
            if (yeni_boy > _max_content_height) yeni_boy = _max_content_height;

            return yeni_boy;
        }

        /// <summary>
        /// Moves the left edge. The position shifts by delta and the width changes by the opposite
        /// amount, so the right edge stays in place. Example: left 100, width 500 and delta -20
        /// give left 80 and width 520.
        /// </summary>
        private void fn_Sola(double delta)
        {
            var yeni_sol = _get_canvas_left() + delta;
            var yeni_en = fnIstenen().Width + -1 * delta;

            yeni_en = fnSanitize_YeniEn(yeni_en);

            // A step that would cross the left margin, or whose width is clamped down to the
            // minimum, is dropped as a whole.
            if (yeni_sol < _min_sol) return;
            if (yeni_en <= _min_content_width) return;

            _set_canvas_left(yeni_sol);
            // The flag is set before the width changes, so the SizeChanged from the new width
            // isn't treated as an outside resize.
            _internalSizeChange = true;
            partHakikiDlg.Width = yeni_en;
        }
        /// <summary>
        /// Moves the right edge by changing only the width. The flag is set only when the width
        /// differs from the current Width, so an unchanged value doesn't leave it pending for a
        /// later, unrelated SizeChanged.
        /// </summary>
        private void fn_Saga(double delta)
        {
            var yeni_en = fnIstenen().Width + delta;
            yeni_en = fnSanitize_YeniEn(yeni_en);
            if (yeni_en != partHakikiDlg.Width) _internalSizeChange = true;
            partHakikiDlg.Width = yeni_en;
        }
        /// <summary>
        /// Vertical counterpart of fn_Sola for the top edge. It also drops a step whose height
        /// reaches the maximum, which keeps the top from moving while the height is pinned.
        /// </summary>
        private void fn_Yukari(double delta)
        {
            var yeni_ust = _get_canvas_top() + delta;
            var yeni_boy = fnIstenen().Height + -1 * delta;

            yeni_boy = fnSanitize_YeniBoy(yeni_boy);

            if (yeni_ust < _min_ust) return;
            if (yeni_boy <= _min_content_height) return;
            if (yeni_boy >= _max_content_height) return;

            _set_canvas_top(yeni_ust);
            _internalSizeChange = true;
            partHakikiDlg.Height = yeni_boy;
        }
        /// <summary>
        /// Bottom-edge counterpart of fn_Saga, working on the height.
        /// </summary>
        private void fn_AltTarafa(double delta)
        {
            var yeni_boy = fnIstenen().Height + delta;
            yeni_boy = fnSanitize_YeniBoy(yeni_boy);
            if (yeni_boy != partHakikiDlg.Height) _internalSizeChange = true;
            partHakikiDlg.Height = yeni_boy;
        }

        private void _dragRight_DragDelta(object? sender, VectorEventArgs e)
        {
            double dragX = e.Vector.X;
            fn_Saga(dragX);
        }

        private void _dragDown_DragDelta(object? sender, VectorEventArgs e)
        {
            double dragY = e.Vector.Y;
            fn_AltTarafa(dragY);
        }

        private void _dragUp_DragDelta(object? sender, VectorEventArgs e)
        {
            double dragY = e.Vector.Y;
            fn_Yukari(dragY);
        }

        /// <summary>
        /// Corner thumbs combine a side edge with the bottom edge, and the X and Y parts run as two
        /// separate steps.
        /// </summary>
        private void _dragLeftCorner_DragDelta(object? sender, VectorEventArgs e)
        {
            fn_Sola(e.Vector.X);
            fn_AltTarafa(e.Vector.Y);
        }

        private void _dragRightCorner_DragDelta(object? sender, VectorEventArgs e)
        {
            fn_Saga(e.Vector.X);
            fn_AltTarafa(e.Vector.Y);
        }

        /// <summary>
        /// Moving adds the drag vector to the current coordinates and leaves the size unchanged.
        /// </summary>
        private void _dragZone_DragDelta(object? sender, VectorEventArgs e)
        {
            fnTryToSetLeft(e.Vector.X);
            fnTryToSetTop(e.Vector.Y);
        }

        private void fnTryToSetLeft(double delta_x)
        {
            double add_left_belirt = _get_canvas_left() + delta_x;
            _set_canvas_left(add_left_belirt);
        }

        private void fnTryToSetTop(double delta_y)
        {
            double add_top_belirt = _get_canvas_top() + delta_y;
            _set_canvas_top(add_top_belirt);
        }
        /// <summary>
        /// Detaching unhooks all part handlers, and OnAttachedToVisualTree hooks them again.
        /// </summary>
        protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
        {
            if (_kanwa is not null)
            {
                _kanwa.Tapped -= _kanwa_Tapped;
            }
            if (_underContentGrid is not null)
            {
                _underContentGrid.Tapped -= _underContentGrid_Tapped;
            }

            if (_dragZone != null)
            {
                _dragZone.DragDelta -= _dragZone_DragDelta;
            }
            if (_dragLeft != null) _dragLeft.DragDelta -= _dragLeft_DragDelta;
            if (_dragRight != null) _dragRight.DragDelta -= _dragRight_DragDelta;
            if (_dragDown != null) _dragDown.DragDelta -= _dragDown_DragDelta;
            if (_dragUp != null) _dragUp.DragDelta -= _dragUp_DragDelta;
            if (_dragLeftCorner != null) _dragLeftCorner.DragDelta -= _dragLeftCorner_DragDelta;
            if (_dragRightCorner != null) _dragRightCorner.DragDelta -= _dragRightCorner_DragDelta;

            base.OnDetachedFromVisualTree(e);
        }

        /// <summary>
        /// Each handler is removed before it is added, which leaves it subscribed once even when
        /// OnApplyTemplate has already hooked it.
        /// </summary>
        protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnAttachedToVisualTree(e);

            if (_kanwa is not null) { _kanwa.Tapped -= _kanwa_Tapped; _kanwa.Tapped += _kanwa_Tapped; }
            if (_underContentGrid is not null) { _underContentGrid.Tapped -= _underContentGrid_Tapped; _underContentGrid.Tapped += _underContentGrid_Tapped; }
            if (_dragZone != null) { _dragZone.DragDelta -= _dragZone_DragDelta; _dragZone.DragDelta += _dragZone_DragDelta; }
            if (_dragLeft != null) { _dragLeft.DragDelta -= _dragLeft_DragDelta; _dragLeft.DragDelta += _dragLeft_DragDelta; }
            if (_dragRight != null) { _dragRight.DragDelta -= _dragRight_DragDelta; _dragRight.DragDelta += _dragRight_DragDelta; }
            if (_dragDown != null) { _dragDown.DragDelta -= _dragDown_DragDelta; _dragDown.DragDelta += _dragDown_DragDelta; }
            if (_dragUp != null) { _dragUp.DragDelta -= _dragUp_DragDelta; _dragUp.DragDelta += _dragUp_DragDelta; }
            if (_dragLeftCorner != null) { _dragLeftCorner.DragDelta -= _dragLeftCorner_DragDelta; _dragLeftCorner.DragDelta += _dragLeftCorner_DragDelta; }
            if (_dragRightCorner != null) { _dragRightCorner.DragDelta -= _dragRightCorner_DragDelta; _dragRightCorner.DragDelta += _dragRightCorner_DragDelta; }
        }

        /// <summary>
        /// All reads and writes of the dialog's position go through KoordinatSol and KoordinatUst.
        /// </summary>
        private double _get_canvas_left()
        {
            return this.KoordinatSol;
        }
        private double _get_canvas_top()
        {
            return this.KoordinatUst;
        }

        private void _set_canvas_left(double deger)
        {
            this.KoordinatSol = deger;
        }
        private void _set_canvas_top(double deger)
        {
            this.KoordinatUst = deger;
        }
    }
}
