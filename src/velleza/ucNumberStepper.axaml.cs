/*
 * A touch-oriented decimal input. A preset looked up from KeyOfPreset supplies the step size,
 * limits, precision, title and unit, and a button shows the formatted Value. The minus and plus
 * handlers move Value by the preset's step and clamp it to the preset's limits. Tapping the value
 * opens wndNumpad, and a typed number is accepted only when it lies within those limits. Every
 * change to Value, Title or UseInlineTitle rebuilds the button text through fnSetDisplayValue;
 * changing KeyOfPreset only swaps the preset, so the text picks up the new preset on the next such
 * change.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using System;
using UtilsTorrizo;
using velleza.Presets;
using static velleza.Presets.PresetDecimal;
using static velleza.Presets.PresetEnum;


namespace velleza;

/// <summary>
/// Its a NumberStepper with a button to display the value.
/// 
/// Pressing the minus button decrements the value by the amount specified in the preset (Like in StepValue)
/// Pressing the plus button increments the value by the amount specified in the preset (Like in StepValue)
/// 
/// Tapping the value button opens a numpad to enter the value manually.
/// </summary>
public partial class ucNumberStepper : UserControl
{
    public static readonly StyledProperty<string?> KeyOfPresetProperty =
        AvaloniaProperty.Register<ucNumberStepper, string?>(nameof(KeyOfPreset), defaultValue: null);
    public string? KeyOfPreset
    {
        get => GetValue(KeyOfPresetProperty);
        set => SetValue(KeyOfPresetProperty, value);
    }

    public static readonly StyledProperty<decimal> ValueProperty =
        AvaloniaProperty.Register<ucNumberStepper, decimal>(nameof(Value), defaultValue: -1000000000000000M);
    public decimal Value
    {
        get => GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public static readonly StyledProperty<bool> UseInlineTitleProperty =
        AvaloniaProperty.Register<ucNumberStepper, bool>(nameof(UseInlineTitle), defaultValue: false);
    public bool UseInlineTitle
    {
        get => GetValue(UseInlineTitleProperty);
        set => SetValue(UseInlineTitleProperty, value);
    }

    public static readonly StyledProperty<string?> TitleProperty =
    AvaloniaProperty.Register<ucNumberStepper, string?>(nameof(Title), defaultValue: null);
    public string? Title
    {
        get => GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public static readonly StyledProperty<bool> UseSteppersProperty =
        AvaloniaProperty.Register<ucNumberStepper, bool>(nameof(UseSteppers), defaultValue: true);
    public bool UseSteppers
    {
        get => GetValue(UseSteppersProperty);
        set => SetValue(UseSteppersProperty, value);
    }

    /// <summary>
    /// Set from KeyOfPreset by the static change handler and null until then or when fnNumPreset
    /// returns null; each method then falls back to defaults.
    /// </summary>
    private PresetDecimal? preset = null;


    public ucNumberStepper()
    {
        InitializeComponent();
    }

    /// <summary>
    /// With a preset, the text uses the preset's DecimalPrecision, may take an inline title prefix
    /// and gets a measure unit appended; without one it uses two decimals and adds neither.
    /// </summary>
    void fnSetDisplayValue()
    {

        var text = "????";

        if (this.preset != null) {
            
            text = HelperUi.fnFormatUnitDimension(this.Value, this.preset.DecimalPrecision);

            // The inline title comes from the first available source: the Title property, then the
            // preset's TitleEnum, then its Title_Text.
            if (this.UseInlineTitle){
                if (!this.Title.isBosh()) {
                    text = this.Title.Anx_CLN() + text;
                }
                else if (this.preset.TitleEnum != null) {
                    text = HelperUi.ToYazi(this.preset.TitleEnum.Value).Anx_CLN() + text;
                }
                else if (this.preset.Title_Text != null)   {
                    text = this.preset.Title_Text.Anx_CLN() + text;
                }
            }
            // The unit enum takes precedence over the unit text; when both are null the number
            // stands alone.
            if (this.preset.MeasureUnit_Enum != null){
                text = text.Anx_SPC() + HelperUi.ToYazi(this.preset.MeasureUnit_Enum.Value);
            }
            else if (preset.MeasureUnit_Text != null)
            {
                text = text.Anx_SPC() + preset.MeasureUnit_Text;
            }

        }
        else{
            text = HelperUi.fnFormatUnitDimension(this.Value, 2);
        }

        // A new AutoFitTextBlock is built on every call so that long text shrinks and wraps to fit
        // inside the button.
        this.btn_current_value.Content = new AvaCommon.AutoFitTextBlock
        {
            Text = text,
            ShrinkToFit = true,
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center
        };

    }

    /// <summary>
    /// These class handlers apply to every instance: three of them keep the button text in step
    /// with the properties, and the UseSteppers handler only toggles the two stepper buttons'
    /// visibility.
    /// </summary>
    static ucNumberStepper()
    {
        KeyOfPresetProperty.Changed.AddClassHandler<ucNumberStepper>((sender, e) => {
            sender.preset = HelperPresets.fnNumPreset(e.NewValue as string);
        });
        UseSteppersProperty.Changed.AddClassHandler<ucNumberStepper>((sender, e) => {
            if (e.NewValue is bool show) {
                sender.btn_stepper_decrement.IsVisible = show;
                sender.btn_stepper_increment.IsVisible = show;
            }
        });
        TitleProperty.Changed.AddClassHandler<ucNumberStepper>((sender, e) => { sender.fnSetDisplayValue(); });
        UseInlineTitleProperty.Changed.AddClassHandler<ucNumberStepper>((sender, e) => { sender.fnSetDisplayValue(); });
        ValueProperty.Changed.AddClassHandler<ucNumberStepper>((sender, e) => { sender.fnSetDisplayValue(); });
    }

    private void Clicked_Stepper_Minus(object? sender, RoutedEventArgs e) {
        // The step is the magnitude of StepValue, so a negative preset step still decreases here;
        // with no preset it is 1.
        var decdec = 1.0M;
        if (this.preset != null) decdec = Math.Abs( this.preset.StepValue );
        var new_value = this.Value - decdec;
        if (this.preset != null) {
            if (this.preset.MinValue != null) {
                // The value is clamped, not rejected: with Value 0.5, StepValue 0.2 and MinValue
                // 0.4, the result 0.3 becomes 0.4, and a further press computes 0.4 again and
                // leaves Value as it is.
                if (this.preset.MinValue > new_value) {
                    new_value = this.preset.MinValue.Value;
                }
            }
        }
        if (this.Value != new_value) {
            this.Value = new_value;
        }
    }
    private void Clicked_Stepper_Plus(object? sender, RoutedEventArgs e){
        var decdec = 1.0M;
        // This mirrors the minus handler, but only MaxValue is checked, so a Value below MinValue
        // can still step up.
        if (this.preset != null) decdec = Math.Abs(this.preset.StepValue);
        var new_value = this.Value + decdec;
        if (this.preset != null) {
            if (this.preset.MaxValue != null) {
                if (this.preset.MaxValue < new_value) {
                    new_value = this.preset.MaxValue.Value;
                }
            }
        }
        if (this.Value != new_value) {
            this.Value = new_value;
        }
    }

    /// <summary>
    /// Opens the numpad seeded with the preset and the current Value; the callback below decides
    /// whether the entered number is kept.
    /// </summary>
    private async void Tapped_Numpad_Manual(object? sender, TappedEventArgs e)
    {
        await new wndNumpad(preset, Value)
        {
            OnEqualsTapped = (in_value) => {

                // A null result from the numpad leaves Value untouched.
                if (!in_value.HasValue) return;

                var new_decdec = in_value.Value;
                if (preset != null)
                {
                    // Rounding comes before the range checks, so 2.46 with precision 1 becomes 2.5
                    // and only then is tested against the limits.
                    new_decdec = Math.Round(new_decdec, preset?.DecimalPrecision ?? 2);
                    // Unlike the steppers, an out-of-range entry is discarded rather than clamped,
                    // and it is not stored as a recent value.
                    if (preset?.MinValue != null && preset.MinValue > new_decdec) return;
                    if (preset?.MaxValue != null && preset.MaxValue < new_decdec) return;
                    // Recents are saved only when the preset allows them and its KeyForPreset
                    // passes the isBosh check.
                    if (preset.AllowRecents && !preset.KeyForPreset.isBosh())
                    {
                        HelperPresets.SetRecentSingle(preset.KeyForPreset, new_decdec);
                    }
                }
                // Setting Value fires the Value change handler, which refreshes the button text.
                this.Value = new_decdec;

            },
            DesiredStartupLocation = () => { return null; }
        }.ShowDialog(null);

    }


}
