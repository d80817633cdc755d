/*
 * A color-picker dialog that produces an HTML hex color string from RGB steppers, pasted clipboard
 * text, built-in preset swatches or recently used swatches. The current_value setter parses input,
 * stores it in Color2Hex form and pushes it into the preview swatch, hex text and the three
 * steppers. While it does so, _suppress_color_change stops the steppers' change events from
 * feeding back. Confirming with Enter, OK or a swatch tap closes the dialog and then hands the
 * chosen string to OnOkTapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using AvaCommon;
using UtilsTorrizo;
using Is3.Input;
using cyrivio;
using cyrivio.Helpers;
using velleza.Presets;
using velleza.Visual_Content;
using static velleza.Helper_LabelDesigner;

namespace velleza;

public partial class wndColorPicker : MyDialogPresenter
{
	/// <summary>
	/// Stays null with the parameterless constructor, so no swatches or custom title are shown.
	/// </summary>
	PresetString? preset = null;
	/// <summary>
	/// Pairs of a color string and its brush, bound to the swatch list boxes; left null when there
	/// is nothing to show.
	/// </summary>
	List<PairTorrizo<string, IImmutableBrush>>? my_inbuilt_presets;
	List<PairTorrizo<string, IImmutableBrush>>? my_recents_presets;

	/// <summary> Callback(selectedValue: string) </summary>
	public Action<string> OnOkTapped {get;set;}

	/// <summary>
	/// Set only when the preset constructor receives an initial value, and used by the revert
	/// button.
	/// </summary>
	string? _initial_value = null;

	string? _curent_value = null;
	public string? current_value
	{
		get => _curent_value;
		set
		{
			// Input that fails to parse is ignored, so the previous value is kept.
			var pr = Visual_Content.Helper_Content.TryParseHtmlColor(value);
			if (pr.IsSuccess)
			{
				var c = pr.doGet_Tag<Avalonia.Media.Color>();
				_curent_value = c.Color2Hex();

				if (_suppress_color_change)
				{
					return;
				}

				// Setting the stepper values raises their PropertyChanged handlers, and the flag
				// makes fnNewColorFromRgbElements return early instead of recomputing the color
				// halfway through this refresh.
				_suppress_color_change = true;
				control_color_preview_swatch.Background = c.Color2Brush();
				control_color_preview_html_code.Text = _curent_value;
				number_input_r.Value = c.R;
				number_input_g.Value = c.G;
				number_input_b.Value = c.B;
				_suppress_color_change = false;
			}
		}
	}

	bool _suppress_color_change = false;

	public wndColorPicker ()
	{
		InitializeComponent();

		TitleHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Left;

		DoCloseOnEscape = true;
		IsLightDismissEnabled = false;
		AllowManualResizing = false;

		// Opens the dialog at the last pointer release position, or at the default location when
		// none is recorded.
		DesiredStartupLocation = () =>
		{
			var l = DlgUtils.LastPointerReleasedCoordinates;
			return l == null ? null : l.Value.Position;
		};

		// Default value
		current_value = "#000000";

		OnKeyboardPreview = async e=>
		{
			if (e.Key == Is3.Input.Key.Enter) // Containing Ctrl or Shift does not matter
			{
				// Marked handled before awaiting, so the key press is not processed further.
				e.SetWasHandled?.Invoke(true);
				await onTiklandiOk();
			}
		};

		// Binding of color elements for a RGB -> HTML color converter.

		number_input_r.PropertyChanged += (x,e)=>
		{
			if (e.Property == ucNumberStepper.ValueProperty)
			{
				fnNewColorFromRgbElements(r: ((byte)((decimal) e.NewValue!)));
			}
		};

		number_input_g.PropertyChanged += (x,e)=>
		{
			if (e.Property == ucNumberStepper.ValueProperty)
			{
				fnNewColorFromRgbElements(g: ((byte)((decimal) e.NewValue!)));
			}
		};

		number_input_b.PropertyChanged += (x,e)=>
		{
			if (e.Property == ucNumberStepper.ValueProperty)
			{
				fnNewColorFromRgbElements(b: ((byte)((decimal) e.NewValue!)));
			}
		};

	}

	/// <summary>
	/// Rebuilds the color from current_value with only the given channels replaced. For example,
	/// #102030 with g = 0x40 becomes R 0x10, G 0x40, B 0x30.
	/// </summary>
	void fnNewColorFromRgbElements (byte? r = null, byte? g = null, byte? b = null)
	{
		if (r == null && g == null && b == null)
		{
			return;
		}

		if (_suppress_color_change)
		{
			return;
		}

		var pr = Visual_Content.Helper_Content.TryParseHtmlColor(current_value);
		if (pr.IsFailure) 
		{
			return;
		}

		var c = pr.doGet_Tag<Avalonia.Media.Color>()!;

		// Set defaults
		byte br = c.R;
		byte bg = c.G;
		byte bb = c.B;

		if (r != null && r.Value >= 0 && r.Value <= 255)
		{
			br = r.Value;
		}

		if (g != null && g.Value >= 0 && g.Value <= 255)
		{
			bg = g.Value;
		}

		if (b != null && b.Value >= 0 && b.Value <= 255)
		{
			bb = b.Value;
		}

		// Alpha is always forced to 255, and assigning through the setter refreshes the preview
		// and steppers.
		current_value = Color.FromArgb(255, br, bg, bb).Color2Hex();
	}

	public wndColorPicker (PresetString for_preset, string? initial_value = null)
		: this()
	{
		// The default constructor has already run, so current_value starts as #000000 here.
		preset = for_preset;
		if (preset != null)
		{
			List<string>? k = preset.Values.ToList();
			if (k.isYokElemanBunda())
			{
				k = new List<string>();
			}

			if (k.isVarElemanBunda())
			{
				// Color.Parse throws on a string it cannot read, so every preset value must be a
				// valid color.
				this.my_inbuilt_presets = k.Select(uno=>new PairTorrizo<string, IImmutableBrush>(uno, Color.Parse(uno).Color2Brush())).ToList();
			}

			if (!preset.KeyForPreset.isBosh(true))
			{
				// Recent colors are looked up under the preset's key.
				List<string>? rr = HelperPresets.GetRecents<string>(preset.KeyForPreset).ToList();
				if (rr.isVarElemanBunda())
				{
					this.my_recents_presets = rr.Select(uno=>new PairTorrizo<string, IImmutableBrush>(uno, Color.Parse(uno).Color2Brush())).ToList();
				}
			}

			if (this.my_inbuilt_presets.isVarElemanBunda())
			{
				listbox_presets_inbuilt.ItemsSource = my_inbuilt_presets;
				listbox_presets_inbuilt.IsVisible = true;
			}

			if (this.my_recents_presets.isVarElemanBunda())
			{
				listbox_presets_recent.ItemsSource = this.my_recents_presets;
				listbox_presets_recent.IsVisible = true;
			}

			string title = "";
			// TitleEnum takes priority over Title_Text, and an empty result keeps the dialog's
			// existing title.
			if (preset.TitleEnum != null)
			{
				title = preset.TitleEnum.Value.ToYazi();
			}
			else if (preset.Title_Text != null)
			{
				title = preset.Title_Text;
			}

			if (title != "")
			{
				Title = title;
			}

			if (initial_value != null)
			{
				this._initial_value = initial_value;
				this.current_value = initial_value;
			}
			else
			{
				// Without an initial value there is nothing to revert to, so the button is hidden.
				btn_revert_to_original.IsVisible = false;
			}
		}
	}

	async Task onTiklandiOk (string? deger = null)
	{
		deger ??= current_value;
		// The dialog is closed before the callback runs, so the callback sees it already
		// dismissed.
		Close();
		OnOkTapped?.Invoke(deger!);
	}

	async void Tapped_Preset (object? sender, TappedEventArgs e)
	{
		// Each swatch's DataContext is its pair, and taps on anything else are ignored.
		if (sender.FromDataContext<PairTorrizo<string, IImmutableBrush>>() is not PairTorrizo<string, IImmutableBrush> par)
		{
			return;
		}

		// Confirms at once with the swatch's own string, bypassing current_value.
		await onTiklandiOk(par.Key);
	}

	async void Tiklandi_OK (object? sender, RoutedEventArgs e)
	{
		await onTiklandiOk();
	}

	async void Tiklandi_PasteHex (object? sender, RoutedEventArgs e)
	{
		try
		{
			string? t = await fnGetInnerPlatform().Clipboard_GetText();
			if (t != null)
			{
				ProcRsltTorrizo pr = Helper_Content.TryParseHtmlColor(t);
				// A parse failure is reported to the user and leaves the current color unchanged.
				if (pr.IsFailure)
				{
					await HelperUi.isHaltProcessingNeeded(pr);
					return;
				}

				current_value = pr.doGet_Tag<Color>().Color2Hex();
			}
		}
		catch (Exception ex)
		{
			// Clipboard or parse exceptions are reported the same way instead of escaping the
			// async void handler.
			await HelperUi.isHaltProcessingNeeded(ProcRsltTorrizo.fnError(ex));
		}
	}

	void Tiklandi_RevertToDefault (object? sender, RoutedEventArgs e)
	{
		if (_initial_value != null)
		{
			current_value = _initial_value;
		}
	}
}
