using Is3.Dil;
using Obnero.Ortak;
using Is3.Tipler;
using System.Collections.Generic;

namespace Is3.Islemler
{
	public static class Isl_Urun
	{
		/// <summary>
		/// Degiskenlerin (OlcuBirimi + EkOlcu) ilkisine de sahip olan 'EkOlcu' objesini verir. Bu fonksiyon SIFIR = ILK tabanini qullanar.
		/// SiraNo olgulara uymasa 'null' qaladar
		/// </summary>
		/// <param name="SiraNo">01nji sira = 01 = ONE = 1</param>
		/// <returns></returns>
		public static EkOlcu sluj_EkOlcuyuVer(this Urun bundan, long SiraNo)
		{
			// A siraNo below 1, or a product with only its base unit, returns a copy of the base
			// unit. lstOlculerHepsi must hold at least one item. Otherwise siraNo 2 maps to
			// lst_EkOlculer[1].
			if (SiraNo < 1 || bundan.lstOlculerHepsi.Count < 2) { return bundan.lstOlculerHepsi[0].DerinKopyaJson<EkOlcu>(); }; SiraNo -= 1;
			// Out of range returns null rather than throwing; the result is a copy.
			if (SiraNo < 0 || SiraNo >= bundan.lst_EkOlculer.Count) { return null; }; return bundan.lst_EkOlculer[(int)SiraNo].DerinKopyaJson<EkOlcu>();
		}

		/// <summary>
		/// verilen sira nodan bashlap geri gidip ilk bulunan 'EkOlcu' objesini verir.
		/// Bu fonksiyon SIFIR = ILK tabanini qullanar.
		/// </summary>
		/// <param name="bundan"></param>
		/// <param name="siraNo">01nji sira = 01 = ONE = 1</param>
		/// <returns></returns>
		public static EkOlcu sluj_EkOlcuyuVer_BunaEnYakinOlani(this Urun bundan, long siraNo)
		{ var ek0 = sluj_EkOlcuyuVer(bundan, siraNo); if (ek0 != null) { return ek0; }; for (long _k = siraNo; _k >= 0; _k--) { ek0 = sluj_EkOlcuyuVer(bundan, _k); if (ek0 != null) { break; } }; return ek0; }

		/// <summary>
		/// Bu fonksiyon SIFIR = ILK tabanini qullanar. Bu fonksiyon 'lstOlculerHepsi' alanyny (OlcuBirimi + lst_EkOlculer) toldurmaq üçin qullanylyar.
		/// </summary>
		/// <returns></returns>
		public static List<EkOlcu> fnHesaplaHepsiniOlculerin(this Urun bundan, ref List<EkOlcu> _lstOlculerHepsi)
		{
			// Lazy fill: the list is built only once through the ref field. The base unit comes
			// first with ratio 1, followed by copies of the extra units, so later changes to
			// lst_EkOlculer are not reflected.
			if (_lstOlculerHepsi == null)
			{ _lstOlculerHepsi = new List<EkOlcu>(); var ek0 = new EkOlcu { olcuId = bundan.OlcuBirimi, temeleOrani = decimal.One }; _lstOlculerHepsi.Add(ek0); if (bundan.lst_EkOlculer.isVarElemanBunda()) { foreach (var item in bundan.lst_EkOlculer) { _lstOlculerHepsi.Add(item.DerinKopyaJson<EkOlcu>()); } } }
			return _lstOlculerHepsi;
		}
		/// <summary>
		/// Bu fonksiyon SIFIR = ILK tabanini qullanar. Terminalyn 'def_OlcuBirimi' sira nosuna en yakin olan 'EkOlcu' objesini verir.
		/// </summary>
		/// <returns></returns>
		public static EkOlcu sluj_EkOlcuyuVer_DefaEnYakinOlani(this Urun bundan) { return bundan.sluj_EkOlcuyuVer_BunaEnYakinOlani(OrtElz.terminalCur.izinler_Fatura.def_OlcuBirimi); }

		/// <summary>
		/// siraNo is 1-based; values outside 1..5 are ignored.
		/// </summary>
		public static void slujFn_setOz(this Urun buna, long siraNo, string yeniDeger)
		{ var yDeg = yeniDeger.SafeString(); switch (siraNo) { case 1: buna.OzelKod1 = yDeg; break; case 2: buna.OzelKod2 = yDeg; break; case 3: buna.OzelKod3 = yDeg; break; case 4: buna.OzelKod4 = yDeg; break; case 5: buna.OzelKod5 = yDeg; break; } }

		/// <summary>
		/// Non-numeric text leaves the product unchanged.
		/// </summary>
		public static void slujFn_setOz(this Urun buna, string siraNo, string yeniDeger) { if (long.TryParse(siraNo.SafeString(), out long res)) { slujFn_setOz(buna, res, yeniDeger); } }

		/// <summary>
		/// siraNo is 1-based
		/// </summary>
		/// <param name="bundan"></param>
		/// <param name="siraNo"></param>
		/// <param name="normaliniVer"></param>
		/// <returns></returns>
		public static string slujFn_verOz(this Urun bundan, string siraNo, bool normaliniVer = true)
		{ if (int.TryParse(siraNo.SafeString(), out int res)) { return slujFn_verOz(bundan, res, normaliniVer); }; return OrtElz.BOSH; }

		public static string slujFn_verOz(this Urun bundan, int siraNo, bool normaliniVer = true)
		{
			// siraNo is 1-based; outside 1..5 the result is empty. For example, 3 reads index 2.
			siraNo -= 1; if (siraNo < 0 || siraNo > 4) { return OrtElz.BOSH; }
			if (normaliniVer) { return bundan.sluj_lst_ozler_normal[siraNo]; }
			return bundan.sluj_lst_ozler_upper_ve_diakritik_yok[siraNo];
		}

		/// <summary>
		/// Cached once; later OzelKod changes stay invisible while the list is held.
		/// </summary>
		public static List<string> fnHesaplaNormalOzleri(this Urun bundan, ref List<string> _sluj_lst_ozler_normal) { if (_sluj_lst_ozler_normal == null) { _sluj_lst_ozler_normal = new List<string> { bundan.OzelKod1.SafeString(), bundan.OzelKod2.SafeString(), bundan.OzelKod3.SafeString(), bundan.OzelKod4.SafeString(), bundan.OzelKod5.SafeString(), }; }; return _sluj_lst_ozler_normal; }

		/// <summary>
		/// Same caching as the normal list, with upper-case, diacritic-free values for matching.
		/// </summary>
		public static List<string> fnHesaplaInvariantOzleri(this Urun bundan, ref List<string> _sluj_lst_ozler_upper_ve_diakritik_yok) { if (_sluj_lst_ozler_upper_ve_diakritik_yok == null) { _sluj_lst_ozler_upper_ve_diakritik_yok = new List<string> { bundan.OzelKod1.fnToInvariantSinDiacritics(), bundan.OzelKod2.fnToInvariantSinDiacritics(), bundan.OzelKod3.fnToInvariantSinDiacritics(), bundan.OzelKod4.fnToInvariantSinDiacritics(), bundan.OzelKod5.fnToInvariantSinDiacritics(), }; }; return _sluj_lst_ozler_upper_ve_diakritik_yok; }
	}
}
