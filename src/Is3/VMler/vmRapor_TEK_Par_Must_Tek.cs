/*
 * Parameters for a single-customer report: a date range, one customer chosen by search, an
 * optional book selection and display options. fnSetHesapId converts a single book id into the
 * selection form, or clears it for a no-id value. Calculation is allowed only for a real customer
 * id that exists in the cache.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;


using System;
using System.Threading.Tasks;

namespace Is3.VMler
{
    /// <summary>
    /// Party of customer or supplier
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Must_Tek : vmRapor_Base
    {
        /// <summary>
        /// The date bounds are plain auto properties with no change notification; the constructor
        /// sets both to the current moment.
        /// </summary>
        [JsonProperty]
        public DateTime TarihBas { get; set; }

        [JsonProperty]
        public DateTime TarihSon { get; set; }

        /// <summary>
        /// Customer Id
        /// </summary>
        [JsonProperty]
        public string Id_Must
        {
            get { return this._Id_Must; }
            set { this._Id_Must = value; this.OnPropertyChanged(nameof(Id_Must)); }
        }
        private string _Id_Must = OrtElz.CouchNoId;

        /// <summary>
        /// Hesaplama ayari terminaldeki kayitli olanlar kullanilsin mi?
        /// </summary>
        [JsonProperty]
        public bool fHesapAyariniTerminaldenAl { get; set; }

        [JsonProperty]
        public bool fSenaGaramazdan { get { return this._fSenaGaramazdan; } set { this._fSenaGaramazdan = value; this.OnPropertyChanged(nameof(fSenaGaramazdan)); } }
        private bool _fSenaGaramazdan;

        [JsonProperty]
        public Bulunanlar<AraPar_Depder> parHesaps { get { return this._parHesaps; } set { this._parHesaps = value; this.OnPropertyChanged(nameof(parHesaps)); } }
        private Bulunanlar<AraPar_Depder> _parHesaps;


        /// <summary>
        /// Default consturctor for <see cref="vmRapor_TEK_Par_Must_Tek"/>. 
        /// </summary>
        public vmRapor_TEK_Par_Must_Tek()
        {
            fHesapAyariniTerminaldenAl = false;
            this.TarihBas = DateTime.Now;
            this.TarihSon = DateTime.Now;
            this.fSenaGaramazdan = false;
        }

        /// <summary>
        /// A no-id value clears the book selection to null. Any other id becomes a single-selection
        /// result holding a one-item list.
        /// </summary>
        public void fnSetHesapId(string id_bu)
        {
            if (OrtElz.isNoId(id_bu))
            {
                this.parHesaps = null;
                return;
            }

            this.parHesaps = new Bulunanlar<AraPar_Depder>
            {
                sonucTipi = enAramaSonucu.tekSecildi,
                lstSonuc = id_bu.fnTekObjeListeHalinde(),
            };
        }

        private string _SonDurumuYaziyla_Must;
        /// <summary>
        /// Has no JsonProperty, so it is not serialized, and nothing in this class assigns it.
        /// </summary>
        public string SonDurumuYaziyla_Must
        {
            get { return this._SonDurumuYaziyla_Must; }
            set { this._SonDurumuYaziyla_Must = value; this.OnPropertyChanged(nameof(SonDurumuYaziyla_Must)); }
        }


        /// <summary>
        /// Uses the search in its false mode and keeps only TekSonuc_Yen as the customer id.
        /// </summary>
        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Musteri)
            {
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, false), gzl =>
                {
                    Id_Must = gzl.TekSonuc_Yen;
                });
            }
        }  // I_KomutIslet_Islet


        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // Rejects the no-id and service markers as well as ids missing from the cache, and
            // names the customer in the error.
            if (!OrtElz._isSlujOrNoId(Id_Must) && Kesh.Get.IsVar<Kontragent>(Id_Must))
                return _IslemSonucu.verOlumluCevap();

            return _IslemSonucu.fnCiktiHata(Dil.klYazi.ilkBilenSaylan(enYazilar.common_customerSingular));
        }

    }
}
