/*
 * Holds the JSON-serialised parameters of one report: a Musderiler and a Depderler selection, a
 * day count, two flags and an end date. The constructor sets the day count to 20 and the date to
 * today. The command handler fills Musderiler from a search, and fnIsHesaplanabilir then allows
 * calculation only if the permission check on that selection passes.
 */
using System;
using System.Threading.Tasks;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    /// <summary>
    /// With MemberSerialization.OptIn, Newtonsoft.Json writes only members marked [JsonProperty],
    /// so the backing fields stay out of the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Must_WagtyGecenTolegler : vmRapor_Base
    {
        Bulunanlar<AraPar_KAgent> _Musderiler;
        [JsonProperty]
        public Bulunanlar<AraPar_KAgent> Musderiler { get { return _Musderiler; } set { _Musderiler = value; OnPropertyChanged("Musderiler"); } }

        Bulunanlar<AraPar_Depder> _Depderler;
        [JsonProperty]
        public Bulunanlar<AraPar_Depder> Depderler { get { return _Depderler; } set { _Depderler = value; OnPropertyChanged("Depderler"); } }

        /// <summary>
        /// Plain auto-property: unlike the selections and flags it raises no OnPropertyChanged, so
        /// changes made in code are not announced to bound views.
        /// </summary>
        [JsonProperty]
        public long KacGunGecikenler { get; set; }

        bool _isGecikmeAyariFromMustKartindan;
        [JsonProperty]
        public bool isGecikmeAyariFromMustKartindan { get { return _isGecikmeAyariFromMustKartindan; } set { _isGecikmeAyariFromMustKartindan = value; OnPropertyChanged("isGecikmeAyariFromMustKartindan"); } }

        bool _isAyriHareketlerOlsun;
        [JsonProperty]
        public bool isAyriHareketlerOlsun { get { return _isAyriHareketlerOlsun; } set { _isAyriHareketlerOlsun = value; OnPropertyChanged("isAyriHareketlerOlsun"); } }

        [JsonProperty]
        public DateTime HangiTarihSonunda { get; set; }

        public vmRapor_TEK_Par_Must_WagtyGecenTolegler()
        {
            KacGunGecikenler = 20;
            HangiTarihSonunda = DateTime.Today;
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Musteri)
            {
                // Only Ara_Musteri is handled, and other commands do nothing. The search result is
                // cast to Bulunanlar<AraPar_KAgent> and assigned through the setter, so the change
                // notice fires.
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri), gzl => Musderiler = (Bulunanlar<AraPar_KAgent>)gzl);
            }
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // Only Musderiler is checked; Depderler and the other values never block calculation
            // here.
            _IslemSonucu izinYoksa = IsVarIzin(neAraniyor.Musteri, Musderiler);
            if (izinYoksa.IsFailure)
                return izinYoksa;
            
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
