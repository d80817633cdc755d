/*
 * Shared helpers for content types. They size a control from its preferred dimensions, write and
 * read margins, flip and opacity as flat string entries in an element's property bag, store colors
 * as hex text, and parse HTML hex colors. Each toBag method and its fromBag counterpart use the
 * same LabelConstants or caller-given key, so values written by one are what the other reads.
 * Color parsing returns a ProcRsltTorrizo whose tag carries the Color on success.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using AvaCommon;
using Is3;
using UtilsTorrizo;
using Evletec;

namespace velleza.Visual_Content
{
    public static class Helper_Content
    {

        /// <summary>
        /// A preferred size of zero or less leaves that dimension of the control untouched.
        /// </summary>
        public static Control fnSetDefaultSize(_ContentCommon_Base model, Control ctrl)
        {
            //default size set as in model
            if (model.PreferredWidth > 0)
            {
                ctrl.Width = model.PreferredWidth;
            }
            if (model.PreferredHeight > 0)
            {
                ctrl.Height = model.PreferredHeight;
            }
            return ctrl;
        }

        // margin, flip and opacity: stored as flat keys in the element's property bag
        public static void toBag_commonProps(Control source, Dictionary<string, string> target)
        {
            // A null control writes nothing, so the bag keeps any earlier values.
            if (source == null) { return; }
            decimal ml = LabelElementProps.GetMarginLeftMm(source), mt = LabelElementProps.GetMarginTopMm(source);
            decimal mr = LabelElementProps.GetMarginRightMm(source), mb = LabelElementProps.GetMarginBottomMm(source);
            target.doTorrizoSet(LabelConstants.field_margin_left, ml);
            target.doTorrizoSet(LabelConstants.field_margin_top, mt);
            target.doTorrizoSet(LabelConstants.field_margin_right, mr);
            target.doTorrizoSet(LabelConstants.field_margin_bottom, mb);
            bool flipH = false, flipV = false;
            // Flip is inferred only from a ScaleTransform's negative factors. Any other transform
            // type leaves both flips false.
            if (source.RenderTransform != null)
            {
                var scale = source.RenderTransform as Avalonia.Media.ScaleTransform;
                if (scale != null) { flipH = scale.ScaleX < 0; flipV = scale.ScaleY < 0; }
            }
            target.doTorrizoSet(LabelConstants.field_flip_horizontal, flipH);
            target.doTorrizoSet(LabelConstants.field_flip_vertical, flipV);
            // opacity: values outside 0..1 are saved as fully opaque
            decimal op = LabelElementProps.GetOpacity(source);
            if (op < 0.0M || op > 1.0M) { op = 1.0M; }
            target.doTorrizoSet(LabelConstants.field_opacity, op);
        }

        /// <summary>
        /// Missing or unparseable margin keys become 0, so applying a partial bag resets those
        /// margins.
        /// </summary>
        public static void fromBag_commonProps(Dictionary<string, string> source, Control target)
        {
            if (target == null) { return; }
            decimal ml, mt, mr, mb;
            ml = mt = mr = mb = 0;
            if (source.tryTorrizoParse(LabelConstants.field_margin_left, out decimal v1)) { ml = v1; }
            if (source.tryTorrizoParse(LabelConstants.field_margin_top, out decimal v2)) { mt = v2; }
            if (source.tryTorrizoParse(LabelConstants.field_margin_right, out decimal v3)) { mr = v3; }
            if (source.tryTorrizoParse(LabelConstants.field_margin_bottom, out decimal v4)) { mb = v4; }
            LabelElementProps.SetMarginLeftMm(target, ml);
            LabelElementProps.SetMarginTopMm(target, mt);
            LabelElementProps.SetMarginRightMm(target, mr);
            LabelElementProps.SetMarginBottomMm(target, mb);
            bool flipH = source.tryTorrizoParse(LabelConstants.field_flip_horizontal, out bool fh) && fh;
            bool flipV = source.tryTorrizoParse(LabelConstants.field_flip_vertical, out bool fv) && fv;
            // Flipping scales around the centre, so a horizontal-only flip gives
            // ScaleTransform(-1, 1) and the element mirrors in place without shifting.
            if (flipH || flipV)
            {
                target.RenderTransformOrigin = new Avalonia.RelativePoint(0.5, 0.5, Avalonia.RelativeUnit.Relative);
                target.RenderTransform = new Avalonia.Media.ScaleTransform(flipH ? -1 : 1, flipV ? -1 : 1);
            }
            else
            {
                // no flip: clear any previous transform
                target.RenderTransform = null;
            }
            // opacity: applied only when within 0..1
            if (source.tryTorrizoParse(LabelConstants.field_opacity, out decimal op) && op >= 0.0M && op <= 1.0M)
            {
                // A missing or out-of-range opacity leaves the control's current opacity
                // unchanged.
                LabelElementProps.SetOpacity(target, op);
            }
        }

        // color stored as hex text under the given key
        public static void toBag_color(string key_in_bag, Color source, Dictionary<string, string> target)
        {
            target.doTorrizoSet(key_in_bag, source.Color2Hex());
        }

        /// <summary>
        /// Returns true only when the key exists and holds a parseable 3- or 6-digit hex color. In
        /// every other case parsed is null.
        /// </summary>
        public static bool fromBag_color(string key_in_bag, Dictionary<string, string> source, out Color? parsed)
        {
            parsed = null;
            if (source.tryTorrizoParse(key_in_bag, out string hex))
            {
                var proc = TryParseHtmlColor(hex);
                if (proc.IsSuccess)
                {
                    parsed = proc.doGet_Tag<Color>();
                }
            }
            return parsed != null;
        }

        /// <summary>
        /// Trace: "  #fa0 " trims to "#fa0", loses the hash to become "fa0", passes the length
        /// check at 3, and is parsed as "#fa0". The error result is built up front and returned on
        /// every failed check.
        /// </summary>
        public static ProcRsltTorrizo TryParseHtmlColor(string input)
        {
            var retVal = ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting.yazi_NavailableHtmlColorWithHash));
            if (string.IsNullOrWhiteSpace(input))
            {
                return retVal;
            }

            input = input.Trim();

            if (input.StartsWith("#"))
            {
                input = input.Substring(1);
            }

            if (string.IsNullOrWhiteSpace(input) || string.IsNullOrEmpty(input))
            {
                return retVal;
            }

            // Only 3 or 6 digits pass, so forms with an alpha channel such as 8 digits are
            // rejected before Color.TryParse is reached.
            if (input.Length != 3 && input.Length != 6)
            {
                return retVal;
            }

            if (Color.TryParse("#" + input, out Color cozum))
            {
                return ProcRsltTorrizo.fnSuccess().doSet_Tag(cozum);
            }
            return retVal;
        }

    }
}
