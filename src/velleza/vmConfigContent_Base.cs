/*
 * Holds the editable layout settings of one placed content item and writes each change back into
 * that item. The settings are flips, four margins with an optional shared value, position, size,
 * rotation, transparency and stretch mode. The constructor reads starting values from the item's
 * arbitrary_props string bag and from its millimetre properties, and keeps the field default for
 * any key that is missing or fails to parse. Setters store the value and then write it back.
 * Bag-backed settings go through doTorrizoSet and then ask the item's RealContentType to reapply
 * its properties to the holder. Position, size and rotation are assigned straight to the item's
 * own properties. When no item is given, values stay at their defaults and the setters change only
 * local state.
 */
using UtilsTorrizo.Misc;
using UtilsTorrizo;
using Is3;

namespace velleza
{
    /// <summary>
    /// Derives from BaseNotifyChanged; most setters call its OnPropertyChanged before passing the
    /// value on to the item.
    /// </summary>
    internal class vmConfigContent_Base : BaseNotifyChanged
    {
        /// <summary>
        /// Both arguments may be null, and with a null editedObject nothing is read. Values load
        /// into backing fields rather than properties, so loading neither notifies nor writes back
        /// into the bag. Stretch mode is the one exception: it is assigned through its property.
        /// </summary>
        internal vmConfigContent_Base(vmSingleContent editedObject, I_VisualContentHolder holderUi)
        {
            parent = editedObject;
            holder = holderUi;
            if(editedObject != null)
            {
                { //flip horizontal
                    // Each bag read is independent. A missing or unparsable key leaves that field
                    // at its default (false for flips, 0 for margins), so one bad entry does not
                    // block the others.
                    if (editedObject.arbitrary_props.tryTorrizoParse(LabelConstants.field_flip_horizontal, out bool boolHorz))
                    {
                        _is_flip_horz = boolHorz;
                    }
                }
                { //flip vertical
                    if (editedObject.arbitrary_props.tryTorrizoParse(LabelConstants.field_flip_vertical, out bool boolVert))
                    {
                        _is_flip_vert = boolVert;
                    }
                }
                {//margins
                 //left
                    if (editedObject.arbitrary_props.tryTorrizoParse(LabelConstants.field_margin_left, out decimal decMarginLeft))
                    {
                        _margin_left = decMarginLeft;
                    }
                }
                {
                    //top
                    if (editedObject.arbitrary_props.tryTorrizoParse(LabelConstants.field_margin_top, out decimal decMarginTop))
                    {
                        _margin_top = decMarginTop;
                    }
                }
                {
                    //right
                    if (editedObject.arbitrary_props.tryTorrizoParse(LabelConstants.field_margin_right, out decimal decMarginRight))
                    {
                        _margin_right = decMarginRight;
                    }
                }
                {
                    //bottom
                    if (editedObject.arbitrary_props.tryTorrizoParse(LabelConstants.field_margin_bottom, out decimal decMarginBottom))
                    {
                        _margin_bottom = decMarginBottom;
                    }
                }
                // The shared margin starts from the top value, and chaining is switched on only if
                // all four sides are equal. An item with no margin keys keeps four zeros and so
                // opens chained at 0. Left 2, top 2, right 2, bottom 3 opens unchained with
                // margin_universal at 2.
                _margin_universal = _margin_top;
                if (_margin_left == _margin_top && _margin_left == _margin_right && _margin_left == _margin_bottom)
                { _are_margins_chained = true; }

                { //position and sizing
                    // Position and size come from the item's millimetre properties rather than the
                    // bag, so they are read whenever an item is given.
                    _pos_x = editedObject.coordinate_left_mm;
                    _pos_y = editedObject.coordinate_top_mm;
                    _size_width = editedObject.size_width_mm;
                    _size_height = editedObject.size_height_mm;
                }
                { //rotation
                    _rotation = editedObject.rotation_angle;
                }
                { //opacity/transparency
                    // The bag stores opacity while this model exposes transparency. LabelUnits
                    // converts here on load, and the transparency setter converts back.
                    if (editedObject.arbitrary_props.tryTorrizoParse(LabelConstants.field_opacity, out decimal decOpacity))
                    {
                        _transparency = LabelUnits.OpacityToTransparency(decOpacity);
                    }
                }


                // The item's content type decides whether stretch applies. The flag is fixed here
                // and checked by the stretch_type setter, so for unsupported types the bag's
                // stretch key is neither read nor written.
                this.srvc_is_content_stretch_supported = parent.RealContentType.IsEditOf_ContentStretchSupported;
                if(srvc_is_content_stretch_supported)
                {
                    //stretch
                    {
                        string bag = LabelConstants.field_shape_stretch;
                        if (editedObject.arbitrary_props.tryTorrizoParse(bag, out string strStretch))
                        {
                            // The bag holds the preset's text, which is mapped back to its numeric
                            // key; an unknown text leaves stretch_type at 0. Assigning through the
                            // property means that, during construction, the setter writes the
                            // matched text back and reapplies the item's properties.
                            if (HelperPresets.fnLstPreset(bag).FindKeyByVal(strStretch , false) is long keyOfStretch)
                            {
                                stretch_type = keyOfStretch;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The edited item that every write-back targets; null when the model was built without
        /// one.
        /// </summary>
        internal vmSingleContent parent;
        /// <summary>
        /// Passed with parent to doSetProperties so the content type can update the visual that
        /// shows the item.
        /// </summary>
        internal I_VisualContentHolder holder;

        internal bool is_flip_horz
        {
            get
            {
                return _is_flip_horz;
            }
            set
            {
                _is_flip_horz = value;
                OnPropertyChanged(nameof(is_flip_horz));
                // The flag is stored in the bag first, and then the content type reapplies all
                // properties so the visual picks up the new value.
                parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_flip_horizontal, value);
                parent?.RealContentType?.doSetProperties(parent, holder, null);
            }
        }
        internal bool is_flip_vert
        {
            get
            {
                return _is_flip_vert;
            }
            set
            {
                _is_flip_vert = value;
                OnPropertyChanged(nameof(is_flip_vert));
                parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_flip_vertical, value);
                parent?.RealContentType?.doSetProperties(parent, holder, null);
            }
        }
        bool _is_flip_horz;
        bool _is_flip_vert;

        #region margins
        internal decimal margin_universal
        {
            get
            {
                return _margin_universal;
            }
            set
            {
                _margin_universal = value;
                OnPropertyChanged(nameof(margin_universal));
                // When chaining is off, the shared value is only stored and notified. The sides
                // and the bag stay untouched until chaining is turned on.
                if (are_margins_chained)
                {
                    // All four side keys receive the same value. The separate fields margin_left
                    // through margin_bottom follow it, so unchaining keeps the shared value.
                    margin_left = value;
                    margin_top = value;
                    margin_right = value;
                    margin_bottom = value;
                    // While chained, the four side setters above only update their fields and
                    // notify. The bag writes and the single reapply happen here, once for all
                    // sides.
                    parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_margin_left, value);
                    parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_margin_top, value);
                    parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_margin_right, value);
                    parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_margin_bottom, value);

                    parent?.RealContentType?.doSetProperties(parent, holder, null);
                }
            }
        }
        internal decimal margin_left
        {
            get
            {
                return _margin_left;
            }
            set
            {
                _margin_left = value;
                OnPropertyChanged(nameof(margin_left));
                // While chained, a side edit changes only this field and the UI. The bag keeps the
                // shared value until chaining is turned off, at which point are_margins_chained
                // rewrites every side.
                if (!are_margins_chained)
                {
                    parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_margin_left, value);
                    parent?.RealContentType?.doSetProperties(parent, holder, null);
                }
            }
        }
        internal decimal margin_top
        {
            get
            {
                return _margin_top;
            }
            set
            {
                _margin_top = value;
                OnPropertyChanged(nameof(margin_top));

                if (!are_margins_chained)
                {
                    parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_margin_top, value);
                    parent?.RealContentType?.doSetProperties(parent, holder, null);
                }
            }
        }
        internal decimal margin_right
        {
            get
            {
                return _margin_right;
            }
            set
            {
                _margin_right = value;
                OnPropertyChanged(nameof(margin_right));

                if (!are_margins_chained)
                {
                    parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_margin_right, value);
                    parent?.RealContentType?.doSetProperties(parent, holder, null);
                }
            }
        }
        internal decimal margin_bottom
        {
            get
            {
                return _margin_bottom;
            }
            set
            {
                _margin_bottom = value;
                OnPropertyChanged(nameof(margin_bottom));

                if (!are_margins_chained)
                {
                    parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_margin_bottom, value);
                    parent?.RealContentType?.doSetProperties(parent, holder, null);
                }
            }
        }
        decimal _margin_left;
        decimal _margin_top;
        decimal _margin_right;
        decimal _margin_bottom;
        decimal _margin_universal;
        #endregion

        internal decimal transparency
        {
            get
            {
                return _transparency;
            }
            set
            {
                _transparency = value;
                OnPropertyChanged(nameof(transparency));
                // Converted back to opacity before storing, so the bag holds opacity whatever form
                // transparency takes in the UI.
                parent?.arbitrary_props?.doTorrizoSet(LabelConstants.field_opacity, LabelUnits.TransparencyToOpacity(value));
                parent?.RealContentType?.doSetProperties(parent, holder, null);
            }
        }
        decimal _transparency;

        #region position and sizing
        internal decimal pos_x
        {
            get
            {
                return _pos_x;
            }
            set
            {
                _pos_x = value;
                OnPropertyChanged(nameof(pos_x));
                // Position, size and rotation write straight to the item's own properties, not the
                // bag. This setter itself triggers no reapply through doSetProperties.
                if (parent == null) return;
                parent.coordinate_left_mm = value;
            }
        }
        internal decimal pos_y
        {
            get
            {
                return _pos_y;
            }
            set
            {
                _pos_y = value;
                OnPropertyChanged(nameof(pos_y));
                if (parent == null) return;
                parent.coordinate_top_mm = value;
            }
        }
        internal decimal size_width
        {
            get
            {
                return _size_width;
            }
            set
            {
                _size_width = value;
                OnPropertyChanged(nameof(size_width));
                if (parent == null) return;

                parent.size_width_mm = value;
            }
        }
        internal decimal size_height
        {
            get
            {
                return _size_height;
            }
            set
            {
                _size_height = value;
                OnPropertyChanged(nameof(size_height));
                if (parent == null) return;

                parent.size_height_mm = value;
            }
        }
        decimal _pos_x;
        decimal _pos_y;
        decimal _size_width;
        decimal _size_height;
        #endregion

        internal decimal rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
                OnPropertyChanged(nameof(rotation));
                if (parent == null) return;
                parent.rotation_angle = _rotation;
            }
        }
        decimal _rotation;

        internal long stretch_type
        {
            get
            {
                return _stretch_type;
            }
            set
            {
                // The field is updated even when stretch is unsupported. The bag is written only
                // when stretch is supported and the key exists in the preset list; an unknown key
                // is kept locally. Unlike the other setters, this one raises no change
                // notification.
                _stretch_type = value;

                if (!srvc_is_content_stretch_supported)
                    return; 

                string bag = LabelConstants.field_shape_stretch;
                var presetStretch = HelperPresets.fnLstPreset(bag);
                if(presetStretch.FindValByKey(value, true) is string tempValueOfKey)
                {
                    parent?.arbitrary_props?.doTorrizoSet(bag, tempValueOfKey);
                    parent?.RealContentType?.doSetProperties(parent, holder, null);
                }
            }
        }
        long _stretch_type;

        internal bool are_margins_chained
        {
            get
            {
                return _are_margins_chained;
            }
            set
            {
                _are_margins_chained = value;
                OnPropertyChanged(nameof(are_margins_chained));
                // Assigning a property to itself reruns its setter, and the field is set first
                // because the margin setters branch on it. Turning chaining on pushes
                // margin_universal to all four sides and the bag. Turning it off writes each
                // side's current value to its own key. Example: chaining with universal 4 and
                // sides 1, 2, 3, 4 makes every side 4, and unchaining afterwards writes 4 to each
                // key.
                if (value)
                {
                    margin_universal = margin_universal;
                }
                else
                {
                    margin_left = margin_left;
                    margin_top = margin_top;
                    margin_right = margin_right;
                    margin_bottom = margin_bottom;
                }
            }
        }
        bool _are_margins_chained;

        /// <summary>
        /// Set once in the constructor from the item's content type; it stays false when no item
        /// was given.
        /// </summary>
        internal bool srvc_is_content_stretch_supported { get; private set; }
    }
}
