/*
 * Central table of string keys, each a read-only static property: the field_ keys name text,
 * shape, barcode, margin, opacity and flip settings, and the srvc_field_ keys name position,
 * rotation, size, color components, margins and barcode fill. Some values carry a unit suffix such
 * as _mm or _pt that the property name lacks, so the stored key is not always the same as the
 * property name.
 */
namespace velleza;
/// <summary>
/// Each property has only a getter with an initializer, so its string is set once when the class is
/// initialized and cannot be reassigned.
/// </summary>
public static class LabelConstants {
	public static string field_font_source { get; } = "font_source";
	public static string field_text_alignment { get; } = "text_alignment";
	public static string field_text_color { get; } = "text_color";
	public static string field_text_is_bold { get; } = "text_is_bold";
	/// <summary>
	/// The spelling "strikedthrough" is shared by the property name and its value, and the key
	/// string must match exactly wherever it is compared.
	/// </summary>
	public static string field_text_is_strikedthrough { get; } = "text_is_strikedthrough";
	public static string field_text_is_italic { get; } = "text_is_italic";
	public static string field_text_is_underlined { get; } = "text_is_underlined";
	public static string field_text_font_family_name { get; } = "text_font_family_name";
	/// <summary>
	/// The property name has no unit, but its value ends in _pt, so code matching on the string
	/// must use "text_font_size_pt".
	/// </summary>
	public static string field_text_font_size { get; } = "text_font_size_pt";
	public static string field_text_shrink_to_fit { get; } = "text_shrink_to_fit";
	public static string field_text_wrap_text { get; } = "text_wrap_text";
	public static string field_text_trim_text { get; } = "text_trim_text";
	public static string field_shape_fill_color { get; } = "shape_fill_color";
	public static string field_shape_stroke_color { get; } = "shape_stroke_color";
	/// <summary>
	/// The value ends in _mm while the property name does not.
	/// </summary>
	public static string field_shape_stroke_thickness { get; } = "shape_stroke_thickness_mm";
	public static string field_shape_stretch { get; } = "shape_stretch";
	public static string field_shape_stroke_miter_limit { get; } = "shape_stroke_miter_limit";
	public static string field_shape_stroke_line_cap { get; } = "shape_stroke_line_cap";
	public static string field_shape_stroke_join { get; } = "shape_stroke_join";
	public static string field_shape_path_data { get; } = "shape_path_data";
	/// <summary>
	/// Like the stroke thickness key, this value carries an _mm suffix that is absent from the
	/// property name.
	/// </summary>
	public static string field_shape_rectangle_radius { get; } = "shape_rectangle_radius_mm";
	public static string field_shape_has_fill { get; } = "shape_has_fill";
	public static string field_shape_has_stroke { get; } = "shape_has_stroke";
	public static string field_barcode_character_encoding { get; } = "barcode_character_encoding";
	public static string field_barcode_datamatrix_shape { get; } = "barcode_datamatrix_shape";
	public static string field_barcode_pdf417_is_compact { get; } = "barcode_pdf417_is_compact";
	public static string field_barcode_pdf417_aspect_ratio { get; } = "barcode_pdf417_aspect_ratio";
	public static string field_barcode_pdf417_compaction { get; } = "barcode_pdf417_compaction";
	public static string field_barcode_qrcode_ecc_level { get; } = "barcode_qrcode_ecc_level";
	public static string field_barcode_qrcode_qr_version { get; } = "barcode_qrcode_qr_version";
	public static string field_barcode_is_checksum_included { get; } = "barcode_is_checksum_included";
	/// <summary>
	/// All four per-side margin values end in _mm, while their property names omit the unit.
	/// </summary>
	public static string field_margin_left { get; } = "margin_left_mm";
	public static string field_margin_top { get; } = "margin_top_mm";
	public static string field_margin_right { get; } = "margin_right_mm";
	public static string field_margin_bottom { get; } = "margin_bottom_mm";
	public static string field_opacity { get; } = "opacity";
	public static string field_flip_horizontal { get; } = "flip_horizontal";
	public static string field_flip_vertical { get; } = "flip_vertical";

	/// <summary>
	/// For every srvc_field_ key, the value is identical to the property name, unlike several
	/// field_ keys.
	/// </summary>
	public static string srvc_field_pos_rotate_size_x { get; } = "srvc_field_pos_rotate_size_x";
	public static string srvc_field_pos_rotate_size_y { get; } = "srvc_field_pos_rotate_size_y";
	public static string srvc_field_pos_rotate_size_width { get; } = "srvc_field_pos_rotate_size_width";
	public static string srvc_field_pos_rotate_size_height { get; } = "srvc_field_pos_rotate_size_height";
	public static string srvc_field_pos_rotate_size_rotation { get; } = "srvc_field_pos_rotate_size_rotation";

	/// <summary>
	/// Only red, green and blue component keys are defined; there is no key for an alpha component.
	/// </summary>
	public static string srvc_field_color_component_r { get; } = "srvc_field_color_component_r";
	public static string srvc_field_color_component_g { get; } = "srvc_field_color_component_g";
	public static string srvc_field_color_component_b { get; } = "srvc_field_color_component_b";

	/// <summary>
	/// A single key for margins as a group, separate from the four per-side field_margin_ keys.
	/// </summary>
	public static string srvc_field_margins { get; } = "srvc_field_margins";
	public static string srvc_field_barcode_fill_color { get; } = "srvc_field_barcode_fill_color";
}
