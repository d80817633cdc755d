/*
 * Shows a small color swatch with an optional title for a color held as a string, and lets the
 * user pick a new color in a modal dialog. Setting KeyOfPreset looks up a preset that supplies the
 * title and recent-color settings. A change to Value or UseInlineTitle redraws the title and
 * swatch. Tapping opens wndColorPicker, and its OK callback writes the chosen color back to Value
 * as hex.
 */
using System.Runtime.CompilerServices;
using System;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Markup.Xaml;
using Avalonia.Layout;
using Avalonia.Media;
using Path = System.IO.Path;
using AvaCommon;
using UtilsTorrizo;
using Is3.Input;
using velleza.Presets;
using velleza.Visual_Content;
namespace velleza;

/// <summary>
/// Kompakt renk seçim kontrolü.
/// Renk değerini bir dialog penceresinden seçmeyi sağlar.
/// </summary>
public partial class ucColorSwatchPicker : UserControl
{
    /// <summary>
    /// Resolved from KeyOfPreset; while null, the title stays empty and no recent color is stored.
    /// </summary>
    private Presets.PresetString preset;

    public static readonly StyledProperty<string> KeyOfPresetProperty =
        AvaloniaProperty.Register<ucColorSwatchPicker, string>(nameof(KeyOfPreset));
    public string KeyOfPreset
    {
        get => GetValue(KeyOfPresetProperty);
        set => SetValue(KeyOfPresetProperty, value);
    }

    static ucColorSwatchPicker()
    {
        // This only swaps the preset and does not redraw, so a new title appears on the next Value
        // or UseInlineTitle change; set KeyOfPreset before Value.
        KeyOfPresetProperty.Changed.AddClassHandler<ucColorSwatchPicker>((sender, e) =>
        {
            sender.preset = HelperPresets.fnStrPreset(e.NewValue as string);
        });

        UseInlineTitleProperty.Changed.AddClassHandler<ucColorSwatchPicker>((sender, e) =>
        {
            sender.fnSetDisplayValue();
        });

        ValueProperty.Changed.AddClassHandler<ucColorSwatchPicker>((sender, e) =>
        {
            sender.fnSetDisplayValue();
        });
    }

    public static readonly StyledProperty<string> ValueProperty =
        AvaloniaProperty.Register<ucColorSwatchPicker, string>(nameof(Value), null, false, Avalonia.Data.BindingMode.OneWay);
    public string Value
    {
        get => GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public static readonly StyledProperty<bool> UseInlineTitleProperty =
        AvaloniaProperty.Register<ucColorSwatchPicker, bool>(nameof(UseInlineTitle), true, false, Avalonia.Data.BindingMode.OneWay);
    public bool UseInlineTitle
    {
        get => GetValue(UseInlineTitleProperty);
        set => SetValue(UseInlineTitleProperty, value);
    }

    public ucColorSwatchPicker()
    {
        InitializeComponent();
    }

    private void fnSetDisplayValue()
    {
        var my_title_text = "";
        // TitleEnum takes precedence over Title_Text; with neither, the title is empty and its box
        // is hidden.
        if (preset != null)
        {
            if (preset.TitleEnum != null) my_title_text = preset.TitleEnum.Value.ToYazi();
            else if (preset.Title_Text != null) my_title_text = preset.Title_Text;
        }
        my_title_box.Text = my_title_text;
        if (my_title_text.isBosh()) my_title_box.IsVisible = false;
        else my_title_box.IsVisible = true;

        // A null or unparseable Value draws a black swatch rather than throwing.
        var my_rslt_color = Helper_Content.TryParseHtmlColor(Value);
        if (my_rslt_color.IsFailure) { my_color_indicator.Background = Brushes.Black; }
        else { my_color_indicator.Background = my_rslt_color.doGet_Tag<Avalonia.Media.Color>().Color2Brush(); }
    }
    private async void Tapped_SelectFromPopup(object sender, TappedEventArgs e)
    {
        var buPopup = new wndColorPicker(preset, this.Value)
        {
            OnOkTapped = new Action<string>((in_value) =>
            {
                // Input that does not parse is dropped, leaving Value unchanged.
                var my_rslt_in_value = Helper_Content.TryParseHtmlColor(in_value);
                if (my_rslt_in_value.IsFailure) return;
                // Converting back to hex means Value and the recent list store the same form,
                // whatever format the dialog returned.
                var _sel_color_in_hex = my_rslt_in_value.doGet_Tag<Avalonia.Media.Color>().Color2Hex();
                if (preset != null && preset.AllowRecents)
                {
                    if (!preset.KeyForPreset.isBosh()) HelperPresets.SetRecentSingle(preset.KeyForPreset, _sel_color_in_hex);
                }
                // Setting Value fires the ValueProperty handler, which redraws the swatch.
                this.Value = _sel_color_in_hex;
            })
        };

        // Value changes only through OnOkTapped; closing the dialog another way leaves it as it
        // was.
        await buPopup.ShowDialog(null);
    }
}
