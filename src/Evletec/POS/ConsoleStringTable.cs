/*
 * Builds a plain-text table as a list of lines. Columns are declared with fixed widths, and rows
 * are queued either as string arrays or as filler rows of one repeated character. Column.fnResult
 * splits each cell into width-sized pieces and pads them by horizontal alignment, so a long value
 * wraps onto extra lines and the row grows to its tallest cell. Columns and rows are only stored
 * until ExportTable renders them in insertion order, and ExportTable can be called repeatedly.
 */
using System.Collections.Generic;
using System.Linq;
using Obnero.Ortak;

namespace Evletec.POS
{
    public class ConsoleStringTable
    {

        /// <summary>
        /// This is the backing list behind the read-only lstColumns view made in the constructor,
        /// so columns added through AddColumn appear in lstColumns at once.
        /// </summary>
        private List<Column> _lst_sutuns;
        public bool doPrintHeaders { get; set; }
        public bool doPrintOuterBorders { get; set; }
        public System.Collections.ObjectModel.ReadOnlyCollection<Column> lstColumns { get; private set; }


        public const string TOP_LEFT_JOINT = "┌";
        public const string TOP_RIGHT_JOINT = "┐";
        public const string BOTTOM_LEFT_JOINT = "└";
        public const string BOTTOM_RIGHT_JOINT = "┘";
        public const string TOP_JOINT = "┬";
        public const string BOTTOM_JOINT = "┴";
        public const string LEFT_JOINT = "├";
        public const string JOINT = "┼";
        public const string RIGHT_JOINT = "┤";
        public const char HORIZONTAL_LINE = '─';
        public const char PADDING = ' ';
        public const string VERTICAL_LINE = "│";

        /// <summary>
        /// Queued rows in order. Key true marks a filler row whose Value holds the repeat
        /// character; Key false marks a normal row of cell texts.
        /// </summary>
        private List<Ikili<bool, string[]>> _lst_row_data;

        public class Column
        {
            public string Header { get; set; }
            public int Width { get; set; }
            public HAlign AlignmentHorizontal { get; set; } = HAlign.Left;
            public VAlign AlignmentVertical { get; set; } = VAlign.Top;

            /// <summary>
            /// Rejects zero or negative widths here; the public Width setter is the only way the
            /// Width &lt;= 0 branches below can be reached.
            /// </summary>
            public Column(int width)
            {
                Width = width;
                if(Width <= 0) { throw new System.Exception("Widh HAS TO BE explicitly specified"); }
            }

            public string fnEmptyLine()
            {
                if (Width <= 0) { return OrtElz.BOSH; }
                return new string(PADDING, Width);
            }

            /// <summary>
            /// Returns the display lines for one cell, taken from DoPartition with Width, and pads
            /// any shorter piece to Width by alignment. Example: Width 5, Right, "ab" gives "
            /// ab"; Center uses PadBoth. Empty text gives an empty list, which ExportTable fills
            /// with blank lines.
            /// </summary>
            public List<string> fnResult(string Data)
            {
                List<string> degerlerBuHucreninAltindaBulunanlar = new List<string>();
                if (Data.SafeString() != OrtElz.BOSH)
                {
                    if (Width <= 0) { degerlerBuHucreninAltindaBulunanlar.Add(Data); return degerlerBuHucreninAltindaBulunanlar; }

                    string huc = OrtElz.BOSH;
                    foreach (var bir in UzantilarOrtak.DoPartition(Data, Width))
                    {
                        huc = new string(bir.ToArray());
                        if (huc.Length < Width)
                        {
                            if (AlignmentHorizontal == HAlign.Center) { huc = huc.PadBoth(Width); }
                            else if (AlignmentHorizontal == HAlign.Right) { huc = huc.PadLeft(Width, ' '); }
                            else { huc = huc.PadRight(Width, ' '); }
                        }
                        degerlerBuHucreninAltindaBulunanlar.Add(huc);
                    }
                }
                return degerlerBuHucreninAltindaBulunanlar;
            }
        }

        public ConsoleStringTable()
        {
            _lst_sutuns = new List<Column>();
            this.lstColumns = new System.Collections.ObjectModel.ReadOnlyCollection<Column>(_lst_sutuns);
            _lst_row_data = new List<Ikili<bool, string[]>>();
        }

        /// <summary>
        /// A null header is stored as OrtElz.BOSH; a width &lt;= 0 throws in the Column constructor
        /// before anything is added.
        /// </summary>
        public ConsoleStringTable AddColumn(int width, string header = null, HAlign hAlign = HAlign.Left, VAlign vAlign = VAlign.Top)
        {
            if (header == null) { header = OrtElz.BOSH; }
            Column kol = new Column(width);
            kol.Header = header;
            kol.AlignmentHorizontal = hAlign;
            kol.AlignmentVertical = vAlign;
            _lst_sutuns.Add(kol);
            return this;
        }

        public void AddRowData(params string[] bilgiler)
        {
            if (bilgiler == null || bilgiler.Length == 0) { return; }
            // NEWLINE and TAB are removed so a cell cannot break the layout itself; extra lines
            // come only from wrapping at column width.
            bilgiler = bilgiler.Select(bir => bir.Replace(OrtElz.NEWLINE, OrtElz.BOSH).Replace(OrtElz.TAB, OrtElz.BOSH)).ToArray();
            this._lst_row_data.Add(new Ikili<bool, string[]>(false, bilgiler));
        }

        /// <summary>
        /// Only the first character is used later; ExportTable repeats it across the full table
        /// width.
        /// </summary>
        public void AddSpecialRowData(char charToRepeat)
        {
            var lst = new List<string>() { charToRepeat.ToString() };
            this._lst_row_data.Add(new Ikili<bool, string[]>(true, lst.ToArray()));
        }

        public List<string> ExportTable(string columnSeparator, bool doDrawHorizontalSetirleri)
        {
            List<string> CikarilacakDosyalar = new List<string>();

            // The full width counts every column plus one separator between each pair. Example:
            // widths 5 and 3 with " | " give 5 + 3 + 3 = 11; a null or empty separator adds
            // nothing.
            var totalTableWidth = lstColumns.Sum(bir => bir.Width);
            int sepleri_icermeden = 0;
            if (!string.IsNullOrEmpty(columnSeparator)) { sepleri_icermeden = columnSeparator.Length; }
            if (lstColumns.Count > 0) { totalTableWidth += sepleri_icermeden * (lstColumns.Count - 1); }

            var bosSatir = new string('-', totalTableWidth);

            // With no queued rows the result is empty, without even the dash line.
            if (_lst_row_data.isVarElemanBunda())
            {
                if (doDrawHorizontalSetirleri) { CikarilacakDosyalar.Add(bosSatir); }
                foreach (var ikili in _lst_row_data)
                {
                    string[] row_bunun_datasi;

                    if (ikili.Key)
                    {
                        char caracterToRepeat = '-';
                        string ilk = ikili.Value.FirstOrDefault();
                        if (ilk != null && ilk.Length > 0) { caracterToRepeat = ilk[0]; }
                        CikarilacakDosyalar.Add(new string(caracterToRepeat, totalTableWidth));
                    }
                    else
                    {
                        row_bunun_datasi = ikili.Value;
                        List<List<string>> lst_cizdir = new List<List<string>>();

                        // Row height starts at 1 and grows to the tallest cell's line count, so a
                        // row of all-empty cells still renders as one blank line.
                        int kac_satir_mesela = 1;

                        for (int i = 0; i < lstColumns.Count; i++)
                        {
                            var sutun = lstColumns[i];
                            string deger_sut = OrtElz.BOSH;
                            // Missing trailing values become a line of spaces; values beyond the
                            // column count are ignored.
                            if (i < row_bunun_datasi.Length) { deger_sut = row_bunun_datasi[i]; }
                            else { deger_sut = sutun.fnEmptyLine(); }
                            var alnRes = sutun.fnResult(deger_sut);
                            if (alnRes.Count > kac_satir_mesela) { kac_satir_mesela = alnRes.Count; }
                            lst_cizdir.Add(alnRes);
                        }

                        // Pads shorter cells with blank lines so every column list has exactly the
                        // row height, which the j loop below indexes into.
                        for (int i = 0; i < lstColumns.Count; i++)
                        {
                            Column sutun = lstColumns[i];
                            var res = lst_cizdir[i];
                            if (res.Count < kac_satir_mesela)
                            {
                                for (int lk = res.Count; lk < kac_satir_mesela; lk++)
                                {
                                    res.Add(sutun.fnEmptyLine());
                                }
                            }
                        }

                        for (int j = 0; j < kac_satir_mesela; j++)
                        {
                            // string.Join treats a null separator as empty.
                            string satir = string.Join(columnSeparator, lst_cizdir.Select(bir => bir[j]));
                            CikarilacakDosyalar.Add(satir);
                        }
                        if (doDrawHorizontalSetirleri) { CikarilacakDosyalar.Add(bosSatir); }
                    }
                }
            }

            return CikarilacakDosyalar;
        }
    }
}
