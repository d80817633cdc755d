/*
 * Builds a single address line for a Kontragent and sets its numbered OzelKod fields.
 * sluj_fnVerAdresini appends parts in a fixed order through fnEkleAdresParcasini: Adres first with
 * no label, then the three zenvelix_adres parts only when isShortAddress is false, then Koce, Jay,
 * Korpus and Kwartira, each preceded by its translated label. The joined text then goes through a
 * regex replace that puts OrtElz.PROBEL in place of each match.
 */
using Is3.Dil;
using Obnero.Ortak;
using System.Text.RegularExpressions;
using System.Text;

namespace Is3.Islemler
{
	/// <summary>
	/// Each labelled part adds its own leading space. So with Adres "A" and Koce "B" the text is
	/// "A", a space, the Koce label, the colon text from klYazi.Anx_SPC, then "B".
	/// </summary>
	public static class Isl_KAgent
	{
		/// <summary>
		/// bunyad adres qaladmyja
		/// </summary>
		/// <param name="must"></param>
		/// <returns></returns>
		public static string sluj_fnVerAdresini(this Kontragent must, bool isShortAddress = true)
		{ StringBuilder _bu = new StringBuilder(); fnEkleAdresParcasini(_bu, must.Adres); if (!isShortAddress) { fnEkleAdresParcasini(_bu, must.zenvelix_adres_welayat, klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Welayat)); fnEkleAdresParcasini(_bu, must.zenvelix_adres_shaher, klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Shaher)); fnEkleAdresParcasini(_bu, must.zenvelix_adres_oba, klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Oba)); }; fnEkleAdresParcasini(_bu, must.Adres_Koce, klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Koce)); fnEkleAdresParcasini(_bu, must.Adres_Jay, klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Jay)); fnEkleAdresParcasini(_bu, must.Adres_Korpus, klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_KorpusKisa)); fnEkleAdresParcasini(_bu, must.Adres_Kwartira, klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_KwartiraKisa)); return Regex.Replace(_bu.ToString(), Obnero.Ortak.OrtElz.Baska.RegExToRemoveMultipleSpaces, Obnero.Ortak.OrtElz.PROBEL).SafeString(); } private static void fnEkleAdresParcasini(StringBuilder bld, string parca, string lbl = null) { parca = parca.SafeString(); lbl = lbl.SafeString(); if (parca.isBoshOrMinus()) { return; }; if (lbl == Obnero.Ortak.OrtElz.BOSH) { bld.Append(parca); return; };
			// Empty or "-" parts are skipped; unlabelled parts are appended without a leading
			// space.
			bld.Append(OrtElz.PROBEL + lbl + klYazi.Anx_SPC(OrtElz.COLON.SafeString()) + parca);
		}

		/// <summary>
		/// siraNo is 1-based; values outside 1..5 are ignored without error.
		/// </summary>
		public static void slujFn_setOz(this Kontragent buna, long siraNo, string yeniDeger)
		{ var yDeg = yeniDeger.SafeString(); switch (siraNo) { case 1: buna.OzelKod1 = yDeg; break; case 2: buna.OzelKod2 = yDeg; break; case 3: buna.OzelKod3 = yDeg; break; case 4: buna.OzelKod4 = yDeg; break; case 5: buna.OzelKod5 = yDeg; break; } }
	}
}
