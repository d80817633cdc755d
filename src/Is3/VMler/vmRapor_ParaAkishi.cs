/*
 * A view model for a cash-movement report. It runs a cash search, loads the matching movements
 * into a filterable collection that carries a summary row, and exports or prints the filtered
 * rows. Commands arrive through I_KomutIslet_Islet, which sends them to search, clear, Excel
 * export or print. The last search parameters are kept as a deep copy so fnRecalculate can rerun
 * the same query later. Print and Excel export both build the same report layout from the
 * collection's total.
 */
using Is3.AramaIslemleri;
using Is3.Filtre;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System.Collections.ObjectModel;

namespace Is3.VMler
{
    public class vmRapor_ParaAkishi : vmBase
    {
        public FilterableCollection vc_Islemler {
            get { return _vc_Islemler; }
            set
            {
                _vc_Islemler = value;
                OnPropertyChanged("vc_Islemler");
            }
        }

        /// <summary>
        /// This becomes true once fnBulunduKasaIslemleri stores parameters. fnTemizle does not
        /// reset them, so recalculation stays available after clearing.
        /// </summary>
        public bool CanRecalculate => _paramsForCalc != null;

        FilterableCollection _vc_Islemler = new(new ObservableCollection<KassaHerekedi>(), typeof(KassaHerekedi));


        /// <summary>
        /// The view model starts with an empty collection and the conversion flag cleared.
        /// </summary>
        public vmRapor_ParaAkishi() {
            fnTemizle();
        }

        /// <summary>
        /// This is set after a load when any between-accounts or between-customers movement has a
        /// conversion rate other than 1.
        /// </summary>
        public bool sluj_isVarDozuvCevermesi { get; private set; }

        void fnTemizle() {
            ObservableCollection<KassaHerekedi> hereketler = new();
            vc_Islemler = new FilterableCollection(hereketler, typeof(KassaHerekedi));
            sluj_isVarDozuvCevermesi = false;
        }

        static string _sluj_report_type => "report_cashtransactions";

        /// <summary>
        /// The method stops with a message when the filtered view is empty or the settings prompt
        /// fails. It builds the workbook in memory on a background task, then prints the bytes.
        /// </summary>
        async Task fnPrint() {
            if (vc_Islemler == null || vc_Islemler.ResultView.hasNoElements()) {
                await _IslemSonucu.fnCiktiHata(enYazilar.rpr_PrintEdilecekBilgiYok).isHaltProcessingNeeded(true);
                return;
            }

            var rprJenerik = vmKasa_Topar._OlusturTekExcelRaporunu(vc_Islemler.sluj_toplam);

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            HelperDataGrid.ReportPrintSettings? ayarPrint = null;
            var barlag = await HelperDataGrid.fnPromptReport_PrintAndExcelSettings(rprJenerik, _sluj_report_type, true);
            if (barlag.IsFailure) {
                await barlag.isHaltProcessingNeeded(true);
                return;
            }
            ayarPrint = barlag.fnGetTag<HelperDataGrid.ReportPrintSettings>();

            var ms = new MemoryStream();
            // The page callback sets the orientation only when settings were returned. It always
            // fits the sheet to one page wide, and FitToPagesTall set to 0 lets the height run
            // over as many pages as needed.
            barlag = await Task.Run(() => Helper_Epp.fnYazRaporuSyncfusion(rprJenerik, ms, vc_Islemler.ResultView.Cast<KassaHerekedi>(), sahypa => {
                if (ayarPrint != null) {
                    if (ayarPrint.IsVerticalPrint) {
                        sahypa.PageSetup.Orientation = Syncfusion.XlsIO.ExcelPageOrientation.Portrait;
                    } else {
                        sahypa.PageSetup.Orientation = Syncfusion.XlsIO.ExcelPageOrientation.Landscape;
                    }
                }
                sahypa.PageSetup.FitToPagesWide = 1;
                sahypa.PageSetup.FitToPagesTall = 0;
            }));

            if (barlag.IsFailure) {
                await barlag.isHaltProcessingNeeded(true);
                return;
            }

            barlag = await Task.Run(() => Helper_Excel.fnNetOffice_print_excel_bytes(ms.ToArray(), 1));

            // When processing halts, the result message is the report title combined with the
            // error text. Otherwise it is the plain title.
            if (await barlag.isHaltProcessingNeeded(true)) {
                HataBelirsiz.onPrintResult(barlag.IsSuccess, Dil.klYazi.Anx_CLN(BazDbInfo.descParcaProgramin.verDesc(enAppPart.Hasabat_PullarynHereketleri).Title) + barlag.fnVerHataMesajini());
            } else {
                HataBelirsiz.onPrintResult(barlag.IsSuccess, BazDbInfo.descParcaProgramin.verDesc(enAppPart.Hasabat_PullarynHereketleri).Title);
            }
        }

        async Task fnExcele() {
            // This emptiness check counts the source collection, while the rows written come from
            // the filtered ResultView.
            if (vc_Islemler == null || (vc_Islemler.SourceCollection as ObservableCollection<KassaHerekedi>).Count == 0) {
                await _IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok).isHaltProcessingNeeded(true);
                return;
            }

            var dosya_adi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
            // A null file name ends the export with no message.
            if (dosya_adi == null) return;

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            var rprKasa = vmKasa_Topar._OlusturTekExcelRaporunu(vc_Islemler.sluj_toplam);
            // The prompt's result is not checked here, unlike in fnPrint.
            await HelperDataGrid.fnPromptReport_PrintAndExcelSettings(rprKasa, _sluj_report_type, false);
            await Helper_Epp.fnYazRaporuSyncfusion(rprKasa, await dosya_adi.OpenWriteAsync(), vc_Islemler.ResultView.Cast<KassaHerekedi>()).isHaltProcessingNeeded(true);
        }


        /// <summary>
        /// Her seyi tini; filteri bile yeniden calc et
        /// </summary>
        public async Task fnRecalculate() {
            if (CanRecalculate) {
                await fnBulunduKasaIslemleri(_paramsForCalc!);
            }
        }

        Bulunanlar<AraPar_Kasa>? _paramsForCalc;

        public async Task fnBulunduKasaIslemleri(Bulunanlar<AraPar_Kasa> tapylanlar)
        {
            // The parameters are deep-copied through JSON, so later changes to the caller's object
            // do not alter what fnRecalculate reruns.
            _paramsForCalc = HelperJson.DerinKopyaJson(tapylanlar);
            OnPropertyChanged("CanRecalculate");

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.UI_Frm_Kasa_tapylanHereketlerBazadanOkalyar);
            await vmRapor_Base.fnBeforeHesapla(enAppPart.Hasabat_PullarynHereketleri);

            List<KassaHerekedi> araSonuc = await Aramalar.fnOku_KassaHereketlerini(tapylanlar);
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

            ObservableCollection<KassaHerekedi> hereketler = new(araSonuc);
            // For example, a between-accounts movement with rate 1.05 sets the flag, while one
            // with rate 1 or of another type does not.
            var myTipler = new List<long> { YrdStrFormat.Degeri(enKasIslTipi.hesaplarArasi), YrdStrFormat.Degeri(enKasIslTipi.musterilerArasi) };
            sluj_isVarDozuvCevermesi = hereketler.Any(bir => myTipler.Contains(bir.Tipi) && bir.Conversion_Rate != 1M);

            // The third argument builds the summary row from the items it is given, and fnPrint
            // and fnExcele read it through sluj_toplam.
            vc_Islemler = new FilterableCollection(hereketler, typeof(KassaHerekedi),
                lst => Islemler.Raporlar._rprParaAkishlari.fnVerJemSetiri(lst.Cast<KassaHerekedi>()));


            await vmRapor_Base.fnLog_reportWasCalculated(enAppPart.Hasabat_PullarynHereketleri);
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut) {
            switch (hangiKomut) {
                // The enum's default value is handled as a cash search.
                case default(enKomutIslet):
                case enKomutIslet.Ara_KasaIslemi:
                    // The license check runs before every search, and the search is skipped if the
                    // check halts processing.
                    if (await (await Isl_Ortak.Lisans.fnKontrolEtLisansi()).isHaltProcessingNeeded(true)) return;

                    // The result of a successful search is cast to the cash parameter type and
                    // loaded.
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Kasa),
                        async gzl => await fnBulunduKasaIslemleri((Bulunanlar<AraPar_Kasa>)gzl)
                    );
                    break;
                case enKomutIslet.Baska_Temizle:
                    fnTemizle();
                    break;
                case enKomutIslet.Baska_ExceleExport:
                    await fnExcele();
                    break;
                case enKomutIslet.Baska_Print:
                    await fnPrint();
                    break;
                default:
                    break;
            }
        }
    }
}
