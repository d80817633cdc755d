/*
 * View model for stroke, fill and corner-radius settings of built-in path shapes, backed by the
 * parent's string property bag. Constructors run Init to load preset defaults, fix the shape type,
 * and then parse the bag with fromDictionary, falling back to a fresh default instance for missing
 * or out-of-range entries. Each property setter raises a notification and, when the instance is
 * attached to a Shape control, writes every setting back with toDictionary before asking the
 * parent's content type to reapply them. The shape type controls which settings apply: lines get
 * no fill and cannot drop the stroke, and only rectangles read or write the radius.
 */
using System;
using System.Collections.Generic;
using UtilsTorrizo;
using AvaCommon;
using UtilsTorrizo.Serialization;

namespace velleza;

/// <summary>
/// Viewmodel for in-built shapes path, such as Rectangle, Arrow etc
/// </summary>
[OptInSerialize]
internal class vmConfigContent_Shape : vmConfigContent_Base
{
    #region private auto binding properties
    /// <summary>
    /// Stroke starts enabled and fill starts disabled; Init does not change either default.
    /// </summary>
    private Boolean _has_stroke = true;
    /// <summary>
    /// Parsing only accepts values greater than zero.
    /// </summary>
    private Decimal _stroke_thickness_mm;
    private String _stroke_brush;
    /// <summary>
    /// Line cap and join are held as preset list keys, while the bag stores the matching value
    /// strings; the parsing methods convert between the two.
    /// </summary>
    private Int64 _line_cap;
    private Int64 _line_join;
    /// <summary>
    /// Parsing only accepts values of 1 or more.
    /// </summary>
    private Decimal _miter_limit;

    private String _fill_brush;
    private Boolean _has_fill;

    /// <summary>
    /// One radius for all corners, used only when the shape type is Rectangle.
    /// </summary>
    private Decimal _radius_universal_mm;
    #endregion

    #region public auto binding properties
    internal Boolean has_stroke { get { return _has_stroke; } set { _has_stroke = value; OnPropertyChanged(); fnUpdateUi(); } }
    internal Decimal stroke_thickness_mm { get { return _stroke_thickness_mm; } set { _stroke_thickness_mm = value; OnPropertyChanged(); fnUpdateUi(); } }
    internal String stroke_brush { get { return _stroke_brush; } set { _stroke_brush = value; OnPropertyChanged(); fnUpdateUi(); } }
    internal Int64 line_cap { get { return _line_cap; } set { _line_cap = value; OnPropertyChanged(); fnUpdateUi(); } }
    internal Int64 line_join { get { return _line_join; } set { _line_join = value; OnPropertyChanged(); fnUpdateUi(); } }
    internal Decimal miter_limit { get { return _miter_limit; } set { _miter_limit = value; OnPropertyChanged(); fnUpdateUi(); } }

    internal Boolean has_fill { get { return _has_fill; } set { _has_fill = value; OnPropertyChanged(); fnUpdateUi(); } }
    internal String fill_brush { get { return _fill_brush; } set { _fill_brush = value; OnPropertyChanged(); fnUpdateUi(); } }

    internal Decimal radius_universal_mm { get { return _radius_universal_mm; } set { _radius_universal_mm = value; OnPropertyChanged(); fnUpdateUi(); } }
    #endregion

    /// <summary>
    /// Only the constructors set this. It must be set before fromDictionary runs, because the
    /// fallback instance and the radius check depend on it.
    /// </summary>
    internal Visual_Content.Content_Shape_PathPreset.enShapesInBuilt shape_type { get; private set; } = Visual_Content.Content_Shape_PathPreset.enShapesInBuilt.Custom;

    /// <summary>
    /// Detached instance. fromDictionary builds one with the target's shape type to get fallback
    /// values.
    /// </summary>
    public vmConfigContent_Shape(Visual_Content.Content_Shape_PathPreset.enShapesInBuilt type_of_shape) : base(null, null)
    {
        Init();
        this.shape_type = type_of_shape;
    }

    public vmConfigContent_Shape(vmSingleContent parent, I_VisualContentHolder holder) : base(parent, holder)
    {
        Init();
        // Requires a non-null parent whose RealContentType is a Content_Shape_PathPreset. For any
        // other type the cast yields null and reading ShapeType throws.
        this.shape_type = (parent.RealContentType as Visual_Content.Content_Shape_PathPreset).ShapeType;

        fromDictionary(parent?.arbitrary_props, this);
    }

    private void Init()
    {
        this._miter_limit = HelperPresets.fnNumPreset(LabelConstants.field_shape_stroke_miter_limit).DefaultValue;
        this._fill_brush = HelperPresets.fnStrPreset(LabelConstants.field_shape_fill_color).DefaultValue;
        this._radius_universal_mm = HelperPresets.fnNumPreset(LabelConstants.field_shape_rectangle_radius).DefaultValue;
        this._stroke_brush = HelperPresets.fnStrPreset(LabelConstants.field_shape_stroke_color).DefaultValue;
        this._stroke_thickness_mm = HelperPresets.fnNumPreset(LabelConstants.field_shape_stroke_thickness).DefaultValue;
        // The default list entry's Key is stored, matching how line_cap and line_join are held.
        this._line_cap = HelperPresets.fnLstPreset(LabelConstants.field_shape_stroke_line_cap).DefaultValue.Key;
        this._line_join = HelperPresets.fnLstPreset(LabelConstants.field_shape_stroke_join).DefaultValue.Key;
    }

    //trigger rerenders
    private void fnUpdateUi()
    {
        // Writing back only when attached to a Shape control keeps edits on detached or non-shape
        // instances from touching the bag.
        if (!doDisableChangeNotification && parent != null)
        {
            if (holder?.ContentAsAvaControl is global::Avalonia.Controls.Shapes.Shape)
            {
                toDictionary(this, parent.arbitrary_props);
                parent.RealContentType.doSetProperties(parent, holder);
            }
        }
    }

    #region service
    /// <summary>
    /// True for every shape type except Line.
    /// </summary>
    internal bool srvc_can_remove_stroke
    {
        get { return !(shape_type == Visual_Content.Content_Shape_PathPreset.enShapesInBuilt.Line); }
    }

    internal bool srvc_can_have_fill
    {
        get { return !(shape_type == Visual_Content.Content_Shape_PathPreset.enShapesInBuilt.Line); }
    }

    internal bool srvc_can_have_radii
    {
        // True only for Rectangle; both parsing methods use this to gate the radius key.
        get { return shape_type == Visual_Content.Content_Shape_PathPreset.enShapesInBuilt.Rectangle; }
    }
    #endregion

    #region parsing
    /// <summary>
    /// Properties in the dictionary will be parsed into this class' properties.<br/>
    /// If not suitable, we will just inherit the value defaulted in constructor.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    public static void fromDictionary(Dictionary<String, String> source, vmConfigContent_Shape target)
    {
        if (source.isVarElemanBunda() && target != null)
        {
            // The fallback instance has the same shape type, so its defaults match this target.
            var _default = new vmConfigContent_Shape(target.shape_type);

            // An unparsable or missing value falls back to the default false.
            if (source.tryTorrizoParse<Boolean>(LabelConstants.field_shape_has_fill, out var has_fill))
            { target._has_fill = has_fill; }
            else { target._has_fill = _default.has_fill; }

            // A missing or unparsable value falls back to the default true.
            if (source.tryTorrizoParse<Boolean>(LabelConstants.field_shape_has_stroke, out var has_stroke))
            { target._has_stroke = has_stroke; }
            else { target._has_stroke = _default.has_stroke; }

            if (Visual_Content.Helper_Content.fromBag_color(LabelConstants.field_shape_fill_color, source, out var fill_color))
            { target._fill_brush = fill_color.Value.Color2Hex(); }
            else { target._fill_brush = _default._fill_brush; }

            if (Visual_Content.Helper_Content.fromBag_color(LabelConstants.field_shape_stroke_color, source, out var stroke_color))
            { target._stroke_brush = stroke_color.Value.Color2Hex(); }
            else { target._stroke_brush = _default._stroke_brush; }

            // A thickness that is missing, unparsable, or not positive is replaced by the preset
            // default. For example, "0" or "-2.5" both fall back.
            if (source.tryTorrizoParse<Decimal>(LabelConstants.field_shape_stroke_thickness, out var thick) && thick > 0)
            { target._stroke_thickness_mm = thick; }
            else { target._stroke_thickness_mm = _default._stroke_thickness_mm; }

            // For example, "0.5" fails the check of 1 or more and falls back to the preset miter
            // limit.
            if (source.tryTorrizoParse<Decimal>(LabelConstants.field_shape_stroke_miter_limit, out var miter) && miter >= 1)
            { target._miter_limit = miter; }
            else { target._miter_limit = _default._miter_limit; }

            {
                string prop_key = LabelConstants.field_shape_stroke_line_cap;
                // The stored string is looked up in the preset list to find its key. If the preset
                // list is null or the lookup does not yield an Int64, the default key is used.
                if (source.tryTorrizoParse<String>(prop_key, out var value) &&
                     HelperPresets.fnLstPreset(prop_key)?.FindKeyByVal(value, true) is Int64 s0)
                { target._line_cap = s0; }
                else { target._line_cap = _default.line_cap; }
            }

            {
                string prop_key = LabelConstants.field_shape_stroke_join;
                if (source.tryTorrizoParse<String>(prop_key, out var value) &&
                     HelperPresets.fnLstPreset(prop_key)?.FindKeyByVal(value, true) is Int64 s0)
                { target._line_join = s0; }
                else { target._line_join = _default.line_join; }
            }

            // For shapes other than Rectangle, the radius stays at its Init default and any radius
            // entry in the bag is ignored.
            if (target.srvc_can_have_radii)
            {
                // Zero is accepted here, unlike stroke thickness; only negative or unparsable
                // values fall back.
                if (source.tryTorrizoParse<Decimal>(LabelConstants.field_shape_rectangle_radius, out var radius_universal) &&
                    radius_universal >= 0)
                { target._radius_universal_mm = radius_universal; }
                else { target._radius_universal_mm = _default._radius_universal_mm; }
            }
        }
    }

    /// <summary>
    /// Contents of <paramref name="source"/> will be inserted into the <paramref name="target"/>'s dictionary.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    public static void toDictionary(vmConfigContent_Shape source, Dictionary<String, String> target)
    {
        if (target != null && source != null)
        {
            // Every setting is written on each call, not only the one that changed.
            target.doTorrizoSet(LabelConstants.field_shape_has_fill, source.has_fill);

            target.doTorrizoSet(LabelConstants.field_shape_has_stroke, source.has_stroke);

            target.doTorrizoSet(LabelConstants.field_shape_fill_color, source.fill_brush);

            target.doTorrizoSet(LabelConstants.field_shape_stroke_color, source.stroke_brush);

            target.doTorrizoSet(LabelConstants.field_shape_stroke_thickness, source.stroke_thickness_mm);

            target.doTorrizoSet(LabelConstants.field_shape_stroke_miter_limit, source.miter_limit);

            {
                string prop_key = LabelConstants.field_shape_stroke_line_cap;
                var _possibilities = HelperPresets.fnLstPreset(prop_key);
                // The key is mapped back to its value string. If the key has no string match, the
                // preset's default value is written instead.
                if (_possibilities.FindValByKey(source.line_cap, true) is String s)
                { target.doTorrizoSet(prop_key, s); }
                else { target.doTorrizoSet(prop_key, _possibilities.DefaultValue.Value); }
            }

            {
                string prop_key = LabelConstants.field_shape_stroke_join;
                var _possibilities = HelperPresets.fnLstPreset(prop_key);
                if (_possibilities.FindValByKey(source.line_join, true) is String s)
                { target.doTorrizoSet(prop_key, s); }
                else { target.doTorrizoSet(prop_key, _possibilities.DefaultValue.Value); }
            }

            // For other shapes, the radius key is neither written nor removed, so any existing
            // entry stays in the bag.
            if(source.srvc_can_have_radii)
            {
                target.doTorrizoSet(LabelConstants.field_shape_rectangle_radius, source.radius_universal_mm);
            }
        }
    }
    #endregion
}
