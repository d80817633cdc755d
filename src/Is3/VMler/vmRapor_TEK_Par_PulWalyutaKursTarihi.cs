/*
 * Holds the id of one Kurs_Walyuta and builds its history list from the Kesh cache: the requested
 * entry first, followed by the entries in its lst_tarih_bunun. fnIsHesaplanabilir allows
 * calculation only when that id exists in the cache.
 */
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_PulWalyutaKursTarihi : vmRapor_Base
    {
        string _IdKursWalyutaIstenen;
        [JsonProperty]
        public string IdKursWalyutaIstenen { get { return _IdKursWalyutaIstenen; } set { _IdKursWalyutaIstenen = value; OnPropertyChanged("IdKursWalyutaIstenen"); } }

        public vmRapor_TEK_Par_PulWalyutaKursTarihi()
        {
        }
        public static List<Kurs_Walyuta> fnHesapla(vmRapor_TEK_Par_PulWalyutaKursTarihi par)
        {
            List<Kurs_Walyuta> netije = new List<Kurs_Walyuta>();
            
            // If Tek gives back null, the method skips the block below and returns the empty list.
            Kurs_Walyuta kursBase = Kesh.Get.Tek<Kurs_Walyuta>(par.IdKursWalyutaIstenen);
            
            if(kursBase != null)
            {
                // The history is copied into a new list, so the Insert below does not change the
                // list held by the cached object. Example: an entry with two history items yields
                // three items, with itself at index 0.
                List<Kurs_Walyuta> oncekiKurslar = kursBase.lst_tarih_bunun == null ? null : new List<Kurs_Walyuta>(kursBase.lst_tarih_bunun);
                OrtElz.IfNull_New(ref oncekiKurslar);
                oncekiKurslar.Insert(0, kursBase);
                netije = oncekiKurslar;
            }

            return netije;
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // The same cache check that fnHesapla relies on; an unknown or unset id produces the
            // error result.
            if (Kesh.Get.IsVar<Kurs_Walyuta>(IdKursWalyutaIstenen))
            {
                return _IslemSonucu.verOlumluCevap();
            }
            else
                return _IslemSonucu.fnCiktiHata(enYazilar.rpr_hasaplamakUcinShertlerDolyBerilmelidir);
        }

    }
}
