/*
 * Holds one label item as it is stored in JSON: position and size in pixels, rotation, layer
 * order, content type, a lock flag and a data source with its value. toLabelDesignerItem turns a
 * stored item into a vmSingleContent for the label designer. It converts the pixel measures to
 * millimetres, maps the source enum onto enFieldDataSource and reduces the data value to a string.
 * Only the members marked JsonInclude, or given a JSON name, take part in serialization under the
 * class's opt-in attribute.
 */
namespace velleza;

[
	UtilsTorrizo.Serialization.OptInSerializeAttribute()
]
public class vmTekIcerik : UtilsTorrizo.Misc.BaseNotifyChanged
{
	[System.Text.Json.Serialization.JsonInclude()]
	public Int32 Koordinat_Ust { get; set; } //in pixels
	[System.Text.Json.Serialization.JsonInclude()]
	public Int32 Koordinat_Sol { get; set; } //in pixels
	[System.Text.Json.Serialization.JsonInclude()]
	public System.Decimal RazmerBoy_Pixelde { get; set; }
	[System.Text.Json.Serialization.JsonInclude()]
	public System.Decimal RazmerEn_Pixelde { get; set; }
	[System.Text.Json.Serialization.JsonInclude()]
	public System.String ayarlarJson { get; set; }
	[System.Text.Json.Serialization.JsonInclude()]
	public System.String customNameOfObject { get; set; }
	[System.Text.Json.Serialization.JsonInclude()]
	public System.Decimal DonmeAcisi { get; set; }
	[System.Text.Json.Serialization.JsonInclude()]
	public Int32 ZIndex { get; set; }
	[System.Text.Json.Serialization.JsonInclude()]
	public System.String IcerikTipi { get; set; }
	[System.Text.Json.Serialization.JsonInclude()]
	public System.Boolean IsPositionAndRotationLocked { get; set; }
	[System.Text.Json.Serialization.JsonInclude()]
	public zalsafenDataSource Data_SourceType { get; set; }
	/// <summary>
	/// The property is written under the JSON name Data_PathOrValue through a converter typed on
	/// enSkuField, so it may hold an enSkuField or another object.
	/// </summary>
	[System.Text.Json.Serialization.JsonPropertyName("Data_PathOrValue")]
	[System.Text.Json.Serialization.JsonConverter(typeof(UtilsTorrizo.Json.ZalsafenObjectToEnumOrStringConverter<Is3.Tipler.enSkuField>))]
	public System.Object? Data_LiteralOrAddress { get; set; }
//------------------------------------
	public vmTekIcerik()
	{
		this.DonmeAcisi = 0;
		this.Koordinat_Sol = 0;
		this.Koordinat_Ust = 0;
		this.ZIndex = 0;
		this.RazmerBoy_Pixelde = 0;
		this.RazmerEn_Pixelde = 0;
		this.DonmeAcisi = 0;
		// This line is needed because bound is the enum's zero value, so without it a new item
		// would count as bound.
		this.Data_SourceType = zalsafenDataSource.none;
		this.Data_LiteralOrAddress = null;
		this.IsPositionAndRotationLocked = false;
		this.ayarlarJson = UtilsTorrizo.ConstantsTorrizo.Symb.BOSH;
		this.customNameOfObject = UtilsTorrizo.ConstantsTorrizo.Symb.BOSH;
	}
	public static vmSingleContent toLabelDesignerItem(vmTekIcerik fromThis)
	{
		vmSingleContent toThis = new vmSingleContent();
		// Each measure goes through LabelUnits.dip2mm with 2 as its second argument, and the
		// integer coordinates are widened to decimal first.
		toThis.coordinate_left_mm = LabelUnits.dip2mm((decimal)fromThis.Koordinat_Sol, 2);
		toThis.coordinate_top_mm = LabelUnits.dip2mm((decimal)fromThis.Koordinat_Ust, 2);
		toThis.size_width_mm = LabelUnits.dip2mm(fromThis.RazmerEn_Pixelde, 2);
		toThis.size_height_mm = LabelUnits.dip2mm(fromThis.RazmerBoy_Pixelde, 2);
		toThis.customNameOfObject = fromThis.customNameOfObject;
		// Rotation goes through ToCanonicalRotation instead of being copied as it is.
		toThis.rotation_angle = LabelUnits.ToCanonicalRotation(fromThis.DonmeAcisi);
		toThis.IcerikTipi = fromThis.IcerikTipi;
		toThis.IsPositionAndRotationLocked = fromThis.IsPositionAndRotationLocked;
		
		switch (fromThis.Data_SourceType)
		{
			case zalsafenDataSource.bound:
				toThis.Data_SourceType = enFieldDataSource.row;
				break;
			case zalsafenDataSource.manual:
				toThis.Data_SourceType = enFieldDataSource.manual;
				break;
			// staticbyte has no value of its own on the target side and is treated as manual.
			case zalsafenDataSource.staticbyte:
				toThis.Data_SourceType = enFieldDataSource.manual;
				break;
			// default sits with none, so any value outside the four declared ones, such as one
			// cast from the long 7, also becomes none.
			default:
			case zalsafenDataSource.none:
				toThis.Data_SourceType = enFieldDataSource.none;
				break;
		}
		// For a non-bound source, or a bound one holding something else, a non-null value is kept
		// as its ToString text and null stays null.
		if ( fromThis.Data_SourceType == zalsafenDataSource.bound && fromThis.Data_LiteralOrAddress is Is3.Tipler.enSkuField skuField)
		{
			// Bound sources holding an enSkuField store its name; any other value held here,
			// including null, is handled by the branches below.
			toThis.Data_LiteralOrAddress = skuField.ToString();
		}
		else if ( fromThis.Data_LiteralOrAddress != null )
			toThis.Data_LiteralOrAddress = fromThis.Data_LiteralOrAddress.ToString();
		else
			toThis.Data_LiteralOrAddress = null;

		return toThis;
	}		
	/// <summary>
	/// The values are explicit and backed by long, with bound at 0 and none at 3.
	/// </summary>
	public enum zalsafenDataSource : long
	{
		bound = 0,
		manual = 1,
		staticbyte = 2,
		none = 3,
	}
}
