using System;
using Avalonia;
using Avalonia.Controls.Primitives;
using Avalonia.Media;
using Avalonia.Threading;

namespace Is3
{
    /// <summary>
    /// A ring that turns while IsActive is true (work of unknown length); drawn in Foreground,
    /// nothing shows while it is inactive.
    /// </summary>
    public class ProgressRing : TemplatedControl
    {
        public static readonly StyledProperty<bool> IsActiveProperty =
            AvaloniaProperty.Register<ProgressRing, bool>(nameof(IsActive), true);

        public bool IsActive
        {
            get { return GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        readonly DispatcherTimer timer;
        double aci;
        /// <summary>
        /// True only between attach and detach. The timer runs only while this and IsActive are
        /// both true.
        /// </summary>
        bool ekranda;

        public ProgressRing()
        {
            // Each 30 ms tick adds 12 degrees, so a full turn takes 30 ticks, about 0.9 seconds.
            timer = new DispatcherTimer(TimeSpan.FromMilliseconds(30), DispatcherPriority.Render, (s, e) =>
            {
                aci = (aci + 12) % 360;
                InvalidateVisual();
            });
        }

        protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnAttachedToVisualTree(e);
            ekranda = true;
            fnTimerAyarla();
        }

        protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnDetachedFromVisualTree(e);
            ekranda = false;
            // Stopping on detach keeps a ring that is no longer shown from ticking. Reattaching
            // restarts it only if IsActive is still true.
            timer.Stop();
        }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == IsActiveProperty)
            {
                fnTimerAyarla();
                // The control redraws here as well as through the timer, so switching IsActive off
                // clears the ring after the timer has stopped.
                InvalidateVisual();
            }
        }

        void fnTimerAyarla()
        {
            if (IsActive && ekranda) timer.Start();
            else timer.Stop();
        }

        public override void Render(DrawingContext context)
        {
            base.Render(context);
            if (!IsActive) return;

            // The stroke is a tenth of the smaller side, at least 2. The radius is pulled in by
            // half the stroke so the line stays inside the bounds. Example: 40x40 gives stroke 4
            // and radius 18.
            double kalynlyk = Math.Max(2, Math.Min(Bounds.Width, Bounds.Height) / 10);
            double r = Math.Min(Bounds.Width, Bounds.Height) / 2 - kalynlyk / 2;
            // A control too small for its stroke draws nothing. Example: 2x2 gives stroke 2 and
            // radius 0.
            if (r <= 0) return;

            // Three quarters of the ring, started at the current angle.
            var merkez = new Point(Bounds.Width / 2, Bounds.Height / 2);
            double bas = aci * Math.PI / 180, son = (aci + 270) * Math.PI / 180;
            var geo = new StreamGeometry();
            using (var ctx = geo.Open())
            {
                ctx.BeginFigure(new Point(merkez.X + r * Math.Cos(bas), merkez.Y + r * Math.Sin(bas)), false);
                // isLargeArc is true because the arc spans 270 degrees, more than half a turn.
                ctx.ArcTo(new Point(merkez.X + r * Math.Cos(son), merkez.Y + r * Math.Sin(son)), new Size(r, r), 0, true, SweepDirection.Clockwise);
                ctx.EndFigure(false);
            }
            context.DrawGeometry(null, new Pen(Foreground ?? Brushes.Gray, kalynlyk, lineCap: PenLineCap.Round), geo);
        }
    }
}
