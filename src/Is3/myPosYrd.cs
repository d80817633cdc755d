/*
 * Builds receipt and SMS text lines for invoices and cash operations. CekIcin_Fatura and
 * CekIcin_Makbuz are filled asynchronously by their fnHesapla methods. These read settings from
 * Kesh and balances from the customer report, and for invoices they also get unit counts and
 * weights from CekIcin_Fatura_WeightAndCount. fnFat2strlst and fnKasa2strlst then turn those
 * filled objects into fixed-width rows through ConsoleStringTable, and the _forsms variants return
 * plain string lists made with the SMS printer settings. The order is fixed: fnHesapla runs first
 * and its result goes to a formatter, because the formatters read the stored balances and never
 * call the report themselves. Text rows pass through the printer's CevirTmHarflere before they are
 * stored.
 */
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.POS;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Is3
{
    /// <summary>
    /// Static container for the receipt classes and their formatters. The extension helpers below
    /// are private, so only methods of this class can use them.
    /// </summary>
    public static class myPosYrd
    {
        /// <summary>
        /// Per-unit quantity and weight totals for a set of invoice rows, plus the texts printed
        /// from them. Every setter is private, so values come only from the fnCalculate overloads.
        /// The text properties start as OrtElz.BOSH and keep that value if a calculation throws
        /// before they are built.
        /// </summary>
        public class CekIcin_Fatura_WeightAndCount
        {
            /// <summary>
            /// One line per main unit, joined with OrtElz.NEWLINE: count, unit name and a bracketed
            /// weight. The _noWeight twin has the same lines without the weight part. On the
            /// no-items path only the weighted text gets the unknown marker, and the _noWeight text
            /// stays OrtElz.BOSH.
            /// </summary>
            public string sluj_countBy_MainMeasure { get; private set; } = OrtElz.BOSH;
            public string sluj_countBy_MainMeasure_noWeight { get; private set; } = OrtElz.BOSH;

            /// <summary>
            /// Same layout as the main-unit texts, but keyed by each row's ekOlcu_Id and summing
            /// ekOlcu_Sayisi instead of the base quantity.
            /// </summary>
            public string sluj_countBy_SecondaryMeasure { get; private set; } = OrtElz.BOSH;
            public string sluj_countBy_SecondaryMeasure_noWeight { get; private set; } = OrtElz.BOSH;
            /// <summary>
            /// Text of TotalWeightInGrams from klYazi.toMaxWeightStrng. It is built after the total
            /// may have been reset to null, so it reflects the unknown case.
            /// </summary>
            public string sluj_totalWeight { get; private set; } = OrtElz.BOSH;

            /// <summary>
            /// Null means the weight is unknown: there were no items, a row had no weight per base
            /// unit, or the calculation threw. Zero means items were seen but none had a positive
            /// base quantity.
            /// </summary>
            public decimal? TotalWeightInGrams { get; private set; }

            /// <summary>
            /// One set holds both main-unit keys and secondary-unit keys, and
            /// fnMesajHaliOlcuBazliToplamlarin checks this same set for both kinds of text.
            /// </summary>
            private HashSet<string> hsMeauseresWithoutWeight;

            /// <summary>
            /// Count totals keyed by the product's OlcuBirimi (main) or the row's ekOlcu_Id
            /// (secondary). They are created only inside the vwHarytHereketi overload.
            /// </summary>
            private Dictionary<string, decimal> CountBy_MainMeasure;
            private Dictionary<string, decimal> CountBy_SecondaryMeasure;
            /// <summary>
            /// Gram totals under the same keys as the counts. A unit whose rows were all weightless
            /// has no entry here, only a count.
            /// </summary>
            private Dictionary<string, decimal> WeightBy_MainMeasure;
            private Dictionary<string, decimal> WeightBy_SecondaryMeasure;

            /// <summary>
            /// Merges normal and promo rows into one list and hands it to the FaturaKalemi
            /// overload. Promo rows count toward quantities and weight exactly like normal rows.
            /// </summary>
            public static CekIcin_Fatura_WeightAndCount fnCalculate(IEnumerable<FaturaKalemi> normaller, IEnumerable<FaturaKalemi> promolar)
            {
                // With no items at all, every text is set to the unknown marker and
                // TotalWeightInGrams stays null. The count dictionaries are never created on this
                // path.
                if (normaller.isYokElemanBunda() && promolar.isYokElemanBunda())
                {
                    return new CekIcin_Fatura_WeightAndCount()
                    {
                        sluj_countBy_MainMeasure = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown),
                        sluj_countBy_SecondaryMeasure = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown),
                        sluj_totalWeight = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                    };
                }
                // Only sequences that have elements are appended, normal rows first, so one of
                // them may be empty here.
                List<FaturaKalemi> lstHep = new List<FaturaKalemi>();
                if (normaller.isVarElemanBunda()) lstHep.AddRange(normaller);
                if (promolar.isVarElemanBunda()) lstHep.AddRange(promolar);

                return fnCalculate(lstHep);
            }
            /// <summary>
            /// Maps each invoice row to a vwHarytHereketi carrying only the product id, secondary
            /// unit and both quantities, which are all the fields the view overload reads. Select
            /// is lazy, so the mapping runs inside that overload's try block, and a failure in it
            /// is caught there too.
            /// </summary>
            public static CekIcin_Fatura_WeightAndCount fnCalculate(IEnumerable<FaturaKalemi> items)
            {
                return fnCalculate(items.Select(klm => new vwHarytHereketi()
                {
                    UrunId = klm.Id_Urun,
                    ekOlcu_Id = klm.Id_ekOlcu,
                    esasOlcu_SayisiToplam = klm.esasOlc_SayisiToplam,
                    ekOlcu_Sayisi = klm.ekOlcu_Sayisi,
                }));
            }

            /// <summary>
            /// Sums counts and grams per unit in one pass over the rows, then builds the four texts
            /// and the total text. For example, two rows of a product weighing 500 g per base unit,
            /// with 2 and 3 base units and secondary quantities 1 and 2 under the same secondary
            /// unit, give main count 5, secondary count 3 and 2500 g under both units.
            /// </summary>
            public static CekIcin_Fatura_WeightAndCount fnCalculate(IEnumerable<vwHarytHereketi> items)
            {
                // The result object is returned on every path, including after an exception, so
                // callers always get an instance and must check TotalWeightInGrams for null.
                CekIcin_Fatura_WeightAndCount jogap = new CekIcin_Fatura_WeightAndCount();
                try
                {
                    // Fresh dictionaries per call. fnMesajHaliOlcuBazliToplamlarin reads them
                    // later and needs them to be non-null.
                    jogap.CountBy_MainMeasure = new Dictionary<string, decimal>();
                    jogap.CountBy_SecondaryMeasure = new Dictionary<string, decimal>();

                    jogap.WeightBy_MainMeasure = new Dictionary<string, decimal>();
                    jogap.WeightBy_SecondaryMeasure = new Dictionary<string, decimal>();

                    // Starts at zero rather than null, so the nullable += below accumulates
                    // instead of staying null.
                    jogap.TotalWeightInGrams = decimal.Zero;

                    jogap.hsMeauseresWithoutWeight = new HashSet<string>();

                    foreach (vwHarytHereketi eleman in items)
                    {
                        // Rows with zero or negative base quantity add nothing to counts or
                        // weights.
                        if (eleman.esasOlcu_SayisiToplam <= decimal.Zero)
                        {
                            continue;
                        }

                        // The product is read from Kesh by id. If the lookup gives null, reading
                        // OlcuBirimi throws, and the catch ends the calculation with a null total.
                        Urun udBu = Kesh.Get.Tek <Urun>(eleman.UrunId);

                        // Indexer += reads the key before writing and throws on a missing key, so
                        // each unit is first seeded with zero through YoksaEkle.
                        Uzantilar_String.YoksaEkle(jogap.CountBy_MainMeasure, udBu.OlcuBirimi, decimal.Zero);
                        Uzantilar_String.YoksaEkle(jogap.CountBy_SecondaryMeasure, eleman.ekOlcu_Id, decimal.Zero);

                        jogap.CountBy_MainMeasure[udBu.OlcuBirimi] += eleman.esasOlcu_SayisiToplam;
                        // The secondary count sums ekOlcu_Sayisi, not the base quantity, so the
                        // two count dictionaries are in different units.
                        jogap.CountBy_SecondaryMeasure[eleman.ekOlcu_Id] += eleman.ekOlcu_Sayisi;

                        // Grams for one base unit of the product. The row's weight is derived only
                        // from this and the base quantity.
                        decimal gramAgirlik = udBu.agramyGramda1esasyOlcegin;

                        // A product without a weight per base unit marks both its main and
                        // secondary unit as having no weight. Any such row makes the total weight
                        // unknown (null), even if other rows have weights.
                        if (gramAgirlik <= decimal.Zero)
                        {
                            jogap.hsMeauseresWithoutWeight.Add(udBu.OlcuBirimi);
                            jogap.hsMeauseresWithoutWeight.Add(eleman.ekOlcu_Id);
                            // Counts for this row were already added above. Only the weight
                            // dictionaries and the total are skipped.
                            continue;
                        }

                        // Weight is the base-unit quantity times grams per base unit. For example,
                        // 3 units at 250 g gives 750 g. The same grams are added under both the
                        // main and the secondary unit.
                        decimal _jemWeightOfItems = eleman.esasOlcu_SayisiToplam * gramAgirlik;

                        // Accumulates into the nullable total, which is still non-null here
                        // because it is reset to null only after the loop.
                        jogap.TotalWeightInGrams += _jemWeightOfItems;

                        // Weight keys are seeded separately from count keys, because a unit can
                        // have counts without any weight entry.
                        Uzantilar_String.YoksaEkle(jogap.WeightBy_MainMeasure, udBu.OlcuBirimi, decimal.Zero);
                        Uzantilar_String.YoksaEkle(jogap.WeightBy_SecondaryMeasure, eleman.ekOlcu_Id, decimal.Zero);

                        jogap.WeightBy_MainMeasure[udBu.OlcuBirimi] += _jemWeightOfItems;
                        jogap.WeightBy_SecondaryMeasure[eleman.ekOlcu_Id] += _jemWeightOfItems;

                    } //end of Item loop

                    // The text is built before the total is set to null, but the per-unit weights
                    // were already kept out for weightless units, so nothing mixes.
                    jogap.sluj_countBy_MainMeasure = fnMesajHaliOlcuBazliToplamlarin(jogap, isMainMeasure: true, doAddWeightInfo: true).BirlestirToString(OrtElz.NEWLINE);
                    // The _noWeight variant reads the same dictionaries and only drops the
                    // bracketed weight part from each line.
                    jogap.sluj_countBy_MainMeasure_noWeight = fnMesajHaliOlcuBazliToplamlarin(jogap, isMainMeasure: true, doAddWeightInfo: false).BirlestirToString(OrtElz.NEWLINE);

                    jogap.sluj_countBy_SecondaryMeasure = fnMesajHaliOlcuBazliToplamlarin(jogap, isMainMeasure: false, doAddWeightInfo: true).BirlestirToString(OrtElz.NEWLINE);
                    jogap.sluj_countBy_SecondaryMeasure_noWeight = fnMesajHaliOlcuBazliToplamlarin(jogap, isMainMeasure: false, doAddWeightInfo: false).BirlestirToString(OrtElz.NEWLINE);

                    // An entry from either the main or the secondary unit is enough to make the
                    // whole total unknown.
                    if (jogap.hsMeauseresWithoutWeight.isVarElemanBunda())
                    {
                        jogap.TotalWeightInGrams = null;
                    }
                    // toMaxWeightStrng receives null in the unknown case, so the text matches the
                    // state of TotalWeightInGrams.
                    jogap.sluj_totalWeight = klYazi.toMaxWeightStrng(jogap.TotalWeightInGrams);
                }
                catch (Exception ex)
                {
                    // Any exception sets the weight to unknown and is passed to
                    // HataBelirsiz.fnMesajEkle instead of being rethrown. Texts not yet built keep
                    // their initial OrtElz.BOSH.
                    jogap.TotalWeightInGrams = null;
                    HataBelirsiz.fnMesajEkle(ex);
                }
                return jogap;
            }
            /// <summary>
            /// Builds one text line per unit key of the chosen count dictionary. Each line is the
            /// count formatted with FormatlaGenel and passed through klYazi.Anx_SPC, followed by
            /// the unit name from Kesh. When doAddWeightInfo is set, it then adds TAB, EQUAL, TAB
            /// and the weight text wrapped by inProbel and inSqBrackets. It must run after the loop
            /// in fnCalculate, since it dereferences all the dictionaries and the set.
            /// </summary>
            private static List<string> fnMesajHaliOlcuBazliToplamlarin(CekIcin_Fatura_WeightAndCount netije, bool isMainMeasure, bool doAddWeightInfo)
            {
                // Starts from the main-unit dictionaries and switches both of them to the
                // secondary ones when isMainMeasure is false. The set of weightless units is
                // shared by both cases.
                Dictionary<string, decimal> dicToplamsOlcuBazli = netije.CountBy_MainMeasure;
                Dictionary<string, decimal> dicAgirlikOlcuBazli = netije.WeightBy_MainMeasure;
                HashSet<string> noWeightHs = netije.hsMeauseresWithoutWeight;
                if (!isMainMeasure)
                {
                    dicToplamsOlcuBazli = netije.CountBy_SecondaryMeasure;
                    dicAgirlikOlcuBazli = netije.WeightBy_SecondaryMeasure;
                }

                // Units are ordered with the cache's unit sort, so output order does not depend on
                // insertion order.
                return Kesh._Sirala(dicToplamsOlcuBazli.Keys, neAraniyor.OlcuBirimi).Select(measure =>
                {
                    // Every key here exists in the count dictionary, because the lines are built
                    // from that dictionary's own keys.
                    string jogap = klYazi.Anx_SPC(dicToplamsOlcuBazli[measure].FormatlaGenel()) + Kesh.Get._iSlujAdi<Olcu_Birimi>(measure);

                    if (!doAddWeightInfo)
                    {
                        return jogap;
                    }
                    // Left null when the unit had a weightless row or has no weight entry, which
                    // makes toMaxWeightStrng print its unknown form.
                    decimal? miktarWeight = null;
                    // A unit that had any weightless row shows an unknown weight, even if other
                    // rows of that unit had a weight.
                    if (!noWeightHs.Contains(measure) && dicAgirlikOlcuBazli.ContainsKey(measure))
                    {
                        miktarWeight = dicAgirlikOlcuBazli[measure];
                    }
                    return jogap + OrtElz.TAB + OrtElz.EQUAL + OrtElz.TAB + OrtElz.inSqBrackets(klYazi.toMaxWeightStrng(miktarWeight).inProbel());

                }).ToList();
            }

            /// <summary>
            /// Weight text for a single row. Unlike the collection overloads, it reads the product
            /// through kalem.slujUrunBu rather than Kesh and does not skip non-positive quantities.
            /// For example, 4 base units at 125 g per unit gives 500 g.
            /// </summary>
            public static string fnCalculate(FaturaKalemi kalem)
            {
                decimal? agirlikHesap = null;
                if (kalem.slujUrunBu.agramyGramda1esasyOlcegin > decimal.Zero)
                {
                    // Gives null (unknown) when the product has no positive weight per base unit.
                    agirlikHesap = decimal.Zero + kalem.slujUrunBu.agramyGramda1esasyOlcegin * kalem.esasOlc_SayisiToplam;
                }
                return klYazi.toMaxWeightStrng(agirlikHesap);
            }
        }
        /// <summary>
        /// Precomputed values for printing one invoice. The constructor is private, so fnHesapla is
        /// the only way to build one. Money fields start at zero and CountAndWeights starts at null
        /// until fnHesapla sets it.
        /// </summary>
        public class CekIcin_Fatura
        {
            /// <summary>
            /// Filled only on the footer path of fnHesapla. It stays zero for cash-paid invoices,
            /// when the footer flag is off and for merged invoices.
            /// </summary>
            public decimal MustDurumu_FaturadanOnce { get; private set; }

            /// <summary>
            /// Result of fnVerDurumu for the chosen book. It stays zero when the report call fails,
            /// returns no data, or the invoice's customer is unaffected.
            /// </summary>
            public decimal MustDurumu_Son { get; private set; }

            /// <summary>
            /// Set only for part-payment invoices whose nakitYaParcaOdeme is present, and only on
            /// the footer path.
            /// </summary>
            public decimal ParcaOdeme { get; private set; }

            /// <summary>
            /// Non-zero only in the standalone build with the template flag on, and only on the
            /// footer path.
            /// </summary>
            public decimal WagtyGecenToleg { get; private set; }

            /// <summary>
            /// List-price total of the non-promo rows converted into the invoice book's currency.
            /// It is set only for CIKAN_SATILAN invoices that pass the customer check.
            /// </summary>
            public decimal Total_WithoutDiscount { get; private set; }

            /// <summary>
            /// List total minus invoice total, rounded to 4 places. It is positive for a discount,
            /// negative for a mark-up, and forced to zero when the difference is under 0.1.
            /// </summary>
            public decimal Discount_Total { get; private set; }



            /// <summary>
            /// Chosen from the invoice type in the constructor. fnHesapla branches on it from the
            /// start, and the formatters read it again.
            /// </summary>
            public descFatura desc { get; private set; }

            /// <summary>
            /// The invoice passed to fnHesapla. For merged lists this is the result of
            /// fnToSingleFatura.
            /// </summary>
            public Fatura buFat { get; private set; }

            public CekIcin_Fatura_WeightAndCount CountAndWeights { get; private set; }

            /// <summary>
            /// Distinct product ids of all rows, sorted with Kesh._Sirala. Printer routing walks
            /// this order.
            /// </summary>
            public List<string> sluj_uniqUruns { get; private set; }

            /// <summary>
            /// Keys are the results of DerinKopyaJson on each printer's sluj_ForDml. Values are the
            /// product ids routed to that printer, in sluj_uniqUruns order.
            /// </summary>
            public Dictionary<Ayar_ReceiptPrinter, List<string>> sluj_dic_printerin_urunleri { get; private set; }

            /// <summary>
            /// Only meaningful after fnHesapla, which fills the printer map through
            /// _CalculateUniqAndPrintersUruns.
            /// </summary>
            public bool sluj_isGidebilirMutfagaZakazlar
            {
                get
                {
                    // Kitchen orders only go out for outgoing sales with at least one routed
                    // product.
                    return desc.FaturaTipi == enFatTipi.CIKAN_SATILAN && sluj_dic_printerin_urunleri.isVarElemanBunda();
                }
            }
            /// <summary>
            /// Pairs of book id and value, filled only when the terminal has more than one
            /// permitted book. Books whose value is zero are not added.
            /// </summary>
            public List<Ikili<string, decimal>> lstSonDurumsDefterBazli { get; private set; }
            /// <summary>
            /// Sets the invoice and its description and zeroes the money fields. The description is
            /// ready before any fnHesapla step that branches on it.
            /// </summary>
            private CekIcin_Fatura(Fatura fatBu)
            {
                buFat = fatBu;
                MustDurumu_FaturadanOnce = decimal.Zero;
                ParcaOdeme = decimal.Zero;
                Total_WithoutDiscount = decimal.Zero;
                Discount_Total = decimal.Zero;
                WagtyGecenToleg = decimal.Zero;
                desc = GiveDescription.fnDescFat(buFat.Tipi);

                MustDurumu_Son = decimal.Zero;

                CountAndWeights = null;

                lstSonDurumsDefterBazli = new List<Ikili<string, decimal>>();
            }
            /// <summary>
            /// Turns Discount_Total into a signed percentage text. The absolute discount and
            /// Total_WithoutDiscount go to YrdStrFormat.fnToPercentage. If that gives, say, 10 for
            /// a positive discount, the result is toSlujDiscount(10, subtract). A zero discount
            /// returns OrtElz.BOSH without calling it.
            /// </summary>
            public string fnGetRealDicsountPercentage()
            {
                string jogap = OrtElz.BOSH;

                if (Discount_Total != decimal.Zero)
                {
                    decimal realDiscount = YrdStrFormat.fnToPercentage(Math.Abs(Discount_Total), Total_WithoutDiscount);
                    // Percentages under 0.1 return an empty string, so a negligible discount shows
                    // nothing. The sign of Discount_Total picks subtract (discount) or add
                    // (mark-up).
                    if (realDiscount >= (0.1M))
                    {
                        if (Discount_Total > decimal.Zero)
                        {
                            jogap = Is3.Islemler.Isl_Fatura.toSlujDiscount(realDiscount, enAddSubtract.subtract.Degeri());
                        }
                        else
                        {
                            jogap = Is3.Islemler.Isl_Fatura.toSlujDiscount(realDiscount, enAddSubtract.add.Degeri());
                        }
                    }
                }

                return jogap;
            }


            /// <summary>
            /// Fills a CekIcin_Fatura in a fixed order: printer routing and weights, then the
            /// customer check, then balances, then the footer values, then the discount figures.
            /// The customer check can return early, so everything after it stays zero for invoices
            /// that do not affect a customer. The balance report is awaited, which makes the method
            /// asynchronous.
            /// </summary>
            public static async Task<CekIcin_Fatura> fnHesapla(Fatura fatBu, bool doCalculateFooterWagtyGecenToleg = true)
            {
                CekIcin_Fatura jogap = new CekIcin_Fatura(fatBu);

                // Read once and used both to pick the book for the balance and to build the
                // per-book breakdown.
                List<string> lst_defters_izinli = Terminal.sluj_lst_izinli_hesaplar();

                // Routing and weights come before the early return, so kitchen orders and weight
                // lines work even for invoices with no customer effect.
                _CalculateUniqAndPrintersUruns(jogap, fatBu);
                jogap.CountAndWeights = CekIcin_Fatura_WeightAndCount.fnCalculate(fatBu.lstKalems);

                // Invoices without a customer description, or whose customer is unaffected, return
                // here. Balances, footer values, Total_WithoutDiscount and Discount_Total all stay
                // zero.
                if (jogap.desc.musteri == null || jogap.desc.musteri.NasilEtkileniyor == enEtki.NoChange)
                {
                    return jogap;
                }
                
                string id_defter = fatBu.id_defter;
                // When the setting asks for totals across all books and the terminal may see more
                // than one, the balance is read with OrtElz.CouchNoId instead of the invoice's own
                // book.
                if (Kesh.AyarBu.isPrintdeExceldeFatKasaMustDurumuDefterlerinToplami && lst_defters_izinli.isVarElemanBunda() && lst_defters_izinli.Count > 1)
                {
                    id_defter = OrtElz.CouchNoId;
                }
                // The report is always computed for id_must1. The book choice made above applies
                // only when a value is read from the report.
                _IslemSonucu isRprMustDrmC = await Islemler.Raporlar._rprMust_DurumForKartocka.fnHesapla(jogap.buFat.id_must1);

                if (isRprMustDrmC.IsSuccess)
                {
                    // fnGetTag may give null, so both the tag and its mustDurumu_Hepsi are checked
                    // before anything is read.
                    Islemler.Raporlar._rprMust_DurumForKartocka msDurum = isRprMustDrmC.fnGetTag<Islemler.Raporlar._rprMust_DurumForKartocka>();

                    if (msDurum != null && msDurum.mustDurumu_Hepsi != null)
                    {
                        // id_defter is either the invoice's book or OrtElz.CouchNoId, depending on
                        // the setting check above.
                        jogap.MustDurumu_Son = msDurum.mustDurumu_Hepsi.fnVerDurumu(id_defter);

                        // The per-book breakdown is kept only when more than one book is
                        // permitted, and books with a zero balance are skipped.
                        if (lst_defters_izinli.isVarElemanBunda() && lst_defters_izinli.Count > 1)
                        {
                            foreach (string defter in lst_defters_izinli)
                            {
                                decimal durmBu = msDurum.mustDurumu_Hepsi.fnVerDurumu(defter);
                                if (durmBu != decimal.Zero)
                                {
                                    jogap.lstSonDurumsDefterBazli.Add(new Ikili<string, decimal>(defter, durmBu));
                                }
                            }
                        }
                    }
                }
                
                // The merged-invoice overload passes false here, so merged receipts never get
                // before-balance, part payment or overdue amounts.
                if (doCalculateFooterWagtyGecenToleg)
                {
                    // Runs only for invoice types that can be paid in cash and are not paid with
                    // Nakit. Cash-paid invoices keep the before-balance at zero.
                    if (jogap.desc.isNakitOdenebilir && jogap.buFat.odemeTipi != enFatTipi_Odemenin.Nakit.Degeri())
                    {
                        if (jogap.buFat.odemeTipi == enFatTipi_Odemenin.Parca.Degeri())
                        {
                            if (jogap.buFat.nakitYaParcaOdeme != null)
                            {
                                jogap.ParcaOdeme = jogap.buFat.nakitYaParcaOdeme.Miktari;
                            }
                        }

                        if (OrtElz.isStandaloneVersion)
                        {
                            if (Kesh.AyarBu.mustSablonCekIcin.isAktif_fatura_Satisda_VeresiyeParcaOdeme_WagtyGecenToleg)
                            {
                                // Uses the same id_defter as the balance, so with the all-books
                                // setting the overdue amount is also computed with
                                // OrtElz.CouchNoId.
                                jogap.WagtyGecenToleg = Islemler.Isl_Kontr.fnWagtyGecenToleginMukdary(jogap.buFat.id_must1, jogap.buFat.Tarihi, id_defter);
                            }
                        }

                        // Reconstructs the balance before this invoice from the balance after it.
                        // For example, a final balance of 500 with an invoice total of 200 and a
                        // part payment of 50 gives 500 + 200 - 50 = 650. MustDurumu_Son must be
                        // filled before this line, or the result is based on zero.
                        jogap.MustDurumu_FaturadanOnce = jogap.MustDurumu_Son + jogap.buFat.ToplamPara - jogap.ParcaOdeme;
                    }
                }

                // Discount figures are computed only for outgoing sales, so the discount section
                // of fnFat2strlst is skipped for every other type.
                if (jogap.desc.FaturaTipi == enFatTipi.CIKAN_SATILAN)
                {
                    // The total is rounded to 4 places before it is converted from the base
                    // currency into the book's currency. This keeps tiny products from creating a
                    // phantom discount.
                    decimal totalForAlliNonPromo = fatBu.lstKalems.Where(bir => bir.IsPromo == false).Sum(bir => bir.kart_urun_satish_fiyati * bir.esasOlc_SayisiToplam).Rndp(4);
                    // Converted with fromDovuzAna using the invoice's book before it is compared
                    // with ToplamPara, which is in the book's currency.
                    jogap.Total_WithoutDiscount = totalForAlliNonPromo.fromDovuzAna(fatBu.id_defter);

                    // Discount is the list-price total of non-promo lines minus the invoice total.
                    // A positive value is a discount and a negative value means the sale was above
                    // list price. Differences under 0.1 in either direction are treated as
                    // rounding and zeroed.
                    if (jogap.Total_WithoutDiscount != jogap.buFat.ToplamPara)
                    {
                        // For example, a list total of 105 against an invoice total of 100 gives a
                        // discount of 5. A list total of 100.05 gives 0.05, which the check below
                        // resets to zero.
                        jogap.Discount_Total = (jogap.Total_WithoutDiscount - jogap.buFat.ToplamPara).Rndp(4);
                        if (Math.Abs(jogap.Discount_Total) < (0.1M))
                        {
                            jogap.Discount_Total = decimal.Zero;
                        }
                    }
                }

                return jogap;

            }

            /// <summary>
            /// Merges several invoices into one for printing. The list must hold at least one
            /// invoice, because Last() throws on an empty list. When tryToJoinRows is false, the
            /// row objects of the source invoices go into the new collections as they are. When it
            /// is true, _fnGruplaKalemleri builds merged rows instead.
            /// </summary>
            public static Fatura fnToSingleFatura(List<Fatura> listeFatlar, bool tryToJoinRows)
            {
                // A single invoice is returned as is, without the copy and without rebuilding its
                // rows.
                if (listeFatlar.Count == 1)
                {
                    return listeFatlar[0];
                }

                // The merged invoice starts as a deep copy of the last invoice, so its header
                // fields come from that one. Only the item lists are rebuilt from all the
                // invoices.
                Fatura newFat = listeFatlar.Last().DerinKopyaJson();

                List<FaturaKalemi> lstNormaller = new List<FaturaKalemi>();
                List<FaturaKalemi> lstPromolar = new List<FaturaKalemi>();

                // Rows are collected invoice by invoice, in row order, and split into normal and
                // promo lists by IsPromo, so each kind keeps its source order.
                foreach (Fatura fatBir in listeFatlar)
                {
                    foreach (FaturaKalemi klm1 in fatBir.lstKalems)
                    {
                        if (klm1.IsPromo)
                        {
                            lstPromolar.Add(klm1);
                        }
                        else
                        {
                            lstNormaller.Add(klm1);
                        }
                    }
                }

                if (tryToJoinRows)
                {
                    // Normal and promo rows are grouped separately, so a promo row never merges
                    // into a normal row of the same product.
                    newFat.sluj_kalems_normal = new System.Collections.ObjectModel.ObservableCollection<FaturaKalemi>(_fnGruplaKalemleri(lstNormaller));
                    newFat.sluj_kalems_promo = new System.Collections.ObjectModel.ObservableCollection<FaturaKalemi>(_fnGruplaKalemleri(lstPromolar));
                }
                else
                {
                    newFat.sluj_kalems_normal = new System.Collections.ObjectModel.ObservableCollection<FaturaKalemi>(lstNormaller);
                    newFat.sluj_kalems_promo = new System.Collections.ObjectModel.ObservableCollection<FaturaKalemi>(lstPromolar);
                }

                // The rebuilt invoice goes through clsCalcZarf.fnMake_invoiceForInsert, and its
                // result is what callers receive.
                return clsCalcZarf.fnMake_invoiceForInsert(newFat);

            }


            /// <summary>
            /// Merges the invoices and then runs the single-invoice calculation on the merged copy.
            /// </summary>
            public static async Task<CekIcin_Fatura> fnHesapla(List<Fatura> listeFatlar, bool tryToJoinRows)
            {
                // Footer balances are skipped for merged invoices. The merged copy has no single
                // payment or balance position to report.
                return await fnHesapla(fnToSingleFatura(listeFatlar, tryToJoinRows), doCalculateFooterWagtyGecenToleg: false);
            }

            /// <summary>
            /// Collapses matching rows into one row per group. For example, rows of one product at
            /// price 10 with quantities 2 and 3, plus one at price 12 with quantity 1, become two
            /// rows. The first price-10 row gets sluj_Fn_EsasOlceGoreSayi_ADD(3), and the price-12
            /// row stays as it is. GroupBy keeps groups in order of first appearance, so the output
            /// follows the input order of first rows.
            /// </summary>
            private static List<FaturaKalemi> _fnGruplaKalemleri(List<FaturaKalemi> gelenListe)
            {
                List<FaturaKalemi> jogap = new List<FaturaKalemi>();

                if (gelenListe.isVarElemanBunda())
                {

                    // Works on a deep copy, so adding quantities into the first row of each group
                    // never changes the caller's items.
                    foreach (var grpByKoda in gelenListe.DerinKopyaJson().GroupBy(bir => bir.Id_Urun))
                    {
                        // Rows merge only when product, unit ratio, discount and unit price all
                        // match. The first row of each group absorbs the base-unit quantities of
                        // the rest, which are then dropped.
                        foreach (var grpByAtilyeKena in grpByKoda.GroupBy(bir => new { trze = bir.ekOlcu_TemeleOrani, isk = bir.iskonto, fiy = bir.esasOlc_FiyatBiri }))
                        {
                            // Materialized so that the first element can be kept and the rest read
                            // by index.
                            List<FaturaKalemi> lstSoanky = grpByAtilyeKena.ToList();
                            FaturaKalemi ilkisi = lstSoanky[0];
                            jogap.Add(ilkisi);
                            if (lstSoanky.Count > 1)
                            {
                                for (int i = 1; i < lstSoanky.Count; i++)
                                {
                                    ilkisi.sluj_Fn_EsasOlceGoreSayi_ADD(lstSoanky[i].esasOlc_SayisiToplam);
                                }
                            }

                        }
                    }
                }
                return jogap;
            }
            /// <summary>
            /// Sets sluj_uniqUruns and builds the printer-to-products map. Products are first
            /// grouped under the printer id string, so many products on one printer give a single
            /// map entry.
            /// </summary>
            private static void _CalculateUniqAndPrintersUruns(CekIcin_Fatura jogap, Fatura fatBu)
            {
                jogap.sluj_uniqUruns = Kesh._Sirala(fatBu.lstKalems.Select(bir => bir.Id_Urun).Distinct(), neAraniyor.Urun);
                jogap.sluj_dic_printerin_urunleri = new Dictionary<Ayar_ReceiptPrinter, List<string>>();
                Dictionary<string, List<string>> dic_printers_ids_urunids = new Dictionary<string, List<string>>();
                foreach (string idBir in jogap.sluj_uniqUruns)
                {
                    // A product is routed only when its printer id is set, exists in the cache and
                    // is a real printer. Others are left out of kitchen routing.
                    string printerId = Kesh.Get.Tek<Urun>(idBir).printerToSendOrder;
                    if (printerId._isSlujOrNoId() == false && Kesh.Get.IsYok<UmumyPrinter>(printerId) == false && Kesh.Get.Tek<UmumyPrinter>(printerId).sluj_ForDml.IsRealPrinter)
                    {
                        dic_printers_ids_urunids.YoksaEkle(printerId);
                        dic_printers_ids_urunids[printerId].Add(idBir);
                    }
                }
                foreach (var grp in dic_printers_ids_urunids)
                {
                    // Keys are deep copies of the printer settings, so two entries for different
                    // ids are never the same key even if their settings are equal.
                    jogap.sluj_dic_printerin_urunleri.Add(Kesh.Get.Tek<UmumyPrinter>(grp.Key).sluj_ForDml.DerinKopyaJson(), grp.Value);
                }
            }
        }
        /// <summary>
        /// Precomputed values for printing one cash operation. Only fnHesapla creates it. The
        /// decimal balances default to zero, and the nullable ones stay null unless fnHesapla sets
        /// them.
        /// </summary>
        public class CekIcin_Makbuz
        {
            public descKasaIslemi desc { get; private set; }


            /// <summary>
            /// Result of fnVerDurumu for id_must1 in the chosen book. It stays zero when the report
            /// fails or returns no data.
            /// </summary>
            public decimal sonDurumu { get; private set; }



            /// <summary>
            /// Same reading for id_must2. It is filled only when the description's musteriYe has an
            /// effect.
            /// </summary>
            public decimal sonDurumu_musteriYE { get; private set; }


            /// <summary>
            /// Null unless musteriDen's effect is Add or Subtract. The formatters print the
            /// before-balance line only when it is set.
            /// </summary>
            public decimal? oncekiDurumu { get; private set; }


            /// <summary>
            /// Null unless set in the standalone build for giren_Tolegden operations. The
            /// formatters print the overdue line only when it has a value.
            /// </summary>
            public decimal? wagtyGecenToleg { get; private set; }


            /// <summary>
            /// The cash operation passed to fnHesapla.
            /// </summary>
            public KassaHerekedi buKasa { get; private set; }


            /// <summary>
            /// Stores only the operation. The description and all balances are set in fnHesapla.
            /// </summary>
            private CekIcin_Makbuz(KassaHerekedi kasaBu)
            {
                buKasa = kasaBu;
            }
            /// <summary>
            /// Fills a CekIcin_Makbuz. For example, a final balance of 300 and an amount of 100
            /// gives a before-balance of 200 when musteriDen is Add, and 400 when it is Subtract.
            /// Both customers are read with the same id_defter, taken from id_defter1 or replaced
            /// by OrtElz.CouchNoId.
            /// </summary>
            public static async Task<CekIcin_Makbuz> fnHesapla(KassaHerekedi kasaBu)
            {
                CekIcin_Makbuz jogap = new CekIcin_Makbuz(kasaBu);
                jogap.desc = GiveDescription.fnDescKasa(kasaBu.Tipi);
                jogap.buKasa = kasaBu;

                // Operation types that cannot be created return with only desc and buKasa set, and
                // both formatters then produce an empty list for them.
                if (jogap.desc.IsOlusturulabilenTip)
                {
                    if (jogap.desc.musteriDen != null && jogap.desc.musteriDen.NasilEtkileniyor != enEtki.NoChange)
                    {
                        string id_defter = kasaBu.id_defter1;
                        // Unlike the invoice path, the all-books total is used here whenever the
                        // setting is on, whatever the number of permitted books.
                        if (Kesh.AyarBu.isPrintdeExceldeFatKasaMustDurumuDefterlerinToplami)
                        {
                            id_defter = OrtElz.CouchNoId;
                        }
                        // The report for the paying customer is requested before the second
                        // customer's, and the variable is reused for the second call.
                        _IslemSonucu isRprMustDrmC = await Islemler.Raporlar._rprMust_DurumForKartocka.fnHesapla(kasaBu.id_must1);

                        if (isRprMustDrmC.IsSuccess)
                        {
                            // DoIfNotNull assigns only when mustDurumu_Hepsi is present. Otherwise
                            // sonDurumu keeps zero, and the before-balance below is computed from
                            // zero.
                            isRprMustDrmC.fnGetTag<Islemler.Raporlar._rprMust_DurumForKartocka>().mustDurumu_Hepsi.DoIfNotNull(drm =>
                            {
                                jogap.sonDurumu = drm.fnVerDurumu(id_defter);
                            });
                        }

                        if (jogap.desc.musteriYe != null && jogap.desc.musteriYe.NasilEtkileniyor != enEtki.NoChange)
                        {
                            // A second report call for id_must2, made only when the receiving side
                            // is affected.
                            isRprMustDrmC = await Islemler.Raporlar._rprMust_DurumForKartocka.fnHesapla(kasaBu.id_must2);

                            if (isRprMustDrmC.IsSuccess)
                            {
                                isRprMustDrmC.fnGetTag<Islemler.Raporlar._rprMust_DurumForKartocka>().mustDurumu_Hepsi.DoIfNotNull(drm =>
                                {
                                    jogap.sonDurumu_musteriYE = drm.fnVerDurumu(id_defter);
                                });
                            }
                        }

                        if (jogap.desc.musteriDen.NasilEtkileniyor == enEtki.Add)
                        {
                            // The before-balance is undone from the final balance according to how
                            // this cash operation affects the paying customer. It stays null when
                            // the effect is neither Add nor Subtract.
                            jogap.oncekiDurumu = jogap.sonDurumu - kasaBu.Miktari;
                        }
                        if (jogap.desc.musteriDen.NasilEtkileniyor == enEtki.Subtract)
                        {
                            jogap.oncekiDurumu = jogap.sonDurumu + kasaBu.Miktari;
                        }


                        if (OrtElz.isStandaloneVersion)
                        {
                            // The overdue amount is computed only in the standalone build and only
                            // for incoming payments. Otherwise it stays null and its line is not
                            // printed.
                            if (kasaBu.Tipi == enKasIslTipi.giren_Tolegden.Degeri())
                            {
                                jogap.wagtyGecenToleg = Islemler.Isl_Kontr.fnWagtyGecenToleginMukdary(kasaBu.id_must1, kasaBu.Tarihi, id_defter);
                            }
                        }

                    }

                }
                return jogap;

            }
        }
        /// <summary>
        /// Applies SafeString before the emptiness test, then adds the text to the list only when
        /// isNotBoshOrMinus passes.
        /// </summary>
        private static void _ekleBilgiIfNotBoshOrMinus(this List<string> tbl, Ayar_ReceiptPrinter prnAyar, string bilgi)
        {
            bilgi = bilgi.SafeString();
            if (bilgi.isNotBoshOrMinus())
            {
                _ekleBilgi(tbl, prnAyar, bilgi);
            }
        }
        /// <summary>
        /// Resolves the enYazilar entry through klYazi.ToYazi and then follows the string path.
        /// </summary>
        private static void _ekleBilgi(this List<string> tbl, Ayar_ReceiptPrinter prnAyar, enYazilar bilgi)
        {
            _ekleBilgi(tbl, prnAyar, klYazi.ToYazi(bilgi));
        }
        /// <summary>
        /// Even when called directly, this list version drops text that fails isBoshOrMinus. Every
        /// stored line goes through CevirTmHarflere.
        /// </summary>
        private static void _ekleBilgi(this List<string> tbl, Ayar_ReceiptPrinter prnAyar, string bilgi)
        {
            if (bilgi.isBoshOrMinus())
            {
                return;
            }
            tbl.Add(prnAyar.CevirTmHarflere(bilgi));
        }
        /// <summary>
        /// Table counterpart of the list wrapper. It applies the same SafeString step and emptiness
        /// test before adding a row.
        /// </summary>
        private static void _ekleBilgiIfNotBoshOrMinus(this ConsoleStringTable tbl, Ayar_ReceiptPrinter prnAyar, string bilgi)
        {
            bilgi = bilgi.SafeString();
            if (bilgi.isNotBoshOrMinus())
            {
                _ekleBilgi(tbl, prnAyar, bilgi);
            }
        }
        /// <summary>
        /// Resolves the enYazilar entry with klYazi.ToYazi, as the list overload does.
        /// </summary>
        private static void _ekleBilgi(this ConsoleStringTable tbl, Ayar_ReceiptPrinter prnAyar, enYazilar bilgi)
        {
            _ekleBilgi(tbl, prnAyar, klYazi.ToYazi(bilgi));
        }
        /// <summary>
        /// Unlike the list version, this one does no emptiness check, so empty text still adds a
        /// table row.
        /// </summary>
        private static void _ekleBilgi(this ConsoleStringTable tbl, Ayar_ReceiptPrinter prnAyar, string bilgi)
        {
            tbl.AddRowData(prnAyar.CevirTmHarflere(bilgi));
        }
        /// <summary>
        /// Resolves the label text and defers to the string overload.
        /// </summary>
        private static string fnMiktarParaSatiri(enYazilar onEk, decimal miktarPara, string idDefter)
        {
            return fnMiktarParaSatiri(klYazi.ToYazi(onEk), miktarPara, idDefter);
        }
        /// <summary>
        /// Builds a label passed through klYazi.Anx_CLN, followed by the amount converted with
        /// ParayiTmParayaCevir for the book and wrapped by inStars.
        /// </summary>
        private static string fnMiktarParaSatiri(string onEk, decimal miktarPara, string idDefter)
        {
            return klYazi.Anx_CLN(onEk) + UzantilarOrtak.ParayiTmParayaCevir(miktarPara, idDefter).inStars();
        }

        /// <summary>
        /// SMS lines for a cash operation, with no width or margin handling. Apart from the
        /// template-free overdue line, it follows fnKasa2strlst's order but leaves out the
        /// telephone, cashier and customer blocks. The overdue line appears whenever a value is
        /// set, without the template check the printed version makes.
        /// </summary>
        public static List<string> fnKasa2strlst_forsms(CekIcin_Makbuz mkbz)
        {
            List<string> jogap = new List<string>();
            if (mkbz.desc.IsOlusturulabilenTip)
            {
                AyarUmum ayrU = Kesh.AyarBu.DerinKopyaJson();
                Ayar_ReceiptPrinter prnAyr = Ayar_ReceiptPrinter.fnAyarForSms();
                KassaHerekedi buKasa = mkbz.buKasa;


                _ekleBilgiIfNotBoshOrMinus(jogap, prnAyr, ayrU.sirketAdi);
                _ekleBilgiIfNotBoshOrMinus(jogap, prnAyr, ayrU.adres);

                _ekleBilgi(jogap, prnAyr, UzantilarOrtak.FormatlaTarihi_ReceiptIcin(mkbz.buKasa.Tarihi));

                // The header line depends on the operation type: giren_Tolegden and cikan_Tolege
                // get their own receipt titles, and any other type shows the generic label with
                // klYazi.KasaIslTipi.
                if (mkbz.buKasa.Tipi == enKasIslTipi.giren_Tolegden.Degeri())
                {
                    _ekleBilgi(jogap, prnAyr, enYazilar.receiptPrinter_tolegAlyndyKwitansiyasy);
                }
                else
                {
                    if (mkbz.buKasa.Tipi == enKasIslTipi.cikan_Tolege.Degeri())
                    {
                        _ekleBilgi(jogap, prnAyr, enYazilar.receiptPrinter_tolegBerildiKwitansiyasy);
                    }
                    else
                    {
                        _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.common_type_generally) + klYazi.KasaIslTipi(mkbz.buKasa.Tipi));
                    }
                }

                // The book line uses Kesh.From_To_Defter, which receives the whole cash operation.
                _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.common_bookSingular) + Kesh.From_To_Defter(mkbz.buKasa));


                if (mkbz.buKasa.Bellik.isNotBoshOrMinus())
                {
                    _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.common_noteSingular_generally) + mkbz.buKasa.Bellik.SafeString());
                }

                // Printed only when fnHesapla computed it, which needs musteriDen's effect to be
                // Add or Subtract.
                if (mkbz.oncekiDurumu != null)
                {
                    _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.receiptPrinter_onkiYagdagyy) + klYazi.toKAgDurumuYaziyla(mkbz.oncekiDurumu.Value, buKasa.id_defter1));
                }
                _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.receiptPrinter_pulSumma) + buKasa.Miktari.ParayiFormatla(buKasa.id_defter1));
                // Result lines are tied to each side's effect, so an operation with no effect on
                // either customer prints only the amount.
                if (mkbz.desc.musteriDen != null && mkbz.desc.musteriDen.NasilEtkileniyor != enEtki.NoChange)
                {
                    _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.common_result_generally) + klYazi.toKAgDurumuYaziyla(mkbz.sonDurumu, buKasa.id_defter1));
                }
                if (mkbz.desc.musteriYe != null && mkbz.desc.musteriYe.NasilEtkileniyor != enEtki.NoChange)
                {
                    _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.common_resultSecond) + klYazi.toKAgDurumuYaziyla(mkbz.sonDurumu_musteriYE, buKasa.id_defter1));
                }
                if (mkbz.wagtyGecenToleg != null)
                {
                    _ekleBilgi(jogap, prnAyr, fnMiktarParaSatiri(enYazilar.receiptPrinter_wagtyGecenToleg, mkbz.wagtyGecenToleg.Value, buKasa.id_defter1));
                }
            }
            return jogap;
        }

        /// <summary>
        /// SMS lines for an invoice. Only types in lstTipler_Cikan or lstTipler_Giren, or
        /// DEPOLARARASI, produce lines; any other type gives an empty list. No product rows are
        /// listed. For non-cash payable invoices the credit footer is always added, regardless of
        /// template flags, and it shows whatever fnHesapla stored, which is zero when the footer
        /// was skipped.
        /// </summary>
        public static List<string> fnFat2strlst_forsms(CekIcin_Fatura bilgiler)
        {
            List<string> jogap = new List<string>();
            if (Isl_Fatura.lstTipler_Cikan.Contains(bilgiler.buFat.Tipi) || Isl_Fatura.lstTipler_Giren.Contains(bilgiler.buFat.Tipi) || bilgiler.buFat.Tipi == enFatTipi.DEPOLARARASI.Degeri())
            {
                AyarUmum ayrU = Kesh.AyarBu.DerinKopyaJson();

                Ayar_ReceiptPrinter prnAyr = Ayar_ReceiptPrinter.fnAyarForSms();
                Fatura faticBu = bilgiler.buFat;

                _ekleBilgiIfNotBoshOrMinus(jogap, prnAyr, ayrU.sirketAdi);
                _ekleBilgiIfNotBoshOrMinus(jogap, prnAyr, ayrU.adres);

                _ekleBilgi(jogap, prnAyr, UzantilarOrtak.FormatlaTarihi_ReceiptIcin(bilgiler.buFat.Tarihi));

                // Invoice code followed by the type name in brackets on one line.
                _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.common_invoiceSingular_generally) + klYazi.Anx_SPC(bilgiler.buFat.KoduTxt) + OrtElz.inBrackets(klYazi.FatTipi(bilgiler.buFat.Tipi, false)));
                if (bilgiler.buFat.Tipi == enFatTipi.CIKAN_SATILAN.Degeri())
                {
                    // The payment type line is tied to CIKAN_SATILAN here, while the printed
                    // receipt ties it to the template and isNakitOdenebilir.
                    _ekleBilgi(jogap, prnAyr, OrtElz.YILDIZ + klYazi.FatOdemeTipi(bilgiler.buFat.odemeTipi) + OrtElz.YILDIZ);
                }


                _ekleBilgi(jogap, prnAyr, Kesh.Get.Tek<Kontragent>(bilgiler.buFat.id_must1).Adi.SafeString());
                // The book name comes from Kesh.Get._iSlujAdi, not from the permission-based
                // variant the printed receipt uses.
                _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.common_bookSingular) + Kesh.Get._iSlujAdi<Hesap>(bilgiler.buFat.id_defter).SafeString());
                if (bilgiler.buFat.Bellik.SafeString() != OrtElz.BOSH)
                {
                    _ekleBilgi(jogap, prnAyr, klYazi.Anx_CLN(enYazilar.common_noteSingular_generally) + bilgiler.buFat.Bellik.SafeString());
                }



                _ekleBilgi(jogap, prnAyr, fnMiktarParaSatiri(enYazilar.total_generally, faticBu.ToplamPara, faticBu.id_defter));



                if (bilgiler.desc.isNakitOdenebilir)
                {

                    if (bilgiler.buFat.odemeTipi == enFatTipi_Odemenin.Nakit.Degeri())
                    {

                        // Amount paid is the total plus gaytargy. For example, a total of 80 with
                        // gaytargy 20 prints 100 paid and a separate 20 line, and that line
                        // appears only when gaytargy is above zero.
                        decimal _dolyp = faticBu.ToplamPara + faticBu.gaytargy;
                        _ekleBilgi(jogap, prnAyr, fnMiktarParaSatiri(enYazilar.receiptPrinter_tolenenPul, _dolyp, faticBu.id_defter));
                        if (bilgiler.buFat.gaytargy > decimal.Zero)
                        {
                            _ekleBilgi(jogap, prnAyr, fnMiktarParaSatiri(enYazilar.UI_Frm_Fat_Gaytargy_Uzun, faticBu.gaytargy, faticBu.id_defter));
                        }
                    }
                    else
                    {
                        // The part-payment line appears only for Parca. Other non-cash types go
                        // straight to the balance lines.
                        if (faticBu.odemeTipi == enFatTipi_Odemenin.Parca.Degeri())
                        {
                            _ekleBilgi(jogap, prnAyr, fnMiktarParaSatiri(enYazilar.receiptPrinter_bolekToleg, bilgiler.ParcaOdeme, faticBu.id_defter));
                        }
                        _ekleBilgi(jogap, prnAyr, klYazi.Anx_SPC(enYazilar.receiptPrinter_onkiYagdagyy) + klYazi.toKAgDurumuYaziyla(bilgiler.MustDurumu_FaturadanOnce, faticBu.id_defter));
                        _ekleBilgi(jogap, prnAyr, klYazi.Anx_SPC(enYazilar.common_result_generally) + klYazi.toKAgDurumuYaziyla(bilgiler.MustDurumu_Son, faticBu.id_defter));
                        _ekleBilgi(jogap, prnAyr, fnMiktarParaSatiri(enYazilar.receiptPrinter_wagtyGecenToleg, bilgiler.WagtyGecenToleg, faticBu.id_defter));
                    }
                }
            }
            return jogap;
        }
        /// <summary>
        /// Printed receipt for a cash operation: one column of rows, exported with DIKCYZYK
        /// separators. For example, a width of 32 with a margin of 2 builds a 30-wide table and
        /// prefixes every exported line with two underscores. A margin of 0, or one at or above the
        /// full width, is ignored.
        /// </summary>
        public static List<string> fnKasa2strlst(CekIcin_Makbuz mkbz, Ayar_ReceiptPrinter _ayarOfPrinter)
        {
            if (!mkbz.desc.IsOlusturulabilenTip)
            {
                return new List<string>();
            }

            AyarUmum ayrU = Kesh.AyarBu.DerinKopyaJson();
            // Width and margin changes below are made on prnAyr, the value returned by
            // DerinKopyaJson, not on _ayarOfPrinter directly.
            Ayar_ReceiptPrinter prnAyr = _ayarOfPrinter.DerinKopyaJson();

            string soldan_bosh = OrtElz.BOSH;
            KassaHerekedi buKasa = mkbz.buKasa;
            SablonMustCekIcin sablon = ayrU.mustSablonCekIcin;

            // The left margin is applied only when it is positive and narrower than the full
            // width. The table width shrinks by the margin, and every exported line is prefixed
            // with that many underscores.
            if (prnAyr.cepdenBosHarpSany > 0 && prnAyr.cepdenBosHarpSany < prnAyr.inineHarpSany_Jemi)
            {
                prnAyr.inineHarpSany_Jemi -= prnAyr.cepdenBosHarpSany;
                soldan_bosh = new string('_', prnAyr.cepdenBosHarpSany);
            }

            // A single column, as wide as the printer width after the margin is taken off.
            ConsoleStringTable tbl = new ConsoleStringTable().AddColumn(prnAyr.inineHarpSany_Jemi);

            _ekleBilgiIfNotBoshOrMinus(tbl, prnAyr, ayrU.sirketAdi);
            _ekleBilgiIfNotBoshOrMinus(tbl, prnAyr, ayrU.adres);
            // Telephone appears on printed receipts but not on SMS text.
            _ekleBilgiIfNotBoshOrMinus(tbl, prnAyr, ayrU.telefon);

            _ekleBilgi(tbl, prnAyr, UzantilarOrtak.FormatlaTarihi_ReceiptIcin(mkbz.buKasa.Tarihi));

            if (mkbz.buKasa.Tipi == enKasIslTipi.giren_Tolegden.Degeri())
            {
                _ekleBilgi(tbl, prnAyr, enYazilar.receiptPrinter_tolegAlyndyKwitansiyasy);
            }
            else
            {
                if (mkbz.buKasa.Tipi == enKasIslTipi.cikan_Tolege.Degeri())
                {
                    _ekleBilgi(tbl, prnAyr, enYazilar.receiptPrinter_tolegBerildiKwitansiyasy);
                }
                else
                {
                    _ekleBilgi(tbl, prnAyr, klYazi.Anx_CLN(enYazilar.common_type_generally) + klYazi.KasaIslTipi(mkbz.buKasa.Tipi));
                }
            }

            _ekleBilgi(tbl, prnAyr, klYazi.Anx_CLN(enYazilar.common_bookSingular) + Kesh.From_To_Defter(mkbz.buKasa));

            if (mkbz.buKasa.Bellik.isNotBoshOrMinus())
            {
                _ekleBilgi(tbl, prnAyr, klYazi.Anx_CLN(enYazilar.common_noteSingular_generally) + mkbz.buKasa.Bellik.SafeString());
            }

            // The cashier label is padded to 12 characters before Anx_CLN, then followed by the
            // terminal name.
            if (sablon.isAktif_kasa_terminal)
            {
                _ekleBilgi(tbl, prnAyr, klYazi.Anx_CLN(klYazi.ToYazi(enYazilar.common_cashier_generally).PadRight(12)) + OrtElz.terminalCur.Adi);
            }


            // The customer block is printed whenever musteriDen exists, even when its effect is
            // NoChange, and is closed by a separator row of OrtElz.MINUS's first character.
            if (mkbz.desc.musteriDen != null)
            {
                _fnMustCevir(mkbz.buKasa.id_must1).ForEach(tek => { _ekleBilgi(tbl, prnAyr, tek); });
                tbl.AddSpecialRowData(OrtElz.MINUS.First());
            }

            if (mkbz.desc.musteriYe != null)
            {
                // The second customer block starts with a MINUS plus BUYUKTUR line and ends with
                // the same separator row.
                _ekleBilgi(tbl, prnAyr, OrtElz.MINUS + OrtElz.BUYUKTUR);
                _fnMustCevir(mkbz.buKasa.id_must2).ForEach(tek => _ekleBilgi(tbl, prnAyr, tek));
                tbl.AddSpecialRowData(OrtElz.MINUS.First());
            }

            if (mkbz.oncekiDurumu != null)
            {
                _ekleBilgi(tbl, prnAyr, klYazi.Anx_CLN(enYazilar.receiptPrinter_onkiYagdagyy) + klYazi.toKAgDurumuYaziyla(mkbz.oncekiDurumu.Value, buKasa.id_defter1));
            }
            _ekleBilgi(tbl, prnAyr, klYazi.Anx_CLN(enYazilar.receiptPrinter_pulSumma) + buKasa.Miktari.ParayiFormatla(buKasa.id_defter1));
            if (mkbz.desc.musteriDen != null && mkbz.desc.musteriDen.NasilEtkileniyor != enEtki.NoChange)
            {
                _ekleBilgi(tbl, prnAyr, klYazi.Anx_CLN(enYazilar.common_result_generally) + klYazi.toKAgDurumuYaziyla(mkbz.sonDurumu, buKasa.id_defter1));
            }

            if (mkbz.desc.musteriYe != null && mkbz.desc.musteriYe.NasilEtkileniyor != enEtki.NoChange)
            {
                _ekleBilgi(tbl, prnAyr, klYazi.Anx_CLN(enYazilar.common_resultSecond) + klYazi.toKAgDurumuYaziyla(mkbz.sonDurumu_musteriYE, buKasa.id_defter1));
            }

            // Needs both the template flag and a computed value, so outside the standalone build
            // the overdue line never appears.
            if (sablon.isAktif_kasa_wagtyGecenToleg)
            {
                if (mkbz.wagtyGecenToleg != null)
                {
                    _ekleBilgi(tbl, prnAyr, fnMiktarParaSatiri(enYazilar.receiptPrinter_wagtyGecenToleg, mkbz.wagtyGecenToleg.Value, buKasa.id_defter1));
                }
            }

            // Without a margin the table is returned as exported. Otherwise every line gets the
            // underscore prefix.
            if (soldan_bosh == OrtElz.BOSH)
            {
                return tbl.ExportTable(OrtElz.DIKCYZYK.inProbel());
            }

            return tbl.ExportTable(OrtElz.DIKCYZYK.inProbel()).Select(bir => soldan_bosh + bir).ToList();
        }
        /// <summary>
        /// Printed receipt for an invoice, built as three tables exported in order: a centered
        /// header, a two-column product table filled by _isle_urunleri, and a one-column footer. A
        /// non-empty lstMutfakSadeceBuUrunlerIcinReceipt turns it into a kitchen receipt: only
        /// those products are listed, and the company lines, copy marker and payment footer are
        /// left out. isBirdenSonrakiKopya adds the copy marker when the template allows it.
        /// </summary>
        public static List<string> fnFat2strlst(CekIcin_Fatura bilgiler, Ayar_ReceiptPrinter _ayarOfPrinter, bool isBirdenSonrakiKopya, List<string> lstMutfakSadeceBuUrunlerIcinReceipt = null)
        {

            // Same type filter as the SMS version. Other invoice types give an empty list.
            if (!(Isl_Fatura.lstTipler_Cikan.Contains(bilgiler.buFat.Tipi) || Isl_Fatura.lstTipler_Giren.Contains(bilgiler.buFat.Tipi) || bilgiler.buFat.Tipi == enFatTipi.DEPOLARARASI.Degeri()))
            {
                return new List<string>();
            }

            AyarUmum ayrU = Kesh.AyarBu.DerinKopyaJson();
            SablonMustCekIcin sablon = ayrU.mustSablonCekIcin;

            Ayar_ReceiptPrinter prnAyr = _ayarOfPrinter.DerinKopyaJson();

            string soldan_bosh = OrtElz.BOSH;
            Fatura faticBu = bilgiler.buFat;

            if (prnAyr.cepdenBosHarpSany > 0 && prnAyr.cepdenBosHarpSany < prnAyr.inineHarpSany_Jemi)
            {
                prnAyr.inineHarpSany_Jemi -= prnAyr.cepdenBosHarpSany;
                soldan_bosh = new string('_', prnAyr.cepdenBosHarpSany);
            }

            // Width after any margin was taken off. The header and footer tables both use it, and
            // _isle_urunleri reads the same prnAyr width.
            int tablisaTogitimi = prnAyr.inineHarpSany_Jemi;

            // Only the header table centers its rows.
            ConsoleStringTable tbl_ust = new ConsoleStringTable().AddColumn(tablisaTogitimi, OrtElz.BOSH, HAlign.Center); ;

            // Created without columns, since _isle_urunleri adds them, so it must run before this
            // table is exported.
            ConsoleStringTable tbl_orta = new ConsoleStringTable();

            ConsoleStringTable tbl_alt = new ConsoleStringTable().AddColumn(tablisaTogitimi);

            // Kitchen receipts, which list only the given products, leave out the company header,
            // the copy marker and the payment footer. They always show the invoice code.
            if (lstMutfakSadeceBuUrunlerIcinReceipt.isYokElemanBunda())
            {
                if (sablon.isAktif_firmaAdi)
                {
                    if (ayrU.sirketAdi.isNotBoshOrMinus())
                    {
                        _ekleBilgi(tbl_ust, prnAyr, ayrU.sirketAdi.SafeString());
                    }
                }
                if (sablon.isAktif_firmaAdres)
                {
                    if (ayrU.adres.isNotBoshOrMinus())
                    {
                        _ekleBilgi(tbl_ust, prnAyr, ayrU.adres.SafeString());
                    }
                }
                if (sablon.isAktif_firmaTel)
                {
                    if (ayrU.telefon.isNotBoshOrMinus())
                    {
                        _ekleBilgi(tbl_ust, prnAyr, ayrU.telefon.SafeString());
                    }
                }
            }
            // The code line also appears on every kitchen receipt, even when the template hides
            // it.
            if (sablon.isAktif_fatura_KoduTxt || lstMutfakSadeceBuUrunlerIcinReceipt.isVarElemanBunda())
            {
                _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.common_label_codeOf) + bilgiler.buFat.KoduTxt);
            }
            _ekleBilgi(tbl_ust, prnAyr, UzantilarOrtak.FormatlaTarihi_ReceiptIcin(bilgiler.buFat.Tarihi));

            if (sablon.isAktif_faturaSatis_yapylmalyWagty)
            {
                // The closing date is printed only when the template flag is on and the invoice
                // has a value.
                if (bilgiler.buFat.lastDateToCloseThisTransaction != null)
                {
                    _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.invoice_dateToCloseBy) + bilgiler.buFat.lastDateToCloseThisTransaction.Value.FormatlaTarihi());
                }
            }

            if (sablon.isAktif_fatura_Tipi)
            {
                // Without a subType only the type name is printed. Otherwise the name gets Anx_CLN
                // and the subtype text from sablon.fnConvertFatSubtype.
                if (bilgiler.buFat.subType.isBosh())
                {
                    _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.common_type_generally) + klYazi.FatTipi(bilgiler.buFat.Tipi, false));
                }
                else
                {
                    _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.common_type_generally) + klYazi.FatTipi(bilgiler.buFat.Tipi, false).Anx_CLN() + sablon.fnConvertFatSubtype(bilgiler.buFat.subType));
                }
            }

            // Gated by the template and isNakitOdenebilir, unlike the SMS version, which uses
            // CIKAN_SATILAN.
            if (sablon.isAktif_faturaSatis_OdemeTipi && bilgiler.desc.isNakitOdenebilir)
            {
                _ekleBilgi(tbl_ust, prnAyr, OrtElz.YILDIZ + klYazi.FatOdemeTipi(bilgiler.buFat.odemeTipi) + OrtElz.YILDIZ);
            }

            if (sablon.isAktif_fatura_Depo)
            {
                _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.common_warehouseSingular) + Kesh.From_To_Ambar(bilgiler.buFat));
            }

            if (sablon.isAktif_fatura_Terminal)
            {
                _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.common_cashier_generally) + OrtElz.terminalCur.Adi);
            }

            // Customer lines are always added, with no template check, using the lines
            // _fnMustCevir builds.
            _fnMustCevir(bilgiler.buFat.id_must1).ForEach(tek => { _ekleBilgi(tbl_ust, prnAyr, tek); });

            if (sablon.isAktif_fatura_Hesap)
            {
                // A blank titleForDepderinAdy falls back to the generic book label.
                string onEk = sablon.titleForDepderinAdy.SafeString();
                if (onEk.isBosh())
                {
                    onEk = klYazi.ToYazi(enYazilar.common_bookSingular);
                }
                _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(onEk) + Kesh.Get._iSlujAdi_IzinBazli<Hesap>(bilgiler.buFat.id_defter).SafeString());
            }
            if (sablon.isAktif_fatura_totalWeight)
            {
                // Reads CountAndWeights, which fnHesapla always sets. The line is left out when
                // the weight is unknown.
                if (bilgiler.CountAndWeights.TotalWeightInGrams != null)
                {
                    _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.common_weight_generally) + bilgiler.CountAndWeights.sluj_totalWeight);
                }
            }
            if (sablon.isAktif_fatura_ikinjiMusderi)
            {
                // Printed only when id_must2 is a real id according to _isSlujOrNoId.
                if (bilgiler.buFat.id_must2._isSlujOrNoId() == false)
                {
                    _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.common_customerSecondSingular) + Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(bilgiler.buFat.id_must2));
                }
            }
            if (bilgiler.buFat.Bellik.SafeString() != OrtElz.BOSH)
            {
                _ekleBilgi(tbl_ust, prnAyr, klYazi.Anx_CLN(enYazilar.common_noteSingular_generally) + bilgiler.buFat.Bellik.SafeString());
            }

            // Produces a separator row and three rows of the form three stars, 8 characters, three
            // stars, each 14 characters wide. The middle row carries the copy word.
            if (sablon.isOrijinaldenSonrakilerdeKopiyaYazisiOlsun && isBirdenSonrakiKopya && lstMutfakSadeceBuUrunlerIcinReceipt.isYokElemanBunda())
            {
                tbl_ust.AddSpecialRowData(OrtElz.MINUS.First());
                string kopyaSozi = klYazi.ToYazi(enYazilar.receiptPrinter_kopiyaSozi).SafeString();
                // The copy word is cut or padded to exactly 8 characters so that all three star
                // rows line up at the same width.
                if (kopyaSozi.Length > 8)
                {
                    kopyaSozi = kopyaSozi.Substring(0, 8);
                }
                if (kopyaSozi.Length < 8)
                {
                    kopyaSozi += UzantilarOrtak.fnRepeat(OrtElz.PROBEL, 8 - kopyaSozi.Length);
                }
                string yildizlar = UzantilarOrtak.fnRepeat(OrtElz.YILDIZ, 3);
                string boslar = UzantilarOrtak.fnRepeat(OrtElz.PROBEL, 8);
                _ekleBilgi(tbl_ust, prnAyr, yildizlar + boslar + yildizlar);
                _ekleBilgi(tbl_ust, prnAyr, yildizlar + kopyaSozi + yildizlar);
                _ekleBilgi(tbl_ust, prnAyr, yildizlar + boslar + yildizlar);
            }


            // Kitchen receipts keep only rows whose product id is in the given list, and row
            // numbering then covers only those rows.
            List<FaturaKalemi> lstUrunlerHepsi = bilgiler.buFat.lstKalems.ToList();
            if (lstMutfakSadeceBuUrunlerIcinReceipt.isVarElemanBunda())
            {
                lstUrunlerHepsi = lstUrunlerHepsi.Where(bir => lstMutfakSadeceBuUrunlerIcinReceipt.Contains(bir.Id_Urun)).ToList();
            }
            _isle_urunleri(bilgiler, lstUrunlerHepsi, tbl_orta, prnAyr, sablon, faticBu.id_defter);

            if (bilgiler.Discount_Total != decimal.Zero)
            {
                if (sablon.isAktif_SkidkasyzJemi)
                {
                    // The label is the sum-without-discount text for a discount, and the
                    // original-amount text for a mark-up.
                    string onekiSumma = fnMiktarParaSatiri(enYazilar.totalMoney_sumWithoutDiscount, bilgiler.Total_WithoutDiscount, faticBu.id_defter);
                    if (bilgiler.Discount_Total < decimal.Zero)
                    {
                        onekiSumma = fnMiktarParaSatiri(enYazilar.totalMoney_originalAmount, bilgiler.Total_WithoutDiscount, faticBu.id_defter);
                    }
                    // When the sale is above list price (negative discount), these lines appear
                    // only if the template allows showing that difference.
                    if (bilgiler.Discount_Total > decimal.Zero || sablon.isAktif_farkSkidkalySkidkasyzPahaliyken)
                    {
                        _ekleBilgi(tbl_alt, prnAyr, onekiSumma);
                    }
                }


                if (sablon.isAktif_JemiSkidka)
                {
                    // The amount uses the absolute discount. For a mark-up, the label comes from
                    // titleForJemiSkidkaPahaliyken, or from the generic difference text when that
                    // title is blank.
                    string skideipDurumyBelli = klYazi.Anx_CLN(enYazilar.common_discountAmountInMoney) + UzantilarOrtak.ParayiTmParayaCevir(Math.Abs(bilgiler.Discount_Total), faticBu.id_defter).inStars();
                    if (bilgiler.Discount_Total < decimal.Zero)
                    {
                        string onEk = enYazilar.totalMoney_amountOfDifference.ToYazi();
                        if (sablon.titleForJemiSkidkaPahaliyken.isNotBoshOrMinus())
                        {
                            onEk = sablon.titleForJemiSkidkaPahaliyken.SafeString();
                        }
                        skideipDurumyBelli = klYazi.Anx_CLN(onEk) + UzantilarOrtak.ParayiTmParayaCevir(Math.Abs(bilgiler.Discount_Total), faticBu.id_defter).inStars();
                    }
                    // Unlike the sum line, the discount line needs a percentage of at least 0.1,
                    // so a small discount on a large total prints no amount line.
                    decimal realDiscount = YrdStrFormat.fnToPercentage(Math.Abs(bilgiler.Discount_Total), bilgiler.Total_WithoutDiscount);
                    if (realDiscount >= (0.1M))
                    {
                        if (bilgiler.Discount_Total > decimal.Zero)
                        {
                            skideipDurumyBelli = skideipDurumyBelli.Anx_SPC() + Is3.Islemler.Isl_Fatura.toSlujDiscount(realDiscount, enAddSubtract.subtract.Degeri()).inBrackets();
                        }
                        else
                        {
                            skideipDurumyBelli = skideipDurumyBelli.Anx_SPC() + Is3.Islemler.Isl_Fatura.toSlujDiscount(realDiscount, enAddSubtract.add.Degeri()).inBrackets();
                        }
                        if (bilgiler.Discount_Total > decimal.Zero || sablon.isAktif_farkSkidkalySkidkasyzPahaliyken)
                        {
                            _ekleBilgi(tbl_alt, prnAyr, skideipDurumyBelli);
                        }
                    }
                }
            }

            // The invoice total is printed on every receipt, kitchen ones included.
            _ekleBilgi(tbl_alt, prnAyr, fnMiktarParaSatiri(enYazilar.total_generally, faticBu.ToplamPara, faticBu.id_defter));


            if (bilgiler.desc.isNakitOdenebilir)
            {
                if (lstMutfakSadeceBuUrunlerIcinReceipt.isYokElemanBunda())
                {
                    // Cash invoices show paid and change lines. Others show part payment and the
                    // balance lines, each behind its own template flag.
                    if (bilgiler.buFat.odemeTipi == enFatTipi_Odemenin.Nakit.Degeri())
                    {
                        if (sablon.isAktif_fatura_Satisda_NakitOdemedeOdenenParaVeUstu)
                        {
                            decimal _dolyp = faticBu.ToplamPara + faticBu.gaytargy;
                            _ekleBilgi(tbl_alt, prnAyr, fnMiktarParaSatiri(enYazilar.receiptPrinter_tolenenPul, _dolyp, faticBu.id_defter));
                            if (bilgiler.buFat.gaytargy > decimal.Zero)
                            {
                                _ekleBilgi(tbl_alt, prnAyr, fnMiktarParaSatiri(enYazilar.UI_Frm_Fat_Gaytargy_Uzun, faticBu.gaytargy, faticBu.id_defter));
                            }
                        }
                    }
                    else
                    {
                        if (faticBu.odemeTipi == enFatTipi_Odemenin.Parca.Degeri())
                        {
                            if (sablon.isAktif_fatura_Satisda_ParcaOdemedeOdenenMiktar)
                            {
                                _ekleBilgi(tbl_alt, prnAyr, fnMiktarParaSatiri(enYazilar.receiptPrinter_bolekToleg, bilgiler.ParcaOdeme, faticBu.id_defter));
                            }
                        }
                        if (sablon.isAktif_fatura_Satisda_VeresiyeParcaOdeme_FaturadanOncekiDurumu)
                        {
                            _ekleBilgi(tbl_alt, prnAyr, klYazi.Anx_SPC(enYazilar.receiptPrinter_onkiYagdagyy) + klYazi.toKAgDurumuYaziyla(bilgiler.MustDurumu_FaturadanOnce, faticBu.id_defter));
                        }
                        if (sablon.isAktif_fatura_Satisda_VeresiyeParcaOdeme_SonDurumu)
                        {
                            _ekleBilgi(tbl_alt, prnAyr, klYazi.Anx_SPC(enYazilar.common_result_generally) + klYazi.toKAgDurumuYaziyla(bilgiler.MustDurumu_Son, faticBu.id_defter));
                        }
                        if (sablon.isAktif_fatura_Satisda_VeresiyeParcaOdeme_WagtyGecenToleg)
                        {
                            _ekleBilgi(tbl_alt, prnAyr, fnMiktarParaSatiri(enYazilar.receiptPrinter_wagtyGecenToleg, bilgiler.WagtyGecenToleg, faticBu.id_defter));
                        }
                    }
                }
            }



            // The main-unit count line always uses the _noWeight text, even when the template also
            // prints weights.
            if (sablon.isAktif_fatura_countByMainMeasure)
            {
                // The per-unit counts are joined on one line with commas, without weights.
                string strMergedWithweight = bilgiler.CountAndWeights.sluj_countBy_MainMeasure_noWeight.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL);
                _ekleBilgi(tbl_alt, prnAyr, klYazi.Anx_CLN(enYazilar.generic_totalQuantity) + strMergedWithweight);
            }
            if (sablon.isAktif_fatura_countByAdditionalMeasure)
            {
                // Uses the same generic_totalQuantity label as the main-unit line, so the two
                // lines differ only in their unit names.
                string strMergedWithweight = bilgiler.CountAndWeights.sluj_countBy_SecondaryMeasure_noWeight.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL);
                _ekleBilgi(tbl_alt, prnAyr, klYazi.Anx_CLN(enYazilar.generic_totalQuantity) + strMergedWithweight);
            }



            // Birthday greetings need a CIKAN_SATILAN invoice, a customer not forbidden on this
            // terminal, a real id, a Kesh entry and a stored birthday.
            if (faticBu.Tipi == enFatTipi.CIKAN_SATILAN.Degeri())
            {
                if (OrtElz.terminalCur.sluj_isYasak(faticBu.id_must1, neAraniyor.Musteri) == false)
                {
                    if (faticBu.id_must1._isSlujOrNoId() == false)
                    {
                        Kontragent musBu = Kesh.Get.Tek<Kontragent>(faticBu.id_must1);
                        if (musBu != null)
                        {
                            int onceGunlerSan = sablon.daysBeforeStartingToCongratulateCustomerBirthday;
                            if (musBu.sluj_birthday != null)
                            {
                                // The look-ahead window is honoured only for 0 to 10 days. Any
                                // other setting turns off both greetings, including the same-day
                                // one.
                                if (onceGunlerSan >= 0 && onceGunlerSan <= 10)
                                {
                                    DateTime mustTogy = musBu.sluj_birthday.Value.Date;
                                    DateTime whenEntryCalculating = faticBu.Tarihi.Date;
                                    // Shifts the birthday into the invoice's year and clamps the
                                    // day to that month's length. For example, a 29 Feb birthday
                                    // with a 2025 invoice becomes 28 Feb 2025, so the DateTime
                                    // constructor never gets an invalid day.
                                    mustTogy = new DateTime(whenEntryCalculating.Year, mustTogy.Month, Math.Min(mustTogy.Day, DateTime.DaysInMonth(whenEntryCalculating.Year, mustTogy.Month))).Date;
                                    // A birthday already past in the invoice's year is moved to
                                    // the next year, so one early in January is announced from a
                                    // late-December invoice.
                                    if (mustTogy < whenEntryCalculating) mustTogy = mustTogy.AddYears(1);
                                    // For example, with a window of 3 and an invoice dated 10
                                    // March, a 12 March birthday is 2 days ahead and gets the
                                    // upcoming greeting, while a 20 March birthday gets nothing.
                                    // With an invoice dated 30 December, a 1 January birthday
                                    // moves to the next year and is 2 days ahead.
                                    if (mustTogy >= whenEntryCalculating)
                                    {
                                        if (mustTogy == whenEntryCalculating)
                                        {
                                            _ekleBilgi(tbl_alt, prnAyr, klYazi.Anx(OrtElz.YILDIZ, enYazilar.common_happyBirthdayToYou_generally));
                                        }
                                        else if ((mustTogy - whenEntryCalculating).TotalDays <= onceGunlerSan)
                                        {
                                            _ekleBilgi(tbl_alt, prnAyr, klYazi.Anx(OrtElz.YILDIZ, enYazilar.common_happyBirthdayWithYourUpcomingBirthdayToYou));
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }



            // A separator row of the first character of OrtElz.PROBEL sits between the footer
            // details and the closing line.
            tbl_alt.AddSpecialRowData(OrtElz.PROBEL.First());

            // The closing line comes from the printer settings, not from the template, and is
            // skipped when empty.
            if (prnAyr.ceginSonundakyHat.isNotBoshOrMinus())
            {
                _ekleBilgi(tbl_alt, prnAyr, prnAyr.ceginSonundakyHat.SafeString());
            }


            List<string> jogapYB = new List<string>();
            // Column separator: DIKCYZYK wrapped by inProbel, or a plain PROBEL when vertical
            // lines are off in the template.
            string dikSizik = OrtElz.DIKCYZYK.inProbel();
            if (sablon.isAktif_Lines_Vertical == false)
            {
                dikSizik = OrtElz.PROBEL;
            }
            jogapYB.AddRange(tbl_ust.ExportTable(dikSizik));
            // Horizontal lines are passed only to the product table. The header and footer export
            // without them.
            jogapYB.AddRange(tbl_orta.ExportTable(dikSizik, sablon.isAktif_Lines_Horizontal));
            jogapYB.AddRange(tbl_alt.ExportTable(dikSizik));
            // The margin prefix is added after the three tables are joined, so every line of all
            // three gets it.
            if (soldan_bosh != OrtElz.BOSH)
            {
                jogapYB = jogapYB.Select(tek => soldan_bosh + tek).ToList();
            }
            return jogapYB;
        }

        /// <summary>
        /// Adds the two columns to the product table and one row per invoice row. For example, a
        /// width of 32 with a product width of 20 gives 29 after the three separators and leaves 9
        /// for quantity and price. A product width of 26 would leave 3, so it is cut to 24, giving
        /// the second column exactly 5.
        /// </summary>
        private static void _isle_urunleri(CekIcin_Fatura bilgiler, List<FaturaKalemi> lstUrunlerHepsi, ConsoleStringTable tblBuna, Ayar_ReceiptPrinter prnAyr, SablonMustCekIcin sbln, string idDefter)
        {
            bool isSiraNoGorunmeli = sbln.isAktif_Urun_SiraNo;
            bool isBarkodGorunsun = sbln.isAktif_fatura_urunBarkoduGorunsun;
            // Three characters are reserved for the column separators. The product column is
            // shrunk so the quantity and price column keeps at least 5 characters.
            int inineHarpSany_Jemi = prnAyr.inineHarpSany_Jemi - 3;
            int inineHarpSany_Harytynky = prnAyr.inineHarpSany_Haryt;
            if (inineHarpSany_Jemi - inineHarpSany_Harytynky < 5)
            {
                inineHarpSany_Harytynky = inineHarpSany_Jemi - 5;
            }



            // Column titles are passed to AddColumn. The header row below is a separate data row
            // that is added only when the template enables it.
            tblBuna.AddColumn(inineHarpSany_Harytynky, klYazi.ToYazi(enYazilar.common_skuProductSingular)).
                AddColumn(inineHarpSany_Jemi - inineHarpSany_Harytynky, klYazi.ToYazi(enYazilar.receiptPrinter_sanyWeBahasy));

            if (sbln.isAktif_RowHeaders)
            {
                tblBuna.AddRowData(prnAyr.CevirTmHarflere(klYazi.ToYazi(enYazilar.common_skuProductSingular)), prnAyr.CevirTmHarflere(klYazi.ToYazi(enYazilar.receiptPrinter_sanyWeBahasy)));
            }

            // Numbering starts at 1 and increases for every printed row, so it follows the
            // filtered list on kitchen receipts.
            int urunNomerSirasi = 1;
            foreach (FaturaKalemi _tutulanKlm in lstUrunlerHepsi)
            {


                string satirTemeli = _ver_urunAdini(_tutulanKlm, sbln);
                string urunPiecingMiktar = _ver_urunSayisiVeFiyatini(bilgiler, _tutulanKlm, sbln, idDefter);



                // Takes the first barcode of the list (tryGetAt counts from one). It is
                // compared with the empty string to decide whether a barcode is shown.
                string barcodeBirici = _tutulanKlm.slujUrunBu.lst_Barkodlar.tryGetAt(1);


                if (isSiraNoGorunmeli)
                {
                    // The number and a dot come before the name. The barcode, when enabled and
                    // non-empty, is appended afterwards in square brackets.
                    satirTemeli = urunNomerSirasi.ToString() + klYazi.Anx_SPC(OrtElz.NOKTA) + satirTemeli;
                }
                if (isBarkodGorunsun && barcodeBirici != OrtElz.BOSH)
                {
                    satirTemeli = klYazi.Anx_SPC(satirTemeli) + OrtElz.inSqBrackets(barcodeBirici);
                }
                urunNomerSirasi++;
                tblBuna.AddRowData(prnAyr.CevirTmHarflere(satirTemeli), prnAyr.CevirTmHarflere(urunPiecingMiktar));

            }
        }
        /// <summary>
        /// The name text for a row. Without sablon.maxUrunAdiHarfSayisi set above 0, the name is
        /// not shortened. With a limit of 10, a 14-character name keeps its first 10 characters.
        /// The product code is added in square brackets when the template enables it.
        /// </summary>
        private static string _ver_urunAdini(FaturaKalemi grk, SablonMustCekIcin sablon)
        {
            // Products forbidden on this terminal print a masked name. Products missing from the
            // cache print the unknown marker.
            string onEk = klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
            if (OrtElz.terminalCur.sluj_isYasak<Urun>(grk.Id_Urun) == false)
            {
                // Uses Kesh.Get.Kopyasi here, while the other row helpers use Kesh.Get.Tek.
                Urun urnBu = Kesh.Get.Kopyasi<Urun>(grk.Id_Urun);


                if (urnBu == null)
                {
                    onEk = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                }
                else
                {
                    string adiBu = urnBu.Adi.SafeString();
                    if (sablon.maxUrunAdiHarfSayisi > 0 && adiBu.Length > sablon.maxUrunAdiHarfSayisi)
                    {
                        adiBu = adiBu.Substring(0, (int)sablon.maxUrunAdiHarfSayisi);
                    }
                    if (sablon.isAktif_UrunKoduTxt)
                    {
                        onEk = urnBu._fnISlujAdi(urnBu.KoduTxt.SafeString().inSqBrackets(), adiBu);
                    }
                    else
                    {
                        onEk = urnBu._fnISlujAdi(adiBu);
                    }
                }
            }

            // Promo rows get a prefix of two stars, the promo word, a space and two more stars,
            // placed in front of whatever name was chosen above, masked or unknown included.
            if (grk.AkisTipi == enAkisTipiFatKalemi.PromoAkisi.Degeri())
            {
                onEk = UzantilarOrtak.fnRepeat(OrtElz.YILDIZ, 2) + klYazi.ToYazi(enYazilar.common_promoSingular) + klYazi.Anx_SPC(UzantilarOrtak.fnRepeat(OrtElz.YILDIZ, 2)) + onEk;
            }


            return onEk;
        }

        /// <summary>
        /// Builds the quantity and price cell between two stars. With a unit ratio other than 1 it
        /// holds the secondary quantity, ratio and price joined by IKS. Otherwise it holds the base
        /// quantity and price. Promo rows show the common_freeGratis text in place of a price and,
        /// as the AkisTipi check below shows, get no line total.
        /// </summary>
        private static string _ver_urunSayisiVeFiyatini(CekIcin_Fatura bilgiler, FaturaKalemi grk, SablonMustCekIcin sbln, string idDefter)
        {
            string jogap;
            Urun urnRlmy = Kesh.Get.Tek<Urun>(grk.Id_Urun);
            // A unit ratio other than 1 prints secondary quantity x ratio x price. Otherwise the
            // line prints base quantity x price.
            bool varOlcuTeleviAsga = grk.ekOlcu_TemeleOrani != 1.0M;

            string onekiHasabyErbet = OrtElz.BOSH;
            string olcuUrnEki = OrtElz.BOSH;
            string olcuHasabyEki = OrtElz.BOSH;
            string urunFiyatydyr = klYazi.ToYazi(enYazilar.common_freeGratis);
            if (grk.IsPromo == false)
            {
                urunFiyatydyr = grk.esasOlc_FiyatBiri.FormatlaGenel();
                // The bracketed list price is considered only for CIKAN_SATILAN invoices with the
                // template flag on.
                if (sbln.isAktif_fatura_urunSatirIskosuzFiyatGorunsun && bilgiler.buFat.Tipi == enFatTipi.CIKAN_SATILAN.Degeri())
                {
                    decimal asilFiyatiHesap = grk.kart_urun_satish_fiyati;
                    // The list price is converted only when the book's currency differs from the
                    // base currency, and it is rounded to 4 places before the comparison.
                    if (bilgiler.buFat.sluj_id_walyuta_defter != OrtElz.IdSluj.Walyuta)
                    {
                        asilFiyatiHesap = grk.kart_urun_satish_fiyati.fromDovuzAna(bilgiler.buFat.conversionRateWalyuta).Rndp(4);
                    }
                    bool goster = false;
                    // The list price is shown in brackets when the line was discounted. When the
                    // line is priced higher, it is shown only if the template allows it. It is
                    // never shown when the list price is zero.
                    if (grk.esasOlc_FiyatBiri != asilFiyatiHesap && asilFiyatiHesap > decimal.Zero)
                    {
                        if (grk.esasOlc_FiyatBiri < asilFiyatiHesap)
                        {
                            goster = true;
                        }
                        if (grk.esasOlc_FiyatBiri > asilFiyatiHesap)
                        {
                            if (sbln.isAktif_farkSkidkalySkidkasyzPahaliyken)
                            {
                                goster = true;
                            }
                        }
                    }
                    if (goster)
                    {
                        urunFiyatydyr = urunFiyatydyr.Anx_SPC() + OrtElz.inBrackets(asilFiyatiHesap.FormatlaGenel());
                    }
                }
                // The book currency name is appended before the price text is lowercased, so it
                // prints in lower case too.
                if (sbln.isAktif_fatura_urunFiyatindaParaAdi)
                {
                    urunFiyatydyr = urunFiyatydyr.Anx_SPC() + Isl_Hesap.ver_adini_defterWalyutasinin(idDefter).SafeString();
                }
                urunFiyatydyr = urunFiyatydyr.SafeString().ToLower();
            }


            if (sbln.isAktif_Urun_OlcuBirimi)
            {
                // Unit names are padded to 3 characters and then cut to 2. This gives a fixed
                // 2-character suffix even for short names.
                olcuUrnEki = Kesh.Get._name<Olcu_Birimi>(grk.Id_ekOlcu).ToLower().PadRight(3, OrtElz.PROBEL.First()).Substring(0, 2).SafeString();
                olcuHasabyEki = Kesh.Get._name<Olcu_Birimi>(grk.Id_EsasOlcu).ToLower().PadRight(3, OrtElz.PROBEL.First()).Substring(0, 2).SafeString();
            }


            // The secondary unit suffix goes after the quantity in both forms. The base unit
            // suffix appears only in the ratio form.
            if (varOlcuTeleviAsga)
            {
                onekiHasabyErbet = OrtElz.YILDIZ + grk.ekOlcu_Sayisi.FormatlaGenel() + olcuUrnEki + OrtElz.IKS.inProbel() + grk.ekOlcu_TemeleOrani.FormatlaGenel() + olcuHasabyEki + OrtElz.IKS.inProbel() + urunFiyatydyr + OrtElz.YILDIZ;
            }
            else
            {
                onekiHasabyErbet = OrtElz.YILDIZ + grk.esasOlc_SayisiToplam.FormatlaGenel() + olcuUrnEki + OrtElz.IKS.inProbel() + urunFiyatydyr + OrtElz.YILDIZ;
            }

            // The line total is added after EQUAL. It is formatted with the currency by
            // ParayiFormatla, and DoIfFalse switches it to plain FormatlaGenel when currency names
            // are off.
            if (sbln.isAktif_fatura_urunSatirToplamiGorunsun)
            {
                if (grk.AkisTipi != enAkisTipiFatKalemi.PromoAkisi.Degeri())
                {
                    string bashyJemiFiyat = grk.Fiyat_Toplam.ParayiFormatla(idDefter);

                    OrtElz.DoIfFalse(sbln.isAktif_fatura_urunFiyatindaParaAdi, () => { bashyJemiFiyat = grk.Fiyat_Toplam.FormatlaGenel(); });

                    onekiHasabyErbet = onekiHasabyErbet + OrtElz.EQUAL.SafeString() + bashyJemiFiyat.SafeString().ToLower();
                }
            }


            jogap = onekiHasabyErbet;

            return jogap;
        }

        /// <summary>
        /// Returns customer lines for receipts. For example, formatted text "A", an empty line and
        /// "B" gives two lines: the customer label with Anx_CLN followed by A, then B. Lines are
        /// split on the first character of OrtElz.NEWLINE, and empty pieces are skipped without
        /// advancing the label counter.
        /// </summary>
        private static List<string> _fnMustCevir(string kimeDegisli)
        {
            // With no customer id, a single name line comes from the cache. Otherwise only the
            // first non-empty formatted line gets the customer label.
            if (kimeDegisli._isSlujOrNoId())
            {
                return Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(kimeDegisli).fnTekObjeListeHalinde();
            }
            string[] netijeSatrlr = SablonMustCekIcin.fnFormatla(kimeDegisli).Split(OrtElz.NEWLINE.First());
            List<string> mesajGirdeki = new List<string>();
            int izlenenHat = 0;
            foreach (string tek in netijeSatrlr)
            {
                if (tek.isBosh() == false)
                {
                    if (izlenenHat == 0)
                    {
                        mesajGirdeki.Add(klYazi.Anx_CLN(enYazilar.common_customerSingular) + tek.SafeString());
                    }
                    else
                    {
                        mesajGirdeki.Add(tek.SafeString());
                    }
                    izlenenHat++;
                }
            }
            return mesajGirdeki;
        }
    }
}
