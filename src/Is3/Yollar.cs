/*
 * Builds folder and file paths under the shared data storage root, and finds and loads Excel
 * templates. Most template getters return a preferred name when it exists in the templates folder,
 * otherwise a second name without checking it. fnVerYolFaturaSablonu layers type-specific,
 * payment-specific and configured names over those defaults. fnVerSablonu reads the chosen path
 * from disk and falls back to the embedded list, matched by file name, which must be assigned
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Is3.Islemler;
using Obnero.Ortak;
using Serilog.Events;

namespace Is3
{
    public static class Yollar
    {
        /// <summary>
        /// Searched by fnVerSablonu when a file is missing or unreadable. LINQ reads it directly,
        /// so it must be non-null before any template load.
        /// </summary>
        public static List<Helper_Resurs.TekResurs> _lst_Sablonlar_Embedded { get; set; }

        /// <summary>
        /// Each folder property is recomputed from OrtElz.YolDataStorage on every read, so a
        /// changed storage root shows up in all derived paths.
        /// </summary>
        public static string SablonKlasoruYolu => Path.Combine(Obnero.Ortak.OrtElz.YolDataStorage, "Sablonlar");
        public static string PosBilgiler => Path.Combine(Obnero.Ortak.OrtElz.YolDataStorage, "POS");
        public static string CacheSqlite => Path.Combine(Obnero.Ortak.OrtElz.YolDataStorage, "CacheSqlite");
        public static string SutunInleriPapkasy => Path.Combine(Obnero.Ortak.OrtElz.YolDataStorage, "SutunInleri");
        public static string YerliServerPapkasy => Path.Combine(Obnero.Ortak.OrtElz.YolDataStorage, "ServerLocal");
        public static string MapTilesCachePapkasy => Path.Combine(Obnero.Ortak.OrtElz.YolDataStorage, "MapTilesCache");

        public static string yol_POS_ReceiptPrinter =>
            Obnero.Ortak.Uzantilar_String.PathCombine(PosBilgiler, Is3.POS.Ayar_ReceiptPrinter.DefaultFileName);

        public static string yol_POS_CashDrawer =>
            Obnero.Ortak.Uzantilar_String.PathCombine(PosBilgiler, Is3.POS.Ayar_CashDrawer.DefaultFileName);

        public static string yol_POS_PoleDisplay =>
            Obnero.Ortak.Uzantilar_String.PathCombine(PosBilgiler, Is3.POS.Ayar_PoleDisplay.DefaultFileName);

        public static string yol_GUI_Genel => Path.Combine(SutunInleriPapkasy, "UmumyGUI.xml");
        public static string yol_MapTilesSecondaryCache => Path.Combine(MapTilesCachePapkasy, "osm_en_secondarycache.sqlite3");

        #region SablonGetPaths
        /// <summary>
        /// Casts the raw numbers straight to the enums, so a number matching no member is not
        /// rejected here.
        /// </summary>
        public static string fnVerYolFaturaSablonu(long tipFat, long odemeTipi) => fnVerYolFaturaSablonu((Is3.Tipler.enFatTipi)tipFat, (Is3.Tipler.enFatTipi_Odemenin)odemeTipi);

        public static string fnGetPath_Makbuz()
        {
            string yol_kwitansiya = Path.Combine(SablonKlasoruYolu, "Kwitansiya.xlsx");
            string yol_receipt = Path.Combine(SablonKlasoruYolu, "Receipt.xlsx");
            // Path.Exists is also true for a directory. When neither path exists, the second name
            // is returned anyway, so callers may get a path that is not on disk.
            if (Path.Exists(yol_kwitansiya))
                return yol_kwitansiya;
            return yol_receipt;
        }
        public static string fnGetPath_CombinedGroupInvoice()
        {
            string yol_kwitansiya = Path.Combine(SablonKlasoruYolu, "Faktura_Topar.xlsx");
            string yol_receipt = Path.Combine(SablonKlasoruYolu, "CombinedGroupInvoice.xlsx");
            if (Path.Exists(yol_kwitansiya))
                return yol_kwitansiya;
            return yol_receipt;
        }
        public static string fnGetPath_GroupInvoice_Haryt()
        {
            string yol_kwitansiya = Path.Combine(SablonKlasoruYolu, "GroupReceipt_Products.xlsx");
            string yol_receipt = Path.Combine(SablonKlasoruYolu, "GroupInvoice_Products.xlsx");
            if (Path.Exists(yol_kwitansiya))
                return yol_kwitansiya;
            return yol_receipt;
        }
        public static string fnGetPath_GroupInvoice_Musteri()
        {
            string yol_kwitansiya = Path.Combine(SablonKlasoruYolu, "GroupReceipt_Customers.xlsx");
            string yol_receipt = Path.Combine(SablonKlasoruYolu, "GroupInvoice_Customers.xlsx");
            if (Path.Exists(yol_kwitansiya))
                return yol_kwitansiya;
            return yol_receipt;
        }
        public static string fnGetPath_Invoice()
        {
            string yol_kwitansiya = Path.Combine(SablonKlasoruYolu, "Faktura.xlsx");
            string yol_receipt = Path.Combine(SablonKlasoruYolu, "Invoice.xlsx");
            if (Path.Exists(yol_kwitansiya))
                return yol_kwitansiya;
            return yol_receipt;
        }
        public static string fnGetPath_Invoice_Sale()
        {
            string yol_kwitansiya = Path.Combine(SablonKlasoruYolu, "Faktura_Satys.xlsx");
            string yol_receipt = Path.Combine(SablonKlasoruYolu, "Invoice_Sale.xlsx");
            if (Path.Exists(yol_kwitansiya))
                return yol_kwitansiya;
            return yol_receipt;
        }

        /// <summary>
        /// For sales the order is: the sale default, then invoice_{type}_{payment}.xlsx, else
        /// invoice_{type}.xlsx, then the configured name. Each later existing file overrides the
        /// earlier choice.
        /// </summary>
        public static string fnVerYolFaturaSablonu(Is3.Tipler.enFatTipi tipFat, Is3.Tipler.enFatTipi_Odemenin odemeTipi)
        {
            string yol_def = fnGetPath_Invoice();

            string ady_bazyn = "invoice_";
            if (tipFat == Is3.Tipler.enFatTipi.CIKAN_SATILAN)
            {
                yol_def = fnGetPath_Invoice_Sale();

                // If Degeri gives A for the type and B for the payment, this looks for
                // invoice_A_B.xlsx. Only when that file is absent is invoice_A.xlsx tried.
                var yol_bu = Path.Combine(SablonKlasoruYolu, ady_bazyn + YrdStrFormat.Degeri(tipFat) + "_" + YrdStrFormat.Degeri(odemeTipi) + ".xlsx");
                if (File.Exists(yol_bu))
                {
                    yol_def = yol_bu;
                }
                else
                {
                    yol_bu = Path.Combine(SablonKlasoruYolu, ady_bazyn + YrdStrFormat.Degeri(tipFat) + ".xlsx");
                    if (File.Exists(yol_bu))
                    {
                        yol_def = yol_bu;
                    }
                }

                // Checked last, so an existing file with the configured name beats both type-based
                // names. Values rejected by isNotBoshOrMinus are skipped.
                var ipcazna = Obnero.Ortak.Uzantilar_String.SafeString(OrtElzNonStatic.Instance.ExcelTemplateForSaleInvoice);
                if (Obnero.Ortak.Uzantilar_String.isNotBoshOrMinus(ipcazna))
                {
                    yol_bu = Path.Combine(SablonKlasoruYolu, ipcazna);
                    if (File.Exists(yol_bu))
                    {
                        yol_def = yol_bu;
                    }
                }
            }
            else
            {
                // Non-sale types ignore the payment type and the configured sale template.
                var yol_bu = Path.Combine(SablonKlasoruYolu, ady_bazyn + YrdStrFormat.Degeri(tipFat) + ".xlsx");
                if (File.Exists(yol_bu))
                {
                    yol_def = yol_bu;
                }
            }

            return yol_def;
        }
        #endregion

        public static MemoryStream fnVerSablonu_MemoryStream(string yol_bu)
        {
            var baytlar = fnVerSablonu(yol_bu);
            // Stays null when no template is found, so callers must check before reading.
            MemoryStream msyn = null;
            if (baytlar != null)
            {
                msyn = new MemoryStream(baytlar);
            }
            return msyn;
        }
        public static byte[] fnVerSablonu(string yol_bu)
        {
            if (File.Exists(yol_bu))
            {
                try
                {
                    return File.ReadAllBytes(yol_bu);
                }
                catch (Exception exh)
                {
                    // A read failure is logged, not rethrown, and the lookup falls through to the
                    // embedded list.
                    HataBelirsiz.fnMesajEkle(exh);
                }
            }

            string dosya_adi = System.IO.Path.GetFileName(yol_bu);

            // Only the file name is compared, case-insensitively, so a path in any folder maps to
            // the embedded resource of that name. If names repeat, the first match wins.
            var tayanic = _lst_Sablonlar_Embedded.Where(bir => bir.Ady.ToUpperInvariant() == dosya_adi.ToUpperInvariant()).FirstOrDefault();
            if (tayanic == null)
            {
                return null;
            }

            return tayanic.OziResursyn;
        }
    }
}
