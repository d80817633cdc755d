/*
 * Describes a sheet or roll of paper in millimetres: its size, four margins, gaps between label
 * columns and rows, orientation and rotation flags, a copy count and a count of blanks at the
 * start. Each setter raises a change notification, and each value is stored under the JSON name in
 * its attribute. ValidatePageSettings rejects settings whose printable area is too small.
 * verGercekAyari leaves this instance unchanged and returns a copy. The copy's size follows the
 * print orientation, or one label row for roll paper, and it holds how many labels of a vmLabel
 * fit across and down, counted by _KacTaneSigiyor.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Is3;
using UtilsTorrizo;
using UtilsTorrizo.Json;
using UtilsTorrizo.Serialization;
using UtilsTorrizo.Misc;
using Evletec;

namespace velleza
	{
	[OptInSerialize]
	public class vmPaper : BaseNotifyChanged
		{
		public vmPaper()
			{
			mm_boy = 297.00m;
			mm_en = 210.00m;
			mm_margin_left = 2.00m;
			mm_margin_top = 2.00m;
			mm_margin_right = 2.00m;
			mm_margin_bottom = 2.00m;
			mm_space_between_columns = 2.00m;
			mm_space_between_rows = 2.00m;
			is_landscapePrinting = false;
			is_rollpaper = false;
			is_rotateObjectsBy90Degrees = false;
			nusgaSany = 1;
			bastanBosBirakilsinKacTanesi = 0;
			arbitrary_props = new Dictionary<string, string>();
			custom_props = new Dictionary<string, string>();
			//DEMO
			custom_props.doTorrizoSet("3rdparty:example_flag", true);
			}

		private decimal _mm_en;
		[JsonPropertyName("width_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal mm_en
			{
			get => _mm_en;
			set { _mm_en = value; OnPropertyChanged(nameof(mm_en)); }
			}

		private decimal _mm_boy;
		[JsonPropertyName("height_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal mm_boy
			{
			get => _mm_boy;
			set { _mm_boy = value; OnPropertyChanged(nameof(mm_boy)); }
			}

		private decimal _mm_margin_left;
		[JsonPropertyName("margin_left_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal mm_margin_left
			{
			get => _mm_margin_left;
			set { _mm_margin_left = value; OnPropertyChanged(nameof(mm_margin_left)); }
			}

		private decimal _mm_margin_top;
		[JsonPropertyName("margin_top_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal mm_margin_top
			{
			get => _mm_margin_top;
			set { _mm_margin_top = value; OnPropertyChanged(nameof(mm_margin_top)); }
			}

		private decimal _mm_margin_right;
		[JsonPropertyName("margin_right_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal mm_margin_right
			{
			get => _mm_margin_right;
			set { _mm_margin_right = value; OnPropertyChanged(nameof(mm_margin_right)); }
			}

		private decimal _mm_margin_bottom;
		[JsonPropertyName("margin_bottom_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal mm_margin_bottom
			{
			get => _mm_margin_bottom;
			set { _mm_margin_bottom = value; OnPropertyChanged(nameof(mm_margin_bottom)); }
			}

		private decimal _mm_card_margin_right;
		[JsonPropertyName("space_between_columns_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal mm_space_between_columns
			{
			get => _mm_card_margin_right;
			set { _mm_card_margin_right = value; OnPropertyChanged(nameof(mm_space_between_columns)); }
			}

		private decimal _mm_card_margin_bottom;
		[JsonPropertyName("space_between_rows_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal mm_space_between_rows
			{
			get => _mm_card_margin_bottom;
			set { _mm_card_margin_bottom = value; OnPropertyChanged(nameof(mm_space_between_rows)); }
			}

		private bool _is_landscapePrinting;
		[JsonPropertyName("is_landscape_orientation")]
		public bool is_landscapePrinting
			{
			get => _is_landscapePrinting;
			set { _is_landscapePrinting = value; OnPropertyChanged(nameof(is_landscapePrinting)); }
			}

		private bool _is_rollpaper;
		[JsonPropertyName("is_rollpaper")]
		public bool is_rollpaper
			{
			get => _is_rollpaper;
			set { _is_rollpaper = value; OnPropertyChanged(nameof(is_rollpaper)); }
			}

		private bool _is_rotateObjectsBy90Degrees;
		[JsonPropertyName("render_rotated_by_90_degrees_clockwise")]
		public bool is_rotateObjectsBy90Degrees
			{
			get => _is_rotateObjectsBy90Degrees;
			set { _is_rotateObjectsBy90Degrees = value; OnPropertyChanged(nameof(is_rotateObjectsBy90Degrees)); }
			}

		private int _nusgaSany;
		[JsonPropertyName("number_of_copies")]
		public int nusgaSany
			{
			get => _nusgaSany;
			// Values outside 1 to 99 are ignored without a notification, so the previous value
			// stays; assigning 0 leaves the constructor's 1 in place.
			set { if (value < 1 || value > 99) return; _nusgaSany = value; OnPropertyChanged(nameof(nusgaSany)); }
			}

		private int _bastanBosBirakilsinKacTanesi;
		[JsonPropertyName("blank_count_from_start")]
		public int bastanBosBirakilsinKacTanesi
			{
			get => _bastanBosBirakilsinKacTanesi;
			// Accepts 0 to 99 only; any other value is dropped silently and the old count remains.
			set { if (value < 0 || value > 99) return; _bastanBosBirakilsinKacTanesi = value; OnPropertyChanged(nameof(bastanBosBirakilsinKacTanesi)); }
			}

	private Dictionary<string, string> _arbitrary_props;
		[JsonPropertyName("props_bag")]
		[JsonConverter(typeof(RobustStringDictionaryConverter))]
		public Dictionary<string, string> arbitrary_props { get => _arbitrary_props; set { _arbitrary_props = value; OnPropertyChanged(nameof(arbitrary_props)); } }

		private Dictionary<string, string> _custom_props;
		[JsonPropertyName("props_custom")]
		[JsonConverter(typeof(RobustStringDictionaryConverter))]
		public Dictionary<string, string> custom_props { get => _custom_props; set { _custom_props = value; OnPropertyChanged(nameof(custom_props)); } }


		/// <summary>
		/// Set by verGercekAyari on the copy it returns, and by the paper settings on their copy to
		/// show it; on any other instance it stays 0.
		/// </summary>
		[JsonIgnore]
		public int _sluj_sigiyor_enine { get; internal set; }

		/// <summary>
		/// The setter is private, and only verGercekAyari assigns it, on the copy it returns.
		/// </summary>
		[JsonIgnore]
		public int _sluj_sigiyor_boyuna { get; private set; }

		[JsonIgnore]
		public decimal _usable_width_mm
			{
			get
				{
				return mm_en - mm_margin_right - mm_margin_left;
				}
			}

		[JsonIgnore]
		public decimal _usable_height_mm
			{
			get
				{
				return mm_boy - mm_margin_top - mm_margin_bottom;
				}
			}


		public static ProcRsltTorrizo ValidatePageSettings(vmPaper bunun)
			{
			// Width must leave more than 10 mm after margins, and the result can go negative: with
			// the defaults, 210 - 2 - 2 = 206 passes, while margins of 100 each leave exactly 10
			// and fail.
			if (bunun._usable_width_mm <= 10.0m)
				return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting._SAYFAYI__SOLDAN_VEYA_SAGDAN_COK_FAZLA__KESIYOR_));

			// Roll paper skips the height check, since verGercekAyari replaces a roll's height
			// with one label row plus margins.
			if (!bunun.is_rollpaper)
				{
				if (bunun._usable_height_mm <= 10.0m)
					return ProcRsltTorrizo.fnError(HelperUi.ToYazi(enTorrizoWriting._SAYFAYI__USTTEN_VEYA_ALTTAN_COK_FAZLA__KESIYOR_));

				}
			return ProcRsltTorrizo.fnSuccess();
			}

		public vmPaper verGercekAyari(vmLabel _kimlik)
			{
			// Label size as laid out on the paper; with rotation on, width and height swap, so a
			// 50 x 30 label is counted as 30 wide and 50 high.
			decimal WidthAsContext = _kimlik.razmer_mm_en;
			decimal HeightAsContext = _kimlik.razmer_mm_boy;

			if (this.is_rotateObjectsBy90Degrees)
				{
				WidthAsContext = _kimlik.razmer_mm_boy;
				HeightAsContext = _kimlik.razmer_mm_en;
				}

			vmPaper useAsBig = UtilsTorrizo.HelperJson.DeepCopyJson(this, false);
			// Roll paper leaves with the landscape flag off, because the flag is only copied back
			// in the sheet branch below.
			useAsBig.is_landscapePrinting = false;
			if (!is_rollpaper)
				{
				// Normalize the copy to width not above height first, so the landscape flag alone
				// decides the final orientation whatever order the sizes were entered in.
				if (mm_en > mm_boy)
					{
					useAsBig.mm_en = mm_boy;
					useAsBig.mm_boy = mm_en;
					}
				useAsBig.is_landscapePrinting = is_landscapePrinting;
				if (useAsBig.is_landscapePrinting)
					{
					// A square sheet reads the same either way, so the flag is cleared instead of
					// swapping.
					if (useAsBig.mm_boy == useAsBig.mm_en)
						{
						useAsBig.is_landscapePrinting = false; // AYNI İŞİ YAPIYOR
						}
					else
						{
						// Swap to landscape: a 210 x 297 sheet becomes 297 wide and 210 high.
						decimal max_boy = useAsBig.mm_en;
						useAsBig.mm_en = useAsBig.mm_boy;
						useAsBig.mm_boy = max_boy;
						}
					}
				}
				else
				{
				// The roll's height becomes the label's laid-out height plus top and bottom
				// margins, so the usable height equals one label and exactly one row is counted.
				useAsBig.mm_boy = HeightAsContext + this.mm_margin_top + this.mm_margin_bottom;
				}

			// Counts use the copy's normalized usable area and the rotated label size, with the
			// gap for each axis taken from the copy.
			useAsBig._sluj_sigiyor_enine = _KacTaneSigiyor(useAsBig._usable_width_mm, WidthAsContext, useAsBig.mm_space_between_columns);
			useAsBig._sluj_sigiyor_boyuna = _KacTaneSigiyor(useAsBig._usable_height_mm, HeightAsContext, useAsBig.mm_space_between_rows);


			return useAsBig;
			}

		/// <summary>
		/// Returns 0 when not even one item fits. Otherwise it rounds toplam over item plus gap up,
		/// then drops one if that many items with gaps between them overflow: for 206 with 50 and
		/// 2, 4 x 52 - 2 = 206 fits, so 4; for 200 the ceiling is also 4 but 206 &gt; 200, so 3. If
		/// biri plus marginBiri is zero, the division throws.
		/// </summary>
		private static int _KacTaneSigiyor(decimal toplam, decimal biri, decimal marginBiri)
			{
			if (toplam < biri)
				return 0;
			int tane = (int)Math.Ceiling(toplam / (biri + marginBiri));
			if (tane * (biri + marginBiri) - marginBiri > toplam)
				tane--;
			// Past the first check one item always fits, so the result is at least 1 even when the
			// division gives 0, as with zero sizes.
			if (tane < 1)
				tane = 1; // yukarıda zaten iptal 
			return tane;
			}

		}
	}
