/*
 * Creates and holds Syncfusion XlsIO workbooks and writes generic reports into them. It also has
 * helpers for styled tables, cell alignment and turning a Syncfusion or FlexCel workbook into
 * bytes. A ForSyncfusionExel instance owns the engine and, once one is opened, the file stream
 * behind the workbook, so callers wrap it in using. The report writer builds a blank one-sheet
 * workbook, fills it through the generic exporter, lets the caller adjust the sheet and saves it
 * to the target stream.
 */
using FlexCel.Core;
using FlexCel.XlsAdapter;
using Is3.Dil;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syncfusion.XlsIO;
using Is3.Tipler;
using Obnero.Ortak;
using Is3.JenerikExcelExport;

namespace Is3.Islemler
{
	/// <summary>
	/// Excel Printing Processes
	/// </summary>
	public static class Helper_Epp
	{
		/// <summary>
		/// Bundles the engine, application, workbook and sheet so that one Dispose releases the
		/// engine and the stream. Workbook and worksheet stay null until a factory method or the
		/// caller sets them.
		/// </summary>
		public class ForSyncfusionExel : IDisposable
		{
			public ExcelEngine excelEngine { get; set; }
			public IApplication application { get; set; }
			public IWorkbook workbook { get; set; }
			public IWorksheet worksheet { get; set; }
			public FileStream FsSource { get; set; }

			/// <summary>
			/// The Excel2007 default version makes new workbooks use the xlsx format.
			/// </summary>
			public ForSyncfusionExel()
			{ excelEngine = new ExcelEngine(); application = excelEngine.Excel; application.DefaultVersion = ExcelVersion.Excel2007; }
			public void Dispose()
			{ worksheet = null; workbook = null; application = null; if (excelEngine != null) { excelEngine.Dispose(); }; excelEngine = null; if (FsSource != null) { FsSource.Dispose(); } }

			// A sheet's name holds at most 31 letters (the xlsx format's limit); a longer report title is cut there.
			public IWorksheet fnEkleSayfa(string adi) { return workbook.Worksheets.Create(adi.fnGetFromBeginning(31)); }
		}//class ForSyncfusionExel : IDisposable

		/// <summary>
		/// With false, only the engine and application exist. With true, the result holds a
		/// one-sheet workbook backed by a temp xlsx file opened read-write.
		/// </summary>
		public static ForSyncfusionExel verBlankSyncfusionXlsIO(bool doCreateNewWorksheet)
		{
			ForSyncfusionExel _log = new ForSyncfusionExel();
			// The new sheet is named with the localized first-sheet text. The workbook is saved to
			// bytes, written to a fresh temp xlsx file (an existing file of that name is deleted
			// first) and reopened from a FileStream kept in FsSource, so Dispose closes it. The
			// sheet is then taken by index 0.
			if (doCreateNewWorksheet) { _log.workbook = _log.application.Workbooks.Create(klYazi.ToYazi(enYazilar.sahypa_01nji).fnTekObjeListeHalinde().ToArray()); _log.worksheet = _log.workbook.Worksheets[klYazi.ToYazi(enYazilar.sahypa_01nji)]; var baytlar = _log.workbook.GetAsByteArray(); var fileName = Helper_File.fnGetTempFileNameAndPath(OrtElz.EXTEN_XLSX); if (File.Exists(fileName)) { Helper_File.fnTryToDeleteFile(fileName); }; File.WriteAllBytes(fileName, baytlar); _log.FsSource = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite); _log.workbook = _log.application.Workbooks.Open(_log.FsSource); _log.worksheet = _log.workbook.Worksheets[0]; }

			return _log;
		}

		/// <summary>
		/// verilen baytlardan excel faylyny acar we ilk sahypany alar
		/// </summary>
		/// <param name="dizi"></param>
		/// <returns></returns>
		public static ForSyncfusionExel verSyncfusionXlsIOfromBytes(byte[] dizi)
		{ ForSyncfusionExel _log = verBlankSyncfusionXlsIO(false); _log.application.Workbooks.Open(new MemoryStream(dizi)); _log.workbook = _log.application.Workbooks.First(); _log.worksheet = _log.workbook.Worksheets.First(); return _log; }

		/// <summary>
		/// verilen akymdan excel faylyny acar we ilk sahypany alar
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static ForSyncfusionExel verSyncfusionXlsIOfromFile(Stream fileName)
		{ ForSyncfusionExel _log = verBlankSyncfusionXlsIO(false); _log.application.Workbooks.Open(fileName); _log.workbook = _log.application.Workbooks.First(); _log.worksheet = _log.workbook.Worksheets.First(); return _log; }

		/// <summary>
		/// berilen bilgileri excel raporu halinde 'toHere' akymyna yazar
		/// </summary>
		/// <param name="toHere"></param>
		/// <returns></returns>
		public static _IslemSonucu fnYazRaporuSyncfusion<T>(TekExcelRaporu<T> rpr, Stream toHere, IEnumerable<T> lstBilgiler, Action<IWorksheet> modifyWorkSheet = null)
		{
			_IslemSonucu iSonuc = _IslemSonucu.verOlumluCevap();
			// With no rows, an error result comes back before any workbook is made.
			if (lstBilgiler.isYokElemanBunda()) { return _IslemSonucu.fnCiktiHata(enYazilar.rpr_Excele_KayitEdilecekBilgiYok); }
			try
			{
				// The using block disposes the engine and the temp file stream even though the
				// save returns from inside it.
				using (ForSyncfusionExel sfeRpr = verBlankSyncfusionXlsIO(true))
				{
					Helper_ExportExcel.fnJenerikExcelRaporu_YazBilgileri_SyncFusion<T>(rpr, sfeRpr.worksheet, lstBilgiler, true, true, true);
					if (modifyWorkSheet != null) { modifyWorkSheet(sfeRpr.worksheet); }
					// The save's own result is returned. iSonuc is only used when an exception
					// turns into an error result carrying its message.
					return Islemler.Raporlar.OrtRpr.fnDosyayiKaydet(sfeRpr.workbook, toHere);
				}
			}
			catch (Exception _e) { iSonuc = _IslemSonucu.fnCiktiHata(_e.Message); }
			return iSonuc;
		}


		/// <summary>
		/// Every ApplyTableStyle call shares this counter. The first name clash gives name +
		/// OrtElz.ALTCIZGI + 1 and moves the counter to 2, so later clashes get larger numbers.
		/// </summary>
		static long _kacinciStilliTablo = 1;

		public static void YazString(this IRange rng, object data, bool isBold = true) { rng.Value2 = data; rng.CellStyle.Font.Bold = isBold; }

		/// <summary>
		/// berilen araliga stilli tablo goshar
		/// </summary>
		public static IListObject ApplyTableStyle(IWorksheet ws, IRange rng, bool doWrapCellsContents = false)
		{
			#region // bu default deyerlerdir
			string name = OrtElz.EXCEL_STYLED_TABLENAME; TableBuiltInStyles style = TableBuiltInStyles.TableStyleLight19;
			#endregion

			// Only a name already found in the workbook's Names gets a suffix; otherwise the
			// default name is used as is.
			if (ws.Workbook != null && ws.Workbook.Names != null && ws.Workbook.Names.Contains(name))
			{
				name = name + OrtElz.ALTCIZGI + _kacinciStilliTablo; _kacinciStilliTablo++;
			}

			IListObject tbl = ws.ListObjects.Create(name, rng);
			tbl.BuiltInTableStyle = style;
			IRange someCells = rng[1, 1, rng.Rows.Length, rng.Columns.Length];
			if (doWrapCellsContents) { someCells.CellStyle.WrapText = true; }
			someCells.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;

			return tbl;
		}

		/// <summary>
		/// ToArray copies the whole stream whatever the seek position is.
		/// </summary>
		public static byte[] GetAsByteArray(this IWorkbook workbook) { var xy = new MemoryStream(); workbook.SaveAs(xy); xy.Seek(0, SeekOrigin.Begin); return xy.ToArray(); }

		public static byte[] GetAsByteArray(this XlsFile xlsFile) { var xy = new MemoryStream(); xlsFile.Save(xy); xy.Seek(0, SeekOrigin.Begin); return xy.ToArray(); }

		/// <summary>
		/// hucrelerin gorizontal we wertikal yerleshisini duzedyar
		/// </summary>
		/// <param name="rng"></param>
		/// <param name="hAlign"></param>
		/// <param name="vAlign"></param>
		/// <param name="doForceEvenDefaults"></param>
		public static void _fnAlign(this IRange rng, _enAlign hAlign, _enAlign vAlign, bool doForceEvenDefaults = false)
		{   /*default deyerler*/
			// The enum's default value never changes the horizontal alignment, and begin (left) is
			// skipped unless doForceEvenDefaults is set. Center gives center, and any other value
			// gives right.
			if (hAlign != default(_enAlign) && (hAlign != _enAlign.begin || doForceEvenDefaults))
			{
				if (hAlign == _enAlign.begin)
				{ rng.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft; }
				else if (hAlign == _enAlign.center)
				{ rng.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter; }
				else { rng.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignRight; }
			}
			// The vertical axis follows the same rule, except that end (bottom) is the value
			// skipped unless forced. Begin gives top and center gives center.
			if (vAlign != default(_enAlign) && (vAlign != _enAlign.end || doForceEvenDefaults))
			{
				if (vAlign == _enAlign.begin)
				{ rng.CellStyle.VerticalAlignment = ExcelVAlign.VAlignTop; return; }
				else if (vAlign == _enAlign.center)
				{ rng.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter; return; }
				else { rng.CellStyle.VerticalAlignment = ExcelVAlign.VAlignBottom; }
			}
		}
	}//class Helper_Epp
}//namespace Is3.Islemler
