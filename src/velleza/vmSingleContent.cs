/*
 * Models one element placed on a label. Position, size and rotation are kept in millimetres and
 * degrees for JSON, and each of those setters also pushes a converted value into a JsonIgnore'd
 * projection property that notifies the matching formatted srvc_ string. IcerikTipi is a key
 * resolved through vmLabel.AllPossibleContents; together with Data_SourceType and
 * Data_LiteralOrAddress, it drives the short hint texts. Baba supplies the selection state and the
 * display unit. CopyShallow takes a snapshot before an edit, and fnRevert writes a snapshot back
 * through the same setters so projections and bindings refresh.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.Json.Serialization;
using velleza.Visual_Content;
using Is3;
using ZXing.Rendering;
using SkiaSharp;
using UtilsTorrizo;
using UtilsTorrizo.Json;
using UtilsTorrizo.Serialization;
using UtilsTorrizo.Misc;
using Evletec;

namespace velleza
	{
	[OptInSerialize]
	public class vmSingleContent : BaseNotifyChanged
		{
		/// <summary>
		/// Runs once before the type is first used and registers the code-page encodings with
		/// Encoding, which .NET does not expose beyond its built-in set otherwise.
		/// </summary>
		static vmSingleContent()
			{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			}

		/// <summary>
		/// Assignments go through the setters, so the projection properties also start from
		/// converted zero values. Data_LiteralOrAddress starts null, which the manual-source hints
		/// show with the _BOS_ marker rather than as text.
		/// </summary>
		public vmSingleContent()
			{
			coordinate_left_mm = 0.00m;
			coordinate_top_mm = 0.00m;
			size_width_mm = 0.00m;
			size_height_mm = 0.00m;
			rotation_angle = 0.00m;
			Data_SourceType = enFieldDataSource.none;
			Data_LiteralOrAddress = null;
			IsPositionAndRotationLocked = false;
			customNameOfObject = ConstantsTorrizo.Symb.BOSH;
			arbitrary_props = new Dictionary<string, string>();
			custom_props = new Dictionary<string, string>();
			//DEMO
			custom_props.doTorrizoSet("3rdparty:example_flag", true);

			script_is_visible = ConstantsTorrizo.Symb.BOSH;
			script_pre_process_data = ConstantsTorrizo.Symb.BOSH;
			}

		private decimal _coordinate_left_mm;
		[JsonPropertyName("coordinate_left_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal coordinate_left_mm
			{
			get => _coordinate_left_mm;
			// The millimetre value is stored before Koordinat_Sol is set, so the
			// srvc_coordinates_x_mm notification raised there reads the new value.
			set { _coordinate_left_mm = value; OnPropertyChanged(nameof(coordinate_left_mm)); this.Koordinat_Sol = LabelUnits.mm2dip(value); }
			}

		private decimal _coordinate_top_mm;
		[JsonPropertyName("coordinate_top_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal coordinate_top_mm
			{
			get => _coordinate_top_mm;
			set { _coordinate_top_mm = value; OnPropertyChanged(nameof(coordinate_top_mm)); this.Koordinat_Ust = LabelUnits.mm2dip(value); }
			}

		private decimal _size_width_mm;
		[JsonPropertyName("size_width_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal size_width_mm
			{
			get => _size_width_mm;
			set { _size_width_mm = value; OnPropertyChanged(nameof(size_width_mm)); this.RazmerEn_Pixelde = LabelUnits.mm2dip(value); }
			}

		private decimal _size_height_mm;
		[JsonPropertyName("size_height_mm")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal size_height_mm
			{
			get => _size_height_mm;
			set { _size_height_mm = value; OnPropertyChanged(nameof(size_height_mm)); this.RazmerBoy_Pixelde = LabelUnits.mm2dip(value); }
			}
		private string _customNameOfObject;
		[JsonPropertyName("object_name")]
		public string customNameOfObject
			{
			get => _customNameOfObject;
			set { _customNameOfObject = ExtensionsTorrizo.SafeString(value); OnPropertyChanged(nameof(customNameOfObject)); }
			}

		private decimal _rotation_angle;
		[JsonPropertyName("rotation_angle")]
		[JsonConverter(typeof(DecimalPrecision2Converter))]
		public decimal rotation_angle
			{
			get => _rotation_angle;
			// DonmeAcisi gets the converted angle, but srvc_rotation formats rotation_angle
			// itself.
			set { _rotation_angle = value; OnPropertyChanged(nameof(rotation_angle)); this.DonmeAcisi = LabelUnits.ToAvaloniaRotation(value); }
			}

		/// <summary>
		/// Key into vmLabel.AllPossibleContents; as a plain property it raises no notification, so
		/// hints that depend on RealContentType are not refreshed when it changes.
		/// </summary>
		[JsonPropertyName("content_id")]
		public string IcerikTipi { get; set; }

		[JsonPropertyName("locked_size_pos_and_rotation")]
		public bool IsPositionAndRotationLocked { get; set; }

		private enFieldDataSource _Data_SourceType;
		[JsonPropertyName("data_source_type")]
		[JsonConverter(typeof(JsonStringEnumConverter))]
		public enFieldDataSource Data_SourceType { get => _Data_SourceType; set { _Data_SourceType = value; OnPropertyChanged(nameof(Data_SourceType)); OnPropertyChanged(nameof(HintForSourceOfData)); OnPropertyChanged(nameof(HintForDataValue_ERR)); OnPropertyChanged(nameof(HintForDataValue_UI)); } }

		private string _Data_LiteralOrAddress;
		[JsonPropertyName("data_literal_or_address")]
		public string Data_LiteralOrAddress { get => _Data_LiteralOrAddress; set { _Data_LiteralOrAddress = value; OnPropertyChanged(nameof(Data_LiteralOrAddress)); OnPropertyChanged(nameof(HintForSourceOfData)); OnPropertyChanged(nameof(HintForDataValue_ERR)); OnPropertyChanged(nameof(HintForDataValue_UI)); } }

		/// <summary>
		/// Carries no JsonPropertyName, unlike its neighbours, and neither script is carried by
		/// CopyShallow or fnRevert.
		/// </summary>
		[JsonInclude]
		public string script_is_visible { get; set; }

		[JsonInclude]
		public string script_pre_process_data { get; set; }


		private Dictionary<string, string> _arbitrary_props;
		[JsonPropertyName("props_bag")]
		[JsonConverter(typeof(RobustStringDictionaryConverter))]
		public Dictionary<string, string> arbitrary_props { get => _arbitrary_props; set { _arbitrary_props = value; OnPropertyChanged(nameof(arbitrary_props)); } }

		private Dictionary<string, string> _custom_props;
		[JsonPropertyName("props_custom")]
		[JsonConverter(typeof(RobustStringDictionaryConverter))]
		public Dictionary<string, string> custom_props { get => _custom_props; set { _custom_props = value; OnPropertyChanged(nameof(custom_props)); } }



		[JsonIgnore]
		public ucVisualContentSingle ContainerBox { get; set; }

		[JsonIgnore]
		public _ContentCommon_Base RealContentType
			{
			get
				{
				// When IsVar does not report the key, vmLabel.PlaceholderContent is returned
				// instead of indexing the collection.
				if (vmLabel.AllPossibleContents.IsVar(IcerikTipi))
					return vmLabel.AllPossibleContents[IcerikTipi];
				else
					return vmLabel.PlaceholderContent;
				}
			}

		[JsonIgnore]
		public vmLabel Baba { get; set; }

		[JsonIgnore]
		public bool IsSelected
			{
			get
				{
				// Reference equality with the parent's seciliTekIcerik, and false without a
				// parent. The setter ignores its value and only raises the notification, so any
				// assignment makes bindings re-read after the selection moves.
				return this == this.Baba?.seciliTekIcerik;
				}
			set
				{
				OnPropertyChanged(nameof(IsSelected));
				}
			}


		[JsonIgnore]
		public string HintForSourceOfData
			{
			get
				{
				// Only content types that accept data get a symbol; every other case, including an
				// unmatched source type, yields ConstantsTorrizo.Symb.BOSH.
				if (this.RealContentType.IsData_AnyTypeSupported)
					{
					if (this.Data_SourceType == enFieldDataSource.none)
						return "?";
					if (this.Data_SourceType == enFieldDataSource.row)
						return "∞";
					if (this.Data_SourceType == enFieldDataSource.manual)
						return "...";
					}

				return ConstantsTorrizo.Symb.BOSH;
				}

			}

		[JsonIgnore]
		public string HintForDataValue_UI
			{
			get
				{
				string forErr = ConstantsTorrizo.Symb.BOSH;
				if (!this.RealContentType.IsData_AnyTypeSupported)
					{
					return ConstantsTorrizo.Symb.BOSH;
					}

				if (this.Data_SourceType == enFieldDataSource.none)
					{
					forErr = HelperUi.inAngleBrackets(enTorrizoWriting._YOK_);
					}
				else if (this.Data_SourceType == enFieldDataSource.row)
					{
					// The _AKTIF_SATIR_ text in curly brackets is the default; a non-empty address
					// replaces it with HelperUi.fnBindingIndicator of that address.
					string forErr2 = HelperUi.ToYazi(enTorrizoWriting._AKTIF_SATIR_).inCurlyBrackets();
					if (!Data_LiteralOrAddress.isBosh(true))
						forErr2 = HelperUi.fnBindingIndicator(Data_LiteralOrAddress);
					forErr = forErr2;

					}
				else if (this.Data_SourceType == enFieldDataSource.manual)
					{
					forErr = ConstantsTorrizo.Symb.BOSH;
					// A null literal shows the _BOS_ marker, Content_ImageStatic shows the
					// _RESIM___DIZINI___ text instead of its literal, and other literals are cut
					// to 15 characters, so a 20-character value shows its first 15.
					if (this.Data_LiteralOrAddress == null)
						{
						forErr += HelperUi.ToYazi(enTorrizoWriting._BOS_).inAngleBrackets();
						}
					else if (this.RealContentType.GetType() == typeof(Content_ImageStatic))
						{
						forErr = HelperUi.ToYazi(enTorrizoWriting._RESIM___DIZINI___);
						}
					else
						{
						forErr += this.Data_LiteralOrAddress;
						if (forErr.Length > 15)
							forErr = forErr.Substring(0, 15);
						}
					}

				return forErr;
				}
			}

		/// <summary>
		/// If there are any problems with the configuration of the object, it should be shown here.
		/// </summary>
		[JsonIgnore]
		public string HintForDataValue_ERR
			{
			get
				{
				string forErr = ConstantsTorrizo.Symb.BOSH;
				if (!this.RealContentType.IsData_AnyTypeSupported)
					{
					return ConstantsTorrizo.Symb.BOSH;
					}

				if (this.Data_SourceType == enFieldDataSource.none)
					{
					forErr = HelperUi.inAngleBrackets(enTorrizoWriting._YOK_);
					}
				else if (this.Data_SourceType == enFieldDataSource.row)
					{
					(HelperUi.Anx_CLN(enTorrizoWriting.ERR_content_defines_active_csv_line_as_data_source) + HelperUi.ToYazi(enTorrizoWriting._AKTIF_SATIR_).inCurlyBrackets()).ToString();
					string temp2 = Data_LiteralOrAddress.SafeString();
					if (temp2 != ConstantsTorrizo.Symb.BOSH)
						(HelperUi.Anx_CLN(enTorrizoWriting.ERR_content_defines_active_csv_line_as_data_source) + temp2.SafeString().inCurlyBrackets()).ToString();
					}
				else if (this.Data_SourceType == enFieldDataSource.manual)
					{
					// Here the 15-character cut also counts the prefix from Anx_CLN, so with a
					// 10-character prefix only the first 5 characters of the literal remain.
					forErr = HelperUi.Anx_CLN(enTorrizoWriting.ERR_content_defines_manual_value_as_data_source);
					if (this.Data_LiteralOrAddress == null)
						{
						forErr += HelperUi.ToYazi(enTorrizoWriting._BOS_).inAngleBrackets();
						}
					else if (this.RealContentType.GetType() == typeof(Content_ImageStatic))
						{
						// For Content_ImageStatic the prefix is replaced, not extended.
						forErr = HelperUi.ToYazi(enTorrizoWriting._RESIM___DIZINI___);
						}
					else
						{
						forErr += this.Data_LiteralOrAddress;
						if (forErr.Length > 15)
							forErr = forErr.Substring(0, 15);
						}
					}

				return forErr;
				}
			}






		//VISUAL STUFF BETWEEN XAML AND HERE

		[JsonIgnore]
		public enSizeUnit srvc_unit
			{
			get
				{
				// Without a parent, sizes display in millimetres.
				if (this.Baba == null)
					return enSizeUnit.millimeters;
				else
					return this.Baba.display_size_unit;
				}
			// The assigned value is discarded, and the unit is always read from Baba. Setting it
			// refreshes the four size and coordinate strings but not srvc_rotation, which uses no
			// unit.
			set
				{
				//hiçbiri gerçekten değişmez; tek işi buraya başka prop bağlamış olanların haberdar olması
				OnPropertyChanged(nameof(srvc_unit));
				OnPropertyChanged(nameof(srvc_size_width_mm));
				OnPropertyChanged(nameof(srvc_size_height_mm));
				OnPropertyChanged(nameof(srvc_coordinates_x_mm));
				OnPropertyChanged(nameof(srvc_coordinates_y_mm));
				}
			}


		/// <summary>
		/// Not serialized and not copied by CopyShallow, so a snapshot or a reloaded element starts
		/// with it false.
		/// </summary>
		[JsonIgnore]
		public bool srvc_do_skip_for_data_evaluation_and_render
			{
			get;
			set;
			}

		[JsonIgnore]
		private decimal _srvc_projection_pos_left;
		[JsonIgnore]
		public decimal Koordinat_Sol
			{
			get => _srvc_projection_pos_left;
			// Written from coordinate_left_mm; setting it directly does not change the millimetre
			// value, and the srvc_ string it notifies still formats coordinate_left_mm.
			set
				{
				_srvc_projection_pos_left = value;
				OnPropertyChanged(nameof(Koordinat_Sol));
				OnPropertyChanged(nameof(srvc_coordinates_x_mm));
				}
			}

		[JsonIgnore]
		private decimal _srvc_projection_pos_top;

		[JsonIgnore]
		public decimal Koordinat_Ust
			{
			get => _srvc_projection_pos_top;
			set
				{
				_srvc_projection_pos_top = value;
				OnPropertyChanged(nameof(Koordinat_Ust));
				OnPropertyChanged(nameof(srvc_coordinates_y_mm));
				}
			}
		[JsonIgnore]
		private decimal _srvc_projection_width;

		[JsonIgnore]
		public decimal RazmerEn_Pixelde
			{
			get => _srvc_projection_width;
			set
				{
				_srvc_projection_width = value;
				OnPropertyChanged(nameof(RazmerEn_Pixelde));
				OnPropertyChanged(nameof(srvc_size_width_mm));
				}
			}
		[JsonIgnore]
		private decimal _srvc_projection_height;

		[JsonIgnore]
		public decimal RazmerBoy_Pixelde
			{
			get => _srvc_projection_height;
			set
				{
				_srvc_projection_height = value;
				OnPropertyChanged(nameof(RazmerBoy_Pixelde));
				OnPropertyChanged(nameof(srvc_size_height_mm));
				}
			}

		[JsonIgnore]
		private decimal _srvc_projection_angle_rotation;

		[JsonIgnore]
		public decimal DonmeAcisi
			{
			get => _srvc_projection_angle_rotation;
			set
				{
				_srvc_projection_angle_rotation = value;
				OnPropertyChanged(nameof(DonmeAcisi));
				OnPropertyChanged(nameof(srvc_rotation));
				}
			}

		[JsonIgnore]
		public string srvc_size_width_mm
			{
			get
				{
				// Converts the millimetre size to the parent's display unit before formatting, so
				// the same element reads differently as Baba.display_size_unit changes.
				return HelperUi.fnFormatUnitDimension(LabelUnits.mm2unit(this.size_width_mm, this.srvc_unit), this.srvc_unit);
				}
			}

		[JsonIgnore]
		public string srvc_size_height_mm
			{
			get
				{
				return HelperUi.fnFormatUnitDimension(LabelUnits.mm2unit(this.size_height_mm, this.srvc_unit), this.srvc_unit);
				}
			}

		[JsonIgnore]
		public string srvc_coordinates_x_mm
			{
			get
				{
				return HelperUi.fnFormatUnitDimension(LabelUnits.mm2unit(this.coordinate_left_mm, this.srvc_unit), this.srvc_unit);
				}
			}

		[JsonIgnore]
		public string srvc_coordinates_y_mm
			{
			get
				{
				return HelperUi.fnFormatUnitDimension(LabelUnits.mm2unit(this.coordinate_top_mm, this.srvc_unit), this.srvc_unit);
				}
			}

		[JsonIgnore]
		public string srvc_rotation
			{
			get
				{
				// Formatted without a unit, then the degree sign is appended.
				return HelperUi.fnFormatUnitDimension(this.rotation_angle, enSizeUnit.no_unit) + "°";
				}
			}


		/// <summary>
		/// Copies the persisted fields into a new instance; dictionaries get new instances, but
		/// only when the source has entries, otherwise the constructor's defaults stay. Parent and
		/// script fields are not copied; the container is, so an undo step knows its element.
		/// </summary>
		public vmSingleContent CopyShallow()
			{
			// The new instance starts from constructor defaults, and each assignment goes through
			// its setter, so the copy's projection values are recomputed from its own millimetres.
			vmSingleContent tempore = new vmSingleContent();
			tempore.coordinate_left_mm = this.coordinate_left_mm;
			tempore.coordinate_top_mm = this.coordinate_top_mm;
			tempore.size_width_mm = this.size_width_mm;
			tempore.size_height_mm = this.size_height_mm;
			tempore.customNameOfObject = this.customNameOfObject;
			tempore.rotation_angle = this.rotation_angle;
			tempore.IcerikTipi = this.IcerikTipi;
			tempore.ContainerBox = this.ContainerBox;
			tempore.IsPositionAndRotationLocked = this.IsPositionAndRotationLocked;
			tempore.Data_SourceType = this.Data_SourceType;
			tempore.Data_LiteralOrAddress = this.Data_LiteralOrAddress;
			// The string dictionaries are copied entry by entry into new instances, so later edits
			// to this element's bags do not reach the snapshot.
			if (this.arbitrary_props.isVarElemanBunda())
				tempore.arbitrary_props = new Dictionary<string, string>(this.arbitrary_props);
			if (this.custom_props.isVarElemanBunda())
				tempore.custom_props = new Dictionary<string, string>(this.custom_props);
			return tempore;
			}

		public void fnRevert(vmSingleContent memento, I_VisualContentHolder holder)
			{
			// Each assignment goes through the setters, raising notifications and recomputing
			// projections as an edit would. Baba, ContainerBox and the script fields are left as
			// they are.
			this.coordinate_left_mm = memento.coordinate_left_mm;
			this.coordinate_top_mm = memento.coordinate_top_mm;
			this.size_width_mm = memento.size_width_mm;
			this.size_height_mm = memento.size_height_mm;
			this.customNameOfObject = memento.customNameOfObject;
			this.rotation_angle = memento.rotation_angle;
			this.IcerikTipi = memento.IcerikTipi;
			this.IsPositionAndRotationLocked = memento.IsPositionAndRotationLocked;
			this.Data_SourceType = memento.Data_SourceType;
			this.Data_LiteralOrAddress = memento.Data_LiteralOrAddress;
			// New dictionaries leave the memento untouched, so it can be applied again; the
			// memento's bags must not be null, as the Dictionary copy constructor throws on null.
			this.arbitrary_props = new Dictionary<string, string>(memento.arbitrary_props);
			this.custom_props = new Dictionary<string, string>(memento.custom_props);
			// Runs last, after IcerikTipi is restored, so RealContentType resolves to the restored
			// content type before it applies its properties with holder.
			this.RealContentType.doSetProperties(this, holder, null);
			}
		}
	}
