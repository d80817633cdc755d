/*
 * Holds the parameters of a report over an Urun selection and an Ambar selection, plus one flag.
 * The command handler fills Urunler from a neAraniyor.Urun search. fnIsHesaplanabilir allows
 * calculation only if the permission check on Urunler passes.
 */
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Urun_Azalanlar : vmRapor_Base
    {
        Bulunanlar<AraPar_Urun> _Urunler;
        [JsonProperty]
        public Bulunanlar<AraPar_Urun> Urunler { get { return _Urunler; } set { _Urunler = value; OnPropertyChanged("Urunler"); } }

        Bulunanlar<AraPar_Ambar> _Depolar;
        [JsonProperty]
        public Bulunanlar<AraPar_Ambar> Depolar { get { return _Depolar; } set { _Depolar = value; OnPropertyChanged("Depolar"); } }

        /// <summary>
        /// Auto-property without change notification, unlike the two selections.
        /// </summary>
        [JsonProperty]
        public bool stokdaEnAzGosterilmemishOlanlarHemRapordaOlsun { get; set; }

        public vmRapor_TEK_Par_Urun_Azalanlar()
        {

        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Urun)
            {
                // Other commands are ignored. The search result is cast to Bulunanlar<AraPar_Urun>
                // and set through the notifying setter.
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun), gzl => Urunler = (Bulunanlar<AraPar_Urun>)gzl);
            }
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // Only Urunler is checked; Depolar never blocks calculation.
            _IslemSonucu izinYoksa = IsVarIzin(neAraniyor.Urun, Urunler);
            if (izinYoksa.IsFailure)
                return izinYoksa;

            return _IslemSonucu.verOlumluCevap();
        }
    }
}
