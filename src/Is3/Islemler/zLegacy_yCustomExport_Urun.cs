/*
 * Legacy settings for exporting products to a sheet: name, mark, starting row and column, sort
 * field, header flag and sheet name. Most setters raise change notifications. export_headers and
 * sheet_name do not. The constructor sets the defaults through the setters, so notifications fire
 * during construction.
 */
using Newtonsoft.Json;
using Is3.Tipler;
using Is3.Dil;
using Obnero.Ortak;

namespace Is3.Islemler {
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	public class zLegacy_yCustomExport_Urun : _TemelObje_02_Id, _I_IdAdi<string>{
		
		public zLegacy_yCustomExport_Urun()
			: base(true) {
				this.Adi = OrtElz.BOSH;
				this.Bellik = OrtElz.BOSH;
				this.bas_setir = 1;
				this.bas_sutun = 1;
				// Sorts by m01_ToparSiraNo unless changed, replacing the LongNoId field default.
				this.sortBy = YrdStrFormat.Degeri(_enParca_Urun.m01_ToparSiraNo);
				this.export_headers = true;
				this.sheet_name = klYazi.ToYazi(enYazilar.sahypa_01nji, false);
		}

		private string _Adi;
		[JsonProperty]
		public string Adi {
			get { return this._Adi; }
			set {
				this._Adi = value;

				OnPropertyChanged("Adi");
			}
		}

		private string _Bellik;
		[JsonProperty]
		public string Bellik {
			get { return this._Bellik; }
			set {
				this._Bellik = value;

				OnPropertyChanged("Bellik");
			}
		}

		private int _bas_sutun = 1;
		[JsonProperty]
		public int bas_sutun {
			get { return this._bas_sutun; }
			set {
				// Only values of 1 or more are taken; 0 or a negative value is silently ignored
				// and keeps the old column.
				if (value >= 1) {
					this._bas_sutun = value;

					OnPropertyChanged("bas_sutun");
				}
			}
		}

		private int _bas_setir = 1;
		[JsonProperty]
		public int bas_setir {
			get { return this._bas_setir; }
			set {
				// Same rule as the column: values below 1 are dropped, so the row stays at least
				// 1.
				if (value >= 1) {
					this._bas_setir = value;

					OnPropertyChanged("bas_setir");
				}
			}
		}

		private long _sortBy = OrtElz.LongNoId;
		[JsonProperty]
		public long sortBy {
			get { return this._sortBy; }
			set {
				this._sortBy = value;

				OnPropertyChanged("sortBy");
			}
		}

		private bool _export_headers = true;
		[JsonProperty]
		public bool export_headers {
			get { return this._export_headers; }
			set {
				this._export_headers = value;
			}
		}

		private string _sheet_name = OrtElz.BOSH;
		[JsonProperty]
		// 31 den buyuk olamaz
		public string sheet_name {
			get { return this._sheet_name; }
			set {
				// Passes through SafeString; the length is not checked here.
				this._sheet_name = value.SafeString();
			}
		}

		public string I_sluj_Id {
			get { return this.Id; }
		}
		public string I_sluj_Adi {
			// Display name is the prefix from Isl_Ortak.verOnEk followed by Adi.
			get { return Is3.Islemler.Isl_Ortak.verOnEk<zLegacy_yCustomExport_Urun>(this) + this.Adi; }
		}
	}
}
