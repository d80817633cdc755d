using Avalonia;
using Avalonia.Controls.Primitives;
using Is3.Islemler;

namespace Is3
{
    /// <summary>
    /// A uniform grid whose column count follows the screen: WideColumnCount on a wide screen,
    /// NarrowColumnCount on a narrow one (OrtElzNonStatic.sluj_isNarrowScreen).
    /// </summary>
    public class TorrizoUniformGrid : UniformGrid
    {
        public static readonly StyledProperty<int> WideColumnCountProperty =
            AvaloniaProperty.Register<TorrizoUniformGrid, int>(nameof(WideColumnCount), 2);

        public static readonly StyledProperty<int> NarrowColumnCountProperty =
            AvaloniaProperty.Register<TorrizoUniformGrid, int>(nameof(NarrowColumnCount), 1);

        public int WideColumnCount
        {
            get => GetValue(WideColumnCountProperty);
            set => SetValue(WideColumnCountProperty, value);
        }

        public int NarrowColumnCount
        {
            get => GetValue(NarrowColumnCountProperty);
            set => SetValue(NarrowColumnCountProperty, value);
        }

        public TorrizoUniformGrid()
        {
            // Only a change of the narrow-screen flag recounts the columns. Other changes on the
            // shared instance are ignored.
            OrtElzNonStatic.Instance.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(OrtElzNonStatic.sluj_isNarrowScreen))
                    SetColumnCount();
            };
            // This sets the count once at creation, before any change arrives. The defaults are 2
            // columns wide and 1 narrow.
            SetColumnCount();
        }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            // A change to either count recounts, since only one of them is in effect at a time.
            if (change.Property == WideColumnCountProperty || change.Property == NarrowColumnCountProperty)
                SetColumnCount();
        }

        private void SetColumnCount()
        {
            Columns = OrtElzNonStatic.Instance.sluj_isNarrowScreen ? NarrowColumnCount : WideColumnCount;
        }
    }
}
