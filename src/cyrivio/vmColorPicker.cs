/*
 * Backs a color picker view: it lists the named Avalonia colors and keeps a selected color in step
 * with separate red, green and blue channel values. Setting SelectedColor copies its channels into
 * the backing fields and notifies R, G and B. Setting a channel rebuilds SelectedColor from all
 * three channels with full alpha. Both directions write backing fields directly, so neither setter
 * calls the other and no update loop arises.
 */
using Avalonia;
using Avalonia.Media;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UtilsTorrizo.Misc;

namespace cyrivio
{
    /// <summary>
    /// Main:: https://stackoverflow.com/questions/71228531/need-avalonia-color-picker
    /// </summary>
    public class vmColorPicker : BaseNotifyChanged
    {
        public List<Color> lstKnownColors { get; private set; }

        public vmColorPicker()
        {
            lstKnownColors = new List<Color>();
            // Reflects over the public static Color properties of Colors and skips Transparent, so
            // the list holds every other named color in the order reflection returns them.
            foreach (var prop in typeof(Colors).GetProperties(BindingFlags.Static | BindingFlags.Public).Where(uno => uno.PropertyType == typeof(Color)).ToList())
            {
                object val = prop.GetValue(null);
                if (val is Color c)
                {
                    if (c != Colors.Transparent)
                    {
                        lstKnownColors.Add(c);
                    }
                }
            }
        }

        private Color? _SelectedColor;
        public Color? SelectedColor
        {
            get => _SelectedColor;
            set
            {
                _SelectedColor = value;
                OnPropertyChanged(nameof(SelectedColor));

                // Setting null clears the selection but leaves R, G and B at their last values.
                // The alpha of an assigned color is not kept in the channels.
                if(_SelectedColor != null)
                {
                    _R = _SelectedColor.Value.R;
                    _G = _SelectedColor.Value.G;
                    _B = _SelectedColor.Value.B;
                    OnPropertyChanged(nameof(R));
                    OnPropertyChanged(nameof(G));
                    OnPropertyChanged(nameof(B));
                }
            }
        }

        /// <summary>
        /// The channels start at 255 while SelectedColor starts null, so the first channel edit
        /// creates a selection.
        /// </summary>
        private int _R = 255;
        public int R
        {
            get => _R;
            set
            {
                // Values outside 0 to 255 are ignored with no notification; for example, R = 300
                // leaves both R and SelectedColor unchanged.
                if(value >= 0 && value <= 255)
                {
                    _R = value;
                    OnPropertyChanged(nameof(R));

                    // Alpha is always 255 here. With G and B at 255, setting R to 128 makes the
                    // selection opaque (128, 255, 255).
                    _SelectedColor = new Color(a: 255, r: (byte)_R, g: (byte)_G, b: (byte)_B);
                    OnPropertyChanged(nameof(SelectedColor));
                }
            }
        }

        private int _G = 255;
        public int G
        {
            get => _G;
            set
            {
                if (value >= 0 && value <= 255)
                {
                    _G = value;
                    OnPropertyChanged(nameof(G));

                    _SelectedColor = new Color(a: 255, r: (byte)_R, g: (byte)_G, b: (byte)_B);
                    OnPropertyChanged(nameof(SelectedColor));
                }
            }
        }

        private int _B = 255;
        public int B
        {
            get => _B;
            set
            {
                if (value >= 0 && value <= 255)
                {
                    _B = value;
                    OnPropertyChanged(nameof(B));

                    _SelectedColor = new Color(a: 255, r: (byte)_R, g: (byte)_G, b: (byte)_B);
                    OnPropertyChanged(nameof(SelectedColor));
                }
            }
        }
    }
}
