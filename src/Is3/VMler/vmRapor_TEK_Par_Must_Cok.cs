/*
 * Holds the parameters of a report on the balances of several customers, and a static routine that
 * creates cash operations from that report's results. The parameters are customers, books, a date,
 * a state filter, rules for movement-free periods and export options. The class is a view model:
 * properties raise change notifications, and only members marked JsonProperty are serialized. The
 * Ara_Musteri command fills Musderiler, and calculation is allowed once it is set.
 * fnOstatokdanGaralamaYasa reads the result's stored parameter object and requires exactly one
 * known book. It builds a cash operation for each customer with a nonzero balance in that book,
 * saves them on a background task and reports the outcome.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Linq;


using System.Threading.Tasks;

namespace Is3.VMler
{
    /// <summary>
    /// Party of customer or supplier
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Must_Cok : vmRapor_Base
    {
        #region const Consts

        /// <summary>
        /// Backing fields for three option properties further down; they start false and the
        /// constructor does not change them.
        /// </summary>
        private bool _fSadeceBirkacDefterdeDurumuOlanlariGoster;
        private bool _fBelliAralikdaHareketYokMustleriGoster;
        private bool _fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster;

        #endregion


        #region public Properties


        [JsonProperty]
        public bool fSonDurumuGoster
        {
            get { return _fSonDurumuGoster; }
            // The notification name is a string literal here, unlike the nameof used elsewhere, so
            // renaming the property also needs this literal changed.
            set { _fSonDurumuGoster = value; this.OnPropertyChanged("fSonDurumuGoster"); }
        }
        /// <summary>
        /// The only option flag that starts true, through this initializer.
        /// </summary>
        private bool _fSonDurumuGoster = true;



        [JsonProperty]
        public bool fSadeceBirkacDefterdeDurumuOlanlariGoster
        {
            get { return _fSadeceBirkacDefterdeDurumuOlanlariGoster; }
            set { _fSadeceBirkacDefterdeDurumuOlanlariGoster = value; this.OnPropertyChanged(nameof(fSadeceBirkacDefterdeDurumuOlanlariGoster)); }
        }


        /// <summary>
        /// Plain auto property with no change notification; the constructor sets it to the current
        /// moment.
        /// </summary>
        [JsonProperty]
        public DateTime Tarih { get; set; }

        /// <summary>
        /// Filled by the Ara_Musteri command with the whole search result. Null means no customers
        /// are chosen, and fnIsHesaplanabilir then refuses to calculate.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Bulunanlar<AraPar_KAgent> Musderiler
        {
            get { return _Musderiler; }
            set { _Musderiler = value; OnPropertyChanged("Musderiler"); }
        }
        private Bulunanlar<AraPar_KAgent> _Musderiler;


        [Newtonsoft.Json.JsonProperty]
        public Bulunanlar<AraPar_Depder> Depderler
        {
            get { return _Depderler; }
            set { _Depderler = value; OnPropertyChanged("Depderler"); }
        }
        private Bulunanlar<AraPar_Depder> _Depderler;



        /// <summary>
        /// Starts as OrtElz.LongNoId, the no-id marker for long ids.
        /// </summary>
        [JsonProperty]
        public long IdDurumFiltresi { get { return _IdDurumFiltresi; } set { _IdDurumFiltresi = value; OnPropertyChanged(nameof(IdDurumFiltresi)); } }
        private long _IdDurumFiltresi = OrtElz.LongNoId;



        #region Export settings

        /// <summary>
        /// Add an extra column to show which address of customer
        /// </summary>
        [JsonProperty]
        public bool doAddCustomerAddressToTheExcelExport { get; set; }

        /// <summary>
        /// Add an extra column to show phone numbers of customer
        /// </summary>
        [JsonProperty]
        public bool doAddCustomerPhonesToTheExcelExport { get; set; }

        /// <summary>
        /// Add new column to add up employees' salaries added to <see cref="JemRapor_Must_Ostatok"/>
        /// </summary>
        [JsonProperty]
        public bool doAddSalaryColumnForEmployees { get; set; }

        /// <summary>
        /// Stores an enum value as a long through YrdStrFormat.Degeri. It defaults to none, and the
        /// constructor assigns the same value again.
        /// </summary>
        [JsonProperty]
        public long tekMustExportHangiHerekets { get { return this._tekMustExportHangiHerekets; } set { this._tekMustExportHangiHerekets = value; OnPropertyChanged(nameof(tekMustExportHangiHerekets)); } }
        private long _tekMustExportHangiHerekets = YrdStrFormat.Degeri(Tipler._enExportCokMustTekMustHangiHerekets.none);


        /// <summary>
        /// Belli bir aralıkta hiç hareketi olmayan müşteri ve tedarikçileri göster.
        /// </summary>
        [JsonProperty]
        public bool fBelliAralikdaHareketYokMustleriGoster
        {
            get { return _fBelliAralikdaHareketYokMustleriGoster; }
            set { _fBelliAralikdaHareketYokMustleriGoster = value; this.OnPropertyChanged(nameof(fBelliAralikdaHareketYokMustleriGoster)); }
        }

        /// <summary>
        /// Selections for the movement-free check; they stay null until set from outside this
        /// class.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Bulunanlar<AraPar_JenerikFromIkiliList> hareketYoklar_TiplerFat
        {
            get { return this._hareketYoklar_TiplerFat; }
            set { this._hareketYoklar_TiplerFat = value; this.OnPropertyChanged(nameof(hareketYoklar_TiplerFat)); }
        }
        Bulunanlar<AraPar_JenerikFromIkiliList> _hareketYoklar_TiplerFat;


        [Newtonsoft.Json.JsonProperty]
        public Bulunanlar<AraPar_JenerikFromIkiliList> hareketYoklar_TiplerKasa
        {
            get { return this._hareketYoklar_TiplerKasa; }
            set { this._hareketYoklar_TiplerKasa = value; this.OnPropertyChanged(nameof(hareketYoklar_TiplerKasa)); }
        }
        Bulunanlar<AraPar_JenerikFromIkiliList> _hareketYoklar_TiplerKasa;


        [JsonProperty]
        public DateTime hareketYok_tarihBas { get { return this._hareketYok_tarihBas; } set { this._hareketYok_tarihBas = value; this.OnPropertyChanged(nameof(hareketYok_tarihBas)); } }
        /// <summary>
        /// Both bounds of the movement-free range start at the moment the object is built, which is
        /// an empty range until changed.
        /// </summary>
        private DateTime _hareketYok_tarihBas = DateTime.Now;

        [JsonProperty]
        public DateTime hareketYok_tarihSon { get { return this._hareketYok_tarihSon; } set { this._hareketYok_tarihSon = value; this.OnPropertyChanged(nameof(hareketYok_tarihSon)); } }
        private DateTime _hareketYok_tarihSon = DateTime.Now;

        [JsonProperty]
        public bool fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster
        {
            get { return _fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster; }
            set { _fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster = value; this.OnPropertyChanged(nameof(fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster)); }
        }

        #endregion Export settings

        #endregion const Consts


        #region Do NOT change them please

        /// <summary>
        /// Has no JsonProperty, so opt-in serialization leaves it out. fnOstatokdanGaralamaYasa
        /// reads its rows and its HesaplamakIcinParametreler.
        /// </summary>
        public Is3.Islemler.Raporlar.JemRapor_Must_Ostatok HesaplamaSonucu { get; set; }

        #endregion from Backend/CouchDb get


        /// <summary>
        /// Default consturctor for <see cref="vmRapor_TEK_Par_Must_Cok"/>. 
        /// </summary>
        /// <remarks>
        /// Ustunden gelen degerleri bul ve ata            
        /// </remarks>
        public vmRapor_TEK_Par_Must_Cok()
        {
            // Resets every selection and result to null, so a fresh instance cannot calculate
            // until customers are picked.
            Musderiler = null;

            Depderler = null;

            Tarih = DateTime.Now;

            HesaplamaSonucu = null;

            // Address and phone columns are on by default; the salary and balance-source columns
            // are off.
            this.doAddCustomerAddressToTheExcelExport = true;
            this.doAddCustomerPhonesToTheExcelExport = true;

            this.tekMustExportHangiHerekets = YrdStrFormat.Degeri(Tipler._enExportCokMustTekMustHangiHerekets.none);

            this.fEkSutundaMustDurumunNeleredenOlusmusOldugunuGoster = false;

            this.doAddSalaryColumnForEmployees = false;
        }


        /// <summary>
        /// Handles only Ara_Musteri and ignores other commands. The search is called with true, as
        /// in the other views that keep the whole result, while the single-customer views pass
        /// false and take TekSonuc_Yen.
        /// </summary>
        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Musteri)
            {
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, true), gzl =>
                {
                    // The cast throws InvalidCastException if the search returns a different
                    // Bulunanlar type.
                    Musderiler = (Bulunanlar<AraPar_KAgent>)gzl;
                });
            }
        }  // I_KomutIslet_Islet

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            // Checks only that a selection object exists, not whether it holds any customers.
            if (Musderiler == null)
                return _IslemSonucu.fnCiktiHata(Dil.klYazi.ilkBilenSaylan(neAraniyor.Musteri));

            return _IslemSonucu.verOlumluCevap();
        }



        public async static Task fnOstatokdanGaralamaYasa(vmRapor_TEK buModel)
        {
            // With no result rows there is nothing to create, so the routine reports an error and
            // stops.
            if (buModel.NETIJE == null || buModel.NETIJE.NetijeSetirler.hasNoElements())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_MustCok_ostatogyGaralamaOwurmekUcinMaglumatYok).isHaltProcessingNeeded(true);
                return;
            }

            // The ?. and the null checks below cover both a failed conversion and a missing
            // result.
            var vmPar = buModel.NETIJE.parHesaplama.verAs<vmRapor_TEK_Par_Must_Cok>();
            var bidi = vmPar?.HesaplamaSonucu;

            if (vmPar == null || bidi == null || bidi.NetijeSetirleri.isYokElemanBunda())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_MustCok_ostatogyGaralamaOwurmekUcinMaglumatYok).isHaltProcessingNeeded(true);
                return;
            }

            // Stays at the no-id marker unless exactly one book was chosen. With zero books or
            // several, the check below rejects with the separate-book message.
            string idDefter = OrtElz.CouchNoId;

            var parDbler = bidi.HesaplamakIcinParametreler?.Depderler;

            if (parDbler != null && parDbler.GenelSonucListesi.Count == 1)
            {
                idDefter = parDbler.TekSonuc_Yen;
            }

            // Also rejects a single book id that is not found in the cache.
            if (OrtElz.isNoId(idDefter) || Kesh.Get.IsYok<Hesap>(idDefter))
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_MustCok_ostatogyGaralamaOwurmekDineAyratynDepderdeBolyar).isHaltProcessingNeeded(true);
                return;
            }

            // Positive balance becomes cikan_Basga and negative becomes giren_Basga, both with the
            // absolute value; zero balances produce nothing. Example: a balance of 150 gives an
            // operation of type cikan_Basga with Miktari 150, and -80 gives giren_Basga with
            // Miktari 80. fnVerDurumu runs twice per row, once in the filter and once for the
            // amount.
            var lst_plyusda = bidi.NetijeSetirleri.Where(bir => bir.fnVerDurumu(idDefter) > 0).Select(tek =>
            {
                var kasa = Isl_KasaIslemi._fnYeniIslem();
                kasa.id_defter1 = idDefter;
                kasa.id_must1 = tek.mustId;
                kasa.Tipi = YrdStrFormat.Degeri(Tipler.enKasIslTipi.cikan_Basga);
                kasa.Miktari = Math.Abs(tek.fnVerDurumu(idDefter));
                kasa.Bellik = klYazi.ToYazi(enYazilar.UI_Rpr_MustCok_ostatogyPluyslardanYasalanGaralama, false);
                // Runs before serialization, so the JSON reflects whatever this check sets on the
                // operation.
                Isl_Zrf.fnKasa_EkleOncesiKontrol(kasa, false);

                // Wraps the serialized operation with an empty goods JSON, the current terminal as
                // receiver and the Kassa_Garalama type.
                return new GaralamaFaktura
                {
                    fakturaJson = HelperJson.JsonSerialize(kasa, true),
                    harytlarJson = OrtElz.BOSH,
                    KabulEdici = OrtElz.terminalCur.Id,
                    tipGaralamanyn = YrdStrFormat.Degeri(enTipGaralamanyn.Kassa_Garalama),
                };
            }).ToList();

            // Has no ToList, so this stays a deferred LINQ query: its selector runs, and builds
            // new operations, each time it is enumerated, including in the save loop.
            var lst_minusda = bidi.NetijeSetirleri.Where(bir => bir.fnVerDurumu(idDefter) < 0).Select(tek =>
            {
                var kasa = Isl_KasaIslemi._fnYeniIslem();
                kasa.id_defter1 = idDefter;
                kasa.id_must1 = tek.mustId;
                kasa.Tipi = YrdStrFormat.Degeri(enKasIslTipi.giren_Basga);
                kasa.Miktari = Math.Abs(tek.fnVerDurumu(idDefter));
                kasa.Bellik = klYazi.ToYazi(enYazilar.UI_Rpr_MustCok_ostatogyMinuslardanYasalanGaralama, false);
                Isl_Zrf.fnKasa_EkleOncesiKontrol(kasa, false);

                return new GaralamaFaktura
                {
                    fakturaJson = HelperJson.JsonSerialize(kasa, true),
                    harytlarJson = OrtElz.BOSH,
                    KabulEdici = OrtElz.terminalCur.Id,
                    tipGaralamanyn = YrdStrFormat.Degeri(enTipGaralamanyn.Kassa_Garalama),
                };
            });

            // Reached when every balance in the chosen book is zero.
            if (lst_plyusda.isYokElemanBunda() && lst_minusda.isYokElemanBunda())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_MustCok_ostatogyGaralamaOwurmekUcinMaglumatYok).isHaltProcessingNeeded(true);
                return;
            }

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            // Saves all positive items first, then the negative ones, and returns the first
            // failure at once. Items saved before that failure are not undone here.
            var barlag = await Task.Run(async () =>
            {
                foreach (var mal in lst_plyusda)
                {
                    var gray = await Isl_Ortak.Ekle(enAppPart.Hasabat_Musderi_KopMusderininYagdaylary, mal);
                    if (gray.IsFailure)
                        return gray;
                }

                foreach (var mal in lst_minusda)
                {
                    var gray = await Isl_Ortak.Ekle(enAppPart.Hasabat_Musderi_KopMusderininYagdaylary, mal);
                    if (gray.IsFailure)
                        return gray;
                }

                return _IslemSonucu.verOlumluCevap();
            });


            // The standalone cache refresh happens before the result is checked, so it also runs
            // after a failed save.
            if (OrtElz.isStandaloneVersion)
                await Kesh.doRefreshCache();

            // When the failure result asks to halt, the success message below is skipped.
            if (await barlag.isHaltProcessingNeeded(true))
                return;


            HataBelirsiz.fnMesajEkle(enYazilar.UI_Rpr_MustCok_ostatogyGaralamaYasaldy);
        }

    }
}
