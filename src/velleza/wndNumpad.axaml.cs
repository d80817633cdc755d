/*
 * A numeric entry dialog. The number being typed is held as text in msg_number, and each
 * assignment also updates a label. Key presses and on-screen buttons pass tokens to
 * fnBilgiGirildi, which edits that text, while Up/Down replace it with a stepped value. Enter, "="
 * or tapping a preset item goes through onTiklandiEsittir, which checks the preset's min/max,
 * closes the dialog and passes the value to OnEqualsTapped. The preset constructor chains to the
 * parameterless one, so keyboard handling and the Loaded reset are in place before the preset
 * lists, title, unit label and revert button are set up.
 */
using AvaCommon;
using cyrivio;
using cyrivio.Helpers;
using Avalonia.Input;
using Avalonia.Interactivity;
using Is3;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using UtilsTorrizo;
using static UtilsTorrizo.ConstantsTorrizo.Symb;
using static UtilsTorrizo.ExtensionsTorrizo;
using static UtilsTorrizo.ExtensionsWrapIn;
using velleza.Presets;
using static velleza.Helper_LabelDesigner;
using Key = Is3.Input.Key;
using Evletec;

namespace velleza
{
    public partial class wndNumpad : MyDialogPresenter
    {
        /// <summary>
        /// When null, no step, bounds or precision apply: Up/Down then use step 1 and show 2
        /// decimals, and verNetijeyi rounds to 4.
        /// </summary>
        PresetDecimal? preset;

        /// <summary>
        /// Called after the dialog closes. The value can be null when the text fails to parse,
        /// because onTiklandiEsittir skips the range check for null.
        /// </summary>
        public Action<decimal?> OnEqualsTapped { get; set; }


        /// <summary>
        /// Backing fields. The setters below write each new value to the matching label as well, so
        /// the label text follows the field.
        /// </summary>
        string _msg_number = BOSH, _msg_measure = BOSH;
        public string msg_number
        {
            get => _msg_number;
            private set
            {
                _msg_number = value;
                lbl_number.Text = value;
            }
        }
        public string msg_measure
        {
            get => _msg_measure;
            private set
            {
                _msg_measure = value;
                lbl_measure.Text = value;
            }
        }


        /// <summary>
        /// Each pair holds the value and its formatted display text. The lists are bound as list
        /// items, and Tapped_Preset reads the pair back from the tapped item's DataContext.
        /// </summary>
        List<PairTorrizo<decimal, string>> my_inbuilt_presets;
        List<PairTorrizo<decimal, string>> my_recents_presets;

        /// <summary>
        /// Removes the whole numbers 0 through 9 in place and returns the same list. For example,
        /// {0, 2.5, 3, 10} becomes {2.5, 10}: 2.5 is not whole, 10 is out of range and negatives
        /// are kept.
        /// </summary>
        List<decimal> fnFilterOutNumpadValues(List<decimal> lst)
        {
            if (lst.isVarElemanBunda())
            {
                // listeden sayıların hepsini bul:

                var sayilar = lst.Where(uno => uno % 1 == 0)   // önce sadece tam sayıları alalım                    
                                        .Select(x => (long)x)           // sonra long yapalım

                                       .Where(uno => uno >= 0 && uno <= 9) // şimdi de aradaki int'leri burada süzelim.
                                       .Select(x => (decimal)x)
                                       .ToList();

                if (sayilar.isVarElemanBunda())
                {
                    // Remove deletes one occurrence per call. The filtered list holds one entry
                    // per occurrence, so a value listed twice, such as two 3s, is removed both
                    // times.
                    sayilar.ForEach(uno =>
                    {
                        lst.Remove(uno);
                    });
                }
            }

            return lst;
        }

        public wndNumpad() //for design.
        {
            InitializeComponent(true);

            this.TitleHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Left;
            this.DoCloseOnEscape = true;
            this.IsLightDismissEnabled = false;
            this.AllowManualResizing = false;

            // The dialog opens at the last pointer-release position, or with no position when none
            // was recorded.
            this.DesiredStartupLocation = () => DlgUtils.LastPointerReleasedCoordinates?.Position;

            // Top-row and numpad digit keys map to the same digit, so either row types the same
            // token.
            Dictionary<Key, int> digits = new()
            {
                {Key.NumPad0, 0 },
                {Key.D0, 0 },
                {Key.NumPad1, 1 },
                {Key.D1, 1 },
                {Key.NumPad2, 2 },
                {Key.D2, 2 },
                {Key.NumPad3, 3 },
                {Key.D3, 3 },
                {Key.NumPad4, 4 },
                {Key.D4, 4 },
                {Key.NumPad5, 5 },
                {Key.D5, 5 },
                {Key.NumPad6, 6 },
                {Key.D6, 6 },
                {Key.NumPad7, 7 },
                {Key.D7, 7 },
                {Key.NumPad8, 8 },
                {Key.D8, 8 },
                {Key.NumPad9, 9 },
                {Key.D9, 9 },
            };

            // Branches that type or submit mark the event handled before awaiting. The Up/Down
            // branches do not, and keys not listed here fall through untouched.
            this.OnKeyboardPreview = async (e) =>
            {
                if (e.Key == Key.Enter)
                {
                    e.SetWasHandled?.Invoke(true);
                    await onTiklandiEsittir();
                }
                else if (digits.ContainsKey(e.Key))
                {
                    e.SetWasHandled?.Invoke(true);
                    await fnBilgiGirildi(digits[e.Key].ToString());
                }
                else if (e.Key == Key.Down)
                {
                    // Steps down from the currently parsed value, not from the raw text.
                    var edecek = verNetijeyi();
                    if (edecek.HasValue)
                    {
                        var nx = edecek - 1m;
                        // This guard uses a fixed 1, not the step. With 3 and step 0.5 the text
                        // becomes 2.5, but 0.4 fails the check and the text stays as it is.
                        if (nx >= 0)
                        {
                            decimal step = 1m;
                            if (preset != null && preset.StepValue > 0)
                            {
                                step = preset.StepValue;
                            }
                            var ab = edecek.Value - step;
                            if (preset != null)
                            {
                                // Only MinValue clamps the result here. With MinValue 2, stepping
                                // down 1 from 2.5 shows 2.
                                if (preset.MinValue != null && ab < preset.MinValue)
                                {
                                    ab = preset.MinValue.Value;
                                }
                            }

                            int decimal_precision = 2;

                            if (preset != null)
                            {
                                decimal_precision = preset.DecimalPrecision;
                            }

                            // The formatted result replaces the text, so a digit typed next is
                            // appended to it.
                            var gosterilecek_bulunanin = HelperUi.fnFormatUnitDimension(ab, decimal_precision, false);
                            msg_number = gosterilecek_bulunanin;
                        }

                    }
                }
                else if (e.Key == Key.Up)
                {
                    // Mirrors Down but has no lower guard and clamps to MaxValue. For example, 9.8
                    // with step 0.5 and max 10 gives 10.3, which is clamped to 10.
                    var edecek = verNetijeyi();
                    if (edecek.HasValue)
                    {
                        decimal step = 1m;
                        if (preset != null && preset.StepValue > 0)
                        {
                            step = preset.StepValue;
                        }
                        var tt = edecek.Value + step;
                        if (preset != null)
                        {
                            if (preset.MaxValue != null && tt > preset.MaxValue)
                            {
                                tt = preset.MaxValue.Value;
                            }
                        }
                        int decimal_precision = 2;

                        if (preset != null)
                        {
                            decimal_precision = preset.DecimalPrecision;
                        }

                        var gosterilecek_bulunanin = HelperUi.fnFormatUnitDimension(tt, decimal_precision, false);
                        msg_number = gosterilecek_bulunanin;
                    }
                }
                else if ((int)e.Key == (int)Avalonia.Input.Key.OemPeriod || (int)e.Key == (int)Avalonia.Input.Key.OemComma || e.Key == Key.Decimal)
                {
                    e.SetWasHandled?.Invoke(true);
                    await fnBilgiGirildi(".");
                }
                else if (e.Key == Key.Back)
                {
                    e.SetWasHandled?.Invoke(true);
                    // "BACKSPACE" is a token fnBilgiGirildi checks before its switch.
                    await fnBilgiGirildi("BACKSPACE");
                }
                else if (e.Key == Key.C)
                {
                    e.SetWasHandled?.Invoke(true);
                    await fnBilgiGirildi("C");
                }
            };

            this.Loaded += (s, e) =>
            {
                // Runs after construction, so entry starts from "0" whatever the constructors set.
                msg_number = (0).ToString();
            };
        }

        public wndNumpad(PresetDecimal? for_preset, decimal? initial_value = null) : this()
        {
            preset = for_preset;

            if (preset != null)
            {
                // ToList makes a new list, so the filtering below does not change preset.Values.
                List<decimal> lst = preset.Values.ToList();

                if (lst.isYokElemanBunda())
                {
                    lst = new();
                }

                // On screen numpad ile çakışmasın:
                lst = fnFilterOutNumpadValues(lst);

                // The inbuilt list is built only when DecimalPrecision is 0 to 4, and it keeps at
                // most the first five values. With eight values, the first five are shown.
                if (lst.isVarElemanBunda() &&
                    preset.DecimalPrecision >= 0 && preset.DecimalPrecision <= 4)
                {
                    int maxi = lst.Count;

                    if (maxi > 5) maxi = 5;
                    my_inbuilt_presets = lst
                        .Take(maxi)
                        .Select(uno => new PairTorrizo<decimal, string>(uno,
                            HelperUi.fnFormatUnitDimension(uno, preset.DecimalPrecision, false)))
                        .ToList();
                }

                // Recent values are looked up only when the preset has a non-blank key.
                if (!preset.KeyForPreset.isBosh(true))
                {
                    // son secilenleri  bul:
                    var recent_values = HelperPresets.GetRecents<decimal>(preset.KeyForPreset).ToList();

                    if (recent_values.isVarElemanBunda())
                    {
                        // Recents are compared against the filtered list. A recent 3 still
                        // appears, because 3 was taken out of lst as a numpad digit.
                        my_recents_presets = recent_values
                            .Where(uno => !lst.Contains(uno))
                            .Select(uno => new PairTorrizo<decimal, string>(uno,
                                HelperUi.fnFormatUnitDimension(uno, preset.DecimalPrecision, false)))
                            .ToList();
                    }
                }

                // Each list is shown only when it has items. Otherwise it keeps the visibility set
                // in the markup.
                if (my_inbuilt_presets.isVarElemanBunda())
                {
                    listbox_presets_inbuilt.ItemsSource = my_inbuilt_presets;
                    listbox_presets_inbuilt.IsVisible = true;
                }

                if (my_recents_presets.isVarElemanBunda())
                {
                    listbox_presets_recent.ItemsSource = my_recents_presets;
                    listbox_presets_recent.IsVisible = true;
                }

                // The enum unit takes priority over the text unit.
                if (preset.MeasureUnit_Enum.HasValue)
                {
                    lbl_measure.Text = preset.MeasureUnit_Enum.Value.ToYazi();
                }
                else if (preset.MeasureUnit_Text != null)
                {
                    lbl_measure.Text = preset.MeasureUnit_Text;
                }

                var boy = "";
                var mm = preset.GetMinMaxForUi();

                if (preset.TitleEnum.HasValue)
                {
                    boy = preset.TitleEnum.Value.ToYazi();
                }
                else if (preset.Title_Text != null)
                {
                    boy = preset.Title_Text;
                }

                // The title is the name, the min/max text, or both. With both, a name longer than
                // 11 characters is cut, so "Panel Thickness" becomes "Panel Thick..." followed by
                // the range text.
                if (boy != "" || mm != "")
                {
                    if (boy == "")
                        boy = mm;
                    else
                    {
                        if (boy.Length > 11) boy = boy.Substring(0, 11) + "...";
                        boy = boy.Anx_SPC() + mm;
                    }

                    this.Title = boy;
                }


                // revert to original value
                if (initial_value.HasValue && initial_value.Value > 0)
                {
                    btn_revert_to_original_value.IsHitTestVisible = true;

                    btn_revert_to_original_value.Tapped += (x, e) =>
                    {
                        this.msg_number = HelperUi.fnFormatUnitDimension(initial_value.Value, preset.DecimalPrecision, false);
                    };
                }
                else btn_revert_to_original_value.Content = "";

            }
        }

        /// <summary>
        /// Parses the entry text. A trailing dot is dropped ("12." becomes "12"), the "." is
        /// replaced by the current culture's separator, and the result is rounded to the preset
        /// precision or to 4. Math.Round defaults to banker's rounding, so "2.345" at precision 2
        /// gives 2.34. Unparsable text gives null.
        /// </summary>
        public  decimal? verNetijeyi()
        {
            var edecek = msg_number;

            if (edecek.EndsWith("."))
            {
                edecek = edecek.Substring(0, msg_number.Length - 1);
            }


            string currentCultureSeparator =
               CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            edecek = edecek.Replace(".", currentCultureSeparator);

            if (decimal.TryParse(edecek, out var rv))
            {
                if (preset != null)
                {
                    return Math.Round(rv, preset.DecimalPrecision);
                }
                return Math.Round(rv, 4);
            }

            return null;
        }

        /// <summary>
        /// A value from a preset tap arrives as deger and skips the typed text. Otherwise the text
        /// is parsed.
        /// </summary>
        async Task onTiklandiEsittir(decimal? deger = null)
        {
            if (deger == null)
            {
                deger = verNetijeyi();
            }

            if (preset != null && deger != null)
            {
                // An out-of-range value shows an error with the allowed range and leaves the
                // dialog open for correction.
                if (!preset.IsValueBetweenMinMax(deger.Value))
                {
                    var msg_genel = enTorrizoWriting._Length_.ToYazi().Anx_CLN(true) + preset.GetMinMaxForUi();

                    await fnGetInnerPlatform().MsgBox_Hata(msg_genel);

                    return; // dışarı çıkma...
                }
            }

            // The dialog closes before the callback runs, so the handler sees it already closed.
            this.Close();
            OnEqualsTapped?.Invoke(deger);
        }

        /// <summary>
        /// Deleting the last remaining character resets the text to "0", so backspace never leaves
        /// it empty. For example, "5" becomes "0" and "0." becomes "0".
        /// </summary>
        void fnBackSpace()
        {
            var ss = msg_number.SafeString();
            if (ss.Length < 1) return;

            if (ss.Length == 1)
            {
                this.msg_number = (0).ToString();
                return;
            }

            msg_number = msg_number.Substring(0, msg_number.Length - 1);
        }
        /// <summary>
        /// The do/while(false) runs once and lets break end processing early. ToUpper lets "c" act
        /// as "C", and tokens not handled here are ignored.
        /// </summary>
        async Task fnBilgiGirildi(string bilgi)
        {
            do
            {
                var gelen = bilgi.SafeString().ToUpper();

                if (gelen.Length < 1) break;

                if (gelen == "BACKSPACE")
                {
                    fnBackSpace();
                    break;
                }

                switch (gelen)
                {
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                    case "0":
                        // A lone "0" is replaced rather than extended, so typing 7 gives "7" and
                        // not "07". "0." is not a lone "0", so 5 makes it "0.5".
                        if (msg_number == "0")
                        {
                            msg_number = gelen;
                            break;
                        }

                        msg_number += gelen;
                        break;

                    case ".":
                        var kabulEtme = false;

                        // A decimal point is refused when the preset allows no decimals or the
                        // text already has one. The number of digits after the point is not
                        // limited; verNetijeyi rounds them.
                        if (preset != null && preset.DecimalPrecision < 1)
                        {
                            kabulEtme = true;
                        }
                        if (kabulEtme || msg_number.Contains("."))
                        {
                            break;
                        }


                        msg_number += ".";
                        break;

                    case "C":
                        msg_number = "0";
                        break;

                    case "=":
                        await onTiklandiEsittir();
                        break;

                }

                // This unconditional break ends the single pass after the switch.
                break;
            } while (false);
        }

        /// <summary>
        /// The button's Tag holds the token, such as a digit, "C" or "=", and that token
        /// is passed on as typed input.
        /// </summary>
        async void ButtonClicked(object sender, RoutedEventArgs e)
        {
            await fnBilgiGirildi(AvaCommon.UtilsAvaTorrizo.FromTag<string>(sender).SafeString());
        }

        async void Tapped_Preset(object sender, TappedEventArgs e)
        {
            // The tapped list item's DataContext is the value/text pair that was bound to it.
            var tgdeger = AvaCommon.UtilsAvaTorrizo.FromDataContext<PairTorrizo<decimal, string>>(sender);

            if (tgdeger is PairTorrizo<decimal, string> nsnm)
            {
                // The pair's key is submitted directly but still goes through the min/max check.
                await onTiklandiEsittir(nsnm.Key);
            }
        }
    }
}
