/*
 * Holds app-wide UI, invoice and print settings in one shared object, reached mainly through the
 * lazily created Instance. Nearly every property raises change notification through the _TemelObje
 * base so bound views refresh. Json.NET is in opt-in mode here, so only members marked
 * JsonProperty take part in Json serialization. fn_sluj_doSerialize writes Instance as YAX text to
 * Yollar.yol_GUI_Genel. fn_sluj_do_Deserialize reads that file back, copies it onto the existing
 * Instance through OrtElz.fnCopyFrom_HavingJsonPropertyAttrib, and then resets the UI language.
 * The screen width and height setters keep the derived layout flags in step and raise
 * MainScreenSizeChanged.
 */
using Is3.Dil;
using Obnero.Ortak;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Controls = Avalonia.Controls;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;

namespace Is3.Islemler
{
	/// <summary>
	/// This is shared between all components
	/// </summary>
	[YAXLib.Attributes.YAXSerializableType(FieldsToSerialize = YAXLib.Enums.YAXSerializationFields.PublicPropertiesOnly)]
	[Newtonsoft.Json.JsonObject(MemberSerialization =Newtonsoft.Json.MemberSerialization.OptIn)]
	public class OrtElzNonStatic : _TemelObje
	{
		/// <summary>
		/// Backing field for DokunmatikButtonFontSize in the _print_ region. Its default of 12 is
		/// the lowest value that property's setter accepts.
		/// </summary>
		private double _DokunmatikButtonFontSize = 12;
		public long printTo { get => _printTo; set { _printTo = value; OnPropertyChanged(nameof(printTo)); } }
		/// <summary>
		/// Stores the raw numeric value of an _enPrintTo member. The default,
		/// GetFromTerminalSettings, tells fn_sluj_print_to to decide from terminal permissions. The
		/// setter does no validation, and any other stored number is cast straight back to
		/// _enPrintTo.
		/// </summary>
		private long _printTo = YrdStrFormat.Degeri(_enPrintTo.GetFromTerminalSettings);

		#region _count_
		/// <summary>
		/// Invoice (Fat) and cash (Kasa) counters. Their setters store any int with no bounds check
		/// and always raise a notification, even when the value is unchanged.
		/// </summary>
		private int _Count_Fat_Garalama, _Count_Fat_Bekleyen, _Count_Kasa_Garalama, _Count_Kasa_Bekleyen;
		public int Count_Fat_Garalama { get => _Count_Fat_Garalama; set { _Count_Fat_Garalama = value; OnPropertyChanged(nameof(Count_Fat_Garalama)); } }
		public int Count_Fat_Bekleyen { get => _Count_Fat_Bekleyen; set { _Count_Fat_Bekleyen = value; OnPropertyChanged(nameof(Count_Fat_Bekleyen)); } }
		public int Count_Kasa_Garalama { get => _Count_Kasa_Garalama; set { _Count_Kasa_Garalama = value; OnPropertyChanged(nameof(Count_Kasa_Garalama)); } }
		public int Count_Kasa_Bekleyen { get => _Count_Kasa_Bekleyen; set { _Count_Kasa_Bekleyen = value; OnPropertyChanged(nameof(Count_Kasa_Bekleyen)); } }



		/// <summary>
		/// Last Idle Invoice Id
		/// </summary>
		public string IdOf_LastDraftInvc { get => _IdOf_LastDraftInvc; set { _IdOf_LastDraftInvc = value; OnPropertyChanged(nameof(IdOf_LastDraftInvc)); } }
		/// <summary>
		/// Starts as OrtElz.CouchNoId. There is no JsonProperty, so Json.NET skips this value under
		/// opt-in serialization.
		/// </summary>
		string _IdOf_LastDraftInvc = OrtElz.CouchNoId;
		#endregion _count_

		#region _invoice_
		/// <summary>
		/// Backing field for FontSize_FaturaLineItems, whose property is declared in the _print_
		/// region.
		/// </summary>
		private double _FontSize_FaturaLineItems = 12;
		/// <summary>
		/// The JsonProperty string, not the C# name, is the key Json.NET reads and writes. Renaming
		/// the property stays compatible with saved Json only while this string is kept. The setter
		/// also raises DokunmatikTextEni because that value is derived from this one.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Touch_Button_Width")]
		[YAXLib.Attributes.YAXSerializableField]
		public double DokunmatikButton_Eni { get => _DokunmatikButton_Eni; set { _DokunmatikButton_Eni = value; OnPropertyChanged(nameof(DokunmatikButton_Eni)); OnPropertyChanged(nameof(DokunmatikTextEni)); } }

		/// <summary>
		/// Derived text width, 10 less than the button width: a width of 100 gives 90. Nothing
		/// stops the result from dropping below zero when the width is under 10.
		/// </summary>
		public double DokunmatikTextEni => DokunmatikButton_Eni - 10;
		private double _DokunmatikButton_Eni = 100;

		[Newtonsoft.Json.JsonProperty("Touch_Button_Height")]
		[YAXLib.Attributes.YAXSerializableField]
		public double DokunmatikButton_Boyu { get => _DokunmatikButton_Boyu; set { _DokunmatikButton_Boyu = value; OnPropertyChanged(nameof(DokunmatikButton_Boyu)); } }
		private double _DokunmatikButton_Boyu = 80;

		[Newtonsoft.Json.JsonProperty("InvoiceButton_WidthHeight")]
		[YAXLib.Attributes.YAXSerializableField]
		public double FaturaButton_EnBoy { get => _FaturaButton_EnBoy; set { _FaturaButton_EnBoy = value; OnPropertyChanged(nameof(FaturaButton_EnBoy)); } }
		private double _FaturaButton_EnBoy = 60;

		[Newtonsoft.Json.JsonProperty("Touch_General_Width")]
		[YAXLib.Attributes.YAXSerializableField]
		public double TouchGenelEn { get => _TouchGenelEn; set { _TouchGenelEn = value; OnPropertyChanged(nameof(TouchGenelEn)); } }
		private double _TouchGenelEn = 280;

		[Newtonsoft.Json.JsonProperty("Touch_General_Height")]
		[YAXLib.Attributes.YAXSerializableField]
		public double TouchOzlerBoy { get => _TouchOzlerBoy; set { _TouchOzlerBoy = value; OnPropertyChanged(nameof(TouchOzlerBoy)); } }
		private double _TouchOzlerBoy = 200;


		[Newtonsoft.Json.JsonProperty("InvoiceAddButton_WidthHeight")]
		[YAXLib.Attributes.YAXSerializableField]
		public double FaturaButtonEkle_EnBoy { get => _FaturaButtonEkle_EnBoy; set { _FaturaButtonEkle_EnBoy = value; OnPropertyChanged(nameof(FaturaButtonEkle_EnBoy)); } }
		private double _FaturaButtonEkle_EnBoy = 60;

		/// <summary>
		/// With YAXErrorIfMissed set to Ignore, a settings file that lacks this element still loads
		/// without raising an error.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("GroupInvoice_Print_TryFitSinglePageHorizontal")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool ToparFaktura_FitToSinglePage_Horizontal { get => _ToparFaktura_FitToSinglePage_Horizontal; set { _ToparFaktura_FitToSinglePage_Horizontal = value; OnPropertyChanged(nameof(ToparFaktura_FitToSinglePage_Horizontal)); } }
		private bool _ToparFaktura_FitToSinglePage_Horizontal = true;

		[Newtonsoft.Json.JsonProperty("GroupInvoice_Print_TryFitSinglePageVertical")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool ToparFaktura_FitToSinglePage_Vertical { get => _ToparFaktura_FitToSinglePage_Vertical; set { _ToparFaktura_FitToSinglePage_Vertical = value; OnPropertyChanged(nameof(ToparFaktura_FitToSinglePage_Vertical)); } }
		private bool _ToparFaktura_FitToSinglePage_Vertical = true;

		[Newtonsoft.Json.JsonProperty("GroupInvoice_Export_AutoFitColumns")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool ToparFaktura_Export_AutoFitColumns { get => _ToparFaktura_Export_AutoFitColumns; set { _ToparFaktura_Export_AutoFitColumns = value; OnPropertyChanged(nameof(ToparFaktura_Export_AutoFitColumns)); } }
		private bool _ToparFaktura_Export_AutoFitColumns = false;



		/// <summary>
		/// Plain auto-properties like this one raise no change notification, so bound views will
		/// not see later assignments. The constructor sets this to false after the initializer
		/// runs.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Notify_TuckedAwayInvoice")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool HaberVer_Faktura_Bekleyen { get; set; } = false;

		/// <summary>
		/// The initializer sets true, but the constructor runs afterwards and assigns false, so a
		/// new instance starts with false.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Notify_DraftInvoice")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool HaberVer_Faktura_Garalama { get; set; } = true;

		[Newtonsoft.Json.JsonProperty("Notify_PrepareTheProduct")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool HaberVer_UrunHazirlaHakkinda { get; set; } = true;

		/// <summary>
		/// The setter accepts only -1 through 3. For example, 5 or -2 is dropped silently: the old
		/// value stays and no notification is raised.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("GroupInvoice_Print_MeasureNameCharacterCount")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 3)]
		public long ToparFaktura_PrintdeOlceginHarpSany
		{
			get => _ToparFaktura_PrintdeOlceginHarpSany;
			set {
				// This early return also applies during deserialization, so an out-of-range value
				// in a file leaves the current value in place.
				if (value < -1 || value > 3)
					return;

				_ToparFaktura_PrintdeOlceginHarpSany = value;
				OnPropertyChanged(nameof(ToparFaktura_PrintdeOlceginHarpSany));
			}
		}
		long _ToparFaktura_PrintdeOlceginHarpSany = 3;

		[Newtonsoft.Json.JsonProperty("GroupInvoice_IsVisibleCurrencyName")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = true)]
		public bool ToparFaktura_ParaAdiGorunsun { get => _ToparFaktura_ParaAdiGorunsun; set { _ToparFaktura_ParaAdiGorunsun = value; OnPropertyChanged(nameof(ToparFaktura_ParaAdiGorunsun)); } }
		private bool _ToparFaktura_ParaAdiGorunsun = true;

		[Newtonsoft.Json.JsonProperty("GroupInvoice_Print_DoPrintCustomerInvoices")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = true)]
		public bool isToparPrint_AyriMustFatlari { get => _isToparPrint_AyriMustFatlari; set { _isToparPrint_AyriMustFatlari = value; OnPropertyChanged(nameof(isToparPrint_AyriMustFatlari)); } }
		bool _isToparPrint_AyriMustFatlari = true;

		[Newtonsoft.Json.JsonProperty("GroupInvoice_Print_DoPrint_v2011_Invoice")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = true)]
		public bool isToparPrint_Is211_ToparFaktura { get => _isToparPrint_Is211_ToparFaktura; set { _isToparPrint_Is211_ToparFaktura = value; OnPropertyChanged(nameof(isToparPrint_Is211_ToparFaktura)); } }
		bool _isToparPrint_Is211_ToparFaktura = true;

		[Newtonsoft.Json.JsonProperty("GroupInvoice_Print_DoPrintCustomerGroupInvoice")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool isToparPrint_Must_ToparFaktura { get => _isToparPrint_Must_ToparFaktura; set { _isToparPrint_Must_ToparFaktura = value; OnPropertyChanged(nameof(isToparPrint_Must_ToparFaktura)); } }
		bool _isToparPrint_Must_ToparFaktura = false;

		[Newtonsoft.Json.JsonProperty("GroupInvoice_Print_DoPrintProductGroupInvoice")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool isToparPrint_Haryt_ToparFaktura { get => _isToparPrint_Haryt_ToparFaktura; set { _isToparPrint_Haryt_ToparFaktura = value; OnPropertyChanged(nameof(isToparPrint_Haryt_ToparFaktura)); } }
		bool _isToparPrint_Haryt_ToparFaktura = false;



		/// <summary>
		/// Auto-property with no change notification. The constructor resets it to 0.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Invoice_ProductSearch_ByCode")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public long FakturaAdaty_IsUrunAutoBoxKodunaGore { get; set; } = 0;



		/// <summary>
		/// Backing behaviour follows the same pattern as the other persisted flags: store, then
		/// notify.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("PriceTag_ConvertToImageBeforePrinting")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = false)]
		public bool kimlik_convertToImageBeforePrinting { get => _kimlik_convertToImageBeforePrinting; set { _kimlik_convertToImageBeforePrinting = value; OnPropertyChanged(nameof(kimlik_convertToImageBeforePrinting)); } }
		private bool _kimlik_convertToImageBeforePrinting = false;


		/// <summary>
		/// This property and the two after it have no JsonProperty, so Json.NET opt-in
		/// serialization leaves them out.
		/// </summary>
		public bool FakturaUmumy_PromoOtomatikVerilsin { get => _FakturaUmumy_PromoOtomatikVerilsin; set { _FakturaUmumy_PromoOtomatikVerilsin = value; OnPropertyChanged(nameof(FakturaUmumy_PromoOtomatikVerilsin)); } }
		bool _FakturaUmumy_PromoOtomatikVerilsin = true;
		public bool FakturaUmumy_IsExpandedConversionRateWalyuta { get => _FakturaUmumy_IsExpandedConversionRateWalyuta; set { _FakturaUmumy_IsExpandedConversionRateWalyuta = value; OnPropertyChanged(nameof(FakturaUmumy_IsExpandedConversionRateWalyuta)); } }
		bool _FakturaUmumy_IsExpandedConversionRateWalyuta = false;
		/// <summary>
		/// Auto-property, so assignments raise no notification. The constructor reassigns true.
		/// </summary>
		public bool FakturaUmumy_isFiyatTipeVeMusteriyeGoreDegissin
		{
			get;
			set;
		} = true;




		/// <summary>
		/// Default is the numeric value of enAgentTipi.Musteri, produced by YrdStrFormat.Degeri.
		/// </summary>
		public long FakturaAdaty_MustAutoBoxNeyeGore { get => _FakturaAdaty_MustAutoBoxNeyeGore; set { _FakturaAdaty_MustAutoBoxNeyeGore = value; OnPropertyChanged(nameof(FakturaAdaty_MustAutoBoxNeyeGore)); } }
		long _FakturaAdaty_MustAutoBoxNeyeGore = YrdStrFormat.Degeri(enAgentTipi.Musteri);

		/// <summary>
		/// The incoming value passes through SafeString before it is stored.
		/// </summary>
		public string ExcelTemplateForSaleInvoice { get => _ExcelTemplateForSaleInvoice; set { _ExcelTemplateForSaleInvoice = value.SafeString(); OnPropertyChanged(nameof(ExcelTemplateForSaleInvoice)); } }
		string _ExcelTemplateForSaleInvoice = OrtElz.BOSH;
		#endregion _invoice_


		#region _print_
		[Newtonsoft.Json.JsonProperty("FontSize_Invoice_LineItems")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 12.0)]
		public double FontSize_FaturaLineItems { get => _FontSize_FaturaLineItems; set { _FontSize_FaturaLineItems = value; OnPropertyChanged(nameof(FontSize_FaturaLineItems)); } }

		/// <summary>
		/// Only values from 12 through 72 inclusive are accepted. For example, 10 or 80 is ignored
		/// with no notification, leaving the previous size.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("FontSize_TouchButtons")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 12.0)]
		public double DokunmatikButtonFontSize { get => _DokunmatikButtonFontSize; set { if (value < 12 || value > 72) return; _DokunmatikButtonFontSize = value; OnPropertyChanged(nameof(DokunmatikButtonFontSize)); } }

		/// <summary>
		/// Copy counts for the two group-invoice print modes. Any long is accepted, including zero
		/// or negative values.
		/// </summary>
		public long ToparFaktura_SayisiPrint_Ayri { get => _ToparFaktura_SayisiPrint_Ayri; set { _ToparFaktura_SayisiPrint_Ayri = value; OnPropertyChanged(nameof(ToparFaktura_SayisiPrint_Ayri)); } }
		long _ToparFaktura_SayisiPrint_Ayri = 1;
		public long ToparFaktura_SayisiPrint_Grup { get => _ToparFaktura_SayisiPrint_Grup; set { _ToparFaktura_SayisiPrint_Grup = value; OnPropertyChanged(nameof(ToparFaktura_SayisiPrint_Grup)); } }
		long _ToparFaktura_SayisiPrint_Grup = 1;


		/// <summary>
		/// Stored as the numeric value of an _enPrintOrientation member, with AsIs as the default.
		/// </summary>
		public long ToparFaktura_2011_PrintOrientation { get => _ToparFaktura_2011_PrintOrientation; set { _ToparFaktura_2011_PrintOrientation = value; OnPropertyChanged(nameof(ToparFaktura_2011_PrintOrientation)); } }
		long _ToparFaktura_2011_PrintOrientation = YrdStrFormat.Degeri(_enPrintOrientation.AsIs);

		/// <summary>
		/// Resolves the effective print target. An explicit printTo value is returned as is. For
		/// GetFromTerminalSettings, the current terminal's permission is checked first: the invoice
		/// permission when isAyarForFatura is true, otherwise the cash permission. If that
		/// permission is set, the result is ReceiptPrinter; failing that, a mobile app also gets
		/// ReceiptPrinter, and anything else gets StandartWindowsPrinter. Example: on desktop,
		/// invoice printing with the permission off gives StandartWindowsPrinter.
		/// </summary>
		public _enPrintTo fn_sluj_print_to(bool isAyarForFatura)
		{
			// This branch reads OrtElz.terminalCur, so a terminal must be loaded before this path
			// runs.
			if (printTo == YrdStrFormat.Degeri(_enPrintTo.GetFromTerminalSettings))
			{
				if (isAyarForFatura)
				{
					if (OrtElz.terminalCur.izinler_Fatura.baska_FaturaCekPrinterdenCiksin)
						return _enPrintTo.ReceiptPrinter;
				}
				else
				{
					if (OrtElz.terminalCur.izinler_Kasa.baska_MakbuzCekPrinterdenCiksin)
						return _enPrintTo.ReceiptPrinter;
				}

				if (OrtElz.isMobileApp)
					return _enPrintTo.ReceiptPrinter;

				return _enPrintTo.StandartWindowsPrinter;
			}

			return (_enPrintTo)printTo;
		}
		#endregion _print_


		#region _other_
		/// <summary>
		/// Heading sizes step down from 28 to 14, and FontSize_Heading0 is the base for the
		/// FontSize_Large* helpers below.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("FontSize_Heading0")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 28.0)]
		public double FontSize_Heading0 { get => _FontSize_Heading0; set { _FontSize_Heading0 = value; OnPropertyChanged(nameof(FontSize_Heading0)); } }
		private double _FontSize_Heading0 = 28;

		[Newtonsoft.Json.JsonProperty("FontSize_Heading1")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 24.0)]
		public double FontSize_Heading1 { get => _FontSize_Heading1; set { _FontSize_Heading1 = value; OnPropertyChanged(nameof(FontSize_Heading1)); } }
		private double _FontSize_Heading1 = 24;

		[Newtonsoft.Json.JsonProperty("FontSize_Heading2")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 18.0)]
		public double FontSize_Heading2 { get => _FontSize_Heading2; set { _FontSize_Heading2 = value; OnPropertyChanged(nameof(FontSize_Heading2)); } }
		private double _FontSize_Heading2 = 18;

		[Newtonsoft.Json.JsonProperty("FontSize_Heading3")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 16.0)]
		public double FontSize_Heading3 { get => _FontSize_Heading3; set { _FontSize_Heading3 = value; OnPropertyChanged(nameof(FontSize_Heading3)); } }
		private double _FontSize_Heading3 = 16;

		[Newtonsoft.Json.JsonProperty("FontSize_Heading4")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 14.0)]
		public double FontSize_Heading4 { get => _FontSize_Heading4; set { _FontSize_Heading4 = value; OnPropertyChanged(nameof(FontSize_Heading4)); } }
		private double _FontSize_Heading4 = 14;

		[Newtonsoft.Json.JsonProperty("FontSize_NormalText")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = 12.0)]
		public double FontSize_NormalText { get => _FontSize_NormalText; set { _FontSize_NormalText = value; OnPropertyChanged(nameof(FontSize_NormalText)); } }
		private double _FontSize_NormalText = 12;

		//not for JSon but helper
		public double FontSize_Large30 => FontSize_Heading0 + 2;
		/// <summary>
		/// The Large helpers are offsets from FontSize_Heading0: with 28, Large32 gives 32 and
		/// Large48 gives 48. The Heading0 setter raises only its own name, so bindings on these
		/// helpers are not told when it changes.
		/// </summary>
		public double FontSize_Large32 => FontSize_Heading0 + 4;
		public double FontSize_Large36 => FontSize_Heading0 + 8;
		public double FontSize_Large40 => FontSize_Heading0 + 12;
		public double FontSize_Large48 => FontSize_Heading0 + 20;
		/// <summary>
		/// Two below the normal text size: 12 gives 10.
		/// </summary>
		public double FontSize_Small10 => FontSize_NormalText - 2;
		/// <summary>
		/// Fixed icon sizes that do not follow any setting.
		/// </summary>
		public double FontSize_MenuFontIcon_Large => 30;
		public double FontSize_MenuFontIcon_Large2 => 20;
		public double FontSize_MenuFontIcon_Small => 18;

		/// <summary>
		/// Null means no offset is stored. The constructor sets this to null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("UTC_Offset_InMinutes")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = null)]
		public int? utcOffsetInMinutes { get; set; }

		#region _visible_stuff_






		//always use [SonkyWaka = ]
		public string SonkyWaka
		{
			// Returns the formatted text stored by the setter, not the raw value that was
			// assigned.
			get => _SonkyWaka;
			set
			{
				// Stores a composite string built by klYazi.Anx from the localized other_sonkyWaka
				// label and the value after SafeString.
				_SonkyWaka = klYazi.Anx(klYazi.Anx_CLN(enYazilar.other_sonkyWaka), value.SafeString());
				OnPropertyChanged(nameof(SonkyWaka));

				// Every assignment turns the animation flag on and starts a fire-and-forget task.
				// That task awaits vmBase._fnAzajykGarash(1000) and then clears the flag from a
				// pool thread. Two assignments close together each start their own task, and the
				// earlier task clears the flag first.
				sluj_isActiveWakaBoldyAnimation = true;
				Task.Run(async () => { await vmBase._fnAzajykGarash(1000); sluj_isActiveWakaBoldyAnimation = false; }).ConfigureAwait(false);
			}
		}
		private string _SonkyWaka = OrtElz.BOSH;


		public string AppBusyContent { get => _AppBusyContent; set { _AppBusyContent = value; OnPropertyChanged(nameof(AppBusyContent)); } }
		private string _AppBusyContent = OrtElz.BOSH;

		/// <summary>
		/// App-wide busy flag with no JsonProperty, so it is kept in memory only. It pairs with
		/// AppBusyContent for the busy text.
		/// </summary>
		public bool IsAppBusy { get => _IsAppBusy; set { _IsAppBusy = value; OnPropertyChanged(nameof(IsAppBusy)); } }
		private bool _IsAppBusy;

		public double splitViewPaneWidth { get => _splitViewPaneWidth; set { _splitViewPaneWidth = value; OnPropertyChanged(nameof(splitViewPaneWidth)); } }
		private double _splitViewPaneWidth = 340;

		public double GenericColumnMinWidth { get => _GenericColumnMinWidth; set { _GenericColumnMinWidth = value; OnPropertyChanged(nameof(GenericColumnMinWidth)); } }
		private double _GenericColumnMinWidth = 300;

		public double GenericColumnFullWidth { get => _GenericColumnFullWidth; set { _GenericColumnFullWidth = value; OnPropertyChanged(nameof(GenericColumnFullWidth)); } }
		private double _GenericColumnFullWidth = 400;

		public bool isVisibleLanguageMenu { get => _isVisibleLanguageMenu; set { _isVisibleLanguageMenu = value; OnPropertyChanged(nameof(isVisibleLanguageMenu)); } }
		private bool _isVisibleLanguageMenu = true;
		#endregion _visible_stuff_



		/// <summary>
		/// Persisted UI language. fn_sluj_do_Deserialize overwrites it after loading with the
		/// current or fallback language, so a value read from file does not survive that call.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("UI_Language")]
		[YAXLib.Attributes.YAXSerializableField]
		[YAXLib.Attributes.YAXErrorIfMissed(YAXLib.Enums.YAXExceptionTypes.Ignore, DefaultValue = null)]
		public string slujUIlanguage
		{
			get
			{
				return _uiLanguage;
			}
			set
			{
				_uiLanguage = value;
				OnPropertyChanged(nameof(slujUIlanguage));
			}
		}
		private string _uiLanguage;

		/// <summary>
		/// Notifies only on a real change. It then also raises the two derived narrow/wide flags,
		/// which are computed from this value.
		/// </summary>
		public enScreenSize currentScreen
		{
			get => _currentScreen;
			set
			{
				if (value != _currentScreen)
				{
					_currentScreen = value;
					OnPropertyChanged(nameof(currentScreen));
					OnPropertyChanged(nameof(sluj_isNarrowScreen));
					OnPropertyChanged(nameof(sluj_isWideScreen));
				}
			}
		}
		private enScreenSize _currentScreen;

		public double currentScreenWidth
		{
			get => _currentScreenWidth;
			// Every width assignment raises currentScreenWidth and sluj_isNarrowerThanTablet. It
			// also recomputes single-column reports, which turn on at 620 or less: 610 gives true
			// and 700 gives false.
			set { _currentScreenWidth = value; OnPropertyChanged(nameof(currentScreenWidth)); OnPropertyChanged(nameof(sluj_isNarrowerThanTablet)); sluj_doUseSingleColumnReports = (currentScreenWidth <= 620); }
		}
		private double _currentScreenWidth = 1024; // Default value

		public double currentScreenHeight
		{
			get => _currentScreenHeight;
			// Only this height setter raises MainScreenSizeChanged. A width change on its own
			// raises no event.
			set { _currentScreenHeight = value; OnPropertyChanged(nameof(currentScreenHeight)); MainScreenSizeChanged?.Invoke(this, EventArgs.Empty); }
		}
		private double _currentScreenHeight = 768; // Default value

		public event EventHandler MainScreenSizeChanged;

		public bool sluj_isNarrowScreen => currentScreen == enScreenSize.Narrow;
		/// <summary>
		/// Any value other than Narrow counts as wide, including the enum's default.
		/// </summary>
		public bool sluj_isWideScreen => currentScreen != enScreenSize.Narrow;

		/// <summary>
		/// Uses a threshold of 600, which differs from the 620 single-column rule. A width of 610
		/// therefore gives single-column reports but is not narrower than a tablet.
		/// </summary>
		public bool sluj_isNarrowerThanTablet => fnCalcIsNarrowerThanTablet(currentScreenWidth);

		public bool sluj_doUseSingleColumnReports
		{
			get => _sluj_doUseSingleColumnReports;
			// The equality check skips redundant notifications, because the width setter assigns
			// this on every width change.
			set { if (_sluj_doUseSingleColumnReports == value) return; _sluj_doUseSingleColumnReports = value; OnPropertyChanged(nameof(sluj_doUseSingleColumnReports)); }
		}
		bool _sluj_doUseSingleColumnReports = false;

		/// <summary>
		/// Static helper relative to OrtElz.Sizes.phone plus a 20 margin. It does not read the
		/// stored screen size.
		/// </summary>
		public static bool fnCalcIsNarrowScreen(double width) { return width <= (OrtElz.Sizes.phone + 20); }
		public static bool fnCalcIsNarrowerThanTablet(double width) { return width <= 600; }

		/// <summary>
		/// For Handling Phableties
		/// </summary>
		public bool isPhoneAndNotATablet()
		{
			// Desktop builds always return false.
			if (OrtElz.isMobileApp == false)
				return false;

			// Compares the shorter side against 600, so the answer does not depend on orientation.
			// For example, 800×400 and 400×800 both test 400 and return true.
			if (currentScreenWidth <= currentScreenHeight)
				return fnCalcIsNarrowerThanTablet(currentScreenWidth);

			return fnCalcIsNarrowerThanTablet(currentScreenHeight);
		}




		/// <summary>
		/// Auto-property with no notification. The constructor sets it to false.
		/// </summary>
		public bool Genel_EnableLogging { get; set; } = false;

		public string appTitle
		{
			get
			{
				// An empty or unset title falls back to OrtElz.APP_NAME.
				if (_appTitle.isBosh())
					return OrtElz.APP_NAME;

				return _appTitle;
			}
			set
			{ _appTitle = value; OnPropertyChanged(nameof(appTitle)); }
		}
		private string _appTitle;


		/// <summary>
		/// Pass-throughs of OrtElz.isMobileApp, exposed so views can bind to them.
		/// </summary>
		public bool sluj_isMobileApp => OrtElz.isMobileApp;
		public bool sluj_isDesktopApp => !OrtElz.isMobileApp;


		/// <summary>
		/// Each tooltip getter looks up localized text on every read. The setters ignore the value
		/// and only raise a notification, so assigning anything makes bindings re-read the text,
		/// for example after a language change.
		/// </summary>
		public string ToolTip_Other { get => klYazi.ToYazi(enYazilar.common_category_other); set { OnPropertyChanged(nameof(ToolTip_Other)); } }
		public string ToolTip_Search { get => klYazi.ToYazi(enYazilar.search_wnd_windowTitle); set { OnPropertyChanged(nameof(ToolTip_Search)); } }
		public string ToolTip_Commands { get => klYazi.ToYazi(enYazilar.common_label_commands); set { OnPropertyChanged(nameof(ToolTip_Commands)); } }
		public string ToolTip_Terminal { get => klYazi.ToYazi(enYazilar.common_userSingular); set { OnPropertyChanged(nameof(ToolTip_Terminal)); } }
		public string ToolTip_Password { get => klYazi.ToYazi(enYazilar.common_label_password); set { OnPropertyChanged(nameof(ToolTip_Password)); } }
		public string ToolTip_pleaseSetupThisDevice { get => klYazi.ToYazi(enYazilar.other_pleaseSetupThisDevice); set { OnPropertyChanged(nameof(ToolTip_pleaseSetupThisDevice)); } }
		public string ToolTip_email { get => klYazi.ToYazi(enYazilar.UI_Frm_Agent_Email); set { OnPropertyChanged(nameof(ToolTip_email)); } }
		public string ToolTip_deviceName { get => klYazi.ToYazi(enYazilar.other_deviceNameTitle); set { OnPropertyChanged(nameof(ToolTip_deviceName)); } }
		public string ToolTip_doLogIn { get => klYazi.ToYazi(enYazilar.action_do_logIn); set { OnPropertyChanged(nameof(ToolTip_doLogIn)); } }
		public string ToolTip_NewConnectionString { get => klYazi.ToYazi(enYazilar.tekBag_new); set { OnPropertyChanged(nameof(ToolTip_NewConnectionString)); } }






		/// <summary>
		/// Global warnings flag. It is kept in memory only and is not persisted.
		/// </summary>
		public bool sluj_isActiveGlobalUyarilar { get => _sluj_isActiveGlobalUyarilar; set { _sluj_isActiveGlobalUyarilar = value; OnPropertyChanged(nameof(sluj_isActiveGlobalUyarilar)); } }
		bool _sluj_isActiveGlobalUyarilar;

		public bool sluj_isActiveWakaBoldyAnimation { get => _sluj_isActiveWakaBoldyAnimation; set { _sluj_isActiveWakaBoldyAnimation = value; OnPropertyChanged(nameof(sluj_isActiveWakaBoldyAnimation)); } }
		bool _sluj_isActiveWakaBoldyAnimation = false;

		/// <summary>
		/// Starts true.
		/// </summary>
		public bool IsNoDlgOverBase { get => _IsNoDlgOverBase; set { _IsNoDlgOverBase = value; OnPropertyChanged(nameof(IsNoDlgOverBase)); } }
		private bool _IsNoDlgOverBase = true;

		/// <summary>
		/// Before a successful login this returns OrtElz.BOSH. After login it shows the bracketed
		/// automatic label or the manual label, depending on the terminal's invoice code
		/// permission. The setter ignores the value and only notifies.
		/// </summary>
		public string yaziAuto_fatKoduTxt
		{
			get
			{
				if (OrtElz.wasLoggedInSuccessfully)
				{
					if (OrtElz.terminalCur.izinler_Fatura.oto_KoduTxt)
						return klYazi.inSqBrackets(enYazilar.common_automaticLowercase);
					else
						return klYazi.ToYazi(enYazilar.common_manually_generally);
				}
				else
					return OrtElz.BOSH;
			}
			set
			{
				OnPropertyChanged(nameof(yaziAuto_fatKoduTxt));
			}
		}

		/// <summary>
		/// Same pattern as yaziAuto_fatKoduTxt, driven by the invoice date permission.
		/// </summary>
		public string yaziAuto_fatTarihi
		{
			get
			{
				if (OrtElz.wasLoggedInSuccessfully)
				{
					if (OrtElz.terminalCur.izinler_Fatura.oto_Tarihi)
						return klYazi.inSqBrackets(enYazilar.common_automaticLowercase);
					else
						return klYazi.ToYazi(enYazilar.common_manually_generally);
				}
				else
					return OrtElz.BOSH;
			}
			set
			{
				OnPropertyChanged(nameof(yaziAuto_fatTarihi));
			}
		}

		/// <summary>
		/// Same pattern, driven by the cash date permission in izinler_Kasa.
		/// </summary>
		public string yaziAuto_kasaTarihi
		{
			get
			{
				if (OrtElz.wasLoggedInSuccessfully)
				{
					if (OrtElz.terminalCur.izinler_Kasa.oto_TarihOtomatik)
						return klYazi.inSqBrackets(enYazilar.common_automaticLowercase);
					else
						return klYazi.ToYazi(enYazilar.common_manually_generally);
				}
				else
					return OrtElz.BOSH;
			}
			set
			{
				OnPropertyChanged(nameof(yaziAuto_kasaTarihi));
			}
		}



		/// <summary>
		/// The three getters depend on login state and terminal permissions, and nothing here
		/// reports changes to those. These assignments exist only to fire the setters'
		/// notifications so bindings re-read the getters; the assigned value is discarded.
		/// </summary>
		public void fnUpdateIsAutoYazilarini()
		{
			yaziAuto_fatKoduTxt = OrtElz.BOSH;
			yaziAuto_fatTarihi = OrtElz.BOSH;
			yaziAuto_kasaTarihi = OrtElz.BOSH;
		}




		#endregion _other_
		#region _singleton_stuff_
		/// <summary>
		/// Backing store for Instance, created on first access. The constructor is public, so other
		/// instances, such as the one fn_make_a_copy builds, are separate from this one.
		/// </summary>
		static OrtElzNonStatic _Instance;
		/// <summary>
		/// Runs after the field initializers and overrides some of them. All three HaberVer_* flags
		/// end up false, utcOffsetInMinutes and slujUIlanguage end up null, and
		/// isUrunAramaDokunmatikOzlerInMobile is set to true.
		/// </summary>
		public OrtElzNonStatic()
		{
			Genel_EnableLogging = false;


			utcOffsetInMinutes = default;
			slujUIlanguage = null;

			// Goes through the guarded setter. 12 is inside its 12–72 range, so it is stored and
			// notified.
			DokunmatikButtonFontSize = 12;
			FakturaUmumy_PromoOtomatikVerilsin = true;
			FakturaAdaty_IsUrunAutoBoxKodunaGore = 0;
			FakturaAdaty_MustAutoBoxNeyeGore = YrdStrFormat.Degeri(enAgentTipi.Musteri);
			FakturaUmumy_isFiyatTipeVeMusteriyeGoreDegissin = true;

			HaberVer_Faktura_Bekleyen = false;
			HaberVer_Faktura_Garalama = false;
			HaberVer_UrunHazirlaHakkinda = false;

			isUrunAramaDokunmatikOzlerInMobile = true;
		}

		public static OrtElzNonStatic Instance
		{
			get
			{
				if (_Instance == null)
					_Instance = new OrtElzNonStatic();
				return _Instance;
			}
		}


		/// <summary>
		/// Auto-property with no JsonProperty, so its value of 1000 is neither notified nor written
		/// by Json.NET.
		/// </summary>
		public int PageSizeForWndAramaMarkThisPage { get; set; } = 1000;


		public bool isUrunAramaDokunmatikOzlerInMobile { get; set; }


		/// <summary>
		/// Serializes the current Instance with HelperYAX and overwrites the file at
		/// Yollar.yol_GUI_Genel. Any exception is only written to the console, so callers cannot
		/// tell whether the save failed.
		/// </summary>
		public static void fn_sluj_doSerialize()
		{
			try
			{
				var nedenLer = HelperYAX.Serialize<OrtElzNonStatic>(Instance);
				File.WriteAllText(Yollar.yol_GUI_Genel, nedenLer);
			}
			catch (Exception joa)
			{
				Console.WriteLine(joa.Message);
			}
		}

		/// <summary>
		/// Starts from a freshly constructed object carrying constructor defaults. It then
		/// round-trips Instance through YAX serialization and copies the result into that object.
		/// If the round trip throws or yields null, the caller gets the defaults. Either way, the
		/// result is a different object from Instance.
		/// </summary>
		public static OrtElzNonStatic fn_make_a_copy()
		{
			var cevap = new OrtElzNonStatic();

			try
			{
				OrtElz.DoIfNotNull(HelperYAX.DeSerialize<OrtElzNonStatic>(HelperYAX.Serialize<OrtElzNonStatic>(Instance)), gelen =>
				{
					OrtElz.fnCopyFrom_HavingJsonPropertyAttrib(gelen, cevap);
				});
			}
			catch (Exception joa)
			{
				Console.WriteLine(joa.Message);
			}

			return cevap;
		}

		/// <summary>
		/// Must run before the saved settings take effect. If the file is missing, the current
		/// Instance is written first so there is something to read. The loaded values are then
		/// copied onto the existing Instance rather than replacing it, so views already bound to
		/// Instance keep the same object.
		/// </summary>
		public static void fn_sluj_do_Deserialize()
		{
			try
			{
				if (File.Exists(Yollar.yol_GUI_Genel) == false)
					fn_sluj_doSerialize();

				// DoIfNotNull skips the copy when deserialization returns null, leaving Instance
				// unchanged.
				OrtElz.DoIfNotNull(HelperYAX.DeSerialize<OrtElzNonStatic>(Helper_File.fnReadAllText(Yollar.yol_GUI_Genel)), gelen =>
				{
					OrtElz.fnCopyFrom_HavingJsonPropertyAttrib(gelen, Instance);
				});



				// Takes the current klYazi language. If it is not among the keys from
				// fnGetAvailableLangs, it falls back to the text for enYazilar.__lang_short, and
				// the result replaces whatever language was loaded from the file.
				string utkPlh = klYazi.CurrentLang;
				if (_klYazi_Inner.fnGetAvailableLangs().Where(bir => bir.Key == utkPlh).FirstOrDefault() == null)
					utkPlh = klYazi.ToYazi(enYazilar.__lang_short, true);

				Instance.slujUIlanguage = utkPlh;




				// The client-server build forces this notification off, regardless of the file.
				if (OrtElz.isClientServerVersion)
					Instance.HaberVer_UrunHazirlaHakkinda = false;
			}
			catch (Exception)
			{ }
		}

		#endregion _singleton_stuff_
	}
}
