/*
 * Moves the lines of a pending invoice between a Syncfusion XlsIO worksheet and the application.
 * `InfoBilgiTek.lstBilgiler` describes the sheet layout: fixed label and value cells in column 1,
 * a title at row 1 column 3, and an item table whose headers sit on row 2 in columns 4 to 10.
 * `fnDoExport` writes an invoice using that layout. `fnDoImport` reads a sheet back against the
 * same layout in stages: it checks the labels, resolves the customer, book and warehouse cells,
 * parses each table row through `_FaturaUrunuExcelden.doParse_01`, and matches the rows to cached
 * products and units. Import returns an `_IslemSonucu` that carries either error text or the
 * parsed rows as its tag.
 */
using Is3.Dil;
using Is3.Islemler;
using Is3.JenerikExcelExport;
using Evletec.JenerikExcelExport;
using Is3.Tipler;
using Obnero.Ortak;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Obnero.Ortak.OrtElz;

namespace Is3.ImportExport;



/// <summary>
/// Static entry points for exporting and importing one invoice's item list. Import and export both
/// read the layout from `InfoBilgiTek.lstBilgiler`, so any cell moved there moves for both
/// directions.
/// </summary>
public static class BekleyenFatura_Excel
    {


        /// <summary>
        /// Reads the first worksheet of the stream and returns a failure with the collected
        /// messages, or a success whose tag is a `List&lt;_FaturaUrunuExcelden&gt;`. Every row
        /// carries the resolved product and unit ids, plus the customer, book and warehouse ids
        /// from the header cells.
        /// </summary>
        public static _IslemSonucu fnDoImport(Stream stream)
        {
            var importedValue = new List<_FaturaUrunuExcelden>();
            var lst_ = new List<_IslemSonucu>();


            // Each access to `lstBilgiler` builds a new list, so this local copy is the one used
            // throughout the import.
            var lst_bilgi = InfoBilgiTek.lstBilgiler;

            var id_must = CouchNoId;
            var id_defter = CouchNoId;
            var id_ambar = CouchNoId;

            var nasil = BOSH;

            // All header entries are on row 2, so data rows start at row 3.
            var importStarts_at_row = lst_bilgi.Where(bir=> bir.isHeaderInfo).Min(bir => bir.row) + 1;
            var importEnds_at_row = 0;
            // Holds the columns to read for each data row, in left-to-right order. For the current
            // layout these are columns 4 to 9; column 10 is excluded because it is marked ignored
            // during import.
            var tableHeaders_at_column =
                lst_bilgi
                    .Where(bir => bir.isHeaderInfo && !bir.isIgnoredDuringImport)
                    .OrderBy(bir => bir.column)
                    .ToList();

            try
            {
                // The worksheet is only used inside this block. All work after the block uses the
                // parsed results in `lst_`.
                using (Helper_Epp.ForSyncfusionExel xm = Helper_Epp.verSyncfusionXlsIOfromFile(stream))
                {
                    IWorksheet sayfam = xm.worksheet;
                    // The last row of the used range is the upper bound of the row loop. Rows
                    // between the header and this bound that have no product code are skipped
                    // further down.
                    importEnds_at_row = sayfam.UsedRange.LastRow;




                    // Every layout entry not marked ignored must hold exactly its label text. The
                    // sheet is refused if any label differs, and the failures are listed one per
                    // line.
                    var hatalar = lst_bilgi.Select(bir => _checkTheLabel(bir, sayfam)).Where(bir => bir.IsFailure).ToList();
                    if (hatalar.isVarElemanBunda())
                    {
                        return _IslemSonucu.fnCiktiHata(hatalar.Select(bir => bir.fnVerHataMesajini()).BirlestirToString(NEWLINE));
                    }

                    // These are the value cells at rows 7, 9 and 11 of column 1, which export
                    // filled with the customer code, the book name and the warehouse name.
                    var bilgi_id = lst_bilgi.First(bir => bir.isBilgi_mustId);
                    var bilgi_hesap = lst_bilgi.First(bir => bir.isBilgi_defterId);
                    var bilgi_ambar = lst_bilgi.First(bir => bir.isBilgi_ambarId);

                    string _mustKodu = Obnero.Ortak.Uzantilar_String.SafeString(sayfam[bilgi_id.row, bilgi_id.column].Value);
                    string _hesap = Obnero.Ortak.Uzantilar_String.SafeString(sayfam[bilgi_hesap.row, bilgi_hesap.column].Value);
                    string _ambar = Obnero.Ortak.Uzantilar_String.SafeString(sayfam[bilgi_ambar.row, bilgi_ambar.column].Value);

                    // The customer is matched by code, and the book and warehouse by name. An
                    // empty cell or a value with no match leaves the id as `CouchNoId` without
                    // failing the import.
                    if (_mustKodu != BOSH)
                    {
                        OrtElz
                                    .DoIfNotNull(Kesh.Core.ver_LST_yi<Kontragent>().Where(bir => bir.KoduTxt == _mustKodu).FirstOrDefault(), tek => id_must = tek.Id);
                    }

                    if (_hesap != BOSH)
                    {
                        OrtElz
                                    .DoIfNotNull(Kesh.Core.ver_LST_yi<Hesap>().Where(bir => bir.Adi.SafeString() == _hesap).FirstOrDefault(), tek => id_defter = tek.Id);
                    }

                    if (_ambar != BOSH)
                    {
                        OrtElz
                                    .DoIfNotNull(Kesh.Core.ver_LST_yi<Depo>().Where(bir => bir.Adi.SafeString() == _ambar).FirstOrDefault(), tek => id_ambar = tek.Id);
                    }

                    // A row is read only when its first table column, the product code, is not
                    // empty.
                    for (int i = importStarts_at_row; i <= importEnds_at_row; i++)
                    {
                        var bir_ = sayfam[i, tableHeaders_at_column[0].column].Value;
                        if (bir_.SafeString() == BOSH)
                        {
                            continue;
                        }
                        else
                        {

                            // The leading `BOSH` placeholder shifts the cell values up by one. The
                            // first table column therefore lands at index 1, which is where
                            // `doParse_01` expects it.
                            var values = new List<object>() { BOSH };
                            foreach (var bu in tableHeaders_at_column)
                            {
                                values.Add(sayfam[i, bu.column].Value2);
                            }
                            // Each row produces one result, failure or success, so index i of
                            // `lst_` maps to the i-th non-blank data row.
                            lst_.Add(_FaturaUrunuExcelden.doParse_01(values));
                        }
                    }

                    // If any row fails to parse, the import stops here with one message line per
                    // failed row.
                    if (lst_.Any(tek => tek.IsFailure))
                    {
                        nasil = klYazi.ToYazi(enYazilar.excelImport_thereWereSomeErrorsWhenReadingDataFromTheExcelFile, false) + COLON.SafeString() + NEWLINE_DOUBLE;
                        for (int i = 0; i < lst_.Count; i++)
                        {
                            if (!lst_[i].IsSuccess)
                            {
                                // The reported number is the position in `lst_` plus one. For
                                // example, the third parsed row is reported as 3 even if blank
                                // rows before it were skipped on the sheet.
                                nasil += klYazi.Anx_CLN(enYazilar.common_row_generally) + (i + 1) + inProbel(DIKCYZYK) + klYazi.Anx_NL(lst_[i].ErrorMessage);
                            }
                        }
                        return _IslemSonucu.fnCiktiHata(nasil);
                    }

                    // The sheet must contain at least one item row.
                    if (lst_.isYokElemanBunda())
                    {
                        return _IslemSonucu.fnCiktiHata(enYazilar.tuckedAwayInvoice_excel_importError_invoiceHasToHaveAtLeast1sku);
                    }

                }

                // `nasil` is reused from here on to collect lookup errors for all rows before
                // returning.
                nasil = BOSH;

                // Index of every cached product, keyed by its name joined through `Anx_SPC` with
                // its code. A row is recognised only when both its name and its code match the
                // same product.
                var lstskuler = new Dictionary<string, string>();

                foreach (Urun _urun in Kesh.Core.ver_LST_yi<Urun>())
                {
                    lstskuler.YoksaEkle(klYazi.Anx_SPC(_urun.Adi.SafeString()) + _urun.KoduTxt.SafeString(), _urun.Id);
                }

                for (int i = 0; i < lst_.Count; i++)
                {

                    Urun hasta = null;
                    // The row's key is built the same way as the index keys so that the lookup
                    // compares like with like.
                    var rx = lst_[i].fnGetTag<_FaturaUrunuExcelden>();
                    var xm = klYazi.Anx_SPC(rx.adi.SafeString()) + rx.koduTxt.SafeString();
                    if (lstskuler.ContainsKey(xm))
                    {
                        // Loads the product by the id stored in the index. A missing key or a null
                        // load both lead to the "not recognised" error below.
                        hasta = Kesh.Get.Kopyasi<Urun>(lstskuler[xm]);
                    }
                    if (hasta == null)
                    {
                        nasil += klYazi.Anx_CLN(enYazilar.common_row_generally) + (i + 1) + inProbel(DIKCYZYK) + klYazi.Anx_NL(enYazilar.tuckedAwayInvoice_excel_importError_skuWasNotRecognized);
                    }
                    else
                    {
                        rx.id_urun = hasta.Id;
                        bool tamam = false;

                        // The row's unit text is first compared with the name of the product's
                        // base unit, then with the names of its extra units; the first match
                        // supplies `id_ekOlcu`.
                        if (Kesh.Get._name<Olcu_Birimi>(hasta.OlcuBirimi) == rx.olcuBirimi)
                        {
                            rx.id_ekOlcu = hasta.OlcuBirimi;
                            tamam = true;
                        }

                        if (!tamam)
                        {
                            foreach (EkOlcu _ekolcu in hasta.lst_EkOlculer)
                            {
                                if (Kesh.Get._name<Olcu_Birimi>(_ekolcu.olcuId) == rx.olcuBirimi)
                                {
                                    rx.id_ekOlcu = _ekolcu.olcuId;
                                    tamam = true;
                                    break;
                                }
                            }
                        }

                        // A unit name that matches neither the base unit nor any extra unit is
                        // reported as an unrecognised measure for that row.
                        if (!tamam)
                        {
                            nasil += klYazi.Anx_CLN(enYazilar.common_row_generally) + (i + 1) + inProbel(DIKCYZYK) + klYazi.Anx_NL(enYazilar.tuckedAwayInvoice_excel_importError_measureOfSkuWasNotRecognized);
                        }

                    }
                }

                // Any product or unit error fails the whole import; no partial list is returned.
                if (nasil != BOSH)
                {
                    return _IslemSonucu.fnCiktiHata(nasil);
                }

                importedValue = lst_.Select(bir => bir.fnGetTag<_FaturaUrunuExcelden>()).ToList();

                // The customer, book and warehouse ids apply to the whole invoice, so every row
                // receives the same three values.
                importedValue.ForEach(bir =>
                {
                    bir.must_id = id_must;
                    bir.defter_id = id_defter;
                    bir.depo_id = id_ambar;
                });


                // Each product may appear on only one row. For example, three rows where two
                // resolve to the same product give 2 distinct ids against a count of 3, so the
                // import is refused.
                if (importedValue.Select(bir => bir.id_urun).Distinct().Count() != importedValue.Count)
                {
                    return _IslemSonucu.fnCiktiHata(enYazilar.tuckedAwayInvoice_excel_importError_thereShouldBeOnly1rowPerSku);
                }
            }
            catch (Exception ex)
            {
                // Any exception during reading or lookup is returned as a failure result instead
                // of propagating.
                return _IslemSonucu.fnCiktiHata(ex);
            }


            return _IslemSonucu.verOlumluCevap().fnSetTag(importedValue);
        }


        /// <summary>
        /// Returns success for entries marked ignored during import. Otherwise it compares the
        /// cell's text with the entry's label and, on mismatch, returns a failure naming the cell
        /// address and the expected text.
        /// </summary>
        static _IslemSonucu _checkTheLabel(InfoBilgiTek bunu, IWorksheet sayfa)
        {
            if (!bunu.isIgnoredDuringImport)
            {
                var r = sayfa[bunu.row, bunu.column];
                var vals = r.Value.SafeString();
                var beklenen = bunu.label.SafeString();

                if (vals != beklenen)
                {
                    return _IslemSonucu.fnCiktiHata(klYazi.Anx_CLN(enYazilar.common_itIsExpectedThat_generally) + r.AddressLocal + EQUAL + beklenen);
                }
            
            }
            return _IslemSonucu.verOlumluCevap();
        }

    /// <summary>
    /// Builds a new workbook holding the invoice's header cells and one table row per invoice line,
    /// and returns the helper that owns the workbook and its worksheet.
    /// </summary>
    public static Helper_Epp.ForSyncfusionExel fnDoExport(Fatura fat)
    {
        var lst_ = InfoBilgiTek.lstBilgiler;

        var olusan_umudum = Helper_Epp.verBlankSyncfusionXlsIO(true);
        // With the current layout `start_row` is 2, the header row, and `start_col` is 3, one less
        // than the first table column (4).
        var start_row = lst_.Where(bir => bir.isHeaderInfo).Min(bir => bir.row);
        var start_col = lst_.Where(bir => bir.isHeaderInfo).Min(bir => bir.column) - 1;

        // Header entries become table columns in list order, each filling its cells from an
        // invoice line through `fnDegerExportEdiciForTable`. All other entries become fixed cells
        // at their own row and column, styled by `bununlaDo`.
        var rapor = new TekExcelRaporu<FaturaKalemi>(start_row, start_col, false);
        foreach (var _ in lst_)
        {
            if (_.isHeaderInfo)
            {
                rapor.fnEkleBilgiOkuyucu(_.label, null, _.fnDegerExportEdiciForTable, _enCellDataFormat._Belirsiz);
            }
            else
            {
                rapor.fnEkleStatikBilgi(_.verStatikBilgiyi(fat), _.row, _.column)._fnBununlaDo(_.bununlaDo);
            }
        }

        // Writes the fixed cells and one row per item in `fat.lstKalems` onto the worksheet.
        Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion(rapor, olusan_umudum.worksheet, fat.lstKalems);

        // Freezing at row 3, column 3 keeps rows 1–2 and columns 1–2 in view while scrolling.
        olusan_umudum.worksheet.Range[start_row + 1, start_col].FreezePanes();
        return olusan_umudum;
    }



    /// <summary>
    /// One cell of the sheet layout. The same object tells export what to write and tells import
    /// what label to expect and which cell holds a header value.
    /// </summary>
    public class InfoBilgiTek
    {

        public int column { get; private set; }
        public int row { get; private set; }
        public string label { get; private set; }


        /// <summary>
        /// When set, export writes this function's result for the invoice in place of `label`.
        /// </summary>
        public Func<Fatura, string> fnLabelExportEdici { get; private set; } = null;


        /// <summary>
        /// Used only for header entries: it gives the value of this column for one invoice line.
        /// </summary>
        public Func<FaturaKalemi, object> fnDegerExportEdiciForTable { get; private set; } = null;

        /// <summary>
        /// These three flags mark the value cells that import reads back as customer code,
        /// warehouse name and book name. `fnDoImport` takes the first entry with each flag, so each
        /// flag must be set on at least one entry.
        /// </summary>
        public bool isBilgi_mustId { get; private set; } = false;
        public bool isBilgi_ambarId { get; private set; } = false;
        public bool isBilgi_defterId { get; private set; } = false;
        /// <summary>
        /// Header entries form the item table. The smallest header row and column set where export
        /// starts the table and where import starts reading rows.
        /// </summary>
        public bool isHeaderInfo { get; private set; } = false;
        /// <summary>
        /// Ignored entries are neither label-checked nor read as table columns on import. Value
        /// cells keep the default placeholder label, so they must stay ignored or the label check
        /// would fail on every real value.
        /// </summary>
        public bool isIgnoredDuringImport { get; private set; } = false;

        /// <summary>
        /// Styling applied by export to a fixed cell; it is not used for header entries.
        /// </summary>
        public Action<TekExcelRaporu_Temel.TekExcel_StatikBilgi> bununlaDo { get; private set; } = null;


        /// <summary>
        /// The defaults place an entry at row 1, column 1 with a placeholder label and no flags.
        /// Entries in `lstBilgiler` override the fields they need.
        /// </summary>
        public InfoBilgiTek()
        {
            column = 1;
            row = 1;
            label = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false);
            fnLabelExportEdici = null;
            fnDegerExportEdiciForTable = null;
            isBilgi_defterId = false;
            isBilgi_ambarId = false;
            isBilgi_mustId = false;
            isHeaderInfo = false;
            isIgnoredDuringImport = false;
            bununlaDo = null;
        }


        /// <summary>
        /// The text export writes into a fixed cell: the exporter's result when an exporter is set,
        /// otherwise the label.
        /// </summary>
        public string verStatikBilgiyi(Fatura fat)
        {
            if (fnLabelExportEdici != null)
            {
                return fnLabelExportEdici(fat);
            }

            return label.SafeString();
        }





        /// <summary>
        /// Column 1 alternates bold labels on even rows with ignored value cells on the odd rows
        /// below them. Rows 3 and 5 hold the invoice code and date for display only, while rows 7,
        /// 9 and 11 are read back on import. Row 2, columns 4 to 10, is the item table header.
        /// </summary>
        public static List<InfoBilgiTek> lstBilgiler
        {
            get
            {
                var lst = new List<InfoBilgiTek>();
                var yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 1,
                    label = "v3",
                    bununlaDo = blg =>
                    {
                        blg.isBold = true;
                        blg.doAutoFitThisColumn = true;
                        blg.hAlign = HAlign.Center;
                    }
                };
                lst.Add(yenim);

                // Title cell spanning 8 columns, which covers the table columns 3 through 10.
                yenim = new InfoBilgiTek()
                {
                    column = 3,
                    row = 1,
                    label = klYazi.ToYazi(enYazilar.tuckedAwayInvoice_excel_label_description, false),
                    bununlaDo = blg =>
                    {
                        blg.isBold = true;
                        blg.span_columns = 8;
                        blg.hAlign = HAlign.Center;
                    }
                };
                lst.Add(yenim);


                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 2,
                    label = klYazi.ToYazi(enYazilar.search_transaction_codeOfInvoice, false),
                    bununlaDo = blg =>
                    {
                        blg.isBold = true;
                        blg.hAlign = HAlign.Center;
                    }
                };
                lst.Add(yenim);


                // Invoice code: written on export, never read on import.
                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 3,
                    fnLabelExportEdici = fat => fat.KoduTxt.SafeString(),
                    bununlaDo = blg =>
                    {
                        blg.dataFormat = _enCellDataFormat.Text;
                        blg.hAlign = HAlign.Center;
                    },
                    isIgnoredDuringImport = true

                };
                lst.Add(yenim);


                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 4,
                    label = klYazi.ToYazi(enYazilar.date_dateOfEvent_generally, false),
                    bununlaDo = blg =>
                    {
                        blg.isBold = true;
                        blg.hAlign = HAlign.Center;
                    }
                };
                lst.Add(yenim);


                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 5,
                    fnLabelExportEdici = fat => fat.Tarihi.ToString(klYazi.ToYazi(enYazilar.format_date_short_yyyy_MM_dd, false)),
                    bununlaDo = blg =>
                    {
                        blg.dataFormat = _enCellDataFormat.Text;
                        blg.hAlign = HAlign.Center;
                    },
                    isIgnoredDuringImport = true

                };
                lst.Add(yenim);


                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 6,
                    label = klYazi.ToYazi(enYazilar.tuckedAwayInvoice_excel_label_codeOfCustomer, false),
                    bununlaDo = blg =>
                    {
                        blg.isBold = true;
                        blg.hAlign = HAlign.Center;
                    }
                };
                lst.Add(yenim);



                // Export writes the customer's code here, and import matches this cell against
                // customer codes.
                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 7,
                    fnLabelExportEdici = fat => Kesh.Get._code<Kontragent>(fat.id_must1),
                    bununlaDo = blg =>
                    {
                        blg.dataFormat = _enCellDataFormat.Text;
                        blg.hAlign = HAlign.Center;
                    },
                    isBilgi_mustId = true,
                    isIgnoredDuringImport = true

                };
                lst.Add(yenim);



                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 8,
                    label = klYazi.ToYazi(enYazilar.common_bookSingular, false),
                    bununlaDo = blg =>
                    {
                        blg.isBold = true;
                        blg.hAlign = HAlign.Center;
                    }
                };
                lst.Add(yenim);



                // Export writes the book's name here, and import matches this cell against book
                // names.
                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 9,
                    fnLabelExportEdici = fat => Kesh.Get._name<Hesap>(fat.id_defter),
                    bununlaDo = blg =>
                    {
                        blg.dataFormat = _enCellDataFormat.Text;
                        blg.hAlign = HAlign.Center;
                    },
                    isBilgi_defterId = true,
                    isIgnoredDuringImport = true

                };
                lst.Add(yenim);



                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 10,
                    label = klYazi.ToYazi(enYazilar.common_warehouseSingular, false),
                    bununlaDo = blg =>
                    {
                        blg.isBold = true;
                        blg.hAlign = HAlign.Center;
                    }
                };
                lst.Add(yenim);



                // Export writes the warehouse's name here, and import matches this cell against
                // warehouse names.
                yenim = new InfoBilgiTek()
                {
                    column = 1,
                    row = 11,
                    fnLabelExportEdici = fat => Kesh.Get._name<Depo>(fat.id_depo1),
                    bununlaDo = blg =>
                    {
                        blg.dataFormat = _enCellDataFormat.Text;
                        blg.hAlign = HAlign.Center;
                    },
                    isBilgi_ambarId = true,
                    isIgnoredDuringImport = true

                };
                lst.Add(yenim);


                // The table columns 4 to 9 line up with indexes 1 to 6 of the value list passed to
                // `doParse_01`; code, name, quantity, unit and price are read from indexes 1, 3,
                // 4, 5 and 6.
                yenim = new InfoBilgiTek()
                {
                    column = 4,
                    row = 2,
                    label = klYazi._guiLabel_Kodu<Urun>(),
                    isHeaderInfo = true,
                    fnDegerExportEdiciForTable = (klm) => Kesh.Get._code<Urun>(klm.Id_Urun)
                };
                lst.Add(yenim);


                yenim = new InfoBilgiTek()
                {
                    column = 5,
                    row = 2,
                    label = klYazi.ToYazi(enYazilar.common_barcode_barcodeOfSelf, false),
                    isHeaderInfo = true,
                    fnDegerExportEdiciForTable = (klm) => Kesh.Get._barcode(klm.Id_Urun)
                };
                lst.Add(yenim);


                yenim = new InfoBilgiTek()
                {
                    column = 6,
                    row = 2,
                    label = klYazi._guiLabel_Adi<Urun>(),
                    isHeaderInfo = true,
                    fnDegerExportEdiciForTable = (klm) => Kesh.Get._name<Urun>(klm.Id_Urun)
                };
                lst.Add(yenim);


                yenim = new InfoBilgiTek()
                {
                    column = 7,
                    row = 2,
                    label = klYazi.ToYazi(enYazilar.generic_totalQuantity, false),
                    isHeaderInfo = true,
                    fnDegerExportEdiciForTable = (klm) => klm.ekOlcu_Sayisi
                };
                lst.Add(yenim);



                yenim = new InfoBilgiTek()
                {
                    column = 8,
                    row = 2,
                    label = klYazi.ToYazi(enYazilar.common_measureUnitOf, false),
                    isHeaderInfo = true,
                    fnDegerExportEdiciForTable = (klm) => Kesh.Get._name<Olcu_Birimi>(klm.Id_ekOlcu)
                };
                lst.Add(yenim);


                yenim = new InfoBilgiTek()
                {
                    column = 9,
                    row = 2,
                    label = klYazi.ToYazi(enYazilar.price_priceSingular_unitPrice, false),
                    isHeaderInfo = true,
                    fnDegerExportEdiciForTable = (klm) => klm.ekOlcu_FiyatBiri
                };
                lst.Add(yenim);

                // Export fills every row of this column with `paraAdi`. The column is ignored on
                // import, so its header is not checked and its cells are not read.
                yenim = new InfoBilgiTek()
                {
                    column = 10,
                    row = 2,
                    label = ALTCIZGI,
                    isHeaderInfo = true,
                    fnDegerExportEdiciForTable = (klm) => paraAdi,
                    isIgnoredDuringImport = true
                };
                lst.Add(yenim);




                return lst;
            }
        }

    }

/// <summary>
/// One imported item row. The text and number fields come from `doParse_01`, and the id fields are
/// filled in afterwards by `fnDoImport`; any id that was not resolved stays `CouchNoId`.
/// </summary>
public class _FaturaUrunuExcelden
{
    public long tertipNo { set; get; }
    public string koduTxt { set; get; }
    public string adi { set; get; }
    public decimal sayisi { set; get; }
    public string olcuBirimi { set; get; }

    public decimal fiyatBiri { set; get; }

    public string id_ekOlcu { set; get; }
    public string id_urun { set; get; }
    public string must_id { set; get; }
    public string depo_id { set; get; }
    public string defter_id { set; get; }

    /// <summary>
    /// Defaults are `BOSH` for the texts, 0 for the numbers and `CouchNoId` for every id.
    /// </summary>
    public _FaturaUrunuExcelden()
    {
        tertipNo = -1;
        koduTxt = BOSH;
        adi = BOSH;
        sayisi = 0;
        olcuBirimi = BOSH;
        fiyatBiri = 0;
        id_ekOlcu = CouchNoId;
        id_urun = CouchNoId;

        must_id = CouchNoId;
        depo_id = CouchNoId;
        defter_id = CouchNoId;
    }



    /// <summary>
    /// Expects index 0 to hold a placeholder followed by the table cells in column order. It
    /// returns success tagged with the new row object, or a failure with an error text.
    /// </summary>
    public static _IslemSonucu doParse_01(List<object> listeDegerler)
    {
        string nasil = BOSH;

        var bir = new _FaturaUrunuExcelden();

        // Index 2 holds the barcode column, which this parser does not read.
        var _kodu = listeDegerler[1].SafeString();
        var adi = listeDegerler[3].SafeString();
        var sayi = listeDegerler[4];
        var olcu = listeDegerler[5].SafeString();
        var fiyatbir = listeDegerler[6];

        // Each failing check assigns `nasil` rather than appending to it. When several fields
        // fail, only the message of the last failing check in this order is returned.
        if (_kodu == BOSH)
        {
            nasil = klYazi.Anx_NL(klYazi.bosOlmamali(klYazi._guiLabel_Kodu<Urun>()));
        }
        else
        {
            bir.koduTxt = _kodu;
        }


        if (adi == BOSH)
        {
            nasil = klYazi.Anx_NL(klYazi.bosOlmamali(klYazi._guiLabel_Adi<Urun>()));
        }
        else
        {
            bir.adi = adi;
        }


        if (sayi.SafeString() == BOSH)
        {
            nasil = klYazi.Anx_NL(klYazi.bosOlmamali(enYazilar.generic_totalQuantity));
        }
        else
        {
            decimal bu;
            // Quantity is parsed from the cell's string form, so a number stored as text is
            // accepted. A non-number, such as "abc", gives the "should be number" message.
            if (!decimal.TryParse(sayi.SafeString(), out bu))
            {
                nasil = klYazi.Anx_SPC(enYazilar.generic_totalQuantity) + klYazi.Anx_NL(enYazilar.common_error_shouldBeNumberLowercase);
            }
            else
            {
                bir.sayisi = Math.Abs(bu);
            }
        }


        if (olcu == BOSH)
        {
            nasil = klYazi.Anx_NL(klYazi.bosOlmamali(enYazilar.common_measureUnitOf));
        }
        else
        {
            bir.olcuBirimi = olcu;
        }


        if (fiyatbir.SafeString() == BOSH)
        {
            nasil = klYazi.Anx_NL(klYazi.bosOlmamali(enYazilar.price_priceSingular_unitPrice));
        }
        else
        {
            decimal _bu;
            if (!decimal.TryParse(fiyatbir.SafeString(), out _bu))
            {
                nasil = klYazi.Anx_SPC(enYazilar.price_priceSingular_unitPrice) + klYazi.Anx_NL(enYazilar.common_error_shouldBeNumberLowercase);
            }
            else
            {
                bir.fiyatBiri = Math.Abs(_bu);
            }
        }


        // An empty `nasil` means every field passed its check.
        if (nasil == BOSH)
        {
            return _IslemSonucu.verOlumluCevap().fnSetTag(bir);
        }
        return _IslemSonucu.fnCiktiHata(nasil);

    }

}

}
