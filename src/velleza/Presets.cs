/*
 * Builds a fixed catalogue of input presets for the label editor: numeric ranges with suggested
 * values, colour lists, and choice lists. It keeps them in three dictionaries keyed by each
 * preset's KeyForPreset. The static constructor fills all of them once, before any member of
 * HelperPresets is first used. After that, the fnNumPreset, fnStrPreset and fnLstPreset string
 * extensions only read them. Recent-value history is passed on to Presets.RecentsManager, for
 * string and decimal only.
 */
using Avalonia.Media;
using Is3;

using System;
using System.Collections.Generic;

using UtilsTorrizo;
using Evletec;

namespace velleza;

public static class HelperPresets {
   /// <summary>
   /// Filled only by the static constructor and read by the lookup extensions below; no other
   /// member adds or removes entries.
   /// </summary>
   private static Dictionary<string, Presets.PresetDecimal> dic_presets_decimal;
   private static Dictionary<string, Presets.PresetString> dic_presets_string;
   private static Dictionary<string, Presets.PresetEnum> dic_presets_enum;

   /// <summary>
   /// Dispatches on T at runtime because RecentsManager is used only with string and decimal. The
   /// cast succeeds because T is then that exact type; any other T throws.
   /// </summary>
   public static IReadOnlyList<T>? GetRecents<T>(string key) {
      if (typeof(T) == typeof(string)) {
         return (IReadOnlyList<T>?)Presets.RecentsManager<string>.GetRecents(key);
      }

      else if (typeof(T) == typeof(decimal)) {
         return (IReadOnlyList<T>?)Presets.RecentsManager<decimal>.GetRecents(key);
      }

      else {
         throw new Exception("only string and decimal values are supported");
      }
   }

   /// <summary>
   /// Uses the same type gate as GetRecents, so values recorded here can be read back through it.
   /// </summary>
   public static void SetRecentSingle<T>(string key, T value) {
      if (typeof(T) == typeof(string) || typeof(T) == typeof(decimal)) {
         Presets.RecentsManager<T>.Record(key, value);
      } else {
         throw new Exception("only string and decimal values are supported");
      }
   }

   //  NUMERIC PRESETS

   public static Presets.PresetDecimal? fnNumPreset(this string key_of_preset) {
      // Keys for which isBosh(true) is true skip the lookup; they, and unknown keys, yield null
      // rather than throwing.
      if (!key_of_preset.isBosh(true)) {
         if (HelperPresets.dic_presets_decimal.TryGetValue(key_of_preset, out var preset_numeric)) {
            return preset_numeric;
         }
      }

      return null;
   }

   //  STRING PRESETS

   public static Presets.PresetString? fnStrPreset(this string key_of_preset) {
      // Same rule as fnNumPreset, applied to the colour/string presets.
      if (!key_of_preset.isBosh(true)) {
         if (HelperPresets.dic_presets_string.TryGetValue(key_of_preset, out var preset_string)) {
            return preset_string;
         }
      }

      return null;
   }

   //  ENUM PRESETS

   public static Presets.PresetEnum? fnLstPreset(this string key_of_preset) {
      // Same rule again, for the option-list presets.
      if (!key_of_preset.isBosh(true)) {
         if (HelperPresets.dic_presets_enum.TryGetValue(key_of_preset, out var preset_list)) {
            return preset_list;
         }
      }

      return null;
   }

   /// <summary>
   /// Every preset below is added with Dictionary.Add, so two presets with the same KeyForPreset
   /// would throw here. HelperPresets would then fail to initialise, and each later use would throw
   /// TypeInitializationException.
   /// </summary>
   static HelperPresets() {
      // These limits are locals, so only non-static local functions below can capture them; the
      // static ones use literals instead.
      int c_SAYI_MIN_FONT_PT = 3;
      int c_SAYI_MAX_FONT_PT = 108;
      int c_SAYI_MAX_COLOR_COMP = 255;
      int c_SAYI_MAX_SIZE = 1000000;
      int c_SAYI_MIN_SIZE = -1000000;

      HelperPresets.dic_presets_decimal = new Dictionary<string, Presets.PresetDecimal>();
      HelperPresets.dic_presets_string = new Dictionary<string, Presets.PresetString>();
      HelperPresets.dic_presets_enum = new Dictionary<string, Presets.PresetEnum>();

      Presets.PresetDecimal preset_decimal;

      // Font size suggests 6 to 48 and accepts 3 to 108 with one decimal. It uses the
      // Not_Localized_1253 unit text, the same one fnFormatUnitDimension appends for points.
      Presets.PresetDecimal fnPreset_Text_FontSize() {
         Presets.PresetDecimal presentator = new Presets.PresetDecimal(LabelConstants.field_text_font_size, enTorrizoWriting.Font_Size, [
             6,
             8,
             10,
             12,
             14,
             18,
             24,
             36,
             48
         ]) {
            MinValue = c_SAYI_MIN_FONT_PT,
            MaxValue = c_SAYI_MAX_FONT_PT,
            MeasureUnit_Enum = enTorrizoWriting.Not_Localized_1253,
            DecimalPrecision = 1,
            DefaultValue = 9
         };

         return presentator;
      }

      preset_decimal = fnPreset_Text_FontSize();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // Opacity accepts 0 to 95 in steps of 10, with a literal "%" unit instead of a localized
      // one.
      static Presets.PresetDecimal fnPreset_Opacity() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.field_opacity, enTorrizoWriting.Opacity, [ 0, 15, 30, 50, 75 ]) {
            MinValue = 0m,
            MaxValue = 95,
            MeasureUnit_Text = "%",
            StepValue = 10,
            DecimalPrecision = 2,
            DefaultValue = 0
         };

         return uret;
      }

      preset_decimal = fnPreset_Opacity();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // Rotation suggests the four right angles and accepts 0 to 360 in steps of 15.
      static Presets.PresetDecimal fnPreset_Transform_Rotate() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.srvc_field_pos_rotate_size_rotation, enTorrizoWriting.Transform_Rotate, [
            0,
            90,
            180,
            270
         ]) {
            MeasureUnit_Text = "°",
            MinValue = 0m,
            MaxValue = 360,
            StepValue = 15,
            DecimalPrecision = 2,
            DefaultValue = 0
         };

         return uret;
      }

      preset_decimal = fnPreset_Transform_Rotate();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // This one list is passed to both the stroke-thickness and the margins presets, so both
      // offer the same suggestions.
      List<decimal> lst_gorsel_Preset2_Stroke_Thickness = [
         0.25m, 0.50m, 0.75m, 1.25m, 1.5m
      ];

      // Thickness has a lower bound of 0.01 and a default of 0.25, so a stroke can't be set to
      // zero through this preset.
      Presets.PresetDecimal fnPreset_Stroke_Thickness() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.field_shape_stroke_thickness, enTorrizoWriting.Thickness_Of_Stroke, lst_gorsel_Preset2_Stroke_Thickness) {
            MinValue = 0.01m,
            MaxValue = 100,
            MeasureUnit_Enum = enTorrizoWriting.Not_Localized_1251,
            StepValue = 0.25m,
            DecimalPrecision = 2,
            DefaultValue = 0.25m
         };

         return uret;
      }

      preset_decimal = fnPreset_Stroke_Thickness();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // Margins allow 0 to 100 and use the same unit and step as stroke thickness.
      Presets.PresetDecimal fnPreset_Margins() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.srvc_field_margins, enTorrizoWriting.Margins, lst_gorsel_Preset2_Stroke_Thickness) {
            MinValue = 0,
            MaxValue = 100,
            MeasureUnit_Enum = enTorrizoWriting.Not_Localized_1251,
            StepValue = 0.25m,
            DecimalPrecision = 2
         };

         return uret;
      }

      preset_decimal = fnPreset_Margins();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // Built with the constructor that takes no title; it accepts 1 to 20 in steps of 0.2 and
      // defaults to 4.
      static Presets.PresetDecimal fnPreset_Stroke_MiterLimit() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.field_shape_stroke_miter_limit, [ 1.4m, 2, 4, 10 ]) {
            MinValue = 1.0m,
            MaxValue = 20.0m,
            StepValue = 0.2m,
            DecimalPrecision = 1,
            DefaultValue = 4
         };

         return uret;
      }

      preset_decimal = fnPreset_Stroke_MiterLimit();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // Here the title comes from the TitleEnum initializer rather than the constructor; only the
      // minimum bound is set.
      static Presets.PresetDecimal fnPreset_Rectangle_Radius() {
         List<decimal> rectanlge_preset = [
            0.25m, 0.50m, 1.25m, 1.50m, 1.75m
         ];

         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.field_shape_rectangle_radius, rectanlge_preset) {
            TitleEnum = enTorrizoWriting.Curvature,
            MinValue = 0,
            StepValue = 0.5m,
            DecimalPrecision = 2,
            MeasureUnit_Enum = enTorrizoWriting.Not_Localized_1251,
            DefaultValue = 0
         };

         return uret;
      }

      preset_decimal = fnPreset_Rectangle_Radius();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // One shared list of suggestions for all three colour channels, captured by the local
      // function below.
      List<decimal> smm = [ 0, 64, 128, 191, 255 ];

      // Colour channels are whole numbers from 0 to 255 and keep no recent values; the three
      // presets differ only in key and title.
      Presets.PresetDecimal fnPreset_Color_Component(string key_of_preset, string title) {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(key_of_preset, smm) {
            AllowRecents = false,
            Title_Text = title,
            DecimalPrecision = 0,
            MinValue = 0,
            MaxValue = c_SAYI_MAX_COLOR_COMP,
            DefaultValue = 0
         };

         return uret;
      }

      preset_decimal = fnPreset_Color_Component(LabelConstants.srvc_field_color_component_r, "R");
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      preset_decimal = fnPreset_Color_Component(LabelConstants.srvc_field_color_component_g, "G");
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      preset_decimal = fnPreset_Color_Component(LabelConstants.srvc_field_color_component_b, "B");
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // X, Y, width and height offer no suggestion list and keep no recents. All four share the
      // ±1,000,000 range and two decimals.
      Presets.PresetDecimal fnPreset_Transform_X() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.srvc_field_pos_rotate_size_x) {
            Title_Text = "X",
            AllowRecents = false,
            DecimalPrecision = 2,
            MaxValue = c_SAYI_MAX_SIZE,
            MinValue = c_SAYI_MIN_SIZE,
            MeasureUnit_Enum = enTorrizoWriting.Not_Localized_1251
         };

         return uret;
      }

      preset_decimal = fnPreset_Transform_X();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      Presets.PresetDecimal fnPreset_Transform_Y() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.srvc_field_pos_rotate_size_y) {
            Title_Text = "Y",
            AllowRecents = false,
            DecimalPrecision = 2,
            MaxValue = c_SAYI_MAX_SIZE,
            MinValue = c_SAYI_MIN_SIZE,
            MeasureUnit_Enum = enTorrizoWriting.Not_Localized_1251
         };

         return uret;
      }

      preset_decimal = fnPreset_Transform_Y();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      Presets.PresetDecimal fnPreset_Transform_Width() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.srvc_field_pos_rotate_size_width) {
            TitleEnum = enTorrizoWriting.Width_X,
            AllowRecents = false,
            DecimalPrecision = 2,
            MaxValue = c_SAYI_MAX_SIZE,
            MinValue = c_SAYI_MIN_SIZE,
            MeasureUnit_Enum = enTorrizoWriting.Not_Localized_1251
         };

         return uret;
      }

      preset_decimal = fnPreset_Transform_Width();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      Presets.PresetDecimal fnPreset_Transform_Height() {
         Presets.PresetDecimal uret = new Presets.PresetDecimal(LabelConstants.srvc_field_pos_rotate_size_height) {
            TitleEnum = enTorrizoWriting.Height_Y,
            AllowRecents = false,
            DecimalPrecision = 2,
            MaxValue = c_SAYI_MAX_SIZE,
            MinValue = c_SAYI_MIN_SIZE,
            MeasureUnit_Enum = enTorrizoWriting.Not_Localized_1251
         };

         return uret;
      }

      preset_decimal = fnPreset_Transform_Height();
      HelperPresets.dic_presets_decimal.Add(preset_decimal.KeyForPreset, preset_decimal);

      // One palette serves all three colour presets below; the entries are hex RGB strings.
      List<string> list_colors = [
         // Neutrals / Dark to Light
         "#000000", "#333333", "#777777", "#CCCCCC", "#FFFFFF",
         "#CC0000", "#FF6600", "#FFCC00",
         // Universal Traffic/System Status Colors
         "#008800", "#0055AA",
         // Balanced Professional Accents
         "#7B1FA2", "#663300", "#00A3E0", "#D81B60", "#E65100",
         // Dark / Deep Variants (for visibility on light canvases)
         "#800000", "#0D233A", "#004D40", "#4A5568", "#E0D5B7"
      ];

      Presets.PresetString preset_string;

      // The three colour presets share the palette and differ only in key, title and default: text
      // and stroke default to "#000000", fill to "#FFFFFF".
      preset_string = new Presets.PresetString(LabelConstants.field_text_color, enTorrizoWriting.Text_Color, list_colors) {
         DefaultValue = "#000000"
      };

      HelperPresets.dic_presets_string.Add(preset_string.KeyForPreset, preset_string);

      preset_string = new Presets.PresetString(LabelConstants.field_shape_fill_color, enTorrizoWriting.Color_Fill, list_colors) {
         DefaultValue = "#FFFFFF"
      };
      HelperPresets.dic_presets_string.Add(preset_string.KeyForPreset, preset_string);

      preset_string = new Presets.PresetString(LabelConstants.field_shape_stroke_color, enTorrizoWriting.Color_Stroke, list_colors) {
         DefaultValue = "#000000"
      };

      HelperPresets.dic_presets_string.Add(preset_string.KeyForPreset, preset_string);

      Presets.PresetEnum preset_enum;

      // In each option list, the first fnAddOption argument is the enum value turned by Degeri,
      // and the second is a string key. Exactly one option passes true as the third argument:
      // Uniform here.
      static Presets.PresetEnum fnPreset_Image_Stretch() {
         Presets.PresetEnum uret = new Presets.PresetEnum(LabelConstants.field_shape_stretch)
             .fnAddOption(Stretch.None.Degeri(), "none", false, enTorrizoWriting.Str_None)
             .fnAddOption(Stretch.Fill.Degeri(), "fill", false, enTorrizoWriting.Str_Fill)
             .fnAddOption(Stretch.Uniform.Degeri(), "uniform", true, enTorrizoWriting.Str_Uniform)
             .fnAddOption(Stretch.UniformToFill.Degeri(), "uniform_to_fill", false, enTorrizoWriting.Str_UniformToFill);


         return uret;
      }

      preset_enum = fnPreset_Image_Stretch();
      HelperPresets.dic_presets_enum.Add(preset_enum.KeyForPreset, preset_enum);

      // Center is the option passed true for text alignment.
      static Presets.PresetEnum fnPreset_Text_Alignment() {
         Presets.PresetEnum uret = new Presets.PresetEnum(LabelConstants.field_text_alignment)
                 .fnAddOption(TextAlignment.Left.Degeri(), "left", false, enTorrizoWriting.Str_Left_Aligned)
                 .fnAddOption(TextAlignment.Center.Degeri(), "center", true, enTorrizoWriting.Str_Center_Aligned)
                 .fnAddOption(TextAlignment.Right.Degeri(), "right", false, enTorrizoWriting.Str_Right_Aligned);

         return uret;
      }

      preset_enum = fnPreset_Text_Alignment();
      HelperPresets.dic_presets_enum.Add(preset_enum.KeyForPreset, preset_enum);

      // Here the string keys come from SvgShapeHelper instead of literals, and Flat is the option
      // passed true.
      static Presets.PresetEnum fnPreset_Shape_Stroke_LineCap() {
         Presets.PresetEnum uret = new Presets.PresetEnum(LabelConstants.field_shape_stroke_line_cap)
             .fnAddOption(PenLineCap.Round.Degeri(), AvaCommon.SVG.SvgShapeHelper.FromPenLineCap(PenLineCap.Round), false, enTorrizoWriting.Shape_LineCap_Round)
             .fnAddOption(PenLineCap.Square.Degeri(), AvaCommon.SVG.SvgShapeHelper.FromPenLineCap(PenLineCap.Square), false, enTorrizoWriting.Shape_LineCap_Square)
             .fnAddOption(PenLineCap.Flat.Degeri(), AvaCommon.SVG.SvgShapeHelper.FromPenLineCap(PenLineCap.Flat), true, enTorrizoWriting.Shape_LineCap_Flat);

         return uret;
      }

      preset_enum = fnPreset_Shape_Stroke_LineCap();
      HelperPresets.dic_presets_enum.Add(preset_enum.KeyForPreset, preset_enum);

      // Line joins follow the same pattern, with Miter passed true.
      static Presets.PresetEnum fnPreset_Shape_Stroke_LineJoin() {
         Presets.PresetEnum uret = new Presets.PresetEnum(LabelConstants.field_shape_stroke_join)
                 .fnAddOption(PenLineJoin.Round.Degeri(), AvaCommon.SVG.SvgShapeHelper.FromPenLineJoin(PenLineJoin.Round), false, enTorrizoWriting.Shape_LineJoin_Round)
                 .fnAddOption(PenLineJoin.Bevel.Degeri(), AvaCommon.SVG.SvgShapeHelper.FromPenLineJoin(PenLineJoin.Bevel), false, enTorrizoWriting.Shape_LineJoin_Bevel)
                 .fnAddOption(PenLineJoin.Miter.Degeri(), AvaCommon.SVG.SvgShapeHelper.FromPenLineJoin(PenLineJoin.Miter), true, enTorrizoWriting.Shape_LineJoin_Miter);

         return uret;
      }

      preset_enum = fnPreset_Shape_Stroke_LineJoin();
      HelperPresets.dic_presets_enum.Add(preset_enum.KeyForPreset, preset_enum);

      // Font source options pass no label enum, unlike the lists above; built_in is the one passed
      // true.
      static Presets.PresetEnum fnPreset_Font_Loading_Strategy() {
         Presets.PresetEnum uret = new Presets.PresetEnum(LabelConstants.field_font_source)
                 .fnAddOption(enFontSource.built_in.Degeri(), "built_in", true)

                 .fnAddOption(enFontSource.custom_upload.Degeri(), "custom_upload", false)

                 .fnAddOption(enFontSource.system.Degeri(), "system", false);

         return uret;
      }

      preset_enum = fnPreset_Font_Loading_Strategy();
      HelperPresets.dic_presets_enum.Add(preset_enum.KeyForPreset, preset_enum);
   }
}
