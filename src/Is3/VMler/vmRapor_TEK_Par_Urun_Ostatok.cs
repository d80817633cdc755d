/*
 * Holds the settings of a product stock-balance report and turns its result rows into summary text
 * and offsetting invoices. The settings (dates, flags, product and depot selections, price mode)
 * live in change-notifying properties. The constructor fills defaults and calls
 * fnHesaplamaBitti(null) to reset the result text. After a calculation, fnHesaplamaBitti stores
 * the rows, stamps each one with the single selected depot from _sluj_id_depo, and builds
 * netije_yaziyla (value totals per currency) and netije_yaziyla_additional (quantities per
 * measure, with weight headers). The static fnOstatokdanGaralamaYasa reads the rows stored on a
 * finished report's parameter object, so fnHesaplamaBitti must have run on that object first.
 */
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using static Obnero.Ortak.UzantilarOrtak;

namespace Is3.VMler
{
    /// <summary>
    /// With opt-in serialization only members marked JsonProperty are written, so the netije_*
    /// results below are not part of the serialized settings.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Urun_Ostatok : vmRapor_Base
    {

        /// <summary>
        /// Defaults to true both here and again in the constructor.
        /// </summary>
        private bool _fSonDurumuHesapla = true;
        [JsonProperty]
        public bool fSonDurumuHesapla
        {
            get
            { return _fSonDurumuHesapla; }
            set
            {
                _fSonDurumuHesapla = value;
                OnPropertyChanged(nameof(fSonDurumuHesapla));
            }
        }




        private bool _fOstatokDiffOlsun;
        [JsonProperty]
        public bool fOstatokDiffOlsun
        {
            get
            { return _fOstatokDiffOlsun; }
            set
            {
                _fOstatokDiffOlsun = value;
                OnPropertyChanged(nameof(fOstatokDiffOlsun));
            }
        }

        /// <summary>
        /// Starts as OrtElz.LongNoId, meaning no status filter has been chosen.
        /// </summary>
        private long _IdDurumFiltresi = OrtElz.LongNoId;
        [JsonProperty]
        public long IdDurumFiltresi
        {
            get { return _IdDurumFiltresi; }
            set { _IdDurumFiltresi = value; OnPropertyChanged(nameof(IdDurumFiltresi)); }
        }


        
        /// <summary>
        /// When true, rows flagged sluj_isAyriHareket are left out of the totals in
        /// fnHesaplamaBitti, and fnOstatokdanGaralamaYasa refuses to build invoices.
        /// </summary>
        private bool _isAyriHareketlerOlsun;
        [JsonProperty]
        public bool isAyriHareketlerOlsun
        {
            get { return _isAyriHareketlerOlsun; }
            set { _isAyriHareketlerOlsun = value; OnPropertyChanged(nameof(isAyriHareketlerOlsun)); }
        }



        [JsonProperty]
        public DateTime Tarih { get; set; }
        /// <summary>
        /// Used with fOstatokDiffOlsun; the constructor sets it one month before Tarih.
        /// </summary>
        [JsonProperty]
        public DateTime TarihForOstatokDiff { get; set; }
        /// <summary>
        /// Stored as a long and cast to enHarytGymmatlygy in fnHesaplamaBitti to choose which
        /// cached price multiplies each stock quantity.
        /// </summary>
        [JsonProperty]
        public long HarytGymmatySecenegi { get; set; }
        private Bulunanlar<AraPar_Urun> _Urunler;
        [JsonProperty]
        public Bulunanlar<AraPar_Urun> Urunler
        {
            get { return _Urunler; }
            set { _Urunler = value; OnPropertyChanged(nameof(Urunler)); }
        }
        /// <summary>
        /// The depot selection; _sluj_id_depo reads a specific depot from it only when exactly one
        /// depot is selected.
        /// </summary>
        private Bulunanlar<AraPar_Ambar> _Depolar;
        [JsonProperty]
        public Bulunanlar<AraPar_Ambar> Depolar
        {
            get { return _Depolar; }
            set
            {
                _Depolar = value;
                OnPropertyChanged(nameof(Depolar));
            }
        }


        /// <summary>
        /// The constructor sets this from OrtElz.isMobileApp: true on mobile, false otherwise.
        /// </summary>
        [JsonProperty]
        public bool isOstatokSutunleriOnceGelecek { get; set; }
        #region Hysaplanan Jogaplar
        /// <summary>
        /// The properties are set through their setters, so each default also raises a change
        /// notification.
        /// </summary>
        public vmRapor_TEK_Par_Urun_Ostatok() : base()
        {
            fSonDurumuHesapla = true;
            fOstatokDiffOlsun = false;
            isAyriHareketlerOlsun = false;
            Tarih = DateTime.Now;
            TarihForOstatokDiff = DateTime.Now.AddMonths(-1);
            Depolar = null;
            Urunler = null;
            HarytGymmatySecenegi = YrdStrFormat.Degeri(enHarytGymmatlygy.EsasyGirisBahaGora);
            if (OrtElz.isMobileApp == false) { isOstatokSutunleriOnceGelecek = false; }
            else
                isOstatokSutunleriOnceGelecek = true;
            // Passing null empties netije_lst, sets netije_yaziyla to a formatted zero and
            // netije_yaziyla_additional to null, so the result text is never unset before the
            // first calculation.
            fnHesaplamaBitti(null);
        }


        /// <summary>
        /// Returns the single selected depot id, or OrtElz.CouchNoId when there is no selection or
        /// when two or more depots are selected. For example, with depots A and B selected, the
        /// result is CouchNoId and the balances are read for that id rather than for A or B.
        /// </summary>
        public string _sluj_id_depo
        {
            get
            {
                string id_depo = OrtElz.CouchNoId;
                if (Depolar != null && Depolar.GenelSonucListesi.isVarElemanBunda() && Depolar.GenelSonucListesi.Count == 1)
                {
                    id_depo = Depolar.GenelSonucListesi[0];
                }
                return id_depo;
            }
        }
        /// <summary>
        /// Only the Ara_Urun command is handled; any other command returns without doing anything.
        /// </summary>
        public async override Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            if (hangiKomut == enKomutIslet.Ara_Urun)
            {
                // Runs a plain product search with every optional filter set to null; the callback
                // replaces Urunler with the returned selection.
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun,
                    true, null, null, null, null, null, null, null, null, null)
                    , delegate (I_Bulunanlar gzl)
                    {
                        Urunler = (Bulunanlar<AraPar_Urun>)gzl;
                    });
            }
        }

        /// <summary>
        /// Called with the rows of a finished calculation and with null from the constructor; it
        /// rebuilds netije_lst, netije_yaziyla and netije_yaziyla_additional from scratch on each
        /// call.
        /// </summary>
        public void fnHesaplamaBitti(List<_rprUrun_OstatokStukda> netije)
        {
            var gymmatlygy = (enHarytGymmatlygy)HarytGymmatySecenegi;
            // The decision to add priced totals is taken from the raw setting here, before the two
            // permission checks below may switch the mode to the base selling price.
            bool isFiyatHesaplanyar = gymmatlygy == enHarytGymmatlygy.EsasyCykysBahaGora ||
                gymmatlygy == 0L ||
                gymmatlygy == enHarytGymmatlygy.MinimumSatysbahaGora
                ;

            // If the user may not see the base purchase price (mode 0), the mode falls back to the
            // base selling price. Minimum-price mode falls back the same way when that price is
            // hidden.
            if (gymmatlygy == 0L && OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy == false)
            {
                gymmatlygy = enHarytGymmatlygy.EsasyCykysBahaGora;
            }
            if (gymmatlygy == enHarytGymmatlygy.MinimumSatysbahaGora && OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy == false)
            {
                gymmatlygy = enHarytGymmatlygy.EsasyCykysBahaGora;
            }

            netije_lst = netije;
            string degerAtmosferasy = OrtElz.SLASH;
            netije_yaziyla = YrdStrFormat.ParayiFormatla(0M);
            netije_yaziyla_additional = null;
            // Each row is stamped with the selected depot before any total is read, so the row's
            // later lookups and any display can use the same depot.
            if (netije_lst.isVarElemanBunda())
            {
                var id_depo = _sluj_id_depo;
                netije_lst.ForEach(delegate (_rprUrun_OstatokStukda tek)
                {
                    tek._Id_SeciliDepo = id_depo;
                });
                // Rows flagged as separate movements are kept in netije_lst but excluded from
                // every total below.
                var lcNetije = netije_lst.Where(delegate (_rprUrun_OstatokStukda bir) { return bir.sluj_isAyriHareket == false; });
                if (lcNetije.isVarElemanBunda())
                {
                    // Both dictionaries start with a CouchNoId entry. That key holds the totals
                    // from sluj_fnVerHarytGymmatlygyny, and the other keys hold priced totals per
                    // currency id. Positive and negative amounts are kept apart so that they are
                    // not netted.
                    var dic_pluslar_byWalyuta = new Dictionary<string, decimal>();
                    var dic_minuslar_byWalyuta = new Dictionary<string, decimal>();
                    dic_pluslar_byWalyuta.Add(OrtElz.CouchNoId, 0);
                    dic_minuslar_byWalyuta.Add(OrtElz.CouchNoId, 0);
                    foreach (var bir in lcNetije)
                    {


                        string id_urun = bir.Id_Urun;


                        var urunDirbisi = bir.sluj_fnVerStokDurumunu(id_depo);
                        // Rows whose stock is zero at the selected depot add nothing to either
                        // total.
                        if (urunDirbisi == 0) continue;
                        var stk_harytBaha_DepoSayisi = bir.sluj_fnVerHarytGymmatlygyny(id_depo, true);
                        if (stk_harytBaha_DepoSayisi > 0M) dic_pluslar_byWalyuta[OrtElz.CouchNoId] += stk_harytBaha_DepoSayisi;
                        else if (stk_harytBaha_DepoSayisi < 0M) dic_minuslar_byWalyuta[OrtElz.CouchNoId] += stk_harytBaha_DepoSayisi;

                        // Example: stock -3 with temelSatisFiyati 10 in selling-price mode gives
                        // hbyt = -30, which is added to the minus dictionary under the product's
                        // price currency.
                        if (isFiyatHesaplanyar)
                        {
                            var urunKesh = Kesh.Get.Tek<Urun>(bir.Id_Urun);
                            if (urunKesh != null)
                            {
                                decimal hbyt;
                                hbyt = 0M;

                                if (gymmatlygy == enHarytGymmatlygy.EsasyCykysBahaGora) hbyt = urunKesh.temelSatisFiyati;
                                else if (gymmatlygy == 0L) hbyt = urunKesh.temelAlisFiyati;
                                else if (gymmatlygy == enHarytGymmatlygy.MinimumSatysbahaGora) hbyt = urunKesh.minimumSatisFiyati;
                                hbyt = hbyt * urunDirbisi;

                                if (hbyt != 0)
                                {
                                    var idFiyatWalyuta = OrtElz.IdSluj.Walyuta;
                                    // The product's own price currency is used when it is set;
                                    // otherwise the amount goes under the default currency
                                    // OrtElz.IdSluj.Walyuta.
                                    if (OrtElz._isSlujOrNoId(urunKesh.idFiyatWalyutasy) == false) idFiyatWalyuta = urunKesh.idFiyatWalyutasy.SafeString();

                                    if (hbyt > 0M)
                                    {
                                        dic_pluslar_byWalyuta.YoksaEkle(idFiyatWalyuta, 0);
                                        dic_pluslar_byWalyuta[idFiyatWalyuta] += hbyt;
                                    }
                                    else if (hbyt < 0M)
                                    {
                                        dic_minuslar_byWalyuta.YoksaEkle(idFiyatWalyuta, 0);
                                        dic_minuslar_byWalyuta[idFiyatWalyuta] += hbyt;
                                    }
                                }
                            }
                        }
                    }
                    // The first line shows the positive CouchNoId total. The negative total
                    // follows it in brackets, but only when it is not zero.
                    netije_yaziyla = UzantilarOrtak.ParayiTmParayaCevir(dic_pluslar_byWalyuta[OrtElz.CouchNoId]);
                    if (dic_minuslar_byWalyuta[OrtElz.CouchNoId] != 0) netije_yaziyla = netije_yaziyla.Anx_SPC() + OrtElz.inBrackets(UzantilarOrtak.ParayiTmParayaCevir(dic_minuslar_byWalyuta[OrtElz.CouchNoId]));
                    // The CouchNoId buckets are removed so that the currency check and the
                    // per-currency line below see only price currencies.
                    dic_pluslar_byWalyuta.Remove(OrtElz.CouchNoId);
                    dic_minuslar_byWalyuta.Remove(OrtElz.CouchNoId);

                    // The per-currency line is skipped only when both dictionaries hold exactly
                    // the default currency. For example, if every priced product uses the default
                    // currency, only the first line appears; one product priced in another
                    // currency adds the second line.
                    if (dic_pluslar_byWalyuta.Count > 1 || dic_pluslar_byWalyuta.ContainsKey(OrtElz.IdSluj.Walyuta) == false
                        || dic_minuslar_byWalyuta.Count > 1 || dic_minuslar_byWalyuta.ContainsKey(OrtElz.IdSluj.Walyuta) == false
                        )
                    {
                        // Currencies are put in cache order and each amount is formatted with its
                        // currency, joined by OrtElz.SLASH.
                        var wltPlus = Kesh._Sirala(dic_pluslar_byWalyuta.Keys, neAraniyor.Walyuta).Select(delegate (string birWalyuta) { return YrdStrFormat.WalyutanyFormatla(dic_pluslar_byWalyuta[birWalyuta], birWalyuta); }).BirlestirToString(degerAtmosferasy);
                        var wltMinus = Kesh._Sirala(dic_minuslar_byWalyuta.Keys, neAraniyor.Walyuta).Select(delegate (string birWalyuta) { return YrdStrFormat.WalyutanyFormatla(dic_minuslar_byWalyuta[birWalyuta], birWalyuta); }).BirlestirToString(degerAtmosferasy);
                        if (wltPlus != OrtElz.BOSH || wltMinus != OrtElz.BOSH)
                        {
                            var stk = OrtElz.BOSH;
                            // The plus and minus parts are combined like the first line: negatives
                            // in brackets after the positives, or alone in brackets.
                            if (wltPlus != OrtElz.BOSH && wltMinus != OrtElz.BOSH)
                            {
                                stk = wltPlus.Anx_SPC() + OrtElz.inBrackets(wltMinus);
                            }
                            else if (wltPlus != OrtElz.BOSH)
                            {
                                stk = wltPlus;
                            }
                            else
                            {
                                stk = OrtElz.inBrackets(wltMinus);
                            }
                            netije_yaziyla = netije_yaziyla.Anx_NL() + stk;
                        }
                    }
                }
                {
                    // The weight totals start at 0 and become null once any row of that sign has
                    // no positive unit weight. Because null stays null, a single unweighted
                    // product hides the weight header for its whole side.
                    decimal? stk_diliVagt_bahaPlus = 0;
                    decimal? stk_diliVagt_bahaMislo = 0;
                    var dic_sany_plusa = new Dictionary<string, decimal>();
                    var dic_sany_minusa = new Dictionary<string, decimal>();
                    // This block is outside the lcNetije check; if lcNetije is empty, the loop
                    // does nothing and netije_yaziyla_additional stays null.
                    foreach (var bir in lcNetije)
                    {
                        var urunSaniKartasy = bir.sluj_fnVerStokDurumunu_YeniUsul(id_depo);
                        // Rows with a zero total are skipped, so the <= 0 test at 276 can only
                        // meet negative totals.
                        if (urunSaniKartasy.ToplamSayiAnaOlcde == 0) continue;

                        var hedefdurlanmaGogy = dic_sany_plusa;
                        // Quantities are stored as absolute values, with the sign carried by the
                        // choice of dictionary. Example: 4 units of a product weighing 250 g each
                        // add 1000 to the plus weight total.
                        var significantCount = Math.Abs(urunSaniKartasy.ToplamSayiAnaOlcde);
                        var uryn1esasyOlcenginAgramyGram = bir.urnBu.agramyGramda1esasyOlcegin;
                        if (uryn1esasyOlcenginAgramyGram <= 0M)
                        {
                            //default count
                            if (urunSaniKartasy.ToplamSayiAnaOlcde < 0) { stk_diliVagt_bahaMislo = null; }
                            else { stk_diliVagt_bahaPlus = null; }
                        }
                        else
                        {
                            {
                                var significantWeightInGr = significantCount * uryn1esasyOlcenginAgramyGram;
                                if (urunSaniKartasy.ToplamSayiAnaOlcde <= 0)
                                {
                                    if (stk_diliVagt_bahaMislo != null) stk_diliVagt_bahaMislo += significantWeightInGr;
                                }
                                else
                                {
                                    if (stk_diliVagt_bahaPlus != null) stk_diliVagt_bahaPlus += significantWeightInGr;
                                }
                            }
                        }


                        if (urunSaniKartasy.ToplamSayiAnaOlcde < 0)
                        {
                            hedefdurlanmaGogy = dic_sany_minusa;
                        }
                        // With a ratio of 1 the whole absolute total goes under id_olc_ana.
                        // Otherwise Item1 goes under id_olc_ek and Item2 under id_olc_ana, each as
                        // an absolute value, and a zero part adds nothing.
                        if (urunSaniKartasy.Olc_Ek_TemeleOrani == 1)
                        {
                            _ekleToCountByMeasure(hedefdurlanmaGogy, urunSaniKartasy.id_olc_ana, significantCount);
                        }
                        else
                        {
                            if (urunSaniKartasy.TamCarpanVeModulaKalintisi.Item1 != 0)
                            {
                                _ekleToCountByMeasure(hedefdurlanmaGogy, urunSaniKartasy.id_olc_ek, Math.Abs(urunSaniKartasy.TamCarpanVeModulaKalintisi.Item1));
                            }
                            if (urunSaniKartasy.TamCarpanVeModulaKalintisi.Item2 != 0)
                            {
                                _ekleToCountByMeasure(hedefdurlanmaGogy, urunSaniKartasy.id_olc_ana, Math.Abs(urunSaniKartasy.TamCarpanVeModulaKalintisi.Item2));
                            }
                        }
                    }
                    // The ids of all cached measures are put in cache order; each dictionary below
                    // is ordered by a key's position in that list.
                    var _olculer = Kesh._Sirala(Kesh.Core.ver_LST_yi<Olcu_Birimi>().Select(delegate (Olcu_Birimi bir) { return bir.Id; }), neAraniyor.OlcuBirimi);
                    var stk_dowi_toplawyk = dic_sany_plusa.OrderBy(delegate (KeyValuePair<string, decimal> bir) { return _olculer.IndexOf(bir.Key); })
                        .Select(delegate (KeyValuePair<string, decimal> kvp)
                        {
                            // Each output line is the measure name, then Anx_CLN, then the
                            // formatted count. The lines are joined with OrtElz.NEWLINE.
                            return Kesh.Get._iSlujAdi_IzinBazli<Olcu_Birimi>(kvp.Key).SafeString().Anx_CLN() + YrdStrFormat.FormatlaGenel(kvp.Value);
                        })
                    .BirlestirToString(OrtElz.NEWLINE);
                    // A non-zero weight total is placed as a bracketed header line above its
                    // side's measure lines.
                    if (stk_diliVagt_bahaPlus != null && stk_diliVagt_bahaPlus.Value != 0)
                    {
                        stk_dowi_toplawyk = OrtElz.inSqBrackets(OrtElz.inProbel(klYazi.toMaxWeightStrng(stk_diliVagt_bahaPlus))).Anx_NL() + stk_dowi_toplawyk;
                    }
                    var stk_dowi_toplawykMinus = dic_sany_minusa.OrderBy(delegate (KeyValuePair<string, decimal> bir) { return _olculer.IndexOf(bir.Key); })
                        .Select(delegate (KeyValuePair<string, decimal> kvp)
                        {
                            // The minus side stores absolute counts, so the value is negated here
                            // to show it as negative.
                            return Kesh.Get._iSlujAdi_IzinBazli<Olcu_Birimi>(kvp.Key).SafeString().Anx_CLN() + YrdStrFormat.FormatlaGenel(-kvp.Value);
                        })
                    .BirlestirToString(OrtElz.NEWLINE);
                    if (stk_diliVagt_bahaMislo != null && stk_diliVagt_bahaMislo.Value != 0)
                    {
                        stk_dowi_toplawykMinus = OrtElz.inSqBrackets(OrtElz.inProbel(klYazi.toMaxWeightStrng(stk_diliVagt_bahaMislo))).Anx_NL() + stk_dowi_toplawykMinus;
                    }
                    if (stk_dowi_toplawyk != OrtElz.BOSH || stk_dowi_toplawykMinus != OrtElz.BOSH)
                    {
                        if (stk_dowi_toplawyk != OrtElz.BOSH && stk_dowi_toplawykMinus != OrtElz.BOSH)
                        {
                            // Surplus and shortage blocks are separated by an empty line. If both
                            // blocks are empty, netije_yaziyla_additional stays null.
                            netije_yaziyla_additional = stk_dowi_toplawyk.Anx_NL().Anx_NL() + stk_dowi_toplawykMinus;
                        }
                        else if (stk_dowi_toplawyk != OrtElz.BOSH)
                        {
                            netije_yaziyla_additional = stk_dowi_toplawyk;
                        }
                        else if (stk_dowi_toplawykMinus != OrtElz.BOSH)
                        {
                            netije_yaziyla_additional = stk_dowi_toplawykMinus;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds sayisi to the entry for id_olc, creating it at 0 first. Zero amounts return early
        /// so that no empty measure line appears.
        /// </summary>
        void _ekleToCountByMeasure(Dictionary<string, decimal> dic, string id_olc, decimal sayisi)
        {
            if (sayisi == 0M) return;
            dic.YoksaEkle(id_olc, 0);
            dic[id_olc] += sayisi;
        }
        #endregion

        #region Netijeler
        /// <summary>
        /// Holds only what fnHesaplamaBitti stored; it can be set only from inside this class.
        /// </summary>
        public List<_rprUrun_OstatokStukda> netije_lst { get; private set; }
        public string netije_yaziyla { get; set; }
        public string netije_yaziyla_additional { get; set; }
        #endregion

        /// <summary>
        /// Checks permission for the product selection first and then for the depot selection (with
        /// the flag set to true for depots), returning the first failure. If both pass, it returns
        /// a positive result.
        /// </summary>
        public override _IslemSonucu fnIsHesaplanabilir()
        {
            var kontrol = IsVarIzin(neAraniyor.Urun, Urunler, false);
            if (kontrol.IsFailure) { return kontrol; }
            kontrol = IsVarIzin(neAraniyor.Depo, Depolar, true);
            if (kontrol.IsFailure) { return kontrol; }
            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// The passed list is ignored; export is offered only when the last calculation stored
        /// rows.
        /// </summary>
        public override bool IsExportIcinBilgiVar(IList lcv)
        {
            return netije_lst.isVarElemanBunda();
        }


        /// <summary>
        /// Builds offsetting invoices from a finished report. The lines are taken from the rows
        /// stored on the report's parameter object, not from the displayed result rows.
        /// </summary>
        public static async Task fnOstatokdanGaralamaYasa(vmRapor_TEK buModel)
        {
            // Each failed check shows an error through isHaltProcessingNeeded and ends the method
            // before any invoice is created.
            if (buModel.NETIJE == null || buModel.NETIJE.NetijeSetirler.hasNoElements())
            {
                await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_UrunOstatok_faturaOlusturmakIcinBilgiYok), true);
                return;
            }
            var modOstatok = buModel.NETIJE.parHesaplama.verAs<vmRapor_TEK_Par_Urun_Ostatok>();
            if (modOstatok.netije_lst == null || modOstatok.netije_lst.hasNoElements())
            {
                await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_UrunOstatok_faturaOlusturmakIcinBilgiYok), true);
                return;
            }
            // Reports run with separate movements are refused, because their rows are not plain
            // balances.
            if (modOstatok.isAyriHareketlerOlsun)
            {
                await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Rpr_UrunOstatok_ayriHareketlerFaturayaCevirilimez), true);
                return;
            }
            string idDepo = modOstatok._sluj_id_depo;
            List<_rprUrun_OstatokStukda> lst_plusda = new List<_rprUrun_OstatokStukda>();
            List<_rprUrun_OstatokStukda> lst_minusda = new List<_rprUrun_OstatokStukda>();
            {
                // Each row's balance at the selected depot is read twice to split the rows by
                // sign; zero balances go into neither list.
                lst_plusda = modOstatok.netije_lst.Where(delegate (_rprUrun_OstatokStukda bir) { return bir.sluj_fnVerStokDurumunu(idDepo) > 0; }).ToList();
                lst_minusda = modOstatok.netije_lst.Where(delegate (_rprUrun_OstatokStukda bir) { return bir.sluj_fnVerStokDurumunu(idDepo) < 0; }).ToList();
            }
            if (lst_plusda.isYokElemanBunda() && lst_minusda.isYokElemanBunda())
            {
                await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(klYazi.ToYazi(enYazilar.UI_Rpr_UrunOstatok_ostatogy0danTapawutlyHarytTapylmady) + OrtElz.NEWLINE_DOUBLE + klYazi.ToYazi(enYazilar.UI_Rpr_UrunOstatok_faturaOlusturmakIcinBilgiYok)), true);
                return;
            }
            // Both invoices are always prepared. Positive balances go on the CIKAN_BASKA invoice
            // and negative balances on the GIREN_BASKA invoice.
            var fat_arti = Isl_Fatura._fnYeniFatura();
            var fat_eksi = Isl_Fatura._fnYeniFatura();
            fat_arti.Tipi = YrdStrFormat.Degeri(enFatTipi.CIKAN_BASKA);
            fat_eksi.Tipi = YrdStrFormat.Degeri(enFatTipi.GIREN_BASKA);
            // The service depot is the default and is replaced only when a single real depot was
            // selected.
            fat_arti.id_depo1 = OrtElz.IdSluj.Depo;
            fat_eksi.id_depo1 = OrtElz.IdSluj.Depo;
            if (OrtElz.notNoId(idDepo))
            {
                fat_arti.id_depo1 = idDepo;
                fat_eksi.id_depo1 = idDepo;
            }

            // Both invoices use the service counterparty and a note that says whether they come
            // from surplus or from shortage.
            fat_arti.id_must1 = OrtElz.IdSluj.Kontragent;
            fat_eksi.id_must1 = OrtElz.IdSluj.Kontragent;
            fat_arti.Bellik = klYazi.ToYazi(enYazilar.UI_Rpr_UrunOstatok_ostatogyPlyuslardanYasalanFaktura);
            fat_eksi.Bellik = klYazi.ToYazi(enYazilar.UI_Rpr_UrunOstatok_ostatogyMinuslardanYasalanFaktura);
            lst_plusda.ForEach(delegate (_rprUrun_OstatokStukda tek)
            {
                var fk = Isl_Fatura.verUrunuBuOlcuyle(Kesh.Get.Tek<Urun>(tek.Id_Urun), null);
                // The line quantity is the absolute balance and the unit price is the cached
                // product's slujFytStsTemelAnaDovuzde. The product is fetched from the cache twice
                // per line.
                fk.ekOlcu_Sayisi = Math.Abs(tek.sluj_fnVerStokDurumunu(idDepo));
                fk.esasOlc_FiyatBiri_Iskosuz = Kesh.Get.Tek<Urun>(tek.Id_Urun).slujFytStsTemelAnaDovuzde;
                fat_arti.lstKalems.Add(fk);
            });
            lst_minusda.ForEach(delegate (_rprUrun_OstatokStukda tek)
            {
                var fk = Isl_Fatura.verUrunuBuOlcuyle(Kesh.Get.Tek<Urun>(tek.Id_Urun), null);
                fk.ekOlcu_Sayisi = Math.Abs(tek.sluj_fnVerStokDurumunu(idDepo));
                fk.esasOlc_FiyatBiri_Iskosuz = Kesh.Get.Tek<Urun>(tek.Id_Urun).slujFytStsTemelAnaDovuzde;
                fat_eksi.lstKalems.Add(fk);
            });
            // An invoice is totalled and saved only if it has lines. A success message is added
            // only when isHaltProcessingNeeded returns false for the save result.
            if (lst_plusda.isVarElemanBunda())
            {
                clsCalcZarf.fnInvoiceSum(fat_arti);
                if ((await UzantilarOrtak.isHaltProcessingNeeded(await Isl_Fatura.Ekle_GaralamaFaktura(enAppPart.Hasabat_Haryt_Ostatok, fat_arti, OrtElz.terminalCur.Id, false), true)) == false)
                {
                    HataBelirsiz.fnMesajEkle(klYazi.Anx(klYazi.Anx_CLN(enYazilar.UI_Rpr_UrunOstatok_garalamaFakturaYasaldy), enYazilar.UI_Rpr_UrunOstatok_ostatogyPlyuslardanYasalanFaktura));
                }
            }
            // The shortage invoice is still attempted even if saving the surplus invoice failed,
            // so a partial result with only one invoice saved is possible.
            if (lst_minusda.isVarElemanBunda())
            {
                clsCalcZarf.fnInvoiceSum(fat_eksi);
                if ((await UzantilarOrtak.isHaltProcessingNeeded(await Isl_Fatura.Ekle_GaralamaFaktura(enAppPart.Hasabat_Haryt_Ostatok, fat_eksi, OrtElz.terminalCur.Id, false), true)) == false)
                {
                    HataBelirsiz.fnMesajEkle(klYazi.Anx(klYazi.Anx_CLN(enYazilar.UI_Rpr_UrunOstatok_garalamaFakturaYasaldy), enYazilar.UI_Rpr_UrunOstatok_ostatogyMinuslardanYasalanFaktura));
                }
            }
        }
    }
}
