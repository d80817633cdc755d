/*
 * Shows a color-picker dialog whose view model lists each Color value read from the static
 * properties of Colors, except Transparent, and binds that model to the grid. Clicking a swatch
 * copies its tagged Color into the selection. The model keeps SelectedColor and the R, G and B
 * channel values in step in both directions. OK closes the dialog and then passes the current
 * selection, which may be null, to the callback given at construction.
 */
using cyrivio;
using System;
using System.Collections.Generic;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3.VMler;

namespace Is3
{
    public partial class bskWnd_ColorPicker : MyDialogPresenter
    {
        vmColorPicker buModel;
        Action<Color?> onOkTiklandi;

        public bskWnd_ColorPicker()
        {
            InitializeComponent();

            DoCloseOnEscape = true;
            IsLightDismissEnabled = true;
            AllowManualResizing = false;
            // The lambda runs when the dialog is placed, so it uses the last pointer release at
            // that moment, or null when none is recorded.
            DesiredStartupLocation = () => LastPointerReleasedCoordinates?.Position;
            buModel = new vmColorPicker();
            myGridContainer.DataContext = buModel;
        }
        public bskWnd_ColorPicker(Color? initialColor, Action<Color?> OnConfirmation) : this()
        {
            // Setting SelectedColor also pushes its channels into R, G and B; a null initial color
            // leaves all three channels at 255.
            buModel.SelectedColor = initialColor;         
            onOkTiklandi = OnConfirmation;
        }

        void TiklandiKnownRenk(object? sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            // The click counts only when the sender is a Control whose Tag holds a Color; anything
            // else is ignored.
            if (sender is Avalonia.Controls.Control uo)
            {
                if(uo.Tag is Color color)
                {
                    buModel.SelectedColor = color;
                }
            }
        }

        void TiklandiOK(object sender, RoutedEventArgs e)
        {
            Close();
            // The callback runs after Close and gets null if no color was ever set.
            onOkTiklandi?.Invoke(buModel.SelectedColor);
        }

        class vmColorPicker : vmBase
        {
            public vmColorPicker()
            {
                lstKnownColors = new List<Color>();
                var baskaRenkler = Islemler.MyRefl.GetStaticPublicProperties(typeof(Colors));
                foreach (var item in baskaRenkler)
                {
                    var renk = item.GetValue(null);
                    if (renk is Color rnk)
                    {
                        // Transparent is dropped from the swatch list.
                        if (rnk != Colors.Transparent)
                            lstKnownColors.Add(rnk);
                    }
                }
            }

            public List<Color> lstKnownColors { get; private set; }

            Color? _SelectedColor = null;
            public Color? SelectedColor
            {
                get => _SelectedColor;
                set
                {
                    _SelectedColor = value;
                    OnPropertyChanged("SelectedColor");
                    // A null selection keeps the previous channel values, so the next channel edit
                    // builds a color from them.
                    if (_SelectedColor != null)
                    {
                        _R = _SelectedColor.Value.R;
                        _G = _SelectedColor.Value.G;
                        _B = _SelectedColor.Value.B;
                        OnPropertyChanged("R");
                        OnPropertyChanged("G");
                        OnPropertyChanged("B");
                    }
                }
            }

            int _R = 255;
            public int R
            {
                get => _R;
                set
                {
                    // Values outside 0–255 are ignored; for example, 300 leaves R unchanged and
                    // raises no notification.
                    if (value >= 0 && value <= 255)
                    {
                        _R = value;
                        OnPropertyChanged("R");
                        // Alpha is forced to 255, so an initial color with alpha 128 becomes
                        // opaque as soon as any channel is edited.
                        _SelectedColor = Color.FromArgb(255, (byte)_R, (byte)_G, (byte)_B);
                        OnPropertyChanged("SelectedColor");
                    }
                }
            }

            int _G = 255;
            public int G
            {
                get => _G;
                set
                {
                    // Same range rule and rebuild as R.
                    if (value >= 0 && value <= 255)
                    {
                        _G = value;
                        OnPropertyChanged("G");
                        _SelectedColor = Color.FromArgb(255, (byte)_R, (byte)_G, (byte)_B);
                        OnPropertyChanged("SelectedColor");
                    }
                }
            }

            int _B = 255;
            public int B
            {
                get => _B;
                set
                {
                    // Same range rule and rebuild as R.
                    if (value >= 0 && value <= 255)
                    {
                        _B = value;
                        OnPropertyChanged("B");
                        _SelectedColor = Color.FromArgb(255, (byte)_R, (byte)_G, (byte)_B);
                        OnPropertyChanged("SelectedColor");
                    }
                }
            }
        }
    }   
}
