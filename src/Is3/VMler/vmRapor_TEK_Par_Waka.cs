/*
 * Holds one selection of AraPar_Waka items for a report. fnIsHesaplanabilir allows the report only
 * once parWakalar is set, and a non-null but empty set still passes.
 */
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Waka : vmRapor_Base
    {
        Bulunanlar<AraPar_Waka> _parWakalar;
        [JsonProperty]
        public Bulunanlar<AraPar_Waka> parWakalar
        {
            get => _parWakalar;
            set { _parWakalar = value; OnPropertyChanged(); }
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            if (parWakalar != null) return _IslemSonucu.verOlumluCevap();
            return _IslemSonucu.fnCiktiHata(klYazi.ilkBilenSaylan(enYazilar.common_eventSingular));
        }
    }
}
