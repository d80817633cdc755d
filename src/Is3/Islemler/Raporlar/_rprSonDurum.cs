/*
 * Builds a current-status summary of the business. It covers book balances, stock value, customer
 * receivables and payables up to a cut-off date, a net position, and a long list of warning rows.
 * The static fnHesapla does all the work: it reads balance dictionaries from other report classes,
 * filters them by terminal permissions, fills the private totals of a new _rprSonDurum and wraps
 * its row lists into FilterableCollection properties. Nested holder classes each run one group of
 * checks, keep their own warning list and read the same filtered dictionaries. Customer exclusions
 * must happen before TutucuKAgent and TutucuDefter run, and the database scan for missing objects
 * must finish before TutucuWakaSuspicious runs.
 */
using Flurl;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Filtre;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
namespace Is3.Islemler.Raporlar
{
    /// <summary>
    /// Result object of the report. Only the static fnHesapla fills its private totals and
    /// FilterableCollection properties, on the instance it creates and returns. An instance built
    /// with the plain constructor therefore has null collections and zero totals.
    /// </summary>
    public class _rprSonDurum : _TemelObje
    {

        #region Constructors (1) 

        /// <summary>
        /// Only the holders are created here. The totals and collections are set later by
        /// fnHesapla.
        /// </summary>
        public _rprSonDurum()
        {
            // Every holder exists before fnHesapla calls it, so no null checks are needed there.
            // The suspicious-document holder is a partial exception: its lstWakasSuspicious list
            // is not created here and must be assigned before its own fnHesapla runs.
            forWakaSuspicious = new TutucuWakaSuspicious();
            forKAgent = new TutucuKAgent();
            forDefter = new TutucuDefter();
            forDepo = new TutucuDepo();
            forFatKapatmaTarihli = new TutucuFatKapatmaTarihli();
            forAttachment = new Tutucu_BerkitmeFayly();
        }

        #endregion Constructors 

        #region Properties (9) 

        /// <summary>
        /// Grand total of the book balances in the base currency, read from the placeholder-id
        /// entry of the currency-grouped totals. It is the first term of the net position.
        /// </summary>
        private decimal _toplamHesaplarda;

        /// <summary>
        /// Value of all stock entries, each valued with the chosen option. It is reset to zero and
        /// then summed in the valuation loop.
        /// </summary>
        private decimal _harytGymmatlygy;

        /// <summary>
        /// Value of stock that is negative across all warehouses, priced at each product's base
        /// price. It is subtracted in the net position and shown on its own minus line. When it
        /// stays zero, the warehouse list gets no negative-stock row.
        /// </summary>
        private decimal _harytGymmatlygy_MinusaGiden;

        /// <summary>
        /// Sum of the positive customer balances, which is money owed by us. It is subtracted in
        /// the net position.
        /// </summary>
        private decimal _borcToplam;

        /// <summary>
        /// Sum of the magnitudes of the negative customer balances, which is money owed to us. It
        /// is added in the net position.
        /// </summary>
        private decimal _alacakToplam;

        /// <summary>
        /// Holder for documents with an irregular edit history. Like the other holders, it is
        /// assigned once in the constructor, and the private setter keeps callers from swapping it.
        /// </summary>
        public TutucuWakaSuspicious forWakaSuspicious
        {
            get;
            private set;
        }

        /// <summary>
        /// Holder for customer warnings. fnHesapla passes it the filtered customer dictionary and
        /// the excluded customers.
        /// </summary>
        public TutucuKAgent forKAgent
        {
            get;
            private set;
        }

        /// <summary>
        /// Holder for per-warehouse negative stock and the promo-warehouse check. It receives the
        /// stock dictionary after the valuation loop has run.
        /// </summary>
        public TutucuDepo forDepo
        {
            get;
            private set;
        }

        /// <summary>
        /// Holder for invoices with a closing date and their linked payments. It reads the database
        /// itself and takes only the two prefixes.
        /// </summary>
        public TutucuFatKapatmaTarihli forFatKapatmaTarihli
        {
            get;
            private set;
        }

        /// <summary>
        /// Holder for attachment files shared by several active records. Like the previous holder,
        /// it needs only the two prefixes.
        /// </summary>
        public Tutucu_BerkitmeFayly forAttachment
        {
            get;
            private set;
        }

        /// <summary>
        /// Holder for book warnings. It receives the permitted books, the filtered book balances
        /// and the filtered customer balances.
        /// </summary>
        public TutucuDefter forDefter
        {
            get;
            private set;
        }


        /// <summary>
        /// These collections have public setters but are assigned only at the end of fnHesapla.
        /// lcv_hesapDurumlari lists book balances and lcv_depolardaParayla the stock value rows.
        /// The two defterBazli collections hold receivables and payables per book. lcv_bellikler
        /// and lcv_bellikler_extra hold warnings, and lcv_netije holds the summary lines with the
        /// net position.
        /// </summary>
        public FilterableCollection lcv_hesapDurumlari { get; set; }
        public FilterableCollection lcv_depolardaParayla { get; set; }
        public FilterableCollection lcv_alacaklar_defterBazli { get; set; }
        public FilterableCollection lcv_borclar_defterBazli { get; set; }
        public FilterableCollection lcv_bellikler { get; set; }
        public FilterableCollection lcv_bellikler_extra { get; set; }
        public FilterableCollection lcv_netije { get; set; }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        public static async Task<_rprSonDurum> fnHesapla(vmRapor_TEK_Par_SonDurum par)
        {

            // fnHesapla contains no await. All of its work, including the database jobs, therefore
            // runs on the calling thread, and the returned task is already complete. The lists
            // declared here are filled throughout the method and wrapped into collections only at
            // the end. lstAlacaklar_Defter and lstBorclar_Defter take the per-book receivable and
            // payable rows.
            List<RowInfo> lstAlacaklar_Defter = new List<RowInfo>();
            List<RowInfo> lstBorclar_Defter = new List<RowInfo>();
            // Takes one row per book balance. It is filtered and re-sorted after the loop that
            // fills it.
            List<RowInfo> _lstHesapDurumlari = new List<RowInfo>();
            List<RowInfo> _lstDepolardaParayla = new List<RowInfo>();
            // The main warning list. Rows are appended in the order of the checks, but the 31-day
            // closing warning is later inserted at the top, so the final order differs from the
            // order of the checks.
            List<RowInfo> lstBellikler = new List<RowInfo>();
            // Despite the similar name, _lstBellikler holds no warnings. It receives the summary
            // lines and the net position and becomes lcv_netije.
            List<RowInfo> _lstBellikler = new List<RowInfo>();
            // Holds the inactive barcoded product rows, or a single row saying there are none. It
            // becomes lcv_bellikler_extra.
            List<RowInfo> _lstBellikler_Ekstra = new List<RowInfo>();
            // Per entity type, the ids still referenced by invoices, cash records, goods movements
            // or products but no longer found in the cache. Only types with at least one missing
            // id are added. The whole dictionary goes to forWakaSuspicious.fnHesapla at the end.
            Dictionary<Type, List<string>> dic_usedButNowNonExistentCacheItems = new Dictionary<Type, List<string>>();
            // Heading prefix, built from OrtElz.YILDIZ with Anx_SPC. Every warning header here and
            // in the holders starts with it, while item rows under a header use the prefix on the
            // next line.
            var _OnEk_Dikkat_Baslik = OrtElz.YILDIZ.Anx_SPC();
            // Item prefix: OrtElz.PROBEL repeated six times, then MINUS and BUYUKTUR. It indents
            // each listed object under its header, and the holders receive it as onEkAyriItem.
            var _OnEk_Dikkat_AyriItem = OrtElz.PROBEL.fnRepeat(6) + OrtElz.MINUS + OrtElz.BUYUKTUR;

            // The integer option is cast to the valuation enum used by
            // sluj_fnHesaplaHarytGymmatlygyny. C# allows this cast for any integer, so a value
            // with no matching member is passed on unchanged rather than rejected here.
            enHarytGymmatlygy harytGymmatlygyNeyprm = (enHarytGymmatlygy)par.HarytGymmatySecenegi;

            // When the date parameter is ignored, this minimum value is what the stock, customer
            // and book calculations receive as their cut-off date.
            DateTime buTarihSonunda = DateTimeOffset.MinValue.UtcDateTime;
            if (!par.parTarih.doNotRespectParameter)
            {
                // The first date of the parameter, passed through toTarihSon, becomes the cut-off.
                // The stock, customer and book calculations below all receive this same value.
                buTarihSonunda = par.parTarih.Par_1.toTarihSon();
            }
            // Warehouse ids from par.parAmbar, narrowed by Terminal.fnVer_izinliListeyi. The stock
            // calculation takes this list as its warehouse filter.
            List<string> lstAmbarlar = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.parAmbar);
            // Book ids from par.parDepder, narrowed the same way. This list filters the book
            // balances below, is handed to the customer calculation, and is passed as it stands to
            // TutucuDefter.
            var lstHesaplar = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.parDepder);


            // Stock entries keyed by product id; the minimum-stock check looks them up by urn.Id.
            // The true and null arguments are passed through unchanged.
            var _dic_ambar_durums = _rprUrun_OstatokStukda.fnHesapla_With_Harekets(buTarihSonunda, true, null, lstAmbarlar);
            // Customer balances keyed by customer id. Customers that do not affect the general
            // balance are calculated too. They are separated out further down and can still be
            // checked by TutucuKAgent.
            var _dic_must_durums = _rprMust_Kop.fnHesapla_Sin_Harekets(new _rprMust_Kop.
                    _rprMust_Kop_HesaplaParams()
            {
                lst_defter = lstHesaplar,
                buTarihSonunda = buTarihSonunda,
                isGenelHesabiEtklimeyenlerHesaplansin = true,
            });
            // Book balances keyed by book id, taken from the tag of the result as a
            // Dictionary<string, decimal>. The same dictionary is read by TutucuDefter, the
            // balance rows and the currency-grouped total.
            var _dic_hesap_durums = _rpr_DepderinYagdayy.fnHesapla(buTarihSonunda, OrtElz.CouchNoId).fnGetTag<Dictionary<string, decimal>>();
            // Book filtering applies only when the permitted list has elements; an empty list
            // leaves every book in the balance dictionary. The keys are copied with ToList first
            // because removing from a Dictionary while enumerating its live key collection throws.
            if (lstHesaplar.isVarElemanBunda())
            {
                _dic_hesap_durums.Keys.ToList().ForEach(uno =>
                {
                    if (!lstHesaplar.Contains(uno))
                    {
                        _dic_hesap_durums.Remove(uno);
                    }
                });
            }

            // This instance becomes the returned report. Whatever its name suggests, it carries
            // every total, holder and collection, not only the suspicious documents.
            var wakaSuspicious = new _rprSonDurum();
            // lstWakasSuspicious has no initializer, and its fnHesapla adds to it. It is therefore
            // created here, well before that call at the end of the method.
            wakaSuspicious.forWakaSuspicious.lstWakasSuspicious = new ObservableCollection<TekDokuman>();

            // toplamTenoli and miktar are scratch variables reused by several loops below. Each
            // loop assigns them before reading them.
            String toplamTenoli;
            Decimal miktar;
            // Filled from the filtered customer dictionary. It drives both the receivable and
            // payable totals and the per-book rows.
            List<_rprMust_Kop> _lstBorcAlacaklar = new List<_rprMust_Kop>();
            // Remove the placeholder-id and service-customer entries before any totals are taken,
            // so they never reach receivables, payables or the per-book lists.
            _dic_must_durums.AyirVarsa(OrtElz.CouchNoId);
            _dic_must_durums.AyirVarsa(OrtElz.IdSluj.Kontragent);
            // Customers flagged as not affecting the general balance are moved out of
            // _dic_must_durums before the totals are computed. Their balances stay out of the net
            // figure, but they are kept here so TutucuKAgent can still warn about the ones with a
            // non-zero balance.
            var _tmpMustGenelHesabiEtkilemeyenler = new Dictionary<string, _rprMust_Kop>();
            Kesh.kagent_baska.lst_GenelHesaba_Etkisizler.ForEach(tek =>
            {
                if (_dic_must_durums.ContainsKey(tek))
                {
                    _tmpMustGenelHesabiEtkilemeyenler.Add(tek, _dic_must_durums[tek]);
                }
                // Removal happens whether or not the customer had a balance. AyirVarsa is called
                // for every listed id, so a missing key is expected here.
                _dic_must_durums.AyirVarsa(tek);
            });
            // TutucuKAgent and TutucuDefter must run after the exclusions above, because they read
            // the already-filtered customer dictionary.
            wakaSuspicious.forKAgent.fnHesapla(_OnEk_Dikkat_Baslik, _OnEk_Dikkat_AyriItem, _dic_must_durums, _tmpMustGenelHesabiEtkilemeyenler);
            // TutucuDefter receives lstHesaplar as it stands, possibly empty, and handles the
            // empty case itself.
            wakaSuspicious.forDefter.fnHesapla(lstHesaplar, _dic_hesap_durums, _dic_must_durums, _OnEk_Dikkat_Baslik, _OnEk_Dikkat_AyriItem);
            // sorgu holds every book in the cache, in the standard book order. It is not narrowed
            // by lstHesaplar, so the per-book payable and receivable rows cover all books. The
            // balance rows further down come from the filtered dictionary instead.
            var sorgu = Kesh._Sirala(Kesh.Core.ver_LST_yi<Hesap>().Select(bir => bir.Id), neAraniyor.Hesap);
            // Sign convention for customer balances: a negative toplamDurum is money owed to us
            // (receivable) and a positive one is money we owe (payable). With balances of -50, +30
            // and -20, _alacakToplam is 70 and _borcToplam is 30. Balances of exactly zero go into
            // neither total.
            _lstBorcAlacaklar = _dic_must_durums.Values.OrderBy(bir => bir.toplamDurum).ToList();
            wakaSuspicious._alacakToplam = _lstBorcAlacaklar.Where(bir => bir.toplamDurum < decimal.Zero).Sum(bir => Math.Abs(bir.toplamDurum));
            wakaSuspicious._borcToplam = _lstBorcAlacaklar.Where(bir => bir.toplamDurum > decimal.Zero).Sum(bir => Math.Abs(bir.toplamDurum));
            // For each book, two independent sums are taken over all remaining customers, using
            // each customer's amount in that book from fnVerDurumu.
            foreach (var id_bir in sorgu)
            {

                // Per book, the payable column sums only the customers whose balance in that book
                // is positive, and the receivable column below sums only the negative ones. A book
                // with +40 from one customer and -15 from another shows 40 in payables and -15 in
                // receivables; the two are never netted against each other.
                miktar = _lstBorcAlacaklar.Where(bir => bir.fnVerDurumu(id_bir) > decimal.Zero).ToList().Sum(bir => bir.fnVerDurumu(id_bir));
                // Service books are listed even with a zero amount, so they always appear in the
                // report.
                if (miktar > decimal.Zero || OrtElz.isSlujId(id_bir))
                {
                    // The row text is the book's display name, then the amount formatted for that
                    // book's id and wrapped by inProbel and inSqBrackets. The row carries the book
                    // id and the book type value.
                    toplamTenoli = Kesh.Get._iSlujAdi<Hesap>(id_bir).Anx_CLN() + OrtElz.inSqBrackets(OrtElz.inProbel(miktar.ParayiFormatla(id_bir)));
                    OrtElz.AddInfo(lstBorclar_Defter, id_bir, toplamTenoli, neAraniyor.Hesap.Degeri());
                }

                // Same scan for negative amounts. With -15 and -5 in one book, miktar is -20; it
                // becomes 20 below and is shown with a leading MINUS.
                miktar = _lstBorcAlacaklar.Where(bir => bir.fnVerDurumu(id_bir) < decimal.Zero).ToList().Sum(bir => bir.fnVerDurumu(id_bir));
                // The receivable sum is negative by construction, so its magnitude is taken here
                // and the minus sign is added back as text when the row is formatted.
                miktar = Math.Abs(miktar);
                if (miktar > decimal.Zero || OrtElz.isSlujId(id_bir))
                {
                    toplamTenoli = Kesh.Get._iSlujAdi<Hesap>(id_bir).Anx_CLN() + OrtElz.inSqBrackets(OrtElz.inProbel(OrtElz.MINUS + miktar.ParayiFormatla(id_bir)));
                    OrtElz.AddInfo(lstAlacaklar_Defter, id_bir, toplamTenoli, neAraniyor.Hesap.Degeri());
                }

            }
            // The currency-grouped totals are indexed by the placeholder id, which is taken to
            // hold the grand total in the base currency. This indexer throws if that key is
            // absent.
            wakaSuspicious._toplamHesaplarda = Isl_Hesap.fnJemleWalyutaGora(_dic_hesap_durums, true)[OrtElz.CouchNoId];
            // Rows are taken in ascending balance order, so the most negative book comes first
            // unless a sort option reorders the list.
            foreach (var kvp in _dic_hesap_durums.OrderBy(bir => bir.Value).ToList())
            {
                var id = kvp.Key;
                var toplam = kvp.Value;
                toplamTenoli = OrtElz.BOSH;
                toplamTenoli = toplam.ParayiFormatla(id);
                // This row text uses _name for the book, while the per-book payable and receivable
                // rows use _iSlujAdi.
                toplamTenoli =
                    Kesh.Get._name<Hesap>(id).Anx_CLN()
                    + OrtElz.inSqBrackets(toplamTenoli.inProbel());
                // The balance is passed along with the row. The zero filter, the currency sort and
                // the currency-grouped summary all read each row's Sum.
                OrtElz.AddInfo(_lstHesapDurumlari, id, toplam, toplamTenoli, neAraniyor.Hesap.Degeri());
            }
            // Books with a zero balance are dropped unless they are service or placeholder ids.
            // This runs before sorting, so the sort options only order the rows that remain.
            _lstHesapDurumlari = _lstHesapDurumlari.Where(bir => bir.Sum != decimal.Zero || OrtElz._isSlujOrNoId(bir.Id)).ToList();

            // With neither sort option selected, the rows keep the ascending-balance order from
            // the loop above.
            if (par.SortBooksByOption == enDepderTertibi.ByName.Degeri())
            {
                // ByName orders by the displayed text, which starts with the book name.
                _lstHesapDurumlari = _lstHesapDurumlari.OrderBy(uno => uno.ForShowing).ToList();
            }
            else if (par.SortBooksByOption == enDepderTertibi.ByCurrency.Degeri())
            {
                // ByCurrency orders by the name of the book's currency, then by balance, then by
                // text. For two books in one currency holding 100 and -20, the -20 row comes
                // first.
                _lstHesapDurumlari = _lstHesapDurumlari.OrderBy(uno => uno.Id.ver_adini_defterWalyutasinin()).ThenBy(uno => uno.Sum).ThenBy(uno => uno.ForShowing).ToList();
            }
            // Reset explicitly before summing, because the loop below only adds.
            wakaSuspicious._harytGymmatlygy = decimal.Zero;
            // Each stock entry must be valued by sluj_fnHesaplaHarytGymmatlygyny before
            // toplam_parayla is read. The per-warehouse loop further down also relies on these
            // computed values.
            foreach (var tek in _dic_ambar_durums.Values)
            {
                _rprUrun_OstatokStukda.sluj_fnHesaplaHarytGymmatlygyny(tek, harytGymmatlygyNeyprm);
                wakaSuspicious._harytGymmatlygy += tek.toplam_parayla;
            }
            // The overall stock value row always comes first in the warehouse list. After it come
            // the optional negative-stock row, a blank row and, once the database pass is done,
            // one row per warehouse.
            OrtElz.AddInfo(_lstDepolardaParayla, klYazi.Anx_CLN(enYazilar.total_generally) + OrtElz.inSqBrackets(wakaSuspicious._harytGymmatlygy.ParayiFormatla().inProbel()));
            // Holds the product looked up for each negative entry.
            Urun bund;
            foreach (var tek in _dic_ambar_durums.Values)
            {
                // Only the total across all warehouses counts here. A product that is negative in
                // one warehouse but positive overall adds nothing to this figure.
                if (tek.jemiAmbarlarda < decimal.Zero)
                {
                    bund = Kesh.Get.Tek<Urun>(tek.Id_Urun);
                    if (bund != null)
                    {
                        // Negative stock is valued at the product's base price in the main
                        // currency. For example, -3 units at 12.50 adds 37.50. Products that are
                        // no longer in the cache are skipped silently.
                        wakaSuspicious._harytGymmatlygy_MinusaGiden += Math.Abs(tek.jemiAmbarlarda) * bund.slujFytStsTemelAnaDovuzde;
                    }
                }
            }
            // The negative-stock row appears only when at least one cached product is negative
            // overall. Its value is shown with a leading MINUS, and the row is tied to the
            // warehouse type.
            if (wakaSuspicious._harytGymmatlygy_MinusaGiden > decimal.Zero)
            {
                OrtElz.AddInfo(_lstDepolardaParayla, nameof(enYazilar.UI_Rpr_SimdikiDurum_jemiOstatogyMinusdakyHarytlar), klYazi.Anx_CLN(enYazilar.UI_Rpr_SimdikiDurum_jemiOstatogyMinusdakyHarytlar) + OrtElz.inSqBrackets(OrtElz.inProbel(OrtElz.MINUS + wakaSuspicious._harytGymmatlygy_MinusaGiden.ParayiFormatla())), neAraniyor.Depo.Degeri());
            }
            // Blank separator between the totals and the per-warehouse rows added later.
            OrtElz.AddInfo(_lstDepolardaParayla, OrtElz.BOSH);

            // Each permission that does not cover everything adds a warning, because the figures
            // then leave out the objects this terminal is not allowed to see.
            if (OrtElz.terminalCur.ayrIzin_Depo.isHepsineIzinVar() == false)
            {
                // These warnings depend only on the current terminal's own permission objects, not
                // on what the parameter selected.
                OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.common_template_thereIsObjectForbiddenToYou, klYazi.ToYazi(enYazilar.common_warehouseSingular)));
            }
            if (OrtElz.terminalCur.ayrIzin_Hesap.isHepsineIzinVar() == false)
            {
                OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.common_template_thereIsObjectForbiddenToYou, klYazi.ToYazi(enYazilar.common_bookSingular)));
            }
            if (OrtElz.terminalCur.ayrIzin_KAg.isHepsineIzinVar() == false)
            {
                OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.common_template_thereIsObjectForbiddenToYou, klYazi.ToYazi(enYazilar.common_customerSingular)));
            }
            if (OrtElz.terminalCur.ayrIzin_Urun.isHepsineIzinVar() == false)
            {
                OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.common_template_thereIsObjectForbiddenToYou, klYazi.ToYazi(enYazilar.common_skuProductSingular)));
            }

            // One set of referenced ids per entity type. HashSets collapse ids that are used by
            // many invoices or cash records into a single check each.
            Dictionary<Type, HashSet<string>> distinct_dic = new Dictionary<Type, HashSet<string>>()
            {
                { typeof(Terminal), new HashSet<string>() { }},
                { typeof(Kontragent), new HashSet<string>() { }},
                { typeof(Hesap), new HashSet<string>() { }},
                { typeof(Olcu_Birimi), new HashSet<string>() { }},
                { typeof(Depo), new HashSet<string>() { }},
                { typeof(Urun), new HashSet<string>() { } },
            };
            // The whole missing-object scan runs inside one database job. Every query and lookup
            // below uses the same connection dCon, and warning rows are appended to lstBellikler
            // from inside it.
            YerliDb.DoDatabaseJob(dCon =>
            {
                // Each Query_FatKasaMalakisiDistinct call reads the distinct values of one column,
                // named through SqlMap, from one table and returns them in Yazi. Adding them to
                // the hash sets merges repeats across tables.
                var bs = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<Fatura>(dCon, SqlMap.Fat.hangiTerminaldenYapildi);

                // Terminals are collected from both invoices and cash records.
                bs.ForEach(uno => distinct_dic[typeof(Terminal)].Add(uno.Yazi));
                var db = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<KassaHerekedi>(dCon, SqlMap.Kasa.hangiTerminaldenYapildi);
                db.ForEach(uno => distinct_dic[typeof(Terminal)].Add(uno.Yazi));
                var dx = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<Fatura>(dCon, SqlMap.Fat.id_must1);
                dx.ForEach(uno => distinct_dic[typeof(Kontragent)].Add(uno.Yazi));
                var ex = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<KassaHerekedi>(dCon, SqlMap.Kasa.id_must1);
                ex.ForEach(uno => distinct_dic[typeof(Kontragent)].Add(uno.Yazi));
                var fn = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<KassaHerekedi>(dCon, SqlMap.Kasa.id_must2);
                fn.ForEach(uno => distinct_dic[typeof(Kontragent)].Add(uno.Yazi));
                var ft = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<Fatura>(dCon, SqlMap.Fat.id_defter);
                ft.ForEach(uno => distinct_dic[typeof(Hesap)].Add(uno.Yazi));
                var gf = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<KassaHerekedi>(dCon, SqlMap.Kasa.id_defter1);
                gf.ForEach(uno => distinct_dic[typeof(Hesap)].Add(uno.Yazi));
                var hs = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<KassaHerekedi>(dCon, SqlMap.Kasa.id_defter2);
                hs.ForEach(uno => distinct_dic[typeof(Hesap)].Add(uno.Yazi));
                // Units come from the extra-unit column of goods movements.
                var hys = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<vwHarytHereketi>(dCon, SqlMap.MalAkisi.ekOlcu_Id);
                hys.ForEach(uno => distinct_dic[typeof(Olcu_Birimi)].Add(uno.Yazi));
                // Units named directly on products are checked as well, not only those used in
                // goods movements.
                Kesh.Core.ver_LST_yi<Urun>().ForEach(urn => distinct_dic[typeof(Olcu_Birimi)].Add(urn.OlcuBirimi));
                var is_ = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<Fatura>(dCon, SqlMap.Fat.id_depo1);
                is_.ForEach(uno => distinct_dic[typeof(Depo)].Add(uno.Yazi));
                var js = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<Fatura>(dCon, SqlMap.Fat.id_depo2);
                js.ForEach(uno => distinct_dic[typeof(Depo)].Add(uno.Yazi));
                // Products are collected from the product column of goods movements.
                var kyz = Obnero.Ortak.Helper_Sqlite.Query_FatKasaMalakisiDistinct<vwHarytHereketi>(dCon, SqlMap.MalAkisi.UrunId);
                kyz.ForEach(uno => distinct_dic[typeof(Urun)].Add(uno.Yazi));
                // Each type is checked on its own. A type whose ids all still exist adds nothing
                // to lstBellikler and nothing to dic_usedButNowNonExistentCacheItems.
                foreach (var kvp in distinct_dic)
                {
                    // The placeholder id marks a field that was never filled. It is removed so it
                    // is not reported as a missing object.
                    if (kvp.Value.Contains(OrtElz.CouchNoId))
                    {
                        kvp.Value.Remove(OrtElz.CouchNoId);
                    }
                    // Collects the ids of this type that Kesh.Get.IsVar reports as absent.
                    var hs_yoklar = new HashSet<string>();
                    // The call goes through reflection because the entity type is only known at
                    // run time. It invokes the generic static IsVar on Kesh.Get with that type,
                    // and the result is cast to bool.
                    kvp.Value.Where(gelen => !(bool)MyRefl
                    .Islet_GenStatMtd_TekPar(typeof(Kesh.Get), kvp.Key, "IsVar", gelen)).DoForEach(yok =>
                    {
                        hs_yoklar.Add(yok);
                    });
                    // Types with no missing ids are skipped, so the dictionary passed to the
                    // suspicious-edit check only ever holds non-empty lists.
                    if (hs_yoklar.isVarElemanBunda() == false)
                    {
                        continue;
                    }
                    // A list copy of the missing ids is stored for the suspicious-document check
                    // at the end of fnHesapla.
                    dic_usedButNowNonExistentCacheItems.Add(kvp.Key, new List<string>(hs_yoklar));
                    // lst_yok serves both the warning text and the record queries below.
                    var lst_yok = hs_yoklar.ToList();
                    var entityInfo = BazDbInfo.verEntityInfo(kvp.Key);
                    // One header row per type: the heading prefix, the type's friendly name in the
                    // template, then the missing ids joined with VIRGUL. The records still using
                    // them follow this row.
                    OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.common_template_errorThereIsObjectThatWasUsedInInvoiceOrCashtxButIsNowMissing, entityInfo.FriendlyTypeName).Anx_CLN() + lst_yok.BirlestirToString(OrtElz.VIRGUL));
                    // For each missing type, the invoices and cash records that still reference
                    // the missing ids are listed, oldest first, under the warning header.
                    if (kvp.Key == typeof(Terminal))
                    {
                        // _fnCustomWhere receives an ordered base query, the connection, the
                        // missing ids and the column or columns to match. It returns the records
                        // in which those columns hold one of the ids.
                        var hsps = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<Fatura>(dCon.Table<Fatura>().OrderBy(uno => uno.Tarihi), dCon, lst_yok, SqlMap.Fat.hangiTerminaldenYapildi).ToList();
                        var hsps_kasa = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<KassaHerekedi>(dCon.Table<KassaHerekedi>().OrderBy(uno => uno.Tarihi), dCon, lst_yok, SqlMap.Kasa.hangiTerminaldenYapildi).ToList();

                        if (hsps.isVarElemanBunda() || hsps_kasa.isVarElemanBunda())
                        {
                            if (hsps.isVarElemanBunda())
                            {
                                // Whole records are passed with the item prefix, so AddInfo builds
                                // the row text from each record.
                                hsps.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                            }
                            if (hsps_kasa.isVarElemanBunda())
                            {
                                hsps_kasa.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                            }
                        }
                    }
                    else if (kvp.Key == typeof(Kontragent))
                    {
                        // For customers, both customer columns of invoices and of cash records are
                        // matched.
                        var hsps = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<Fatura>(dCon.Table<Fatura>().OrderBy(uno => uno.Tarihi), dCon, lst_yok, new List<string>() { SqlMap.Fat.id_must1, SqlMap.Fat.id_must2 }).ToList();
                        var hsps_kasa = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<KassaHerekedi>(dCon.Table<KassaHerekedi>().OrderBy(uno => uno.Tarihi), dCon, lst_yok, new List<string>() { SqlMap.Kasa.id_must1, SqlMap.Kasa.id_must2 }).ToList();
                        if (hsps.isVarElemanBunda() || hsps_kasa.isVarElemanBunda())
                        {
                            if (hsps.isVarElemanBunda())
                            {
                                hsps.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                            }
                            if (hsps_kasa.isVarElemanBunda())
                            {
                                hsps_kasa.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                            }
                        }
                    }
                    else if (kvp.Key == typeof(Hesap))
                    {
                        // For books, the invoice book column and both cash book columns are
                        // matched.
                        var hsps = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<Fatura>(dCon.Table<Fatura>().OrderBy(uno => uno.Tarihi), dCon, lst_yok, SqlMap.Fat.id_defter).ToList();
                        var hsps_kasa = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<KassaHerekedi>(dCon.Table<KassaHerekedi>().OrderBy(uno => uno.Tarihi), dCon, lst_yok, new List<string>() { SqlMap.Kasa.id_defter1, SqlMap.Kasa.id_defter2 }).ToList();
                        if (hsps.isVarElemanBunda() || hsps_kasa.isVarElemanBunda())
                        {
                            if (hsps.isVarElemanBunda())
                            {
                                hsps.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                            }
                            if (hsps_kasa.isVarElemanBunda())
                            {
                                hsps_kasa.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                            }
                        }
                    }
                    else if (kvp.Key == typeof(Olcu_Birimi))
                    {
                        // Units and products are found through goods movements, which are then
                        // mapped back to their parent invoices through FaturaId, so the rows can
                        // be opened as invoices.
                        var hsps = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<vwHarytHereketi>(dCon.Table<vwHarytHereketi>().OrderBy(uno => uno.FaturaTarihi), dCon, lst_yok, SqlMap.MalAkisi.ekOlcu_Id).ToList();
                        // digs takes the ids of products whose own unit is missing.
                        List<string> digs;
                        if (hsps.isVarElemanBunda())
                        {
                            // The movements supply the parent invoice ids, which are then loaded
                            // as invoices ordered by date.
                            var ess = hsps.Select(uno => uno.FaturaId).ToList();
                            var hspsFat = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<Fatura>(dCon.Table<Fatura>().OrderBy(uno => uno.Tarihi), dCon, ess, SqlMap.Fat.Id).ToList();
                            if (hspsFat.isVarElemanBunda() && hspsFat.isVarElemanBunda())
                            {
                                hspsFat.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                            }
                        }
                        // Products whose own unit is one of the missing ones are listed as
                        // products.
                        digs = Kesh.Core.ver_LST_yi<Urun>().Where(bir => lst_yok.Contains(bir.OlcuBirimi)).Select(uno => uno.Id).ToList();
                        if (digs.isVarElemanBunda())
                        {
                            Kesh._Sirala(digs, neAraniyor.Urun).ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem + Kesh.Get._iSlujAdi<Urun>(uno), neAraniyor.Urun.Degeri()));
                        }
                    }
                    else if (kvp.Key == typeof(Depo))
                    {
                        // For warehouses, both warehouse columns of invoices are matched. Cash
                        // records are not searched for this type.
                        var hsps = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<Fatura>(dCon.Table<Fatura>().OrderBy(uno => uno.Tarihi), dCon, lst_yok, new List<string>() { SqlMap.Fat.id_depo1, SqlMap.Fat.id_depo2 }).ToList();
                        if (hsps.isVarElemanBunda() && hsps.isVarElemanBunda())
                        {
                            hsps.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                        }
                    }
                    else if (kvp.Key == typeof(Urun))
                    {
                        // Product movements are mapped back to their invoices in the same way as
                        // unit movements.
                        var hsps = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<vwHarytHereketi>(dCon.Table<vwHarytHereketi>().OrderBy(uno => uno.FaturaTarihi), dCon, lst_yok, SqlMap.MalAkisi.UrunId).ToList();
                        if (hsps.isVarElemanBunda())
                        {
                            var ess = hsps.Select(uno => uno.FaturaId).ToList();
                            var hspsFat = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<Fatura>(dCon.Table<Fatura>().OrderBy(uno => uno.Tarihi), dCon, ess, SqlMap.Fat.Id).ToList();
                            if (hspsFat.isVarElemanBunda())
                            {
                                hspsFat.ForEach(uno => OrtElz.AddInfo(lstBellikler, uno, _OnEk_Dikkat_AyriItem));
                            }
                        }
                    }
                }
            }
            );

            // A warehouse is listed only if its stock value is positive, or if it is a service id.
            // The false argument is passed through unchanged to the per-warehouse valuation.
            foreach (var id_bir in Kesh._Sirala(Kesh.Core.ver_LST_yi<Depo>().Select(bir => bir.Id), neAraniyor.Depo))
            {
                // Each warehouse's value is the sum of every product entry's value in that
                // warehouse. For two products worth 40 and -10 there, miktar is 30 and the row is
                // listed.
                miktar = _dic_ambar_durums.Values.Sum(bir => bir.sluj_fnVerHarytGymmatlygyny(id_bir, false));
                var adiDepo = Kesh.Get._iSlujAdi<Depo>(id_bir);
                if (miktar > decimal.Zero || OrtElz.isSlujId(id_bir))
                {
                    // Per-warehouse rows carry the warehouse id, the value and the warehouse type.
                    // They follow the total and negative-stock rows already in the list.
                    OrtElz.AddInfo(_lstDepolardaParayla, id_bir, miktar, adiDepo.Anx_CLN() + OrtElz.inSqBrackets(OrtElz.inProbel(miktar.ParayiFormatla())), neAraniyor.Depo.Degeri());
                }
            }
            // TutucuDepo reads the same dictionary after the valuation loop and fills its own
            // list, not lstBellikler.
            wakaSuspicious.forDepo.fnHesapla(_OnEk_Dikkat_Baslik, _OnEk_Dikkat_AyriItem, _dic_ambar_durums);

            // The record is deep-copied through JSON so that asking for its closed-until date
            // cannot change the cached instance.
            var umumyGulp = HelperJson.DerinKopyaJson<Swerka_Gulp>(Kesh.Get.Tek<Swerka_Gulp>(OrtElz.IdSluj.SwerkaGulp));
            // tarihOkunanSon is the cache's last read date. The 31-day boundary is counted back
            // from it, not from today.
            var tarihOkunanSon = Kesh.OkunanSonTarih.Value;
            var tarih31GunOnce = tarihOkunanSon.AddDays(-31);
            // fnHangiTarihSonunaKadarKapali gives the date up to which the record is closed. A min
            // or max value is treated below as no closing date.
            var tarihGulpKapali = umumyGulp.fnHangiTarihSonunaKadarKapali();
            // The warning is raised when no closing date is set, or when the closing date is more
            // than 31 days before the last read date. For example, with a last read on the 40th
            // day and a closing on the 5th, the 31-day boundary falls on the 9th, so the warning
            // is raised. It is inserted at index 0, with a blank row after it, so it leads the
            // warning list.
            if (tarihGulpKapali.isMaxOrMinDateTime() || tarih31GunOnce.Date > tarihGulpKapali.Date)
            {
                lstBellikler.Insert(0, new RowInfo() { ForShowing = _OnEk_Dikkat_Baslik + klYazi.ToYazi(enYazilar.UI_Rpr_SimdikiDurum_umumyGulp31gundenGecipdir) });
                lstBellikler.Insert(1, new RowInfo() { ForShowing = OrtElz.BOSH });
            }

            // lstUrunInaktif is a deferred query over the cached products. It is evaluated again
            // on the next line and in the barcode check below.
            var lstUrunInaktif = Kesh.Core.ver_LST_yi<Urun>().Where(bir => !bir.fnStatus_IsActive());
            var inaktifUrun = lstUrunInaktif.Select(bir => bir.Id).ToList();
            // Only inactive products that still have a non-zero total stock are reported. The list
            // is re-sorted into the standard product order.
            inaktifUrun = Kesh._Sirala(_dic_ambar_durums.Values.Where(bir => bir.jemiAmbarlarda != decimal.Zero && inaktifUrun.Contains(bir.Id_Urun)).Select(bir => bir.Id_Urun), neAraniyor.Urun);
            // Writes a header with the count, one row per product linked by id and product type,
            // then a blank row.
            if (inaktifUrun.Count > 0)
            {
                OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaDurumu0olmayanAmaAktifOlmayanUrunVar, inaktifUrun.Count));
                foreach (var idUrun in inaktifUrun)
                {
                    OrtElz.AddInfo(lstBellikler, idUrun, _OnEk_Dikkat_AyriItem + Kesh.Get._iSlujAdi<Urun>(idUrun), neAraniyor.Urun.Degeri());
                }
                OrtElz.AddInfo(lstBellikler, OrtElz.BOSH);
            }

            // Rows are collected first, because the header that states their count must come
            // before them.
            var lstAzalanlar = new List<RowInfo>();
            // sanyAzalan always equals lstAzalanlar.Count; it is used only for the header.
            int sanyAzalan = 0;
            // Only products with a positive minimum are checked. A product with no stock entry
            // counts as 0, so it is flagged as soon as a minimum is set.
            foreach (var urn in Kesh.Core.ver_LST_yi<Urun>().Where(bir => bir.Stokda_EnAz > decimal.Zero))
            {
                // Zero stands in for a product with no stock entry.
                decimal ostatok = decimal.Zero;
                if (_dic_ambar_durums.ContainsKey(urn.Id))
                {
                    ostatok = _dic_ambar_durums[urn.Id].jemiAmbarlarda;
                }
                // The comparison is less-than-or-equal, so stock exactly at the minimum is already
                // reported.
                if (ostatok <= urn.Stokda_EnAz)
                {
                    // Both the stock and the minimum go through ver_bundan_enYakinDefOlcuyle for
                    // the product before formatting, so they are shown in comparable units.
                    var yaziOstatok = _UrunSayisi.ver_bundan_enYakinDefOlcuyle(ostatok, urn.Id).fnFormatla_EskiUsulde(false);
                    var yaziEnAz = _UrunSayisi.ver_bundan_enYakinDefOlcuyle(urn.Stokda_EnAz, urn.Id).fnFormatla_EskiUsulde(false);
                    sanyAzalan++;
                    // The row text is the item prefix, the product name, TAB, OrtElz.tarihYilSon
                    // and the stock, followed by the minimum in brackets through the template. The
                    // row links to the product by id and product type.
                    lstAzalanlar.Add(new RowInfo()
                    {
                        ForShowing = _OnEk_Dikkat_AyriItem + urn.I_sluj_Adi.SafeString() + OrtElz.TAB + OrtElz.tarihYilSon.ToString() + yaziOstatok.Anx_SPC() + OrtElz.inBrackets(OrtElz.inProbel(klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_urunBuEnAzOstatokOlacagi, yaziEnAz))),
                        Type = neAraniyor.Urun.Degeri(),
                        Id = urn.Id
                    });
                }
            }
            if (sanyAzalan > 0)
            {
                // The count header is written after the loop, followed by the collected rows and a
                // blank row.
                OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaUrununToplamOstatogyAzalypdyr, sanyAzalan));
                lstBellikler.AddRange(lstAzalanlar);
                OrtElz.AddInfo(lstBellikler, OrtElz.BOSH);
            }

            // Only active products with a selling price of zero or less are reported.
            var lstFiyatsyzlar = Kesh._Sirala(Kesh.Core.ver_LST_yi<Urun>().Where(bir => bir.fnStatus_IsActive()).Where(bir => bir.temelSatisFiyati <= decimal.Zero).Select(bir => bir.Id), neAraniyor.Urun);
            if (lstFiyatsyzlar.Count > 0)
            {
                // Uses the same header, rows and blank layout as the inactive-product warning.
                OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaUrununSatishFiyatiYok, lstFiyatsyzlar.Count));
                foreach (var idUrun in lstFiyatsyzlar)
                {
                    OrtElz.AddInfo(lstBellikler, idUrun, _OnEk_Dikkat_AyriItem + Kesh.Get._iSlujAdi<Urun>(idUrun), neAraniyor.Urun.Degeri());
                }
                OrtElz.AddInfo(lstBellikler, OrtElz.BOSH);
            }

            // The same element-at-index-1 test is used for the duplicate-barcode scan below.
            // Products failing it are not considered to carry barcodes.
            var lstBarkodluInaktif = Kesh._Sirala(lstUrunInaktif.Where(bir => bir.lst_Barkodlar.tryGetAt(1) != OrtElz.BOSH).Select(bir => bir.Id), neAraniyor.Urun);
            if (lstBarkodluInaktif.Count > 0)
            {
                // These rows go to the extra list, not to lstBellikler, so they do not affect
                // whether the no-warnings row is added later.
                OrtElz.AddInfo(_lstBellikler_Ekstra, _OnEk_Dikkat_Baslik + klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaBarkoduOlupAktifOlmayanUrunVar, lstBarkodluInaktif.Count));
                foreach (var idUrun in lstBarkodluInaktif)
                {
                    OrtElz.AddInfo(_lstBellikler_Ekstra, idUrun, _OnEk_Dikkat_AyriItem + Kesh.Get._iSlujAdi<Urun>(idUrun), neAraniyor.Urun.Degeri());
                }
                OrtElz.AddInfo(_lstBellikler_Ekstra, OrtElz.BOSH);
            }
            else
            {
                // When there is nothing to report, a plain row without the heading prefix is
                // added, so the extra list is never empty.
                OrtElz.AddInfo(_lstBellikler_Ekstra, klYazi.ToYazi(enYazilar.UI_Rpr_SimdikiDurum_shimdilikAktifOlmayipBarkodluUrunYok));
            }

            // Maps each barcode to the set of product ids carrying it. The HashSet means a product
            // that lists the same barcode twice still counts once.
            var dic_barkodlar = new Dictionary<string, HashSet<string>>();
            foreach (var urn in Kesh.Core.ver_LST_yi<Urun>())
            {
                if (urn.lst_Barkodlar.tryGetAt(1) != OrtElz.BOSH)
                {
                    // Once a product passes the test, every barcode in its list is recorded,
                    // including the first.
                    foreach (var barkod in urn.lst_Barkodlar)
                    {
                        if (!dic_barkodlar.ContainsKey(barkod))
                        {
                            dic_barkodlar.Add(barkod, new HashSet<string>());
                        }
                        dic_barkodlar[barkod].Add(urn.Id);
                    }
                }
            }
            // A barcode is a duplicate only when two or more distinct products share it.
            var lstAyniBarkodlar = dic_barkodlar.Where(bir => bir.Value.Count > 1).ToList();
            if (lstAyniBarkodlar.Count > 0)
            {
                // Duplicates are listed in barcode text order.
                lstAyniBarkodlar = lstAyniBarkodlar.OrderBy(bir => bir.Key).ToList();
                OrtElz.AddInfo(lstBellikler, _OnEk_Dikkat_Baslik + klYazi.ToYazi(enYazilar.UI_Rpr_SimdikiDurum_ayniBarkodluUrunlerMevcut));
                foreach (var tekBarkod in lstAyniBarkodlar)
                {
                    // The row text starts with the barcode in brackets, followed by the names of
                    // the products that share it.
                    toplamTenoli = OrtElz.inSqBrackets(OrtElz.inProbel(tekBarkod.Key)).Anx_CLN();
                    // Names come from a scan of the cached product list, so they follow the cache
                    // order. They are joined with VIRGUL and a space.
                    toplamTenoli += string.Join(OrtElz.VIRGUL.SafeString().Anx_SPC(), Kesh.Core.ver_LST_yi<Urun>().Where(bir => tekBarkod.Value.Contains(bir.Id)).Select(bir => bir.I_sluj_Adi));
                    // The row links to the first product in the set. HashSet order is not defined,
                    // so which product is linked is arbitrary.
                    OrtElz.AddInfo(lstBellikler, tekBarkod.Value.First(), _OnEk_Dikkat_AyriItem + toplamTenoli, neAraniyor.Urun.Degeri());
                }
                OrtElz.AddInfo(lstBellikler, OrtElz.BOSH);
            }

            // These two checks fill their own holders and do not add rows to lstBellikler.
            wakaSuspicious.forFatKapatmaTarihli.fnHesapla(_OnEk_Dikkat_Baslik, _OnEk_Dikkat_AyriItem);
            wakaSuspicious.forAttachment.fnHesapla(_OnEk_Dikkat_Baslik, _OnEk_Dikkat_AyriItem);
            // Today's date comes from the local clock.
            var tarihBugun = DateTime.Today;
            // Records dated from the start of tomorrow onward, not marked wrong, are counted as
            // future-dated.
            var tarihErtir = tarihBugun.AddDays(1).toTarihBas();
            // Both counters are set inside the database job and read after it.
            long gelecekteki_fatura = 0;
            long gelecekteki_kasa = 0;
            YerliDb.DoDatabaseJob(_db_Con_Term_Pram =>
            {
                // Records with an isYanlis value other than 0 are left out. With today on day 10,
                // tarihErtir is the start of day 11, so a record dated late on day 10 is not
                // counted.
                gelecekteki_fatura = _db_Con_Term_Pram.Table<Fatura>().Where(bir => bir.isYanlis == 0 && bir.Tarihi >= tarihErtir).LongCount();
                gelecekteki_kasa = _db_Con_Term_Pram.Table<KassaHerekedi>().Where(bir => bir.isYanlis == 0 && bir.Tarihi >= tarihErtir).LongCount();
            });
            if (gelecekteki_fatura > 0)
            {
                // These two rows are written without the heading prefix.
                OrtElz.AddInfo(lstBellikler, klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_tarihiSonrayaAitBuKadarFaturaVar, gelecekteki_fatura));
            }
            if (gelecekteki_kasa > 0)
            {
                OrtElz.AddInfo(lstBellikler, klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_tarihiSonrayaAitBuKadarKasaVar, gelecekteki_kasa));
            }
            // When nothing was warned about, a single "no warnings" row is added, so the list is
            // never empty.
            if (lstBellikler.isYokElemanBunda())
            {
                OrtElz.AddInfo(lstBellikler, klYazi.ToYazi(enYazilar.UI_Rpr_SimdikiDurum_shimdilikUyariYok));
            }
            // This runs last because it needs the missing-object ids collected in the database
            // pass above.
            wakaSuspicious.forWakaSuspicious.fnHesapla(par, dic_usedButNowNonExistentCacheItems);
            // biriBu starts as the formatted grand book total, and per-currency lines may be
            // appended to it below.
            var biriBu = wakaSuspicious._toplamHesaplarda.ParayiFormatla();
            // Book totals are grouped by the book's currency. The per-currency lines are appended
            // only when there is more than one currency, or when the single currency is not the
            // default one.
            var uc = _lstHesapDurumlari.Select(bir => new Ikili<string, decimal>(bir.Id.ver_id_defterWalyutasinin(), bir.Sum)).GroupBy(bir => bir.Key).ToList();
            if (uc.isVarElemanBunda())
            {
                if (uc.Count > 1 || uc.First().Key != OrtElz.IdSluj.Walyuta)
                {
                    // Each extra line holds TAB, then a bracketed YILDIZ with the group's sum
                    // formatted in that currency. The lines are ordered by currency name and
                    // joined with NEWLINE.
                    biriBu = biriBu.Anx_NL() + uc.Select(tek => new Ikili<string, string>(Kesh.walyuta_baska.AdiniVer(tek.Key), tek.Sum(bir => bir.Value).WalyutanyFormatla(tek.Key))).OrderBy(bir => bir.Key).Select(bir => OrtElz.TAB + OrtElz.inBrackets(OrtElz.YILDIZ.Anx_SPC() + bir.Value)).BirlestirToString(OrtElz.NEWLINE);
                }
            }

            // Three line prefixes: PLUS marks added terms, MINUS marks subtracted terms and EQUAL
            // marks the result. Each is padded with three PROBEL.
            var _ustSatirlar = OrtElz.inSqBrackets(OrtElz.inProbel(OrtElz.PLUS)) + OrtElz.PROBEL.fnRepeat(3);
            var _ustSatirlar_eksi = OrtElz.inSqBrackets(OrtElz.inProbel(OrtElz.MINUS)) + OrtElz.PROBEL.fnRepeat(3);
            var _ustSatirlar_esit = OrtElz.EQUAL.SafeString() + OrtElz.PROBEL.fnRepeat(3);
            // The summary lines follow the net formula below. Books, stock value and receivables
            // are marked as added, then negative stock and payables as subtracted, then come a
            // blank row and the result.
            OrtElz.AddInfo(_lstBellikler, _ustSatirlar + klYazi.Anx_CLN(enYazilar.UI_Rpr_SimdikiDurum_HesaplarinDurumlari) + biriBu);

            OrtElz.AddInfo(_lstBellikler, _ustSatirlar + klYazi.Anx_CLN(enYazilar.UI_Rpr_SimdikiDurum_harytlarBaryPulda) + wakaSuspicious._harytGymmatlygy.ParayiFormatla());
            OrtElz.AddInfo(_lstBellikler, _ustSatirlar + klYazi.Anx_CLN(enYazilar.UI_Rpr_SimdikiDurum_sizinAlgylarynyz) + wakaSuspicious._alacakToplam.ParayiFormatla());

            // The minus is prepended as text, since the formatted value itself is not negative.
            OrtElz.AddInfo(_lstBellikler, _ustSatirlar_eksi + klYazi.Anx_CLN(enYazilar.UI_Rpr_SimdikiDurum_harytlarMinusdakyPulda) + OrtElz.MINUS + wakaSuspicious._harytGymmatlygy_MinusaGiden.ParayiFormatla());
            OrtElz.AddInfo(_lstBellikler, _ustSatirlar_eksi + klYazi.Anx_CLN(enYazilar.UI_Rpr_SimdikiDurum_sizinBergileriniz) + wakaSuspicious._borcToplam.ParayiFormatla());
            OrtElz.AddInfo(_lstBellikler, OrtElz.BOSH);
            // Net position = book totals + stock value + receivables - value of negative stock -
            // payables. For example, 1000 + 500 + 200 - 50 - 300 = 1350. A negative result is
            // shown with an explicit minus in front of its absolute value.
            var harBiri = wakaSuspicious._toplamHesaplarda + wakaSuspicious._harytGymmatlygy + wakaSuspicious._alacakToplam - wakaSuspicious._harytGymmatlygy_MinusaGiden - wakaSuspicious._borcToplam;
            if (harBiri < decimal.Zero)
            {
                OrtElz.AddInfo(_lstBellikler, _ustSatirlar_esit + OrtElz.MINUS + Math.Abs(harBiri).ParayiFormatla());
            }
            else
            {
                OrtElz.AddInfo(_lstBellikler, _ustSatirlar_esit + Math.Abs(harBiri).ParayiFormatla());
            }
            // Each list is wrapped with its element type and a function that returns BOSH for any
            // input.
            wakaSuspicious.lcv_alacaklar_defterBazli = new FilterableCollection(lstAlacaklar_Defter, typeof(RowInfo), lst => OrtElz.BOSH);
            wakaSuspicious.lcv_borclar_defterBazli = new FilterableCollection(lstBorclar_Defter, typeof(RowInfo), lst => OrtElz.BOSH);
            wakaSuspicious.lcv_bellikler = new FilterableCollection(lstBellikler, typeof(RowInfo), lst => OrtElz.BOSH);
            wakaSuspicious.lcv_bellikler_extra = new FilterableCollection(_lstBellikler_Ekstra, typeof(RowInfo), lst => OrtElz.BOSH);
            wakaSuspicious.lcv_depolardaParayla = new FilterableCollection(_lstDepolardaParayla, typeof(RowInfo), lst => OrtElz.BOSH);
            wakaSuspicious.lcv_hesapDurumlari = new FilterableCollection(_lstHesapDurumlari, typeof(RowInfo), lst => OrtElz.BOSH);
            // The summary lines built into _lstBellikler are exposed as the result collection.
            wakaSuspicious.lcv_netije = new FilterableCollection(_lstBellikler, typeof(RowInfo), lst => OrtElz.BOSH);
            // The returned instance also holds the holders and their own warning lists, so callers
            // read both the collections and the holders from it.
            return wakaSuspicious;
        }

        #endregion Methods 
        /// <summary>
        /// Collects documents whose edit history looks irregular. Each document is listed once,
        /// under the first category that finds it.
        /// </summary>
        public class TutucuWakaSuspicious : _TemelObje
        {
            /// <summary>
            /// Each enabled category query feeds fnDoret, which appends new entries to
            /// lstWakasSuspicious. The list is then re-sorted, numbered and enriched with
            /// summaries, logged versions and differences. lstWakasSuspicious must already exist,
            /// because fnDoret adds to it before it is replaced by its sorted copy.
            /// </summary>
            public void fnHesapla(vmRapor_TEK_Par_SonDurum par, Dictionary<Type, List<string>> dicWereUsedButNowInexistentCacheItems)
            {
                // All checks are skipped unless the parameter asks for them, and the list stays as
                // the caller created it.
                if (par.doLookForSuspiciousTxs)
                {
                    // Ids already listed, shared by every category below.
                    var hsZrfs = new HashSet<string>();
                    // Both date lists are filled inside the database job. The local functions read
                    // them through their closure, so they see the loaded lists rather than these
                    // empty ones.
                    var lstTarihlerWaka = new List<Ikili<long, DateTime>>();
                    var lstTarihlerWakaTersine = new List<Ikili<long, DateTime>>();
                    // Search types whose entries get a summary built from sluj_zarf and may get a
                    // comparison with the logged version.
                    var _hsZarfIciTipleri = new HashSet<long>();
                    _hsZarfIciTipleri.Add(neAraniyor.Fatura.Degeri());
                    _hsZarfIciTipleri.Add(neAraniyor.Fatura_Topar.Degeri());
                    _hsZarfIciTipleri.Add(neAraniyor.Kasa.Degeri());

                    // hsZrfs is shared by every category, so a document already added is ignored
                    // later. The order of the checks below therefore decides which label a
                    // document gets.
                    void fnDoret(List<YerliDb.CouchdbObjeKayitli> srg, enSuspiciousTx typeOfSuspicion, string bellikBolanZat, Action<TekDokuman> afterDoretme = null)
                    {
                        foreach (var kayit in srg)
                        {
                            if (!hsZrfs.Contains(kayit.IdInCouchDb))
                            {
                                // fromKaytiliObje builds the entry from the stored record, its
                                // category and both date lists.
                                var tekDok = TekDokuman.fromKaytiliObje(kayit, typeOfSuspicion, lstTarihlerWaka, lstTarihlerWakaTersine);
                                tekDok.sluj_bellikNameBolupdyr = bellikBolanZat;
                                // The id is marked right after the entry is built, so a repeat
                                // within the same batch is skipped as well.
                                hsZrfs.Add(kayit.IdInCouchDb);
                                lstWakasSuspicious.Add(tekDok);
                                if (afterDoretme != null)
                                {
                                    // The callback runs only for entries added in this call.
                                    afterDoretme.Invoke(tekDok);
                                }
                            }
                        }
                    }

                    // Reads the query in pages of Take1_000 rows. The loop stops at the first
                    // empty or short page, so a final page of exactly full size costs one extra
                    // empty query.
                    void fnDoretSahypaly(TableQuery<YerliDb.CouchdbObjeKayitli> gelenSrg, enSuspiciousTx typeOfSuspicion, string bellikBolanZat, Action<TekDokuman> afterDoretme = null)
                    {
                        // With 2,500 matching rows, pages of 1,000, 1,000 and 500 are read, and
                        // the short third page ends the loop.
                        int sahypa = 0;
                        List<YerliDb.CouchdbObjeKayitli> lstSahypa;
                        do
                        {
                            lstSahypa = gelenSrg.Skip(sahypa * OrtElz.Take1_000).Take(OrtElz.Take1_000).ToList();
                            fnDoret(lstSahypa, typeOfSuspicion, bellikBolanZat, afterDoretme);
                            sahypa++;
                        } while (!lstSahypa.isYokElemanBunda() && lstSahypa.Count >= OrtElz.Take1_000);
                    }

                    YerliDb.DoDatabaseJob(dCon =>
                    {
                        // Both status values are read once and reused by every category query
                        // below.
                        long dogryStatus = enStatusFatKasa.Dogry.Degeri();
                        long yalnysStatus = enStatusFatKasa.Yalnys.Degeri();
                        // The date list and its reversed copy are loaded before any fnDoret call,
                        // because TekDokuman.fromKaytiliObje reads both.
                        lstTarihlerWaka = dCon.Query<Ikili<long, DateTime>>(Obnero.Ortak.Helper_Sqlite.QueryString_WakaIdWeTarihi(dCon));
                        // The list is deep-copied before reversing, so the forward list keeps its
                        // order.
                        lstTarihlerWakaTersine = HelperJson.DerinKopyaJson_PagedListMethod<Ikili<long, DateTime>>(lstTarihlerWaka, 300);
                        lstTarihlerWakaTersine.Reverse();
                        // srg_ana is a query, not a list. Each category narrows it and runs its
                        // own SQL.
                        var srg_ana = dCon.Table<YerliDb.CouchdbObjeKayitli>().Where(bir => bir.tip_ana == TipCloud.konwert);
                        if (par.suspTx_zarfDogru_amaRevi1denYuksesk)
                        {
                            // Active records whose revision text does not start with
                            // ForCouchDb.rev_gen1_starts_with.
                            var srg = srg_ana.Where(bir => bir.statusIsAktif == dogryStatus && !bir.doc_rev.StartsWith(ForCouchDb.rev_gen1_starts_with));
                            fnDoretSahypaly(srg, enSuspiciousTx.dogruAmaRevi1denYuksekZarflar, Is3.Dil.klYazi.inSqBrackets(enYazilar.suspicious_tx_uytgedilipdir));
                        }
                        if (par.suspTx_zarfYanlis_amaRevi2denYuksek)
                        {
                            // Records with the Yalnys status whose revision text does not start
                            // with rev_gen2_starts_with.
                            var srg = srg_ana.Where(bir => bir.statusIsAktif == yalnysStatus && !bir.doc_rev.StartsWith(ForCouchDb.rev_gen2_starts_with));
                            fnDoretSahypaly(srg, enSuspiciousTx.yanlisAmaRevi2denYuksekZarflar, Is3.Dil.klYazi.inSqBrackets(enYazilar.suspicious_tx_yalnysBellenenUytgedilipdir));
                        }
                        if (par.suspTx_zarfStatusyNatanysh)
                        {
                            // Records whose status is neither Dogry nor Yalnys.
                            var srg = srg_ana.Where(bir => bir.statusIsAktif != dogryStatus && bir.statusIsAktif != yalnysStatus);
                            fnDoretSahypaly(srg, enSuspiciousTx.unrecognizedStatuslyZarflar, Is3.Dil.klYazi.inBrackets(enYazilar.suspicious_tx_natanyshStatus));
                        }
                        {
                            // This block has no flag of its own and always runs. Its four flags
                            // only remove invoices or cash records from the results.
                            var _fats_denkGelmeyen = new List<Fatura>();
                            var _kasa_denGelmeyen = new List<KassaHerekedi>();
                            var hs_denGelmeyenZarfs = new HashSet<string>();
                            // _fnDoRunOnQuery_single calls the callback for each invoice in the
                            // table, and only the mismatched ones are kept.
                            Obnero.Ortak.Helper_Sqlite._fnDoRunOnQuery_single<Fatura>(dCon.Table<Fatura>(), tek =>
                            {
                                // An invoice counts as mismatched when its own date differs from
                                // the local calendar date of its last change. Its parent record is
                                // collected for the check below.
                                if (tek.Tarihi.Date != tek.uytgeme_tarih.LocalDateTime.Date)
                                {
                                    _fats_denkGelmeyen.Add(tek);
                                    // Several mismatched records with one parent add that parent
                                    // id once, because hs_denGelmeyenZarfs is a set.
                                    hs_denGelmeyenZarfs.Add(tek.sluj_babaZarfId);
                                }
                            });
                            Obnero.Ortak.Helper_Sqlite._fnDoRunOnQuery_single<KassaHerekedi>(dCon.Table<KassaHerekedi>(), tek =>
                            {
                                if (tek.Tarihi.Date != tek.uytgeme_tarih.LocalDateTime.Date)
                                {
                                    _kasa_denGelmeyen.Add(tek);
                                    hs_denGelmeyenZarfs.Add(tek.sluj_babaZarfId);
                                }
                            });
                            // Parent ids are processed in chunks of 300, which keeps each Contains
                            // translated into SQL to a bounded list.
                            hs_denGelmeyenZarfs.DoPartition(300).DoForEach(tekParca =>
                            {
                                // Parent records are loaded separately for the Dogry and Yalnys
                                // statuses, so each group gets its own category.
                                var lstDogru = srg_ana.Where(bir => bir.statusIsAktif == dogryStatus && tekParca.Contains(bir.IdInCouchDb)).ToList();
                                var lstYanlis = srg_ana.Where(bir => bir.statusIsAktif == yalnysStatus && tekParca.Contains(bir.IdInCouchDb)).ToList();
                                // Each disabled flag removes invoices (both kinds) or cash records
                                // from that status group. Everything stays when all flags are on.
                                if (!par.suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_dogruFat || !par.suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_dogruKasa)
                                {
                                    if (!par.suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_dogruFat)
                                    {
                                        lstDogru = lstDogru.Where(bir => bir.aramasiNeyin != neAraniyor.Fatura.Degeri() && bir.aramasiNeyin != neAraniyor.Fatura_Topar.Degeri()).ToList();
                                    }
                                    if (!par.suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_dogruKasa)
                                    {
                                        lstDogru = lstDogru.Where(bir => bir.aramasiNeyin != neAraniyor.Kasa.Degeri()).ToList();
                                    }
                                }
                                if (!par.suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_yanlisFat || !par.suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_yanlisKasa)
                                {
                                    if (!par.suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_yanlisFat)
                                    {
                                        lstYanlis = lstYanlis.Where(bir => bir.aramasiNeyin != neAraniyor.Fatura.Degeri() && bir.aramasiNeyin != neAraniyor.Fatura_Topar.Degeri()).ToList();
                                    }
                                    if (!par.suspTx_zarfTarihVeUytgemeTarihDenkGelmeyen_yanlisKasa)
                                    {
                                        lstYanlis = lstYanlis.Where(bir => bir.aramasiNeyin != neAraniyor.Kasa.Degeri()).ToList();
                                    }
                                }
                                // Dogry entries are added before Yalnys ones, and both come after
                                // the revision and status categories. Through hsZrfs, those
                                // earlier labels take priority.
                                fnDoret(lstDogru, enSuspiciousTx.kendiTarihiVeUytgemeTarihiDenkGelmeyenZarflar_dogru, Is3.Dil.klYazi.ToYazi(enYazilar.suspicious_tx_tarih_uytgemeVeKendisininDenkGelmiyor_dogru));
                                fnDoret(lstYanlis, enSuspiciousTx.kendiTarihiVeUytgemeTarihiDenkGelmeyenZarflar_yanlis, Is3.Dil.klYazi.ToYazi(enYazilar.suspicious_tx_tarih_uytgemeVeKendisininDenkGelmiyor_yanlis));
                            });
                        }
                        // The boundary is looked up only when at least one of the two missing-copy
                        // checks is on.
                        if (par.suspTx_zarfVar_dogru_eklesiYok || par.suspTx_zarfVar_yanlis_yanlisIsharetlesiYok)
                        {
                            long bundanSonrakiZarflar = 0;
                            // The id of the first change-log entry is the boundary passed to the
                            // missing-copy queries. It stays 0 if no such entry exists.
                            dCon.Table<YerliDb.CouchdbObjeKayitli>().OrderBy(bir => bir.Id).FirstOrDefault(bir => bir.tip_ana == TipCloud.waka).DoIfNotNull(wk =>
                            {
                                bundanSonrakiZarflar = wk.Id;
                            });
                            if (par.suspTx_zarfVar_dogru_eklesiYok)
                            {
                                // The query text comes from QueryString_zarfDogruAmaEklesiYok with
                                // the boundary id. Its rows go to fnDoret without paging.
                                var lstEklesiYok = dCon.Query<YerliDb.CouchdbObjeKayitli>(Obnero.Ortak.Helper_Sqlite.QueryString_zarfDogruAmaEklesiYok(dCon, bundanSonrakiZarflar));
                                fnDoret(lstEklesiYok, enSuspiciousTx.varDogruAmaEkleWakasyzZarflar, Is3.Dil.klYazi.inSqBrackets(enYazilar.suspicious_tx_dogryYoneKopiyasyYok));
                            }
                            if (par.suspTx_zarfVar_yanlis_yanlisIsharetlesiYok)
                            {
                                var lstBellimegiYok = dCon.Query<YerliDb.CouchdbObjeKayitli>(Obnero.Ortak.Helper_Sqlite.QueryString_zarfYanlisAmaYalnysBellimegiYok(dCon, bundanSonrakiZarflar));
                                fnDoret(lstBellimegiYok, enSuspiciousTx.varYanlisAmaYanlisIsaretleWakasyzZarflar, Is3.Dil.klYazi.inSqBrackets(enYazilar.suspicious_tx_yalnysBellenenYoneKopiyasyYok));
                            }
                        }
                        if (par.suspTx_natanyshCloudTypeOrDeleted)
                        {
                            string prefix = ForCouchDb._Id_DesignDoc_Prefix;
                            // Records with an empty tip_ana whose id does not start with the
                            // design-document prefix.
                            var srg = dCon.Table<YerliDb.CouchdbObjeKayitli>().Where(bir => bir.tip_ana == OrtElz.BOSH && !bir.IdInCouchDb.StartsWith(prefix));
                            fnDoretSahypaly(srg, enSuspiciousTx.tipCloudyOlmayanDokuman, Is3.Dil.klYazi.inSqBrackets(enYazilar.suspicious_tx_deletedOrUnrecognizedDoc), x =>
                            {
                                // With no type to describe it, the entry shows its id in
                                // sluj_buNe.
                                x.sluj_buNe = x.IdInCouchDb;
                            });
                        }
                        if (par.suspTx_wakaRevi1denYuksek)
                        {
                            // These rows are tagged as change-log entries before reporting, so
                            // they are labelled by that type.
                            var lstWakalar = dCon.Table<YerliDb.CouchdbObjeKayitli>().Where(bir => bir.tip_ana == TipCloud.waka && !bir.doc_rev.StartsWith(ForCouchDb.rev_gen1_starts_with)).ToList();
                            lstWakalar.ForEach(x =>
                            {
                                x.aramasiNeyin = neAraniyor.waka.Degeri();
                            });
                            fnDoret(lstWakalar, enSuspiciousTx.revi1denYuksekOlanWakalar, Is3.Dil.klYazi.inSqBrackets(enYazilar.suspicious_tx_hokmanEllenenOzOzundenMumkinDal), x =>
                            {
                                x.sluj_buNe = x.IdInCouchDb;
                            });
                        }
                        if (dicWereUsedButNowInexistentCacheItems.isVarElemanBunda())
                        {
                            // One batch per entity type from the missing-object scan, labelled
                            // like deleted or unrecognised documents. An id already listed by an
                            // earlier category is skipped through hsZrfs.
                            foreach (var kvp in dicWereUsedButNowInexistentCacheItems)
                            {
                                var entityInfo = BazDbInfo.verEntityInfo(kvp.Key);
                                // The search type defaults to Belirsiz. When the entity has
                                // searchable types, the first one is used.
                                neAraniyor neAr = neAraniyor.Belirsiz;
                                if (entityInfo.lstWakaNelerAranabilir.isVarElemanBunda())
                                {
                                    neAr = entityInfo.lstWakaNelerAranabilir.First();
                                }
                                var lstKayitlar = new List<YerliDb.CouchdbObjeKayitli>();
                                foreach (var uno in kvp.Value)
                                {
                                    // Uses the most recently changed stored copy. When none
                                    // exists, a bare record with only the id is built, so the
                                    // missing object still appears.
                                    var kayit = dCon.Table<YerliDb.CouchdbObjeKayitli>().Where(kyt => kyt.IdInCouchDb == uno).OrderByDescending(kyt => kyt.uytgeme_tarih).FirstOrDefault();
                                    if (kayit == null)
                                    {
                                        kayit = new YerliDb.CouchdbObjeKayitli() { IdInCouchDb = uno };
                                    }
                                    // tip_ana and aramasiNeyin are overwritten on a loaded record
                                    // as well as on a built one. Every entry of the batch
                                    // therefore shows the entity's cloud type and search type.
                                    kayit.tip_ana = entityInfo.CloudType;
                                    kayit.aramasiNeyin = neAr.Degeri();
                                    lstKayitlar.Add(kayit);
                                }
                                fnDoret(lstKayitlar, enSuspiciousTx.tipCloudyOlmayanDokuman, Is3.Dil.klYazi.inSqBrackets(enYazilar.suspicious_tx_deletedOrUnrecognizedDoc), x =>
                                {
                                    x.sluj_buNe = x.IdInCouchDb;
                                });
                            }
                        }
                    });
                    // Newest first. siraNo then counts down from the total, so the top row carries
                    // the highest number.
                    lstWakasSuspicious = new ObservableCollection<TekDokuman>(lstWakasSuspicious.OrderByDescending(bir => bir._dbSekansi));
                    YerliDb.DoDatabaseJob(dCon =>
                    {
                        // srgWakalar is a query ordered by descending Id. Each FirstOrDefault
                        // below runs it again and picks the change-log entry with the highest Id
                        // for that document.
                        var srgWakalar = dCon.Table<YerliDb.KayitliWaka>().OrderByDescending(bir => bir.Id);
                        var siraNo = lstWakasSuspicious.Count;
                        foreach (var tek in lstWakasSuspicious)
                        {
                            // With three entries, they are numbered 3, 2 and 1 from the top.
                            tek.siraNo = siraNo--;
                            if (_hsZarfIciTipleri.Contains(tek.aramasiNeyin.Degeri()))
                            {
                                // The summary of the current version comes from the descriptor of
                                // the entry's search type.
                                tek.sluj_ozet = BazDbInfo.verDescNeAraniyor(tek.aramasiNeyin).fnAramaNetije_fromObje(tek.sluj_zarf).sluj_ozet_satirin_newline_and_tab;
                                // Only these categories load the logged version of the record, for
                                // comparison with the current one.
                                bool isWakasyGerek = tek.typeOfSuspicion == enSuspiciousTx.dogruAmaRevi1denYuksekZarflar
                                    || tek.typeOfSuspicion == enSuspiciousTx.unrecognizedStatuslyZarflar
                                    || tek.typeOfSuspicion == enSuspiciousTx.yanlisAmaRevi2denYuksekZarflar
                                    || tek.typeOfSuspicion == enSuspiciousTx.varDogruAmaEkleWakasyzZarflar
                                    || tek.typeOfSuspicion == enSuspiciousTx.varYanlisAmaYanlisIsaretleWakasyzZarflar;
                                if (tek.typeOfSuspicion == enSuspiciousTx.kendiTarihiVeUytgemeTarihiDenkGelmeyenZarflar_dogru || tek.typeOfSuspicion == enSuspiciousTx.kendiTarihiVeUytgemeTarihiDenkGelmeyenZarflar_yanlis)
                                {
                                    _OrtakFatKasa fatKasa = null;
                                    // The comparison uses the record's first invoice, or its first
                                    // cash record when it has no invoice. Entries with neither get
                                    // no day count.
                                    if (tek.sluj_zarf != null && (tek.sluj_zarf.lst_fatura.isVarElemanBunda() || tek.sluj_zarf.lst_kasa.isVarElemanBunda()))
                                    {
                                        var fat = tek.sluj_zarf.lst_fatura.FirstOrDefault();
                                        if (fat != null)
                                        {
                                            fatKasa = fat;
                                        }
                                        else
                                        {
                                            var kasa = tek.sluj_zarf.lst_kasa.FirstOrDefault();
                                            if (kasa != null)
                                            {
                                                fatKasa = kasa;
                                            }
                                        }
                                    }
                                    if (fatKasa != null)
                                    {
                                        // Shows how many days after the record's own date it was
                                        // last changed. For example, dated on the 1st and changed
                                        // on the 4th gives 3.
                                        int gunFarki = (int)(fatKasa.uytgeme_tarih.LocalDateTime.Date - fatKasa.Tarihi.Date).TotalDays;
                                        tek.sluj_tarih = tek.sluj_tarih + OrtElz.PROBEL + OrtElz.inBrackets(gunFarki.ToString().Anx_SPC() + Is3.Dil.klYazi.ToYazi(enYazilar.date_daysPlural_generally));
                                    }
                                }
                                if (isWakasyGerek)
                                {
                                    // History loading is offered for these categories whether or
                                    // not a log entry is found below.
                                    tek._canLoadAllTheHistory = true;
                                    var waka = srgWakalar.FirstOrDefault(bir => bir.wakaIdObjenin == tek.IdInCouchDb);
                                    if (waka != null)
                                    {
                                        // The async lookup is awaited with
                                        // GetAwaiter().GetResult(), which blocks inside the
                                        // database job until the stored change-log object is
                                        // loaded.
                                        var sonuc = YerliDb.GetBy.Id_KayitliObjeyi(waka.IdInCouchDb).GetAwaiter().GetResult();
                                        if (sonuc.IsSuccess)
                                        {
                                            var feed = sonuc.fnGetTag<_YekeChangeFeed>();
                                            if (feed != null && feed.slujReel_WakaParsed != null)
                                            {
                                                // The changed fields are computed only when the
                                                // parsed entry has no after-object yet.
                                                if (feed.slujReel_WakaParsed.obje_after == null)
                                                {
                                                    Isl_Waka.fnWakaParsed_HesaplaUytganZatlary(feed.slujReel_WakaParsed, true);
                                                }
                                                // sluj_zarfBolmalysy is the logged after-object cast
                                                // to y_Zarf. Its summary is built the same way as
                                                // the current one.
                                                tek.sluj_wakasy = feed.slujReel_WakaParsed;
                                                tek.sluj_zarfBolmalysy = tek.sluj_wakasy.obje_after as y_Zarf;
                                                tek.sluj_ozetBolmalysy = BazDbInfo.verDescNeAraniyor(tek.aramasiNeyin).fnAramaNetije_fromObje(tek.sluj_zarfBolmalysy).sluj_ozet_satirin_newline_and_tab;
                                            }
                                        }
                                    }
                                    // The differences between the logged and the current version
                                    // are joined with NEWLINE. This runs for every category in the
                                    // list above, even when no log entry was found.
                                    tek.sluj_farklarBellik = clsParseDiffZarf.fnDiffOfZarfs(tek.sluj_zarfBolmalysy, tek.sluj_zarf).BirlestirToString(OrtElz.NEWLINE);
                                }
                            }
                            // Restoring is offered when both the current and the logged version
                            // exist. Deleted or unrecognised documents are offered it regardless.
                            if (tek.sluj_zarf != null && tek.sluj_zarfBolmalysy != null)
                            {
                                tek._canBringBackTheOriginal = true;
                            }
                            if (!tek._canBringBackTheOriginal && tek.typeOfSuspicion == enSuspiciousTx.tipCloudyOlmayanDokuman)
                            {
                                tek._canBringBackTheOriginal = true;
                            }
                        }
                    });
                }
            }
            /// <summary>
            /// Assigned by the caller before fnHesapla. When the checks run, fnHesapla replaces it
            /// with a sorted copy.
            /// </summary>
            public ObservableCollection<TekDokuman> lstWakasSuspicious { get; set; }
            /// <summary>
            /// The setter ignores its value. Assigning anything only raises PropertyChanged, so the
            /// bindings re-read the getter.
            /// </summary>
            public bool suspiciousWaka_isVar
            {
                get
                {
                    return lstWakasSuspicious.isVarElemanBunda();
                }
                set { OnPropertyChanged(nameof(suspiciousWaka_isVar)); }
            }
            public string suspiciousWaka_Sany
            {
                get
                {
                    if (suspiciousWaka_isVar)
                    {
                        // Returns the count as text, or BOSH when there are no entries.
                        return lstWakasSuspicious.Count.ToString();
                    }
                    return OrtElz.BOSH;
                }
                set { OnPropertyChanged(nameof(suspiciousWaka_Sany)); }
            }
            /// <summary>
            /// After removal, the dummy assignments make the count and flag bindings refresh.
            /// </summary>
            public void fnAyirSuspiciousWakany(TekDokuman bunu)
            {
                lstWakasSuspicious.Remove(bunu);
                suspiciousWaka_isVar = false;
                suspiciousWaka_Sany = OrtElz.BOSH;
            }
        }
        /// <summary>
        /// Lists attachment files that are referenced by two or more active invoices or cash
        /// records.
        /// </summary>
        public class Tutucu_BerkitmeFayly : _TemelObje
        {
            public Tutucu_BerkitmeFayly()
            {
                // The list is created once, and fnHesapla only appends to it, so a second call on
                // the same holder adds its rows again.
                lst_Bellikler = new List<string>();
            }
            public List<string> lst_Bellikler { get; private set; }
            /// <summary>
            /// The flag and the mark are derived from lst_Bellikler on every read. Assigning either
            /// one only raises PropertyChanged.
            /// </summary>
            public bool isVarBellik
            {
                get
                {
                    return lst_Bellikler.isVarElemanBunda();
                }
                set { OnPropertyChanged(nameof(isVarBellik)); }
            }
            public string yaziBellik
            {
                get
                {
                    if (isVarBellik)
                    {
                        return OrtElz.EXCLAMATION;
                    }
                    return OrtElz.BOSH;
                }
                set { OnPropertyChanged(nameof(yaziBellik)); }
            }
            /// <summary>
            /// Loads the attachment value of each active invoice and cash record and groups the
            /// record ids by attachment. Attachments with at least two records are kept, and a
            /// header is written followed by one block per attachment.
            /// </summary>
            public void fnHesapla(string onEkBaslik, string onEkAyriItem)
            {
                YerliDb.DoDatabaseJob(dCon =>
                {
                    // Only records with the Dogry status are considered, so an attachment shared
                    // between an active and an inactive record is not reported.
                    var dogry = enStatusFatKasa.Dogry.Degeri();
                    var fQry = dCon.Table<Fatura>().Where(bir => bir.sluj_file_attachmentForDb != "" && bir.sluj_file_attachmentForDb != null && bir.StatusIsAktif == dogry);
                    var kQry = dCon.Table<KassaHerekedi>().Where(bir => bir.sluj_file_attachmentForDb != "" && bir.sluj_file_attachmentForDb != null && bir.StatusIsAktif == dogry);
                    // GenerateCommand receives a select list that aliases the id as Key and the
                    // attachment as Value, so the rows map directly onto Ikili<string, string>.
                    var cmd_fat = fQry.GenerateCommand(SqlMap.Fat.Id + " as Key, " + SqlMap.Fat.sluj_file_attachmentForDb + " AS Value");
                    var cmd_kasa = kQry.GenerateCommand(SqlMap.Kasa.Id + " as Key, " + SqlMap.Kasa.sluj_file_attachmentForDb + " AS Value");
                    var srg_fat = cmd_fat.ExecuteQuery<Ikili<string, string>>();
                    var srg_kasa = cmd_kasa.ExecuteQuery<Ikili<string, string>>();
                    var dic_berkitmeler = new Dictionary<string, List<Ikili<neAraniyor, string>>>();
                    if (srg_fat.isVarElemanBunda())
                    {
                        foreach (var tek in srg_fat)
                        {
                            var theFile = tek.Value;
                            var theFatId = tek.Key;
                            if (!dic_berkitmeler.ContainsKey(theFile))
                            {
                                dic_berkitmeler.Add(theFile, new List<Ikili<neAraniyor, string>>());
                            }
                            // A file used by invoice F1 and cash record K1 ends up with two
                            // entries and passes the filter below. Invoices and cash records count
                            // alike.
                            dic_berkitmeler[theFile].Add(new Ikili<neAraniyor, string>(neAraniyor.Fatura, theFatId));
                        }
                    }
                    if (srg_kasa.isVarElemanBunda())
                    {
                        foreach (var tek in srg_kasa)
                        {
                            var theFile = tek.Value;
                            var theFatId = tek.Key;
                            if (!dic_berkitmeler.ContainsKey(theFile))
                            {
                                dic_berkitmeler.Add(theFile, new List<Ikili<neAraniyor, string>>());
                            }
                            dic_berkitmeler[theFile].Add(new Ikili<neAraniyor, string>(neAraniyor.Kasa, theFatId));
                        }
                    }
                    if (dic_berkitmeler.isVarElemanBunda())
                    {
                        // Keys are copied before removing, and files used by only one record are
                        // dropped.
                        dic_berkitmeler.Keys.ToList().ForEach(key =>
                        {
                            if (dic_berkitmeler[key].Count < 2)
                            {
                                dic_berkitmeler.Remove(key);
                            }
                        });
                        // If every attachment was used only once, nothing is written, not even the
                        // header.
                        if (dic_berkitmeler.isVarElemanBunda())
                        {
                            lst_Bellikler.Add(onEkBaslik + Is3.Dil.klYazi.ToYazi(enYazilar.UI_Rpr_SimdikiDurum_unsBermeliZatlar_berkitmeFayly_theseHaveSameAttachments));
                            var id_fatlar = new List<string>();
                            var id_kasalar = new List<string>();
                            var dic_fatlar = new Dictionary<string, Fatura>();
                            var dic_kasalar = new Dictionary<string, KassaHerekedi>();

                            // Ids are gathered by type across all remaining attachments, so each
                            // table is loaded only once.
                            foreach (var danm in dic_berkitmeler)
                            {
                                danm.Value.ForEach(ikili =>
                                {
                                    if (ikili.Key == neAraniyor.Fatura)
                                    {
                                        id_fatlar.Add(ikili.Value);
                                    }
                                    else if (ikili.Key == neAraniyor.Kasa)
                                    {
                                        id_kasalar.Add(ikili.Value);
                                    }
                                });

                            }
                            if (id_fatlar.isVarElemanBunda())
                            {
                                // Ids are loaded in bulk. Records that cannot be found fall back
                                // to printing the raw id.
                                dic_fatlar = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<Fatura>(dCon.Table<Fatura>(), dCon, id_fatlar, SqlMap.Fat.Id).ToList().ToDictionary(fat => fat.Id);
                            }
                            if (id_kasalar.isVarElemanBunda())
                            {
                                dic_kasalar = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<KassaHerekedi>(dCon.Table<KassaHerekedi>(), dCon, id_kasalar, SqlMap.Kasa.Id).ToList().ToDictionary(kasa => kasa.Id);
                            }
                            // Attachments are written in text order. Each block holds the
                            // attachment, its records indented with three PROBEL, and a PROBEL
                            // row.
                            dic_berkitmeler.Keys.OrderBy(bir => bir).ToList().ForEach(key =>
                            {
                                var items = dic_berkitmeler[key];
                                lst_Bellikler.Add(onEkAyriItem + key);
                                foreach (var item in items)
                                {
                                    var keyType = item.Key;
                                    var val = item.Value;
                                    if (keyType == neAraniyor.Fatura)
                                    {
                                        Fatura fat = null;
                                        if (dic_fatlar.ContainsKey(val))
                                        {
                                            fat = dic_fatlar[val];
                                        }
                                        // The line shows the record type in brackets, followed by
                                        // the formatted record or, if it was not loaded, its raw
                                        // id.
                                        var endLine = OrtElz.PROBEL.fnRepeat(3) + onEkAyriItem + Is3.Dil.klYazi.inBrackets(enYazilar.common_invoiceSingular_generally).inProbel();
                                        if (fat == null)
                                        {
                                            endLine = endLine + val;
                                        }
                                        else
                                        {
                                            endLine = endLine + fat.fnFormatla(false, true);
                                        }
                                        lst_Bellikler.Add(endLine);
                                    }
                                    else if (keyType == neAraniyor.Kasa)
                                    {
                                        KassaHerekedi kashg = null;
                                        if (dic_kasalar.ContainsKey(val))
                                        {
                                            kashg = dic_kasalar[val];
                                        }
                                        var endLine = OrtElz.PROBEL.fnRepeat(3) + onEkAyriItem + Is3.Dil.klYazi.inBrackets(enYazilar.common_cashtxSingular_generally).inProbel();
                                        if (kashg == null)
                                        {
                                            endLine = endLine + val;
                                        }
                                        else
                                        {
                                            endLine = endLine + kashg.fnFormatla(false, true);
                                        }
                                        lst_Bellikler.Add(endLine);
                                    }
                                }

                                lst_Bellikler.Add(OrtElz.PROBEL);
                            });
                            // A final PROBEL row closes the section.
                            lst_Bellikler.Add(OrtElz.PROBEL);
                        }
                    }
                }
                );
            }
        }
        /// <summary>
        /// Shared warning list for the simpler holders. The flag and mark setters only raise change
        /// notifications.
        /// </summary>
        public class Tutucu_Generic : _TemelObje
        {
            public bool isVarBellik
            {
                get
                {
                    return lstBellikler.isVarElemanBunda();
                }
                set { OnPropertyChanged(nameof(isVarBellik)); }
            }
            public string yaziBellik
            {
                get
                {
                    if (isVarBellik)
                    {
                        return OrtElz.EXCLAMATION;
                    }
                    return OrtElz.BOSH;
                }
                set { OnPropertyChanged(nameof(yaziBellik)); }
            }
            /// <summary>
            /// Created inline, so TutucuDefter and TutucuKAgent need no constructor. Their
            /// fnHesapla methods only append to it.
            /// </summary>
            public List<string> lstBellikler { get; private set; } = new List<string>();
        }
        /// <summary>
        /// Book warnings: negative balances, and inactive books that still have a positive balance
        /// or customer amounts in them.
        /// </summary>
        public class TutucuDefter : Tutucu_Generic
        {
            /// <summary>
            /// durums_defter and durums_must are the report's filtered dictionaries, so excluded
            /// and placeholder customers do not count here.
            /// </summary>
            public void fnHesapla(List<string> lstDefterlerIzinli
            , Dictionary<string, decimal> durums_defter
            , Dictionary<string, _rprMust_Kop> durums_must
            , string onEkBaslik, string onEkAyriItem)
            {
                // An empty permitted list means every book is checked.
                if (lstDefterlerIzinli.isYokElemanBunda())
                {
                    lstDefterlerIzinli = Kesh._Sirala(Kesh.Core.ver_LST_yi<Hesap>().Select(uno => uno.Id), neAraniyor.Hesap);
                }
                // fnGetVal returns zero for a book with no balance entry, so such a book is never
                // negative. With books at -10, 0 and 5, only the first is listed.
                var lstEksiyeGidenler = Kesh._Sirala(lstDefterlerIzinli.Where(uno => durums_defter.fnGetVal(uno, decimal.Zero) < decimal.Zero), neAraniyor.Hesap);
                if (lstEksiyeGidenler.isVarElemanBunda())
                {
                    lstBellikler.Add(onEkBaslik + Is3.Dil.klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaDefter_minusaGiden, lstEksiyeGidenler.Count));
                    lstEksiyeGidenler.DoForEach(uno => lstBellikler.Add(onEkAyriItem + Kesh.Get._iSlujAdi<Hesap>(uno)));
                }
                // Only books that still exist in the cache and are inactive are checked further.
                var inaktifMusteriler = Kesh._Sirala(lstDefterlerIzinli.Where(uno => Kesh.Get.IsVar<Hesap>(uno) && !Kesh.Get.Tek<Hesap>(uno).fnStatus_IsActive()), neAraniyor.Hesap).ToList();
                if (inaktifMusteriler.isVarElemanBunda())
                {
                    // Inactive books with a positive balance are reported here. Negative balances
                    // are covered by the check above.
                    var inaktif_parali = Kesh._Sirala(inaktifMusteriler.Where(uno => durums_defter.fnGetVal(uno, decimal.Zero) > decimal.Zero), neAraniyor.Hesap);
                    if (inaktif_parali.isVarElemanBunda())
                    {
                        lstBellikler.Add(onEkBaslik + Is3.Dil.klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaDefter_inAktifAmaParali, inaktif_parali.Count));
                        inaktif_parali.DoForEach(uno => lstBellikler.Add(onEkAyriItem + Kesh.Get._iSlujAdi<Hesap>(uno)));
                    }
                    // An inactive book is listed when any remaining customer has a non-zero amount
                    // in it, positive or negative.
                    var inaktif_borclu_must = Kesh._Sirala(inaktifMusteriler.Where(uno => durums_must.Values.Any(tekMust => tekMust.fnVerDurumu(uno) != decimal.Zero)), neAraniyor.Hesap);
                    if (inaktif_borclu_must.isVarElemanBunda())
                    {
                        lstBellikler.Add(onEkBaslik + Is3.Dil.klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaDefter_inAktifAmaAlacakliBorclu, inaktif_borclu_must.Count));
                        inaktif_borclu_must.DoForEach(uno => lstBellikler.Add(onEkAyriItem + Kesh.Get._iSlujAdi<Hesap>(uno)));
                    }
                }
            }
        }
        /// <summary>
        /// Customer warnings, written in up to three blocks, each with a header, its rows and a
        /// blank row.
        /// </summary>
        public class TutucuKAgent : Tutucu_Generic
        {
            public void fnHesapla(string onEkBaslik, string onEkAyriItem
                , Dictionary<string, _rprMust_Kop> durums_must
                , Dictionary<string, _rprMust_Kop> mustler_etkisiz
                )
            {
                // Service customers are excluded from every list in this holder.
                var lst_genel_etkisizler = Kesh._Sirala(Kesh.Core.ver_LST_yi<Kontragent>().Where(bir => bir.isGenelHesabiEtkiliyor == false && OrtElz.isSlujId(bir.Id) == false).Select(bir => bir.Id), neAraniyor.Musteri);
                if (lst_genel_etkisizler.Any())
                {
                    lstBellikler.Add(onEkBaslik + Is3.Dil.klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaGenelDurumuEtkilemeyenMustVar, lst_genel_etkisizler.Count));
                    lst_genel_etkisizler.ForEach(bir => lstBellikler.Add(onEkAyriItem + Kesh.Get._iSlujAdi<Kontragent>(bir)));
                    lstBellikler.Add(OrtElz.BOSH);
                }
                // These are the excluded customers that still hold a non-zero amount in any book.
                var icindeDegirler = Kesh._Sirala(mustler_etkisiz.Where(kvpBir => kvpBir.Value.dicDurumu.Any(birOstatok => birOstatok.Value != decimal.Zero)).Select(bir => bir.Key).ToList(), neAraniyor.Musteri);
                if (icindeDegirler.isVarElemanBunda())
                {
                    lstBellikler.Add(onEkBaslik + Is3.Dil.klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaDurumu0olmayanAmaGenelDurumuEtkilemeyenMustVar, icindeDegirler.Count));
                    icindeDegirler.ForEach(bir => lstBellikler.Add(onEkAyriItem + Kesh.Get._iSlujAdi<Kontragent>(bir)));
                    lstBellikler.Add(OrtElz.BOSH);
                }
                var inaktiv = Kesh.Core.ver_LST_yi<Kontragent>().Where(bir => !bir.fnStatus_IsActive() && OrtElz.isSlujId(bir.Id) == false).Select(bir => bir.Id).ToList();
                // This step keeps only inactive customers found in durums_must with a non-zero
                // total. The list follows the dictionary order and, unlike the two above, is not
                // passed through _Sirala.
                inaktiv = durums_must.Values.Where(bir => bir.toplamDurum != decimal.Zero && inaktiv.Contains(bir.mustId)).Select(bir => bir.mustId).ToList();
                if (inaktiv.Count > 0)
                {
                    lstBellikler.Add(onEkBaslik + Is3.Dil.klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buncaDurumu0olmayanAmaAktifOlmayanMustVar, inaktiv.Count));
                    foreach (string ss in inaktiv)
                    {
                        lstBellikler.Add(onEkAyriItem + Kesh.Get._iSlujAdi<Kontragent>(ss));
                    }
                    lstBellikler.Add(OrtElz.BOSH);
                }

            }
        }
        /// <summary>
        /// Checks invoices that carry a closing date against the payments that are linked to them
        /// by special code.
        /// </summary>
        public class TutucuFatKapatmaTarihli : _TemelObje
        {
            public TutucuFatKapatmaTarihli()
            {
                // The list is created once and only appended to.
                lstFat_Bellikler = new List<RowInfo>(); ;
            }
            public List<RowInfo> lstFat_Bellikler { get; private set; }
            /// <summary>
            /// The flag and the mark are derived from lstFat_Bellikler on every read. Their setters
            /// only raise change notifications.
            /// </summary>
            public bool isVarBellik
            {
                get
                {
                    return lstFat_Bellikler.isVarElemanBunda();
                }
                set { OnPropertyChanged(nameof(isVarBellik)); }
            }
            public string yaziBellik
            {
                get
                {
                    if (isVarBellik)
                    {
                        return OrtElz.EXCLAMATION;
                    }
                    return OrtElz.BOSH;
                }
                set { OnPropertyChanged(nameof(yaziBellik)); }
            }
            /// <summary>
            /// Four checks run in one database job: payments whose code has no active dated
            /// invoice, overdue invoices that are not fully paid, invoices paid above their total
            /// or with a distant closing date, and payments whose book or customer differs from the
            /// invoice. All rows go to lstFat_Bellikler.
            /// </summary>
            public void fnHesapla(string onEkBaslik, string onEkAyriItem)
            {

                YerliDb.DoDatabaseJob(dCon =>
                {
                    var _bellik_biri = OrtElz.BOSH;
                    // kasaOdemeller pairs each special code with the summed payments for it. The
                    // checks below read Key as the code and Value as the sum.
                    var kasaOdemeller = Obnero.Ortak.Helper_Sqlite.KasaIcin.fnKapatmaTarihliFatura_Kasa_SumOfOdemeler(dCon);
                    List<string> lst_odeme_specialCodes = new List<string>();
                    List<Fatura> lst_fats = new List<Fatura>();
                    List<string> lst_specialCodes = new List<string>();
                    lst_fats = Obnero.Ortak.Helper_Sqlite.FaturaIcin.fnQry_KapatmaTarihli_Fatura_Dogru(dCon).ToList();
                    // Special codes of the active dated invoices, made unique and sorted.
                    lst_specialCodes = lst_fats.Select(kvp => kvp.specialCode).ToList()._fnMakeUniqueAndSort(true, false);
                    if (kasaOdemeller.isVarElemanBunda())
                    {
                        // Payment codes with no matching active dated invoice mean the payments
                        // exist but the invoice does not.
                        lst_odeme_specialCodes = kasaOdemeller.Select(kvp => kvp.Key).Where(key => lst_specialCodes.Contains(key) == false).ToList();
                        if (lst_odeme_specialCodes.isVarElemanBunda())
                        {
                            // Loads the payment records whose zalsafenTag is one of those codes,
                            // using the query for active payments of dated invoices.
                            var south_hgls = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<KassaHerekedi>(Obnero.Ortak.Helper_Sqlite.KasaIcin.fnQry_KapatmaTarihli_FaturaOdemesi_Dogru(dCon), dCon, lst_odeme_specialCodes, SqlMap.Kasa.zalsafenTag).ToList();
                            if (south_hgls.isVarElemanBunda())
                            {
                                _bellik_biri = Is3.Dil.klYazi.Anx(onEkBaslik, enYazilar.UI_Rpr_SimdikiDurum_unsBermeliZatlar_yapylmalyWagtlyFaktura_tolegBarYoneFakturaYok);
                                lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                                foreach (var hglt in south_hgls)
                                {

                                    // Each payment row carries the payment id and the cash type.
                                    _bellik_biri = onEkAyriItem + hglt.fnFormatla(false, true);

                                    lstFat_Bellikler.Add(new RowInfo()
                                    {
                                        ForShowing = _bellik_biri,
                                        Type = neAraniyor.Kasa.Degeri(),
                                        Id = hglt.Id
                                    });
                                }
                                lstFat_Bellikler.Add(new RowInfo() { ForShowing = OrtElz.PROBEL });

                            }
                        }
                    }
                    List<Fatura> lst_denGecenler = new List<Fatura>();
                    // Without dated invoices, the overdue check is skipped.
                    if (lst_fats.isVarElemanBunda())
                    {
                        lst_denGecenler = new List<Fatura>();
                        var tarihBugun = DateTime.Today;
                        // Here tarihMinTarih is today. An invoice is overdue only when its closing
                        // date is strictly earlier.
                        var tarihMinTarih = tarihBugun.Date;
                        foreach (var fat in lst_fats)
                        {
                            var dicTolegler = new Dictionary<string, decimal>();
                            if (kasaOdemeller.isVarElemanBunda())
                            {
                                // Payment codes must be unique, because Dictionary.Add throws on a
                                // repeated key. The dictionary is rebuilt for every invoice.
                                kasaOdemeller.ForEach(kvp => dicTolegler.Add(kvp.Key, kvp.Value));
                            }
                            // Overdue means today is after the last closing date and the total is
                            // greater than the amount paid. For example, a total of 100 with 60
                            // paid is listed, and the bracket shows the number of days overdue.
                            if (tarihMinTarih > fat.lastDateToCloseThisTransaction.Value.Date)
                            {
                                var bu = decimal.Zero;
                                if (kasaOdemeller.isVarElemanBunda())
                                {
                                    if (dicTolegler.ContainsKey(fat.specialCode))
                                    {
                                        bu = dicTolegler[fat.specialCode];
                                    }
                                }
                                if (fat.ToplamPara > bu)
                                {
                                    lst_denGecenler.Add(fat);
                                }
                            }
                        }
                        if (lst_denGecenler.isVarElemanBunda())
                        {
                            _bellik_biri = Is3.Dil.klYazi.Anx(onEkBaslik, enYazilar.UI_Rpr_SimdikiDurum_unsBermeliZatlar_yapylmalyWagtlyFaktura_wagtyGecenYoneYapilmadikFakturalar);
                            lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                            foreach (var fat in lst_denGecenler)
                            {
                                var zatBu = fat.fnFormatla(false, true);
                                // The day count is the difference between today and the closing
                                // date. With a closing date on the 10th and today on the 15th, 5
                                // is shown in brackets before the invoice text.
                                zatBu = OrtElz.inSqBrackets(OrtElz.inProbel(((int)(tarihMinTarih - fat.lastDateToCloseThisTransaction.Value.Date).TotalDays).ToString())).Anx_SPC() + zatBu;
                                _bellik_biri = onEkAyriItem + zatBu;
                                lstFat_Bellikler.Add(new RowInfo()
                                {
                                    ForShowing = _bellik_biri,
                                    Type = neAraniyor.Fatura.Degeri(),
                                    Id = fat.Id

                                });
                            }
                        }
                    }
                    // The paid-versus-total comparison runs only when there are both dated
                    // invoices and payments.
                    if (lst_fats.isVarElemanBunda() && kasaOdemeller.isVarElemanBunda())
                    {

                        var tolediginiBilen = new List<Fatura>();
                        var tolediginiBilmeyen = new List<Fatura>();
                        var dic_odemeler = new Dictionary<string, decimal>();
                        // The code-to-payment map is built again for this check.
                        kasaOdemeller.ForEach(kvp => dic_odemeler.Add(kvp.Key, kvp.Value));
                        foreach (var fat in lst_fats)
                        {
                            var toleBu = decimal.Zero;
                            if (dic_odemeler.ContainsKey(fat.specialCode))
                            {
                                // Paid amounts are rounded to 4 places before comparing. An exact
                                // match goes into neither list.
                                toleBu = dic_odemeler[fat.specialCode].fnRoundTheNumber(4);
                            }
                            // Paid 100.00004 rounds to 100.0000, so against a total of 100 the
                            // invoice goes into neither list. Paid 120 against 100 makes it
                            // overpaid.
                            if (toleBu > fat.ToplamPara)
                            {
                                tolediginiBilen.Add(fat);
                            }
                            else if (toleBu < fat.ToplamPara)
                            {
                                tolediginiBilmeyen.Add(fat);
                            }
                        }
                        if (tolediginiBilen.isVarElemanBunda())
                        {
                            _bellik_biri = Is3.Dil.klYazi.Anx(onEkBaslik, enYazilar.UI_Rpr_SimdikiDurum_unsBermeliZatlar_yapylmalyWagtlyFaktura_odemesiTutarindanFazlaOlanFakturaBar);
                            lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                            var cmbLst_odeme_specialCodes = tolediginiBilen.Select(bir => bir.specialCode).ToList()._fnMakeUniqueAndSort(true, false);
                            if (cmbLst_odeme_specialCodes.isVarElemanBunda())
                            {
                                // Payments of the overpaid invoices are loaded in one query,
                                // ordered by date, then grouped by code below.
                                var hepsi = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<KassaHerekedi>(Obnero.Ortak.Helper_Sqlite.KasaIcin.fnQry_KapatmaTarihli_FaturaOdemesi_Dogru(dCon), dCon, cmbLst_odeme_specialCodes, SqlMap.Kasa.zalsafenTag).OrderBy(bir => bir.Tarihi).ToList();
                                var dic_more = new Dictionary<string, List<KassaHerekedi>>();
                                foreach (var hgl in hepsi)
                                {
                                    if (!dic_more.ContainsKey(hgl.zalsafenTag))
                                    {
                                        dic_more.Add(hgl.zalsafenTag, new List<KassaHerekedi>());
                                    }
                                    dic_more[hgl.zalsafenTag].Add(hgl);
                                }
                                // Each overpaid invoice is followed by its payments, indented with
                                // three PROBEL.
                                foreach (var fat in tolediginiBilen)
                                {
                                    _bellik_biri = onEkAyriItem + fat.fnFormatla(false, true);
                                    lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                                    if (dic_more.ContainsKey(fat.specialCode))
                                    {
                                        foreach (var hgl in dic_more[fat.specialCode])
                                        {
                                            _bellik_biri = OrtElz.PROBEL.fnRepeat(3) + onEkAyriItem + hgl.fnFormatla(false, true);
                                            lstFat_Bellikler.Add(new RowInfo()
                                            {
                                                ForShowing = _bellik_biri,
                                                Type = neAraniyor.Kasa.Degeri(),
                                                Id = hgl.Id
                                            });
                                        }
                                    }
                                }

                            }
                            lstFat_Bellikler.Add(new RowInfo() { ForShowing = OrtElz.PROBEL });
                        }
                        if (tolediginiBilmeyen.isVarElemanBunda())
                        {
                            var tarihMinTarih = DateTime.Today;
                            // Unpaid invoices whose last closing date lies beyond today plus the
                            // configured day limit are reported. A limit of 30 flags dates more
                            // than 30 days ahead.
                            tarihMinTarih = tarihMinTarih.AddDays(Kesh.AyarBu.fatKapanmaTarihiyleTarihiMaxFarki);
                            var enSonTarih = tarihMinTarih.Date;
                            // Only underpaid invoices are checked against the day limit; overpaid
                            // and exactly paid ones are not.
                            var dtdgGecmis = tolediginiBilmeyen.Where(fat => fat.lastDateToCloseThisTransaction.Value.Date > enSonTarih);
                            if (dtdgGecmis.isVarElemanBunda())
                            {
                                _bellik_biri = Is3.Dil.klYazi.Anx(onEkBaslik, enYazilar.UI_Rpr_SimdikiDurum_unsBermeliZatlar_yapylmalyWagtlyFaktura_kapanmayipGunSayisiAyarGeneldikenGecenlerVar);
                                lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                                foreach (var fat in dtdgGecmis)
                                {
                                    _bellik_biri = onEkAyriItem + fat.fnFormatla(false, true);
                                    lstFat_Bellikler.Add(new RowInfo()
                                    {
                                        ForShowing = _bellik_biri,
                                        Type = neAraniyor.Fatura.Degeri(),
                                        Id = fat.Id
                                    });
                                }

                                lstFat_Bellikler.Add(new RowInfo() { ForShowing = OrtElz.PROBEL });
                            }
                        }
                    }
                    if (lst_fats.isVarElemanBunda() && kasaOdemeller.isVarElemanBunda())
                    {
                        // Each row is read here as a payment: Grup is its special code, Id its id,
                        // Yazi its book and Yazi2 its customer.
                        var lst = Obnero.Ortak.Helper_Sqlite.KasaIcin.fnKapatmaTarihliFatura_Kasa_DefterVeMustler(dCon);
                        if (lst.isVarElemanBunda())
                        {
                            var fatla_mustu_uyanik = new Dictionary<Fatura, List<string>>();
                            var fatla_mustu_tutulmayan = new Dictionary<Fatura, List<string>>();
                            var dic_fatla_uyanik_kasa = new Dictionary<string, List<UtilsTorrizo.IdToString<string>>>();
                            // Payments are grouped by special code, so each invoice finds its own
                            // payments.
                            foreach (var tek in lst)
                            {
                                string kasa_specialCode = tek.Grup;
                                if (!dic_fatla_uyanik_kasa.ContainsKey(kasa_specialCode))
                                {
                                    dic_fatla_uyanik_kasa.Add(kasa_specialCode, new List<UtilsTorrizo.IdToString<string>>());
                                }
                                dic_fatla_uyanik_kasa[kasa_specialCode].Add(tek);

                            }
                            foreach (var fat in lst_fats)
                            {
                                if (dic_fatla_uyanik_kasa.ContainsKey(fat.specialCode))
                                {
                                    foreach (var kassa in dic_fatla_uyanik_kasa[fat.specialCode])
                                    {
                                        // The book and the customer are compared independently, so
                                        // one payment can appear under both warnings.
                                        if (fat.id_defter != kassa.Yazi)
                                        {
                                            if (!fatla_mustu_uyanik.ContainsKey(fat))
                                            {
                                                fatla_mustu_uyanik.Add(fat, new List<string>());
                                            }
                                            fatla_mustu_uyanik[fat].Add(kassa.Id);
                                        }

                                        // The customer is compared with id_must1 only.
                                        if (fat.id_must1 != kassa.Yazi2)
                                        {
                                            if (!fatla_mustu_tutulmayan.ContainsKey(fat))
                                            {
                                                fatla_mustu_tutulmayan.Add(fat, new List<string>());
                                            }
                                            fatla_mustu_tutulmayan[fat].Add(kassa.Id);
                                        }

                                    }
                                }
                            }
                            if (fatla_mustu_uyanik.isVarElemanBunda())
                            {
                                // All payment ids under this warning are loaded at once and then
                                // looked up by id.
                                var kassaIdLari = fatla_mustu_uyanik.Values.SelectMany(bir => bir).ToList();
                                var kasaDic = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<KassaHerekedi>(dCon.Table<KassaHerekedi>(), dCon, kassaIdLari, SqlMap.Kasa.Id).ToDictionary(gelen => gelen.Id);
                                _bellik_biri = Is3.Dil.klYazi.Anx(onEkBaslik, enYazilar.UI_Rpr_SimdikiDurum_unsBermeliZatlar_yapylmalyWagtlyFaktura_tolegiBilenDepderiGabatGelmeyanlerBar);
                                lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                                foreach (var kvp in fatla_mustu_uyanik)
                                {
                                    var fatBiri = kvp.Key;
                                    var kashgIdLri = kvp.Value;
                                    _bellik_biri = onEkAyriItem + fatBiri.fnFormatla(false, true);
                                    lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                                    foreach (var kashgId in kashgIdLri)
                                    {
                                        // The indexer throws if a listed payment id was not
                                        // returned by the bulk load.
                                        var kasaBiri = kasaDic[kashgId];
                                        _bellik_biri = OrtElz.PROBEL.fnRepeat(3) + onEkAyriItem + kasaBiri.fnFormatla(false, true);
                                        lstFat_Bellikler.Add(new RowInfo()
                                        {
                                            ForShowing = _bellik_biri,
                                            Type = neAraniyor.Kasa.Degeri(),
                                            Id = kasaBiri.Id
                                        });
                                    }
                                }
                                lstFat_Bellikler.Add(new RowInfo() { ForShowing = OrtElz.PROBEL });
                            }
                            if (fatla_mustu_tutulmayan.isVarElemanBunda())
                            {
                                // Same layout as the book warning, for payments whose customer
                                // differs from the invoice's first customer.
                                var kassaIdLari = fatla_mustu_tutulmayan.Values.SelectMany(bir => bir).ToList();
                                var kasaDic = Obnero.Ortak.Helper_Sqlite._fnCustomWhere<KassaHerekedi>(dCon.Table<KassaHerekedi>(), dCon, kassaIdLari, SqlMap.Kasa.Id).ToDictionary(gelen => gelen.Id);
                                _bellik_biri = Is3.Dil.klYazi.Anx(onEkBaslik, enYazilar.UI_Rpr_SimdikiDurum_unsBermeliZatlar_yapylmalyWagtlyFaktura_tolegiBilenMusderisiGabatGelmeyanlerBar);
                                lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                                foreach (var kvp in fatla_mustu_tutulmayan)
                                {
                                    var fatBiri = kvp.Key;
                                    var kashgIdLri = kvp.Value;
                                    _bellik_biri = onEkAyriItem + fatBiri.fnFormatla(false, true);
                                    lstFat_Bellikler.Add(new RowInfo() { ForShowing = _bellik_biri });
                                    foreach (var kashgId in kashgIdLri)
                                    {
                                        var kasaBiri = kasaDic[kashgId];
                                        _bellik_biri = OrtElz.PROBEL.fnRepeat(3) + onEkAyriItem + kasaBiri.fnFormatla(false, true);
                                        lstFat_Bellikler.Add(new RowInfo()
                                        {
                                            ForShowing = _bellik_biri,
                                            Type = neAraniyor.Kasa.Degeri(),
                                            Id = kasaBiri.Id
                                        });
                                    }
                                }
                                lstFat_Bellikler.Add(new RowInfo() { ForShowing = OrtElz.PROBEL });
                            }
                        }
                    }
                }
                    );
            }
        }
        /// <summary>
        /// Warehouse warnings: negative stock per warehouse, and promo movements leaving a
        /// warehouse other than the promo warehouse.
        /// </summary>
        public class TutucuDepo : _TemelObje
        {
            public TutucuDepo()
            {
                // Created once; fnHesapla only appends to or inserts into this list.
                lstDepo_Bellikler = new List<string>();
            }
            public List<string> lstDepo_Bellikler { get; private set; }
            /// <summary>
            /// The flag and the mark are derived from lstDepo_Bellikler on every read. Assigning
            /// either one only raises PropertyChanged.
            /// </summary>
            public bool isVarBellik
            {
                get
                {
                    return lstDepo_Bellikler.isVarElemanBunda();
                }
                set { OnPropertyChanged(nameof(isVarBellik)); }
            }
            public string yaziBellik
            {
                get
                {
                    if (isVarBellik)
                    {
                        return OrtElz.EXCLAMATION;
                    }
                    return OrtElz.BOSH;
                }
                set { OnPropertyChanged(nameof(yaziBellik)); }
            }
            public void fnHesapla(string onEkBaslik, string onEkAyriItem
                , Dictionary<string, _rprUrun_OstatokStukda> _dic_depo_durums
                )
            {
                // Every cached warehouse is checked in the standard warehouse order, whatever
                // warehouses were selected for the report.
                var hepsi = Kesh._Sirala(Kesh.Core.ver_LST_yi<Depo>().Select(bir => bir.Id), neAraniyor.Depo);
                foreach (var id_bir in hepsi)
                {
                    var AdiDepo = Kesh.Get._iSlujAdi<Depo>(id_bir);

                    // Negative stock is reported per warehouse, one block per warehouse, in the
                    // standard warehouse order.
                    var eksi = _dic_depo_durums.Values.ToList().Where(bir => bir.sluj_fnVerStokDurumunu(id_bir) < decimal.Zero).Select(bir => bir.Id_Urun).ToList();
                    if (eksi.isVarElemanBunda())
                    {
                        eksi = Kesh._Sirala(eksi, neAraniyor.Urun);
                        // The header is the heading prefix, the warehouse name and NOKTA with a
                        // space, followed by the count in the template.
                        lstDepo_Bellikler.Add(onEkBaslik + AdiDepo + OrtElz.NOKTA.Anx_SPC() + Is3.Dil.klYazi.formatla(enYazilar.UI_Rpr_SimdikiDurum_buDepodaBuncaUrunEkside, eksi.Count));
                        foreach (var h in eksi)
                        {
                            lstDepo_Bellikler.Add(onEkAyriItem + Kesh.Get._iSlujAdi<Urun>(h));
                        }
                        lstDepo_Bellikler.Add(OrtElz.BOSH);
                    }
                }
                // The promo check runs only when a promo warehouse is set and still exists.
                if (OrtElz.notNoId(Kesh.AyarBu.promoAmbaryId))
                {
                    if (Kesh.Get.IsVar<Depo>(Kesh.AyarBu.promoAmbaryId))
                    {
                        // The promo warehouse id is copied into a string, which the query compares
                        // against depoDAN.
                        string ambarPromo = Kesh.AyarBu.promoAmbaryId.SafeString();
                        var isVarBolmasyzPromoAmbary = false;
                        YerliDb.DoDatabaseJob(dCon =>
                        {
                            var dogryStatus = enStatusFatKasa.Dogry.Degeri();
                            // Finds any promo movement, with a status matching Dogry, that leaves
                            // from a warehouse other than the promo warehouse. One such movement
                            // is enough.
                            dCon.Table<vwHarytHereketi>().Where(bir => bir.isYanlis == dogryStatus && bir.IsPromo && bir.depoDAN != ambarPromo).FirstOrDefault().DoIfNotNull(var =>
                            {
                                isVarBolmasyzPromoAmbary = true;
                            });
                        });
                        if (isVarBolmasyzPromoAmbary)
                        {
                            // Both lines are inserted at index 0, so the blank goes in first and
                            // the header ends up above it, at the top of the list.
                            lstDepo_Bellikler.Insert(0, OrtElz.BOSH);
                            lstDepo_Bellikler.Insert(0, onEkBaslik + Is3.Dil.klYazi.ToYazi(enYazilar.UI_Rpr_SimdikiDurum_promoAmbardanBasgaAmbardanCykanPromolarBar));
                        }
                    }
                }

            }
        }
    }
}
