/*
 * Keeps a single fill colour for barcode content in sync with the parent's string property bag.
 * The parent-taking constructor sets the preset default and then overwrites it from the bag
 * through fromDictionary. Each later change to fill_brush writes the value back with toDictionary
 * and asks the parent's content type to reapply its properties.
 */
using System;
using System.Collections.Generic;
using UtilsTorrizo;
using AvaCommon;
using UtilsTorrizo.Serialization;

namespace velleza;

/// <summary>
/// Viewmodel for barcodes, qr codes etc. that we generate using zxing.
/// </summary>
[OptInSerialize]
internal class vmConfigContent_Barcode : vmConfigContent_Base
{
    #region private auto binding properties
    /// <summary>
    /// Hex colour string. When it is loaded from the bag, Color2Hex produces it.
    /// </summary>
    private String _fill_brush;
    #endregion

    #region public auto binding properties
    /// <summary>
    /// Change notification fires before the value is pushed into the parent's bag and re-rendered.
    /// </summary>
    internal String fill_brush { get { return _fill_brush; } set { _fill_brush = value; OnPropertyChanged(); fnUpdateUi(); } }
    #endregion


    /// <summary>
    /// Detached instance with no parent or holder, so fnUpdateUi does nothing for it.
    /// fromDictionary uses it only to supply fallback values.
    /// </summary>
    public vmConfigContent_Barcode() : base(null, null)
    {
        Init();
    }

    public vmConfigContent_Barcode(vmSingleContent parent, I_VisualContentHolder holder) : base(parent, holder)
    {
        Init();

        fromDictionary(parent?.arbitrary_props, this);
    }

    private void Init()
    {
        // The default is taken from the stroke-colour preset. fromDictionary falls back to this
        // same value when the bag has no usable fill colour.
        this._fill_brush = HelperPresets.fnStrPreset(LabelConstants.field_shape_stroke_color).DefaultValue;
    }

    private void fnUpdateUi()
    {
        // Skips the write-back while notifications are disabled, for a detached instance, and when
        // the holder's control is not an Avalonia Shape.
        if (!doDisableChangeNotification && parent != null)
        {
            if (holder?.ContentAsAvaControl is global::Avalonia.Controls.Shapes.Shape)
            {
                // The bag is updated before doSetProperties runs, so the reapply step reads the
                // new value.
                toDictionary(this, parent.arbitrary_props);
                parent.RealContentType.doSetProperties(parent, holder);
            }
        }
    }


    /// <summary>
    /// Properties in the dictionary will be parsed into this class' properties.<br/>
    /// If not suitable, we will just inherit the value defaulted in constructor.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    public static void fromDictionary(Dictionary<String, String> source, vmConfigContent_Barcode target)
    {
        if (source.isVarElemanBunda() && target != null)
        {
            var _default = new vmConfigContent_Barcode();

            // Writes the backing field directly, so loading raises no change notification and
            // triggers no write-back into the bag.
            if (Visual_Content.Helper_Content.fromBag_color(LabelConstants.field_shape_fill_color, source, out var fill_color))
            { target._fill_brush = fill_color.Value.Color2Hex(); }
            else { target._fill_brush = _default._fill_brush; }
        }
    }

    public static void toDictionary(vmConfigContent_Barcode source, Dictionary<String, String> target)
    {
        if (target != null && source != null)
        {
            // Only the fill colour key is written. Other keys already in the bag are left as they
            // are.
            target.doTorrizoSet(LabelConstants.field_shape_fill_color, source.fill_brush);
        }
    }
}
