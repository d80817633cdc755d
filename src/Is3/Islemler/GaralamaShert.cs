/*
 * Routing rules that choose which terminal an invoice is sent to. Each rule has an active flag and
 * a destination terminal. It has three conditions, each a mode (read as enShartTipi) with a value
 * list: invoice type, payment type and the kagent id. verDestinationTerminal walks the rules in
 * list order and returns the terminal of the first active rule whose conditions hold, or CouchNoId
 * when none do. The string-list properties convert the long lists to and from text in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Islemler;
using Is3.Dil;
using Obnero.Ortak;
using Is3.Tipler;
using Is3.Desc;
using Serilog;

namespace Is3.Islemler {
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	public class GaralamaShert : _TemelObje {
		
		private string _destinationTerminal;
		private bool _isAktif;

		[Newtonsoft.Json.JsonPropertyAttribute]
		public bool isAktif {
			get { return this._isAktif; }
			set {
				this._isAktif = value;
				OnPropertyChanged("isAktif");
			}
		}

		[Newtonsoft.Json.JsonPropertyAttribute]
		public long shert_FatTipi { get; set; }
		[Newtonsoft.Json.JsonPropertyAttribute]
		public long shert_OdemeTipi { get; set; }

		[Newtonsoft.Json.JsonPropertyAttribute]
		public long shert_KAg { get; set; }
		[Newtonsoft.Json.JsonPropertyAttribute]
		public string destinationTerminal {
			get { return this._destinationTerminal; }
			set {
				this._destinationTerminal = value;
				OnPropertyChanged("destinationTerminal");
			}
		}

		[Newtonsoft.Json.JsonPropertyAttribute]
		public List<long> lstFatTipleri { get; set; }

		[Newtonsoft.Json.JsonPropertyAttribute]
		public List<long> lstOdemeTipleri { get; set; }

		[Newtonsoft.Json.JsonPropertyAttribute]
		public List<string> lstKAg { get; set; }
		
		
		public GaralamaShert()
			: base() {
			// Starts inactive, sends to the current terminal and uses ALL for every condition, so
			// once enabled it matches any invoice until lists and modes are set.
			this.isAktif = false;
			this.destinationTerminal = OrtElz.IdSluj.Terminal;
			this.shert_FatTipi = YrdStrFormat.Degeri(enShartTipi.ALL);
			this.shert_KAg = YrdStrFormat.Degeri(enShartTipi.ALL);
			this.shert_OdemeTipi = YrdStrFormat.Degeri(enShartTipi.ALL);
			this.lstFatTipleri = new List<long>();
			this.lstOdemeTipleri = new List<long>();
			this.lstKAg = new List<string>();
		}

		// SLUJ
		public List<string> sluj_lstFatTipleri_string {
			
			get { return _fnVerFromLong(this.lstFatTipleri); }
			set {
				// Each entry goes through long.Parse, so a non-numeric entry throws before the
				// list is replaced. Null passes through as null.
				this.lstFatTipleri = _fnVerFromString(value);
				OnPropertyChanged("sluj_lstFatTipleri_string");
			}
		}

		// SLUJ
		public List<string> sluj_lstOdemeTipleri_string {
			get { return _fnVerFromLong(this.lstOdemeTipleri); }
			set {
				this.lstOdemeTipleri = _fnVerFromString(value);
				OnPropertyChanged("sluj_lstOdemeTipleri_string");
			}
		}

		private List<string> _fnVerFromLong(List<long> liste) {
			if (liste == null) {
				return null;
			}
			return liste.Select(delegate(long vaar) {
				return vaar.ToString();
			}).ToList();
		}
		private List<long> _fnVerFromString(List<string> liste) {
			if (liste == null) {
				return null;
			}
			return liste.Select(delegate(string vaar) {
				return long.Parse(vaar);
			}).ToList();
		}

		// analyze et
		private static bool isShartaUyuyor<T>(enShartTipi hangiTipe, T buId, List<T> liste) {
			// ALL
			if (hangiTipe == 0) { return true; }

			// Mode 0 matches anything. In needs buId in the list and NotIn needs it absent; any
			// other mode passes. Example: In with list {2, 5} and id 3 gives false, while NotIn
			// with the same values gives true.
			if (hangiTipe == enShartTipi.In) {
				if (!liste.Contains(buId)) { return false; }
			} else if (hangiTipe == enShartTipi.NotIn) {
				if (liste.Contains(buId)) { return false; }
			}

			return true;
		}

		public static string verDestinationTerminal(Fatura toEkle) {
			// her adimda terminlire girmeyelim
			var config = OrtElz.terminalCur.sluj_lstGaralamaShert;
			// Reads the current terminal's rule list on each call and uses the invoice's Tipi,
			// odemeTipi and id_must1 as the three keys.
			return verDestinationTerminal(config, toEkle.Tipi, toEkle.odemeTipi, toEkle.id_must1);
		}
		public static string verDestinationTerminal(List<GaralamaShert> degerle, long fatTipi, long odemeTipi, string kagent) {
			string dest = OrtElz.CouchNoId;
			var fatDesc = GiveDescription.fnDescFat((enFatTipi)fatTipi);
			// The first match wins, so rule order decides the result when several rules fit. A
			// rule that fails a condition is skipped with continue, and the loop moves on to the
			// next rule.
			foreach (var bu in degerle) {
				if (bu.isAktif && GaralamaShert.isShartaUyuyor<long>((enShartTipi)bu.shert_FatTipi, fatTipi, bu.lstFatTipleri)) {
					// The payment condition applies only to CIKAN_SATILAN invoices; for any other
					// type it is ignored.
					if (fatTipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN)) {
						if (false == GaralamaShert.isShartaUyuyor<long>((enShartTipi)bu.shert_OdemeTipi, odemeTipi, bu.lstOdemeTipleri)) {
							continue;
						}
					}
					// The kagent condition applies only when the invoice type's description has a
					// musteri; otherwise any kagent passes.
					if (fatDesc.musteri != null) {
						if (false == GaralamaShert.isShartaUyuyor<string>((enShartTipi)bu.shert_KAg, kagent, bu.lstKAg)) {
							continue;
						}
					}
					dest = bu.destinationTerminal;
					break;
				}
			}
			return dest;
		}
	}
}
