using System;
using Newtonsoft.Json;
using SQLite;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler
{
	/// <summary>
	/// One cash transaction: an amount moved from book 1 (and customer 1) to book 2 (and customer 2),
	/// its type coming from enKasIslTipi. The book and customer balances follow from the rows of this
	/// table through the triggers of Helper_Sqlite.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[OptInSerialize]
	[Table("KASSA", OnlyAttributedFields = true)]
	public class KassaHerekedi : _OrtakFatKasa
	{
		/// <summary>
		/// While on, setting the amount sent does not recompute the amount received.
		/// </summary>
		public bool sluj_fSuppressCascadingChanges { get; set; }

		[JsonProperty, Column, Indexed]
		public long Tipi
		{
			get { return _Tipi; }
			set
			{
				_Tipi = value;
				OnPropertyChanged(nameof(Tipi));
				foreach (var ad in new[] { nameof(ShowAccountFrom), nameof(ShowAccountTo), nameof(ShowCustomer), nameof(ShowSecondCustomer),
					nameof(AccountFromLabel), nameof(AccountToLabel), nameof(CustomerLabel), nameof(SecondCustomerLabel) })
					OnPropertyChanged(ad);
			}
		}
		long _Tipi;

		/// <summary>
		/// The books and customers the type uses (descKasaIslemi), each named as the type's help
		/// names it: numbered only where the type uses a second one.
		/// </summary>
		Desc.descKasaIslemi sluj_desc => Desc.GiveDescription.fnDescKasa(Tipi);
		public bool ShowAccountFrom => sluj_desc.hesapDan != null;
		public bool ShowAccountTo => sluj_desc.hesabA != null;
		public bool ShowCustomer => sluj_desc.musteriDen != null;
		public bool ShowSecondCustomer => sluj_desc.musteriYe != null;
		public string AccountFromLabel => ShowAccountTo ? Dil.klYazi.Anx(Dil.klYazi.Anx_SPC(enYazilar.common_bookSingular), 1) : Dil.klYazi.ToYazi(enYazilar.common_bookSingular);
		public string AccountToLabel => Dil.klYazi.Anx(Dil.klYazi.Anx_SPC(enYazilar.common_bookSingular), 2);
		public string CustomerLabel => ShowSecondCustomer ? Dil.klYazi.Anx(Dil.klYazi.Anx_SPC(enYazilar.common_customerSingular), 1) : Dil.klYazi.ToYazi(enYazilar.common_customerSingular);
		public string SecondCustomerLabel => Dil.klYazi.Anx(Dil.klYazi.Anx_SPC(enYazilar.common_customerSingular), 2);
		/// <summary>The title over the rate: which currency to which.</summary>
		public string ConversionTitle => Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate) + sluj_walyuta_from_to;

		[JsonProperty, Column]
		public decimal Miktari
		{
			get { return _Miktari; }
			set
			{
				_Miktari = value;
				OnPropertyChanged(nameof(Miktari));
				if (!sluj_fSuppressCascadingChanges)
					Miktar_VaranHesabA = YrdStrFormat.fnRoundTheNumber(_Miktari * Conversion_Rate, 4);
			}
		}
		decimal _Miktari;

		/// <summary>
		/// The amount book 2 receives, in its own currency.
		/// </summary>
		[JsonProperty, Column]
		public decimal Miktar_VaranHesabA
		{
			get { return _Miktar_VaranHesabA; }
			set { _Miktar_VaranHesabA = value; OnPropertyChanged(nameof(Miktar_VaranHesabA)); }
		}
		decimal _Miktar_VaranHesabA;

		[JsonProperty, Column]
		public decimal Miktari_OperasyonelGiderin
		{
			get { return _Miktari_OperasyonelGiderin; }
			set { _Miktari_OperasyonelGiderin = value; OnPropertyChanged(nameof(Miktari_OperasyonelGiderin)); }
		}
		decimal _Miktari_OperasyonelGiderin;

		[JsonProperty, Column]
		public bool isOperasyonelGelirGider
		{
			get { return _isOperasyonelGelirGider; }
			set { _isOperasyonelGelirGider = value; OnPropertyChanged(nameof(isOperasyonelGelirGider)); }
		}
		bool _isOperasyonelGelirGider;

		/// <summary>
		/// Units of book 2's currency received for one unit of book 1's currency. Setting it leaves
		/// the received amount as it is (a stored pair of amounts is read back unchanged).
		/// </summary>
		[JsonProperty, Column]
		public decimal Conversion_Rate
		{
			get { return _Conversion_Rate; }
			set
			{
				_Conversion_Rate = value;
				OnPropertyChanged(nameof(Conversion_Rate));
			}
		}
		decimal _Conversion_Rate = 1;

		[JsonProperty, Column, Indexed]
		public string id_must1
		{
			get { return _id_must1; }
			set { _id_must1 = value; OnPropertyChanged(nameof(id_must1)); }
		}
		string _id_must1;

		[JsonProperty, Column, Indexed]
		public string id_must2
		{
			get { return _id_must2; }
			set { _id_must2 = value; OnPropertyChanged(nameof(id_must2)); }
		}
		string _id_must2;

		[JsonProperty, Column, Indexed]
		public string id_defter1
		{
			get { return _id_defter1; }
			set
			{
				_id_defter1 = value;
				OnPropertyChanged(nameof(id_defter1));
				OnPropertyChanged(nameof(sluj_isFarkliWalyutalar));
				OnPropertyChanged(nameof(ConversionTitle));
			}
		}
		string _id_defter1;

		[JsonProperty, Column, Indexed]
		public string id_defter2
		{
			get { return _id_defter2; }
			set
			{
				_id_defter2 = value;
				OnPropertyChanged(nameof(id_defter2));
				OnPropertyChanged(nameof(sluj_isFarkliWalyutalar));
				OnPropertyChanged(nameof(ConversionTitle));
			}
		}
		string _id_defter2;

		[JsonProperty, Column]
		public string Bellik
		{
			get { return _Bellik; }
			set
			{
				_Bellik = value;
				sluj_kasa_bellik_lowered = value.SafeString().ToLowerInvariant();
				OnPropertyChanged(nameof(Bellik));
			}
		}
		string _Bellik;

		[JsonProperty, Column, Indexed] public string OzelKod1 { get; set; }
		[JsonProperty, Column, Indexed] public string OzelKod2 { get; set; }
		[JsonProperty, Column, Indexed] public string OzelKod3 { get; set; }
		[JsonProperty, Column, Indexed] public string OzelKod4 { get; set; }
		[JsonProperty, Column, Indexed] public string OzelKod5 { get; set; }

		/// <summary>
		/// The invoice this payment closes (its special code); empty when it closes none.
		/// </summary>
		[JsonProperty, Column, Indexed]
		public string zalsafenTag { get; set; }

		/// <summary>
		/// The invoice that holds this movement as its cash or part payment.
		/// </summary>
		[JsonProperty, Column, Indexed]
		public string sluj_IdHangiFaturayaAit { get; set; }

		[JsonProperty, Column]
		public string sluj_AitOlduguFaturaKoduTxt { get; set; }

		/// <summary>
		/// True when the movement is the cash or part payment embedded in an invoice.
		/// </summary>
		[JsonProperty, Column, Indexed]
		public bool sluj_isNakitYaParcaOdeme { get; set; }

		/// <summary>
		/// True when the two books keep different currencies.
		/// </summary>
		public bool sluj_isFarkliWalyutalar
		{
			get
			{
				return Isl_Hesap.ver_id_defterWalyutasinin(id_defter1) != Isl_Hesap.ver_id_defterWalyutasinin(id_defter2);
			}
		}

		/// <summary>
		/// Takes the rate between the two books' currencies from the cache (1 with one currency) and,
		/// when asked, recomputes the amount received from it.
		/// </summary>
		public void _slujFn_yenidenAtaConversionRateFromKesh(bool doRecalcMiktar)
		{
			Conversion_Rate = sluj_isFarkliWalyutalar
				? Kesh.walyuta_baska.verConversionRate(Isl_Hesap.ver_id_defterWalyutasinin(id_defter1), Isl_Hesap.ver_id_defterWalyutasinin(id_defter2))
				: 1;

			if (doRecalcMiktar)
				Miktar_VaranHesabA = YrdStrFormat.fnRoundTheNumber(Miktari * Conversion_Rate, 4);
		}

		/// <summary>
		/// The note in lower case, kept in its own column for searching.
		/// </summary>
		[Column, Indexed]
		public string sluj_kasa_bellik_lowered { get; set; }

		/// <summary>
		/// One line: optionally a cash-transaction label, then amount with the book's currency,
		/// date and type, and optionally the customer, separated by " - " (as Fatura.fnFormatla).
		/// </summary>
		public string fnFormatla(bool doEkleKasaOldugunu = false, bool doEkleMusteriyi = true)
		{
			string result = YrdStrFormat.ParayiFormatla(Miktari, id_defter1) +
				OrtElz.inProbel(OrtElz.MINUS) +
				UzantilarOrtak.FormatlaTarihi(Tarihi, triggerAutomaticDateAndTime: true) +
				OrtElz.inProbel(OrtElz.MINUS) +
				sluj_tipi;
			if (doEkleKasaOldugunu)
				result = Dil.klYazi.ToYazi(enYazilar.common_cashtxSingular_generally) + OrtElz.inProbel(OrtElz.MINUS) + result;
			if (doEkleMusteriyi)
				result = result + OrtElz.inProbel(OrtElz.MINUS) + KimeDegisli_Adi;
			return result;
		}

		public string sluj_tipi => Dil.klYazi.KasaIslTipi(Tipi);
		public string KimeDegisli_Adi => Kesh.Get._iSlujKAg(id_must1);
		public string txt_MusteriYE => Kesh.Get._iSlujKAg(id_must2);
		public string txt_hesapDan => Kesh.Get._iSlujAdi<Hesap>(id_defter1);
		public string txt_hesabA => Kesh.Get._iSlujAdi<Hesap>(id_defter2);
		public string txt_terminal => Kesh.Get._iSlujAdi<Terminal>(hangiTerminaldenYapildi);
		public string FaturaKoduTxt => sluj_AitOlduguFaturaKoduTxt;
		public string sluj_id_walyuta_defter1 => Isl_Hesap.ver_id_defterWalyutasinin(id_defter1);
		public string sluj_adi_walyuta_defter1 => Isl_Hesap.ver_adini_defterWalyutasinin(id_defter1, true);
		public string sluj_adi_walyuta_defter2 => Isl_Hesap.ver_adini_defterWalyutasinin(id_defter2, true);
		public string sluj_walyuta_from_to => Kesh.From_To_Walyuta(sluj_id_walyuta_defter1, Isl_Hesap.ver_id_defterWalyutasinin(id_defter2));
		public string sluj_conversion_rate => sluj_isFarkliWalyutalar ? YrdStrFormat.FormatlaGenel(Conversion_Rate, 4) : OrtElz.BOSH;

		/// <summary>
		/// Total of the invoice this payment closes, as shown while grouping payments.
		/// </summary>
		public string sluj_topar_icin_fat_tutari { get; set; }

		public KassaHerekedi()
		{
			Id = OrtElz.CouchNoId;
			dokuman_tipi = BazDbInfo.verEntityInfo<KassaHerekedi>().CloudType;
			StatusIsAktif = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
			Tipi = YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden);
			id_must1 = OrtElz.IdSluj.Kontragent;
			id_must2 = OrtElz.IdSluj.Kontragent;
			id_defter1 = OrtElz.IdSluj.Defter;
			id_defter2 = OrtElz.IdSluj.Defter;
			Bellik = OrtElz.BOSH;
			OzelKod1 = OrtElz.BOSH;
			OzelKod2 = OrtElz.BOSH;
			OzelKod3 = OrtElz.BOSH;
			OzelKod4 = OrtElz.BOSH;
			OzelKod5 = OrtElz.BOSH;
			zalsafenTag = OrtElz.BOSH;
			sluj_IdHangiFaturayaAit = OrtElz.BOSH;
			sluj_AitOlduguFaturaKoduTxt = OrtElz.BOSH;
			sluj_isNakitYaParcaOdeme = false;
		}
	}
}
