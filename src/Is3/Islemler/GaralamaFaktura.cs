/*
 * Stored record that keeps an invoice and its items as JSON strings, along with a receiver id and
 * a numeric type code. A new instance has empty JSON strings, the no-id receiver and the
 * Faktura_Garalama code. The two read-only flags sort that code into an invoice group or a cash
 * group.
 */
using static Is3.Islemler.YerliDb;
using Is3.Tipler;
using Obnero.Ortak;
using Is3.Islemler;
using Is3.Dil;
using Obnero;

namespace Is3.Islemler {
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	[OptInSerialize]
	public class GaralamaFaktura : _TemelObje_02_Id {
		
		[Newtonsoft.Json.JsonProperty(propertyName:"KABULEDICI")]
		public string KabulEdici { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName:"FAKTURA")]
		public string fakturaJson { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName:"HARYTLAR")]
		public string harytlarJson { get; set; }

		[Newtonsoft.Json.JsonProperty(propertyName:"TIPGARALAMANYN")]
		public long tipGaralamanyn { get; set; }

		public GaralamaFaktura()
			: base(true) {
			this.KabulEdici = OrtElz.CouchNoId;
			this.fakturaJson = OrtElz.BOSH;
			this.harytlarJson = OrtElz.BOSH;
			this.tipGaralamanyn = YrdStrFormat.Degeri(enTipGaralamanyn.Faktura_Garalama);
		}

		/// <summary>
		/// True for either Faktura_Bekleyen or Faktura_Garalama. The cash flag below checks the two
		/// Kassa codes, so any other code makes both flags false.
		/// </summary>
		public bool sluj_isFatGaralama {
			get {
				return tipGaralamanyn == YrdStrFormat.Degeri(enTipGaralamanyn.Faktura_Bekleyen)
					|| tipGaralamanyn == YrdStrFormat.Degeri(enTipGaralamanyn.Faktura_Garalama);
			}
		}

		public bool sluj_isKasaGaralama {
			get {
				return tipGaralamanyn == YrdStrFormat.Degeri(enTipGaralamanyn.Kassa_Bekleyen)
					|| tipGaralamanyn == YrdStrFormat.Degeri(enTipGaralamanyn.Kassa_Garalama);
			}
		}

	}
}
