/*
 * Lists the receipt printers the current terminal can use and decides whether preview mode may
 * still print or export to Excel.
 */
using System.Collections.Generic;
using System.Linq;
using Obnero.Ortak;
using Is3.POS;
using Is3.Islemler;

namespace Is3.Islemler
{
	public static class Isl_Terminal
	{
		/// <summary>
		/// olan sonuclari qaytaryar
		/// </summary>
		/// <returns></returns>
		public static List<Ayar_ReceiptPrinter> fnAllPrintersGuyjiBarOfTerminal()
		{
			// The general receipt printer is listed first; the final filter removes it if it is
			// not a real printer.
			List<Ayar_ReceiptPrinter> lst_olan = new List<Ayar_ReceiptPrinter> { _YrdPos.nfo_ReceiptPrinter };
			foreach (var prnId in OrtElz.terminalCur.lst_printerler)
			{
				if (Kesh.Get.IsYok<UmumyPrinter>(prnId)) { continue; }
				// Printer ids that are absent from the cache or not active are skipped.
				var prn = Kesh.Get.Tek<UmumyPrinter>(prnId); if (!prn.fnStatus_IsActive()) { continue; }
				var ayar = prn.sluj_ForDml.DerinKopyaJson<Ayar_ReceiptPrinter>(); if (ayar.IsRealPrinter) { lst_olan.Add(ayar); }
			}
			return lst_olan.Where(bir => bir.IsRealPrinter).ToList();
		}

		/// <summary>
		/// Printing is allowed outside preview, or when the terminal id passes OrtElz.isSlujId.
		/// Otherwise the terminal's invoice permission decides, as the kasa version below does with
		/// its cash permission.
		/// </summary>
		public static bool canPrintOrToExcel_fat(bool isPreviewMode)
		{ bool izin = !isPreviewMode || OrtElz.isSlujId(OrtElz.terminalCur.Id); if (!izin) { izin = OrtElz.terminalCur.izinler_Fatura.izin_previewde_print_ve_excelexport_yapabilir; }; return izin; }

		public static bool canPrintOrToExcel_kasa(bool isPreviewMode)
		{ bool izin = !isPreviewMode || OrtElz.isSlujId(OrtElz.terminalCur.Id); if (!izin) { izin = OrtElz.terminalCur.izinler_Kasa.izin_previewde_print_ve_excelexport_yapabilir; }; return izin; }
	}
}
