/*
 * Backs a pivot report screen: it holds the chosen report type, a parameter view model built for
 * that type, and the last computed pivot result. Clear, Excel export and print commands are
 * handled here, and every other command is passed on to the parameter view model. fnHesapla runs
 * the pre-checks in order before it stores the pivot in NETIJE, then logs the run and shows any
 * errors carried in the result's Tag. Export and print both turn the pivot matrix into a
 * Syncfusion workbook through _fnExcel_TempFile, which uses verBosSutunu and an occupancy table to
 * place spanning cells. Export then saves the workbook to a chosen file, while print converts it
 * to bytes and sends them to the print helper.
 */
using Avalonia.Media;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using Obnero.Ortak;
using LeaderAnalytics.LeaderPivot;
using LeaderAnalytics.LeaderPivot.XAML.WPF;
using Syncfusion.XlsIO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AvaCommon;

namespace Is3.VMler
{
    public class vmRapor_PIVOT : vmBase
    {
        #region props

        /// <summary>
        /// Latest pivot built by fnHesapla. Print and export both stop with an error message while
        /// this is null.
        /// </summary>
        private PivotViewBuilder _NETIJE;
        /// <summary>
        /// Parameter view model for the current report type. fnTemizle replaces it, and commands
        /// this class does not handle are forwarded to it.
        /// </summary>
        private vmRapor_BaseForPivot _GecerliKomutHedefi;
        /// <summary>
        /// Optional callback run after a report type change, once the parameter target has been
        /// rebuilt, so a UI bound to it sees the new instance.
        /// </summary>
        public System.Action fnSetUpParamsUI { get; set; } = null;

        public PivotViewBuilder NETIJE
        {
            get { return _NETIJE; }
            set { _NETIJE = value; OnPropertyChanged("NETIJE"); }
        }
       
        public vmRapor_BaseForPivot GecerliKomutHedefi
        {
            get { return _GecerliKomutHedefi; }
            set { _GecerliKomutHedefi = value; OnPropertyChanged("GecerliKomutHedefi"); }
        }

        private enAppPart _TipRaporun = enAppPart.Hasabat_Haryt__CONTAINER;
        public enAppPart TipRaporun
        {
            get { return _TipRaporun; }
            // Order matters: the change notification fires first, then fnTemizle rebuilds
            // GecerliKomutHedefi, then the UI callback runs against the new target.
            set { _TipRaporun = value;
                OnPropertyChanged("TipRaporun");
                fnTemizle();
                fnSetUpParamsUI?.Invoke();
            }
        }

        #endregion

        public vmRapor_PIVOT    () 
        {

        }

        /// <summary>
        /// Clear, export and print are handled locally. Any other command is awaited on
        /// GecerliKomutHedefi and the method returns straight after.
        /// </summary>
        public override async Task I_KomutIslet_Islet(Islemler.enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case Islemler.enKomutIslet.Baska_Temizle: fnTemizle(); break;
                case Islemler.enKomutIslet.Baska_ExceleExport: await fnExcele(); break;
                case Islemler.enKomutIslet.Baska_Print: await fnPrint(); break;
                default:
                    await GecerliKomutHedefi.I_KomutIslet_Islet(hangiKomut); return;
            }
        }

        void fnTemizle()
        {
            // Looks up the descriptor for the current report type and calls its default-parameters
            // factory. If the factory is null, or it returns something other than a
            // vmRapor_BaseForPivot, the target becomes null and a later fnHesapla reports the
            // null-target error.
            var mySet = BazDbInfo.descParcaProgramin.verDesc(TipRaporun);
            GecerliKomutHedefi = mySet.RaporJenerik_fnDefaultParams?.Invoke() as vmRapor_BaseForPivot;
        }

        #region hesapla

        public async Task fnHesapla()
        {
            // In draft mode or offline the calculation is skipped silently, with no message.
            if (OrtElz.IsAppMode_Draft || OrtElz.isAppRun_Offline==true) return;

          var ebas = await _fnHesapla_Inner();
          // A failed inner calculation ends here, before any logging or success message.
          if (await ebas.isHaltProcessingNeeded())
              return;

            // Records that the report was calculated. On failure the error text is prefixed with
            // the connection and report-calculated phrases.
            ebas = await vmRapor_Base.fnLog_reportWasCalculated(TipRaporun);
            if (ebas.IsFailure)
                ebas.ErrorMessage = klYazi.Anx_CLN(enYazilar.couchdb_couldNotConnectToTheServer)+klYazi.ToYazi(enYazilar.wakaTipi_raporHesaplandi) + ebas.ErrorMessage;
            // The return value is ignored, so a logging failure does not stop the success message
            // below.
            await ebas.isHaltProcessingNeeded(true);

            string msj = klYazi.Anx(klYazi.Anx_CLN(enYazilar.rpr_hesaplandiRapor), BazDbInfo.descParcaProgramin.verDesc(TipRaporun).Title);
            // The pivot builder may leave a list of error strings in Tag. A non-empty list is
            // shown in one error box, joined by newlines, and the success message is still added
            // afterwards.
            if (NETIJE != null && NETIJE.Tag is List<string> errorz && errorz.isVarElemanBunda())
                await OrtElz.OnZalsafenPlatform.MsgBox_Hata(errorz.BirlestirToString(OrtElz.NEWLINE));
            HataBelirsiz.fnMesajEkle(msj);
        }

        /// <summary>
        /// Each check short-circuits with its own failure result, in this order: target present,
        /// report before-hook, the target's computability check, then the license check. Only after
        /// all of them pass is the pivot computed.
        /// </summary>
        private async Task<_IslemSonucu> _fnHesapla_Inner()
        {
            if (GecerliKomutHedefi == null)
                return _IslemSonucu.fnCiktiHata(klYazi.Anx_CLN("_fnHesapla_Inner") + klYazi.ToYazi(enYazilar.rpr_innerHata_gecerliKomutHedefiIsNull));

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.rpr_hasaplamakUcinTayynlykGorulyar);

            #region before

            var mus = await vmRapor_Base.fnBeforeHesapla(TipRaporun);
            if (mus.IsFailure) return mus;

            mus = GecerliKomutHedefi.fnIsHesaplanabilir();
            if (mus.IsFailure) return mus;

            mus = await Isl_Ortak.Lisans.fnKontrolEtLisansi(false);
            if (mus.IsFailure) return mus;

            #endregion

            // Assigning through the property raises the NETIJE change so bound views refresh.
            NETIJE = await vmRapor_BaseForPivot.fnHesapla(GecerliKomutHedefi, TipRaporun);

            return _IslemSonucu.verOlumluCevap();
        }

        #endregion

        #region printExcele
        /// <summary>
        /// Builds the workbook in print mode, which prompts for orientation first, then converts it
        /// to bytes on a background task and hands them to the print helper.
        /// </summary>
        private async Task fnPrint()
        {
            if (NETIJE == null)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.rpr_PrintEdilecekBilgiYok).isHaltProcessingNeeded();
                return;
            }

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.common_pleaseWaitProcessingIsDone);
            // A failure here also covers the user cancelling the print settings prompt.
            var barlag= await _fnExcel_TempFile(TipRaporun, GecerliKomutHedefi,
               NETIJE, true);
            if (barlag.IsFailure)
            { await barlag.isHaltProcessingNeeded(); return; }

            var eeeffee = barlag.fnGetTag<Helper_Epp.ForSyncfusionExel>();
            barlag = await Task<_IslemSonucu>.Run(() => Helper_Excel.fnNetOffice_print_excel_bytes( Helper_Epp.GetAsByteArray( eeeffee.workbook), 1));
            // The outcome is always reported with the report title, and the error text is appended
            // when halting was needed.
            if (await barlag.isHaltProcessingNeeded())
                HataBelirsiz.onPrintResult(barlag.IsSuccess, klYazi.Anx_CLN(BazDbInfo.descParcaProgramin.verDesc(TipRaporun).Title) + barlag.fnVerHataMesajini(null));
            else
                HataBelirsiz.onPrintResult(barlag.IsSuccess, BazDbInfo.descParcaProgramin.verDesc(TipRaporun).Title);
        }


        private async Task fnExcele()
        {
            // This one report type is refused for Excel export before any other check runs.
            if (this.TipRaporun == enAppPart.Hasabat_SuWagtkyYagday)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.common_error_thisReportCanNotBeSavedToExcelFile).isHaltProcessingNeeded();
        return;
            }

            if (NETIJE == null)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok).isHaltProcessingNeeded();
                return;
            }

            // Asks the user for a target .xlsx location.
            var file = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();

            if (file == null)
                return;//hata yok cancele basmistir

            #region Actual

            await _fnExcele_Inner(TipRaporun,
                GecerliKomutHedefi,
               file,
               NETIJE);

            #endregion
        }


        /// <summary>
        /// Builds the workbook without print settings, then writes it through a write stream opened
        /// on the chosen storage item.
        /// </summary>
        private static async Task _fnExcele_Inner(enAppPart raporTipi,
            vmRapor_BaseForPivot parHesaplama,
            lantafenStorageItem dosya_adi,
            PivotViewBuilder my_result)
        {
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.common_pleaseWaitProcessingIsDone);
            var barlag = await _fnExcel_TempFile(raporTipi,
              parHesaplama,
              my_result);

            if (await barlag.isHaltProcessingNeeded())
                return;

            var tuvRes = barlag.fnGetTag<Helper_Epp.ForSyncfusionExel>();

            IWorkbook workbook = tuvRes.workbook;

            //Saving the workbook
            var stream = await dosya_adi.OpenWriteAsync();

            // OrtRpr does the save itself, and its failure result is shown to the user.
            barlag = OrtRpr.fnDosyayiKaydet(workbook, stream);
            await barlag.isHaltProcessingNeeded();

        }

        /// <summary>
        /// Print mode prompts for page settings first, and a failed or cancelled prompt returns
        /// that result with no workbook. Both modes otherwise return success carrying the workbook
        /// holder in Tag, even when the matrix is empty.
        /// </summary>
        private static async Task<_IslemSonucu> _fnExcel_TempFile(enAppPart raporTipi,
            vmRapor_BaseForPivot parHesaplama,
            PivotViewBuilder my_result,
            bool isForDirectPrinting = false
            )
        {
            // Stays null in export mode, so the page setup block below is skipped.
            HelperDataGrid.ReportPrintSettings ayarPrint = null;
            var baslik_ = "report_" + raporTipi.ToString();
            if (isForDirectPrinting)
            {
                var barlag = await HelperDataGrid.fnPromptReport_PrintAndExcelSettings(null, baslik_, isForDirectPrinting);
                if (barlag.IsFailure) return barlag;
                ayarPrint = barlag.fnGetTag<HelperDataGrid.ReportPrintSettings>();
            }
            return await Task.Run(async () =>
            {


                // Fresh blank workbook and worksheet, reached through the holder's workbook and
                // worksheet members.
                var tempHaz = Helper_Epp.verBlankSyncfusionXlsIO(true);


                var szm = tempHaz.worksheet;

                #region yon

                // Portrait only when IsVerticalPrint is true, and landscape for false or null.
                // Fitting to one page wide with FitToPagesTall at 0 lets the height run over as
                // many pages as needed.
                if (isForDirectPrinting && ayarPrint != null)
                {
                    if (ayarPrint.IsVerticalPrint == true)
                    {
                        szm.PageSetup.Orientation = ExcelPageOrientation.Portrait;
                    }
                    else
                    {
                        szm.PageSetup.Orientation = ExcelPageOrientation.Landscape;
                    }
                    szm.PageSetup.FitToPagesWide = 1;
                    szm.PageSetup.FitToPagesTall = 0;
                }

                #endregion

                var matris = my_result.Matrix;

                // A null or empty matrix leaves the sheet blank, and the result is still a
                // success.
                if (matris != null && matris.Rows.Count > 0)
                    await Task.Run(async () =>
                    {
                        // All sheet writing and the brush work happen inside this main-thread
                        // callback.
                        await OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
                        {
                            // Offsets into the sheet's 1-based indexer: a 1×1 cell at matrix row
                            // 0, column 0 lands at sheet row 2, column 2, leaving the first row
                            // and column empty.
                            const int topSatirAtla = 2;
                            const int solSplaceAtla = 2;
                            // The sheet width is the sum of the first row's column spans, so the
                            // first row is taken to cover the full width. That sum also sizes the
                            // occupancy table.
                            var szmSayisi=(from x in matris.Rows[0].Cells select x.ColSpan).Sum();


                            SolidColorBrush mekzairc1;
                            SolidColorBrush mekzairc2;
                            mekzairc1 = new SolidColorBrush(Color.Parse("#2C92D6"));
                            mekzairc2 = new SolidColorBrush(Color.FromRgb(235, 235, 235));

                            var xys = matris.Rows.Count;
                            // Occupancy grid where 1 marks a slot already covered by a span from
                            // an earlier cell, including row spans coming down from rows above.
                            var table = new byte[xys, szmSayisi];
                            for (int i = 0; i < xys; i++)
                            {
                                // The column pointer restarts for each row, and verBosSutunu moves
                                // it past slots taken by earlier spans.
                                int colIndexu = 0;
                                for (int j = 0; j < matris.Rows[i].Cells.Count; j++)
                                {
                                    var cell = matris.Rows[i].Cells[j];
                                    var rowspan = cell.RowSpan;
                                    IBrush cellBackground = null;
                                    IBrush cellFontColor = null;
                                    string val = OrtElz.BOSH;
                                    var cellHAlign = _enAlign._belirsiz;
                                    var cellVAlign = _enAlign._belirsiz;
                                    bool isBold = false;
                                    // The first two cells of the top row stay unstyled and empty,
                                    // except a one-row MeasureLabel at position 1, which shows the
                                    // report title.
                                    if (i == 0 && (j == 0 || j == 1))
                                    {
                                        if (cell.CellType == CellType.MeasureLabel && cell.RowSpan == 1 && j == 1)
                                        {
                                            val = BazDbInfo.descParcaProgramin.verDesc(raporTipi).Title;
                                        }
                                    }
                                    else
                                    {
                                        // Styling by cell type: totals get a grey fill, grand
                                        // totals are also bold, and both are right-aligned with
                                        // measures. Measure labels and total headers get a blue
                                        // fill with white text, centred, and the headers are also
                                        // bold.
                                        val = cell.Value?.ToString();
                                        cellVAlign = _enAlign.center;
                                        cellBackground = Brushes.White;
                                        if (cell.CellType == CellType.Total || cell.CellType == CellType.GrandTotal)
                                        {
                                            cellBackground = mekzairc2;
                                            if (cell.CellType == CellType.GrandTotal)
                                                isBold = true;
                                        }
                                        else if (cell.CellType == CellType.MeasureLabel || cell.CellType == CellType.MeasureTotalLabel)
                                        {
                                            cellBackground = mekzairc1;
                                            cellFontColor = new SolidColorBrush(Avalonia.Media.Colors.White);
                                            cellHAlign = _enAlign.center;
                                        }
                                        if (cell.CellType == CellType.Measure || cell.CellType == CellType.Total || cell.CellType == CellType.GrandTotal)
                                            cellHAlign = _enAlign.end;

                                        if (cell.CellType == CellType.TotalHeader || cell.CellType == CellType.GrandTotalHeader)
                                        {
                                            cellBackground = mekzairc1;
                                            cellFontColor = new SolidColorBrush(Avalonia.Media.Colors.White);
                                            isBold = true;
                                            cellHAlign = _enAlign.center;
                                        }
                                        // Group headers get the grey fill. Expandable ones are
                                        // centred, bottom-aligned and prefixed with ">" when
                                        // expanded or "^" when collapsed.
                                        if (cell.CellType == CellType.GroupHeader)
                                        {
                                            cellBackground = mekzairc2;
                                            if (cell.CanToggleExapansion)
                                            {
                                                cellHAlign = _enAlign.center;

                                                cellVAlign = _enAlign.end;
                                                if (cell.IsExpanded)
                                                    val = ">   " + cell.Value?.ToString();
                                                else
                                                    val = "^   " + cell.Value?.ToString();
                                            }
                                        }
                                    }
                                    // Finds the first free column at or after the pointer and
                                    // reserves this cell's rowspan×colspan block in the table.
                                    colIndexu = verBosSutunu(i, colIndexu, rowspan, cell.ColSpan,
                                        ref table
                                        );
                                    // For a 1×1 cell this is just (i+2, col+2). For spans it is
                                    // replaced below by a merged range: for example i=1, col=3,
                                    // rowspan 2, colspan 3 merges rows 3–4 and columns 5–7.
                                    IRange rngExCell = szm[i + topSatirAtla + rowspan - 1, colIndexu + solSplaceAtla + cell.ColSpan - 1];
                                    if (rowspan > 1 && cell.ColSpan > 1)
                                    {
                                        rngExCell = szm[i + topSatirAtla, colIndexu + solSplaceAtla, i + topSatirAtla + rowspan - 1, colIndexu + solSplaceAtla + cell.ColSpan - 1];
                                        rngExCell.Merge();
                                    }
                                    else if (rowspan > 1)
                                    {
                                        rngExCell = szm[i + topSatirAtla, colIndexu + solSplaceAtla, i + topSatirAtla + rowspan - 1, colIndexu + solSplaceAtla];
                                        rngExCell.Merge();
                                    }
                                    else if (cell.ColSpan > 1)
                                    {
                                        rngExCell = szm[i + topSatirAtla, colIndexu + solSplaceAtla, i + topSatirAtla, colIndexu + solSplaceAtla + cell.ColSpan - 1];
                                        rngExCell.Merge();
                                    }

                                    rngExCell.Value = val;
                                    // Only SolidColorBrush fills and font colours are copied,
                                    // converted channel by channel into a Syncfusion ARGB colour.
                                    if (cellBackground != null)
                                    {
                                        SolidColorBrush cellBGRed = cellBackground as SolidColorBrush;
                                        if (cellBGRed != null)
                                            rngExCell.CellStyle.Color = Syncfusion.Drawing.Color.FromArgb(cellBGRed.Color.A, cellBGRed.Color.R, cellBGRed.Color.G, cellBGRed.Color.B);
                                    }
                                    if (cellFontColor != null)
                                    {
                                        SolidColorBrush cellFGRed = cellFontColor as SolidColorBrush;
                                        if (cellFGRed != null)
                                            rngExCell.CellStyle.Font.RGBColor = Syncfusion.Drawing.Color.FromArgb(cellFGRed.Color.A, cellFGRed.Color.R, cellFGRed.Color.G, cellFGRed.Color.B);
                                    }
                                    // When no vertical alignment was chosen, top is used.
                                    if (cellVAlign != _enAlign._belirsiz)
                                    {
                                        if (cellVAlign == _enAlign.begin)
                                        {
                                            rngExCell.CellStyle.VerticalAlignment = ExcelVAlign.VAlignTop;
                                        }
                                        else if (cellVAlign == _enAlign.center)
                                        {
                                            rngExCell.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                                        }
                                        else if (cellVAlign == _enAlign.end)
                                        {
                                            rngExCell.CellStyle.VerticalAlignment = ExcelVAlign.VAlignBottom;
                                        }
                                    }
                                    else
                                    {
                                        rngExCell.CellStyle.VerticalAlignment = ExcelVAlign.VAlignTop;
                                    }

                                    // When no horizontal alignment was chosen, left is used.
                                    if (cellHAlign != _enAlign._belirsiz)
                                    {
                                        if (cellHAlign == _enAlign.begin)
                                        {
                                            rngExCell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                        }
                                        else if (cellHAlign == _enAlign.center)
                                        {
                                            rngExCell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                                        }
                                        else if (cellHAlign == _enAlign.end)
                                        {
                                            rngExCell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight;
                                        }
                                    }
                                    else
                                    {
                                        rngExCell.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    if (isBold == true)
                                    {
                                        rngExCell.CellStyle.Font.Bold = true;
                                    }
                                    // Every cell or merged block gets its own outline border.
                                    rngExCell.BorderAround();
                                }
                            }

                            // Autofits as many columns as the computed pivot width.
                            for (int j = 0; j < szmSayisi; j++)
                                szm.Columns[j].AutofitColumns();
                        });
                    });
                return _IslemSonucu.verOlumluCevap().fnSetTag(tempHaz);
            });
        }

        /// <summary>
        /// Advances colIndex past slots already marked in this row, marks the whole rowspan×colspan
        /// block from there, and returns the start column. Example: a row-0 cell at column 0 with
        /// rowspan 2 marks [0,0] and [1,0], so row 1's first cell starts at column 1.
        /// </summary>
        private static int verBosSutunu(int rowIndex, int colIndex, int rowspan, int colspan, ref byte[,] table)
        {
            // loop until the pointer corresponds to a column that isn't occupied
            while (table[rowIndex, colIndex] == 1)
                colIndex++;
            for (int p = rowIndex; p < rowIndex + rowspan; p++)
            {
                for (int c = colIndex; c < colIndex + colspan; c++)
                {
                    table[p, c] = 1;
                }
            }
            return colIndex;
        }

        #endregion
    }
}
