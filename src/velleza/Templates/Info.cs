/*
 * Parses size strings such as "210mm" or "8.5in" into a number and a unit, and holds fixed lookup
 * tables of brands, label categories and paper sizes. Each paper entry is built through
 * ParseGlabelsSize while Info is first initialized, so the compiled regex must be ready before the
 * tables are filled. CardTemplate separately loads preset templates from JSON resources of the
 * executing assembly in its static constructor and keeps them in one shared list.
 * LabelShape_Rectangle only declares sheet layout values, held as raw strings.
 */
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UtilsTorrizo;



namespace velleza.Templates;



/// <summary>
/// Static members here are set once, in textual order, on first use of Info; if any table entry
/// throws while being built, the runtime wraps it in a TypeInitializationException and Info stays
/// unusable for the rest of the process.
/// </summary>
public static class Info
{

	/// <summary>
	/// Accepts an optional sign, digits with an optional fraction, optional whitespace, then an
	/// optional unit; anchoring at both ends makes any extra text fail the match. Static
	/// initializers run in textual order, so this field must stay above Papers, whose entries call
	/// ParseGlabelsSize during initialization and would otherwise meet a null regex.
	/// </summary>
	private static readonly Regex UnitRegex = new Regex(@"^([+-]?\d+(?:\.\d+)?)\s*(pt|in|mm|cm|pc)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

	/// <summary>
	/// Returns null for null, blank or unmatched input, otherwise the number as Key and its unit as
	/// Value, with no conversion between units. Trace: " 8.5in " trims to "8.5in", group 1 is "8.5"
	/// and group 2 is "in", giving (8.5, inches); "12" has an empty unit group and gives (12,
	/// points); "3,5mm" and ".5in" fail the pattern and give null.
	/// </summary>
	public static PairTorrizo<decimal, enSizeUnit>? ParseGlabelsSize(string rawValue)
	{
		if (string.IsNullOrWhiteSpace(rawValue))
		{
			return null;
		}

		// Trimming is needed because the pattern is anchored and allows no leading or trailing
		// whitespace; only the gap between number and unit may hold spaces.
		var trimmedValue = rawValue.Trim();

		var match = UnitRegex.Match(trimmedValue);
		if (!match.Success)
		{
			return null;
		}

		// Group 1 holds only digits, an optional sign and at most one dot, so the parse cannot hit
		// a format error, though a digit run too large for decimal still throws an
		// OverflowException.
		var numberPart = match.Groups[1].Value;
		//the culture is invariant to avoid unwanted comma separator (as dot)!
		var parsed = decimal.Parse(numberPart, CultureInfo.InvariantCulture);

		// The pattern matches case-insensitively, so "MM" or "In" reach this point; lowering the
		// text lets the lowercase case labels below match. An absent unit group yields an empty
		// string here.
		var unitPart = match.Groups[2].Value.ToLowerInvariant();
		switch (unitPart)
		{
			case "in":
				return new PairTorrizo<decimal, enSizeUnit>(parsed, enSizeUnit.inches);

			case "mm":
				return new PairTorrizo<decimal, enSizeUnit>(parsed, enSizeUnit.millimeters);

			case "cm":
				return new PairTorrizo<decimal, enSizeUnit>(parsed, enSizeUnit.centimeters);

			case "pc":
				return new PairTorrizo<decimal, enSizeUnit>(parsed, enSizeUnit.picas);

			// A bare number with no unit is read as points, the same as an explicit "pt".
			case "pt":
			case "":
				return new PairTorrizo<decimal, enSizeUnit>(parsed, enSizeUnit.points);
			default:
				return new PairTorrizo<decimal, enSizeUnit>(parsed, enSizeUnit.points);
		}
	}


	#region static properties
	/// <summary>
	/// Pairs of brand name and web address, kept in the order written. The getter always returns
	/// the same List instance, so changes made through it are seen by every later reader.
	/// </summary>
	public static List<PairTorrizo<string, string>> Vendors { get; } = new List<PairTorrizo<string, string>>
	{
		new PairTorrizo<string, string>("Agipa", "http://www.apli-agipa.com/"),
		new PairTorrizo<string, string>("APLI", "http://www.apli.com/softwareyplantillas/apli_soft.aspx"),
		new PairTorrizo<string, string>("Ascom", "http://www.hovat.co.uk/hovat_labelling.html"),
		new PairTorrizo<string, string>("Avery", "http://www.avery.com/"),
		new PairTorrizo<string, string>("Begalabel", "http://www.begalabel.com/"),
		new PairTorrizo<string, string>("Brother", "http://www.brother.com/"),
		new PairTorrizo<string, string>("Canon", "http://www.canon.com/"),
		new PairTorrizo<string, string>("Cable Label Co", "http://www.thecablelabelco.co.uk/"),
		new PairTorrizo<string, string>("Dataline", "http://www.esselte-dataline.com/uk/"),
		new PairTorrizo<string, string>("DECAdry", "http://www.decadry.com/"),
		new PairTorrizo<string, string>("Desmat", "http://www.desmat.com/"),
		new PairTorrizo<string, string>("DataBecker", "http://www.databecker.de/shop/zubehoer/index.php"),
		new PairTorrizo<string, string>("Dymo", "http://global.dymo.com/"),
		new PairTorrizo<string, string>("Endisch", "http://www.endihaft.de/en/"),
		new PairTorrizo<string, string>("Felga", "http://www.felga.it"),
		new PairTorrizo<string, string>("Geha", "http://www.geha.de/index.php?id=1041"),
		new PairTorrizo<string, string>("Great Gizmos", "http://www.greatgizmos.co.uk/product_ranges.html"),
		new PairTorrizo<string, string>("Hema", "http://hema.nl/nl-nl/winkel/kantoor/papier.aspx"),
		new PairTorrizo<string, string>("Hama", "http://www.hama.de/produkte/pc_+_notebook/buerobedarf/index.hsp"),
		new PairTorrizo<string, string>("Herma", "http://www.herma.de/"),
		new PairTorrizo<string, string>("Hisago", "http://www.hisago.co.jp/"),
		new PairTorrizo<string, string>("Igepa", "http://www.igepagroup.com/"),
		new PairTorrizo<string, string>("Impact", "http://www.impactlabel.com/"),
		new PairTorrizo<string, string>("Kingdom", "http://www.kingdom.com/Kingdom-Label-Center-s/20.htm"),
		new PairTorrizo<string, string>("Kores", "http://www.kores.com/products/"),
		new PairTorrizo<string, string>("JAC", "http://www.tagswiss.ch/deutsch/Etiketten/"),
		new PairTorrizo<string, string>("Maco", "http://www.maco.com/"),
		new PairTorrizo<string, string>("Memorex", "http://www.memorex.com/en-us/Accessories/Disc-Labeling/"),
		new PairTorrizo<string, string>("Merax", "http://www.merax.com/"),
		new PairTorrizo<string, string>("Meritline", "http://www.meritline.com/"),
		new PairTorrizo<string, string>("Micro Application", "http://www.microapp.com/"),
		new PairTorrizo<string, string>("Mayspies", "http://www.mayspies.com/"),
		new PairTorrizo<string, string>("Neato", "http://www.neato.com/"),
		new PairTorrizo<string, string>("Netc", "http://netcllc.com/site/home.php"),
		new PairTorrizo<string, string>("OfficeMax", "http://www.officemax.com/office-supplies/paper"),
		new PairTorrizo<string, string>("Online Labels", "http://www.onlinelabels.com/"),
		new PairTorrizo<string, string>("PEARL", "http://www.pearl.de/"),
		new PairTorrizo<string, string>("Pressit", "http://www.pressit.com/label-applicator-systems.html"),
		new PairTorrizo<string, string>("Poundland", "http://www.poundland.co.uk/"),
		new PairTorrizo<string, string>("Q_CONNECT", "http://www.q-connect.com/"),
		new PairTorrizo<string, string>("Rayfilm", "http://www.rayfilm.cz/en/"),
		new PairTorrizo<string, string>("Ryman", "http://www.ryman.co.uk/"),
		new PairTorrizo<string, string>("Sanwa", "http://www.sanwapaper.com/"),
		new PairTorrizo<string, string>("Sattleford", "http://www.pearl.de/"),
		new PairTorrizo<string, string>("SheetLabels", "http://www.sheet-labels.com/"),
		new PairTorrizo<string, string>("Sigel", "http://www.sigel.de/de_de/"),
		new PairTorrizo<string, string>("Southworth", "http://shop.southworth.com/cats.php?cat=1"),
		new PairTorrizo<string, string>("Staples", "http://www.staples.de/burobedarf-2"),
		new PairTorrizo<string, string>("Stomper", "http://www.cdstomper.com/"),
		new PairTorrizo<string, string>("Uline", "http://www.uline.com/"),
		new PairTorrizo<string, string>("Viking", "http://www.viking.de/"),
		new PairTorrizo<string, string>("Worldlabel", "http://www.worldlabel.com/"),
		new PairTorrizo<string, string>("Your Design", "http://www.pearl.de/"),
		new PairTorrizo<string, string>("Zweckform", "http://www.avery-zweckform.com/")
	};

	/// <summary>
	/// Key is the category identifier and Value its display text; like the other tables, this is
	/// one shared, mutable list.
	/// </summary>
	public static List<PairTorrizo<string, string>> Categories { get; } = new List<PairTorrizo<string, string>>
	{
		new PairTorrizo<string, string>("label", "Any label"),
		new PairTorrizo<string, string>("round-label", "Round labels"),
		new PairTorrizo<string, string>("elliptical-label", "Elliptical labels"),
		new PairTorrizo<string, string>("square-label", "Square labels"),
		new PairTorrizo<string, string>("rectangle-label", "Rectangular labels"),
		new PairTorrizo<string, string>("card", "Any card"),
		new PairTorrizo<string, string>("business-card", "Business cards"),
		new PairTorrizo<string, string>("name-badge", "Name badges"),
		new PairTorrizo<string, string>("media", "CD/DVD or other media"),
		new PairTorrizo<string, string>("mail", "Mailing/shipping products"),
		new PairTorrizo<string, string>("foldable", "Foldable cards"),
		new PairTorrizo<string, string>("photo", "Photo products"),
		new PairTorrizo<string, string>("filing", "Filing labels")
	};

	/// <summary>
	/// Each entry is parsed as it is built and keeps the unit written in its strings: every entry
	/// with class "iso" is in millimeters and every entry with an empty class is in inches. Entries
	/// given six arguments set Type to "envelope"; the rest get the default type. The "b6" envelope
	/// and the "B6" sheet have equal dimensions and ids that differ only by case.
	/// </summary>
	public static List<PaperSize> Papers { get; } = new List<PaperSize>
	{
		new PaperSize("A4", "A4", "iso", "210mm", "297mm"),
		new PaperSize("US-Letter", "US Letter", "", "8.5in", "11in"),
		new PaperSize("US-Legal", "US Legal", "", "8.5in", "14in"),
		new PaperSize("US-Executive", "US Executive", "", "7.25in", "10.5in"),
		new PaperSize("A0", "A0", "iso", "841mm", "1189mm"),
		new PaperSize("A1", "A1", "iso", "594mm", "841mm"),
		new PaperSize("A2", "A2", "iso", "420mm", "594mm"),
		new PaperSize("A3", "A3", "iso", "297mm", "420mm"),
		new PaperSize("A5", "A5", "iso", "148mm", "210mm"),
		new PaperSize("A6", "A6", "iso", "105mm", "148mm"),
		new PaperSize("A7", "A7", "iso", "74mm", "105mm"),
		new PaperSize("A8", "A8", "iso", "52mm", "74mm"),
		new PaperSize("A9", "A9", "iso", "37mm", "52mm"),
		new PaperSize("A10", "A10", "iso", "26mm", "37mm"),
		new PaperSize("B0", "B0", "iso", "1000mm", "1414mm"),
		new PaperSize("B1", "B1", "iso", "707mm", "1000mm"),
		new PaperSize("B2", "B2", "iso", "500mm", "707mm"),
		new PaperSize("B3", "B3", "iso", "353mm", "500mm"),
		new PaperSize("B4", "B4", "iso", "250mm", "353mm"),
		new PaperSize("B5", "B5", "iso", "176mm", "250mm"),
		new PaperSize("B6", "B6", "iso", "125mm", "176mm"),
		new PaperSize("B7", "B7", "iso", "88mm", "125mm"),
		new PaperSize("B8", "B8", "iso", "62mm", "88mm"),
		new PaperSize("B9", "B9", "iso", "44mm", "62mm"),
		new PaperSize("B10", "B10", "iso", "31mm", "44mm"),
		new PaperSize("personal", "Personal", "", "3.625in", "6.5in", "envelope"),
		new PaperSize("monarch", "Monarch", "", "3.875in", "7.5in", "envelope"),
		new PaperSize("no9", "#9", "", "3.875in", "8.875in", "envelope"),
		new PaperSize("no10", "#10", "", "4.125in", "9.5in", "envelope"),
		new PaperSize("no11", "#11", "", "4.5in", "10.375in", "envelope"),
		new PaperSize("no12", "#12", "", "4.75in", "11in", "envelope"),
		new PaperSize("no14", "#14", "", "5in", "11.5in", "envelope"),
		new PaperSize("dl", "DL", "iso", "110mm", "220mm", "envelope"),
		new PaperSize("c4", "C4", "iso", "229mm", "324mm", "envelope"),
		new PaperSize("c5", "C5", "iso", "162mm", "229mm", "envelope"),
		new PaperSize("c6", "C6", "iso", "114mm", "162mm", "envelope"),
		new PaperSize("b6", "B6", "iso", "125mm", "176mm", "envelope"),
		new PaperSize("RA0", "RA0", "iso", "860mm", "1220mm"),
		new PaperSize("RA1", "RA1", "iso", "610mm", "860mm"),
		new PaperSize("RA2", "RA2", "iso", "430mm", "610mm"),
		new PaperSize("RA3", "RA3", "iso", "305mm", "430mm"),
		new PaperSize("RA4", "RA4", "iso", "215mm", "305mm"),
		new PaperSize("SRA0", "SRA0", "iso", "900mm", "1280mm"),
		new PaperSize("SRA1", "SRA1", "iso", "640mm", "900mm"),
		new PaperSize("SRA2", "SRA2", "iso", "450mm", "640mm"),
		new PaperSize("SRA3", "SRA3", "iso", "320mm", "450mm"),
		new PaperSize("SRA4", "SRA4", "iso", "225mm", "320mm")
	};

	#endregion

	/// <summary>
	/// Holds a sheet size in the unit it was written in; Width and Height are never converted, so
	/// two papers must be compared by Unit before their numbers are compared.
	/// </summary>
	public class PaperSize
	{
		public string Id { get; private set; } = ConstantsTorrizo.Symb.BOSH;
		public string Name { get; private set; } = ConstantsTorrizo.Symb.BOSH;
		public decimal Width { get; private set; }
		public decimal Height { get; private set; }
		public string PwgClass { get; private set; } = ConstantsTorrizo.Symb.BOSH;
		public enSizeUnit Unit { get; private set; } = enSizeUnit.points;
		public string Type { get; private set; } = ConstantsTorrizo.Symb.BOSH;

		/// <summary>
		/// Leaves every property at its initializer: text fields at ConstantsTorrizo.Symb.BOSH,
		/// Width and Height at 0, and Unit at points.
		/// </summary>
		public PaperSize() { }

		/// <summary>
		/// Delegates to the full constructor with ConstantsTorrizo.Symb.BOSH as the type.
		/// </summary>
		public PaperSize(string id, string name, string pwg_class, string width, string height) :
			this(id, name, pwg_class, width, height, ConstantsTorrizo.Symb.BOSH)
		{
		}

		public PaperSize(string id, string name, string pwg_class, string width, string height, string type)
		{
			this.Id = id;
			this.Name = name;
			this.PwgClass = pwg_class;
			var width_parsed = ParseGlabelsSize(width);
			var height_parsed = ParseGlabelsSize(height);
			// Width and height must name the same unit; "210mm" with "11in" gives millimeters
			// against inches and throws, so every stored paper uses a single unit for both sides.
			if(width_parsed.Value != height_parsed.Value)
			{
				throw new Exception($"What! width: {width_parsed.Value.ToString()} and height: {height_parsed.Value.ToString()} units do not match?!");
			}
			// For "8.5in" by "11in" this stores 8.5, 11 and inches; the unit is taken from width,
			// which the check above made equal to height's.
			this.Width = width_parsed.Key;
			this.Height = height_parsed.Key;
			this.Unit = width_parsed.Value;
			this.Type = type;
		}
	}

	/// <summary>
	/// Describes an nx by ny grid of rectangular labels on a sheet. Sizes, gaps and offsets are
	/// held as unparsed strings and only the two counts are numeric, so any arithmetic needs the
	/// strings parsed first; every setter is private.
	/// </summary>
	public class LabelShape_Rectangle
	{
		public string Width { get; private set; } = ConstantsTorrizo.Symb.BOSH;
		public string Height { get; private set; } = ConstantsTorrizo.Symb.BOSH;
		public string Round { get; private set; } = ConstantsTorrizo.Symb.BOSH;
		public int nx { get; private set; } = 0;					//The number of labels across on the sheet
		public int ny { get; private set; } = 0;					//The number of labels down on the sheet
		public string X_Waste { get; private set; } = ConstantsTorrizo.Symb.BOSH;		//The space between labels (x) (sometimes negative!)
		public string Y_Waste { get; private set; } = ConstantsTorrizo.Symb.BOSH;		//The space between labels (y)
		public string MarkupMargin { get; private set; } = ConstantsTorrizo.Symb.BOSH;	//The margin between the edge of the label and the waste markers (used only for printing alignment of labels.
		public string x0 { get; private set; } = ConstantsTorrizo.Symb.BOSH;			//The offset of the first label across from the left/bottom edge of the sheet
		public string y0 { get; private set; } = ConstantsTorrizo.Symb.BOSH;			//The offset of the first label down from the left/bottom edge of the sheet
		public string dx { get; private set; } = ConstantsTorrizo.Symb.BOSH;			//A distance added to the x0 value for each successive label. Used when all the labels across the page are not evenly spaced. Optional and defaults to zero.
		public string dy { get; private set; } = ConstantsTorrizo.Symb.BOSH;			//A distance added to the y0 value for each successive label. Used when all the labels down the page are not evenly spaced. Optional and defaults to zero.

	}

	/// <summary>
	/// Property names are lowercase so that System.Text.Json, which matches names case-sensitively
	/// by default, maps them to keys spelled the same way in each template object. card_info keeps
	/// its nested object as a raw JsonObject, not a typed class.
	/// </summary>
	public class CardTemplate
	{

		public string note { get; set; } = ConstantsTorrizo.Symb.BOSH;
		public string brand { get; set; } = ConstantsTorrizo.Symb.BOSH;
		public string part { get; set; } = ConstantsTorrizo.Symb.BOSH;
		public string size { get; set; } = ConstantsTorrizo.Symb.BOSH;
		public string width { get; set; } = ConstantsTorrizo.Symb.BOSH;
		public string height { get; set; } = ConstantsTorrizo.Symb.BOSH;
		public string description { get; set; } = ConstantsTorrizo.Symb.BOSH;
		public string equiv { get; set; } = ConstantsTorrizo.Symb.BOSH;
		public List<string> categories { get; set; } = new List<string>();
		public JsonObject? card_info { get; set; }

		/// <summary>
		/// Runs once, before the first instance or static member of CardTemplate is used, and fills
		/// lstPresets from every resource that Helper_Resources.fnVerResurslary returns for the
		/// ".LabelTemplates." key of this assembly. Each resource's bytes are decoded as UTF-8, the
		/// "templates" array under the root is deserialized, and its items are appended in resource
		/// order, so presets from several files share one list and duplicates are kept. Any
		/// exception here surfaces as a TypeInitializationException.
		/// </summary>
		static CardTemplate()
		{
			lstPresets = new List<CardTemplate>();

			var tumu = Helper_Resources.fnVerResurslary(".LabelTemplates.", Assembly.GetExecutingAssembly());
			foreach (var tek in tumu)
			{
				var str_jsny = Encoding.UTF8.GetString(tek.OziResursyn);

				var jsny_root = JsonNode.Parse(str_jsny)!;
				var jsny_templates = jsny_root["templates"]!;

				var tem = JsonSerializer.Deserialize<List<CardTemplate>>(jsny_templates);
				lstPresets.AddRange(tem);
			}
		}
		/// <summary>
		/// Assigned only by the static constructor; the list itself is mutable and shared, so
		/// additions or removals by any caller affect all later readers.
		/// </summary>
		public static List<CardTemplate> lstPresets { get; }
	}
}
