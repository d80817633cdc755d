/*
 * Lays out rows of text as fixed-width columns for console output. AddColumn defines each column's
 * width and alignment, AddRowData and AddSpecialRowData queue rows, and ExportTable turns the
 * queue into a list of output lines. Column.fnResult wraps each cell into chunks and pads them
 * according to the column's horizontal alignment. A row then takes as many lines as its tallest
 * cell, and shorter cells are filled with blank lines. lstColumns is a read-only view over the
 * private column list, so it also shows columns added later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Obnero.Ortak;

public class ConsoleStringTable
{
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

    public bool doPrintHeaders { get; set; }
    public bool doPrintOuterBorders { get; set; }

    private List<Column> _lst_sutuns;
    public ReadOnlyCollection<Column> lstColumns { get; private set; }
    /// <summary>
    /// Each queued row has a Key flag. True marks a separator row whose first string supplies the
    /// fill character; false marks a data row whose strings are the cells in column order.
    /// </summary>
    private List<Ikili<bool, string[]>> _lst_row_data;

    public ConsoleStringTable()
    {
        _lst_sutuns = new List<Column>();
        lstColumns = new ReadOnlyCollection<Column>(_lst_sutuns);
        _lst_row_data = new List<Ikili<bool, string[]>>();
    }
    /// <summary>
    /// Returns the table so calls can be chained. A null header becomes OrtElz.BOSH, and a width of
    /// zero or less throws from the Column constructor before anything is added.
    /// </summary>
    public ConsoleStringTable AddColumn(int width, string? header = null, HAlign hAlign = HAlign.Left, VAlign vAlign = VAlign.Top)
    {
        if (header == null)
        {
            header = OrtElz.BOSH;
        }
        Column col = new Column(width) { Header = header, AlignmentHorizontal = hAlign, AlignmentVertical = vAlign };
        _lst_sutuns.Add(col);
        return this;
    }


    public void AddRowData(params string[] bilgiler)
    {
        // A null or empty argument list adds no row at all, not even a blank one.
        if (bilgiler == null || bilgiler.Length == 0)
        {
            return;
        }
        // Removes every OrtElz.NEWLINE and OrtElz.TAB occurrence, so line breaks in the output
        // come only from width wrapping.
        bilgiler = bilgiler.Select(bir => bir.Replace(OrtElz.NEWLINE, OrtElz.BOSH).Replace(OrtElz.TAB, OrtElz.BOSH)).ToArray();
        _lst_row_data.Add(new Ikili<bool, string[]>(false, bilgiler));
    }
    /// <summary>
    /// Queues a row that is charToRepeat repeated across the full table width, separators included.
    /// </summary>
    public void AddSpecialRowData(char charToRepeat)
    {
        List<string> Liste = new List<string>
        {
            charToRepeat.ToString()
        };
        _lst_row_data.Add(new Ikili<bool, string[]>(true, Liste.ToArray()));
    }


    /// <summary>
    /// Produces one string per output line. totalWidth is the column widths plus one separator per
    /// gap: widths 5 and 3 with a 3-character separator give 5 + 3 + 3 × 1 = 11. A null separator
    /// counts as zero characters, matching string.Join, which treats null as empty.
    /// </summary>
    public List<string> ExportTable(string columnSeparator, bool doDrawHorizontalSetirleri = false)
    {
        #region kody doly ulanjak bolsa

        List<string> retHemme = new List<string>();
        int totalWidth = lstColumns.Sum(bir => bir.Width);

        int len_colSeparator = 0;
        if (!string.IsNullOrEmpty(columnSeparator))
        {
            len_colSeparator = columnSeparator.Length;
        }
        if (lstColumns.Count > 0)
        {
            totalWidth += (len_colSeparator) * (lstColumns.Count - 1);
        }
        string str_setir = new string('-', totalWidth);

        #region data setirlerini ustume goshmaly


        // With no queued rows the result is an empty list, even when columns exist and rules are
        // requested; no header line is ever produced.
        if (_lst_row_data.Any())
        {
            if (doDrawHorizontalSetirleri)
            {
                retHemme.Add(str_setir);
            }

            foreach (var ikiliData in _lst_row_data)
            {
                if (ikiliData.Key)
                {
                    char charToUse = '-';
                    string first = ikiliData.Value.FirstOrDefault();
                    if (first != null && first.Length > 0)
                    {
                        charToUse = first[0];
                    }
                    retHemme.Add(new string(charToUse, totalWidth));
                    continue;
                }

                var rowUlgam = ikiliData.Value;
                // insert data
                List<List<string>> lstBasseShuYurduSutuns = new List<List<string>>();
                // Starts at 1 because fnResult returns no lines for empty data, so a row whose
                // cells are all empty still produces one line of blanks.
                int maxTenirmani = 1;
                for (int col = 0; col < lstColumns.Count; col++)
                {
                    var column = lstColumns[col];

                    string alynanKydaki = OrtElz.BOSH;
                    // Cells past the end of the row become a blank line of the column's width.
                    // Cells beyond the number of columns are ignored.
                    if (col < rowUlgam.Length)
                    {
                        alynanKydaki = rowUlgam[col];
                    }
                    else
                    {
                        alynanKydaki = column.fnEmptyLine();
                    }
                    var dataDoly = column.fnResult(alynanKydaki);
                    if (dataDoly.Count > maxTenirmani)
                    {
                        maxTenirmani = dataDoly.Count;
                    }
                    lstBasseShuYurduSutuns.Add(dataDoly);
                }

                // Pads every column to the tallest cell's line count, so that bir[i] below exists
                // for each column.
                for (int col = 0; col < lstColumns.Count; col++)
                {
                    var column = lstColumns[col];
                    List<string> collection = lstBasseShuYurduSutuns[col];
                    while (collection.Count < maxTenirmani)
                    {
                        collection.Add(column.fnEmptyLine());
                    }
                }


                for (int i = 0; i < maxTenirmani; i++)
                {
                    string shuSetirDolysyny = string.Join(columnSeparator, lstBasseShuYurduSutuns.Select(bir => bir[i]));
                    retHemme.Add(shuSetirDolysyny);
                }

                // A rule follows each data row and one precedes the first, so n data rows give n +
                // 1 rules. Separator rows skip this step through the continue above.
                if (doDrawHorizontalSetirleri)
                {
                    retHemme.Add(str_setir);
                }
            }
        }


        #endregion

        return retHemme;
        #endregion
    }
    public class Column
    {
        public string? Header { get; set; }
        public int Width { get; set; }
        public HAlign AlignmentHorizontal { get; set; } = HAlign.Left;
        public VAlign AlignmentVertical { get; set; } = VAlign.Top;

        /// <summary>
        /// Rejects widths of zero or less, so the Width &lt;= 0 branches in fnEmptyLine and
        /// fnResult are reached only if Width is changed later through its public setter.
        /// </summary>
        public Column(int width)
        {
            Width = width;
            if(Width<=0)
            {
                throw new Exception("Widh HAS TO BE explicitly specified");
            }
        }

        public string fnEmptyLine()
        {
            if(Width<=0)
            {
                return OrtElz.BOSH;
            }
            return new string(ConsoleStringTable.PADDING, Width);
        }
        /// <summary>
        /// Returns no lines for data that SafeString turns into OrtElz.BOSH. Otherwise it returns
        /// one entry per chunk from DoPartition, each padded to Width.
        /// </summary>
        public List<string> fnResult(string Data)
        {
            List<string> doly = new List<string>();
            if(Data.SafeString()!=OrtElz.BOSH)
            {
                if (Width <= 0)
                {
                    doly.Add(Data);
                }else
                {
                    foreach (List<char> item in Data.DoPartition(Width))
                    {
                        string buSetir = new string(item.ToArray());
                        // Only chunks shorter than Width are padded. Center uses PadBoth, and
                        // Right pads on the left, so "ab" at width 5 gives three spaces then "ab".
                        // Anything else, including Left, pads on the right.
                        if (buSetir.Length < Width)
                        {
                            //goshluk gerek yaly dur
                            if (AlignmentHorizontal == HAlign.Center)
                            {
                                buSetir = UtilsTorrizo.ExtensionsTorrizo.PadBoth(buSetir, Width);
                            }
                            else if (AlignmentHorizontal == HAlign.Right)
                            {
                                buSetir = buSetir.PadLeft(Width, ConsoleStringTable.PADDING);
                            }
                            else
                            {
                                buSetir = buSetir.PadRight(Width, ConsoleStringTable.PADDING);
                            }
                        }
                        doly.Add(buSetir);
                    }
                }
            }
            return doly;
            
        }
    }
}
