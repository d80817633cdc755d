/*
 * Holds a closing that is effective up to and including a date, and its reopening, with the date,
 * terminal, user and note for each. It builds display text for both states. Only JsonProperty
 * members are serialized, so the sluj_ texts are rebuilt from the stored fields on each read.
 */
using System;
using Obnero.Ortak;
using Is3.Dil;
using Newtonsoft.Json;

namespace Is3.Islemler
{
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	public class YekeGulp
	{
		[JsonProperty] public DateTime HangiTarihVeSaateInclusiveEtkili { get; set; }

		[JsonProperty] public DateTime kapama_tarih { get; set; }
		[JsonProperty] public string kapama_terminalId { get; set; }
		[JsonProperty] public string kapama_isciId { get; set; }
		[JsonProperty] public string kapama_bellik { get; set; }

		[JsonProperty] public DateTime acma_tarih { get; set; }
		[JsonProperty] public string acma_terminalId { get; set; }
		[JsonProperty] public string acma_isciId { get; set; }
		[JsonProperty] public string acma_bellik { get; set; }



		public string sluj_kapama_tarih { get { return kapama_tarih.FormatlaTarihi(); } }
		public string sluj_kapama_terminal { get { return Kesh.Get._iSlujAdi<Terminal>(kapama_terminalId); } }

		public string sluj_acma_tarih { get { return acma_tarih.FormatlaTarihi(); } }
		public string sluj_acma_terminal { get { return Kesh.Get._iSlujAdi<Terminal>(acma_terminalId); } }





		public string sluj_Hal_kapali
		{ get { return klYazi.formatla(enYazilar.UI_Frm_ReviseLock_effectiveTillDateIncluding, HangiTarihVeSaateInclusiveEtkili.FormatlaTarihi()) + klYazi.Anx_NL(OrtElz.VIRGUL) + klYazi.Anx_CLN(enYazilar.UI_Frm_ReviseLock_dateLocked) + sluj_kapama_tarih + klYazi.Anx_NL(OrtElz.VIRGUL) + klYazi.Anx_CLN(enYazilar.UI_Frm_ReviseLock_lockedByUser) + sluj_kapama_terminal + klYazi.Anx_NL(OrtElz.VIRGUL) + klYazi.Anx_CLN(enYazilar.common_noteSingular_generally) + kapama_bellik; } }

		/// <summary>
		/// The open-state text ends with the full closed-state text, with a tab after every newline
		/// so its lines are indented.
		/// </summary>
		public string sluj_Hal_acik
		{ get { return klYazi.formatla(enYazilar.UI_Frm_ReviseLock_dateUnlocked, sluj_acma_tarih) + klYazi.Anx_NL(OrtElz.VIRGUL) + klYazi.Anx_CLN(enYazilar.UI_Frm_ReviseLock_unlockedByUser) + sluj_acma_terminal + klYazi.Anx_NL(OrtElz.VIRGUL) + klYazi.Anx_CLN(enYazilar.common_noteSingular_generally) + klYazi.Anx_NL(acma_bellik) + OrtElz.TAB + sluj_Hal_kapali.Replace(OrtElz.NEWLINE, OrtElz.NEWLINE + OrtElz.TAB); } }

		public YekeGulp()
		{
			// Until set, the effective date is DateTime.Now passed through toTarihSon.
			HangiTarihVeSaateInclusiveEtkili = DateTime.Now.toTarihSon();

			kapama_bellik = OrtElz.BOSH;
			kapama_terminalId = OrtElz.IdSluj.Terminal;
			kapama_isciId = OrtElz.IdSluj.Kontragent;

			acma_bellik = OrtElz.BOSH;
			acma_isciId = OrtElz.IdSluj.Kontragent;

			// Both dates start at the minimum DateTime value, and both terminal ids start at
			// OrtElz.IdSluj.Terminal.
			acma_tarih = kapama_tarih = DateTimeOffset.MinValue.UtcDateTime;
			acma_terminalId = kapama_terminalId = OrtElz.IdSluj.Terminal;
		}

	}//class YekeGulp
}//namespace Is3.Islemler
