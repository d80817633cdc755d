/*
 * Keeps one shared set of named brushes for the dialogs, and each brush can be read or replaced
 * through a property that binds in XAML. Each property uses its own name as the key into a private
 * dictionary. The getter returns the stored brush, or a fixed fallback brush if none was set. The
 * setter stores the value and raises a change notification so bound controls read it again.
 * Fallbacks are not stored, so the dictionary only ever holds brushes assigned through setters.
 */
using Avalonia.Media;
using System.Collections.Generic;
using UtilsTorrizo.Misc;

namespace cyrivio.Helpers;

/// <summary>
/// This is a brushes container, which can be used to get a "general" theme for the application that's using this library.
/// 
/// The existing brushes are supposed to be used for:
/// 
/// * ALl kinds of text that's part of the UI (like labels, buttons, other controls, etc.)
/// * ALl kinds of labels
/// </summary>
public class DlgBrushes : BaseNotifyChanged
{
    /// <summary>
    /// Holds only brushes assigned through the setters; a missing key means the getter's fallback
    /// is in effect.
    /// </summary>
    private Dictionary<string, IBrush> _dic_colors = new();
    /// <summary>
    /// Single shared instance; the constructor is private, so all code reads and writes the same
    /// brushes through it.
    /// </summary>
    public static DlgBrushes Instance { get; private set; } = new DlgBrushes();

    private DlgBrushes()
    {
    }

    /// <summary>
    /// Returns the stored brush for the key, or else default_val without storing it. A key set to
    /// null counts as present, so the getter then returns null rather than the fallback.
    /// </summary>
    private IBrush fnGetVal(string key, IBrush default_val)
    {
        if (_dic_colors.ContainsKey(key)) { return _dic_colors[key]; }
        return default_val;
    }

    /// <summary>
    /// Adds the key on the first set and overwrites it on later sets, so setting the same property
    /// twice keeps only the last brush.
    /// </summary>
    private void fnSetVal(string key, IBrush value)
    {
        if (_dic_colors.ContainsKey(key)) 
        { 
            _dic_colors[key] = value;
            return;
        }
        _dic_colors.Add(key, value);
    }

    /// <summary>
    /// Each property below follows this pattern: the key is nameof(property), the fallback is the
    /// brush given in the getter, and the setter raises PropertyChanged after storing. For example,
    /// BrCornsilk reads Brushes.Violet until something assigns it, and after that it returns the
    /// assigned brush. The fallback need not match the property's name: BrWhite reads
    /// Brushes.BlueViolet until set.
    /// </summary>
    public IBrush BrCornsilk { get => fnGetVal(nameof(BrCornsilk), Brushes.Violet); set { var key = nameof(BrCornsilk);   fnSetVal(key, value);        OnPropertyChanged(nameof(BrCornsilk)); } }
    public IBrush BrWhite { get => fnGetVal(nameof(BrWhite), Brushes.BlueViolet); set { var key = nameof(BrWhite);   fnSetVal(key, value);        OnPropertyChanged(nameof(BrWhite)); } }    
    public IBrush BrGreen { get => fnGetVal(nameof(BrGreen), Brushes.DarkViolet); set { var key = nameof(BrGreen); fnSetVal(key, value);      OnPropertyChanged(nameof(BrGreen)); } }    
    public IBrush BrSpringGreen { get => fnGetVal(nameof(BrSpringGreen), Brushes.MediumVioletRed); set { var key = nameof(BrSpringGreen); fnSetVal(key, value); OnPropertyChanged(nameof(BrSpringGreen)); } }    
    public IBrush BrYellow { get => fnGetVal(nameof(BrYellow), Brushes.PaleVioletRed); set { var key = nameof(BrYellow); fnSetVal(key, value); OnPropertyChanged(nameof(BrYellow)); } }    
    public IBrush BrRed { get => fnGetVal(nameof(BrRed), Brushes.Brown); set { var key = nameof(BrRed); fnSetVal(key, value); OnPropertyChanged(nameof(BrRed)); } }    
    public IBrush BrNonAgressiveRed { get => fnGetVal(nameof(BrNonAgressiveRed), Brushes.RosyBrown); set { var key = nameof(BrNonAgressiveRed); fnSetVal(key, value); OnPropertyChanged(nameof(BrNonAgressiveRed)); } }    

    public IBrush BrBlue { get => fnGetVal(nameof(BrBlue), Brushes.SaddleBrown); set { var key = nameof(BrBlue); fnSetVal(key, value); OnPropertyChanged(nameof(BrBlue)); } }
    public IBrush BrBlack { get => fnGetVal(nameof(BrBlack), Brushes.SandyBrown); set { var key = nameof(BrBlack); fnSetVal(key, value); OnPropertyChanged(nameof(BrBlack)); } }
    public IBrush BrTransparent { get => fnGetVal(nameof(BrTransparent), Brushes.Turquoise); set { var key = nameof(BrTransparent); fnSetVal(key, value); OnPropertyChanged(nameof(BrTransparent)); } }
    public IBrush BrGray { get => fnGetVal(nameof(BrGray), Brushes.DarkTurquoise); set { var key = nameof(BrGray); fnSetVal(key, value); OnPropertyChanged(nameof(BrGray)); } }
    public IBrush BrSlateGray { get => fnGetVal(nameof(BrSlateGray), Brushes.MediumTurquoise); set { var key = nameof(BrSlateGray); fnSetVal(key, value); OnPropertyChanged(nameof(BrSlateGray)); } }
    public IBrush BrSteelBlue { get => fnGetVal(nameof(BrSteelBlue), Brushes.PaleTurquoise); set { var key = nameof(BrSteelBlue); fnSetVal(key, value); OnPropertyChanged(nameof(BrSteelBlue)); } }

    /// <summary>
    /// Each warning brush has its own key, so replacing one leaves the others on their own
    /// fallbacks.
    /// </summary>
    public IBrush BrWarning_Primary { get => fnGetVal(nameof(BrWarning_Primary), Brushes.YellowGreen); set { var key = nameof(BrWarning_Primary); fnSetVal(key, value); OnPropertyChanged(nameof(BrWarning_Primary)); } }
    public IBrush BrWarning_Safety { get => fnGetVal(nameof(BrWarning_Safety), Brushes.GreenYellow); set { var key = nameof(BrWarning_Safety); fnSetVal(key, value); OnPropertyChanged(nameof(BrWarning_Safety)); } }
    public IBrush BrWarning_Soft { get => fnGetVal(nameof(BrWarning_Soft), Brushes.LightGoldenrodYellow); set { var key = nameof(BrWarning_Soft); fnSetVal(key, value); OnPropertyChanged(nameof(BrWarning_Soft)); } }

    public IBrush BorderBrush { get => fnGetVal(nameof(BorderBrush), Brushes.Orchid); set { var key = nameof(BorderBrush); fnSetVal(key, value); OnPropertyChanged(nameof(BorderBrush)); } }
    public IBrush SeparatorBrush { get => fnGetVal(nameof(SeparatorBrush), Brushes.Plum); set { var key = nameof(SeparatorBrush); fnSetVal(key, value); OnPropertyChanged(nameof(SeparatorBrush)); } }

    public IBrush OptionsBackgroundBrush { get => fnGetVal(nameof(OptionsBackgroundBrush), Brushes.Thistle); set { var key = nameof(OptionsBackgroundBrush); fnSetVal(key, value); OnPropertyChanged(nameof(OptionsBackgroundBrush)); } }
    public IBrush SelectedBrush { get => fnGetVal(nameof(SelectedBrush), Brushes.MediumOrchid); set { var key = nameof(SelectedBrush); fnSetVal(key, value); OnPropertyChanged(nameof(SelectedBrush)); } }
    public IBrush SelectedForegroundBrush { get => fnGetVal(nameof(SelectedForegroundBrush), Brushes.Lavender); set { var key = nameof(SelectedForegroundBrush); fnSetVal(key, value); OnPropertyChanged(nameof(SelectedForegroundBrush)); } }

    /// <summary>The dialogs' own background, behind their content.</summary>
    public IBrush DialogBackground { get => fnGetVal(nameof(DialogBackground), Brushes.Cornsilk); set { var key = nameof(DialogBackground); fnSetVal(key, value); OnPropertyChanged(nameof(DialogBackground)); } }
    public IBrush OverlayBrush { get => fnGetVal(nameof(OverlayBrush), Brushes.Pink); set { var key = nameof(OverlayBrush); fnSetVal(key, value); OnPropertyChanged(nameof(OverlayBrush)); } }
    /// <summary>
    /// TitleBackgroundBrush and AccentBrush share the fallback Brushes.DeepPink but are stored
    /// under separate keys, so setting one does not change what the other returns.
    /// </summary>
    public IBrush TitleBackgroundBrush { get => fnGetVal(nameof(TitleBackgroundBrush), Brushes.DeepPink); set { var key = nameof(TitleBackgroundBrush); fnSetVal(key, value); OnPropertyChanged(nameof(TitleBackgroundBrush)); } }
    public IBrush AccentBrush { get => fnGetVal(nameof(AccentBrush), Brushes.DeepPink); set { var key = nameof(AccentBrush); fnSetVal(key, value); OnPropertyChanged(nameof(AccentBrush)); } }
}
