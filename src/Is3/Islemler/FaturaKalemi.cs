/*
 * Holds one line of a document: a product, the unit it is counted in with that unit's ratio to the
 * product's base unit, quantities in both units, unit prices with and without a percentage
 * adjustment, and the resulting totals. Property setters cascade. A new count or ratio recomputes
 * the base-unit quantity, and that quantity's setter recomputes the adjusted price and both
 * totals. These cascades run only while sluj_fSuppressCascadingChanges is false. The flag starts
 * true, so loading and construction write raw values, and the sluj_Fn_EsasOlceGoreSayi_* methods
 * clear it for their duration and then restore it.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Obnero.Ortak;
using static Is3.YrdStrFormat;
using Is3.Dil;
using Is3.Tipler;
using Is3.EkObjeler;

namespace Is3.Islemler
{
	/// <summary>
	/// Opt-in serialization stores only members marked JsonProperty, so the sluj-prefixed display
	/// helpers and the suppression flag are never saved.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[OptInSerialize]
	public class FaturaKalemi : _TemelObje_02_Id
	{
		public long _sluj_sira_no;
		/// <summary>
		/// Read from the product, so each access goes through the slujUrunBu lookup.
		/// </summary>
		public long sluj_ToparUcinSiraNo { get { return slujUrunBu.toparFakturaSiraNo; } }
		public long sluj_sira_no { get { return _sluj_sira_no; } set { _sluj_sira_no = value; OnPropertyChanged("sluj_sira_no"); } }

		private Urun _slujUrunBu;
		private bool _sluj_IsHataliUrun;

		/// <summary>
		/// True when the counting unit is the product's base unit. The setter ignores its value and
		/// only raises a change notice to refresh bindings.
		/// </summary>
		public bool sluj_TemelOraniReadOnly { get { return (Id_EsasOlcu == Id_ekOlcu); } set { OnPropertyChanged("sluj_TemelOraniReadOnly"); } }

		/// <summary>
		/// Falls back to today when the expiry field holds the "no date" sentinel, so bindings
		/// always get a real date.
		/// </summary>
		public DateTime sluj_SonKT
		{
			get
			{
				if (this.yaramlylykMohleti != OrtElz.yaramlylykTarihYok)
					return this.yaramlylykMohleti;

				return DateTime.Today;
			}
			set
			{
				this.yaramlylykMohleti = value;
				OnPropertyChanged("sluj_SonKT");
			}
		}

		public string urun_Adi { get { return Is3.Islemler.Kesh.Get._iSlujAdi_IzinBazli<Urun>(this._Id_Urun); } }

		public string Id_EsasOlcu { get { return slujUrunBu.OlcuBirimi; } }

		/// <summary>
		/// While true, the price and quantity setters only store and notify and skip every
		/// dependent recalculation.
		/// </summary>
		public bool sluj_fSuppressCascadingChanges { get; set; } = true;

		public FaturaKalemi()
		{
			this.dokuman_tipi = BazDbInfo.verEntityInfo<FaturaKalemi>().CloudType;
			this.StatusIsAktif = enStatusFatKasa.Dogry.Degeri();
			// Keeps the flag on through the assignments below so none of them triggers a cascade.
			this.sluj_fSuppressCascadingChanges = true;
			this._iskontoAyirEkleFiyatdan = enAddSubtract.subtract.Degeri();
			this.IdPromo = OrtElz.CouchNoId;
			this.AkisTipi = enAkisTipiFatKalemi.NormalAkis.Degeri();
			this.yaramlylykMohleti = OrtElz.yaramlylykTarihYok;
			this.Bellik = OrtElz.BOSH;
			this.iskonto = 0;
			this.Fiyat_Toplam = 0;
			this.Fiyat_Toplam_Iskosuz = 0;
			// A ratio of 1 means the line starts counted in the base unit, and it keeps the
			// divisions by this ratio away from zero.
			this.ekOlcu_TemeleOrani = 1;
			this.ekOlcu_Sayisi = 1;
			this.esasOlc_FiyatBiri_Iskosuz =  0;
			this.esasOlc_SayisiToplam = 0;
			this.esasOlc_FiyatBiri = 0;
			this.Id_ekOlcu = OrtElz.CouchNoId;
			this.Id_Urun = OrtElz.CouchNoId;
			this.parentUrun = OrtElz.CouchNoId;
			this.kart_urun_satish_fiyati = 0;
			this.kart_urun_alish_fiyati = 0;
			this.kart_urun_minimum_satish_fiyati = 0;
			this.sluj_id_walyuta = OrtElz.IdSluj.Walyuta;
			this.anaOlcuAnaDovizFiyatBiriIskosuz = null;
			this.conversionRateWalyuta = 1;
		}

		public Olcu_Birimi sluj_Olc_Ana
		{
			get { return Is3.Islemler.Kesh.Get.Tek<Olcu_Birimi>(slujUrunBu.OlcuBirimi); }
			// Setters like this one discard the value, so assigning anything, null included, just
			// refreshes the binding.
			set { OnPropertyChanged("sluj_Olc_Ana"); }
		}

		public Olcu_Birimi sluj_Olc_Ek
		{
			get { return Is3.Islemler.Kesh.Get.Tek<Olcu_Birimi>(Id_ekOlcu); }
			set { OnPropertyChanged("sluj_Olc_Ek"); }
		}

		public string sluj_SayisiEkOlc
		{
			get { return klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(this.ekOlcu_Sayisi)) + Uzantilar_String.SafeString(sluj_Olc_Ana.Adi); }
		}

		public string sluj_TemeleOrani
		{
			get { return sluj_fnVerTemeleOraniStringHali(this.sluj_Olc_Ana.Adi, this.sluj_Olc_Ek.Adi, this.ekOlcu_TemeleOrani); }
		}

		public Urun slujUrunBu
		{
			get
			{
				// Id_Urun clears _slujUrunBu, so after a product change this lookup receives an
				// empty field together with the new id.
				return Kesh.Get.FreshObjeTek(ref _slujUrunBu, this.Id_Urun);
			}
			set { _slujUrunBu = value; OnPropertyChanged("slujUrunBu"); }
		}

		public Is3.Islemler.FaturaKalemi slujGrupFatura_Sablonu;

		public bool sluj_IsHataliUrun { get { return this._sluj_IsHataliUrun; } set { this._sluj_IsHataliUrun = value; OnPropertyChanged("sluj_IsHataliUrun"); } }
		/// <summary>
		/// Builds text such as 1, the extra unit name, the equals sign, 12, the base name for ratio
		/// 12. A ratio of 0.5 is shown inverted as 1 base = 2 extra so the number is at least 1,
		/// and a ratio of zero or less gives the unknown-value text.
		/// </summary>
		public static string sluj_fnVerTemeleOraniStringHali(string adiOlc_Ana, string adiOlc_Ek, decimal temeleOrani)
		{
			adiOlc_Ana = adiOlc_Ana.SafeString(); adiOlc_Ek = adiOlc_Ek.SafeString();
			string style_str = klYazi.Anx_SPC("1") + adiOlc_Ek + OrtElz.EQUAL + klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(temeleOrani)) + adiOlc_Ana;
			if (temeleOrani <= 0)
			{ style_str = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown); }
			else if (temeleOrani < 1)
			{ style_str = klYazi.Anx_SPC("1") + adiOlc_Ana + OrtElz.EQUAL + klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(1 / temeleOrani)) + adiOlc_Ek; }
			return style_str;
		}

		public string slujGrupFatura_UrunSayisi
		{
			get
			{
				// A zero quantity shows as empty instead of formatting a zero line.
				if (this.esasOlc_SayisiToplam == 0)
					return OrtElz.BOSH;

				// Formats this line against slujGrupFatura_Sablonu, the template line stored on
				// the object.
				string r = Is3.EkObjeler._UrunSayisi.fnFormatla_GrupFatIcin(this, slujGrupFatura_Sablonu, true);

				return r;
			}
			set
			{
				OnPropertyChanged("slujGrupFatura_UrunSayisi");
			}
		}

		public string slujGrupFatura_UrunSayisi_NoParaAdi
		{
			get
			{
				if (this.esasOlc_SayisiToplam == 0)
					return OrtElz.BOSH;

				string r = Is3.EkObjeler._UrunSayisi.fnFormatla_GrupFatIcin(this, slujGrupFatura_Sablonu, true, null, true);

				return r;
			}
			set
			{
				OnPropertyChanged("slujGrupFatura_UrunSayisi_NoParaAdi");
			}
		}

		[JsonProperty]
		public string Id_Urun
		{
			get { return this._Id_Urun; }
			set
			{
				_Id_Urun = value;
				OnPropertyChanged("Id_Urun");
				// Clears the stored product so Id_EsasOlcu, sluj_Olc_Ana and the other
				// product-based reads follow the new id.
				slujUrunBu = null;
			}
		}

		[JsonProperty]
		public string Id_ekOlcu
		{
			get { return this._Id_ekOlcu; }
			set
			{
				this._Id_ekOlcu = value;
				OnPropertyChanged("Id_ekOlcu");

				// When cascades are on, a unit change also loads that unit's ratio from the
				// product's extra-unit list. It uses 1 when the unit is not listed, and then
				// refreshes the dependent display properties through their notify-only setters.
				if (sluj_fSuppressCascadingChanges)
					return;

				var temeleOran = Kesh.Get.Tek<Urun>(this.Id_Urun).lst_EkOlculer
				.Where(bir => bir.olcuId == Id_ekOlcu)
				.FirstOrDefault();
				if (temeleOran != null)
				{
					this.ekOlcu_TemeleOrani = temeleOran.temeleOrani;
				}
				else
				{
					this.ekOlcu_TemeleOrani = 1;
				}
				sluj_TemelOraniReadOnly = false;
				this.slujGrupFatura_IsEkOlcuFarkli = false;

				this.sluj_Olc_Ek = null;
			}
		}

		/// <summary>
		/// Adds sayi in base units by converting it to the current counting unit, rounded to 4
		/// places. For example, with ratio 12, count 1 and total 12, adding 5 gives count 1.4167
		/// and total 17.0004. That differs from the expected 17, so the line falls back to the base
		/// unit with count 17.
		/// </summary>
		public void sluj_Fn_EsasOlceGoreSayi_ADD(decimal sayi)
		{
			var bOldValue = this.sluj_fSuppressCascadingChanges;
			if (bOldValue == true)
				this.sluj_fSuppressCascadingChanges = false;

			decimal yeniToplam = this.esasOlc_SayisiToplam + sayi;

			this.ekOlcu_Sayisi += Math.Round((sayi / this.ekOlcu_TemeleOrani), 4);
			if (yeniToplam != this.esasOlc_SayisiToplam)
				this.sluj_Fn_EsasOlceGoreSayi_SET_Forcibly(yeniToplam);

			if (bOldValue == true)
				this.sluj_fSuppressCascadingChanges = true;

			return;
		}
		/// <summary>
		/// Same conversion as the ADD method but replaces the quantity. With ratio 3 and sayi 10,
		/// the count 3.3333 gives 9.9999, so the line is switched to the base unit with count 10.
		/// </summary>
		public void sluj_Fn_EsasOlceGoreSayi_SET(decimal sayi)
		{
			var bOldValue = this.sluj_fSuppressCascadingChanges;
			if (bOldValue == true)
				this.sluj_fSuppressCascadingChanges = false;

			this.ekOlcu_Sayisi = Math.Round((sayi / this.ekOlcu_TemeleOrani), 4);
			if (this.esasOlc_SayisiToplam != sayi)
				this.sluj_Fn_EsasOlceGoreSayi_SET_Forcibly(sayi);

			if (bOldValue == true)
				this.sluj_fSuppressCascadingChanges = true;

			return;
		}
		/// <summary>
		/// Moves the line to the base unit at ratio 1. The unit is assigned first because its
		/// cascading setter reloads the ratio from the product, and the explicit ratio of 1 then
		/// overrides that.
		/// </summary>
		public void sluj_Fn_EsasOlceGoreSayi_SET_Forcibly(decimal sayiEsasOlceGore)
		{
			var bOldValue = this.sluj_fSuppressCascadingChanges;
			if (bOldValue == true)
				this.sluj_fSuppressCascadingChanges = false;

			this.Id_ekOlcu = this.Id_EsasOlcu;
			ekOlcu_TemeleOrani = 1;
			ekOlcu_Sayisi = sayiEsasOlceGore;

			if (bOldValue == true)
				this.sluj_fSuppressCascadingChanges = true;

			return;
		}

		public bool slujGrupFatura_IsEkOlcuFarkli { get { return this.ekOlcu_TemeleOrani != 1; } set { OnPropertyChanged("slujGrupFatura_IsEkOlcuFarkli"); } }
		
		/// <summary>
		/// Reprices the base-unit unadjusted price from the stored main-currency price at the new
		/// rate.
		/// </summary>
		public void fnSetNewConversionRateWalyuta(decimal tazeKurs)
		{
			if (this.conversionRateWalyuta != tazeKurs)
				this.conversionRateWalyuta = tazeKurs;

			// Kept aside because the price setter below, when cascades are on, overwrites the
			// main-currency price with the new price converted back and rounded. Restoring the
			// copy keeps the original figure from drifting with each rate change.
			var anaOlcuAnaDovizFiyatBiriIskosuz_temp = this.anaOlcuAnaDovizFiyatBiriIskosuz;
			decimal new_esasOlc_FiyatBiri_Iskosuz = anaOlcuAnaDovizFiyatBiriIskosuz_temp.verWalyutadakyBahasyny(tazeKurs);
			if (this.esasOlc_FiyatBiri_Iskosuz != new_esasOlc_FiyatBiri_Iskosuz)
			{
				esasOlc_FiyatBiri_Iskosuz = new_esasOlc_FiyatBiri_Iskosuz;
				this.anaOlcuAnaDovizFiyatBiriIskosuz = anaOlcuAnaDovizFiyatBiriIskosuz_temp;
				OnPropertyChanged("slujGrupFatura_UrunSayisi");
				OnPropertyChanged("slujGrupFatura_UrunSayisi_NoParaAdi");
			}
		}

		[JsonProperty]
		public decimal esasOlc_FiyatBiri
		{
			get { return this._esasOlc_FiyatBiri; }
			set
			{
				this._esasOlc_FiyatBiri = value; OnPropertyChanged("esasOlc_FiyatBiri");
			}

		}

		[JsonProperty]
		public decimal esasOlc_FiyatBiri_Iskosuz
		{
			get { return this._esasOlc_FiyatBiri_Iskosuz; }
			set
			{
				this._esasOlc_FiyatBiri_Iskosuz = value; 
				OnPropertyChanged("esasOlc_FiyatBiri_Iskosuz");
				OnPropertyChanged("ekOlcu_FiyatBiri_Iskosuz");

				// With cascades on, assigning the quantity to itself recomputes the adjusted price
				// and totals for the new price. The main-currency copy is then re-derived at the
				// current rate.
				if (sluj_fSuppressCascadingChanges)
				{
					return;
				}
				this.esasOlc_SayisiToplam = esasOlc_SayisiToplam;
				this.anaOlcuAnaDovizFiyatBiriIskosuz = this.esasOlc_FiyatBiri_Iskosuz.toDovuzAna(conversionRateWalyuta).fnRoundTheNumber(4);
			}

		}

		[JsonProperty]
		public decimal esasOlc_SayisiToplam
		{
			get { return this._esasOlc_SayisiToplam; }
			set
			{
				this._esasOlc_SayisiToplam = value;
				OnPropertyChanged("esasOlc_SayisiToplam");

				if (sluj_fSuppressCascadingChanges)
				{
					return;
				}
				// The flag is raised while derived fields are written and lowered afterwards. The
				// body runs only when it was false, so lowering it restores the earlier state.
				this.sluj_fSuppressCascadingChanges = true;

				this.Fiyat_Toplam_Iskosuz = this.esasOlc_FiyatBiri_Iskosuz * this.esasOlc_SayisiToplam;
				// The adjustment is a discount by default and a surcharge when
				// iskontoAyirEkleFiyatdan equals add. If the percent helper turns 10 at 10% into
				// 9, a quantity of 3 gives totals of 30 unadjusted and 27 adjusted.
				var sutunIskontolu_yeniHesabi = Obnero.Ortak.UzantilarOrtak.fnPercent_Subtract(this.esasOlc_FiyatBiri_Iskosuz, this.iskonto, 4);

				if (this.iskontoAyirEkleFiyatdan == enAddSubtract.add.Degeri())
					sutunIskontolu_yeniHesabi = Obnero.Ortak.UzantilarOrtak.fnPercent_Add(this.esasOlc_FiyatBiri_Iskosuz, this.iskonto, 4);

				this.esasOlc_FiyatBiri = sutunIskontolu_yeniHesabi.fnRoundTheNumber(4);
				this.Fiyat_Toplam = this.esasOlc_FiyatBiri * this.esasOlc_SayisiToplam;

				this.sluj_fSuppressCascadingChanges = false;

				OnPropertyChanged("slujGrupFatura_UrunSayisi");
				OnPropertyChanged("slujGrupFatura_UrunSayisi_NoParaAdi");
			}

		}

		[JsonProperty]
		public decimal ekOlcu_Sayisi
		{
			get { return this._ekOlcu_Sayisi; }
			set
			{
				this._ekOlcu_Sayisi = value;
				OnPropertyChanged("ekOlcu_Sayisi");
				OnPropertyChanged("sluj_SayisiEkOlc");
				if (sluj_fSuppressCascadingChanges)
				{
					return;
				}

				// The base-unit quantity is the count times the ratio, rounded to 4 places.
				this.esasOlc_SayisiToplam = ((value * this.ekOlcu_TemeleOrani).fnRoundTheNumber(4));
			}

		}

		[JsonProperty]
		public decimal ekOlcu_TemeleOrani
		{
			get { return this._ekOlcu_TemeleOrani; }
			set
			{
				// Values of zero or less are ignored, so the stored ratio stays positive after
				// construction and the divisions by it elsewhere never divide by zero.
				if (value <= 0)
					return;

				this._ekOlcu_TemeleOrani = value;
				OnPropertyChanged("ekOlcu_TemeleOrani");
				OnPropertyChanged("sluj_TemeleOrani");

				OnPropertyChanged("ekOlcu_FiyatBiri_Iskosuz");
					
				if (sluj_fSuppressCascadingChanges)
				{
					return;
				}

				var eniSsyChku_yuvarlanan = value.fnRoundTheNumber(4);
				// Counting in the base unit forces the comparison value to 1.
				if (Id_ekOlcu == Id_EsasOlcu)
					eniSsyChku_yuvarlanan = 1;
				if (eniSsyChku_yuvarlanan != value)
				{
					this._ekOlcu_TemeleOrani = value;
					OnPropertyChanged("ekOlcu_TemeleOrani");
					OnPropertyChanged("sluj_TemeleOrani");
				}

				// A new ratio with an unchanged count changes the base-unit quantity, which in
				// turn reprices the totals.
				this.esasOlc_SayisiToplam = ((this.ekOlcu_Sayisi) * this.ekOlcu_TemeleOrani);

				OnPropertyChanged("slujGrupFatura_IsEkOlcuFarkli");
				OnPropertyChanged("sluj_Olc_Ek");
			}

		}

		[JsonProperty]
		public decimal Fiyat_Toplam
		{
			get { return this._Fiyat_Toplam; }
			set { this._Fiyat_Toplam = value; OnPropertyChanged("Fiyat_Toplam"); }

		}

		[JsonProperty]
		public decimal Fiyat_Toplam_Iskosuz
		{
			get { return this._Fiyat_Toplam_Iskosuz; }
			set { this._Fiyat_Toplam_Iskosuz = value; OnPropertyChanged("Fiyat_Toplam_Iskosuz"); }

		}

		private string _Id_Urun;
		private string _Id_ekOlcu;
		private decimal _esasOlc_FiyatBiri;
		private decimal _esasOlc_FiyatBiri_Iskosuz;
		private decimal _esasOlc_SayisiToplam;
		private decimal _ekOlcu_Sayisi;
		private decimal _ekOlcu_TemeleOrani;
		private decimal _Fiyat_Toplam;
		private decimal _Fiyat_Toplam_Iskosuz;
		private decimal _iskonto;
		private string _Bellik;
		private DateTime _yaramlylykMohleti;
		private string _IdPromo;
		private long _AkisTipi;
		private long _iskontoAyirEkleFiyatdan;
		[JsonProperty]
		public decimal iskonto
		{
			get
			{
				return this._iskonto;
			}
			set
			{
				// Only percentages from 0 to 99 inclusive are accepted, and others are ignored
				// without notice.
				if (value < 0 || value > 99)
					return;

				this._iskonto = value;
				OnPropertyChanged("iskonto");

				// Re-assigning the quantity to itself reruns the price and total recalculation
				// with the new percentage.
				if (sluj_fSuppressCascadingChanges == false)
					this.esasOlc_SayisiToplam = this.esasOlc_SayisiToplam;
				return;
			}
		}




		[JsonProperty]
		public string Bellik { get { return this._Bellik; } set { this._Bellik = value; OnPropertyChanged("Bellik"); } }

		[JsonProperty]
		public DateTime yaramlylykMohleti { get { return this._yaramlylykMohleti; } set { this._yaramlylykMohleti = value; OnPropertyChanged("yaramlylykMohleti"); } }

		[JsonProperty]
		public string parentUrun { get; set; }

		[JsonProperty]
		public string IdPromo { get { return this._IdPromo; } set { this._IdPromo = value; OnPropertyChanged("IdPromo"); } }

		[JsonProperty]
		public long AkisTipi { get { return this._AkisTipi; } set { this._AkisTipi = value; OnPropertyChanged("AkisTipi"); } }

		/// <summary>
		/// True only for the promotional flow type.
		/// </summary>
		public bool IsPromo { get { return (AkisTipi == enAkisTipiFatKalemi.PromoAkisi.Degeri()); } }

		/// <summary>
		/// A per-counting-unit view of the base price. At ratio 12 and base price 2.5 it reads 30,
		/// and setting 30 stores 30 / 12 = 2.5 rounded to 4 places as the base price.
		/// </summary>
		public decimal ekOlcu_FiyatBiri_Iskosuz
		{
			get
			{
				return this.esasOlc_FiyatBiri_Iskosuz * this.ekOlcu_TemeleOrani;
			}
			set
			{
				decimal new_esasOlc_FiyatBiri_Iskosuz = (value / this.ekOlcu_TemeleOrani).fnRoundTheNumber(4);
				this.esasOlc_FiyatBiri_Iskosuz = new_esasOlc_FiyatBiri_Iskosuz;
			}
		}

		/// <summary>
		/// Serialized under the name berlenBaha, not its property name.
		/// </summary>
		[JsonProperty(PropertyName = "berlenBaha")]
		public decimal kart_urun_satish_fiyati { get; set; }
		[JsonProperty]
		public decimal kart_urun_alish_fiyati { get; set; }
		[JsonProperty]
		public decimal kart_urun_minimum_satish_fiyati { get; set; }
		[JsonProperty]
		public decimal kart_urun_4th_price { get; set; }
		[JsonProperty]
		public decimal? anaOlcuAnaDovizFiyatBiriIskosuz { get; set; }

		[JsonProperty]
		public decimal conversionRateWalyuta { get; set; }

		/// <summary>
		/// Changing between add and subtract reassigns the quantity, and that setter reprices when
		/// cascades are on.
		/// </summary>
		[JsonProperty]
		public long iskontoAyirEkleFiyatdan { get { return this._iskontoAyirEkleFiyatdan; } set { this._iskontoAyirEkleFiyatdan = value; OnPropertyChanged("iskontoAyirEkleFiyatdan"); this.esasOlc_SayisiToplam = this.esasOlc_SayisiToplam; } }

		/// <summary>
		/// The adjusted price per counting unit, derived from ekOlcu_FiyatBiri_Iskosuz in the same
		/// way the quantity setter adjusts the base price.
		/// </summary>
		public decimal ekOlcu_FiyatBiri
		{
			get
			{
				decimal r = Obnero.Ortak.UzantilarOrtak.fnPercent_Subtract(this.ekOlcu_FiyatBiri_Iskosuz, this.iskonto, 4).fnRoundTheNumber(4);
				if (this.iskontoAyirEkleFiyatdan == enAddSubtract.add.Degeri())
					r = Obnero.Ortak.UzantilarOrtak.fnPercent_Add(this.ekOlcu_FiyatBiri_Iskosuz, this.iskonto, 4).fnRoundTheNumber(4);
				return r;
			}
		}
		public string sluj_iskonto { get { return Isl_Fatura.toSlujDiscount(this.iskonto, this.iskontoAyirEkleFiyatdan); } }

		public string sluj_id_walyuta { get; set; }

	}
}
