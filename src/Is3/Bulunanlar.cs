/*
 * Holds a search outcome: either an explicit list of string ids (one chosen or several marked) or
 * the "everything" choice, which is resolved by running the search described by ParamsArama again.
 * GenelSonucListesi returns the ids. CachedGenelSonucListesi keeps them as a set stamped with
 * Kesh.GenerationNo and rebuilds the set once that number grows. fnSetTekSecim and fnSetCokluSecim
 * replace the list, drop the cached set and return the same instance so calls can be chained.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Obnero.Ortak;
using Is3.AramaIslemleri;
using Is3.Islemler;
using Is3.Tipler;

namespace Is3
{
	/// <summary>
	/// A search result of any parameter type: what was chosen and the ids it stands for.
	/// </summary>
	public interface I_Bulunanlar
	{
		enAramaSonucu sonucTipi { get; set; }
		List<string> lstSonuc { get; set; }
		string TekSonuc_Yen { get; }
		object verParamsArama();
		HashSet<string> CachedGenelSonucListesi { get; }
		/// <summary>
		/// Ids this result stands for; for hepsiSecildi each read runs a search again instead of
		/// using stored ids.
		/// </summary>
		List<string> GenelSonucListesi { get; }
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class Bulunanlar<TParam> : I_Bulunanlar where TParam : class
	{
		[JsonProperty]
		public enAramaSonucu sonucTipi { get; set; }

		/// <summary>
		/// Serialized under a JSON key that differs from the property name, so stored JSON must use
		/// that key.
		/// </summary>
		[JsonProperty("lstSonuc_2016Hali")]
		public List<string> lstSonuc { get; set; }

		/// <summary>
		/// Reads the first id with no check, so an empty lstSonuc throws; it fits the single-choice
		/// case, where fnSetTekSecim stores exactly one id.
		/// </summary>
		public string TekSonuc_Yen { get { return (lstSonuc[0]); } }

		[JsonProperty]
		public TParam ParamsArama { get; set; }

		public object verParamsArama() { return (ParamsArama); }

		/// <summary>
		/// Kesh.GenerationNo value at the time the cached set was last built; each read of
		/// CachedGenelSonucListesi compares against it.
		/// </summary>
		long _CachedGenelSonucListesi_HesaplandiAtKeshGeneration = 0;
		/// <summary>
		/// Null means no set is cached; both setters put it back to null so the next read rebuilds
		/// it.
		/// </summary>
		HashSet<string> _CachedGenelSonucListesi = null;

		public Bulunanlar()
		{
			sonucTipi = enAramaSonucu.tekSecildi;
			lstSonuc = new List<string>();
			ParamsArama = default(TParam);
		}

		/// <summary>
		/// Only the two setters clear this cache, so assigning lstSonuc or sonucTipi directly
		/// leaves the old set in place until the generation number grows.
		/// </summary>
		public HashSet<string> CachedGenelSonucListesi
		{
			get
			{
				// With no set cached, the stamp is reset to OrtElz.LongNoId and the generation
				// check below decides whether to rebuild.
				if (_CachedGenelSonucListesi == null) { _CachedGenelSonucListesi_HesaplandiAtKeshGeneration = OrtElz.LongNoId; }
				// Rebuild when the generation has moved past the stamp: a set built at generation
				// 4 is read again at generation 5, so it is recomputed from GenelSonucListesi,
				// which for hepsiSecildi runs its query again.
				if (_CachedGenelSonucListesi_HesaplandiAtKeshGeneration < Kesh.GenerationNo)
				{
					_CachedGenelSonucListesi = new HashSet<string>(GenelSonucListesi);
					_CachedGenelSonucListesi_HesaplandiAtKeshGeneration = Kesh.GenerationNo;
				}
				return (_CachedGenelSonucListesi);
			}
		}

		/// <summary>
		///  Elimizde tek bir seçim varsa onu Id'siyle belirtmemiz için basit bir fonksiyon/şekerleme.
		/// </summary>
		/// <param name="idBu"> Id değişkeni bizde string biçiminde tutuluyor. </param>
		public Bulunanlar<TParam> fnSetTekSecim(string idBu)
		{
			sonucTipi = enAramaSonucu.tekSecildi;
			lstSonuc = new List<string> { idBu };
			// The next CachedGenelSonucListesi read builds a new set from this single id.
			_CachedGenelSonucListesi = null;
			return this;
		}

		public Bulunanlar<TParam> fnSetCokluSecim(IEnumerable<string> referansListe)
		{
			sonucTipi = enAramaSonucu.cokluSecildi;
			_CachedGenelSonucListesi = null;
			lstSonuc = new List<string>();
			if (referansListe != null)
			{
				// A null input leaves an empty list; any other input passes through
				// HelperJson.DerinKopyaJson before it is stored.
				lstSonuc = HelperJson.DerinKopyaJson(referansListe.ToList());
			}
			else { lstSonuc = new List<string>(); }
			return this;
		}

		public List<string> GenelSonucListesi
		{
			get
			{
				// Only the "everything" choice is resolved by a query; single and multiple choices
				// return the lstSonuc instance itself.
				if (sonucTipi == enAramaSonucu.hepsiSecildi)
				{
					// Outside runtime mode no query runs and the result is an empty list.
					if (!OrtElz.IsRuntimeMode)
					{
						return (new List<string>());
					}
					// The branches compare the exact runtime type of ParamsArama, so a subclass of
					// a listed type matches none of them.
					var _par = ParamsArama; var pTipi = ParamsArama.GetType();
					List<string> netije = null;

					// This branch and the next two run a Sqlite id query inside
					// YerliDb.DoDatabaseJob and turn each long id row into its string through
					// IdToString.Yazi.
					if (pTipi == typeof(AraPar_Fatura))
					{
						var tmp = _par as AraPar_Fatura;
						YerliDb.DoDatabaseJob((ses) =>
						{
							var lst_fat_idler = Helper_Sqlite.Query_Aramalar_Idler_Fat(Aramalar.fnSrg_search_tx_fatura(tmp), "Id");
							netije = lst_fat_idler.ExecuteQuery<UtilsTorrizo.IdToString<long>>().Select((bir) => bir.Yazi).ToList();
						});
					}
					else if (pTipi == typeof(AraPar_Kasa))
					{
						var tmp = _par as AraPar_Kasa;
						YerliDb.DoDatabaseJob((ses) =>
						{
							var lst_kasa_idler = Helper_Sqlite.Query_Aramalar_Idler_Kasa(Aramalar.fnSrg_search_tx_kasa(tmp), "Id");
							netije = lst_kasa_idler.ExecuteQuery<UtilsTorrizo.IdToString<long>>().Select((bir) => bir.Yazi).ToList();
						});
					}
					else if (pTipi == typeof(AraPar_GaralamaFaktura))
					{
						YerliDb.DoDatabaseJob((ses) =>
						{
							// Reads the IdInCouchdb column instead of Id.
							var lst_idler = Helper_Sqlite.Query_Aramalar_Idler_GaralamaFaktura(Aramalar.fnSrg_searchGaralama(_par as AraPar_GaralamaFaktura), "IdInCouchdb");
							netije = lst_idler.ExecuteQuery<UtilsTorrizo.IdToString<long>>().Select((bir) => bir.Yazi).ToList();
						});
					}
					else if (pTipi == typeof(AraPar_KAgent))
					{
						// The cast goes through object because a generic TParam cannot be cast
						// straight to a concrete class.
						netije = (BazDbInfo.verDescNeAraniyor(neAraniyor.Musteri).fn_arama_idlerFromAraPar((AraPar_KAgent)(object)_par)).ToList();
					}
					else if (pTipi == typeof(AraPar_Terminal))
					{
						netije = BazDbInfo.verDescNeAraniyor(neAraniyor.Terminal).fn_arama_idlerFromAraPar((AraPar_Terminal)(object)_par).ToList();
					}
					else if (pTipi == typeof(AraPar_Urun))
					{
						netije = BazDbInfo.verDescNeAraniyor(neAraniyor.Urun).fn_arama_idlerFromAraPar((AraPar_Urun)(object)_par).ToList();
					}
					else if (pTipi == typeof(AraPar_Depder))
					{
						netije = BazDbInfo.verDescNeAraniyor(neAraniyor.Hesap).fn_arama_idlerFromAraPar(_par).ToList();
					}
					else if (pTipi == typeof(AraPar_Ambar))
					{
						netije = BazDbInfo.verDescNeAraniyor(neAraniyor.Depo).fn_arama_idlerFromAraPar((AraPar_Ambar)(object)_par).ToList();
					}
					else if (pTipi == typeof(AraPar_KimlikSablonUrun))
					{
						netije = BazDbInfo.verDescNeAraniyor(neAraniyor.KimlikSablonUrun).fn_arama_idlerFromAraPar(_par as AraPar_KimlikSablonUrun).ToList();
					}
					else if (pTipi == typeof(AraPar_Promo))
					{
						netije = BazDbInfo.verDescNeAraniyor(neAraniyor.PromoAksiya).fn_arama_idlerFromAraPar(_par as AraPar_Promo).ToList();
					}
					else if (pTipi == typeof(AraPar_UmumySkidka))
					{
						netije = BazDbInfo.verDescNeAraniyor(neAraniyor.IskontoGenel).fn_arama_idlerFromAraPar(_par as AraPar_UmumySkidka).ToList();
					}
					else if (pTipi == typeof(AraPar_Waka))
					{
						// Unlike the other Sqlite branches, this query runs outside
						// YerliDb.DoDatabaseJob and reads the IdInCouchDb column.
						var co = Helper_Sqlite.Query_Aramalar_Idler_Waka(Aramalar.fnSrg_searchEventWaka(_par as AraPar_Waka), "IdInCouchDb");
						netije = co.ExecuteQuery<UtilsTorrizo.IdToString<long>>().Select((bir) => bir.Yazi).ToList();
					}

					// Stays null when ParamsArama matches none of the listed types.
					return (netije);
				}
				else
				{
					return (lstSonuc);
				}
			}
		}
	}

}

namespace Is3.Tipler
{
	/// <summary>
	/// What a search returned: one row, several marked rows, or everything the search finds.
	/// </summary>
	public enum enAramaSonucu : long { tekSecildi = 1, cokluSecildi = 2, hepsiSecildi = 3 }
}
