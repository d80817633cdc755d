/*
 * Short-license tracking record keyed by a synthetic id, holding the last seen date and a
 * checksum. fnVerId builds its document id, and fnHesaplaChecksum computes a CRC32 from the id and
 * that date.
 */
using System;
using Is3.Tipler;
using Obnero.Ortak;
using static Is3.Islemler.YerliDb;
using Obnero;

namespace Is3.Islemler {
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	[OptInSerialize]
	public class TakibatForKisaLisans : _TemelObje_02_Id, _I_IdAdi<string> {
		
		[Newtonsoft.Json.JsonProperty]
		public string SentetikId { get; set; } // TamDonger.Id_Sentetik olucak her zaman
		
		[Newtonsoft.Json.JsonProperty]
		public DateTime GorulenSonTarih { get; set; }
		
		[Newtonsoft.Json.JsonProperty]
		public string CheckSum { get; set; }
		
		public TakibatForKisaLisans()
			: base(true) {
			
		}

		// SLUJ
		public string I_sluj_Id { get { return this.Id; } }
		// SLUJ
		public string I_sluj_Adi { get { return this.SentetikId; } }

		// fnHesaplaCheck metoduna dikkat
		public static string fnVerId(string sentetik_id) {
			// The synthetic id is appended as is, so ids that differ only in letter case give
			// different documents.
			return ForCouchDb._Id_LocalDoc_Prefix + sentetik_id;
		}

		public string fnHesaplaChecksum(enTip_CharacterCasing buyukKucuk) {
			// An empty SentetikId is replaced with OrtElz.Id_Sentetik, so this call can change the
			// object before hashing.
			if (SentetikId.SafeString() == OrtElz.BOSH) { SentetikId = OrtElz.Id_Sentetik; }
			
			string ndb;
			string ido;
			// The date is converted to UTC before formatting, so the same instant gives the same
			// text whatever the local time zone.
			ndb = this.GorulenSonTarih.ToUniversalTime().ToString(OrtElz.Baska.TarihFormatiForTakibatForKisaLinans);
			ido = this.SentetikId;
			// RECEPSIYON TARAFI HEP BUYUK HARF BUYUK HARF BUYUK HARFTEN YANA CIKMIYOR
			// BENDE ONU DA DISTURGELEYIM
			if (buyukKucuk == enTip_CharacterCasing.LowerCase) {
				ido = this.SentetikId.ToLowerInvariant();
			} else if (buyukKucuk == enTip_CharacterCasing.UpperCase) {
				ido = this.SentetikId.ToUpperInvariant();
			}

			// Hashes "_ido_" + id + ALTCIZGI + date text + "_ndb"; changing any piece or the order
			// changes the result.
			return OrtElz.fnCrc32("_ido_" + ido.SafeString() + OrtElz.ALTCIZGI + ndb.SafeString() + "_ndb");
		}

	}
}
