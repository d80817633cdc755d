/*
 * Legacy log record with a subject code, date, event code and text. A new record has -1 codes, the
 * earliest UTC date and empty text, so it is distinct from any record with code 0.
 */
using System;
using Newtonsoft.Json;
using Obnero.Ortak;
using Is3.Tipler;

namespace Is3.Islemler {
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	public class zLegacy_Takibat_LogGirisCikisPrograma : _TemelObje_02_Id {
		public zLegacy_Takibat_LogGirisCikisPrograma()
			: base(true) {
			this.neyinLogu = -1;
			this.Tarihi = DateTimeOffset.MinValue.UtcDateTime;
			this.olayKodu = -1;
			this.Bellik = OrtElz.BOSH;
		}


		[JsonProperty]
		public long neyinLogu { get; set; }
		[JsonProperty]
		public DateTime Tarihi { get; set; }
		[JsonProperty]
		public long olayKodu { get; set; }
		[JsonProperty]
		public string Bellik { get; set; }
	}
}
