/*
 * SQLite row of VWMALAKISI that ties an invoice (id, code, date, type, payment type) to a product.
 * It holds quantity, unit, price and warehouse fields. Only members marked Column are stored,
 * while JsonProperty marks what goes to JSON. The constructor hands each new row to
 * Isl_MalAkisi.fnYeniHareket. The sluj members are display helpers. Some are filled from outside.
 * Others compute text from the row and the product cache.
 */
using System;
using SQLite;
using Obnero.Ortak;
using Is3.Tipler;
using Is3.Dil;

namespace Is3.Islemler {
	
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	[OptInSerialize]
	[Table("VWMALAKISI",OnlyAttributedFields=true)]
	public class vwHarytHereketi : I_UniqueId {

		/// <summary>
		/// AutoIncrement key that SQLite assigns on insert.
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		[PrimaryKey, AutoIncrement]
		public long OtomatikId { get; set; }

		// PROMO
		// NULL ISE FATURADAKI ZARFID GIDER
		// NULL DEGIL ISE id_depoPromo BAKILIR OLUYA KADAR FATURA .Id KENDINE BAKAR
		[Newtonsoft.Json.JsonProperty]
		[Column]
		[Indexed]
		public string sluj_ZarfId { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string MalAkisiId { get; set; }


		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string FaturaId { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string FaturaKoduTxt { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		[Indexed]
		public DateTime FaturaTarihi { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		[Indexed]
		public long FaturaTipi { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public long FaturaOdemeTipi { get; set; }


		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string depoDAN { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string depoYA { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string MustId { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string id_must2 { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		[Indexed]
		public long isYanlis { get; set; }


		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string TerminalId { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string hesapId { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		[Indexed]
		public string UrunId { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal esasOlcu_SayisiToplam { get; set; }

		// BU FIYAT FT GIRISININ YAPILDIGI ZAMANKI ALIS Ess OLUYOR
		// ALISI OTURTANA DEMEK ISTIYORUZ
		// DEGISME YAPILAMAZ!
		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal esasOlcu_FiyatBiri { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string ekOlcu_Id { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal ekOlcu_Sayisi { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal ekOlcu_TemeleOrani { get; set; }

		/// <summary>
		/// Starts at one rather than zero when never set.
		/// </summary>
		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal orj_conversion_rate { get; set; } = decimal.One;

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal Fiyat_Toplam { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		[Indexed]
		public string Bellik { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public DateTime yaramlylykMohleti { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal iskonto { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string parentUrun { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string FaturaBellik { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public bool IsPromo { get; set; } // PROMODAN EZER SERAYA YOLLA

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public string IdPromo { get; set; } // PROMODAN EZER SERAYA YOLLA

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal kart_urun_satish_fiyati { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal kart_urun_alish_fiyati { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal kart_urun_minimum_satish_fiyati { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal kart_urun_4th_price { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal orj_fyt_biri_anaolc { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		public decimal orj_fyt_toplam { get; set; }

		[Newtonsoft.Json.JsonProperty]
		[Column]
		[Indexed]
		public decimal? x_effectiveSany { get; set; }

		/// <summary>
		/// A fresh Guid per instance that is neither a column nor a JSON field, so each load or
		/// deserialization gives a new value.
		/// </summary>
		private Guid _UniqueId = System.Guid.NewGuid();
		public Guid UniqueId {
			get { return _UniqueId; }
		}

		public vwHarytHereketi()
			: base() {
				// Field initializers such as orj_conversion_rate and _UniqueId have already run
				// when this call receives the row.
				Isl_MalAkisi.fnYeniHareket(this);
		}

		// SLUJ
		public string sluj_sonKullanimTarihi {
			get {
				// A date at or before yaramlylykTarihYok shows as MINUS instead of a formatted
				// date.
				if (this.yaramlylykMohleti <= OrtElz.yaramlylykTarihYok) {
					return OrtElz.MINUS;
				} else {
					return UzantilarOrtak.FormatlaTarihi(this.yaramlylykMohleti, false);
				}
			}
		}

		// SLUJ
		public string sluj_UrunAdi {
			get {
				return Kesh.Get._iSlujAdi<Urun>(UrunId);
			}
		}

		// SLUJ
		public long sluj_HangiOlcuyeGoreGosterilsin { get; set; }

		// SLUJ
		public string sluj_Tarihi {
			get {
				// The invoice date is shown only when MalAkisiId is a real id; otherwise SORAG is
				// returned.
				if (OrtElz.notNoId(MalAkisiId)) {
					return UzantilarOrtak.FormatlaTarihi(this.FaturaTarihi, true);
				} else {
					return OrtElz.SORAG;
				}
			}
		}

		// SLUJ
		// SATIR TOTALLARI HESAPLANIP OZEL OLARAK BURAYA GELIYOR VE LISTBOXLARDA GERI DONME YAPIYORUZ
		public decimal sluj_RunTotal { get; set; }

		// SLUJ
		public decimal sluj_raporActualMiktar { get; set; }

		// SLUJ
		public string sluj_raporActualMiktarYaziyla {
			get {
				var hangiOlcu = this.sluj_HangiOlcuyeGoreGosterilsin;
				var miktar = this.sluj_raporActualMiktar;

				// Reads the product from the cache and asks for its unit with code hangiOlcu.
				var urnoo = Kesh.Get.Tek<Urun>(this.UrunId);
				var urnOlcuvar = Isl_Urun.sluj_EkOlcuyuVer(urnoo, hangiOlcu);
				// URUN OZELINDE BU OLCU VAR MI YOK MU ONA BAK...
				if (urnOlcuvar == null) {
					// When that code is not defined for the product, walks down one code at a time
					// to 0 and takes the first defined unit. A negative code skips the loop.
					for (long bu = hangiOlcu; bu >= 0; bu--) {
						urnOlcuvar = Isl_Urun.sluj_EkOlcuyuVer(urnoo, bu);
						if (urnOlcuvar != null) {
							break;
						}
					}
				}
				if (urnOlcuvar == null) {
					// With no unit found, shows the raw quantity with the product's base unit
					// name.
					return klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(miktar, 0)) + Kesh.Get._name<Olcu_Birimi>(urnoo.OlcuBirimi);
				} else {
					// Divides by the unit's temeleOrani. Example: a quantity of 24 with a ratio of
					// 12 shows 2 followed by that unit's name.
					return klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(miktar / urnOlcuvar.temeleOrani, 0)) + Kesh.Get._name<Olcu_Birimi>(urnOlcuvar.olcuId);
				}
			}
		}

	}
}
