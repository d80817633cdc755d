/*
 * Parameters for a report of the goods a single customer has supplied. The user picks one
 * customer, and fnVerPar_HesaplamakIcin turns that choice into a stock-report parameter object.
 * That object is limited to the products found in valid purchase-invoice movements of this
 * customer in the local database. kayitliPar holds such a stock parameter object, and its result
 * list decides whether export has data.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.VMler
{
    /// <summary>
    /// Kac musteriden
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Must_PrihodyndanGalan : vmRapor_Base
    {
        /// <summary>
        /// Default consturctor for <see cref="vmRapor_TEK_Par_Must_PrihodyndanGalan"/>. 
        /// </summary>
        public vmRapor_TEK_Par_Must_PrihodyndanGalan()
        {
            // Repeats the field initializers, so a new instance has both flags off and no
            // customer.
            _isAyriHareketlerOlsun = false;
            _fBitenUrunleriHemGoster = false;
            _Id_Must = OrtElz.CouchNoId;
        }


        #region Properties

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

        [JsonProperty]
        public bool isAyriHareketlerOlsun { get { return this._isAyriHareketlerOlsun; } set { this._isAyriHareketlerOlsun = value; this.OnPropertyChanged(nameof(isAyriHareketlerOlsun)); } }
        private bool _isAyriHareketlerOlsun;

        [JsonProperty]
        public bool fBitenUrunleriHemGoster { get { return this._fBitenUrunleriHemGoster; } set { this._fBitenUrunleriHemGoster = value; this.OnPropertyChanged(nameof(fBitenUrunleriHemGoster)); } }
        private bool _fBitenUrunleriHemGoster;

        #endregion Properties


        #region Additional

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


        /// <summary>
        /// Copies the separate-movements flag and Id_Olcu, values goods by actual purchase price
        /// and sets the date to DateTime.MaxValue so every movement counts. fBitenUrunleriHemGoster
        /// is not copied. The method returns a new object on every path despite the nullable return
        /// type.
        /// </summary>
        public vmRapor_TEK_Par_Urun_Ostatok? fnVerPar_HesaplamakIcin()
        {
            var uno = new vmRapor_TEK_Par_Urun_Ostatok
            {
                isAyriHareketlerOlsun = this.isAyriHareketlerOlsun,
                HarytGymmatySecenegi = YrdStrFormat.Degeri(enHarytGymmatlygy.HakykyPrihodaGora),
                fSonDurumuHesapla = true,
                Id_Olcu = this.Id_Olcu,
                Tarih = DateTime.MaxValue,
            };
			
            // Stays empty when the query finds nothing, so the selection is then built from an
            // empty list.
            var _lstMustdenGelenUrunler = new System.Collections.Generic.List<string>();
            YerliDb.DoDatabaseJob(dCon =>
            {
                var dogru = YrdStrFormat.Degeri(Tipler.enStatusFatKasa.Dogry);
                var tipakish = YrdStrFormat.Degeri(Tipler.enFatTipi.GIREN_SATINALINAN);

                // Keeps movements of purchase-invoice type whose isYanlis equals the Dogry status
                // and whose customer is Id_Must, then selects the distinct product ids in SQL.
                var bul = dCon.Table<vwHarytHereketi>().Where(uno => uno.FaturaTipi == tipakish && uno.isYanlis == dogru && uno.MustId == Id_Must)
                .GenerateCommand($"DISTINCT {Obnero.Ortak.SqlMap.MalAkisi.UrunId} as Id")
                .ExecuteQuery<UtilsTorrizo.IdToString<string>>();

                if (bul.isVarElemanBunda())
                    _lstMustdenGelenUrunler = bul.Select(uno => uno.Id).Distinct().ToList();
            });

            // The product ids become a multi-select selection on the stock parameter object.
            uno.Urunler = new Bulunanlar<AraPar_Urun>().fnSetCokluSecim(_lstMustdenGelenUrunler);

            return uno;
        }

        /// <summary>
        /// Has no JsonProperty, so it is not serialized with the rest of the parameters.
        /// </summary>
        public vmRapor_TEK_Par_Urun_Ostatok? kayitliPar { get; set; }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // Passes only when the id is neither the no-id nor the service marker and the customer
            // exists in the cache.
            if (!OrtElz._isSlujOrNoId(Id_Must) && Kesh.Get.IsVar<Kontragent>(Id_Must))
                return _IslemSonucu.verOlumluCevap();

            return _IslemSonucu.fnCiktiHata(Dil.klYazi.ilkBilenSaylan(enYazilar.common_customerSingular));
        }


        /// <summary>
        /// Ignores its lcv argument and judges only by the result list of kayitliPar.
        /// </summary>
        public override bool IsExportIcinBilgiVar(IList lcv)
        {
            if (this.kayitliPar == null || this.kayitliPar.netije_lst.isYokElemanBunda())
                return false;

            return true;
        }

        #endregion
    }
}
