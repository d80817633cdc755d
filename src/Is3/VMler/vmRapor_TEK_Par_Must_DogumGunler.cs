/*
 * Holds the JSON-saved settings for a customer birthday report: an optional selection of several
 * customers and a window in days. The customer search command fills the selection, each setter
 * raises a change notice, and these settings never stop the report from being calculated.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System.Threading.Tasks;


namespace Is3.VMler
{
    /// <summary>
    /// Party of birthdates for customer or supplier
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Must_DogumGunler : vmRapor_Base
    {

        #region const Consts

        [Newtonsoft.Json.JsonProperty]
        public Bulunanlar<AraPar_KAgent> Musderiler
        {
            get { return _Musderiler; }
            set { _Musderiler = value; OnPropertyChanged("Musderiler"); }
        }
        private Bulunanlar<AraPar_KAgent> _Musderiler;


        /// <summary>
        /// Out-of-range values fall back to 10 instead of being rejected. Setting 1 or 400 stores
        /// 10, while 30 is kept as is.
        /// </summary>
        [JsonProperty]
        public int kacGundenIcindeDogumGunuYetiyor { get { return this._kacGundenIcindeDogumGunuYetiyor; } set { if (value < 2 || value > 360) { this._kacGundenIcindeDogumGunuYetiyor = 10; } else { this._kacGundenIcindeDogumGunuYetiyor = value; } this.OnPropertyChanged(nameof(kacGundenIcindeDogumGunuYetiyor)); } }
        /// <summary>
        /// Starts at 10, the same value the setter falls back to.
        /// </summary>
        private int _kacGundenIcindeDogumGunuYetiyor = 10;

        #endregion const Consts


        #region Do NOT change them please

        #endregion from Backend/CouchDb get


        /// <summary>
        /// Default consturctor for <see cref="vmRapor_TEK_Par_Must_DogumGunler"/>. 
        /// </summary>
        /// <remarks>
        /// Ustunden gelen degerleri bul ve ata            
        /// </remarks>
        public vmRapor_TEK_Par_Must_DogumGunler()
        {
        }


        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Musteri)
            {
                // Multiple selection is enabled, and the returned selection replaces the whole
                // customer list.
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, true), gzl =>
                {
                    Musderiler = (Bulunanlar<AraPar_KAgent>)gzl;
                });
            }
        }  // I_KomutIslet_Islet

        /// <summary>
        /// Always calculable. An empty customer list does not block the report.
        /// </summary>
        public override _IslemSonucu fnIsHesaplanabilir()
        {
            return _IslemSonucu.verOlumluCevap();
        }

    }
}
