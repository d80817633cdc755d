using Avalonia;
using Avalonia.Controls;

namespace AvaCommon
{
    /// <summary>
    /// A TextBlock drawn at TargetFontSize; with ShrinkToFit the size steps down until the text fits
    /// the space it is given.
    /// </summary>
    public class AutoFitTextBlock : TextBlock
    {
        public static readonly StyledProperty<decimal> TargetFontSizeProperty =
            AvaloniaProperty.Register<AutoFitTextBlock, decimal>(nameof(TargetFontSize), 12m);

        public static readonly StyledProperty<bool> ShrinkToFitProperty =
            AvaloniaProperty.Register<AutoFitTextBlock, bool>(nameof(ShrinkToFit));

        public decimal TargetFontSize { get => GetValue(TargetFontSizeProperty); set => SetValue(TargetFontSizeProperty, value); }

        public bool ShrinkToFit { get => GetValue(ShrinkToFitProperty); set => SetValue(ShrinkToFitProperty, value); }

        /// <summary>
        /// Each measure pass starts again from TargetFontSize, so the text can grow back when more
        /// space is given later.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            double size = (double)TargetFontSize;
            // A zero or negative TargetFontSize leaves FontSize as it is. SetCurrentValue changes
            // the value without replacing a binding or style on FontSize.
            if (size > 0 && FontSize != size)
                SetCurrentValue(FontSizeProperty, size);
            var desired = base.MeasureOverride(availableSize);
            // The size drops 0.5 per pass. Example: a target of 12 that fits at 10 takes four
            // extra measures (11.5, 11, 10.5, 10). An infinite available size never triggers
            // shrinking. The loop stops once FontSize is 1 or less, so a target of 1.2 can end at
            // 0.7.
            while (ShrinkToFit && FontSize > 1 && (desired.Width > availableSize.Width || desired.Height > availableSize.Height))
            {
                SetCurrentValue(FontSizeProperty, FontSize - 0.5);
                desired = base.MeasureOverride(availableSize);
            }
            // If the text still does not fit at the smallest size, that oversized measure is
            // returned.
            return desired;
        }
    }
}
