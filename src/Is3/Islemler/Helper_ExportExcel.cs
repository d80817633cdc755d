/*
 * Builds Excel report layouts and writes them into Syncfusion XlsIO worksheets. A layout is a
 * TekExcelRaporu holding an ordered list of column readers, each with a header, a key string, a
 * selector that turns one source row into a cell value, and a data format. The factory methods and
 * the warehouse helper only add readers. fnJenerikExcelRaporu_YazBilgileri_SyncFusion then numbers
 * the columns left to right, writes header and group-header cells, and writes one worksheet row
 * per source item. It then styles, sizes and hides columns, and writes any static cells last.
 * Column numbers are stored on the readers during the header pass, and the data and styling passes
 * depend on them.
 */
using Avalonia.Controls;
using Avalonia.Layout;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler.Raporlar;
using Is3.JenerikExcelExport;
using Evletec.JenerikExcelExport;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using SkiaSharp;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Obnero.Ortak.Uzantilar_String;

namespace Is3.Islemler
{
    public static class Helper_ExportExcel
    {
        /// <summary>
        /// Adds one warehouse's stock columns to a product stock report: a visible quantity column
        /// read through the row indexer, four hidden helper columns a to d, and a money-worth
        /// column when depoId names a real warehouse. The header defaults to the generic
        /// total-quantity text and becomes the warehouse's cached name for a real id.
        /// </summary>
        public static void _EkleExcelRaporunaAyriDepoDurumlarini(TekExcelRaporu<_rprUrun_OstatokStukda> _rpr, string depoId)
        {
            var _uıText_depoDurumu = klYazi.ToYazi(enYazilar.common_totalQty_generally, false);
            // Every column key added here starts with this prefix plus depoId, so calling the
            // method for several warehouses on one report gives each column a distinct key.
            var detailsColumnNamePostfix = "common_warehouseSingular" + depoId;

            // isNoId returning false is the case where depoId points at an actual warehouse, which
            // is the only case that gets a warehouse name header and a worth column.
            if (OrtElz.isNoId(depoId) == false)
            {
                _uıText_depoDurumu = Kesh.Get._iSlujAdi<Depo>(depoId).SafeString();
            }

            _rpr.fnEkleBilgiOkuyucu(_uıText_depoDurumu, detailsColumnNamePostfix,
                x => x[depoId], _enCellDataFormat._Belirsiz);


            // Helper column a holds the first item of TamCarpanVeModulaKalintisi. Each helper
            // selector calls sluj_fnVerStokDurumunu_YeniUsul again for the same row, so the stock
            // state is computed once per helper cell. The column is marked hidden only if
            // fnEkleBilgiOkuyucu returned a column object.
            _rpr.fnEkleBilgiOkuyucu($"{klYazi.Anx_SPC(_uıText_depoDurumu)}{OrtElz.inBrackets("a")}", detailsColumnNamePostfix + "_a",
                x => x.sluj_fnVerStokDurumunu_YeniUsul(depoId)
                .TamCarpanVeModulaKalintisi.Item1, _enCellDataFormat._Belirsiz)
                .DoIfNotNull(x => x.DoHideThisColumn = true);

            // Helper column b holds the Adi_Olc_Ek text from the same stock state.
            _rpr.fnEkleBilgiOkuyucu($"{klYazi.Anx_SPC(_uıText_depoDurumu)}{OrtElz.inBrackets("b")}", detailsColumnNamePostfix + "_b",
                x => x.sluj_fnVerStokDurumunu_YeniUsul(depoId)
                .Adi_Olc_Ek, _enCellDataFormat._Belirsiz)
                .DoIfNotNull(x => x.DoHideThisColumn = true);

            // Column c shows the second item of the pair only when it is nonzero, and OrtElz.BOSH
            // otherwise. For example, a second item of 3 writes 3, while 0 leaves the cell as
            // BOSH.
            _rpr.fnEkleBilgiOkuyucu($"{klYazi.Anx_SPC(_uıText_depoDurumu)}{OrtElz.inBrackets("c")}", detailsColumnNamePostfix + "_c",
                x =>
                {
                    var _d = x.sluj_fnVerStokDurumunu_YeniUsul(depoId);
                    return _d.TamCarpanVeModulaKalintisi.Item2 != 0 ? _d.TamCarpanVeModulaKalintisi.Item2 : OrtElz.BOSH;
                }, _enCellDataFormat._Belirsiz)
                .DoIfNotNull(x => x.DoHideThisColumn = true);

            // Column d follows the same test as column c. It shows Adi_Olc_Ana only when the
            // second item is nonzero, so c and d are filled or left as BOSH together.
            _rpr.fnEkleBilgiOkuyucu($"{klYazi.Anx_SPC(_uıText_depoDurumu)}{OrtElz.inBrackets("d")}", detailsColumnNamePostfix + "_d",
                x =>
                {
                    var _d = x.sluj_fnVerStokDurumunu_YeniUsul(depoId);
                    return _d.TamCarpanVeModulaKalintisi.Item2 != 0 ? _d.Adi_Olc_Ana : OrtElz.BOSH;
                }, _enCellDataFormat._Belirsiz)
                .DoIfNotNull(x => x.DoHideThisColumn = true);

            // The worth value is formatted into text by ParayiFormatla and added with _Belirsiz,
            // so no Excel number format is applied to it.
            if (OrtElz.isNoId(depoId) == false)
            {
                _rpr.fnEkleBilgiOkuyucu(
                     $"{klYazi.Anx_SPC(_uıText_depoDurumu)}{klYazi.inBrackets(enYazilar.common_worthInMoney)}", detailsColumnNamePostfix + "common_worthInMoney",
                     x => YrdStrFormat.ParayiFormatla(x.sluj_fnVerHarytGymmatlygyny(depoId, false)), _enCellDataFormat._Belirsiz);
            }
        }
      
        /// <summary>
        /// Maps a report data format to an Excel number format string on the range. _Belirsiz
        /// returns at once and leaves the cell's existing format. Any enum value not tested below
        /// also falls through without a change. Time_HH_mm writes a pattern that includes seconds,
        /// and Text uses "@", Excel's text format.
        /// </summary>
        static void _fnSetDataFormat(this IRange rng, _enCellDataFormat dataFormat)
        {
            if (dataFormat == _enCellDataFormat._Belirsiz)
            {
                return;
            }

            if (dataFormat == _enCellDataFormat.Date_dd_MM_yyyy_HH_mm)
            {
                rng.CellStyle.NumberFormat = "dd-MM-yyyy HH:mm";
            }

            if (dataFormat == _enCellDataFormat.Date_dd_MM_yyyy)
            {
                rng.CellStyle.NumberFormat = "dd-MM-yyyy";
            }

            if (dataFormat == _enCellDataFormat.Time_HH_mm)
            {
                rng.CellStyle.NumberFormat = "HH:mm:ss";
            }

            if (dataFormat == _enCellDataFormat.Decimal_2decimals)
            {
                rng.CellStyle.NumberFormat = "#,##0.00";
            }

            if (dataFormat == _enCellDataFormat.Text)
            {
                rng.CellStyle.NumberFormat = "@";
            }
        }

        /// <summary>
        /// Writes a report's headers and rows starting at the report's rowStart and columnStart,
        /// applies styles, widths, autofit and hidden columns, then writes the static cells.
        /// Returns the range from the start cell through the last data row and last column. When
        /// there are neither rows nor columns, it returns only the start cell.
        /// </summary>
        public static IRange fnJenerikExcelRaporu_YazBilgileri_SyncFusion<TSetir>(this TekExcelRaporu_Temel bundan, IWorksheet sahypa, IEnumerable<TSetir> lstBilgiler,
            bool writeHeaders = true, bool autoFitColumns = true, bool doApplyTableStyle = true)
        {
            int rowStart = bundan.rowStart;
            int columnStart = bundan.columnStart;

            // The cursors move while writing, so the starting corner is kept separately to build
            // the returned range.
            int originalRowStart = rowStart;
            int originalColumnStart = columnStart;


            int rowCursor = rowStart;
            int columnCursor = columnStart;


#pragma warning disable IDE0054
            // Runs before the column loop, which reads each reader's sluj_reelHeader.
            bundan.fnIshleSutunHeaders();
#pragma warning restore IDE0054


            // Gives each reader the next column number in list order and stores it in sutun_bunun,
            // which the data, width, alignment and hide passes all use. For example, columnStart 2
            // with three readers yields columns 2, 3 and 4.
            foreach (var aragat in bundan.bilgiOkuyucular)
            {
                aragat.sutun_bunun = columnCursor;
                if (writeHeaders)
                {
                    sahypa[rowCursor, columnCursor].Value = aragat.sluj_reelHeader;
                }

                // First-level group text goes one row above the header row, and second-level text
                // goes two rows above. Because worksheet rows start at 1, rowStart must be at
                // least 2 or 3 for these to have room.
                if (aragat.birUstununYazisi.SafeString() != OrtElz.BOSH)
                {
                    var _bundan = sahypa[rowCursor - 1, columnCursor];
                    _bundan.Value2 = aragat.birUstununYazisi;
                    _bundan.CellStyle.Font.Bold = true;
                    _bundan.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    _bundan.CellStyle.WrapText = true;
                }

                if (aragat.ikiUstununYazisi.SafeString() != OrtElz.BOSH)
                {
                    var _bundan = sahypa[rowCursor - 2, columnCursor];
                    _bundan.Value2 = aragat.ikiUstununYazisi;
                    _bundan.CellStyle.Font.Bold = true;
                    _bundan.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    _bundan.CellStyle.WrapText = true;
                }

                // Merges the group cell across birUstununMergeSayisi columns from this one. A
                // count of 3 at column 5 merges columns 5 to 7 on the row above.
                if (aragat.birUstununMergeSayisi > 1)
                {
                    sahypa[rowCursor - 1, columnCursor, rowCursor - 1, columnCursor + aragat.birUstununMergeSayisi - 1].Merge();
                }

                if (aragat.ikiUstununMergeSayisi > 1)
                {
                    sahypa[rowCursor - 2, columnCursor, rowCursor - 2, columnCursor + aragat.ikiUstununMergeSayisi - 1].Merge();
                }

                columnCursor = aragat.sutun_bunun + 1;
            }

            

            // Data starts on the row after the headers only when headers were written. Otherwise
            // the first data row is rowStart itself.
            if (writeHeaders)
            {
                rowCursor++;
            }

            // Default result used when both the source list and the reader list are empty.
            var _reelBilgilerinKefeni = sahypa[originalRowStart, originalColumnStart, originalRowStart, originalColumnStart];
            if (lstBilgiler.isVarElemanBunda() || bundan.bilgiOkuyucular.isVarElemanBunda())
            {
                // One-based row counter, handed to each reader together with the source item.
                int _satir_SAYYAC = 1;
                foreach (var x in lstBilgiler)
                {
                    foreach (var y in bundan.bilgiOkuyucular)
                    {
                        var _C = sahypa[rowCursor, y.sutun_bunun];
                        // The format is set before the value is assigned.
                        _C._fnSetDataFormat(y.dataFormat);
                        _C.Value2 = y.fnAlHucreDegeriniFromKaynakObje(x, _satir_SAYYAC);

                        if (y.WrapText == true)
                        {
                            _C.CellStyle.WrapText = true;
                        }

                        // Optional per-column callback that runs after the value and wrap are set,
                        // receiving the written cell and its source item.
                        y.aksiyonDoYazilanHucreyle?.Invoke(_C, x);
                    }
                    _satir_SAYYAC++;
                    rowCursor++;
                }
                // The loop leaves the cursor one row past the last data row, so it steps back. For
                // example, with rowStart 1, headers and three items, data fills rows 2 to 4 and
                // the cursor ends at 5 before returning to 4.
                rowCursor--;

                // The range includes the header row and ends at the last reader's column, which is
                // the highest number assigned in the header pass.
                _reelBilgilerinKefeni =
                    sahypa[originalRowStart, originalColumnStart, rowCursor, bundan.bilgiOkuyucular.Last().sutun_bunun];

                if (doApplyTableStyle)
                {
                    Helper_Epp.ApplyTableStyle(sahypa, _reelBilgilerinKefeni, false);
                }

                foreach (var _sutunBilgisi in bundan.bilgiOkuyucular)
                {
#pragma warning disable CA1416 // Validate platform compatibility
                    int index = _sutunBilgisi.sutun_bunun;

                    // Explicit widths apply only to visible columns with a positive Width,
                    // converted first by GetTrueColumnWidth_epplus.
                    if (_sutunBilgisi.DoHideThisColumn == false && _sutunBilgisi.Width > 0)
                    {
                        sahypa.SetColumnWidth(index, GetTrueColumnWidth_epplus(_sutunBilgisi.Width));
                    }

                    // The 1-based column number is shifted by one to index the Columns array.
                    Helper_Epp._fnAlign(sahypa.Columns[index - 1], _sutunBilgisi.hAlign, _sutunBilgisi.vAlign, false);
#pragma warning restore CA1416 // Validate platform compatibility
                }

                // Autofit runs after the explicit widths, so for columns inside the range the
                // autofit sizes are the ones that remain.
                if (autoFitColumns)
                {
                    _reelBilgilerinKefeni.AutofitColumns();
                    _reelBilgilerinKefeni.AutofitRows();
                }

                // Hiding is done in a separate pass after width, alignment and autofit.
                foreach (var _ozellik in bundan.bilgiOkuyucular)
                {
#pragma warning disable CA1416 // Validate platform compatibility
                    int index = _ozellik.sutun_bunun;

                    if (_ozellik.DoHideThisColumn)
                    {
                        sahypa.ShowColumn(index, false);
                    }
#pragma warning restore CA1416 // Validate platform compatibility
                }

                // Margins are set only when the data block was written.
                sahypa.PageSetup.TopMargin = 0.50;
                sahypa.PageSetup.BottomMargin = 0.50;
                sahypa.PageSetup.LeftMargin = 0.50;
                sahypa.PageSetup.RightMargin = 0.50;
            }


            // Static cells are written at absolute row and column positions after the table, so
            // one that lands on a table cell replaces its value. Unlike the data loop, the value
            // is assigned before the format here.
            foreach (var stat in bundan.lstStatikBilgiler)
            {
                var r = sahypa[stat.row, stat.column];
                r.Value2 = stat.Value;
                r._fnSetDataFormat(stat.dataFormat);

                if (stat.isBold == true)
                {
                    r.CellStyle.Font.Bold = true;
                }

                if (stat.isColorBlue == true)
                {
                    r.CellStyle.Font.Color = ExcelKnownColors.Blue;
                }

                if (stat.isEtrafiCerceveli == true)
                {
                    r.BorderAround();
                }

                // Positive en and boy set the column width and row height, again shifting the
                // 1-based position by one to index Columns and Rows.
                if (stat.en > 0)
                {
                    sahypa.Columns[stat.column - 1].ColumnWidth = stat.en;
                }
                if (stat.boy > 0)
                {
                    sahypa.Rows[stat.row - 1].RowHeight = stat.boy;
                }

                // Wrap is always set explicitly, so a static cell that does not ask for wrapping
                // loses any wrap a table style gave it.
                if (stat.doWrapText) r.CellStyle.WrapText = true;
                else r.CellStyle.WrapText = false;

                // Merges only spans from 2 to 100 columns. A span of 3 at column 2 merges columns
                // 2 to 4 on that row.
                if (stat.span_columns > 1 && stat.span_columns <= 100)
                {
                    sahypa[stat.row, stat.column, stat.row, stat.column + stat.span_columns - 1].Merge();
                }

                // AsIs leaves the cell's horizontal alignment as it already is.
                if (stat.hAlign != HAlign.AsIs)
                {
                    if (stat.hAlign == HAlign.Center)
                    {
                        r.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    }
                    if (stat.hAlign == HAlign.Left)
                    {
                        r.HorizontalAlignment = ExcelHAlign.HAlignLeft;
                    }
                    if (stat.hAlign == HAlign.Right)
                    {
                        r.HorizontalAlignment = ExcelHAlign.HAlignRight;
                    }
                }

                // AsIs leaves the cell's vertical alignment as it already is.
                if (stat.vAlign != VAlign.AsIs)
                {
                    if (stat.vAlign == VAlign.Bottom)
                    {
                        r.VerticalAlignment = ExcelVAlign.VAlignBottom;
                    }
                    if (stat.vAlign == VAlign.Center)
                    {
                        r.VerticalAlignment = ExcelVAlign.VAlignCenter;
                    }
                    if (stat.vAlign == VAlign.Top)
                    {
                        r.VerticalAlignment = ExcelVAlign.VAlignTop;
                    }
                }
            }
            // Collects the distinct columns of static cells flagged for autofit, so each column is
            // fitted once even when several cells ask. This runs after the en widths above, so
            // autofit wins for those columns.
            if (bundan.lstStatikBilgiler.isVarElemanBunda())
            {
                var cinsi = bundan.lstStatikBilgiler.Where(bir => bir.doAutoFitThisColumn)
                    .Select(bir => bir.column)
                    .Distinct()
                    .ToList();

                if (cinsi.isVarElemanBunda())
                {
                    cinsi.ForEach(sutun =>
                    {
#pragma warning disable CA1416 // Validate platform compatibility
                        sahypa.AutofitColumn(sutun);
#pragma warning restore CA1416 // Validate platform compatibility
                    });
                }
            }

            return _reelBilgilerinKefeni;
        }

        /// <summary>
        /// Adjusts a requested width before SetColumnWidth. Example: width 10 gives calculatedWidth
        /// round(65/7, 2) = 9.29 and a remainder of 0.71. That yields pixels round(4.97)/7 = 5/7,
        /// so the result is about 10.714. Width 0.5 gives (6 - 2)/12 = 0.33 and a remainder of
        /// 0.17, which yields 2/12, so the result is about 0.667. A width of 0 gives
        /// calculatedWidth 0, and the method returns 0.
        /// </summary>
        static double GetTrueColumnWidth_epplus(double width)
        {
            double? calculatedWidth = 1;

            if (width >= 1)
            {
                calculatedWidth = Math.Round((Math.Round(7 * (width - 0), 0) - 5) / 7, 2);
            }
            else
            {
                calculatedWidth = Math.Round((Math.Round(12 * (width - 0), 0) - Math.Round(5 * width, 0)) / 12, 2);
            }

            // get column width in pixels
            var pixelsWidth = width - calculatedWidth.Value;
            var pixels = 0.0;
            if (width >= 1)
            {
                pixels = Math.Round(7 * pixelsWidth - 0, 0) / 7;
            }
            else
            {
                pixels = (Math.Round(12 * pixelsWidth - 0) / 12) + 0;
            }
            //all together
            if (calculatedWidth > 0)
                return width + pixels;
            else
                return 0;
        }

        /// <summary>
        /// Builds the invoice report layout. Columns are added in display order, with the company
        /// code first, then the customer, invoice code, date, time, type and money columns.
        /// isYanlisInfoEklensin appends five voiding-detail columns at the end. rowStart and
        /// columnStart are passed to the report constructor.
        /// </summary>
        public static TekExcelRaporu<Fatura> _OlusturTekExcelRaporu_Fatura(bool isYanlisInfoEklensin, int rowStart, int columnStart)
        {
            TekExcelRaporu<Fatura> ws = new TekExcelRaporu<Fatura>(rowStart, columnStart, true);
            vmRapor_TEK._ekleCompanyCode(ws);

            ws.fnEkleSutun_CodeAndName(neAraniyor.Musteri, row => row.id_must1);

            ws.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_generally, "common_invoiceSingular_generally", setir => setir.KoduTxt.SafeString(), _enCellDataFormat._Belirsiz);
            ws.fnEkleSutun_Date_TarihOnly(setir => setir.Tarihi);
            ws.fnEkleSutun_Date_SaatOnly(setir => setir.Tarihi);
            ws.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, "common_type_generally", setir => setir.GUI_Tipi, _enCellDataFormat._Belirsiz);
            ws.fnEkleBilgiOkuyucu(enYazilar.common_subtype, "common_subtype", setir => setir.subType.SafeString(), _enCellDataFormat._Belirsiz);

            // Payment type is shown only for invoices whose Tipi equals the CIKAN_SATILAN value.
            // All other types show OrtElz.MINUS. The received-money, change and VAT columns below
            // use the same test.
            ws.fnEkleBilgiOkuyucu(enYazilar.common_invoicePaymentTypeTitle, "common_invoicePaymentTypeTitle",
                setir => setir.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN) ? setir.GUI_OdemeTipi : OrtElz.MINUS, _enCellDataFormat._Belirsiz);

            ws.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, "common_warehouseSingular", setir => setir.GUI_DepoOrtak, _enCellDataFormat._Belirsiz);
            ws.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, "common_bookSingular", setir => Kesh.Get._iSlujAdi_IzinBazli<Hesap>(setir.id_defter), _enCellDataFormat._Belirsiz);
            ws.fnEkleSutun_CodeAndName(neAraniyor.Musteri, row => row.id_must2, klYazi.ToYazi(enYazilar.common_customerSecondSingular, false), nameof(enYazilar.common_customerSecondSingular), true);

            ws.fnEkleBilgiOkuyucu(enYazilar.common_userSingular, "common_userSingular", setir => Kesh.Get._iSlujAdi<Terminal>(setir.hangiTerminaldenYapildi), _enCellDataFormat._Belirsiz);

            ws.fnEkleBilgiOkuyucu(enYazilar.totalMoney_generallyTotalMoney, $"{nameof(enYazilar.totalMoney_generallyTotalMoney)}", setir => setir.ToplamPara, _enCellDataFormat.Decimal_2decimals);

            // Total without discount is kept in the sheet but hidden.
            ws.fnEkleBilgiOkuyucu($"{klYazi.Anx_SPC(enYazilar.totalMoney_generallyTotalMoney)}{klYazi.inBrackets(enYazilar.common_withoutDiscountLowercase)}", $"{nameof(enYazilar.totalMoney_generallyTotalMoney)}{nameof(enYazilar.common_withoutDiscountLowercase)}", setir => setir.ToplamPara_Iskosuz, _enCellDataFormat.Decimal_2decimals)
                .HideColumn();

            ws.fnEkleBilgiOkuyucu(enYazilar.common_currencyNameLowercase_generally, "common_currencyNameLowercase_generally", setir => Isl_Hesap.ver_adini_defterWalyutasinin(setir.id_defter, false), _enCellDataFormat._Belirsiz);
            ws.fnEkleBilgiOkuyucu($"{klYazi.Anx_SPC(enYazilar.common_discount_general)}{klYazi.inBrackets(enYazilar.common_percent_lowercase)}", $"{nameof(enYazilar.common_discount_general)}{nameof(enYazilar.common_percent_lowercase)}", setir => Isl_Fatura.toSlujDiscount(setir.iskonto, setir.iskontoAyirEkleFiyatdan), _enCellDataFormat.Text);

            ws.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, "common_noteSingular_generally", setir => setir.Bellik, _enCellDataFormat._Belirsiz);

            ws.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Fat_AlinanPara, nameof(enYazilar.UI_Frm_Fat_AlinanPara),
                setir =>
                {
                    return setir.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN) ? setir.sluj_AlinanPara : OrtElz.MINUS;
                }, _enCellDataFormat.Decimal_2decimals);

            ws.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Fat_Gaytargy_Uzun, nameof(enYazilar.UI_Frm_Fat_Gaytargy_Uzun),
                setir =>
                {
                    return setir.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN) ? setir.gaytargy : OrtElz.MINUS;
                }, _enCellDataFormat.Decimal_2decimals);

            ws.fnEkleBilgiOkuyucu(klYazi.Anx_SPC(enYazilar.vat_generally) + klYazi.inBrackets(enYazilar.common_percent_lowercase), enYazilar.vat_generally + enYazilar.common_percent_lowercase.ToString(),
                setir =>
                {
                    return setir.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN) ? setir.dowletTutumy : OrtElz.MINUS;
                }, _enCellDataFormat.Decimal_2decimals)
                .HideColumn();

            // Any isYanlis value other than the Dogry status counts as voided and is written
            // through Bool_To_Excel.
            ws.fnEkleBilgiOkuyucu(enYazilar.common_qstIsVoidedTransactionTitle, nameof(enYazilar.common_qstIsVoidedTransactionTitle),
                setir => Helper_Excel.Bool_To_Excel(setir.isYanlis != YrdStrFormat.Degeri(enStatusFatKasa.Dogry)),
                _enCellDataFormat._Belirsiz);


            // Only the voiding date depends on the voided test, with MINUS for rows that are not
            // voided. The note, terminal, device and database columns are written for every row
            // through SafeString.
            if (isYanlisInfoEklensin)
            {
                ws.fnEkleBilgiOkuyucu(enYazilar.yalnysBellemek_senesi, nameof(enYazilar.yalnysBellemek_senesi)
                , setir => setir.isYanlis != YrdStrFormat.Degeri(enStatusFatKasa.Dogry) ? setir.ylnTarihi : OrtElz.MINUS, _enCellDataFormat.Date_dd_MM_yyyy_HH_mm);
                ws.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_FatKasa_BellikYanlisIse, "UI_Frm_FatKasa_BellikYanlisIse", setir => setir.ylnBellik.SafeString(), _enCellDataFormat._Belirsiz);
                ws.fnEkleBilgiOkuyucu(enYazilar.yalnysBellan_terminal, nameof(enYazilar.yalnysBellan_terminal), setir => Kesh.Get._iSlujAdi<Terminal>(setir.yln_terminal.SafeString()), _enCellDataFormat._Belirsiz);
                ws.fnEkleBilgiOkuyucu(enYazilar.yalnysBellenen_deviceFrom, nameof(enYazilar.yalnysBellenen_deviceFrom), setir => setir.uytgeme_device.SafeString(), _enCellDataFormat._Belirsiz);
                ws.fnEkleBilgiOkuyucu(enYazilar.yalnysBellemek_dbFrom, nameof(enYazilar.yalnysBellemek_dbFrom), setir => setir.uytgeme_db_uniqueid.SafeString(), _enCellDataFormat._Belirsiz);
            }


            return ws;
        }

        /// <summary>
        /// Builds the cash-transaction report layout with the same structure as the invoice layout.
        /// It has customer, date, type, book, amount and currency columns, and isYanlisInfoEklensin
        /// adds the same five voiding columns.
        /// </summary>
        public static TekExcelRaporu<KassaHerekedi> _OlusturTekExcelRaporu_Kasa(bool isYanlisInfoEklensin, int rowStart, int columnStart)
        {
            TekExcelRaporu<KassaHerekedi> ws = new TekExcelRaporu<KassaHerekedi>(rowStart, columnStart, true);
            vmRapor_TEK._ekleCompanyCode(ws);


            // The customer column turns wrapping off through fnWrap.
            ws.fnEkleBilgiOkuyucu(enYazilar.common_customerSingular, "common_customerSingular", setir => Kesh.From_To_KAgent(setir), _enCellDataFormat._Belirsiz)
                .fnWrap(doWrap: false);
            ws.fnEkleSutun_Date_TarihOnly(setir => setir.Tarihi);
            ws.fnEkleSutun_Date_SaatOnly(setir => setir.Tarihi);
            ws.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, "common_type_generally", setir => setir.Tipi.KasaIslTipi(), _enCellDataFormat._Belirsiz);
            ws.fnEkleBilgiOkuyucu(enYazilar.common_subtype, "common_subtype", setir => setir.subType.SafeString(), _enCellDataFormat._Belirsiz);
            ws.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, "common_bookSingular", setir => Kesh.From_To_Defter(setir), _enCellDataFormat._Belirsiz);

            ws.fnEkleBilgiOkuyucu(enYazilar.generic_amount_amountCount, enYazilar.generic_amount_amountCount.ToString(), setir => setir.Miktari, _enCellDataFormat.Decimal_2decimals);
            // Exchange rate and amount-to-destination are written with the Text format and hidden.
            ws.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate, enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate.ToString(), setir => setir.Conversion_Rate, _enCellDataFormat.Text)
                .HideColumn();
            ws.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_Kasa_baryanMukdar, enYazilar.UI_Frm_Kasa_baryanMukdar.ToString(), setir => setir.Miktar_VaranHesabA, _enCellDataFormat.Text)
                .HideColumn();

            ws.fnEkleBilgiOkuyucu(enYazilar.common_currencyNameLowercase_generally, "common_currencyNameLowercase_generally", setir => setir.sluj_adi_walyuta_defter1, _enCellDataFormat._Belirsiz);
            ws.fnEkleBilgiOkuyucu(enYazilar.common_userSingular, "common_userSingular", setir => Kesh.Get._iSlujAdi<Terminal>(setir.hangiTerminaldenYapildi), _enCellDataFormat._Belirsiz);

            ws.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, "common_noteSingular_generally", setir => setir.Bellik, _enCellDataFormat._Belirsiz);
            ws.fnEkleBilgiOkuyucu(enYazilar.cashtx_belongsToInvoiceTitle, "cashtx_belongsToInvoiceTitle", setir => setir.FaturaKoduTxt.SafeString(), _enCellDataFormat._Belirsiz);
            ws.fnEkleBilgiOkuyucu(enYazilar.common_qstIsVoidedTransactionTitle, nameof(enYazilar.common_qstIsVoidedTransactionTitle),
                setir => Helper_Excel.Bool_To_Excel(setir.isYanlis != YrdStrFormat.Degeri(enStatusFatKasa.Dogry)),
                _enCellDataFormat._Belirsiz);


            if (isYanlisInfoEklensin)
            {
                ws.fnEkleBilgiOkuyucu(enYazilar.yalnysBellemek_senesi, nameof(enYazilar.yalnysBellemek_senesi)
                , setir => setir.isYanlis != YrdStrFormat.Degeri(enStatusFatKasa.Dogry) ? setir.ylnTarihi : OrtElz.MINUS, _enCellDataFormat.Date_dd_MM_yyyy_HH_mm);
                ws.fnEkleBilgiOkuyucu(enYazilar.UI_Frm_FatKasa_BellikYanlisIse, "UI_Frm_FatKasa_BellikYanlisIse", setir => setir.ylnBellik.SafeString(), _enCellDataFormat._Belirsiz);
                ws.fnEkleBilgiOkuyucu(enYazilar.yalnysBellan_terminal, nameof(enYazilar.yalnysBellan_terminal), setir => Kesh.Get._iSlujAdi<Terminal>(setir.yln_terminal.SafeString()), _enCellDataFormat._Belirsiz);
                ws.fnEkleBilgiOkuyucu(enYazilar.yalnysBellenen_deviceFrom, nameof(enYazilar.yalnysBellenen_deviceFrom), setir => setir.uytgeme_device.SafeString(), _enCellDataFormat._Belirsiz);
                ws.fnEkleBilgiOkuyucu(enYazilar.yalnysBellemek_dbFrom, nameof(enYazilar.yalnysBellemek_dbFrom), setir => setir.uytgeme_db_uniqueid.SafeString(), _enCellDataFormat._Belirsiz);
            }


            return ws;
        }

        /// <summary>
        /// Builds the product-movement report layout. It has invoice, date, type, warehouse,
        /// customer, product, quantity and price columns. The additional-measure details, second
        /// customer, user and discount columns are added but hidden.
        /// </summary>
        public static TekExcelRaporu<vwHarytHereketi> _OlusturTekExcelRaporu_MalAkisiForGununNetijesi(bool isYanlisInfoEklensin, int rowStart, int columnStart)
        {
            TekExcelRaporu<vwHarytHereketi> _ws = new TekExcelRaporu<vwHarytHereketi>(rowStart, columnStart, true);
            vmRapor_TEK._ekleCompanyCode(_ws);

            _ws.fnEkleBilgiOkuyucu(enYazilar.common_invoiceSingular_generally, "common_invoiceSingular_generally", setir => setir.FaturaKoduTxt, _enCellDataFormat._Belirsiz);
            _ws.fnEkleSutun_Date_TarihOnly(setir => setir.FaturaTarihi);
            _ws.fnEkleSutun_Date_SaatOnly(setir => setir.FaturaTarihi);
            _ws.fnEkleBilgiOkuyucu(enYazilar.common_type_generally, "common_type_generally", setir => setir.FaturaTipi.FatTipi(), _enCellDataFormat._Belirsiz);
            // The warehouse text comes from From_To_Ambar, which receives the invoice type
            // together with both the source and destination warehouse ids.
            _ws.fnEkleBilgiOkuyucu(enYazilar.common_warehouseSingular, "common_warehouseSingular", setir => Kesh.From_To_Ambar(setir.FaturaTipi, setir.depoDAN, setir.depoYA), _enCellDataFormat._Belirsiz);
            _ws.fnEkleBilgiOkuyucu(enYazilar.common_bookSingular, "common_bookSingular", setir => Kesh.Get._iSlujAdi<Hesap>(setir.hesapId), _enCellDataFormat._Belirsiz);

            _ws.fnEkleBilgiOkuyucu(enYazilar.common_customerSingular, "common_customerSingular", setir => Kesh.Get._iSlujKAg(setir.MustId), _enCellDataFormat._Belirsiz);
            _ws.fnEkleBilgiOkuyucu(enYazilar.common_customerSecondSingular, "common_customerSecondSingular", setir => Kesh.Get._iSlujKAg(setir.id_must2.SafeString()), _enCellDataFormat._Belirsiz).HideColumn();


            _ws.fnEkleBilgiOkuyucu(enYazilar.common_userSingular, "common_userSingular", setir => Kesh.Get._iSlujAdi<Terminal>(setir.TerminalId), _enCellDataFormat._Belirsiz).HideColumn();

            _ws.fnEkleBilgiOkuyucu(enYazilar.common_skuProductSingular, "common_skuProductSingular", setir => Kesh.Get._iSlujAdi_IzinBazli<Urun>(setir.UrunId), _enCellDataFormat._Belirsiz);
            // Quantity is formatted into text by _UrunSayisi.fnFormatla_Normal, so it carries no
            // Excel number format.
            _ws.fnEkleBilgiOkuyucu(enYazilar.productFlow_qtyAndPrice, "productFlow_qtyAndPrice", setir => _UrunSayisi.fnFormatla_Normal(setir), _enCellDataFormat._Belirsiz);
            _ws.fnEkleBilgiOkuyucu(enYazilar.productFlow_qtyInAdditionalMeasure, "productFlow_qtyInAdditionalMeasure", setir => setir.ekOlcu_Sayisi, _enCellDataFormat.Decimal_2decimals)
                .HideColumn();
            _ws.fnEkleBilgiOkuyucu(enYazilar.productFlow_nameOfAdditionalMeasure, "productFlow_nameOfAdditionalMeasure", setir => Kesh.Get._iSlujAdi<Olcu_Birimi>(setir.ekOlcu_Id), _enCellDataFormat._Belirsiz)
                .HideColumn();
            _ws.fnEkleBilgiOkuyucu(enYazilar.productFlow_ratioToMainMeasureOfAdditionalMeasure, "productFlow_ratioToMainMeasureOfAdditionalMeasure", setir => setir.ekOlcu_TemeleOrani, _enCellDataFormat.Decimal_2decimals)
                .HideColumn();
            _ws.fnEkleBilgiOkuyucu(enYazilar.productFlow_nameOfMainMeasure, "productFlow_nameOfMainMeasure", setir => _UrunSayisi.ver_bundan(setir).Adi_Olc_Ana, _enCellDataFormat._Belirsiz)
                .HideColumn();

            _ws.fnEkleBilgiOkuyucu(enYazilar.price_totalPrice_generally, "price_totalPrice_generally", setir => setir.Fiyat_Toplam, _enCellDataFormat.Decimal_2decimals);
            _ws.fnEkleBilgiOkuyucu(enYazilar.productFlow_title_isApromotion, "productFlow_title_isApromotion", setir => Helper_Excel.Bool_To_Excel(setir.IsPromo), _enCellDataFormat._Belirsiz);

            _ws.fnEkleBilgiOkuyucu(enYazilar.common_noteSingular_generally, "common_noteSingular_generally", setir => setir.Bellik, _enCellDataFormat._Belirsiz);
            _ws.fnEkleBilgiOkuyucu(enYazilar.date_expiryDate_generally, "date_expiryDate_generally", setir => setir.sluj_sonKullanimTarihi, _enCellDataFormat._Belirsiz);
            _ws.fnEkleBilgiOkuyucu(klYazi.Anx_SPC(enYazilar.common_discount_general) + klYazi.inBrackets(enYazilar.common_percent_lowercase), enYazilar.common_discount_general + enYazilar.common_percent_lowercase.ToString(), setir => setir.iskonto, _enCellDataFormat.Decimal_2decimals)
                .HideColumn();

            // Same voided flag as in the invoice and cash layouts: any status other than Dogry is
            // written as voided.
            _ws.fnEkleBilgiOkuyucu(enYazilar.common_qstIsVoidedTransactionTitle, nameof(enYazilar.common_qstIsVoidedTransactionTitle),
                setir => Helper_Excel.Bool_To_Excel(setir.isYanlis != YrdStrFormat.Degeri(enStatusFatKasa.Dogry)),
                _enCellDataFormat._Belirsiz);

            return _ws;
        }
    }
}
