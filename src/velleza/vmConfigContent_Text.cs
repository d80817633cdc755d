/*
 * Extends the base layout model with text styling and converts it to and from the item's string
 * property bag. The styling covers alignment, colour, bold, italic, strikethrough, underline, font
 * family, source and size, and the wrap, shrink and trim flags. fromDictionary fills an instance
 * from a bag, falling back field by field to the values of a freshly built detached instance.
 * toDictionary writes every text field back, mapping list keys to their preset texts. Each text
 * setter notifies and then calls fnUpdateUi, which acts only for an attached item shown in an
 * AutoFitTextBlock. In that case it rewrites all text keys through toDictionary and asks the
 * content type to reapply them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Avalonia.Media;
using Is3;
using UtilsTorrizo;
using UtilsTorrizo.Misc;
using UtilsTorrizo.Serialization;
using AvaCommon;
using Evletec;

namespace velleza
{
    [OptInSerialize]
    internal class vmConfigContent_Text : vmConfigContent_Base
    {
        /// <summary>
        /// Builds a detached instance. The base skips all loading, so only the field initializers
        /// and Init's preset defaults apply, and fnUpdateUi never pushes anything because parent is
        /// null.
        /// </summary>
        public vmConfigContent_Text() : base(null, null)
        {
            Init();
        }

        /// <summary>
        /// The base constructor first loads layout settings from the item, and Init then sets the
        /// text defaults. Text values are not read from the item's bag here; fromDictionary does
        /// that.
        /// </summary>
        public vmConfigContent_Text(vmSingleContent parent, I_VisualContentHolder holder) : base(parent, holder)
        {
            Init();
        }

        void fnUpdateUi()
        {
            // The update stops when doDisableChangeNotification is true, when there is no item, or
            // when the visual is not an AutoFitTextBlock. In those cases the setter changes only
            // this instance's own fields.
            if (doDisableChangeNotification == true) return;
            if (parent == null) return;
            if (holder?.ContentAsAvaControl is not AutoFitTextBlock) return;

            // The whole text configuration is rewritten, not just the edited field, so after any
            // single edit the bag matches every current property.
            toDictionary(this, parent.arbitrary_props);

            parent.RealContentType.doSetProperties(parent, holder, null);
        }

        /// <summary>
        /// text_align and font_source hold preset list keys, while the bag stores the matching
        /// preset texts (see toDictionary and fromDictionary).
        /// </summary>
        [JsonInclude] public long text_align { get { return _text_align; } set { _text_align = value; OnPropertyChanged(nameof(text_align)); fnUpdateUi(); } }
        [JsonInclude] public string ReelRenk { get { return _ReelRenk; } set { _ReelRenk = value; OnPropertyChanged(nameof(ReelRenk)); fnUpdateUi(); } }
        [JsonInclude] public bool isKoyu { get { return _isKoyu; } set { _isKoyu = value; OnPropertyChanged(nameof(isKoyu)); fnUpdateUi(); } }
        [JsonInclude] public bool isCizgili { get { return _isCizgili; } set { _isCizgili = value; OnPropertyChanged(nameof(isCizgili)); fnUpdateUi(); } }
        [JsonInclude] public bool isItalik { get { return _isItalik; } set { _isItalik = value; OnPropertyChanged(nameof(isItalik)); fnUpdateUi(); } }
        [JsonInclude] public bool isAltCizgili { get { return _isAltCizgili; } set { _isAltCizgili = value; OnPropertyChanged(nameof(isAltCizgili)); fnUpdateUi(); } }

        /// <summary>
        /// Assigning srvc_font_name runs its setter, which ignores the value and only announces
        /// that the derived font name has changed.
        /// </summary>
        [JsonInclude] public string FontAilesi { get { return _FontAilesi; } set { _FontAilesi = value; OnPropertyChanged(nameof(FontAilesi)); srvc_font_name = null; fnUpdateUi(); } }
        /// <summary>
        /// Starts at the font helper's default, so a new instance has a family name before any bag
        /// is read.
        /// </summary>
        string _FontAilesi = Fonts.HelperFont.DefaultFont;
        [JsonInclude] public decimal FontBoyutu { get { return _FontBoyutu; } set { _FontBoyutu = value; OnPropertyChanged(nameof(FontBoyutu)); fnUpdateUi(); } }
        [JsonInclude] public bool is_wrap_text { get { return _is_wrap_text; } set { _is_wrap_text = value; OnPropertyChanged(nameof(is_wrap_text)); fnUpdateUi(); } }
        /// <summary>
        /// Wrap and trim start true and shrink starts false. fromDictionary falls back to these
        /// initializer values when their keys are missing.
        /// </summary>
        bool _is_wrap_text = true;
        [JsonInclude] public bool is_shrink_to_fit { get { return _is_shrink_to_fit; } set { _is_shrink_to_fit = value; OnPropertyChanged(nameof(is_shrink_to_fit)); fnUpdateUi(); } }
        [JsonInclude] public bool is_trim_text { get { return _is_trim_text; } set { _is_trim_text = value; OnPropertyChanged(nameof(is_trim_text)); fnUpdateUi(); } }
        bool _is_trim_text = true;
        [JsonInclude] public long font_source { get { return _font_source; } set { _font_source = value; OnPropertyChanged(nameof(font_source)); fnUpdateUi(); } }


        public List<string> lstBuiltInFontFamilyNames
        {
            get
            {
                // Asked from the label font manager on every read, so each access builds a new
                // list.
                return Fonts.LabelFontManager.Current.GetBuiltInFontNames(false).ToList();
            }
        }

        public List<string> lstSystemFontFamilyNames
        {
            get
            {
                // System font names are listed once per instance, sorted with the default string
                // comparer and then reused. Fonts installed later are not seen by this instance.
                if (_lstSystemFontFamilyNames == null)
                {
                    _lstSystemFontFamilyNames = FontManager.Current.SystemFonts.Select(f => f.Name).OrderBy(name => name).ToList();
                }
                return _lstSystemFontFamilyNames;
            }
        }

        /// <summary> readonly
        /// for servicing the label.text</summary>
        public string srvc_font_name
        {
            get
            {
                // Prefixes FontAilesi with the text HelperUi returns for the Font writing kind
                // after Anx_CLN, so the result changes whenever FontAilesi changes.
                return HelperUi.ToYazi(enTorrizoWriting.Font).Anx_CLN(true) + FontAilesi;
            }
            // The setter discards its value; any assignment simply raises the change notification
            // so bindings re-read the getter.
            set {/*readonly*/ this.OnPropertyChanged(nameof(srvc_font_name)); }
        }

        long _font_source;
        bool _isKoyu;
        bool _isItalik;
        bool _isCizgili;
        bool _isAltCizgili;
        decimal _FontBoyutu;
        long _text_align;
        string _ReelRenk;
        bool _is_shrink_to_fit;
        List<string> _lstSystemFontFamilyNames;

        /// <summary>
        /// Writes backing fields directly, so the defaults are set without notifications or bag
        /// updates. Font size and colour take their presets' default values, and alignment and font
        /// source take the key of their preset's default entry.
        /// </summary>
        void Init()
        {
            this._FontBoyutu = HelperPresets.fnNumPreset(LabelConstants.field_text_font_size).DefaultValue;
            this._ReelRenk = HelperPresets.fnStrPreset(LabelConstants.field_text_color).DefaultValue;
            this._text_align = HelperPresets.fnLstPreset(LabelConstants.field_text_alignment).DefaultValue.Key;
            this._font_source = HelperPresets.fnLstPreset(LabelConstants.field_font_source).DefaultValue.Key;

        }

        /// <summary>
        /// Does nothing unless source passes isVarElemanBunda and target is non-null. Every field
        /// is assigned through its public setter, so on an attached target each assignment runs
        /// fnUpdateUi.
        /// </summary>
        public static void fromDictionary(Dictionary<string, string> source, vmConfigContent_Text target)
        {
            if (source.isVarElemanBunda() && target != null)
            {
                // A detached instance whose values are exactly the constructor defaults. It has no
                // parent, so creating it pushes nothing anywhere.
                vmConfigContent_Text defaults = new vmConfigContent_Text();

                #region alignment
                string bagField = LabelConstants.field_text_alignment;
                // The stored preset text is mapped back to its numeric key. A missing key, a
                // missing preset list or an unmatched text each fall back to the default
                // alignment.
                if (source.tryTorrizoParse(bagField, out string strTextAlignment))
                {
                    var preset = HelperPresets.fnLstPreset(bagField);
                    if (preset!=null)
                    {
                        var keyOfValue = preset.FindKeyByVal(strTextAlignment, true);
                        if (keyOfValue != null)
                        {
                            target.text_align = keyOfValue.Value;
                        }
                        else { target.text_align = defaults.text_align; }
                    }else { target.text_align = defaults.text_align; }
                }
                else { target.text_align = defaults.text_align; }
                #endregion

                #region color
                // A parsed colour is stored as a hex string through Color2Hex; otherwise the
                // preset's default colour string is used.
                if (Visual_Content.Helper_Content.fromBag_color(LabelConstants.field_text_color, source, out Color? rengic))
                {
                    target.ReelRenk = rengic.Value.Color2Hex();
                }
                else { target.ReelRenk = defaults.ReelRenk; }
                #endregion

                #region bold
                if (source.tryTorrizoParse(LabelConstants.field_text_is_bold, out bool boolIsBold))
                {
                    target.isKoyu = boolIsBold;
                }
                else { target.isKoyu = defaults.isKoyu; }
                #endregion
                #region strkethrough
                if (source.tryTorrizoParse(LabelConstants.field_text_is_strikedthrough, out bool boolStruckThrgh))
                {
                    target.isCizgili = boolStruckThrgh;
                }
                else { target.isCizgili = defaults.isCizgili; }
                #endregion
                #region italic
                if (source.tryTorrizoParse(LabelConstants.field_text_is_italic, out bool boolIsItalic))
                {
                    target.isItalik = boolIsItalic;
                }
                else { target.isItalik = defaults.isItalik; }
                #endregion
                #region underline
                if (source.tryTorrizoParse(LabelConstants.field_text_is_underlined, out bool boolIsUnderlined))
                {
                    target.isAltCizgili = boolIsUnderlined;
                }
                else { target.isAltCizgili = defaults.isAltCizgili; }             
                #endregion

                #region font source
                {
                    string strBag = LabelConstants.field_font_source;
                    // Same lookup as alignment: the stored text becomes the preset key, and any
                    // failed step falls back to the default source.
                    if (source.tryTorrizoParse(strBag, out string strFontSrc))
                    {
                        var preset = HelperPresets.fnLstPreset(strBag);
                        if (preset!=null)
                        {
                            var keyOfValue = preset.FindKeyByVal(strFontSrc, true);
                            if (keyOfValue != null)
                            {
                                target.font_source = keyOfValue.Value;
                            }
                            else { target.font_source = defaults.font_source; }
                        }else { target.font_source = defaults.font_source; }
                    }
                    else { target.font_source = defaults.font_source; }
                }
                #endregion

                #region font family
                if (source.tryTorrizoParse(LabelConstants.field_text_font_family_name, out string strFonFamily))
                {
                    target.FontAilesi = strFonFamily;
                }
                else { target.FontAilesi = defaults.FontAilesi; }
                #endregion
                #region font size
                // The size must be positive, so a stored 0 or negative value falls back to the
                // preset default just like a missing key. A stored 12.5 is kept as 12.5.
                if (source.tryTorrizoParse(LabelConstants.field_text_font_size, out decimal decFontSize) && decFontSize > 0)
                {
                    target.FontBoyutu = decFontSize;
                }
                else { target.FontBoyutu = defaults.FontBoyutu; }
                #endregion

                #region shrink to fit
                if (source.tryTorrizoParse(LabelConstants.field_text_shrink_to_fit, out bool boolShrinkToFit))
                {
                    target.is_shrink_to_fit = boolShrinkToFit;
                }
                else { target.is_shrink_to_fit = defaults.is_shrink_to_fit; }
                #endregion
                #region wrap text
                if (source.tryTorrizoParse(LabelConstants.field_text_wrap_text, out bool boolIsWrap))
                {
                    target.is_wrap_text = boolIsWrap;
                }
                else { target.is_wrap_text = defaults.is_wrap_text; }
                #endregion
                #region trim text
                if (source.tryTorrizoParse(LabelConstants.field_text_trim_text, out bool boolTrimText))
                {
                    target.is_trim_text = boolTrimText;
                }
                else { target.is_trim_text = defaults.is_trim_text; }
                #endregion
            }
        }

        /// <summary>
        /// Does nothing if either argument is null; otherwise every text key is written.
        /// </summary>
        public static void toDictionary(vmConfigContent_Text source, Dictionary<string, string> target)
        {
            if (target != null && source != null)
            {
                {
                    string key = LabelConstants.field_text_alignment;
                    // An alignment key that the preset list does not contain is written as the
                    // preset's default text instead.
                    if(HelperPresets.fnLstPreset(key).FindValByKey(source.text_align, true) is string strValue)
                    {
                        target.doTorrizoSet(key, strValue);
                    }
                    else { target.doTorrizoSet(key, HelperPresets.fnLstPreset(key).DefaultValue.Value); }
                }
                #region color
                {
                    // Black is used when ReelRenk does not parse as an HTML colour; a successful
                    // parse carries the Color in the result's tag.
                    Color rengic = Colors.Black;
                    var tryRsltClr = Visual_Content.Helper_Content.TryParseHtmlColor(source.ReelRenk);
                    if (tryRsltClr.IsSuccess)
                    { 
                        rengic = tryRsltClr.doGet_Tag<Color>();
                    }
                    Visual_Content.Helper_Content.toBag_color(LabelConstants.field_text_color, rengic, target);
                }
                #endregion

                #region trues n falses
                // Booleans and numbers are handed to doTorrizoSet with no conversion here.
                target.doTorrizoSet(LabelConstants.field_text_is_bold, source.isKoyu);
                target.doTorrizoSet(LabelConstants.field_text_is_strikedthrough, source.isCizgili);
                target.doTorrizoSet(LabelConstants.field_text_is_italic, source.isItalik);
                target.doTorrizoSet(LabelConstants.field_text_is_underlined, source.isAltCizgili);
                #endregion

                #region font source
                {
                    string key = LabelConstants.field_font_source;
                    // Same fallback as alignment: an unknown source key is written as the preset's
                    // default text.
                    if (HelperPresets.fnLstPreset(key).FindValByKey(source.font_source, true) is string strValue)
                    {
                        target.doTorrizoSet(key, strValue);
                    }
                    else { target.doTorrizoSet(key, HelperPresets.fnLstPreset(key).DefaultValue.Value); }
                }
                #endregion

                // The family name is stored as it is, without being checked against the built-in
                // or system font lists.
                target.doTorrizoSet(LabelConstants.field_text_font_family_name, source.FontAilesi);
                target.doTorrizoSet(LabelConstants.field_text_font_size, source.FontBoyutu);
                target.doTorrizoSet(LabelConstants.field_text_shrink_to_fit, source.is_shrink_to_fit);

                target.doTorrizoSet(LabelConstants.field_text_wrap_text, source.is_wrap_text);
                target.doTorrizoSet(LabelConstants.field_text_trim_text, source.is_trim_text);
            }
        }
    }
}
