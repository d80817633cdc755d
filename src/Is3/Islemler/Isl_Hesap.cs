using System.Collections.Generic;
using Is3.Dil;
using Obnero.Ortak;
using Is3.POS;

namespace Is3.Islemler
{
	public static class Isl_Hesap
	{
		public static Dictionary<string, decimal> fnJemleWalyutaGora(Dictionary<string, decimal> dic_hesap_durumu, bool doToplaFarkliWalyutalary)
		{
			// Accounts missing from the cache all fall under CouchNoId. di_cevrimler keeps the
			// first account id seen for each currency, for the later conversion.
			Dictionary<string, decimal> di_olan = new Dictionary<string, decimal>(); Dictionary<string, string> di_cevrimler = new Dictionary<string, string>(); foreach (var item in dic_hesap_durumu)
			{ var ks_ = ver_id_defterWalyutasinin(item.Key); if (!di_cevrimler.ContainsKey(ks_)) { di_cevrimler.Add(ks_, item.Key); }; Uzantilar_String.YoksaEkle(di_olan, ks_, decimal.Zero); di_olan[ks_] += item.Value; }
			// A currency whose balances cancel out is dropped: USD accounts holding 10 and -10
			// leave no USD entry.
			Obnero.Ortak.UzantilarOrtak.fnRemove(di_olan, (kvp) => { return kvp.Value == decimal.Zero; });
			// The converted sum is stored under CouchNoId, replacing any total of uncached
			// accounts grouped there.
			if (doToplaFarkliWalyutalary)
			{ decimal _top = default; foreach (var item in di_olan) { var id_w = item.Key; var id_dovuz = di_cevrimler[id_w]; var degis = Uzantilar_String.toDovuzAna(item.Value, id_dovuz); _top += degis; }; Uzantilar_String.YoksaEkle(di_olan, OrtElz.CouchNoId, decimal.Zero); di_olan[OrtElz.CouchNoId] = _top; }
			return di_olan;
		}

		/// <summary>
		/// belli bir defterin walyutasini verir, eyer defter yok ise 'CouchNoId'yi verir
		/// </summary>
		/// <param name="defter_id"></param>
		/// <returns></returns>
		public static string ver_id_defterWalyutasinin(this string defter_id)
		{ if (Kesh.Get.IsVar<Hesap>(defter_id)) { return Kesh.Get.Tek<Hesap>(defter_id).IdWalyuta; }; return OrtElz.CouchNoId; }
		public static string ver_adini_defterWalyutasinin(this string defter_id, bool anaParaIfCouchNoId = false)
		{
			if (anaParaIfCouchNoId) { if (Obnero.Ortak.OrtElz.isNoId(defter_id)) { return Kesh.Get.Tek<Walyuta>(Obnero.Ortak.OrtElz.IdSluj.Walyuta).Adi.SafeString(); } }; var w = ver_id_defterWalyutasinin(defter_id); if (Kesh.Get.IsVar<Walyuta>(w)) { return Kesh.Get.Tek<Walyuta>(w).Adi.SafeString(); }
			else { return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown); }
		}
	}
}
