/*
 * Builds LeaderPivot view builders for five report kinds from the parameters held on a report view
 * model. fnHesapla picks the builder by report kind on a background task. When nothing is built,
 * it falls back to an empty product/quantity pivot. Each _fnCalc_ method works on a deep copy of
 * its parameters and loads rows from the local database or from the profit/loss calculation. It
 * keeps only the top N groups where the report ranks, then wires dimensions and measures around
 * those rows. Column dimensions come from fnDivideByPeriodForColumns. Money totals go through
 * _fnCustomSum_Sum and _fnCustomSum_Format, which add amounts as stored when one currency is
 * involved and apply a per-row rate when currencies are mixed.
 */
using LeaderAnalytics.LeaderPivot;
using LeaderAnalytics.LeaderPivot.XAML.WPF;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Is3.EkObjeler;
using SQLite;
using Obnero.Ortak;
using System.Linq;
using System.Linq.Expressions;

namespace Is3.VMler;

/// <summary>
/// Base view model for pivot reports; the static builders read their parameters by converting an
/// instance of it to a report-specific parameter type with fnConvertTo.
/// </summary>
public class vmRapor_BaseForPivot:vmBase
{
    /// <summary>
    /// The base version always returns an error result carrying the message that calculation
    /// conditions must be filled in, so a subclass has to override it before a report can be
    /// calculated.
    /// </summary>
    public virtual _IslemSonucu fnIsHesaplanabilir() => _IslemSonucu.fnCiktiHata(enYazilar.rpr_hasaplamakUcinShertlerDolyBerilmelidir);

    /// <summary>
    /// Returns a summing function over rows, built from getters for the amount, the book id and the
    /// conversion rate, plus a map from book id to currency id.
    /// </summary>
    static Func<IEnumerable<T>, decimal> _fnCustomSum_Sum<T>(Func<T,decimal> getter_sum, Func<T,string> getter_book, Func<T,decimal> getter_conversion_rate, Dictionary<string, string>booksAndCurrencies)
    {
        return tmp_lst =>
        {
            // Rows with a zero amount are dropped first, so they take no part in the currency test
            // and their book ids are never looked up.
            var lstBosses = tmp_lst.Where(uno => getter_sum(uno) != 0);
            // A set with no non-zero rows sums to 0.
            if (lstBosses.isYokElemanBunda()) return 0;
            // Every book id of a non-zero row must be a key of booksAndCurrencies; a missing key
            // throws KeyNotFoundException.
            var lstCurrenciesInvolved = lstBosses.Select(uno => booksAndCurrencies[getter_book(uno)]).Distinct();
            // One currency: amounts are added as stored, e.g. 100 and 50 in two books of the same
            // currency give 150, and the rate getter is never called. Mixed currencies: each
            // amount is first multiplied by its row's rate, e.g. 100 at rate 1 and 50 at rate 2
            // give 200.
            if (lstCurrenciesInvolved.Count() == 1)
            {
                return lstBosses.Sum(uno => getter_sum(uno));
            }
            else return lstBosses.Sum(uno => getter_sum(uno) * getter_conversion_rate(uno));
        };
    }

    /// <summary>
    /// Returns a labelling function that formats the total from _fnCustomSum_Sum with the same
    /// getters and currency map, so the number and its label come from one rule.
    /// </summary>
    static Func<IEnumerable<T>, string> _fnCustomSum_Format<T>(Func<T,decimal> getter_sum, Func<T, string> getter_book, Func<T, decimal> getter_conversion_rate, Dictionary<string, string>booksAndCurrencies)
    {
        return tmp_lst =>
        {
            // The total is computed first; the zero filter and currency test are then repeated
            // here only to choose how the label is formatted.
            var totalDecimalSum = _fnCustomSum_Sum<T>(getter_sum,getter_book,getter_conversion_rate,booksAndCurrencies)(tmp_lst);
            var lstBosses = tmp_lst.Where(uno => getter_sum(uno) != 0);
            // When every amount is zero the label is OrtElz.BOSH rather than a formatted 0.
            if (lstBosses.isYokElemanBunda()) return OrtElz.BOSH;

            var lstCurrenciesInvolved = lstBosses.Select(uno => booksAndCurrencies[getter_book(uno)]).Distinct();
            if (lstCurrenciesInvolved.Count() == 1)
            {
                // With one currency the total is formatted with the book of the first non-zero
                // row, whose currency is the only one present; a mixed total is formatted without
                // a book.
                return YrdStrFormat.ParayiFormatla(totalDecimalSum, getter_book(lstBosses.First()));
            }
            else return YrdStrFormat.ParayiFormatla(totalDecimalSum);
        };
    }
    /// <summary>
    /// Returns the pivot builder for report kind TipRaporun, computed from _parGelenJenerik, or an
    /// empty fallback builder.
    /// </summary>
    public static async Task<PivotViewBuilder> fnHesapla(vmRapor_BaseForPivot _parGelenJenerik, enAppPart TipRaporun)
    {
        PivotViewBuilder bld = null;
        var problems = new List<string>();

        // Reports are computed only when the app is in full mode and connected; otherwise bld
        // stays null and the fallback below is returned.
        if (OrtElz.IsAppMode_Full && OrtElz.isAppRun_Connected)
        {
            // The work runs on a thread-pool thread through Task.Run, so the database reads and
            // the profit/loss calculation run off the caller's thread.
            bld = await Task.Run(() =>
            {
                PivotViewBuilder bldTep = null;
                var dicAllBooksWithCurrencies = Kesh.Core.ver_LST_yi<Hesap>().Select(uno => new Ikili<string, string>(uno.Id, Isl_Hesap.ver_id_defterWalyutasinin(uno.Id))).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                // The report-kind checks are separate ifs, and a kind with no branch leaves bldTep
                // null, which leads to the fallback.
                if (TipRaporun == enAppPart.Hasabat_SalesAndExpenses)
                {
                    // problems is replaced through the out parameter. The sales-and-expenses
                    // builder leaves it null when no problem rows were found, or fills it with the
                    // problem texts it collected, which are handed to the caller on the builder's
                    // Tag.
                    bldTep = _fnCalc_SalesAndExpenses(_parGelenJenerik,out problems);
                    if (problems.isVarElemanBunda()) bldTep.Tag = problems;
                }

                if (TipRaporun == enAppPart.Hasabat_Musderi_Top10satislar)
                {
                    bldTep = _fnCalc_MustTop10sales(_parGelenJenerik);
                }

                if (TipRaporun == enAppPart.Hasabat_GirdejiCykdajy_Top10) {
                    bldTep = _fnCalc_ProfitLossTop10(_parGelenJenerik);
                }

                if (TipRaporun == enAppPart.Hasabat_Urun_Top10satislar)
                {
                    bldTep = _fnCalc_UrunTop10sales(_parGelenJenerik);
                }

                if (TipRaporun == enAppPart.Hasabat_Pul_Top10hereketler)
                {
                    bldTep = _fnCalc_CashFlowTop10(_parGelenJenerik);
                }

                return bldTep;
            });
        }

        // Fallback: one expanded product row dimension and a quantity measure over an empty list,
        // so the caller always receives a builder.
        if (bld == null)
        {
            var defs = new List<Dimension<vwHarytHereketi>>();
            defs.Add(new Dimension<vwHarytHereketi>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_skuProductSingular),
                GroupValue = (hrkt) => hrkt.sluj_UrunAdi,
                HeaderValue = (hrkt) => hrkt.sluj_UrunAdi,
                IsRow = true,
                IsExpanded = true,
                Sequence = 0,
                IsAscending = true,
                IsEnabled = true
            });

            var meas = new List<Measure<vwHarytHereketi>>() {
                    new() {
                        Aggragate = (hrkt) => hrkt.Measure.Sum(uno => uno.esasOlcu_SayisiToplam),
                        DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_quantity_generally),
                        Format = "{0:n0}",
                        Sequence = 1,
                        IsEnabled = true
                    }
                };

            // The data source produces a new empty list on each call.
            bld = new PivotViewBuilder<vwHarytHereketi>(defs, meas, () => new List<vwHarytHereketi> { }, true);
        }
        return bld;
    }
    /// <summary>
    /// Builds the column dimensions that split rows by period, reading each row's date through
    /// dateGetter.
    /// </summary>
    static List<Dimension<T>>fnDivideByPeriodForColumns<T>(_enDatePeriodDivision period_division,Func<T, DateTime> dateGetter) where T : class
    {
        var dx = new List<Dimension<T>>();
        // _doNotDivide yields one column whose group and header values are both OrtElz.BOSH, so
        // every row falls into a single grand-total column.
        if (period_division == _enDatePeriodDivision._doNotDivide)
        {
            dx.Add(new Dimension<T>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.pivot_title_total_grand),
                GroupValue = (fat) => OrtElz.BOSH,
                HeaderValue = (fat) => OrtElz.BOSH,
                IsRow = false,
                IsExpanded = true,
                Sequence = 0,
                IsAscending = true,
                IsEnabled = true
            });
        }
        else
        {
            // Any other division starts with a year column; each deeper level is added only when
            // the division asks for more detail.
            dx.Add(new Dimension<T>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.date_generally_year),
                GroupValue = (fat) => dateGetter(fat).Year.ToString(),
                HeaderValue = (fat) => Dil.klYazi.Anx_CLN(enYazilar.date_generally_year) + dateGetter(fat).Year.ToString(),
                IsRow = false,
                IsExpanded = true,
                Sequence = 0,
                IsAscending = true,
                IsEnabled = true
            });
            // Levels by value: year gives year only; yearQuarter gives year and quarter;
            // yearQuarterMonthWeek gives year, quarter, month and week; yearQuarterMonthDay gives
            // year, quarter, month and day. Any other value stops after month.
            if (period_division != _enDatePeriodDivision.year)
            {
                dx.Add(new Dimension<T>
                {
                    DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_quarterOfYear),
                    GroupValue = (fat) => dateGetter(fat).getQuarterNumber().ToString(),
                    HeaderValue = (fat) => Dil.klYazi.Anx_CLN(enYazilar.common_quarterOfYear) + dateGetter(fat).getQuarterNumber().ToString(),
                    IsRow = false,
                    IsExpanded = true,
                    Sequence = 1,
                    IsAscending = true,
                    IsEnabled = true
                });
                if (period_division != _enDatePeriodDivision.yearQuarter)
                {
                    // Month group values are padded to two digits so string order matches calendar
                    // order, e.g. month 3 becomes "03" and sorts before "11"; the header shows the
                    // month name instead.
                    dx.Add(new Dimension<T>
                    {
                        DisplayValue = Dil.klYazi.ToYazi(enYazilar.date_generally_month),
                        GroupValue = (fat) => dateGetter(fat).Month.ToString().PadLeft(2, '0'),
                        HeaderValue = (fat) => Dil.klYazi.Ay_Adi(dateGetter(fat).Month),
                        IsRow = false,
                        IsExpanded = true,
                        Sequence = 2,
                        IsAscending = true,
                        IsEnabled = true
                    });
                    if (period_division == _enDatePeriodDivision.yearQuarterMonthWeek) {
                        dx.Add(new Dimension<T>
                        {
                            DisplayValue = Dil.klYazi.ToYazi(enYazilar.date_generally_week),
                            GroupValue = (fat) => dateGetter(fat).getWeekNumberOfMonth().ToString(),
                            HeaderValue = (fat) => Dil.klYazi.Anx_CLN(enYazilar.date_generally_week) + dateGetter(fat).getWeekNumberOfMonth().ToString(),
                            IsRow = false,
                            IsExpanded = true,
                            Sequence = 3,
                            IsAscending = true,
                            IsEnabled = true
                        });
                    } else if (period_division == _enDatePeriodDivision.yearQuarterMonthDay) {
                        // Days are padded the same way, so day 7 becomes "07" and sorts before
                        // "12", and the padded text is also the header.
                        dx.Add(new Dimension<T>
                        {
                            DisplayValue = Dil.klYazi.ToYazi(enYazilar.date_generally_day),
                            GroupValue = (fat) => dateGetter(fat).Day.ToString().PadLeft(2, '0'),
                            HeaderValue = (fat) => dateGetter(fat).Day.ToString().PadLeft(2, '0'),
                            IsRow = false,
                            IsExpanded = true,
                            Sequence = 3,
                            IsAscending = true,
                            IsEnabled = true
                        });
                    }
                }
            }
        }
        // Sequence numbers run from 0 up in the order the levels were added.
        return dx;
    }

    /// <summary>
    /// Cash-movement report: loads active cash entries and keeps the top N books, customers or
    /// types by converted amount. It builds rows for the chosen grouping under period columns.
    /// </summary>
    static PivotViewBuilder _fnCalc_CashFlowTop10(vmRapor_BaseForPivot _parGelenJenerik)
    {

        // Maps each cached book id to its currency id for the custom sums below.
        var dicAllBooksWithCurrencies = Kesh.Core.ver_LST_yi<Hesap>().Select(uno => new Ikili<string, string>(uno.Id, Isl_Hesap.ver_id_defterWalyutasinin(uno.Id))).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        var _par = _parGelenJenerik.fnConvertTo<vmRapor_TEK_Par_Para_Top10akishlar>().DerinKopyaJson();
        var data = new List<KassaHerekedi>();
        using(var trans = YerliDb.verBag())
        {
            var valid_status = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
            // The type filter defaults to every enKasIslTipi value.
            var tx_types = Enum.GetValues<enKasIslTipi>().Select(uno => YrdStrFormat.Degeri(uno)).ToList();
            if(_par.parKasaTipleri!=null)
            {
                // A chosen type list replaces the default; its entries are strings parsed with
                // long.Parse, which throws on any non-numeric entry.
                tx_types = _par.parKasaTipleri.GenelSonucListesi.Select(uno => long.Parse(uno)).ToList();
            }
            if(_par.byBookOrTypeOfTxOrCustomer==YrdStrFormat.Degeri(neAraniyor.Musteri))
            {
                // Customer grouping overrides both lists above with the single type
                // tipKasaninForCustomerGrouping.
                tx_types = _par.tipKasaninForCustomerGrouping.fnTekObjeListeHalinde();
            }
            // Only entries of a selected type whose StatusIsAktif equals the valid status are
            // read.
            var q = trans.Table<KassaHerekedi>().Where(uno => tx_types.Contains(uno.Tipi) && uno.StatusIsAktif == valid_status);
            // Dates are filtered only when fSenaGaramazdan is false; the two values from
            // TarihleriSirala are copied into tarihler and used as an inclusive range on Tarihi.
            if(!_par.fSenaGaramazdan)
            {
                var tarihler = new Ikili<DateTime, DateTime> { };
                OrtElz.TarihleriSirala(_par.TarihBas, _par.TarihSon).DoIfNotNull(ishlenen => {
                    tarihler.Key = ishlenen.Item1;
                    tarihler.Value = ishlenen.Item2;
                });
                q = q.Where(uno => uno.Tarihi >= tarihler.Key && uno.Tarihi <= tarihler.Value);
            }
            // A book filter is added only when the allowed-book list is non-empty; an empty list
            // leaves every book in.
            var lstBooks = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, _par.parDefter);
            if(lstBooks.isVarElemanBunda())
            {
                // The IN clause is built through tbl_IdlerTmp on this same connection, so the
                // query has to run (q.ToList below) before the using block closes it.
                var whereIn = YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(trans,lstBooks,SqlMap.Kasa.id_defter1.fnTekObjeListeHalinde());
                q = q._fnCustomWhere(whereIn);
            }
            var lstMusts = Terminal.fnVer_izinliListeyi(neAraniyor.Musteri, _par.parMust);
            if (lstMusts.isVarElemanBunda())
            {
                // The customer filter follows the same rule on id_must1.
                var whereIn = YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(trans, lstMusts, SqlMap.Kasa.id_must1.fnTekObjeListeHalinde());
                q = q._fnCustomWhere(whereIn);
            }
            data = q.ToList();
            // Top N groups are ranked by the sum of Miktari / Conversion_Rate, descending, and all
            // rows of the kept groups are returned. Example with topHowMany 2 and group sums 300,
            // 500 and 100: the groups summing 500 and 300 stay.
            if (_par.byBookOrTypeOfTxOrCustomer==YrdStrFormat.Degeri(neAraniyor.Hesap))
            {
                var topNDictkeys = data.GroupBy(uno => uno.id_defter1).OrderByDescending(grp => grp.Sum(uno => uno.Miktari / uno.Conversion_Rate)).Take((int)_par.topHowMany).Select(grp => grp);
                data = topNDictkeys.SelectMany(uno => uno).ToList();
            } else if (_par.byBookOrTypeOfTxOrCustomer==YrdStrFormat.Degeri(neAraniyor.Musteri))
            {
                var topNDictkeys = data.GroupBy(uno => uno.id_must1).OrderByDescending(grp => grp.Sum(uno => uno.Miktari / uno.Conversion_Rate)).Take((int)_par.topHowMany).Select(grp => grp);
                data = topNDictkeys.SelectMany(uno => uno).ToList();
            } else
            {
                // Any other grouping value ranks by transaction type.
                var topNDictkeys = data.GroupBy(uno => uno.Tipi).OrderByDescending(grp => grp.Sum(uno => uno.Miktari / uno.Conversion_Rate)).Take((int)_par.topHowMany).Select(grp => grp);
                data = topNDictkeys.SelectMany(uno => uno).ToList();
            }
        }

        // The pivot total uses the book-currency sum, which multiplies by Conversion_Rate only
        // when a group mixes currencies.
        var zalsafenCustomSum = _fnCustomSum_Sum<KassaHerekedi>(uno => uno.Miktari, uno => uno.id_defter1, uno => uno.Conversion_Rate, dicAllBooksWithCurrencies);
        var zalsafenCustomFormatForSum = _fnCustomSum_Format<KassaHerekedi>(uno => uno.Miktari, uno => uno.id_defter1, uno =>uno.Conversion_Rate,dicAllBooksWithCurrencies);

//LEADERPIVOT PARTS

        var dx = new List<Dimension<KassaHerekedi>>();
        var meas = new List<Measure<KassaHerekedi>>();

        // Period columns come first, keyed on the entry date.
        dx.AddRange(fnDivideByPeriodForColumns<KassaHerekedi>((_enDatePeriodDivision)_par.datePeriodForDivision, (ks) => ks.Tarihi));

        // Book grouping: book rows with a type level under each, both ordered by the custom sum
        // and shown expanded.
        if (_par.byBookOrTypeOfTxOrCustomer == YrdStrFormat.Degeri(neAraniyor.Hesap))
        {
            dx.Add(new Dimension<KassaHerekedi>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
                GroupValue = (fat) => fat.id_defter1,
                HeaderValue = (fat) => Kesh.Get._iSlujAdi<Hesap>(fat.id_defter1),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = true,
                Sequence = 0,
                IsEnabled = true
            });
            dx.Add(new Dimension<KassaHerekedi>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_type_generally),
                GroupValue = (fat) => fat.Tipi.ToString(),
                HeaderValue = (fat) => Dil.klYazi.KasaIslTipi(fat.Tipi),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = true,
                Sequence = 1,
                IsEnabled = true
            });
        }
        else if (_par.byBookOrTypeOfTxOrCustomer == YrdStrFormat.Degeri(neAraniyor.Musteri)) {
            dx.Add(new Dimension<KassaHerekedi>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_customerSingular),
                GroupValue = (fat) => fat.id_must1,
                HeaderValue = (fat) => Kesh.Get._iSlujAdi<Kontragent>(fat.id_must1),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 0,
                IsEnabled = true
            });
            dx.Add(new Dimension<KassaHerekedi>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
                GroupValue = (fat) => fat.id_defter1,
                HeaderValue = (fat) => Kesh.Get._iSlujAdi<Hesap>(fat.id_defter1),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 1,
                IsEnabled = true
            });
        }
        else
        {
            // Type grouping orders by the plain sum of Miktari / Conversion_Rate instead of the
            // custom sum.
            dx.Add(new Dimension<KassaHerekedi>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_type_generally),
                GroupValue = (fat) => fat.Tipi.ToString(),
                HeaderValue = (fat) => Dil.klYazi.KasaIslTipi(fat.Tipi),
                OrderByValue = (tmpLst) => tmpLst.Sum(uno => uno.Miktari / uno.Conversion_Rate),
                IsRow = true,
                IsExpanded = false,
                Sequence = 0,
                IsEnabled = true
            });
            // The subtype level is added only when at least one loaded row has a subType other
            // than OrtElz.BOSH.
            if (data.Any(uno => uno.subType != OrtElz.BOSH))
            {
                dx.Add(new Dimension<KassaHerekedi>
                {
                    DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_subtype),
                    GroupValue = (fat) => fat.subType.SafeString(),

                    HeaderValue = (fat) => fat.subType.SafeString(),
                    OrderByValue = (tmpLst) => tmpLst.Sum(uno => uno.Miktari / uno.Conversion_Rate),
                    IsRow = true,
                    IsExpanded = true,
                    Sequence = 0,
                    IsEnabled = true
                });
            }
        }
        // Aggragate gives the number and FormatAggragate the currency-aware label for the same
        // rows.
        meas.Add(new Measure<KassaHerekedi>
        {
            Aggragate = (x) => zalsafenCustomSum(x.Measure),
            FormatAggragate = (tmp_lst) => zalsafenCustomFormatForSum(tmp_lst),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_sum),
            Format = "{0:n0}",
            Sequence = 1,
            IsEnabled = true
        });
        // Count of entries in each cell.
        meas.Add(new Measure<KassaHerekedi>
        {
            Aggragate = (x) => x.Measure.Count(),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.pivot_title_count),
            Format = "{0:n0}",
            Sequence = 2,
            IsEnabled = true
        });
        // The data source lambda captures data, which by now holds only the top-N rows.
        return new PivotViewBuilder<KassaHerekedi>(dx, meas, () => data, true);
    }


    /// <summary>
    /// Invoice report: loads active invoices of one type and keeps the top N books or customers by
    /// converted total, under period columns.
    /// </summary>
    static PivotViewBuilder _fnCalc_MustTop10sales(vmRapor_BaseForPivot _parGelenJenerik)
    {

        var dicAllBooksWithCurrencies = Kesh.Core.ver_LST_yi<Hesap>().Select(uno => new Ikili<string, string>(uno.Id, Isl_Hesap.ver_id_defterWalyutasinin(uno.Id))).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        var _par = _parGelenJenerik.fnConvertTo<vmRapor_TEK_Par_Must_Top10satishlar>().DerinKopyaJson(); //DON'T REMOVE THIS DERIVATIVE CLONE TO NOT MESS THE ORIJINALS! (JUST LIKE ALL OF OTHERS ABOVE AND BELOW)
        // The rate getter is the reciprocal 1 / conversionRateWalyuta, so mixed-currency totals
        // divide by the stored rate: ToplamPara 200 with rate 4 adds 50. With one currency the
        // getter is not called.
        var zalsafenCustomSum = _fnCustomSum_Sum<Fatura>(uno => uno.ToplamPara, uno => uno.id_defter, uno => 1 / uno.conversionRateWalyuta, dicAllBooksWithCurrencies);
        var zalsafenCustomFormatForSum = _fnCustomSum_Format<Fatura>(uno => uno.ToplamPara, uno => uno.id_defter, uno => 1 / uno.conversionRateWalyuta, dicAllBooksWithCurrencies);

//LEADERPIVOT PARTS


        var dx = new List<Dimension<Fatura>>();
        var meas = new List<Measure<Fatura>>();

        // Period columns are keyed on the invoice date.
        dx.AddRange(fnDivideByPeriodForColumns<Fatura>((_enDatePeriodDivision)_par.datePeriodForDivision, (fat) => fat.Tarihi));

        if (_par.byBookOrCustomer == YrdStrFormat.Degeri(neAraniyor.Hesap))
        {
            // Book grouping: OrderByValue divides ToplamPara by conversionRateWalyuta on every
            // row, so each rate must be non-zero here, since decimal division by zero throws.
            dx.Add(new Dimension<Fatura>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
                GroupValue = (fat) => fat.id_defter,
                HeaderValue = (fat) => fat.GUI_HesapOrtak,
                OrderByValue = (tmpLst) => tmpLst.Sum(uno => uno.ToplamPara / uno.conversionRateWalyuta),
                IsRow = true,
                IsExpanded = false,
                Sequence = 0,
                IsEnabled = true
            });

            // The customer level has no OrderByValue and is sorted ascending through IsAscending.
            dx.Add(new Dimension<Fatura>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_customerSingular),
                GroupValue = (fat) => fat.id_must1,
                HeaderValue = (fat) => fat.GUI_KimeDegisli,
                IsRow = true,
                IsExpanded = false,
                Sequence = 1,
                IsAscending = true,
                IsEnabled = true
            });
        }
        else
        {
            // Customer grouping: customer rows, then book under each, both ordered by the
            // converted total.
            dx.Add(new Dimension<Fatura>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_customerSingular),
                GroupValue = (fat) => fat.id_must1,
                HeaderValue = (fat) => fat.GUI_KimeDegisli,
                OrderByValue = (tmpLst) => tmpLst.Sum(uno => uno.ToplamPara / uno.conversionRateWalyuta),
                IsRow = true,
                IsExpanded = false,
                Sequence = 0,
                IsEnabled = true
            });
            dx.Add(new Dimension<Fatura>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
                GroupValue = (fat) => fat.id_defter,
                HeaderValue = (fat) => fat.GUI_HesapOrtak,
                OrderByValue = (tmpLst) => tmpLst.Sum(uno => uno.ToplamPara / uno.conversionRateWalyuta),
                IsRow = true,
                IsExpanded = false,
                Sequence = 1,
                IsEnabled = true
            });
        }


        meas.Add(new Measure<Fatura>
        {
            Aggragate = (x) => zalsafenCustomSum(x.Measure),
            FormatAggragate = (tmp_lst) => zalsafenCustomFormatForSum(tmp_lst),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_sum),
            Format = "{0:n0}",
            Sequence = 1,
            IsEnabled = true
        });
        meas.Add(new Measure<Fatura>
        {
            Aggragate = (x) => x.Measure.Count(),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.pivot_title_count),
            Format = "{0:n0}",
            Sequence = 2,
            IsEnabled = true
        });
        // Rows are loaded after the pivot parts are defined; the builder's data lambda is created
        // only after this block has filled data.
        var data = new List<Fatura> { };
        using (var trans = YerliDb.verBag())
        {
            var valid_status = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
            // whichInvoiceType selects one invoice type, and only invoices of it with the valid
            // status are read.
            var type_needed = _par.whichInvoiceType;
            var q = trans.Table<Fatura>().Where(uno => uno.Tipi == type_needed && uno.StatusIsAktif == valid_status);
            // tarihler stays null when fSenaGaramazdan is true and is used only inside the date
            // branch.
            Ikili<DateTime, DateTime>tarihler=null;
            if (!_par.fSenaGaramazdan) {
                tarihler = new Ikili<DateTime, DateTime> { };
                OrtElz.TarihleriSirala(_par.TarihBas, _par.TarihSon).DoIfNotNull(ishlenen => {
                    tarihler.Key = ishlenen.Item1;
                    tarihler.Value = ishlenen.Item2;
                });
                q = q.Where(uno => uno.Tarihi >= tarihler.Key && uno.Tarihi <= tarihler.Value);
            }
            var lstBooks = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, _par.parDefter);
            if (lstBooks.isVarElemanBunda())
            {
                // Book and customer filters are added only for non-empty allowed lists, built on
                // this connection like the cash report.
                q = q._fnCustomWhere(YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(trans, lstBooks, SqlMap.Fat.id_defter.fnTekObjeListeHalinde()));
            }
            var lstMusts = Terminal.fnVer_izinliListeyi(neAraniyor.Musteri, _par.parMust);
            if (lstMusts.isVarElemanBunda())
            {
                q = q._fnCustomWhere(YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(trans, lstMusts, SqlMap.Fat.id_must1.fnTekObjeListeHalinde()));
            }
            data = q.ToList();
            // Top N groups by book or customer, ranked by ToplamPara / conversionRateWalyuta
            // descending.
            if (_par.byBookOrCustomer == YrdStrFormat.Degeri(neAraniyor.Hesap))
            {
                var topNDictkeys = data.GroupBy(uno => uno.id_defter).OrderByDescending(grp => grp.Sum(uno => uno.ToplamPara / uno.conversionRateWalyuta)).Take((int)_par.topHowMany).Select(grp => grp);
                data = topNDictkeys.SelectMany(uno => uno).ToList();
            }
            else
            {
                var topNDictkeys = data.GroupBy(uno => uno.id_must1).OrderByDescending(grp => grp.Sum(uno => uno.ToplamPara / uno.conversionRateWalyuta)).Take((int)_par.topHowMany).Select(grp => grp);
                data = topNDictkeys.SelectMany(uno => uno).ToList();
            }
        }
        return new PivotViewBuilder<Fatura>(dx, meas, () => data, true);
    }

    /// <summary>
    /// Profit/loss report: runs the product profit/loss calculation over a wide window and keeps
    /// the top N products, customers, books or second customers by sluj_TapawutDecimal.
    /// </summary>
    static PivotViewBuilder _fnCalc_ProfitLossTop10(vmRapor_BaseForPivot _parGelenJenerik)
    {
        var dicAllBooksWithCurrencies = Kesh.Core.ver_LST_yi<Hesap>().Select(uno => new Ikili<string, string>(uno.Id, Isl_Hesap.ver_id_defterWalyutasinin(uno.Id))).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        var _par = _parGelenJenerik.fnConvertTo<vmRapor_TEK_Par_GelirGider_Top10>().DerinKopyaJson();

        // A plain sum of sluj_TapawutDecimal with no currency handling, and labels are formatted
        // without a book.
        Func<IEnumerable<_rprKarZarar_CikisTek>, decimal> zalsafenCustomSum = (tmp_lst) => tmp_lst.Sum(uno => uno.sluj_TapawutDecimal);

        Func<IEnumerable<_rprKarZarar_CikisTek>, string> zalsafenCustomFormatForSum = (tmp_lst) => 
        {
            return YrdStrFormat.ParayiFormatla(zalsafenCustomSum(tmp_lst)); 
        
        };

//LEADERPIVOT PARTS
        var dx = new List<Dimension<_rprKarZarar_CikisTek>>();
        var meas = new List<Measure<_rprKarZarar_CikisTek>>();


        // sluj_realTarihi is nullable and read with .Value, so a row without a date throws
        // InvalidOperationException when the columns group it.
        dx.AddRange(fnDivideByPeriodForColumns<_rprKarZarar_CikisTek>((_enDatePeriodDivision)_par.datePeriodForDivision, (kz) => kz.sluj_realTarihi.Value));

        var data = new List<_rprKarZarar_CikisTek>();

        // The calculation window starts at today minus and plus 100 years.
        var parSenkron = new vmRapor_TEK_Par_GelirGider_UrunBazinda()
        {
            TarihBas = DateTime.Today.AddYears(-100),
            TarihSon = DateTime.Today.AddYears(100)
        };
        var lstIzinliIds = Terminal.fnVer_izinliListeyi(neAraniyor.Urun, _par.parUrun);

        using (var queryDB = YerliDb.verBag())
        {
            var fatRow_first = queryDB.Table<Fatura>().OrderBy(uno => uno.Tarihi).FirstOrDefault();
            // The window is widened to the earliest and latest invoice dates when they fall
            // outside it.
            if (fatRow_first != null && fatRow_first.Tarihi < parSenkron.TarihBas) parSenkron.TarihBas = fatRow_first.Tarihi.toTarihBas();
            var fatRow_last = queryDB.Table<Fatura>().OrderByDescending(uno => uno.Tarihi).FirstOrDefault();
            if (fatRow_last != null && fatRow_last.Tarihi > parSenkron.TarihSon) parSenkron.TarihSon = fatRow_last.Tarihi.toTarihSon();

            // An empty allowed-product list is replaced by all cached products, and if that is
            // still empty, by the single OrtElz.DummyNonExitsentId, so the list handed on always
            // has at least one element.
            if (lstIzinliIds.isYokElemanBunda())
            {
                lstIzinliIds = Kesh.Core.ver_LST_yi<Urun>().Select(uno => uno.Id).ToList();
            }
            if (lstIzinliIds.isYokElemanBunda())
            {
                lstIzinliIds = OrtElz.DummyNonExitsentId.fnTekObjeListeHalinde();
            }
            parSenkron.Urunler = new Bulunanlar<AraPar_Urun> { sonucTipi = enAramaSonucu.cokluSecildi, lstSonuc = lstIzinliIds, ParamsArama = new AraPar_Urun() };
        }

        // When fSenaGaramazdan is false, the user's dates replace the widened window.
        if (!_par.fSenaGaramazdan)
        {
            parSenkron.TarihBas = _par.TarihBas;
            parSenkron.TarihSon = _par.TarihSon;
        }
        // Customer and book filters are passed on as deep copies rather than the parameter objects
        // themselves.
        if (_par.parMust != null)
        {
            parSenkron.Musderiler_CikanYeri = _par.parMust.DerinKopyaJson();
        }
        if (_par.parDefter != null)
        {
            parSenkron.Defterler = _par.parDefter.DerinKopyaJson();
        }

        // Filters this report does not offer are set to null, and the flags below fix how the
        // calculation runs.
        parSenkron.Musderiler_CikanYeri_Customer2 = null;
        parSenkron.Musderiler_GirenYeri = null;
        parSenkron.Terminals = null;
        parSenkron.Ambarlar = null;
        parSenkron.isAyriHareketlerOlsun = true;
        parSenkron.fCikisFiyatlarinaGoreGruplaraAyir = false;
        parSenkron.tryToCalcGirisWozwratsyz = true;
        parSenkron.fCikisiOlmayanlari0olarakGoster = false; //with false, we are sure that there are no null getter in below (eg:.MalAkisi_Cikis.Always_Okay_hesapId) operations!
        parSenkron.urunStoguTarihBazliOlsun = false;
        // Rows are kept only when MalAkisi_Cikis is set and both IsCikisiOlmayip0olarakEklenen and
        // IsUrunSayisiEkside are false.
        data = _rprKarZarar_Kendisi.fnHesapla(parSenkron, false).lstNetije.Where(uno => uno.MalAkisi_Cikis != null && !uno.IsCikisiOlmayip0olarakEklenen && !uno.IsUrunSayisiEkside).ToList();
        // Top N groups by the key chosen in groupByWhat, ranked by summed sluj_TapawutDecimal
        // descending; any value other than product, customer or book groups by sluj_must2_id.
        if (_par.groupByWhat == YrdStrFormat.Degeri(neAraniyor.Urun))
        {
            var topNDictkeys = data.GroupBy(uno => uno.UrunId).OrderByDescending(grp => grp.Sum(uno => uno.sluj_TapawutDecimal)).Take((int)_par.topHowMany).Select(grp => grp);
            data = topNDictkeys.SelectMany(uno => uno).ToList();
        }else if (_par.groupByWhat == YrdStrFormat.Degeri(neAraniyor.Musteri))
        {
            var topNDictkeys = data.GroupBy(uno => uno.sluj_must_id).OrderByDescending(grp => grp.Sum(uno => uno.sluj_TapawutDecimal)).Take((int)_par.topHowMany).Select(grp => grp);
            data = topNDictkeys.SelectMany(uno => uno).ToList();
        }
        else if (_par.groupByWhat == YrdStrFormat.Degeri(neAraniyor.Hesap))
        {
            var topNDictkeys = data.GroupBy(uno => uno.MalAkisi_Cikis.hesapId).OrderByDescending(grp => grp.Sum(uno => uno.sluj_TapawutDecimal)).Take((int)_par.topHowMany).Select(grp => grp);
            data = topNDictkeys.SelectMany(uno => uno).ToList();
        }
        else
        {
            var topNDictkeys = data.GroupBy(uno => uno.sluj_must2_id).OrderByDescending(grp => grp.Sum(uno => uno.sluj_TapawutDecimal)).Take((int)_par.topHowMany).Select(grp => grp);
            data = topNDictkeys.SelectMany(uno => uno).ToList();
        }

        // The row dimensions follow the same choice, with the grouping key first and a second
        // level after it, using MalAkisi_Cikis.hesapId for the book.
        if (_par.groupByWhat == YrdStrFormat.Degeri(neAraniyor.Urun))
        {
            dx.Add(new Dimension<_rprKarZarar_CikisTek>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_skuProductSingular),
                GroupValue = (flow) => flow.UrunId,
                HeaderValue = (flow) => Kesh.Get._iSlujAdi<Urun>(flow.UrunId),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 0,
                IsEnabled = true
            });
            dx.Add(new Dimension<_rprKarZarar_CikisTek>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
                GroupValue = (flow) => flow.MalAkisi_Cikis.hesapId,
                HeaderValue = (flow) => Kesh.Get._iSlujAdi<Hesap>(flow.MalAkisi_Cikis.hesapId),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 1,
                IsEnabled = true
            });
        }
        else if (_par.groupByWhat == YrdStrFormat.Degeri(neAraniyor.Musteri))
        {
            dx.Add(new Dimension<_rprKarZarar_CikisTek>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_customerSingular),
                GroupValue = (flow) => flow.sluj_must_id,
                HeaderValue = (flow) => Kesh.Get._iSlujAdi<Kontragent>(flow.sluj_must_id),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 0,
                IsEnabled = true
            });
            dx.Add(new Dimension<_rprKarZarar_CikisTek>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
                GroupValue = (flow) => flow.MalAkisi_Cikis.hesapId,
                HeaderValue = (flow) => Kesh.Get._iSlujAdi<Hesap>(flow.MalAkisi_Cikis.hesapId),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 1,
                IsEnabled = true
            });
        }
        else if (_par.groupByWhat == YrdStrFormat.Degeri(neAraniyor.Hesap))
        {
            dx.Add(new Dimension<_rprKarZarar_CikisTek>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
                GroupValue = (flow) => flow.MalAkisi_Cikis.hesapId,
                HeaderValue = (flow) => Kesh.Get._iSlujAdi<Hesap>(flow.MalAkisi_Cikis.hesapId),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 0,
                IsEnabled = true
            });
            dx.Add(new Dimension<_rprKarZarar_CikisTek>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_customerSingular),
                GroupValue = (flow) => flow.sluj_must_id,
                HeaderValue = (flow) => Kesh.Get._iSlujAdi<Kontragent>(flow.sluj_must_id),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 1,
                IsEnabled = true
            });
        }
        else
        {
            dx.Add(new Dimension<_rprKarZarar_CikisTek>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_customerSecondSingular),
                GroupValue = (flow) => flow.sluj_must2_id,
                HeaderValue = (flow) => Kesh.Get._iSlujAdi<Kontragent>(flow.sluj_must2_id),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 0,
                IsEnabled = true
            });
            dx.Add(new Dimension<_rprKarZarar_CikisTek>
            {
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
                GroupValue = (flow) => flow.MalAkisi_Cikis.hesapId,
                HeaderValue = (flow) => Kesh.Get._iSlujAdi<Hesap>(flow.MalAkisi_Cikis.hesapId),
                OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
                IsRow = true,
                IsExpanded = false,
                Sequence = 1,
                IsEnabled = true
            });
        }

        meas.Add(new Measure<_rprKarZarar_CikisTek>
        {
            Aggragate = (x) => zalsafenCustomSum(x.Measure),
            FormatAggragate = (tmp_lst) => zalsafenCustomFormatForSum(tmp_lst),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.total_generally),
            Format = "{0:n0}",
            Sequence = 1,
            IsEnabled = true
        });

        meas.Add(new Measure<_rprKarZarar_CikisTek>
        {
            Aggragate = (x) => x.Measure.Count(),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.pivot_title_count),
            Format = "{0:n0}",
            Sequence = 2,
            IsEnabled = true
        });
        // The quantity measure, summing ortakMiktar, is added only for product grouping.
        if (_par.groupByWhat == YrdStrFormat.Degeri(neAraniyor.Urun))
        {
            meas.Add(new Measure<_rprKarZarar_CikisTek>
            {
                Aggragate = (x) => x.Measure.Sum(uno => uno.ortakMiktar),
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_quantity_generally),
                Format = "{0:n0}",
                Sequence = 2,
                IsEnabled = true
            });

        }
        return new PivotViewBuilder<_rprKarZarar_CikisTek>(dx, meas, () => data, true);
    }



    /// <summary>
    /// Sales-and-expenses report: one book row dimension with sale and expense totals under period
    /// columns. Profit and difference totals are added when those columns are requested. Problem
    /// texts from the profit calculation go out through lst_problems.
    /// </summary>
    static PivotViewBuilder _fnCalc_SalesAndExpenses(vmRapor_BaseForPivot _parGelenJenerik, out List<string>lst_problems)
    {
        // lst_problems starts null, so every path leaves it assigned.
        lst_problems = null;
        var dicAllBooksWithCurrencies = Kesh.Core.ver_LST_yi<Hesap>().Select(uno => new Ikili<string, string>(uno.Id, Isl_Hesap.ver_id_defterWalyutasinin(uno.Id))).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        var _par = _parGelenJenerik.fnConvertTo<vmRapor_TEK_Par_SalesAndExpenses>().DerinKopyaJson();
        // A null parameter copy stops the report with an exception.
        if (_par == null)
        {
            throw new Exception("parNormal in rprPivotBase is null");
        }

        var data = new List<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>();
        var problems = new List<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>();
        var dx = new List<Dimension<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>>();
        var meas = new List<Measure<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>>();

        // Period columns are keyed on sluj_tarihi.
        dx.AddRange(fnDivideByPeriodForColumns<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>((_enDatePeriodDivision)_par.datePeriodForDivision, (ks) => ks.sluj_tarihi));
        // The profit/loss calculation runs only when a profit or difference column is requested.
        if (_par.isProfitLossColumnIncluded || _par.isDiffColumnIncluded)
        {
            var _parSenkronize = new vmRapor_TEK_Par_GelirGider_UrunBazinda();
            // The allowed-product list is read with a null filter; only a null result is replaced
            // by all cached products, and an empty list is passed on as it is.
            var lstIzinliIds = Terminal.fnVer_izinliListeyi(neAraniyor.Urun, null); _parSenkronize.TarihBas = _par.TarihBas; _parSenkronize.TarihSon = _par.TarihSon;
            // All-time reports use the full DateTime range.
            if (_par.fSenaGaramazdan)
            {
                _parSenkronize.TarihBas = DateTime.MinValue;
                _parSenkronize.TarihSon = DateTime.MaxValue;
            }
            if (lstIzinliIds == null)
            {
                lstIzinliIds = Kesh.Core.ver_LST_yi<Urun>().Select(uno => uno.Id).ToList();
            }
            _parSenkronize.Urunler = new Bulunanlar<AraPar_Urun> { sonucTipi = enAramaSonucu.cokluSecildi, lstSonuc = lstIzinliIds };
            _parSenkronize.Defterler = _par.parDefter.DerinKopyaJson();
            _parSenkronize.isAyriHareketlerOlsun = true;
            _parSenkronize.urunStoguTarihBazliOlsun = false;
            _parSenkronize.fCikisFiyatlarinaGoreGruplaraAyir = false;
            var bOhn = _rprKarZarar_Kendisi.fnHesapla(_parSenkronize, false).lstNetije;
            if (bOhn.isVarElemanBunda())
            {
                // Each calculated row is wrapped with GelirGider set and precalculated. A row with
                // a non-empty sluj_problem goes to problems instead of data, so it adds nothing to
                // the totals.
                bOhn.ForEach(uno =>
                {
                    var uNew = new vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense { GelirGider = uno };
                    uNew.fnPrecalcVals();

                    if (uNew.sluj_problem.isBosh())
                    {
                        data.Add(uNew);
                    } else
                    {
                        problems.Add(uNew);
                    }
                });

            }

            if (problems.isVarElemanBunda()) {
                // Problem texts are collected through _fnMakeUniqueAndSort.
                lst_problems = problems.Select(uno=>uno.sluj_problem)._fnMakeUniqueAndSort(true,false);
            } else
                lst_problems = null;
        }

        // Sales invoices and expense cash entries are loaded into the same row list as the profit
        // rows.
        using (var trans = YerliDb.verBag())
        {
            var lstBooks = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, _par.parDefter);
            var valid_status = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
            var saletype = YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN);
            var expensetype = YrdStrFormat.Degeri(enKasIslTipi.cikan_Cykdajy);
            var q_sale = trans.Table<Fatura>().Where(uno => uno.Tipi == saletype && uno.StatusIsAktif == valid_status);

            var q_expense = trans.Table<KassaHerekedi>().Where(uno => uno.Tipi == expensetype && uno.StatusIsAktif == valid_status);

            if (!_par.fSenaGaramazdan) {
                // The two values from TarihleriSirala are used as an inclusive range on both
                // queries.
                var (tarihBas,tarihSon) = OrtElz.TarihleriSirala(_par.TarihBas, _par.TarihSon);
                q_sale = q_sale.Where(uno => uno.Tarihi >= tarihBas && uno.Tarihi <= tarihSon);
                q_expense = q_expense.Where(uno => uno.Tarihi >= tarihBas && uno.Tarihi <= tarihSon);
            }
            // Here the book filter is applied whenever the allowed list is not null.
            if (lstBooks != null)
            {
                q_sale = q_sale._fnCustomWhere(trans , lstBooks, SqlMap.Fat.id_defter);
                q_expense = q_expense._fnCustomWhere(trans , lstBooks, SqlMap.Kasa.id_defter1);
            }

            var en = q_sale.ToList();
            var ay = q_expense.ToList();

            // Each invoice becomes a row with Fat set, each cash entry a row with Kasa set.
            en.ForEach(uno => { data.Add(new vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense { Fat = uno }); });
            ay.ForEach(uno => { data.Add(new vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense { Kasa = uno }); });
        }

        // fnPrecalcVals runs for every row in data, including the profit rows already
        // precalculated above.
        data.ForEach(uno =>
        {
            uno.fnPrecalcVals();
        });


        // Four sum-and-label pairs share the book and rate getters and differ only in the amount
        // read.
        Func<IEnumerable<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>, decimal> sale_customSum = _fnCustomSum_Sum<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(uno => uno.sluj_miktar_sale, uno => uno.sluj_id_defter, uno => uno.sluj_conversionrate, dicAllBooksWithCurrencies);
        Func<IEnumerable<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>, string> sale_customFormatForSum = _fnCustomSum_Format<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(uno => uno.sluj_miktar_sale, uno => uno.sluj_id_defter, uno => uno.sluj_conversionrate, dicAllBooksWithCurrencies);


        Func<IEnumerable<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>, decimal> profit_customSum = _fnCustomSum_Sum<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(uno => uno.sluj_miktar_gelirgider, uno => uno.sluj_id_defter, uno => uno.sluj_conversionrate, dicAllBooksWithCurrencies);
        Func<IEnumerable<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>, string> profit_customFormatForSum = _fnCustomSum_Format<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(uno => uno.sluj_miktar_gelirgider, uno => uno.sluj_id_defter, uno => uno.sluj_conversionrate, dicAllBooksWithCurrencies);



        Func<IEnumerable<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>, decimal> expense_customSum = _fnCustomSum_Sum<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(uno => uno.sluj_miktar_expense, uno => uno.sluj_id_defter, uno => uno.sluj_conversionrate, dicAllBooksWithCurrencies);
        Func<IEnumerable<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>, string> expense_customFormatForSum = _fnCustomSum_Format<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(uno => uno.sluj_miktar_expense, uno => uno.sluj_id_defter, uno => uno.sluj_conversionrate, dicAllBooksWithCurrencies);



        // The per-row amount is sluj_miktar_gelirgider - sluj_miktar_expense. A profit row with 30
        // and no expense gives 30, an expense row of 20 gives -20, and the group total is 10. The
        // zero filter applies to this difference.
        Func<IEnumerable<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>, decimal> diff_customSum = _fnCustomSum_Sum<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(uno => uno.sluj_miktar_gelirgider - uno.sluj_miktar_expense, uno => uno.sluj_id_defter, uno => uno.sluj_conversionrate, dicAllBooksWithCurrencies);
        Func<IEnumerable<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>, string> diff_customFormatForSum = _fnCustomSum_Format<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(uno => uno.sluj_miktar_gelirgider - uno.sluj_miktar_expense, uno => uno.sluj_id_defter, uno => uno.sluj_conversionrate, dicAllBooksWithCurrencies);



        // The only row dimension is the book, ordered by its sale total.
        dx.Add(new Dimension<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>
        {
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
            GroupValue = (fat) => fat.sluj_id_defter,
            HeaderValue = (fat) => fat.sluj_adi_defter,
            OrderByValue = (tmpLst) => sale_customSum(tmpLst),
            IsRow = true,
            IsExpanded = false,
            Sequence = 0,
            IsEnabled = true
        });


        // The sale column is always shown.
        meas.Add(new Measure<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>
        {
            Aggragate = (x) => sale_customSum(x.Measure),
            FormatAggragate = (tmp_lst) => sale_customFormatForSum(tmp_lst),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_invoiceSingular_saleType),
            Format = "{0:n0}",
            Sequence = 1,
            IsEnabled = true
        });

        // The profit column is added only when isProfitLossColumnIncluded is set.
        if (_par.isProfitLossColumnIncluded)
            meas.Add(new Measure<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>
            {
                Aggragate = (x) => profit_customSum(x.Measure),
            FormatAggragate = (tmp_lst) => profit_customFormatForSum(tmp_lst),
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.UI_EnUst_Raporlar_GelirGider),
            Format = "{0:n0}",
                Sequence = 2,
                IsEnabled = true
            });

        // The expense column is always shown.
        meas.Add(new Measure<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>
        {
            Aggragate = (x) => expense_customSum(x.Measure),
            FormatAggragate = (tmp_lst) => expense_customFormatForSum(tmp_lst),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.tipfat_cikan_masraf_kisa),
            Format = "{0:n0}",
            Sequence = 3,
            IsEnabled = true
        });

        // The difference column is added only when isDiffColumnIncluded is set.
        if (_par.isDiffColumnIncluded)
            meas.Add(new Measure<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>
            {
                Aggragate = (x) => diff_customSum(x.Measure),
            FormatAggragate = (tmp_lst) => diff_customFormatForSum(tmp_lst),
                DisplayValue = Dil.klYazi.ToYazi(enYazilar.difference_generally),
            Format = "{0:n0}",
                Sequence = 4,
                IsEnabled = true
            });


        // The data lambda returns sales, expense and valid profit rows together.
        return new PivotViewBuilder<vmRapor_TEK_Par_SalesAndExpenses.UnoSaleOrExpense>(dx, meas, () => data, true);
    }

    /// <summary>
    /// Product report: loads non-promo goods movements of one invoice type, keeps the top N
    /// products by quantity or money, and shows product, then book rows under period columns.
    /// </summary>
    static PivotViewBuilder _fnCalc_UrunTop10sales(vmRapor_BaseForPivot _parGelenJenerik)
    {
        var dicAllBooksWithCurrencies = Kesh.Core.ver_LST_yi<Hesap>().Select(uno => new Ikili<string, string>(uno.Id, Isl_Hesap.ver_id_defterWalyutasinin(uno.Id))).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        var _par = _parGelenJenerik.fnConvertTo<vmRapor_TEK_Par_Urun_Top10satishlar>().DerinKopyaJson();
        var data = new List<vwHarytHereketi>();
        // byCount is true only when bySumOrCount equals the neAraniyor.Urun value; any other value
        // ranks by money.
        var byCount = true; if (_par.bySumOrCount != YrdStrFormat.Degeri(neAraniyor.Urun)) byCount = false;
        // CIKAN_MASRAF invoices always rank by quantity, whatever bySumOrCount holds.
        if (_par.whichInvoiceType == YrdStrFormat.Degeri(enFatTipi.CIKAN_MASRAF)) byCount = true;
        using (var trans = YerliDb.verBag())
        {
            var valid_status = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
            var type_needed = _par.whichInvoiceType;
            // Rows are read only when isYanlis equals the valid status and IsPromo is false.
            var q = trans.Table<vwHarytHereketi>().Where(uno => uno.FaturaTipi == type_needed && uno.isYanlis == valid_status && uno.IsPromo == false);
            if (!_par.fSenaGaramazdan) {
                var tarihler = new Ikili<DateTime, DateTime> { };
                OrtElz.TarihleriSirala(_par.TarihBas, _par.TarihSon).DoIfNotNull(ishlenen => {
                    tarihler.Key = ishlenen.Item1;
                    tarihler.Value = ishlenen.Item2;
                });
                q = q.Where(uno => uno.FaturaTarihi >= tarihler.Key && uno.FaturaTarihi <= tarihler.Value);
            }
            // Product, customer and book filters are each added only for a non-empty allowed list.
            var lstProducts = Terminal.fnVer_izinliListeyi(neAraniyor.Urun, _par.parUrun);
            if (lstProducts.isVarElemanBunda())
            {
                q = q._fnCustomWhere(trans, lstProducts, SqlMap.MalAkisi.UrunId);
            }
            var lstMusts = Terminal.fnVer_izinliListeyi(neAraniyor.Musteri, _par.parMust);
            if (lstMusts.isVarElemanBunda())
            {
                q = q._fnCustomWhere(trans, lstMusts, SqlMap.MalAkisi.MustId);
            }
            var lstBooks = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, _par.parDefter);
            if (lstBooks.isVarElemanBunda())
            {
                q = q._fnCustomWhere(trans, lstBooks, SqlMap.MalAkisi.hesapId);
            }
            data = q.ToList();
            // Top N products are ranked by summed esasOlcu_SayisiToplam in count mode, or by
            // summed Fiyat_Toplam otherwise.
            if (byCount)
            {
                var topNDictkeys = data.GroupBy(uno => uno.UrunId).OrderByDescending(grp => grp.Sum(uno => uno.esasOlcu_SayisiToplam)).Take((int)_par.topHowMany).Select(grp => grp);
                data = topNDictkeys.SelectMany(uno => uno).ToList();
            }
            else
            {
                var topNDictkeys = data.GroupBy(uno => uno.UrunId).OrderByDescending(grp => grp.Sum(uno => uno.Fiyat_Toplam)).Take((int)_par.topHowMany).Select(grp => grp);
                data = topNDictkeys.SelectMany(uno => uno).ToList();
            }
        }

//LEADERPIVOT PART
        var dx = new List<Dimension<vwHarytHereketi>>();
        var meas = new List<Measure<vwHarytHereketi>>();


        // Unlike _fnCustomSum_Sum, no zero rows are dropped here, so in money mode every row's
        // hesapId must be a key of dicAllBooksWithCurrencies.
        Func<IEnumerable<vwHarytHereketi>, decimal> zalsafenCustomSum = (tmp_lst) =>
        {
            if (byCount) return tmp_lst.Sum(uno => uno.esasOlcu_SayisiToplam);
            // One currency sums orj_fyt_toplam; mixed currencies sum Fiyat_Toplam instead.
            if (tmp_lst.Select(uno => dicAllBooksWithCurrencies[uno.hesapId]).Distinct().Count() == 1)
            {
                return tmp_lst.Sum(uno => uno.orj_fyt_toplam);
            }
            return tmp_lst.Sum(uno => uno.Fiyat_Toplam);
        };
        Func<IEnumerable<vwHarytHereketi>, string> zalsafenCustomFormatForSum = (tmp_lst) =>
        {
            var sonuc = zalsafenCustomSum(tmp_lst);
            if (byCount)
            {
                // The unit comes from the first row's product, so tmp_lst must hold at least one
                // row.
                var product = Kesh.Get.Kopyasi<Urun>(tmp_lst.First().UrunId); 
                if (product == null)
                {
                    // A product missing from the cache gives the number with no decimals and an
                    // unknown-category marker.
                    return Dil.klYazi.Anx(Dil.klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(sonuc, 0)), enYazilar.other_category_qstMarksUnknown);
                }
                else
                {
                    // A known product is formatted through _UrunSayisi with its OlcuBirimi.
                    return new _UrunSayisi(sonuc, product.OlcuBirimi, product.OlcuBirimi, 1).fnFormatla_EskiUsulde();
                }
            }
            else
            {
                // This currency test must match the one in zalsafenCustomSum, so the label fits the
                // kind of total.
                if (tmp_lst.Select(uno=>dicAllBooksWithCurrencies[uno.hesapId]).Distinct().Count() == 1)
                {
                    // With one currency, the first row's book supplies it.
                    return YrdStrFormat.ParayiFormatla(sonuc, tmp_lst.First().hesapId);
                } else
                return YrdStrFormat.ParayiFormatla(sonuc);
            }
        };



        // Period columns are keyed on the invoice date.
        dx.AddRange(fnDivideByPeriodForColumns<vwHarytHereketi>((_enDatePeriodDivision)_par.datePeriodForDivision, (flow) => flow.FaturaTarihi));
        // Product rows, then book under each, both ordered by the same sum the total measure uses.
        dx.Add(new Dimension<vwHarytHereketi>
        {
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_skuProductSingular),
            GroupValue = (flow) => flow.UrunId,
            HeaderValue = (flow) => Kesh.Get._iSlujAdi<Urun>(flow.UrunId),
            OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
            IsRow = true,
            IsExpanded = false,
            Sequence = 0,
            IsEnabled = true
        });
        dx.Add(new Dimension<vwHarytHereketi>
        {
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.common_bookSingular),
            GroupValue = (flow) => flow.hesapId,
            HeaderValue = (flow) => Kesh.Get._iSlujAdi<Hesap>(flow.hesapId),
            OrderByValue = (tmpLst) => zalsafenCustomSum(tmpLst),
            IsRow = true,
            IsExpanded = false,
            Sequence = 1,
            IsEnabled = true
        });
        // Total column, with a label by quantity unit or currency depending on byCount.
        meas.Add(new Measure<vwHarytHereketi>
        {
            Aggragate = (x) => zalsafenCustomSum(x.Measure),
            FormatAggragate = (tmp_lst) => zalsafenCustomFormatForSum(tmp_lst),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.total_generally),
            Format = "{0:n0}",
            Sequence = 1,
            IsEnabled = true
        });
        // Count of movement rows in each cell.
        meas.Add(new Measure<vwHarytHereketi>
        {
            Aggragate = (x) => x.Measure.Count(),
            DisplayValue = Dil.klYazi.ToYazi(enYazilar.pivot_title_count),
            Format = "{0:n0}",
            Sequence = 2,
            IsEnabled = true
        });
        // The data lambda captures the top-N movement rows.
        return new PivotViewBuilder<vwHarytHereketi>(dx, meas, () => data, true);
    }
}
