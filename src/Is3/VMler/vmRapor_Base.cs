/*
 * Runs the report screens' calculations and holds what their parameter view-models share. The
 * static fnHesapla works in a fixed order: it refreshes the cache through fnBeforeHesapla and
 * stops if that asks for a halt. It then picks a branch by report kind, deep-copies the screen's
 * parameter object via JSON and runs that report's calculation on a worker thread. The rows and
 * summary text are packed into a _HesaplamaSonucu, a Waka log entry is written, and a failed log
 * can still turn the result into an empty one. Instance members give subclasses a lazily defaulted
 * unit id, overridable calculate and export checks, a typed cast, and the static permission check
 * IsVarIzin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Avalonia.Media;

using Is3;
using Is3.AramaIslemleri;
using Is3.Filtre;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using Obnero.Ortak.Arama;

using static Is3.myPosYrd;

using Newtonsoft.Json;

using YAXLib;

namespace Is3.VMler
{



    /// <summary>
    /// Base of the report parameter view-models; the static members drive one calculation, and the
    /// instance members are what each report parameter type inherits or overrides.
    /// </summary>
    public class vmRapor_Base : vmBase
    {


        /// <summary>
        /// Called first in every fnHesapla run. Its result is only the outcome of
        /// Kesh.doRefreshCache, and the caller decides from it whether to go on; neither argument
        /// changes what it does.
        /// </summary>
        public static async Task<_IslemSonucu> fnBeforeHesapla(enAppPart TipRaporun, bool doShowBusyIndicator = false)
        {
            // check for cache state
            return await Kesh.doRefreshCache();
        }


        /// <summary>
        /// Builds a Waka of kind raporHesaplandi whose text is the report kind's enum name and
        /// stores it through Isl_Ortak.Ekle. fnHesapla calls this only after the calculation has
        /// finished, and a failure here can still discard the computed result.
        /// </summary>
        public static async Task<_IslemSonucu> fnLog_reportWasCalculated(enAppPart TipRaporun)
        {
            // log to main log
            Waka tmpWaka = Waka.fnYeni(enWakaTipi.raporHesaplandi,
                        true, TipRaporun.ToString(), true);
            // The report kind is passed both as the Waka text and as the app part given to
            // Isl_Ortak.Ekle.
            return await Isl_Ortak.Ekle<Waka>(TipRaporun, tmpWaka, true);
        }


        /// <summary>
        /// Outcome of one calculation, shaped for binding: the raw rows, a filterable view over
        /// them, the parameter copy that produced them, and a main and an extra summary. Each
        /// setter raises change notification so bound views refresh.
        /// </summary>
        public class _HesaplamaSonucu : _TemelObje
        {
            private IList _NetijeSetirler;
            /// <summary>
            /// Untyped because each report kind yields a different row type. The current-state
            /// report sets this to null and keeps its result on the parameter object instead.
            /// </summary>
            public IList NetijeSetirler
            {
                get { return _NetijeSetirler; }
                set { _NetijeSetirler = value; OnPropertyChanged("NetijeSetirler"); }
            }


            // set in default constructor
            private FilterableCollection _NetijeSetirlerFilterable;
            /// <summary>
            /// Stays null whenever fnSetNetije gets no rows, so anything that filters or counts
            /// through it must check for null first.
            /// </summary>
            public FilterableCollection NetijeSetirlerFilterable
            {
                get
                {
                    return _NetijeSetirlerFilterable;
                }
                set
                {
                    _NetijeSetirlerFilterable = value;
                    OnPropertyChanged("NetijeSetirlerFilterable");
                }
            }


            private vmRapor_Base _parHesaplama;
            /// <summary>
            /// Holds the deep copy the calculation ran on, not the object the screen passed in;
            /// only the single-customer branch writes anything back to the screen's own object.
            /// </summary>
            public vmRapor_Base parHesaplama
            {
                get { return _parHesaplama; }
                set { _parHesaplama = value; OnPropertyChanged("parHesaplama"); }
            }


            private string _OzetNetije;
            /// <summary>
            /// Never null after construction or fnSetNetije, because both fill it with OrtElz.BOSH
            /// or a SafeString result.
            /// </summary>
            public string OzetNetije
            {
                get { return _OzetNetije; }
                set { _OzetNetije = value; OnPropertyChanged("OzetNetije"); }
            }


            private string _OzetNetije_Additional;
            /// <summary>
            /// Set by some branches after fnSetNetije; fnSetNetije itself never touches it, so its
            /// value survives a second call.
            /// </summary>
            public string OzetNetije_Additional
            {
                get { return _OzetNetije_Additional; }
                set { _OzetNetije_Additional = value; OnPropertyChanged("OzetNetije_Additional"); }
            }


            /// <summary>
            /// Starts from an empty string list and empty summaries, so the empty result returned
            /// on each early exit of fnHesapla is still bindable.
            /// </summary>
            public _HesaplamaSonucu()
            {
                NetijeSetirler = new List<string>();
                NetijeSetirlerFilterable = null;
                OzetNetije = OrtElz.BOSH;
                OzetNetije_Additional = OrtElz.BOSH;
                parHesaplama = null;
            }


            /// <summary>
            /// Stores the rows and summary and, when there are rows, builds the filterable view.
            /// The view's row type comes from the first element, so every row is expected to share
            /// that runtime type. The summary callback receives the list left after filtering.
            /// Without a callback from the caller, a default one is used: it returns the full
            /// summary when nothing was filtered out, and otherwise the found-count label plus the
            /// remaining count. With 10 rows filtered down to 3, it shows that label followed by 3.
            /// </summary>
            public void fnSetNetije(IList listeSatirlar,
                    vmRapor_Base par, string ozet = null,
                    Func<IList, string> fn_for_result_row = null)
            {
                if (ozet == null) ozet = OrtElz.BOSH;

                // Cleared before the new rows are stored, so a call with no rows does not leave
                // the previous list's view in place.
                NetijeSetirlerFilterable = null;
                NetijeSetirler = listeSatirlar;

                // The current-state branch passes null rows and the map branch passes an empty
                // list; the view is built only when this check passes.
                if (listeSatirlar.hasElements())
                {
                    if (fn_for_result_row == null)
                    {
                        fn_for_result_row = (filtreSonrasiListe) =>
                        {
                            // Only the counts are compared, so a filter that happens to match
                            // every row still shows the full summary rather than a count.
                            if (filtreSonrasiListe.Count == listeSatirlar.Count)
                                return ozet.SafeString();
                            else
                                return $"{klYazi.Anx_CLN(enYazilar.search_common_foundItemsCount)}{filtreSonrasiListe.Count}";
                        };
                    }
                    // Indexing element 0 is reached only inside the element check above.
                    NetijeSetirlerFilterable =
                        new FilterableCollection(listeSatirlar,
                        listeSatirlar[0].GetType(), fn_for_result_row);
                }

                parHesaplama = par;
                // The ozet given here may already have been replaced with OrtElz.BOSH at the top
                // when it was null.
                OzetNetije = ozet.SafeString();
            }
        }




        /*******************************************************************/


        public static async Task<_HesaplamaSonucu> fnHesapla(vmRapor_Base _parGelenJenerik, enAppPart TipRaporun)
        {
            // In draft mode or offline mode nothing is calculated or logged, and an empty result
            // is returned at once.
            if (OrtElz.IsAppMode_Draft || OrtElz.isAppRun_Offline)
                return new _HesaplamaSonucu();

            // The cache refresh has to finish before any branch reads through Kesh. barlag then
            // carries each later status in turn.
            _IslemSonucu barlag =
                await fnBeforeHesapla(TipRaporun);

            // A refresh outcome that calls for a halt ends the run with an empty result, before
            // any report code runs. The flag passed here is false, unlike the check after logging.
            if (await barlag.isHaltProcessingNeeded(false))
                return new _HesaplamaSonucu();


            // All branches run inside Task.Run, so report code executes off the calling thread.
            // Each branch casts the incoming parameters with verAs and deep-copies them via JSON
            // before calculating. A report kind that matches no branch returns the empty result
            // created just below.
            _HesaplamaSonucu hesapSonucu =
                await Task.Run(async () =>
            {
                var _sonuc = new _HesaplamaSonucu();


                if (TipRaporun == enAppPart.Hasabat_Musderi_BirMusderininHereketleri)
                {
                    // The screen's own object is kept as parAsil, because the balance text
                    // computed below is written back to it.
                    var parAsil =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Must_Tek>();

                    var parNormal =
                           parAsil.DerinKopyaJson<vmRapor_TEK_Par_Must_Tek>();


                    // Movement rows for the single customer are calculated from the copy; the
                    // balance text is computed separately below.
                    List<_rprMust_HareketTek> tmp =
                        await _rprMust_HareketTek.fnHesapla(parNormal);

                    barlag = await _rprMust_DurumForKartocka
                        .fnHesapla_Locally(parNormal.Id_Must);

                    // When the balance lookup fails or the _isSlujOrNoId check holds for the
                    // customer id, a balance text built from zero is shown instead of reading the
                    // lookup's tag.
                    if (barlag.IsFailure || parNormal.Id_Must._isSlujOrNoId())
                    {
                        parNormal.SonDurumuYaziyla_Must =
                            klYazi.toKAgDurumuYaziyla(0, OrtElz.CouchNoId, true);
                    }
                    else
                    {
                        parNormal.SonDurumuYaziyla_Must =
                            barlag.fnGetTag<_rprMust_DurumForKartocka>()
                            .mustDurumu_TerminaleGore.SonDurum_Yaziyla_AyriSatirlardaHesaplar;
                    }
                    // Copied back so the screen's own parameters show the balance; every other
                    // value stays on the copy only.
                    parAsil.SonDurumuYaziyla_Must = parNormal.SonDurumuYaziyla_Must;

                    _sonuc.fnSetNetije(tmp,
                        parNormal, _rprMust_HareketTek.fnJemSetiri(tmp));
                }
                else if (TipRaporun == enAppPart.Hasabat_Musderi_KopMusderininYagdaylary)
                {
                    // For the many-customer balances, the whole JemRapor_Must_Ostatok object is
                    // kept on the copy as HesaplamaSonucu. Its rows and its
                    // sluj_jemiAlgylarBergiler text become the result.
                    var parNormal =
                           _parGelenJenerik.verAs<vmRapor_TEK_Par_Must_Cok>().DerinKopyaJson<vmRapor_TEK_Par_Must_Cok>();

                    JemRapor_Must_Ostatok _tmp = await
                        JemRapor_Must_Ostatok.fnHesapla(parNormal);

                    parNormal.HesaplamaSonucu = _tmp;

                    _sonuc.fnSetNetije(_tmp.NetijeSetirleri, parNormal, _tmp.sluj_jemiAlgylarBergiler);
                }
                else if (TipRaporun == enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany)
                {
                    // Goods received from one customer that are still in stock. Stock rows are
                    // computed for all products with the derived parameters, then each product
                    // keeps only those receipts whose MustId equals the chosen customer.
                    var parAsil = _parGelenJenerik.verAs<vmRapor_TEK_Par_Must_PrihodyndanGalan>();
                    vmRapor_TEK_Par_Must_PrihodyndanGalan par =
                        parAsil.DerinKopyaJson<vmRapor_TEK_Par_Must_PrihodyndanGalan>();


                    // par2 holds the parameters the stock calculation really uses, and it is
                    // stored on the copy as kayitliPar.
                    var par2 = par.fnVerPar_HesaplamakIcin();
                    par.kayitliPar = par2;

                    // Rows flagged sluj_isAyriHareket are dropped here, because separate-movement
                    // rows are rebuilt further down from the customer-filtered receipts.
                    IEnumerable<_rprUrun_OstatokStukda> tmpAmbar =
                            _rprUrun_OstatokStukda.fnHesapla_UIden(par2).Where(bir => bir.sluj_isAyriHareket == false);

                    // Without the option to show finished products, products with no stock across
                    // the warehouses are removed before the customer filter runs.
                    if (par.fBitenUrunleriHemGoster == false)
                    {
                        tmpAmbar = tmpAmbar.Where(bir => bir.jemiAmbarlarda > 0).ToList();
                    }

                    List<_rprUrun_OstatokStukda> tmpNetije =
                        new List<_rprUrun_OstatokStukda>();

                    foreach (var bld in tmpAmbar)
                    {
                        // A fresh row in the chosen unit collects only the matching receipts, so
                        // its totals cover just this customer's goods.
                        var tmpBld = new _rprUrun_OstatokStukda(bld.Id_Urun, par.Id_Olcu);
                        foreach (var htHisblen in bld.lstPrihodlarVarOlan)
                        {
                            if (htHisblen.MustId == par.Id_Must)
                            {
                                tmpBld.lstPrihodlarVarOlan.Add(htHisblen);
                            }
                        }

                        // netije listesyna -eger hakykaten hem algy-bergi bar bolsa!
                        if (tmpBld.lstPrihodlarVarOlan.isVarElemanBunda() || par.fBitenUrunleriHemGoster)
                        {
                            // Quantity is the sum of the matching receipts' actual amounts, and
                            // value is each amount times its base-unit price. Receipts of 3 at
                            // 2.50 and 2 at 4.00 give a quantity of 5 and a value of 15.50.
                            tmpBld.jemiAmbarlarda = tmpBld.lstPrihodlarVarOlan.Sum(bir => bir.sluj_raporActualMiktar);
                            tmpBld.toplam_parayla = tmpBld.lstPrihodlarVarOlan.Sum(bir => bir.sluj_raporActualMiktar * bir.esasOlcu_FiyatBiri);

                            tmpBld.toplam_parayla_hakiki = tmpBld.toplam_parayla;

                            tmpNetije.Add(tmpBld);

                            // With separate movements requested, each matching receipt adds its
                            // own row straight after its product row, so the order of tmpNetije is
                            // the display order.
                            if (par2.isAyriHareketlerOlsun)
                            {
                                foreach (var ah in tmpBld.lstPrihodlarVarOlan)
                                {
                                    tmpNetije.Add(_rprUrun_OstatokStukda.fnOlusturAyriHareket(tmpBld, ah));
                                }
                            }
                        }
                    }

                    par.kayitliPar = par2;
                    // fnHesaplamaBitti on par2 fills netije_lst, netije_yaziyla and
                    // netije_yaziyla_additional, which are all read below.
                    par2.fnHesaplamaBitti(tmpNetije);

                    if (par2.netije_yaziyla_additional.isNotBoshOrMinus())
                    {
                        _sonuc.OzetNetije_Additional =
                            par2.netije_yaziyla_additional;
                    }

                    // The main summary is the general-result label followed by par2's result text,
                    // while parHesaplama is set to par and not to par2.
                    _sonuc.fnSetNetije(par2.netije_lst,
                        par, $"{klYazi.Anx_CLN(enYazilar.common_result_generally)}{par2.netije_yaziyla}");

                }
                else if (TipRaporun == enAppPart.Hasabat_Musderi_WagtyGecenTolegler)
                {
                    vmRapor_TEK_Par_Must_WagtyGecenTolegler par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Must_WagtyGecenTolegler>().DerinKopyaJson<vmRapor_TEK_Par_Must_WagtyGecenTolegler>();

                    List<_rprMust_WagtyGecenTolegler> tmp =
                            _rprMust_WagtyGecenTolegler.fnHesapla(par);

                    // No summary is passed, so the main summary is empty and the filter's default
                    // callback shows an empty text while unfiltered.
                    _sonuc.fnSetNetije(tmp, par);
                }
                else if (TipRaporun == enAppPart.Hasabat_Musderi_DoglanGunler)
                {
                    var parNormal =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Must_DogumGunler>().DerinKopyaJson<vmRapor_TEK_Par_Must_DogumGunler>();
                    List<_rprMust_DogumGunuTek> tmp =
                            _rprMust_DogumGunuTek.fnHesapla(parNormal);

                    // The summary is today's formatted date, then the found-count label and the
                    // number of rows.
                    _sonuc.fnSetNetije(tmp, parNormal,
                        $"{DateTime.Today.Date.FormatlaTarihi()}{OrtElz.VIRGUL}" +
                        $"{klYazi.Anx_CLN(enYazilar.search_common_foundItemsCount)}{tmp.Count}");
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_Ostatok)
                {
                    var par2 = _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_Ostatok>()
                        .DerinKopyaJson<vmRapor_TEK_Par_Urun_Ostatok>();

                    // The report date goes through toTarihSon, and fnHesaplamaBitti is called once
                    // with null before the calculation and again with the rows after it.
                    par2.Tarih = par2.Tarih.toTarihSon();
                    par2.fnHesaplamaBitti(null);
                    var tmpResNetije = _rprUrun_OstatokStukda.fnHesapla_UIden(par2);

                    par2.fnHesaplamaBitti(tmpResNetije);

                    // If the terminal lacks the permission to see stock totals, the summary
                    // becomes a no-permission text and the extra summary is cleared. The rows
                    // themselves are still returned.
                    if (OrtElz.terminalCur.izinler_Genel.izin_baska_RaporHarytOstatokToplamlarGorunsun == false)
                    {
                        par2.netije_yaziyla = klYazi.ToYazi(enYazilar.UI_RprOrtak_toplaminiGormeyeIzninizYok);
                        par2.netije_yaziyla_additional = OrtElz.BOSH;
                    }

                    _sonuc.fnSetNetije(par2.netije_lst, par2, par2.netije_yaziyla);
                    if (par2.netije_yaziyla_additional.isNotBoshOrMinus())
                    {
                        _sonuc.OzetNetije_Additional =
                            par2.netije_yaziyla_additional;
                    }
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_OstatokDenesdir)
                {
                    var parNormal =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_OstatokKarsilastir>().DerinKopyaJson<vmRapor_TEK_Par_Urun_OstatokKarsilastir>();
                    List<_rprUrun_OstatokKarsilastirTekUrun> tmp = _rprUrun_OstatokKarsilastirTekUrun.fnHesapla(parNormal);

                    // Price differences are summed by sign, and zero differences count in neither
                    // sum. Differences 40, -15 and 0 give a plus sum of 40 and a minus sum of -15.
                    // The summary shows the net 25, then the minus sum and the plus sum in
                    // brackets joined by a spaced plus sign.
                    decimal hasapFarkPlus = default,
                        hasapFarkMinus = default;
                    foreach (var bir in tmp)
                    {
                        if (bir.FiyatFark > 0)
                        {
                            hasapFarkPlus += bir.FiyatFark;
                        }
                        else if (bir.FiyatFark < 0)
                        {
                            hasapFarkMinus += bir.FiyatFark;
                        }
                    }
                    string _ozetNetijeBoluniJem =
                        $"{klYazi.Anx_CLN(enYazilar.difference_total_inMoney)}{klYazi.Anx_SPC((hasapFarkPlus + hasapFarkMinus).ParayiTmParayaCevir())}{OrtElz.inBrackets(hasapFarkMinus.ParayiTmParayaCevir() + OrtElz.inProbel(OrtElz.PLUS) + hasapFarkPlus.ParayiTmParayaCevir())}";

                    _sonuc.fnSetNetije(tmp, parNormal, _ozetNetijeBoluniJem);


                    // When the option to apply adjustments is on and there are rows, adjusting
                    // invoices are saved. Products whose count difference is negative go on an
                    // incoming invoice, and those with a positive difference go on an outgoing
                    // one.
                    if (parNormal.fNetijedeGaralamalarEmeleGetir && tmp.isVarElemanBunda())
                    {
                        var lstGeregiGiris =
                            tmp.Where(bir => bir.sayi_Fark < 0).ToList();
                        var lstGeregiCykyp =
                            tmp.Where(bir => bir.sayi_Fark > 0).ToList();

                        Fatura tmpFltGiris;
                        // Both invoices use the first chosen warehouse, or OrtElz.IdSluj.Depo when
                        // no warehouse was chosen.
                        var idDepoGarkalla =
                            parNormal.Depolar != null && parNormal.Depolar.GenelSonucListesi.isVarElemanBunda() ?
                            parNormal.Depolar.GenelSonucListesi[0] : OrtElz.IdSluj.Depo;


                        tmpFltGiris = null;

                        List<Fatura> lstFaturalar = new List<Fatura>();
                        foreach (var bldGeregiGiris in lstGeregiGiris)
                        {
                            // Each invoice is created on its first row only, so no empty invoice
                            // is made for a direction that has no products; at most two invoices
                            // result.
                            if (tmpFltGiris == null)
                            {
                                tmpFltGiris = Isl_Fatura._fnYeniFatura();
                                tmpFltGiris.Tipi = enFatTipi.GIREN_BASKA.Degeri();
                                tmpFltGiris.id_depo1 = idDepoGarkalla;
                                tmpFltGiris.Bellik =
                                    klYazi.ToYazi(enYazilar.rpr_UrunOstatok_Karsilastir_PrihodBellik);


                                lstFaturalar.Add(tmpFltGiris);
                            }


                            // The cached product is deep-copied before it becomes an invoice line,
                            // so changes to the line cannot reach the cached object.
                            var kalem =
                                HelperJson.DerinKopyaJson<Urun>(
                                        Kesh.Get.Tek<Urun>(bldGeregiGiris.Id_Urun));

                            var fKalem =
                                    Isl_Fatura.verUrunuBuOlcuyle(kalem);

                            // The line quantity is the absolute difference, with discount and
                            // price set to zero; a difference of -4 becomes a line of 4.
                            fKalem.ekOlcu_Sayisi = Math.Abs(bldGeregiGiris.sayi_Fark);
                            fKalem.iskonto = 0;
                            fKalem.esasOlc_FiyatBiri_Iskosuz = 0;

                            tmpFltGiris.lstKalems.Add(fKalem);
                        }


                        // Reset so the outgoing rows start their own invoice instead of being
                        // appended to the incoming one.
                        tmpFltGiris = null;
                        foreach (var bldGeregiCykyp in lstGeregiCykyp)
                        {
                            if (tmpFltGiris == null)
                            {
                                tmpFltGiris = Isl_Fatura._fnYeniFatura();
                                tmpFltGiris.Tipi = enFatTipi.CIKAN_BASKA.Degeri();

                                tmpFltGiris.Bellik =
                                    klYazi.ToYazi(enYazilar.rpr_UrunOstatok_Karsilastir_RashodBellik);

                                tmpFltGiris.id_depo1 = idDepoGarkalla;

                                lstFaturalar.Add(tmpFltGiris);
                            }


                            var kalem =
                                HelperJson.DerinKopyaJson<Urun>(
                                        Kesh.Get.Tek<Urun>(bldGeregiCykyp.Id_Urun));

                            var fKalem =
                                Isl_Fatura.verUrunuBuOlcuyle(kalem);

                            fKalem.ekOlcu_Sayisi = Math.Abs(bldGeregiCykyp.sayi_Fark);
                            fKalem.iskonto = 0;
                            fKalem.esasOlc_FiyatBiri_Iskosuz = 0;


                            tmpFltGiris.lstKalems.Add(fKalem);
                        }


                        // Each invoice has its totals computed by clsCalcZarf.fnInvoiceSum before
                        // Ekle_GaralamaFaktura saves it under the current terminal's id.
                        for (int i = 0; i < lstFaturalar.Count; i++)
                        {
                            tmpFltGiris = lstFaturalar[i];
                            clsCalcZarf.fnInvoiceSum(tmpFltGiris);

                            await Isl_Fatura.Ekle_GaralamaFaktura(enAppPart.__ENUST, tmpFltGiris, OrtElz.terminalCur.Id);
                        }
                    }
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_HarytlarynHereketi)
                {
                    var par2 =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_MalAkisi>()
                        .DerinKopyaJson<vmRapor_TEK_Par_Urun_MalAkisi>();

                    List<_rprUrun_MalAkisi> tmp = _rprUrun_MalAkisi.fnHesapla(par2);
                    // The main summary comes from fnJemSetiriHasapla applied to all rows.
                    _sonuc.fnSetNetije(tmp,
                        par2, vmRapor_TEK_Par_Urun_MalAkisi.fnJemSetiriHasapla(tmp, par2));


                    if (tmp.isVarElemanBunda())
                    {
                        // Only rows whose AkisBu has a positive base-unit total feed the weight
                        // and count summary; if none qualify, the extra summary stays empty.
                        var lstEmeldenKhl = tmp.Where(bir => bir.AkisBu != null && bir.AkisBu.esasOlcu_SayisiToplam > 0).ToList();

                        if (lstEmeldenKhl.isVarElemanBunda())
                        {
                            CekIcin_Fatura_WeightAndCount skanner =
                                CekIcin_Fatura_WeightAndCount.fnCalculate(
                                    lstEmeldenKhl.Select(bir => bir.AkisBu));

                            string _ozetNetijeBoluni1 = skanner.sluj_countBy_MainMeasure;
                            string _ozetNetijeBoluni2 = skanner.sluj_countBy_SecondaryMeasure;

                            // When the main-unit and secondary-unit count texts are the same, only
                            // one is kept. Otherwise each gets its unit label on a new line, and
                            // the two are joined with a blank line.
                            if (_ozetNetijeBoluni1 == _ozetNetijeBoluni2) _ozetNetijeBoluni2 = OrtElz.BOSH;
                            else
                            {
                                _ozetNetijeBoluni1 = klYazi.Anx_NL(enYazilar.UI_Frm_Urun_OlcuBirimi_EsasOlcuBirimi) + _ozetNetijeBoluni1;
                                _ozetNetijeBoluni2 = klYazi.Anx_NL(enYazilar.UI_Frm_Urun_OlcuBirimi_GosmacaOlcuBirimi) + _ozetNetijeBoluni2;
                            }

                            if (_ozetNetijeBoluni2 != OrtElz.BOSH)
                            {
                                _sonuc.OzetNetije_Additional =
                                    $"{_ozetNetijeBoluni1}{OrtElz.NEWLINE_DOUBLE}{_ozetNetijeBoluni2}";
                            }
                            else
                            {
                                _sonuc.OzetNetije_Additional = _ozetNetijeBoluni1;
                            }


                            // The total weight is put in front of the count text, separated by a
                            // blank line, only when the scanner produced a weight.
                            if (skanner.TotalWeightInGrams != null)
                            {
                                _sonuc.OzetNetije_Additional =
                                    $"{skanner.sluj_totalWeight}{OrtElz.NEWLINE_DOUBLE}{_sonuc.OzetNetije_Additional}";
                            }
                        }

                    }
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_PraysList)
                {
                    var par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_PriceList>()
                        .DerinKopyaJson<vmRapor_TEK_Par_Urun_PriceList>();

                    // The price list returns an ObservableCollection, which fnSetNetije accepts as
                    // an IList.
                    ObservableCollection<_rprUrun_PriceList> tmp = _rprUrun_PriceList.fnHesapla(par);
                    _sonuc.fnSetNetije(tmp, par);
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_PraysListTsennik)
                {
                    var par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_PriceTag>()
                        .DerinKopyaJson<vmRapor_TEK_Par_Urun_PriceTag>();


                    // Price tags: one text per product, paired with the product id and built from
                    // the parts the parameters switch on.
                    List<UtilsTorrizo.IdToString<string>> Uretije = new List<UtilsTorrizo.IdToString<string>>();


                    // When no products are chosen, every product is taken from an unfiltered
                    // product search.
                    var lstHarytlar = par.Urunler?.GenelSonucListesi;
                    if (lstHarytlar.isYokElemanBunda())
                    {
                        // ähli harytlar
                        lstHarytlar = Aramalar.fnSrg_searchUrun(new AraPar_Urun());
                    }

                    foreach (var bld in lstHarytlar)
                    {
                        var bil = Kesh.Get.Kopyasi<Urun>(bld);

                        string str1 = OrtElz.BOSH;
                        if (par.showHaryt_Adi)
                        {
                            str1 += bil.Adi.SafeString();
                        }

                        // If a name is already present, the code is placed in front of it with a
                        // spaced OrtElz.MINUS between them; otherwise the code stands alone.
                        if (par.showHaryt_Kodu)
                        {
                            if (str1 == OrtElz.BOSH)
                                str1 = bil.KoduTxt.SafeString();
                            else
                                str1 = $"{bil.KoduTxt}{OrtElz.inProbel(OrtElz.MINUS)}{str1}";
                        }

                        if (par.showHaryt_Fiyati)
                        {
                            // The price is the value from verFiyati times the ratio of the extra
                            // unit closest to the chosen unit. It is converted only when the
                            // currency rate is not 1, and then rounded. A base price of 2.00 with
                            // a ratio of 12 gives 24.00 before conversion and rounding.
                            var decConvRate = Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, par.Id_Walyuta);
                            decimal decCur = par.fiyatdanAyirEkle.verFiyati(bil, true);

                            var decEkOlcSec =
                                Isl_Urun.sluj_EkOlcuyuVer_BunaEnYakinOlani(bil, par.Id_Olcu);

                            decCur *= decEkOlcSec.temeleOrani;


                            if (decConvRate != 1)
                            {
                                decCur = Isl_Urunler.verWalyutadakyBahasyny(decCur, decConvRate);
                            }

                            decCur =
                                YrdStrFormat.fnRoundTheNumber(decCur, par.fiyatdanAyirEkle.roundToDecimalPlaces);


                            // The formatted price goes alone or on a new line under the name and
                            // code text.
                            if (str1 == OrtElz.BOSH)
                            {
                                str1 = decCur.WalyutanyFormatla(par.Id_Walyuta);
                            }
                            else
                            {
                                str1 = $"{klYazi.Anx_NL(str1)}{decCur.WalyutanyFormatla(par.Id_Walyuta)}";
                            }
                        }


                        // If every part is switched off, the name is used so that no tag is left
                        // blank.
                        if (str1 == OrtElz.BOSH)
                        {
                            str1 = bil.Adi.SafeString();
                        }

                        Uretije.Add(new UtilsTorrizo.IdToString<string>(bld, str1));
                    }

                    _sonuc.fnSetNetije(Uretije, par);
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_AzalanHarytlar)
                {
                    var par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_Azalanlar>()
                        .DerinKopyaJson<vmRapor_TEK_Par_Urun_Azalanlar>();

                    List<_rprUrun_AzalanUrunler> tmp = _rprUrun_AzalanUrunler.fnHesapla(par);
                    _sonuc.fnSetNetije(tmp, par);
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy)
                {
                    var parNormal =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_GaralamaFaturaListesi>()
                        .DerinKopyaJson<vmRapor_TEK_Par_Urun_GaralamaFaturaListesi>();
                    // The invoice list for this report comes from a static method on the parameter
                    // type itself.
                    List<Fatura> tmpRes = await
                        vmRapor_TEK_Par_Urun_GaralamaFaturaListesi.fnHesapla(parNormal);

                    _sonuc.fnSetNetije(tmpRes, parNormal);
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_YaramlylykMohletleri)
                {
                    vmRapor_TEK_Par_Urun_SonKT par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_SonKT>().DerinKopyaJson<vmRapor_TEK_Par_Urun_SonKT>();

                    List<vwHarytHereketi> tmp = _rprUrun_SonKT.fnHesapla_SonKT(par);
                    _sonuc.fnSetNetije(tmp, par);
                }
                else if (TipRaporun == enAppPart.Hasabat_Haryt_1HarydynHereketleri)
                {
                    var parNormal =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Urun_1HarydynHereketleri>()
                        .DerinKopyaJson<vmRapor_TEK_Par_Urun_1HarydynHereketleri>();
                    List<_rpr1HarydynHereketleri> tmp = await
                        _rpr1HarydynHereketleri.fnHesapla(parNormal);

                    _sonuc.fnSetNetije(tmp, parNormal);
                }
                else if (TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_HarydaGora)
                {
                    var par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_GelirGider_UrunBazinda>()
                        .DerinKopyaJson<vmRapor_TEK_Par_GelirGider_UrunBazinda>();
                    // The true flag is the only difference from the invoice-based branch, which
                    // passes false.
                    _rprKarZarar_Kendisi tmpHlusyt = _rprKarZarar_Kendisi.fnHesapla(par, true);

                    _sonuc.fnSetNetije(tmpHlusyt.lstNetije, par, tmpHlusyt.sluj_Netije_Yaziyla);
                }
                else if (TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_FakturaGora)
                {
                    var par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_GelirGider_FaturaBazinda>()
                        .DerinKopyaJson<vmRapor_TEK_Par_GelirGider_FaturaBazinda>();

                    // The screen-level flag is copied onto realPar before the calculation runs,
                    // because only realPar is passed to it; the result still records par as
                    // parHesaplama.
                    par.realPar.tryToCalcGirisWozwratsyz = par.tryToCalcGirisWozwratsyz;
                    _rprKarZarar_Kendisi tmpHlusyt = _rprKarZarar_Kendisi.fnHesapla(par.realPar, false);

                    _sonuc.fnSetNetije(tmpHlusyt.lstNetije, par, tmpHlusyt.sluj_Netije_Yaziyla);
                }
                else if (TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_GaytarylanSatyslar)
                {
                    vmRapor_TEK_Par_GelirGider_GaytarylanSatyslar par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_GelirGider_GaytarylanSatyslar>()
                        .DerinKopyaJson<vmRapor_TEK_Par_GelirGider_GaytarylanSatyslar>();

                    var tmpHlusyt = _rprKarZarar_AyrilanSatisTek.fnHesapla(par);

                    // Both returned-sales reports pass an explicit empty summary.
                    _sonuc.fnSetNetije(tmpHlusyt, par, OrtElz.BOSH);
                }
                else if (TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_SatyssyzWozwratlar)
                {
                    vmRapor_TEK_Par_GelirGider_WozwratlarSatyssyz par =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_GelirGider_WozwratlarSatyssyz>()
                        .DerinKopyaJson<vmRapor_TEK_Par_GelirGider_WozwratlarSatyssyz>();

                    var tmpHlusyt = _rprKarZarar_SatyssyzWozwratTek.fnHesapla(par);

                    _sonuc.fnSetNetije(tmpHlusyt, par, OrtElz.BOSH);
                }
                else if (TipRaporun == enAppPart.Hasabat_Yalnyslar)
                {
                    var parNormal =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Yanlislar>().DerinKopyaJson<vmRapor_TEK_Par_Yanlislar>();
                    List<_rprYanlislar> tmp =
                        await _rprYanlislar.fnHesapla(parNormal);

                    _sonuc.fnSetNetije(tmp, parNormal);
                }
                else if (TipRaporun == enAppPart.Hasabat_SuWagtkyYagday)
                {
                    var parNormal =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_SonDurum>().DerinKopyaJson<vmRapor_TEK_Par_SonDurum>();
                    _rprSonDurum tmp =
                        await _rprSonDurum.fnHesapla(parNormal);

                    // The current-state result is kept on the parameter copy, and the rows are
                    // null, so no filterable view is built.
                    parNormal.sluj_Netije = tmp;
                    _sonuc.fnSetNetije(null, parNormal);
                }
                else if (TipRaporun == enAppPart.Hasabat_ImHereOnMap)
                {
                    var parNormal =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_ImHereMap>().DerinKopyaJson<vmRapor_TEK_Par_ImHereMap>();

                    // The map report does its work inside fnHesaplaTiklandi and returns an empty
                    // row list.
                    await parNormal.fnHesaplaTiklandi();
                    _sonuc.fnSetNetije(new List<string>(), parNormal);
                }
                else if (TipRaporun == enAppPart.Hasabat_BirGununNetijesi)
                {
                    vmRapor_TEK_Par_GununNetijesi parAsil =
                            _parGelenJenerik.verAs<vmRapor_TEK_Par_GununNetijesi>();

                    var par = parAsil.DerinKopyaJson<vmRapor_TEK_Par_GununNetijesi>();


                    var tmp = _rprGunSonucu.fnHesapla(par);

                    par.sluj_Netije = tmp;
                    // The summary defaults to the no-permission text and is replaced by the
                    // profit-and-loss text only when gelirGider is present.
                    string adi = klYazi.ToYazi(enYazilar.UI_RprOrtak_toplaminiGormeyeIzninizYok);
                    if (par.sluj_Netije.gelirGider != null)
                        adi = par.sluj_Netije.gelirGider.sluj_Netije_Yaziyla;

                    _sonuc.fnSetNetije(par.sluj_Netije.grupluFatlarKasalar, par, adi);
                }
                else if (TipRaporun == enAppPart.Hasabat_PulBirDepderinHereketleri)
                {
                    vmRapor_TEK_Par_Para_1DepderinHereketleri par =
                            _parGelenJenerik.verAs<vmRapor_TEK_Par_Para_1DepderinHereketleri>()
                            .DerinKopyaJson<vmRapor_TEK_Par_Para_1DepderinHereketleri>();

                    var lstHasapLary = _rpr1DepderinPulHereketleri.fnHesapla(par);

                    _sonuc.fnSetNetije(lstHasapLary, par, _rpr1DepderinPulHereketleri.fnVerJemSetiri(lstHasapLary));
                }
                else if (TipRaporun == enAppPart.Hasabat_Pul_WalyutaKurslarynUytgemegi)
                {
                    vmRapor_TEK_Par_PulWalyutaKursTarihi par =
                            _parGelenJenerik.verAs<vmRapor_TEK_Par_PulWalyutaKursTarihi>()
                            .DerinKopyaJson<vmRapor_TEK_Par_PulWalyutaKursTarihi>();

                    var tmp = vmRapor_TEK_Par_PulWalyutaKursTarihi.fnHesapla(par);

                    _sonuc.fnSetNetije(tmp, par);
                }
                else if (TipRaporun == enAppPart.Hasabat_Audit)
                {
                    // Audit entries are read from the local YerliDb table KayitliWaka, keeping
                    // records whose IdInCouchDb column matches one of the chosen ids. They are
                    // turned into search rows with the Waka descriptor.
                    var descWaka = BazDbInfo.verDescNeAraniyor(neAraniyor.waka);


                    var parNorm =
                        _parGelenJenerik.verAs<vmRapor_TEK_Par_Waka>()
                        .DerinKopyaJson<vmRapor_TEK_Par_Waka>();

                    List<AramaNetije_TekSatir> tmp = new List<AramaNetije_TekSatir>();
                    List<string> idler = parNorm.parWakalar.GenelSonucListesi;


                    YerliDb.DoDatabaseJob(ses =>
                    {
                        ses.Table<YerliDb.KayitliWaka>()
                            ._fnCustomWhere(ses, idler, SqlMap.KayitliWaka.fnStnAdi("IdInCouchDb"))
                            ._fnDoRunOnQuery_list<YerliDb.KayitliWaka>((List<YerliDb.KayitliWaka> gelenler) =>
                            {
                                tmp.AddRange(
                                    descWaka.fnAramaNetije_fromListe(gelenler)
                                    );
                            });
                    });

                    // Reordered to the position of each id in the chosen list, so the output
                    // follows the selection order rather than the database order.
                    tmp = tmp.OrderBy(bir => idler.IndexOf(bir.Id)).ToList();

                    _sonuc.fnSetNetije(tmp,
                            parNorm,
                            $"{klYazi.Anx_CLN(enYazilar.common_eventSingular)}{tmp.Count}"
                        );
                } // if hasabata gore.. 

                return _sonuc;
            });


            // The log entry is written after the calculation; on failure, a connection-error label
            // and the report-calculated text are put in front of the error message.
            barlag = await fnLog_reportWasCalculated(TipRaporun);
            if (barlag.IsFailure)
            {
                barlag.ErrorMessage = klYazi.Anx_CLN(enYazilar.couchdb_couldNotConnectToTheServer) + klYazi.ToYazi(enYazilar.wakaTipi_raporHesaplandi) + barlag.ErrorMessage;
            }

            // Even after a successful calculation, a halt decision from the logging step discards
            // the rows and returns an empty result.
            if (await barlag.isHaltProcessingNeeded(true))
            {
                return new _HesaplamaSonucu();
            }

            return hesapSonucu;

        }

        /// <summary>
        /// -1 means unset. The first read replaces any negative value with the terminal's default
        /// unit from its invoice permissions and keeps it, without raising change notification.
        /// Because the property is serialised through this getter, the JSON deep copies in
        /// fnHesapla carry the resolved unit.
        /// </summary>
        [JsonProperty]
        public long Id_Olcu
        {
            get
            {
                if (_Id_Olcu < 0)
                {
                    _Id_Olcu = OrtElz.terminalCur.izinler_Fatura.def_OlcuBirimi;
                }
                return _Id_Olcu;
            }
            set { _Id_Olcu = value; OnPropertyChanged("Id_Olcu"); }
        }
        long _Id_Olcu = -1;


        /// <summary>
        /// By default this refuses with the "conditions must be filled" text; report parameter
        /// types override it to allow a calculation.
        /// </summary>
        public virtual _IslemSonucu fnIsHesaplanabilir()
        {
            return _IslemSonucu.fnCiktiHata(enYazilar.rpr_hasaplamakUcinShertlerDolyBerilmelidir);
        }

        /// <summary>
        /// Export is offered only when the result list has elements.
        /// </summary>
        public virtual bool IsExportIcinBilgiVar(IList netije)
        {
            return netije.hasElements();
        }



        /// <summary>
        /// A plain as cast: it returns null when this object is not of type T.
        /// </summary>
        public T verAs<T>() where T : vmRapor_Base
        {
            return this as T;
        }



        #region helper
        /// <summary>
        /// doNotRespectParameter is the inverse of the argument. Par_1 is today's date at midnight
        /// and Par_2 is the current time.
        /// </summary>
        public static _RprOptionalParameter<DateTime> fnVer_Par_TarihIcin(bool doRespectParameters = true)
        {
            return new _RprOptionalParameter<DateTime>()
            {
                doNotRespectParameter = !doRespectParameters,
                Par_1 = DateTime.Today,
                Par_2 = DateTime.Now
            };
        }
        #endregion


        /// <summary>
        /// Checks that every id chosen in par is in the terminal's permitted list for that kind. A
        /// null par is rejected only when canParBeNull is false, and is otherwise skipped after the
        /// permitted-list check.
        /// </summary>
        public static _IslemSonucu IsVarIzin(neAraniyor tipBu, I_Bulunanlar par,
            bool canParBeNull = true)
        {
            if (canParBeNull == false && par == null)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.ilkBilenSaylan(tipBu));
            }


            var desc = BazDbInfo.verDescNeAraniyor(tipBu);

            List<string> lst_izinli = new List<string>();
            // Only warehouses, accounts, products and customers have permitted lists; any other
            // kind keeps an empty list and therefore always fails below.
            if (tipBu == neAraniyor.Depo)
            {
                lst_izinli = Terminal.sluj_lst_izinli_depolar();
            }
            else if (tipBu == neAraniyor.Hesap)
            {
                lst_izinli = Terminal.sluj_lst_izinli_hesaplar();
            }
            else if (tipBu == neAraniyor.Urun)
            {
                lst_izinli = Terminal.sluj_lst_izinli_urunler();
            }
            else if (tipBu == neAraniyor.Musteri)
            {
                lst_izinli = Terminal.sluj_lst_izinli_mustler();
            }


            // An empty permitted list is an error at once, except for products: for them it is an
            // error only when the cache holds at least one product. With no cached products, any
            // chosen product id still fails the per-id check below.
            if (lst_izinli.isYokElemanBunda())
            {
                if (tipBu == neAraniyor.Urun)
                {
                    if (Kesh.Core.ver_LST_yi<Urun>().Count > 0)
                    {
                        return _IslemSonucu.fnCiktiHata(
                            klYazi.izinTermYokHicbirine(desc.FriendlyTypeName()));
                    }
                }
                else
                {
                    return _IslemSonucu.fnCiktiHata(
                        klYazi.izinTermYokHicbirine(desc.FriendlyTypeName()));
                }
            }


            if (par != null)
            {
                // Each chosen id not in the permitted list gives its own line of the type's name
                // and that item's search name. The lines are joined with newlines into a single
                // error.
                List<string> lstYok =
                    par.GenelSonucListesi.Where(dpo =>
                        lst_izinli.Contains(dpo) == false
                    ).ToList();

                if (lstYok.isVarElemanBunda())
                {
                    return _IslemSonucu.fnCiktiHata(
                        lstYok.Select(bir =>
                            klYazi.izinTermYok(
                                klYazi.Anx_CLN( desc.FriendlyTypeName()) +
                                desc.fn_arama_adi_from_id(bir))
                        ).BirlestirToString(OrtElz.NEWLINE));
                }

            }

            // Reached when every chosen id is permitted, or when par is null and that is allowed.
            return _IslemSonucu.verOlumluCevap();
        } //IsVarIzin()


    } //_ claass
} //namespace 
