/*
 * Defines the Fatura record, which is stored in the SQLite table FATURA, serialized to JSON, and
 * bound to views through change notifications. Setters write a backing field and then raise
 * OnPropertyChanged for that property and for the computed properties that depend on it. Computed
 * getters rebuild their text on every read from Kesh, Dil.klYazi, YrdStrFormat and
 * GiveDescription, so nothing derived is cached here. Several setters ignore their value and only
 * raise a notification; other setters assign to them to force a re-read. The constructor fills
 * every stored field with a default, and the unattributed properties are never stored or
 * serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Is3;
using Is3.Desc;
using Is3.Islemler;
using SQLite;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Is3.Tipler;
using Obnero.Ortak;
using System.Resources;

namespace Is3.Islemler
{
	/// <summary>
	/// OptIn and OnlyAttributedFields mean only [JsonProperty] members reach JSON and only [Column]
	/// members reach the table, so every unattributed property below stays in memory only.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[OptInSerialize]

	[Table("FATURA", OnlyAttributedFields = true)]
	public class Fatura : _OrtakFatKasa
	{
		/// <summary>
		/// The slujLocation_ group has no attributes, so it is neither stored nor serialized and
		/// must be filled again after each load.
		/// </summary>
		public GpsLocationObnero? slujLocation_must { get; set; }
		public GaralamaFaktura? slujLocation_garalamaFaktura { get; set; }
		public double slujLocation_distanceDiffInMeters { get; set; }
		public string? slujLocation_distanceDiffInMeters_str { get; set; }
        public string? slujLocation_distanceDiffInMeters_fonRengi { get; set; }
        public string? slujLocation_date { get; set; }
        public string? slujLocation_explanation { get; set; }


        /// <summary>
        /// Joins the parts with OrtElz.inProbel(OrtElz.MINUS) in this order: an optional product
        /// caption, ToplamPara formatted for the currency of id_defter, the date, KoduTxt in square
        /// brackets, the type text and an optional name for id_must1.
        /// </summary>
        public string fnFormatla(bool doEkleUrunOldugunu, bool doEkleMusteriyi)
		{
			string result = YrdStrFormat.ParayiFormatla(ToplamPara, id_defter);

			// Starting empty means that when doEkleUrunOldugunu is false the result begins with
			// the amount and has no leading separator.
			string txt = OrtElz.BOSH;
			if (doEkleUrunOldugunu)
			{
				txt = Dil.klYazi.ToYazi(enYazilar.common_skuProductSingular) + OrtElz.inProbel(OrtElz.MINUS);
			}

			result = txt +
				result +
				OrtElz.inProbel(OrtElz.MINUS) +
				UzantilarOrtak.FormatlaTarihi(Tarihi, triggerAutomaticDateAndTime: true) +
				OrtElz.inProbel(OrtElz.MINUS) +
				OrtElz.inSqBrackets(KoduTxt.SafeString()) +
				OrtElz.PROBEL +
				Dil.klYazi.FatTipi(Tipi, false);

			// The name comes from _iSlujAdi_IzinBazli, unlike GUI_KimeDegisli, which reads the
			// same id through _iSlujKAg.
			if (doEkleMusteriyi)
			{
				result = result +
					OrtElz.inProbel(OrtElz.MINUS) +
					Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(id_must1);
			}

			return result;
		}

		/// <summary>
		/// True when the currency of the book id_defter differs from OrtElz.IdSluj.Walyuta. The
		/// setter discards its value and only raises a notification, and the id_defter setter
		/// triggers it for that reason.
		/// </summary>
		public bool sluj_isFarkliWalyutalar
		{
			get
			{
				return (sluj_id_walyuta_defter != OrtElz.IdSluj.Walyuta);
			}

			set
			{
				OnPropertyChanged(nameof(sluj_isFarkliWalyutalar));
			}
		}

		/// <summary>
		/// Looked up through Isl_Hesap on every read, so it always follows the current id_defter.
		/// </summary>
		public string sluj_id_walyuta_defter
		{
			get
			{
				return Isl_Hesap.ver_id_defterWalyutasinin(id_defter);
			}
		}

		/// <summary>
		/// Builds the exchange-rate caption from these parts: the rate label, the number 1, the
		/// name of the OrtElz.IdSluj.Walyuta currency (defter2), OrtElz.EQUAL, OrtElz.SORAG and the
		/// name of the book's currency (defter1).
		/// </summary>
		public string sluj_kurs_bellik
		{
			get
			{
				return Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate) +
					Dil.klYazi.Anx_SPC(1.ToString()) +
					sluj_adi_walyuta_defter2 +
					OrtElz.EQUAL +
					Dil.klYazi.Anx_SPC(OrtElz.SORAG) +
					sluj_adi_walyuta_defter1;
			}
		}

		/// <summary>
		/// defter1 is the currency of the book id_defter, while defter2 below is always the
		/// OrtElz.IdSluj.Walyuta currency, whatever the book.
		/// </summary>
		public string sluj_adi_walyuta_defter1
		{
			get
			{
				return Kesh.Get._iSlujAdi<Walyuta>(sluj_id_walyuta_defter);
			}
		}

		public string sluj_adi_walyuta_defter2
		{
			get
			{
				return Kesh.Get._iSlujAdi<Walyuta>(OrtElz.IdSluj.Walyuta);
			}
		}

		/// <summary>
		/// Reads TenneAdi from the cached Walyuta entry of the book's currency and passes it
		/// through SafeString.
		/// </summary>
		public string sluj_adi_tenne_defter1
		{
			get
			{
				return Kesh.Get.Tek<Walyuta>(sluj_id_walyuta_defter).TenneAdi.SafeString();
			}
		}

		/// <summary>
		/// This flag is memory only, and its setter raises a notification on every assignment, even
		/// when the value is the same.
		/// </summary>
		public bool sluj_isOutOfOrderKapatma
		{
			get
			{
				return _sluj_isOutOfOrderKapatma;
			}

			set
			{
				_sluj_isOutOfOrderKapatma = value;
				OnPropertyChanged(nameof(sluj_isOutOfOrderKapatma));
			}
		}


		/// <summary>
		/// The getters pass these fields by ref to OrtElz.IfNull_New. Only those properties and
		/// their setters touch the fields.
		/// </summary>
		private ObservableCollection<FaturaKalemi> _sluj_kalems_promo = null;
		private ObservableCollection<FaturaKalemi> _sluj_kalems_normal = null;
		private bool _sluj_isOutOfOrderKapatma;

		/// <summary>
		/// The GUI_ getters read Kesh on every access; the class raises no notification for these
		/// id-based names when id_must1, id_must2 or the warehouse ids change.
		/// </summary>
		public string GUI_KimeDegisli
		{
			get
			{
				return Kesh.Get._iSlujKAg(id_must1);
			}
		}

		public string GUI_Musteri_2
		{
			get
			{
				return Kesh.Get._iSlujKAg(id_must2);
			}
		}

		public string GUI_DepoOrtak
		{
			get
			{
				// Tipi is passed along with both warehouse ids so that Kesh.From_To_Ambar can
				// choose how to present the pair.
				return Kesh.From_To_Ambar(Tipi, id_depo1, id_depo2);
			}
		}

		public string GUI_HesapOrtak
		{
			get
			{
				return Kesh.Get._iSlujAdi<Hesap>(id_defter);
			}
		}

		public string GUI_Tipi
		{
			get
			{
				// Tipi is stored as long and is cast back to enFatTipi here for the text lookup.
				return Dil.klYazi.FatTipi((enFatTipi)Tipi, false);
			}
		}

		public string GUI_OdemeTipi
		{
			get
			{
				return Dil.klYazi.FatOdemeTipi((enFatTipi_Odemenin)odemeTipi);
			}
		}

		public string GUI_ToplamPara
		{
			get
			{
				return YrdStrFormat.ParayiFormatla(ToplamPara, id_defter);
			}
		}

		public string GUI_ToplamWeight
		{
			get
			{
				return Dil.klYazi.fnAgramWeightToReadableForm(totalWeightInGrams);
			}
		}

		public string GUI_IsYanlis
		{
			get
			{
				// Compares isYanlis with the stored value of enStatusFatKasa.Yalnys and converts
				// the result to Excel boolean text.
				return Helper_Excel.Bool_To_Excel(isYanlis == YrdStrFormat.Degeri(enStatusFatKasa.Yalnys));
			}
		}

		public string GUI_IsVarKapatmaTarihi
		{
			get
			{
				// Stays false unless all three checks pass: Tipi is CIKAN_SATILAN, a close date is
				// set, and odemeTipi is Veresiye or Parca.
				bool value = false;
				if (Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN))
				{
					if (lastDateToCloseThisTransaction != null)
					{
						if (odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye) |
							odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Parca))
						{
							value = true;
						}
					}
				}
				return Helper_Excel.Bool_To_Excel(value);
			}
		}

		public string GUI_KapatmaTarihi
		{
			get
			{
				// With no close date the cell is empty; otherwise the date is formatted with
				// triggerAutomaticDateAndTime false, whereas fnFormatla passes true.
				if (lastDateToCloseThisTransaction == null)
				{
					return OrtElz.BOSH;
				}
				return UzantilarOrtak.FormatlaTarihi((DateTime)lastDateToCloseThisTransaction, triggerAutomaticDateAndTime: false);
			}
		}

		/// <summary>
		/// Produces the payment schedule text. Entries with Amount &lt;= 0 are dropped, and if none
		/// are left the capitalized automatic caption in square brackets is returned, followed by
		/// monthlyPayment when one is given.
		/// </summary>
		public static string fnStrPaymentSchedule(
			IList<Aux_Invc_PayBy> schedules, 
			string? monthlyPayment = null)
        {
            string result = OrtElz.BOSH;
            // Because of ||, All is only evaluated when the list has elements, and a list whose
            // amounts are all zero is treated like an empty one.
            if (schedules.isYokElemanBunda() ||
				schedules.All(uno => uno.Amount <= 0))
            {
                result = Dil.klYazi.ToYazi(enYazilar.common_automaticLowercase);
                // Only the first character is upper-cased, and the rest of the caption keeps its
                // lowercase form.
                result = OrtElz.inSqBrackets(result.ToUpper()[0] + result.Substring(1));
				if (monthlyPayment != null)
				{
					result = Dil.klYazi.Anx_SPC(result) + monthlyPayment;
				}
            }
            else
            {
				// Example: entries of 100, 0 and 50 give two parts, "date: 100" and "date: 50",
				// joined by OrtElz.VIRGUL in list order.
				result = schedules.Where(uno => uno.Amount > 0)
						.Select(uno => Dil.klYazi.Anx_CLN(uno.PayBy.ToShortDateString()) + UzantilarOrtak.MiktariFormatla(uno.Amount))
						.BirlestirToString(OrtElz.VIRGUL);
            }
            return result;
        }

		public string GUI_PaymentSchedule
		{
			get
			{				
				// Called without monthlyPayment, so an empty schedule shows only the bracketed
				// caption.
				return fnStrPaymentSchedule(lstPaymentSchedule);
			}
			set
			{
				// The value is discarded; the lstPaymentSchedule setter assigns here only to make
				// views re-read the getter.
				OnPropertyChanged(nameof(GUI_PaymentSchedule));
			}
		}

        /// <summary>
        /// The GUI_Kapatma colour, amount and percent properties are plain memory-only slots that
        /// this class never fills; it only reads GUI_KapatmaYuzdesi.
        /// </summary>
        public string GUI_KapatmaRengi { get; set; } = OrtElz.BOSH;

		public string GUI_KapatmaGecikdirildiRengi { get; set; } = OrtElz.BOSH;

        /// <summary>
        /// Gives the days from today to the close date, or 0 when there is no date or the closing
        /// is complete.
        /// </summary>
        public long GUI_KapatmayaKacGunKaldi { 
			get
			{
				long result = 0;

				if (lastDateToCloseThisTransaction.HasValue)
				{
					// A null GUI_KapatmaYuzdesi makes this lifted comparison false, so the result
					// stays 0.
					if (GUI_KapatmaYuzdesi < 100)
					{
						// Only the date parts are compared, so the time of day does not matter.
						// Example: a close date 10 days ahead gives 10, and one 3 days past gives
						// -3.
						result = (int)(((DateTime)lastDateToCloseThisTransaction).Date - DateTime.Now.Date).TotalDays;
					}
				}

				return result;
			}
		}

		public string GUI_KapatmaMiktariStr { get; set; } = OrtElz.BOSH;

        public decimal? GUI_KapatmaYuzdesi { get; set; }

		public decimal? GUI_KapatmaKalanYuzdesi { get; set; }

		public decimal? GUI_KapatmaMiktari { get; set; }

		public string GUI_KapatmaKalanMiktariStr { get; set; } = OrtElz.BOSH;

		public decimal? GUI_KapatmaKalanMiktari { get; set; }

		public string GUI_KapatmaExpectedMonthlyPayment { get; set; } = OrtElz.BOSH;

		public string sluj_iskonto
		{
			get
			{
				// Passes both the percentage and the add/subtract mode to
				// Isl_Fatura.toSlujDiscount, so the text depends on both fields.
				return Isl_Fatura.toSlujDiscount(iskonto, iskontoAyirEkleFiyatdan);
			}
		}

		/// <summary>
		/// Change due: received minus total, never negative. Example: received 120 and total 100
		/// give 20; received 80 gives 0.
		/// </summary>
		public decimal sluj_Gaytargy
		{
			get
			{
				decimal result = 0m;


				if (sluj_AlinanPara >= ToplamPara)
				{
					result = sluj_AlinanPara - ToplamPara;
				}

				return result;
			}

			set
			{
				// The value is ignored; the ToplamPara and sluj_AlinanPara setters assign zero
				// here only to refresh the change display.
				OnPropertyChanged(nameof(sluj_Gaytargy));
			}
		}

		/// <summary>
		/// The normal and promo lists are memory only and separate from lstKalems, and nothing in
		/// this class fills them.
		/// </summary>
		public ObservableCollection<FaturaKalemi> sluj_kalems_normal
		{
			get
			{
				return OrtElz.IfNull_New(ref _sluj_kalems_normal);
			}
			set
			{
				_sluj_kalems_normal = value;
				OnPropertyChanged(nameof(sluj_kalems_normal));
			}
		}

		public ObservableCollection<FaturaKalemi> sluj_kalems_promo
		{
			get
			{
				return OrtElz.IfNull_New(ref _sluj_kalems_promo);
			}
			set
			{
				_sluj_kalems_promo = value;
				OnPropertyChanged(nameof(sluj_kalems_promo));
			}
		}

		public bool sluj_hasPromo
		{
			get
			{
				// Reads lstKalems, not sluj_kalems_promo, so it reflects the stored line items.
				return lstKalems.Any(bir => bir.IsPromo);
			}
		}

		private string _KoduTxt;
		private string _id_depo1;
		private string _id_depo2;
		private string _id_depoPromo;
		private string _id_defter;
		private string _id_must1;
		private string _id_must2;
		private long _Tipi;
		private decimal _ToplamPara;
		private decimal _ToplamPara_Iskosuz;
		private decimal _iskonto;
		private long _odemeTipi;
		private string _Bellik;
		private decimal _dowletTutumy;
		private decimal _gaytargy;
		private ObservableCollection<FaturaKalemi> _lstKalems;
		private ObservableCollection<Aux_Invc_PayBy> _lstPaymentSchedule;
		private KassaHerekedi _nakitYaParcaOdeme;
		private decimal _sluj_AlinanPara;
		/// <summary>
		/// The discount mode defaults to the stored value of enAddSubtract.subtract, and the
		/// conversion rate defaults to 1.
		/// </summary>
		private long _iskontoAyirEkleFiyatdan = YrdStrFormat.Degeri(enAddSubtract.subtract);
		private string _sluj_buyruk_rengi;
		private decimal _conversionRateWalyuta = 1;
		private decimal _totalWeightInGrams;

		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_kodutxt, enYazilar.common_label_codeOf, true, true)]
		public string KoduTxt
		{
			get { return _KoduTxt; }
			set { _KoduTxt = value; OnPropertyChanged(nameof(KoduTxt)); }
		}

		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_id_depo_1, enYazilar.common_warehouse_1, true, false)]
		public string id_depo1
		{
			get { return _id_depo1; }
			set { _id_depo1 = value; OnPropertyChanged(nameof(id_depo1)); }
		}

		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_id_depo_2, enYazilar.common_warehouse_2, true, false)]
		public string id_depo2
		{
			get { return _id_depo2; }
			set { _id_depo2 = value; OnPropertyChanged(nameof(id_depo2)); }
		}

		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_id_defter, enYazilar.common_bookSingular, true, false)]
		public string id_defter
		{
			get { return _id_defter; }
			set
			{
				// Any new property derived from id_defter needs a notification line here, or bound
				// views will keep showing stale text.
				_id_defter = value;
				OnPropertyChanged(nameof(id_defter));
				OnPropertyChanged(nameof(sluj_isFarkliWalyutalar));
				OnPropertyChanged(nameof(GUI_ToplamPara));
				OnPropertyChanged(nameof(sluj_adi_walyuta_defter1));
				OnPropertyChanged(nameof(sluj_kurs_bellik));
			}
		}

		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_id_must_1, enYazilar.common_customerSingular, true, false)]
		public string id_must1
		{
			get { return _id_must1; }
			set { _id_must1 = value; OnPropertyChanged(nameof(id_must1)); }
		}

		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_id_must_2, enYazilar.common_customerSecondSingular, true, false)]
		public string id_must2
		{
			get { return _id_must2; }
			set { _id_must2 = value; OnPropertyChanged(nameof(id_must2)); }
		}

		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_tipi, enYazilar.common_type_generally, true, false)]
		public long Tipi
		{
			get { return _Tipi; }
			set
			{
				// Assigning the same type returns early and raises no notifications at all.
				if (value == _Tipi)
				{
					return;
				}
				_Tipi = value;
				// Changing the type refreshes GUI_Tipi and the visibility flags, all of which
				// depend on GiveDescription.fnDescFat(Tipi).
				OnPropertyChanged(nameof(Tipi));
				OnPropertyChanged(nameof(GUI_Tipi));
				OnPropertyChanged(nameof(IsOdemeTipiGorunsun));
				OnPropertyChanged(nameof(IsGaytargyWeAlnanPulGorunsin));
				OnPropertyChanged(nameof(IsMusteriGorunsun));
				OnPropertyChanged(nameof(IsDepoYaGorunsun));
				OnPropertyChanged(nameof(IsHesapGorunsun));
			}
		}

		[JsonProperty]
		[Column]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_toplam_para, enYazilar.totalMoney_generallyTotalMoney, true, true)]
		public decimal ToplamPara
		{
			get { return _ToplamPara; }
			set
			{
				_ToplamPara = value;
				OnPropertyChanged(nameof(ToplamPara));
				OnPropertyChanged(nameof(GUI_ToplamPara));
				// This assignment does not store zero anywhere; it only triggers the sluj_Gaytargy
				// notification so the derived change value is re-read.
				sluj_Gaytargy = decimal.Zero;
			}
		}

		
		[JsonProperty]
		[Column]
		public decimal ToplamPara_Iskosuz
		{
			get { return _ToplamPara_Iskosuz; }
			set
			{
				_ToplamPara_Iskosuz = value;
				OnPropertyChanged(nameof(ToplamPara_Iskosuz));
			}
		}
		
		[JsonProperty]
		[Column]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_iskonto, enYazilar.common_discount_general, true, true)]
		public decimal iskonto
		{
			get { return _iskonto; }
			set
			{
				// Values outside 0 to 99 are dropped silently and the previous value is kept; 99
				// is accepted and 100 is not.
				if (value < decimal.Zero || value > 99)
				{
					return;
				}
				_iskonto = value;
				OnPropertyChanged(nameof(iskonto));
			}
		}

		/// <summary>
		/// Carries the same fat_iskonto descriptor as iskonto, because it is the mode of that same
		/// discount.
		/// </summary>
		[JsonProperty]
		[Column]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_iskonto, enYazilar.common_discount_general, true, true)]
		public long iskontoAyirEkleFiyatdan
		{
			get
			{
				return _iskontoAyirEkleFiyatdan;
			}

			set
			{
				_iskontoAyirEkleFiyatdan = value;
				OnPropertyChanged(nameof(iskontoAyirEkleFiyatdan));
			}
		}

		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_odeme_tipi, enYazilar.common_invoicePaymentTypeTitle, true, false)]
		public long odemeTipi
		{
			get { return _odemeTipi; }
			set
			{
				_odemeTipi = value;
				OnPropertyChanged(nameof(odemeTipi));
				OnPropertyChanged(nameof(GUI_OdemeTipi));

			}
		}
		
		[JsonProperty]
		[Column]
		[Indexed]
		[_attrib_ObjeParcasi(_enParca_Objenin.common_noteSingular_generally, enYazilar.common_noteSingular_generally, true, true)]
		public string Bellik
		{
			get { return _Bellik; }
			set
			{
				_Bellik = value;
				OnPropertyChanged(nameof(Bellik));
			}
		}

		[JsonProperty]
		[Column]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_dowlet_tutumy, enYazilar.vat_generally, true, true)]
		public decimal dowletTutumy
		{
			get { return _dowletTutumy; }
			set
			{
				// Uses the same silent 0 to 99 range check as iskonto.
				if (value < decimal.Zero || value > 99)
				{
					return;
				}
				_dowletTutumy = value;
				OnPropertyChanged(nameof(dowletTutumy));
			}
		}

		
		[JsonProperty]
		[Column]
		[_attrib_ObjeParcasi(_enParca_Objenin.fat_gaytargy, enYazilar.UI_Frm_Fat_Gaytargy_Uzun, true, true)]
		public decimal gaytargy
		{
			get { return _gaytargy; }
			set
			{
				_gaytargy = value;
				OnPropertyChanged(nameof(gaytargy));
			}
		}

		
		/// <summary>
		/// Has JsonProperty but no Column, so line items travel in JSON but are not stored in the
		/// FATURA table.
		/// </summary>
		[JsonProperty]
		public ObservableCollection<FaturaKalemi> lstKalems
		{
			get { return _lstKalems; }
			set
			{
				_lstKalems = value;
				OnPropertyChanged(nameof(lstKalems));
			}
		}

		[JsonProperty]
		[Column]
		[Indexed]
		public bool isGruptaIlk { get; set; }

		[JsonProperty]
		[Column]
		[Indexed]
		public bool isGrupParcasi { get; set; }

		/// <summary>
		/// Is serialized but not stored as a column, like lstKalems.
		/// </summary>
		[JsonProperty]
		public KassaHerekedi nakitYaParcaOdeme
		{
			get
			{
				return _nakitYaParcaOdeme;
			}
			set
			{
				_nakitYaParcaOdeme = value;
				OnPropertyChanged(nameof(nakitYaParcaOdeme));
			}
		}

		
		[JsonProperty] [Column]
		public decimal sluj_AlinanPara
		{
			get
			{
				return _sluj_AlinanPara;
			}
			set
			{
				// Is stored and serialized; after each change it zeroes through sluj_Gaytargy to
				// refresh the derived change due.
				_sluj_AlinanPara = value;
				OnPropertyChanged(nameof(sluj_AlinanPara));
				sluj_Gaytargy = 0m;
			}
		}

		
		[JsonProperty][Column]
		public string sluj_buyruk_rengi
		{
			get
			{
				return _sluj_buyruk_rengi;
			}

			set
			{
				_sluj_buyruk_rengi = value;
				OnPropertyChanged(nameof(sluj_buyruk_rengi));
			}
		}

		
		[JsonProperty]
		[_attrib_ObjeParcasi(_enParca_Objenin.fatkasa_conversionRate, enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate, true, true)]
		[Column]
		public decimal conversionRateWalyuta
		{
			get
			{
				return _conversionRateWalyuta;
			}

			set
			{
				// Zero or negative rates are ignored, so the rate stays at the previous value,
				// which is 1 after construction.
				if (value <= decimal.Zero)
				{
					return;
				}
				_conversionRateWalyuta = value;
				OnPropertyChanged(nameof(conversionRateWalyuta));
			}
		}

		
		[JsonProperty]
		[Column]
		public string id_depoPromo
		{
			get
			{
				return _id_depoPromo;
			}

			set
			{
				_id_depoPromo = value;
				OnPropertyChanged(nameof(id_depoPromo));
			}
		}


		[JsonProperty]
		[Column]
		public decimal totalWeightInGrams
		{
			get
			{
				return _totalWeightInGrams;
			}
			set
			{
				_totalWeightInGrams = value;
				OnPropertyChanged(nameof(totalWeightInGrams));
			}			
		}

		
		/// <summary>
		/// JSON only; replacing the collection refreshes GUI_PaymentSchedule through its setter,
		/// but editing entries in place does not.
		/// </summary>
		[JsonProperty]
		public ObservableCollection<Aux_Invc_PayBy> lstPaymentSchedule
		{
			get
			{
				return _lstPaymentSchedule;
			}

			set
			{
				_lstPaymentSchedule = value;
				OnPropertyChanged(nameof(lstPaymentSchedule));
				GUI_PaymentSchedule = OrtElz.BOSH;
			}
		}



		/// <summary>
		/// Every default goes through the public setters, so each assignment also raises its
		/// notifications.
		/// </summary>
		public Fatura()
		{
			// The later assignment of OrtElz.CouchNoId replaces this GUID, so a new object ends
			// with that Id.
			Id = Guid.NewGuid().ToString().SafeString();
			dokuman_tipi = BazDbInfo.verEntityInfo<Fatura>().CloudType;
			id_must1 = OrtElz.IdSluj.Kontragent;
			id_must2 = OrtElz.IdSluj.Kontragent;
			id_depo1 = OrtElz.IdSluj.Depo;
			id_depo2 = OrtElz.IdSluj.Depo;
			id_depoPromo = OrtElz.CouchNoId;
			id_defter = OrtElz.IdSluj.Defter;
			gaytargy = decimal.Zero;
			dowletTutumy = decimal.Zero;
			Id = OrtElz.CouchNoId;
			StatusIsAktif = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
			Bellik = OrtElz.BOSH;
			odemeTipi = YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye);
			iskonto = decimal.Zero;
			ToplamPara_Iskosuz = decimal.Zero;
			ToplamPara = decimal.Zero;
			// The Tipi setter compares against the field default of 0 and raises notifications
			// only if the stored CIKAN_SATILAN value differs from it.
			Tipi = YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN);
			KoduTxt = OrtElz.BOSH;

			lstKalems = new ObservableCollection<FaturaKalemi>();
			isGrupParcasi = false;
			isGruptaIlk = false;
			nakitYaParcaOdeme = null;
			conversionRateWalyuta = 1;
			sluj_fat_kalem_bellikleri = OrtElz.BOSH;
			sluj_fat_bellik_lowered = OrtElz.BOSH;
			sluj_fat_kodutxt_lowered = OrtElz.BOSH;
			sluj_buyruk_rengi = OrtElz.BOSH;
			totalWeightInGrams = decimal.Zero;
			// sluj_fat_paymentschedule is not set here, so it stays null until assigned elsewhere.
			lstPaymentSchedule = new ObservableCollection<Aux_Invc_PayBy>();
		}




		public bool IsGaytargyWeAlnanPulGorunsin
		{
			get
			{
				// Needs both an offered payment type and OrtElz.IsAppMode_Full.
				return IsOdemeTipiGorunsun && OrtElz.IsAppMode_Full;
			}
		}

		/// <summary>
		/// Each of these flags calls GiveDescription.fnDescFat(Tipi) afresh; the Tipi setter
		/// notifies all of them when the type changes.
		/// </summary>
		public bool IsOdemeTipiGorunsun
		{
			get
			{
				return GiveDescription.fnDescFat(Tipi).isNakitOdenebilir;
			}
		}

		public bool IsMusteriGorunsun
		{
			get
			{
				// A non-null musteri entry in the type description means the customer field
				// applies to this type.
				return GiveDescription.fnDescFat(Tipi).musteri != null;
			}
		}

		public bool IsDepoYaGorunsun
		{
			get
			{
				return GiveDescription.fnDescFat(Tipi).depoYa != null;
			}
		}


		public bool IsHesapGorunsun
		{
			get
			{
				return GiveDescription.fnDescFat(Tipi).hesap != null;
			}
		}

		
		/// <summary>
		/// Is stored with an unbounded length but has no JsonProperty, so it is not serialized.
		/// </summary>
		[Column]
		[MaxLength(2147483647)]
		public string sluj_fat_kalem_bellikleri { get; set; }

		
		[Column]
		[MaxLength(2147483647)]
		[Indexed]
		public string sluj_fat_bellik_lowered { get; set; }

		
		/// <summary>
		/// This field and the one below are both stored, indexed and serialized, and are kept
		/// separate from the values they are derived from.
		/// </summary>
		[JsonProperty]
		[Column]
		[MaxLength(2147483647)]
		[Indexed]
		public string sluj_fat_kodutxt_lowered { get; set; }
		
		[JsonProperty]
		[Column]
		[MaxLength(2147483647)]
		[Indexed]
		public string sluj_fat_paymentschedule { get; set; }
	}
}
