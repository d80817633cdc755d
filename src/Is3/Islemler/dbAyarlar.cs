/*
 * Holds the program-wide settings record as one JSON-serialized object. Only members marked
 * JsonProperty are written or read, so the computed prefix and QR-template properties and
 * slujBlackThreshold never reach a saved document. The constructor gives every stored setting a
 * default. Json.NET runs that constructor before applying saved values, so any key missing from a
 * document keeps its default. The hand-written setters raise OnPropertyChanged with the property's
 * own name, while the auto-properties raise nothing. Several getters pass their backing field to
 * OrtElz.IfNull_New by reference, and the QR template lives in the base class's key-value string
 * store rather than in a field.
 */
using System.Collections.Generic;
using MyCouch;
using MyCouch.Net;
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Is3;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using ImageSharp = SixLabors.ImageSharp.Image;
using System.Collections.ObjectModel;


namespace Is3.Islemler
{
	/// <summary>
	/// With OptIn, Json.NET handles only members carrying JsonProperty, so a new setting added
	/// without that attribute is silently left out of saved documents.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class dbAyarlar : _TemelObje_02_Id, _I_IdAdi<string>
	{
		private BarkodOkuyucuAyari _slujAyrBarkodOkuyucu;
		
		private SablonMustCekIcin _mustSablonCekIcin;
		private List<string> _sluj_lstCokKullanilanUrunler;
		private bool _isUrnsGiristenUcuzSatilabilir;
		private bool _isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir;
		private bool _isTerminaleGirishteSelectTerminalFromListYasak;

		private ObservableCollection<string> _ocTeraziBarkodlari;
		private POS.BitmapData _logo;
		private string _isim_renk_yeshil;
		private string _isim_renk_sari;
		private string _isim_renk_mavi;
		private string _isim_renk_kirmizi;
		private decimal _cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli;
		private bool _isAktifOlmayanMustFatKasadaKullanilabilir;
		private bool _isAktifOlmayanUrunFaturadaKullanilabilir;
		private string _codePrefix_haryt;
		private string _codePrefix_musderi;

		

		[JsonProperty]
		public BarkodOkuyucuAyari slujAyrBarkodOkuyucu
		{
			// The backing field goes to OrtElz.IfNull_New by reference so the helper can store
			// into it. The constructor sets this property to null and leaves its first value to
			// this call. sluj_lstCokKullanilanUrunler, mustSablonCekIcin and ocTeraziBarkodlari
			// work the same way.
			get { return OrtElz.IfNull_New(ref _slujAyrBarkodOkuyucu); }
			set
			{
				_slujAyrBarkodOkuyucu = value;
				OnPropertyChanged("slujAyrBarkodOkuyucu");
			}
		}

		[JsonProperty]
		public List<string> sluj_lstCokKullanilanUrunler
		{
			get { return OrtElz.IfNull_New(ref _sluj_lstCokKullanilanUrunler); }
			set
			{
				_sluj_lstCokKullanilanUrunler = value;
				OnPropertyChanged("sluj_lstCokKullanilanUrunler");
			}
		}
		[JsonProperty]
		public SablonMustCekIcin mustSablonCekIcin
		{
			get { return OrtElz.IfNull_New(ref _mustSablonCekIcin); }
			set
			{
				_mustSablonCekIcin = value;
				OnPropertyChanged("mustSablonCekIcin");
			}
		}

		[JsonProperty]
		public DateTime tarihBas { get; set; }
		[JsonProperty]
		public DateTime tarihSon { get; set; }
		[JsonProperty]
		public string sirketAdi { get; set; }
		[JsonProperty]
		public string baslikAdi { get; set; }
		[JsonProperty]
		public string website { get; set; }
		[JsonProperty]
		public string telefon { get; set; }
		[JsonProperty]
		public string fax { get; set; }
		[JsonProperty]
		public string adres { get; set; }
		[JsonProperty]
		public string paraAdi { get; set; }
		[JsonProperty]
		public string paraAdi_Tenne { get; set; }
		/// <summary>
		/// Saved under the key named in the attribute, not the C# name with its leading underscore.
		/// Changing that key makes existing documents load this flag at the constructor default of
		/// true.
		/// </summary>
		[JsonProperty(PropertyName = "yaramlylykMohletiBar")]
		public bool _yaramlylykMohletiBar { get; set; }
		[JsonProperty]
		public long paraAdi_roundToNearestTenne { get; set; }
		[JsonProperty]
		public decimal dowletTutumy { get; set; }
		
		/// <summary>
		/// Stored documents contain the short JSON key given in the attribute. Renaming the
		/// property is harmless, but altering the key drops old values back to the constructor
		/// default.
		/// </summary>
		[JsonProperty("fIzinliTarihlerOtoServerdan")]
		public bool fIzinVerilenTarihlerGunlukOlarakServerdanAlinsin { get; set; }
		[JsonProperty("fMusterilereNakitSailamaz" )]
		public bool isMusterilereNakitSatilamaz { get; set; }
		[JsonProperty]
		public bool isUrnsGiristenUcuzSatilabilir
		{
			get { return _isUrnsGiristenUcuzSatilabilir; }
			set
			{
				_isUrnsGiristenUcuzSatilabilir = value;
				OnPropertyChanged("isUrnsGiristenUcuzSatilabilir");
			}
		}
		[JsonProperty]
		public bool isTerminaleGirishteSelectTerminalFromListYasak
		{
			get { return _isTerminaleGirishteSelectTerminalFromListYasak; }
			set
			{
				_isTerminaleGirishteSelectTerminalFromListYasak = value;
				OnPropertyChanged("isTerminaleGirishteSelectTerminalFromListYasak");
			}
		}
		[JsonProperty]
		public bool isPrintdeExceldeFatKasaMustDurumuDefterlerinToplami { get; set; }
		[JsonProperty]
		public long urnsGiristenUcuzSatilmaAyari { get; set; }
		[JsonProperty]
		public long tipKAgBarkodu { get; set; }
		[JsonProperty]
		public bool isFaturadaDepoKontroluYapilmasin { get; set; }
		[JsonProperty]
		public bool isDepolarArasindaFiyat0degilTemelSatisFiyatiOlsun { get; set; }

		[JsonProperty]
		public ObservableCollection<string> ocTeraziBarkodlari
		{
			get
			{
				return OrtElz.IfNull_New<ObservableCollection<string>>(ref _ocTeraziBarkodlari);
			}
			set
			{
				_ocTeraziBarkodlari = value;
				OnPropertyChanged("ocTeraziBarkodlari");
			}
		}
		/// <summary>
		/// Unlike the properties that use IfNull_New, this getter returns the field as it is, so
		/// Logo stays null until something assigns it.
		/// </summary>
		[JsonProperty]
		public POS.BitmapData Logo
		{
			get { return _logo; }
			set
			{
				_logo = value;
				OnPropertyChanged("Logo");
			}
		}

		[JsonProperty]
		public bool whenLogoExistsUsePauseBetweenReceiptPrints { get; set; }
		[JsonProperty]
		public string isim_renk_yeshil
		{
			get { return _isim_renk_yeshil; }
			set
			{
				_isim_renk_yeshil = value;
				OnPropertyChanged("isim_renk_yeshil");
			}
		}
		[JsonProperty]
		public string isim_renk_sari
		{
			get { return _isim_renk_sari; }
			set
			{
				_isim_renk_sari = value;
				OnPropertyChanged("isim_renk_sari");
			}
		}
		[JsonProperty]
		public string isim_renk_mavi
		{
			get { return _isim_renk_mavi; }
			set
			{
				_isim_renk_mavi = value;
				OnPropertyChanged("isim_renk_mavi");
			}
		}
		[JsonProperty]
		public string isim_renk_kirmizi
		{
			get { return _isim_renk_kirmizi; }
			set
			{
				_isim_renk_kirmizi = value;
				OnPropertyChanged("isim_renk_kirmizi");
			}
		}
		[JsonProperty]
		public bool isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir
		{
			get { return _isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir; }
			set
			{
				_isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir = value;
				OnPropertyChanged("isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir");
			}
		}

		[JsonProperty]
		public decimal cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli
		{
			get { return _cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli; }
			set
			{
				_cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli = value;
				OnPropertyChanged("cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli");
			}
		}
		[JsonProperty]
		public string promoAmbaryId
		{
			get { return _promoAmbaryId; }
			set
			{
				_promoAmbaryId = value;
				OnPropertyChanged("promoAmbaryId");
			}
		}
		[JsonProperty]
		public bool isAutoPromoStrictMode { get; set; }
		[JsonProperty]
		public bool doUsePromoWarehouseIfExists { get; set; }
		[JsonProperty]
		public string companyCode { get; set; }
		[JsonProperty]
		public bool isAktifOlmayanMustFatKasadaKullanilabilir
		{
			get { return _isAktifOlmayanMustFatKasadaKullanilabilir; }
			set
			{
				_isAktifOlmayanMustFatKasadaKullanilabilir = value;
				OnPropertyChanged("isAktifOlmayanMustFatKasadaKullanilabilir");
			}
		}
		[JsonProperty]
		public bool isAktifOlmayanUrunFaturadaKullanilabilir
		{
			get { return _isAktifOlmayanUrunFaturadaKullanilabilir; }
			set
			{
				_isAktifOlmayanUrunFaturadaKullanilabilir = value;
				OnPropertyChanged("isAktifOlmayanUrunFaturadaKullanilabilir");
			}
		}
		[JsonProperty]
		public string httpserver_bindaddress { get; set; }
		[JsonProperty]
		public int httpserver_port { get; set; }
		[JsonProperty]
		public string httpserver_basicauth_user { get; set; }
		[JsonProperty]
		public string httpserver_basicauth_password { get; set; }
		[JsonProperty]
		public string documentupload_url { get; set; }
		[JsonProperty]
		public string documentupload_customerid { get; set; }
		[JsonProperty]
		public string documentupload_basicauth_user { get; set; }
		[JsonProperty]
		public string documentupload_basicauth_password { get; set; }
		[JsonProperty]
		public long fatKapanmaTarihiyleTarihiMaxFarki { get; set; }
		[JsonProperty]
		public string codePrefix_haryt
		{
			get { return _codePrefix_haryt; }
			set
			{
				_codePrefix_haryt = value;
				OnPropertyChanged("codePrefix_haryt");
			}
		}
		[JsonProperty]
		public string codePrefix_musderi
		{
			get { return _codePrefix_musderi; }
			set
			{
				_codePrefix_musderi = value;
				OnPropertyChanged("codePrefix_musderi");
			}
		}




		/// <summary>
		/// Initialised here as well as in the constructor. Field initialisers run before
		/// base(true), so the field already holds OrtElz.BOSH while the base constructor executes.
		/// </summary>
		private string _promoAmbaryId = OrtElz.BOSH;


		/// <summary>
		/// Not marked JsonProperty, so under OptIn serialization it is never saved, and every new
		/// or loaded instance starts at 80.
		/// </summary>
		public long slujBlackThreshold { get; set; } = 80L;


		/// <summary>
		/// Sets the default for each stored setting. A loaded document that lacks a key leaves that
		/// setting at the value given here. The assignments go through the setters, so the
		/// notifying ones already raise OnPropertyChanged during construction.
		/// </summary>
		public dbAyarlar():base(true)
		{
			tarihBas = DateTime.Today;
			tarihSon = DateTime.Today;
			sirketAdi = OrtElz.BOSH;
			telefon = OrtElz.BOSH;
			fax = OrtElz.BOSH;
			adres = OrtElz.BOSH;
			baslikAdi = OrtElz.BOSH;
			website = OrtElz.BOSH;
			paraAdi = OrtElz.BOSH;
			paraAdi_Tenne = OrtElz.BOSH;
			// The nulls given to properties whose getters use IfNull_New only clear their backing
			// fields; the first read then goes through that helper.
			ocTeraziBarkodlari = null;
			_yaramlylykMohletiBar = true; //ilkinji gezek sygyndakda true gorunsun // 04.10.2013 23:20
			dowletTutumy = 2.3M;
			fIzinVerilenTarihlerGunlukOlarakServerdanAlinsin = true;
			slujAyrBarkodOkuyucu = null;
			mustSablonCekIcin = null;
			tipKAgBarkodu = OrtElz.LongNoId;
			isMusterilereNakitSatilamaz = false;
			
			isUrnsGiristenUcuzSatilabilir = false;
			// Stores the numeric value from Degeri() rather than the enum member, so this long
			// property and its JSON carry a number.
			urnsGiristenUcuzSatilmaAyari = _enDahaUcuzSatylmasyn.enSonGirishFaturadan.Degeri();
			sluj_lstCokKullanilanUrunler = null;
			isFaturadaDepoKontroluYapilmasin = false;
			isTerminaleGirishteSelectTerminalFromListYasak = false;

			Logo = null;
			// The colour display names default to localized texts from enYazilar but remain
			// ordinary stored strings, so saved values replace them.
			isim_renk_kirmizi = enYazilar.renk_kirmizi.ToYazi();
			isim_renk_mavi = enYazilar.renk_mavi.ToYazi();
			isim_renk_sari = enYazilar.renk_sari.ToYazi();
			isim_renk_yeshil = enYazilar.renk_yeshil.ToYazi();
			isFaturada_NakitZorunluMusteriye_AlacagiMiktarinca_VeresiyeSatilabilir = false;
			paraAdi_roundToNearestTenne = 0;
			cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli = 0.011M;
			promoAmbaryId = OrtElz.BOSH;
			isPrintdeExceldeFatKasaMustDurumuDefterlerinToplami = false;
			isAutoPromoStrictMode = true; //default
			isAktifOlmayanMustFatKasadaKullanilabilir = false;
			isAktifOlmayanUrunFaturadaKullanilabilir = false;
			companyCode = OrtElz.BOSH;
			doUsePromoWarehouseIfExists = false;
			whenLogoExistsUsePauseBetweenReceiptPrints = true;
			httpserver_bindaddress = OrtElz.Baska.bindaddress_local;
			httpserver_port = 5959;
			httpserver_basicauth_user = OrtElz.BOSH;
			httpserver_basicauth_password = OrtElz.BOSH;
			documentupload_basicauth_password = OrtElz.BOSH;
			documentupload_basicauth_user = OrtElz.BOSH;
			documentupload_url = OrtElz.BOSH;
			documentupload_customerid = OrtElz.BOSH;
			isDepolarArasindaFiyat0degilTemelSatisFiyatiOlsun = false;
			fatKapanmaTarihiyleTarihiMaxFarki = 90L;
			codePrefix_musderi= OrtElz.BOSH;
			codePrefix_haryt = OrtElz.BOSH;
		}



		#region I_IdAdi
		/// <summary>
		/// Implements _I_IdAdi&lt;string&gt;. The id is the base Id, while the display name is
		/// built from two fixed enYazilar texts by from_to_strelka and does not depend on any
		/// stored setting.
		/// </summary>
		public string I_sluj_Id => Id;

		public string I_sluj_Adi => enYazilar.UI_EnUst_Ayarlar.from_to_strelka(enYazilar.UI_EnUst_Ayarlar_Genel);

		#endregion



		/// <summary>
		/// Returns the stored item-code prefix when its SafeString value differs from OrtElz.BOSH.
		/// Otherwise, as with the BOSH the constructor assigns, it falls back to the localized
		/// prefixFor_codeTxt_sku text, and that fallback is not saved.
		/// </summary>
		public string sluj_codePrefixFor_haryt
		{
			get
			{
				string sn = codePrefix_haryt.SafeString();
				if(sn!=OrtElz.BOSH)
				{
					return codePrefix_haryt.SafeString();
				}
				return enYazilar.prefixFor_codeTxt_sku.ToYazi();
			}
		}
		/// <summary>
		/// Same fallback as sluj_codePrefixFor_haryt, using codePrefix_musderi and the localized
		/// customer-code prefix.
		/// </summary>
		public string sluj_codePrefixFor_musderi
		{
			get
			{
				string sn = codePrefix_musderi.SafeString();
				if (sn != OrtElz.BOSH)
				{
					return codePrefix_musderi.SafeString();
				}
				return enYazilar.prefixFor_codeTxt_customer.ToYazi();
			}
		}

		/// <summary>
		/// Not a JsonProperty; the value is read and written through the base class's arbitrary
		/// string store under OrtElz.KEY_qrCodeLocationTemplate.
		/// </summary>
		public string sluj_qrCodeLocationTemplate
		{
			get
			{
				string sn = base._fn_arbitrary_string_get(OrtElz.KEY_qrCodeLocationTemplate);
				sn = sn.SafeString();
				// An absent or blank stored template is replaced by the built-in map-search
				// template containing the <#location> token. That default is never written back to
				// the store.
				if (sn == OrtElz.BOSH)
				{
					sn = "https://www.google.com/maps/search/?api=1&query=<#location>";
				}

				return sn;
			}
			set
			{
				// A value that SafeString turns into OrtElz.BOSH is stored as null. Clearing the
				// setting therefore makes the getter fall back to the built-in template instead of
				// returning BOSH.
				string vn = value.SafeString();
				if (vn == OrtElz.BOSH)
				{
					vn = null;
				}
				base._fn_arbitrary_string_set(OrtElz.KEY_qrCodeLocationTemplate, vn);
				OnPropertyChanged("sluj_qrCodeLocationTemplate");
			}
		}
	}
}
