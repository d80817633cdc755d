/*
 * Fills the inherited choice control's ItemsSource from a list preset chosen by KeyOfPreset,
 * turning each option into a pair of its Key and srvc_title. A null key, or a key for which
 * fnLstPreset returns null, empties the list.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Linq;
using UtilsTorrizo;
using velleza.Presets;
using static velleza.Presets.PresetDecimal;
using static velleza.Presets.PresetEnum;
using static UtilsTorrizo.ExtensionsTorrizo;

namespace velleza;

public partial class ucSegmentedControl : cyrivio.UcChooseOneOfThree
{
    public static readonly StyledProperty<string?> KeyOfPresetProperty =
        AvaloniaProperty.Register<ucSegmentedControl, string?>(nameof(KeyOfPreset), defaultValue: null);
    public string? KeyOfPreset
    {
        get => GetValue(KeyOfPresetProperty);
        set => SetValue(KeyOfPresetProperty, value);
    }

    private PresetEnum? preset = null;


    public ucSegmentedControl()
    {
    }

    static ucSegmentedControl()
    {
        KeyOfPresetProperty.Changed.AddClassHandler<ucSegmentedControl>((sender, e) => {
            sender.preset = HelperPresets.fnLstPreset(e.NewValue as string);
            if (sender.preset != null){

                var preset = sender.preset;
                // The items are rebuilt on every key change and keep the order of the preset's
                // options.
                sender.ItemsSource = preset.Options.Select(uno => new PairTorrizo<long, string>(uno.Key, uno.srvc_title)).ToList();

            }
            else
            {
                // With no preset the control shows no items.
                sender.ItemsSource = null;
            }
        });
    }
}
