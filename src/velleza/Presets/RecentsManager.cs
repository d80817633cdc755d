/*
 * Holds per-key lists of recently used values and three preset descriptions that a picker UI can
 * read. RecentsManager<T> keeps a static dictionary from key to a most-recent-first list capped at
 * five, and each type argument T gets its own separate dictionary. PresetDecimal carries built-in
 * numbers, optional inclusive bounds and step and precision settings, and can format its bounds as
 * a short label. PresetEnum builds an ordered option list through chained fnAddOption calls and
 * indexes every option by long key and by string value, so either one can be looked up from the
 * other. PresetString follows PresetDecimal's pattern for text, without bounds.
 */
using System.Collections.Generic;
using UtilsTorrizo;

namespace velleza.Presets {
    /// <summary>Tracks last-5 values used per preset. Per-session (not persisted).</summary>
    public static class RecentsManager<T> {
        const int MaxRecents = 5;
        /// <summary>
        /// Every caller using the same T shares this cache for the life of the process, and no
        /// member of the class removes keys from it. Dictionary rules apply, so a null key throws.
        /// </summary>
        static readonly Dictionary<string, List<T>> _cache = new();

        /// <summary>
        /// Returns the stored list itself rather than a copy, so a list obtained earlier shows
        /// later Record calls. An unknown key yields a shared empty array.
        /// </summary>
        public static IReadOnlyList<T> GetRecents(string key) =>
            _cache.TryGetValue(key, out var l) ? l : System.Array.Empty<T>();

        /// <summary>
        /// Moves value to the front of the list. Example: Record(key, f) on [a,b,c,d,e] first gives
        /// six items, then drops e, leaving [f,a,b,c,d]. Record(key, c) on [a,b,c] gives [c,a,b].
        /// </summary>
        public static void Record(string key, T value) {
            if (!_cache.TryGetValue(key, out var l)) _cache[key] = l = new();
            // Drops the first entry equal to value (compared with Equals), so a repeated value is
            // moved instead of being stored twice.
            l.Remove(value);
            l.Insert(0, value);
            // A single insert can put at most one item over the cap, so removing the last one
            // keeps Count at or below MaxRecents.
            if (l.Count > MaxRecents) l.RemoveAt(l.Count - 1);
        }
    }

    public class PresetDecimal {
        public string KeyForPreset { get; private set; }

        public Evletec.enTorrizoWriting? TitleEnum { get; set; }
        public string Title_Text { get; set; }

        public Evletec.enTorrizoWriting? MeasureUnit_Enum { get; set; }
        public string MeasureUnit_Text { get; set; }

        /// <summary>built-in numbers</summary>
        List<decimal> builtin = new();
        public IReadOnlyList<decimal> Values => builtin;

        /// <summary>density guard. if null, no minimum</summary>
        public decimal? MinValue { get; set; }
        /// <summary>density guard. if null, no maximum</summary>
        public decimal? MaxValue { get; set; }

        // fine-tune
        public decimal StepValue { get; set; }      // 1, 0.5, 0.1
        public int DecimalPrecision { get; set; }      // 0, 1, 2

        /// <summary>if you want to add a value to be remembered</summary>
        public bool AllowRecents { get; set; } = true;

        /// <summary>if you want to force a default</summary>
        public decimal DefaultValue { get; set; }

        /// <summary>
        /// The list passed as native is kept by reference, not copied, so the caller's later
        /// changes to it show in Values. When builtin.isYokElemanBunda() is true, a fresh empty
        /// list replaces it. StepValue starts at 1 and DecimalPrecision at 0.
        /// </summary>
        public PresetDecimal(string keyForPreset, List<decimal> native = null) {
            KeyForPreset = keyForPreset;
            StepValue = 1m;
            DecimalPrecision = 0;
            builtin = native;
            if (builtin.isYokElemanBunda()) builtin = new();
        }

        public PresetDecimal(string keyForPreset, Evletec.enTorrizoWriting title, List<decimal> native) : this(keyForPreset, native) {
            TitleEnum = title;
        }

        /// <summary>
        /// Both bounds are inclusive, and a null bound is not checked. Example with MinValue 1 and
        /// MaxValue 10: 1 and 10 pass, while 0.9 and 10.5 fail. With both bounds null, every value
        /// passes.
        /// </summary>
        public bool IsValueBetweenMinMax(decimal val) {

            if (MinValue is not null)
                if (MinValue.Value > val) return false;

            if (MaxValue is not null)
                if (MaxValue.Value < val) return false;

            return true;
        }

        /// <summary>
        /// Builds "≥ min", "≤ max", or both joined by ConstantsTorrizo.Symb.VIRGUL, formatting each
        /// bound through HelperUi.fnFormatUnitDimension with DecimalPrecision. Returns an empty
        /// string when neither bound is set.
        /// </summary>
        public string GetMinMaxForUi() {

            string returned = "";

            string min = "";
            string max = "";

            if (MinValue.HasValue) {

                string minn = HelperUi.fnFormatUnitDimension(MinValue.Value, DecimalPrecision, true);

                // A MinValue of exactly -1000000 replaces the formatted number with the text 1M.
                if (MinValue.Value == -1000000) {
                    minn = "1M";
                }

                min = "≥ " + minn;
            }
            if (MaxValue.HasValue) {

                string maxx = HelperUi.fnFormatUnitDimension(MaxValue.Value, DecimalPrecision, true);

                // A MaxValue of exactly 1000000 is shown as 1M instead of the formatted number.
                if (MaxValue.Value == 1000000) {
                    maxx = "1M";
                }

                max = "≤ " + maxx;
            }

            if (min != "" || max != "") {

                if (min != "" && max != "") {
                    returned = min + UtilsTorrizo.ConstantsTorrizo.Symb.VIRGUL + max;
                }
                else if (min != "") {
                    returned = min;
                }
                else {
                    returned = max;
                }

            }

            return returned;

        }

    }

    /// <summary>
    /// for presetting some constant values...  we got every kind of possibility.
    /// </summary>
    public class PresetEnum {
        public string KeyForPreset { get; private set; }

        List<SelectOption> _Options = new();
        public IReadOnlyList<SelectOption> Options => _Options;

        /// <summary>
        /// Both dictionaries point at the same SelectOption objects held in _Options, and
        /// fnAddOption fills all three together.
        /// </summary>
        Dictionary<long, SelectOption> _byKey = new();
        Dictionary<string, SelectOption> _byValue = new();

        public SelectOption DefaultValue { get; private set; }

        public PresetEnum(string keyForPreset) {
            KeyForPreset = keyForPreset;
        }

        /// <summary>
        /// Looks the option up by key. On a miss it returns DefaultValue's Value when asked to,
        /// which is null if no default was set. Otherwise it returns null.
        /// </summary>
        public string FindValByKey(long key, bool return_default_if_missed = true) {
            if (_byKey.TryGetValue(key, out var selectedOption))
                return selectedOption.Value;

            if (return_default_if_missed)
                return DefaultValue?.Value;

            return null;
        }

        /// <summary>
        /// Mirrors FindValByKey in the other direction. A null val makes TryGetValue throw
        /// ArgumentNullException instead of falling back to the default.
        /// </summary>
        public long? FindKeyByVal(string val, bool return_default_if_missed = true) {
            if (_byValue.TryGetValue(val, out var selectedOption))
                return selectedOption.Key;

            if (return_default_if_missed)
                return DefaultValue?.Key;

            return null;
        }


        /// <summary>
        /// Returns this so calls can be chained. Keys and values must each be unique: a repeat
        /// makes Dictionary.Add throw ArgumentException, and by then the option is already in
        /// _Options. When several calls pass is_default, the last one wins.
        /// </summary>
        public PresetEnum fnAddOption(long key, string value, bool is_default = false, Evletec.enTorrizoWriting? title_enum = null, string title_text = null) {

            var so = new SelectOption(key, value) {
                Title_Enum = title_enum,
                Title_Text = title_text,
            };

            _Options.Add(so);

            if (is_default)
                DefaultValue = so;

            _byKey.Add(key, so);
            _byValue.Add(value, so);

            return this;
        }

        public class SelectOption {
            public long Key { get; private set; }

            public string Value { get; private set; }

            public Evletec.enTorrizoWriting? Title_Enum { get; set; }
            public string Title_Text { get; set; }

            /// <summary>
            /// Picks the display title in order: Title_Enum through ToYazi, then Title_Text, then
            /// Value.
            /// </summary>
            public string srvc_title {
                get {
                    if (Title_Enum is not null) return Title_Enum.Value.ToYazi();
                    if (Title_Text is not null) return Title_Text;
                    return Value;
                }
            }

            public SelectOption(long key, string value) {
                Key = key;
                Value = value;
            }

        }

    }

    public class PresetString {
        public string KeyForPreset { get; private set; }

        public Evletec.enTorrizoWriting? TitleEnum { get; set; }
        public string Title_Text { get; set; }

        /// <summary>built-in values</summary>
        List<string> builtin = new();
        public IReadOnlyList<string> Values => builtin;

        /// <summary>if you want to add a value to be remembered</summary>
        public bool AllowRecents { get; set; } = true;

        /// <summary>if you want to force a default</summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Handles native as PresetDecimal does: the list is kept by reference, and an empty list
        /// replaces it when builtin.isYokElemanBunda() is true.
        /// </summary>
        public PresetString(string keyForPreset, List<string> native) {
            KeyForPreset = keyForPreset;
            builtin = native;
            if (builtin.isYokElemanBunda()) builtin = new();
        }

        public PresetString(string keyForPreset, Evletec.enTorrizoWriting title, List<string> native) : this(keyForPreset, native) {
            TitleEnum = title;
        }


    }
}
