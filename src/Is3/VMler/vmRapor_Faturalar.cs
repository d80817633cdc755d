/*
 * Loads invoice search results into a filterable grid, adds repayment figures for qualifying
 * invoices, and prints or exports the visible rows as an Excel report. After the database read,
 * outgoing credit or part-paid invoices that have a closing date get a paid amount from cash
 * payments summed per special code, plus a remaining amount, percentages and colours. The same
 * database job groups the individual cash movements by tag, and the report builder later reads
 * that grouping. The last search parameters are deep-copied so the whole pass can be rerun. The
 * grid footer shows row counts, totals and averages per currency.
 */
using Is3.AramaIslemleri;
using Is3.Dil;
using Is3.Filtre;
using Is3.Islemler;
using Is3.JenerikExcelExport;
using Is3.Tipler;
using Obnero;
using Obnero.Ortak;
using SQLite;
using Syncfusion.XlsIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static Evletec.JenerikExcelExport.TekExcelRaporu_Temel;



namespace Is3.VMler
{
    public class vmRapor_Faturalar : vmBase
    {
        #region props
        /// <summary>
        /// The grid binds to this property. The property is never changed in place: each search or
        /// clear replaces the whole collection, and the setter's change notification makes the view
        /// pick up the new instance.
        /// </summary>
        public FilterableCollection vc_Islemler
        {
            get { return _vc_Islemler; }
            set
            {
                _vc_Islemler = value;
                OnPropertyChanged("vc_Islemler");
            }
        }

        /// <summary>
        /// Only fnBulunduFaturalar sets the saved parameters, so this stays false until the first
        /// search has finished.
        /// </summary>
        public bool CanRecalculate => _paramsForCalc != null;

        /// <summary>
        /// Cash movements grouped by their tag. Each list is newest first, because the source rows
        /// are sorted before grouping. The map is rebuilt on every search and read only by the
        /// starred column in fnOlusturRaporu.
        /// </summary>
        Dictionary<string, List<KassaHerekedi>> dic_kasalar_byFatOzelKod;

        private FilterableCollection _vc_Islemler = new FilterableCollection(new ObservableCollection<Fatura>(), typeof(Fatura), null);
        /// <summary>
        /// Deep copy of the last search result. fnRecalculate replays it.
        /// </summary>
        Bulunanlar<AraPar_Fatura> _paramsForCalc;
        #endregion props

        #region ctor/init
        public vmRapor_Faturalar()
        {
            // Starts with an empty list and no footer function, so the grid shows no summary line
            // until a search runs.
            fnTemizle();
        }

        private void fnTemizle()
        {
            var zz_islemler = new ObservableCollection<Fatura>();
            vc_Islemler = new FilterableCollection(zz_islemler, typeof(Fatura), null);
        }

        /// <summary>
        /// Recalculate yapar.
        /// </summary>
        public async Task fnRecalculate()
        {
            // Does nothing until a search has run, because there are no parameters to replay yet.
            if (!CanRecalculate) return;
            await fnBulunduFaturalar(_paramsForCalc);
        }
        #endregion ctor/init

        #region Do
        public async Task fnBulunduFaturalar(Bulunanlar<AraPar_Fatura> tapylanlar)
        {
            // Copied before anything else, so a recalculation replays exactly this search even if
            // the caller's object changes later.
            _paramsForCalc = tapylanlar.DerinKopyaJson();
            // CanRecalculate has no setter, so its change must be raised by hand here, where it
            // may have just turned true.
            OnPropertyChanged("CanRecalculate");
            // The wait window covers only the database read; it is stopped before the in-memory
            // processing below.
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.UI_Frm_Kasa_tapylanHereketlerBazadanOkalyar);
            await vmRapor_Base.fnBeforeHesapla(enAppPart.Hasabat_Haryt_FakturalarynSanawy, false);

            ObservableCollection<Fatura> zz_sonuc;
            var araSonuc = await Aramalar.fnOku_Fakturalary(tapylanlar);
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

            // The collection holds references to the same Fatura objects as araSonuc. The loop
            // below changes them through araSonuc, and the new values still show in the grid.
            zz_sonuc = new ObservableCollection<Fatura>(araSonuc);

            // Butun aid odenisler
            YerliDb.DoDatabaseJob(dcon =>
            {
                // Ikili'nin Key = ozel kod ve Value = odemelerin toplami
                List<Ikili<string, decimal>> dic_toplanarOdemenler = Obnero.Ortak.Helper_Sqlite.KasaIcin.fnKapatmaTarihliFatura_Kasa_SumOfOdemeler(dcon);
                // Stays empty when there are no payments, so every lookup below falls back to 0
                // and those invoices count as unpaid.
                Dictionary<string, decimal> dic_toplumlar = new Dictionary<string, decimal>();
                if (dic_toplanarOdemenler.isVarElemanBunda())
                {
                    // ToDictionary throws if two entries share the same special code.
                    dic_toplumlar = dic_toplanarOdemenler.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                }

                var zz_onay = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
                var zz_fatNuGiden = YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN);
                var zz_fatOdemeNa_veresiye = YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye);
                var zz_fatOdemeNa_parcaOdemeli = YrdStrFormat.Degeri(enFatTipi_Odemenin.Parca);
                var bugun = DateTime.Today.Date;

                // Only active, outgoing sold invoices with a special code, a closing date and a
                // credit or partial payment type reach the calculation. Every other invoice keeps
                // its closing fields unset, and the report shows those cells blank.
                foreach (var fat in araSonuc)
                {
                    if (fat.specialCode == null || fat.specialCode == OrtElz.BOSH) continue;
                    if (fat.lastDateToCloseThisTransaction == null || fat.Tipi != zz_fatNuGiden) continue;
                    if (fat.odemeTipi != zz_fatOdemeNa_veresiye && fat.odemeTipi != zz_fatOdemeNa_parcaOdemeli) continue;
                    if (fat.StatusIsAktif != zz_onay) continue;

                    // Odeme plani calculation
                    if (fat.sluj_fat_paymentschedule != OrtElz.BOSH)
                    {
                        // The schedule is deserialized only when its JSON text is not empty. This
                        // happens before the expected monthly payment is computed from the
                        // invoice.
                        fat.lstPaymentSchedule = HelperJson.Deserialize<ObservableCollection<Aux_Invc_PayBy>>(fat.sluj_fat_paymentschedule);
                    }
                    fat.GUI_KapatmaExpectedMonthlyPayment = Isl_Fatura._fnCalcExpectedMonthlyPayment_Str(fat);

                    decimal zz_toplamparasi = fat.ToplamPara;
                    // A special code with no summed payments gives 0 here.
                    var zz_kapatmaMiktari = dic_toplumlar.fnGetVal(fat.specialCode, 0);
                    fat.GUI_KapatmaMiktari = zz_kapatmaMiktari;
                    // The percentage can be null, so the remaining percentage on the next lines is
                    // set only when it has a value.
                    fat.GUI_KapatmaYuzdesi = YrdStrFormat.fnToPercentage(zz_kapatmaMiktari, fat.ToplamPara);
                    fat.GUI_KapatmaKalanMiktari = fat.ToplamPara - zz_kapatmaMiktari;
                    fat.GUI_KapatmaMiktariStr = zz_kapatmaMiktari.ParayiFormatla(fat.id_defter);
                    fat.GUI_KapatmaKalanMiktariStr = fat.GUI_KapatmaKalanMiktari.Value.ParayiFormatla(fat.id_defter);
                    if (fat.GUI_KapatmaYuzdesi != null)
                        fat.GUI_KapatmaKalanYuzdesi = 100 - fat.GUI_KapatmaYuzdesi.Value;

                    // Colour from paid against total. With a total of 1000: paid 0 gives red, paid
                    // 400 gives yellow, paid 1000 gives green, paid 1200 gives red (overpaid).
                    // Separately, the overdue colour turns red when the invoice is not fully paid
                    // and today is later than its closing date.
                    if (zz_kapatmaMiktari == 0 || zz_kapatmaMiktari > zz_toplamparasi) fat.GUI_KapatmaRengi = OrtElz.renk_kirmizi;
                    else if (zz_kapatmaMiktari == zz_toplamparasi) fat.GUI_KapatmaRengi = OrtElz.renk_yeshil;
                    else fat.GUI_KapatmaRengi = OrtElz.renk_sari;

                    // eger borc tam bashmadyksa, ve wagty dashan bolsa
                    if (zz_kapatmaMiktari < zz_toplamparasi && bugun > fat.lastDateToCloseThisTransaction.Value.Date)
                        fat.GUI_KapatmaGecikdirildiRengi = OrtElz.renk_kirmizi;

                }

                // Kassa ayry
                dic_kasalar_byFatOzelKod = new();
                // The same shared where clause that the summing query above is built from selects
                // the individual movements, inside the same database job.
                var zz_qry = Obnero.Ortak.Helper_Sqlite.KasaIcin.fnKapatmaTarihliFatura_Kasa_WhereQuery();
                var zz_kasadaCikma = (dcon.Query<KassaHerekedi>("SELECT * FROM " + SqlMap.Kasa.TABLE_NAME + " " + zz_qry));
                if (zz_kasadaCikma.isVarElemanBunda())
                {
                    // Descending date order makes each group's list newest first, and the export
                    // column shows the movements in that order.
                    foreach (var ayri in zz_kasadaCikma.OrderByDescending(single => single.Tarihi))
                    {
                        // Payments are grouped by zalsafenTag, which is matched against the
                        // invoice's specialCode when the report is built.
                        if (!dic_kasalar_byFatOzelKod.ContainsKey(ayri.zalsafenTag)) dic_kasalar_byFatOzelKod.Add(ayri.zalsafenTag, new());
                        dic_kasalar_byFatOzelKod[ayri.zalsafenTag].Add(ayri);
                    }
                }

            });

            // The collection is swapped only after the database job has filled both the invoice
            // fields and the cash map. fnResultRow becomes the footer function.
            vc_Islemler = new FilterableCollection(zz_sonuc, typeof(Fatura), lst => fnResultRow(lst));
            await vmRapor_Base.fnLog_reportWasCalculated(enAppPart.Hasabat_Haryt_FakturalarynSanawy);
        }

        /// <summary>
        /// Builds the footer from the rows it receives: the row count, then a total and an average
        /// per ledger currency. Rows of the two "all" types are skipped, and expense rows are
        /// counted but not summed. Example: USD rows of 100, 300 and an expense of 50 give count 3,
        /// sum 400 and average 400/3. Every currency key gets a count of at least 1, so the average
        /// division is never by zero.
        /// </summary>
        private static string fnResultRow(IList lst)
        {
            Dictionary<string, decimal> sums_by_currency = new();
            Dictionary<string, long> count_by_currency = new();
            string zz_result;
            if (lst.hasElements())
            {
                // Rows of these types are left out of both the sums and the counts.
                HashSet<long> zz_neyiayirmak = new() { YrdStrFormat.Degeri(enFatTipi.CIKAN_HEPSI), YrdStrFormat.Degeri(enFatTipi.GIREN_HEPSI) };
                // Rows of this type are counted but add nothing to the sum, so they lower the
                // currency's average.
                HashSet<long> zz_neyiCýkaz = new() { YrdStrFormat.Degeri(enFatTipi.CIKAN_MASRAF) };

                foreach (Fatura setir in lst)
                {
                    if (zz_neyiayirmak.Contains(setir.Tipi)) continue;

                    // Rows are grouped by the currency of the invoice's ledger.
                    var zz_uno = Isl_Hesap.ver_id_defterWalyutasinin(setir.id_defter);

                    // Both maps get the key before use, so the increment and the addition below
                    // never miss a key, and the two maps always hold the same currencies.
                    sums_by_currency.YoksaEkle(zz_uno, 0);
                    count_by_currency.YoksaEkle(zz_uno, 0);
                    count_by_currency[zz_uno]++;

                    if (!zz_neyiCýkaz.Contains(setir.Tipi))
                        sums_by_currency[zz_uno] += setir.ToplamPara;
                }
            }

            // The count shown is lst.Count, which still includes the rows skipped above.
            zz_result = enYazilar.search_common_foundItemsCount.Anx_CLN() + lst.Count;
            // Totals and averages are added only if at least one row was counted.
            if (sums_by_currency.isVarElemanBunda())
            {
                // Per-currency totals on a new line, in the currency order from Kesh._Sirala,
                // separated by commas.
                zz_result =
                    zz_result.Anx_NL() +
                    Kesh._Sirala(sums_by_currency.Keys, neAraniyor.Walyuta)
                    .Select(uno => sums_by_currency[uno].WalyutanyFormatla(uno))
                    .BirlestirToString(OrtElz.VIRGUL);

                // average purchase value
                zz_result +=
                    OrtElz.NOKTA + OrtElz.PROBEL
                    + enYazilar.rpr_invoiceList_averageOrderValue.Anx_CLN()
                    + Kesh._Sirala(count_by_currency.Keys, neAraniyor.Walyuta)
                    .Select(uno => (sums_by_currency[uno] / count_by_currency[uno]).WalyutanyFormatla(uno))
                    .BirlestirToString(OrtElz.VIRGUL)
                    ;
            }

            return zz_result;
        }
        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                // Clearing swaps in an empty collection. The saved search parameters are kept, so
                // a recalculation is still possible.
                case enKomutIslet.Baska_Temizle: fnTemizle(); break;
                case enKomutIslet._Ara_Generic:
                    // If the license check says to halt, no search dialog opens.
                    if (await (await Isl_Ortak.Lisans.fnKontrolEtLisansi(false)).isHaltProcessingNeeded()) return;
                    // Runs the invoice search dialog and passes its result on. The "as" cast gives
                    // null if the result is of another type.
                    await OrtElz.NetijeyleDo(
                        Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura, true),
                        async gzl =>
                        {
                            await fnBulunduFaturalar(gzl as Bulunanlar<AraPar_Fatura>);
                        });
                    break;
                case enKomutIslet.Baska_ExceleExport: await fnExcele(); break;
                case enKomutIslet.Baska_Print: await fnPrint(); break;
            }
        }

        /// <summary>
        /// Identifies this report to the print and Excel settings prompt.
        /// </summary>
        private static string _sluj_report_type => "report_invoices";

        /// <summary>
        /// Prints only the rows the current filter shows. The report is written to an in-memory
        /// workbook on a background thread, and the workbook bytes are then sent to the printer,
        /// also on a background thread.
        /// </summary>
        private async Task fnPrint()
        {
            // Stops with a message when there is no collection or the filtered view is empty.
            if (vc_Islemler == null || vc_Islemler.ResultView.hasNoElements())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.rpr_PrintEdilecekBilgiYok)
                    .isHaltProcessingNeeded();
                return;
            }

            var liste_netije = vc_Islemler.ResultView.Cast<Fatura>();
            var rprJenerik = fnOlusturRaporu(liste_netije);

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            HelperDataGrid.ReportPrintSettings ayarPrint = null;
            var secimYapildimi = await HelperDataGrid.fnPromptReport_PrintAndExcelSettings(rprJenerik, _sluj_report_type);
            // If the settings prompt fails or is cancelled, nothing is printed.
            if (secimYapildimi.IsFailure) { await secimYapildimi.isHaltProcessingNeeded(); return; }
            ayarPrint = secimYapildimi.fnGetTag<HelperDataGrid.ReportPrintSettings>();

            MemoryStream ms = new();
            var zz_barlag = await Task.Run(() => Helper_Epp.fnYazRaporuSyncfusion(rprJenerik, ms, liste_netije, sahypa =>
            {
                if (ayarPrint != null)
                {
                    // Orientation follows the chosen settings. Without settings the page keeps its
                    // default orientation.
                    if (ayarPrint.IsVerticalPrint) sahypa.PageSetup.Orientation = ExcelPageOrientation.Portrait;
                    else sahypa.PageSetup.Orientation = ExcelPageOrientation.Landscape;
                }
                // One page wide, and with FitToPagesTall at 0 the height is not limited, so long
                // lists run onto more pages.
                sahypa.PageSetup.FitToPagesWide = 1;
                sahypa.PageSetup.FitToPagesTall = 0;
            }));
            if (zz_barlag.IsFailure) { await zz_barlag.isHaltProcessingNeeded(); return; }

            zz_barlag = await Task.Run(() => Helper_Excel.fnNetOffice_print_excel_bytes(ms.ToArray()));
            // On failure the result line adds the error text after the report title; on success it
            // shows the title alone.
            if ((await zz_barlag.isHaltProcessingNeeded()))
                HataBelirsiz.onPrintResult(zz_barlag.IsSuccess, BazDbInfo.descParcaProgramin.verDesc(enAppPart.Hasabat_Haryt_FakturalarynSanawy).Title.Anx_CLN() + zz_barlag.fnVerHataMesajini());
            else
                HataBelirsiz.onPrintResult(zz_barlag.IsSuccess, BazDbInfo.descParcaProgramin.verDesc(enAppPart.Hasabat_Haryt_FakturalarynSanawy).Title);

        }

        /// <summary>
        /// Writes the filtered rows to an .xlsx file chosen by the user. The report has three
        /// header cells and an extra column for the auto-print receipt count.
        /// </summary>
        private async Task fnExcele()
        {
            // This check looks at the full source collection, but the export below uses the
            // filtered view. If a filter hides every row, the export ends quietly at the later
            // check.
            if (vc_Islemler == null || (vc_Islemler.SourceCollection as ObservableCollection<Fatura>).Count == 0)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok)
                    .isHaltProcessingNeeded();
                return;
            }

            // bareginde isimi soramaly
            var dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
            // A null file name ends the export before anything is written.
            if (dosya_adi == null) return;

            var liste_netije = vc_Islemler.ResultView.Cast<Fatura>();
            if (liste_netije.isYokElemanBunda()) return;

            var rprFat = fnOlusturRaporu(liste_netije);
            // Header cells in rows 1 to 3 of column 1: company name, report title and print date.
            rprFat.fnEkleStatikBilgi(Kesh.AyarBu.sirketAdi.SafeString(), 1, 1);
            rprFat.fnEkleStatikBilgi(enYazilar.UI_EnUst_Raporlar_Urun_FaturaListesi.ToYazi(), 2, 1);
            rprFat.fnEkleStatikBilgi(enYazilar.rpr_raporTarihi.Anx_CLN() + DateTime.Now.FormatlaTarihi(), 3, 1);
            // This column is added only for the Excel export, not for printing.
            rprFat.fnEkleBilgiOkuyucu(enYazilar.transaction_numberOfReceiptsForAutoPrint, "transaction_numberOfReceiptsForAutoPrint", ft => ft.autoChekPrintSayisi);

            // Unlike printing, the result of this prompt is not checked, so the export goes on
            // whatever the prompt returns.
            await HelperDataGrid.fnPromptReport_PrintAndExcelSettings(rprFat, _sluj_report_type, false);

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            var zz_akim = await dosya_adi.OpenWriteAsync();
            await Helper_Epp.fnYazRaporuSyncfusion(rprFat, zz_akim, liste_netije)
                .isHaltProcessingNeeded();
        }
        #endregion Do

        /// <summary>
        /// Asas excel char tagtyrlyp bejerilyar
        /// </summary>
        /// <returns></returns>
        private TekExcelRaporu<Fatura> fnOlusturRaporu(IEnumerable<Fatura> liste_netije)
        {
            // Builds the shared column layout. The closing columns are added only when at least
            // one row has a closing date and every row is active. Otherwise the report has only
            // the base invoice columns.
            TekExcelRaporu<Fatura> netije = Helper_ExportExcel._OlusturTekExcelRaporu_Fatura(false, 5, 1);

            if (liste_netije.Any(bir => bir.lastDateToCloseThisTransaction.HasValue))
            {
                if (liste_netije.All(bir => bir.StatusIsAktif == YrdStrFormat.Degeri(enStatusFatKasa.Dogry)))
                {
                    netije
                        .fnEkleBilgiOkuyucu(enYazilar.invoice_label_hasLastDateToCloseBy, "invoice_label_hasLastDateToCloseBy", setir => setir.GUI_IsVarKapatmaTarihi);
                    netije
                        .fnEkleBilgiOkuyucu(enYazilar.invoice_dateToCloseBy, "invoice_dateToCloseBy", setir => setir.GUI_KapatmaTarihi)
                            .formatAsText()
                            .DoYazilanHucreyle((hucre, setir) =>
                            {
                                // The closing date cell is filled with the overdue colour. Any
                                // exception is caught and ignored, so a bad or missing colour
                                // leaves the cell without fill instead of stopping the export.
                                try { if (setir is Fatura tt) hucre.fnSetCellFill(tt.GUI_KapatmaGecikdirildiRengi); }
                                catch (Exception) { }
                            });
                    // A null percentage becomes an empty string, so invoices outside the
                    // calculation show a blank cell, not 0.
                    netije
                        .fnEkleBilgiOkuyucu(enYazilar.generic_percentage_closed, "generic_percentage_closed", setir => setir.GUI_KapatmaYuzdesi == null ? OrtElz.BOSH : setir.GUI_KapatmaYuzdesi.Value)
                            .formatAsDecimal2Decimals()
                            .DoYazilanHucreyle((hucre, setir) =>
                            {
                                try { if (setir is Fatura tt) hucre.fnSetCellFill(tt.GUI_KapatmaRengi); }
                                catch (Exception) { }
                            });
                    netije
                        .fnEkleBilgiOkuyucu(enYazilar.generic_percentage_remaining, "generic_percentage_remaining", setir => setir.GUI_KapatmaKalanYuzdesi == null ? OrtElz.BOSH : setir.GUI_KapatmaKalanYuzdesi.Value)
                            .formatAsDecimal2Decimals()
                            .DoYazilanHucreyle((hucre, setir) =>
                            {
                                try { if (setir is Fatura tt) hucre.fnSetCellFill(tt.GUI_KapatmaRengi); }
                                catch (Exception) { }
                            });
                    netije
                        .fnEkleBilgiOkuyucu(enYazilar.generic_amount_closed, "generic_amount_closed", setir => setir.GUI_KapatmaMiktari == null ? OrtElz.BOSH : setir.GUI_KapatmaMiktari.Value)
                            .formatAsDecimal2Decimals()
                            .DoYazilanHucreyle((hucre, setir) =>
                            {
                                try { if (setir is Fatura tt) hucre.fnSetCellFill(tt.GUI_KapatmaRengi); }
                                catch (Exception) { }
                            });
                    // Starred column listing each cash movement that matches the invoice's special
                    // code, one per line as bracketed amount, date and movement type, newest
                    // first. Text wrapping is turned on only when the column object returned is
                    // not null.
                    OrtElz.DoIfNotNull(
                        netije.fnEkleBilgiOkuyucu(OrtElz.YILDIZ.Anx_SPC() + enYazilar.generic_amount_closed.ToYazi(), "excelImport_thereWereSomeErrorsWhenReadingDataFromTheExcelFile", setir =>
                        {
                            // Only rows that went through the search calculation (paid amount set)
                            // and whose code has movements in the map from the last search get a
                            // list; all others show blank.
                            if (setir.GUI_KapatmaMiktari.HasValue && dic_kasalar_byFatOzelKod.ContainsKey(setir.specialCode))
                                return dic_kasalar_byFatOzelKod[setir.specialCode]
                                .Select(ayri => OrtElz.inSqBrackets(ayri.Miktari.ParayiFormatla(ayri.id_defter1)) + OrtElz.inProbel(OrtElz.MINUS) + ayri.Tarihi.FormatlaTarihi() + OrtElz.inProbel(OrtElz.MINUS) + ayri.Tipi.KasaIslTipi())
                                .BirlestirToString(OrtElz.NEWLINE);
                            return OrtElz.BOSH;
                        }), bir => bir.WrapText = true);
                    netije
                        .fnEkleBilgiOkuyucu(enYazilar.generic_amount_remaining, "generic_amount_remaining", setir => setir.GUI_KapatmaKalanMiktari == null ? OrtElz.BOSH : setir.GUI_KapatmaKalanMiktari.Value)
                            .formatAsDecimal2Decimals()
                            .DoYazilanHucreyle((hucre, setir) =>
                            {
                                try { if (setir is Fatura tt) hucre.fnSetCellFill(tt.GUI_KapatmaRengi); }
                                catch (Exception) { }
                            });
                    // Days-left column, coloured the same way as the amount columns, with no
                    // number or text format set.
                    netije
                        .fnEkleBilgiOkuyucu(enYazilar.generic_days_leftOrOver, "generic_days_leftOrOver", setir => setir.GUI_KapatmayaKacGunKaldi)
                            .DoYazilanHucreyle((hucre, setir) =>
                            {
                                try { if (setir is Fatura tt) hucre.fnSetCellFill(tt.GUI_KapatmaRengi); }
                                catch (Exception) { }
                            });
                }

            }

            return netije;
        }

    }
}
