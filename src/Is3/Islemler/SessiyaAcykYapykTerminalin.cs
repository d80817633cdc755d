/*
 * Local document that records whether one terminal's session is open. Its id is derived from the
 * terminal id, so the same terminal always points to the same document.
 */
using static Is3.Islemler.YerliDb;
using Obnero.Ortak;

namespace Is3.Islemler {
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	[OptInSerialize]
	public class SessiyaAcykYapykTerminalin : _TemelObje_02_Id {
		[Newtonsoft.Json.JsonPropertyAttribute]
		public bool isSessionOpened { get; set; }



		/// <summary>
		/// Has no JSON attribute, so under opt-in serialization it is never stored.
		/// </summary>
		public string IdOfTerminal { get; set; }
		public SessiyaAcykYapykTerminalin()
			: base(true) {
			this.isSessionOpened = false;
			this.dokuman_rev = null;
			this.IdOfTerminal = null;
		}

		/// <summary>
		/// Local-doc prefix, plus a fixed literal, plus the CRC32 of the cloud type followed by
		/// "_sessiya_acyk_yapyk_" and the terminal id.
		/// </summary>
		public static string fnVerIdFromTerminalId(string idTerminalin) {
			return ForCouchDb._Id_LocalDoc_Prefix + "aabbccddeeff00" 
				+ Klinkby.Checkum.Crc32.ComputeChecksum(BazDbInfo.verEntityInfo<SessiyaAcykYapykTerminalin>().CloudType + "_sessiya_acyk_yapyk_" + idTerminalin);
		}
	}


}
