/*
 * Envelope document that groups standalone invoices and cash movements with two ordering lists. It
 * also keeps a terminal, worker, mark and date for the ypn, yln and tasdik stages. The constructor
 * fills every stage with the current terminal and contragent and the earliest UTC date. The
 * sluj_fatlar, sluj_kasalar and sluj_akislar lists lack JsonProperty, so under opt-in
 * serialization they are never stored. fnReadFromLocalDb rebuilds envelopes from rows of the local
 * SQLite store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using static Is3.Islemler.YerliDb;
using System.Reactive.Linq;
using Is3.Tipler;
using SQLite;
using Is3.Islemler;
using Obnero.Ortak;
using Is3.Desc;
using Is3.Dil;

namespace Is3.Islemler {
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	[OptInSerialize]
	public class y_Zarf : _TemelObje_02_Id {
		// BAGIMSIZ FAT KODLADI
		[JsonProperty]
		public List<Fatura> lst_fatura { get; set; }

		[JsonProperty]
		public List<KassaHerekedi> lst_kasa { get; set; }

		// PROMO DEN MUST SIRALA KISMI
		[JsonProperty]
		public List<string> toparFat_sira_must { get; set; }

		// PROMO DEN URUN SIRALAMA KISMI
		[JsonProperty]
		public List<FaturaKalemi> toparFat_sira_urun { get; set; }


		// IZLENEBILIRLIK
		[JsonProperty]
		public string ypn_terminal { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public string ypn_isci { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public string yln_terminal { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public string yln_isci { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public DateTime yln_tarihi { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public string yln_bellik { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public string tasdik_terminal { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public string tasdik_isci { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public string tasdik_bellik { get; set; }

		// IZLENEBILIRLIK
		[JsonProperty]
		public DateTime tasdik_tarihi { get; set; }

		[JsonProperty]
		public string id_depoPromo { get; set; }

		[System.Text.Json.Serialization.JsonIgnore]
		[JsonIgnore]
		public bool sluj_isInvoiceTx {
			get {
				// Ignored by both JSON serializers; true as soon as lst_fatura holds any element.
				return lst_fatura.isVarElemanBunda();
			}
		}

		// SLUJ
		public bool sluj_hasPromo {
			get {
				if (sluj_isVar_BagimsizFatlar()) {
					// False with no invoices; otherwise true when any invoice reports a promo.
					return lst_fatura.Any(fat => fat.sluj_hasPromo) ? true : false;
				} else {
					return false;
				}
			}
		}

		public y_Zarf()
			: base() {
			// Starts with the no-id value and the y_Zarf cloud type as document type.
			this.Id = OrtElz.CouchNoId;
			this.dokuman_tipi = BazDbInfo.verEntityInfo<y_Zarf>().CloudType;
			this.StatusIsAktif = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
			this.lst_fatura = new List<Fatura>();
			this.lst_kasa = new List<KassaHerekedi>();
			this.id_depoPromo = OrtElz.CouchNoId;
			this.ypn_isci = OrtElz.IdSluj.Kontragent;
			this.ypn_terminal = OrtElz.IdSluj.Terminal;
			this.yln_bellik = OrtElz.BOSH;
			this.yln_isci = OrtElz.IdSluj.Kontragent;
			// DateTimeOffset.MinValue.UtcDateTime is the earliest DateTime with Utc kind.
			this.yln_tarihi = DateTimeOffset.MinValue.UtcDateTime;
			this.yln_terminal = OrtElz.IdSluj.Terminal;
			this.tasdik_bellik = OrtElz.BOSH;
			this.tasdik_isci = OrtElz.IdSluj.Kontragent;
			this.tasdik_tarihi = DateTimeOffset.MinValue.UtcDateTime;
			this.tasdik_terminal = OrtElz.IdSluj.Terminal;
			this.toparFat_sira_must = new List<string>();
			this.toparFat_sira_urun = new List<FaturaKalemi>();
		}

		public bool sluj_isVar_BagimsizFatlar() {
			return lst_fatura.isVarElemanBunda() ? true : false;
		}

		public bool sluj_isVar_BagimsizKasalar() {
			return lst_kasa.isVarElemanBunda() ? true : false;
		}

		// ISLEYICI
		// BU DEGISKEN ASLA DB ACILDIGI ZAMAN FALAN DOLDURULMAMALI
		// PROMO RUNNED DURUMLAR ALTINDA OKUNMALI
		public List<Fatura> sluj_fatlar { get; set; }
		// ISLEYICI
		// BU DEGISKEN ASLA DB ACILDIGI ZAMAN FALAN DOLDURULMAMALI
		// PROMO RUNNED DURUMLAR ALTINDA OKUNMALI
		public List<KassaHerekedi> sluj_kasalar { get; set; }		
		// ISLEYICI
		// BU DEGISKEN ASLA DB ACILDIGI ZAMAN FALAN DOLDURULMAMALI
		// PROMO RUNNED DURUMLAR ALTINDA KULLANILMALI
		public List<vwHarytHereketi> sluj_akislar { get; set; }

		public static List<y_Zarf> fnReadFromLocalDb(SQLiteConnection dcon, IEnumerable<string> ids) {
			if (ids.isVarElemanBunda()) {
				// Duplicate ids are dropped before the filter is built.
				var lstSearch = ids.Distinct().ToList();
				var cloudType = BazDbInfo.verEntityInfo<y_Zarf>().CloudType;
				// Keeps only rows whose tip_ana is the y_Zarf cloud type, then narrows them to the
				// requested ids on the IdInCouchDb column.
				var qu1 = dcon.Table<YerliDb.CouchdbObjeKayitli>().Where((bir) => bir.tip_ana == cloudType);
				var qu2 = Helper_Sqlite._fnCustomWhere(qu1, dcon, lstSearch, Obnero.Ortak.SqlMap.ObjeKayitli.IdInCouchDb);
				var lstRead = qu2.ToList();
				// Each row becomes a change-feed entry whose slujReel_Zarf is returned. Results
				// follow row order, not id order, and missing ids are simply absent.
				var lstYapZarf = lstRead.Select<CouchdbObjeKayitli, y_Zarf>((uno) => {
					_YekeChangeFeed yek = _YekeChangeFeed.from_CouchdbObjeKayitli(uno, false);
					return yek.slujReel_Zarf;
				}).ToList();

				return lstYapZarf;
			} else {
				// With no ids it returns an empty list without querying.
				return new List<y_Zarf>();
			}
		}
	}
}
