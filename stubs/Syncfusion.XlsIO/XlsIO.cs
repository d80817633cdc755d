// Stand-in for Syncfusion.XlsIO: engine, workbooks, worksheets, ranges, styles, tables, links and
// pivot tables as the program calls them, handing on to ClosedXML, so a workbook saves as a real
// .xlsx and an opened .xlsx is read. Indexes are 1-based and absolute on the sheet, as in XlsIO;
// the Rows/Columns arrays of a sheet start at row/column 1.
using System.Globalization;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public class ExcelEngine : IDisposable
    {
        public IApplication Excel { get; } = new IApplication();

        public void Dispose()
        {
            foreach (var book in Excel.Workbooks)
                book.Book.Dispose();
        }
    }

    public class IApplication
    {
        /// <summary>
        /// The version is never read: ClosedXML always saves an .xlsx, whereas XlsIO saves in the
        /// version set here.
        /// </summary>
        public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2007;
        public IWorkbooks Workbooks { get; } = new IWorkbooks();
    }

    public class IWorkbooks : List<IWorkbook>
    {
        public IWorkbook Create(string[] names)
        {
            var book = new XLWorkbook();
            foreach (var name in names)
                book.Worksheets.Add(name);
            var created = new IWorkbook(book);
            Add(created);
            return created;
        }

        public IWorkbook Open(Stream stream)
        {
            var opened = new IWorkbook(new XLWorkbook(stream));
            Add(opened);
            return opened;
        }
    }

    public class IWorkbook
    {
        internal IWorkbook(XLWorkbook book)
        {
            Book = book;
            Worksheets = new IWorksheets(this);
            Names = new INames(this);
            PivotCaches = new IPivotCaches();
        }

        internal XLWorkbook Book { get; }
        public IWorksheets Worksheets { get; }
        public INames Names { get; }
        public IPivotCaches PivotCaches { get; }

        public void SaveAs(Stream stream)
        {
            // ClosedXML's package also reads what it writes; the target may be write-only (a file
            // the save dialog opened), so the workbook is written to memory first.
            using var bellek = new MemoryStream();
            Book.SaveAs(bellek);
            bellek.Position = 0;
            bellek.CopyTo(stream);
        }
    }

    public class IWorksheets : IEnumerable<IWorksheet>
    {
        readonly IWorkbook workbook;
        readonly Dictionary<IXLWorksheet, IWorksheet> wrappers = new Dictionary<IXLWorksheet, IWorksheet>();

        internal IWorksheets(IWorkbook workbook)
        {
            this.workbook = workbook;
        }

        IWorksheet Wrap(IXLWorksheet sheet)
        {
            if (!wrappers.TryGetValue(sheet, out var wrapper))
                wrappers[sheet] = wrapper = new IWorksheet(sheet, workbook);
            return wrapper;
        }

        public IWorksheet this[string name] => Wrap(workbook.Book.Worksheet(name));

        public IWorksheet this[int index] => Wrap(workbook.Book.Worksheet(index + 1));

        public int Count => workbook.Book.Worksheets.Count;

        public IWorksheet Create(string name) => Wrap(workbook.Book.Worksheets.Add(name));

        public IEnumerator<IWorksheet> GetEnumerator() => workbook.Book.Worksheets.Select(Wrap).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Defined names and table names of the workbook.</summary>
    public class INames
    {
        readonly IWorkbook workbook;

        internal INames(IWorkbook workbook)
        {
            this.workbook = workbook;
        }

        public bool Contains(string name)
        {
            return workbook.Book.DefinedNames.Contains(name)
                || workbook.Book.Worksheets.Any(ws => ws.Tables.Any(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public class IWorksheet
    {
        internal IWorksheet(IXLWorksheet sheet, IWorkbook workbook)
        {
            Sheet = sheet;
            Workbook = workbook;
            Range = new RangeIndexer(this);
            PageSetup = new IPageSetup(sheet.PageSetup);
            HyperLinks = new IHyperLinks();
            ListObjects = new IListObjects();
            PivotTables = new IPivotTables(this);
        }

        internal IXLWorksheet Sheet { get; }
        public IWorkbook Workbook { get; }
        public RangeIndexer Range { get; }
        public IPageSetup PageSetup { get; }
        public IHyperLinks HyperLinks { get; }
        public IListObjects ListObjects { get; }
        public IPivotTables PivotTables { get; }

        public string Name
        {
            get => Sheet.Name;
            set => Sheet.Name = value;
        }

        public IRange this[int row, int column] => new IRange(this, row, column, row, column);

        public IRange this[int row, int column, int lastRow, int lastColumn] => new IRange(this, row, column, lastRow, lastColumn);

        public IRange UsedRange
        {
            get
            {
                var used = Sheet.RangeUsed();
                if (used == null)
                    return this[1, 1];
                return new IRange(this, used.FirstRow().RowNumber(), used.FirstColumn().ColumnNumber(), used.LastRow().RowNumber(), used.LastColumn().ColumnNumber());
            }
        }

        int LastUsedRow => Sheet.LastRowUsed()?.RowNumber() ?? 1;
        int LastUsedColumn => Sheet.LastColumnUsed()?.ColumnNumber() ?? 1;

        public IRange[] Rows => Enumerable.Range(1, LastUsedRow).Select(r => this[r, 1, r, LastUsedColumn]).ToArray();

        public IRange[] Columns => Enumerable.Range(1, LastUsedColumn).Select(c => this[1, c, LastUsedRow, c]).ToArray();

        public IRange[] Cells => UsedRange.Cells;

        public void SetColumnWidth(int column, double width)
        {
            Sheet.Column(column).Width = width;
        }

        public void ShowColumn(int column, bool isVisible)
        {
            if (isVisible)
                Sheet.Column(column).Unhide();
            else
                Sheet.Column(column).Hide();
        }

        public void AutofitColumn(int column)
        {
            Sheet.Column(column).AdjustToContents();
        }
    }

    /// <summary>The sheet's Range property: Range[row, column] and Range[row, column, lastRow, lastColumn].</summary>
    public class RangeIndexer
    {
        readonly IWorksheet sheet;

        internal RangeIndexer(IWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public IRange this[int row, int column] => sheet[row, column];

        public IRange this[int row, int column, int lastRow, int lastColumn] => sheet[row, column, lastRow, lastColumn];
    }

    public class IRange
    {
        readonly IWorksheet sheet;

        internal IRange(IWorksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
            CellStyle = new IStyle(() => Target.Style);
        }

        internal IXLRange Target => sheet.Sheet.Range(Row, Column, LastRow, LastColumn);
        IXLCell FirstCell => sheet.Sheet.Cell(Row, Column);

        public int Row { get; }
        public int Column { get; }
        public int LastRow { get; }
        public int LastColumn { get; }
        public IWorksheet Worksheet => sheet;
        public IStyle CellStyle { get; }

        public IRange this[int row, int column] => sheet[row, column];

        public IRange this[int row, int column, int lastRow, int lastColumn] => sheet[row, column, lastRow, lastColumn];

        public IRange End => sheet[LastRow, LastColumn];

        public IRange[] Rows => Enumerable.Range(Row, LastRow - Row + 1).Select(r => sheet[r, Column, r, LastColumn]).ToArray();

        public IRange[] Columns => Enumerable.Range(Column, LastColumn - Column + 1).Select(c => sheet[Row, c, LastRow, c]).ToArray();

        public IRange[] Cells => Enumerable.Range(Row, LastRow - Row + 1)
            .SelectMany(r => Enumerable.Range(Column, LastColumn - Column + 1).Select(c => sheet[r, c])).ToArray();

        /// <summary>The cell's value as text; setting it writes text.</summary>
        public string Value
        {
            get
            {
                var v = FirstCell.Value;
                if (v.IsBlank) return string.Empty;
                if (v.IsNumber) return v.GetNumber().ToString(CultureInfo.CurrentCulture);
                if (v.IsDateTime) return v.GetDateTime().ToString(CultureInfo.CurrentCulture);
                if (v.IsBoolean) return v.GetBoolean() ? "TRUE" : "FALSE";
                if (v.IsTimeSpan) return v.GetTimeSpan().ToString();
                if (v.IsError) return FirstCell.GetFormattedString();
                return v.GetText();
            }
            set => Target.Value = value ?? string.Empty;
        }

        /// <summary>The cell's typed value: numbers, dates and booleans keep their type.</summary>
        public object Value2
        {
            get
            {
                var v = FirstCell.Value;
                if (v.IsBlank) return null;
                if (v.IsNumber) return v.GetNumber();
                if (v.IsDateTime) return v.GetDateTime();
                if (v.IsBoolean) return v.GetBoolean();
                if (v.IsTimeSpan) return v.GetTimeSpan();
                return v.IsText ? v.GetText() : FirstCell.GetFormattedString();
            }
            set => Target.Value = ToCellValue(value);
        }

        static XLCellValue ToCellValue(object value)
        {
            switch (value)
            {
                case null: return Blank.Value;
                case string s: return s;
                case bool b: return b;
                case DateTime d: return d;
                case DateTimeOffset d: return d.DateTime;
                case TimeSpan t: return t;
                case decimal m: return (double)m;
                case double or float or int or long or short or byte or uint or ulong or ushort or sbyte:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        public ExcelHAlign HorizontalAlignment
        {
            get => CellStyle.HorizontalAlignment;
            set => CellStyle.HorizontalAlignment = value;
        }

        public ExcelVAlign VerticalAlignment
        {
            get => CellStyle.VerticalAlignment;
            set => CellStyle.VerticalAlignment = value;
        }

        public double ColumnWidth
        {
            get => sheet.Sheet.Column(Column).Width;
            set
            {
                for (int c = Column; c <= LastColumn; c++)
                    sheet.Sheet.Column(c).Width = value;
            }
        }

        public double RowHeight
        {
            get => sheet.Sheet.Row(Row).Height;
            set
            {
                for (int r = Row; r <= LastRow; r++)
                    sheet.Sheet.Row(r).Height = value;
            }
        }

        public string AddressLocal => Row == LastRow && Column == LastColumn
            ? FirstCell.Address.ToString()
            : FirstCell.Address + ":" + sheet.Sheet.Cell(LastRow, LastColumn).Address;

        public string AddressR1C1 => "'" + sheet.Name.Replace("'", "''") + "'!R" + Row + "C" + Column
            + (Row == LastRow && Column == LastColumn ? string.Empty : ":R" + LastRow + "C" + LastColumn);

        public void Merge()
        {
            Target.Merge();
        }

        public void FreezePanes()
        {
            sheet.Sheet.SheetView.Freeze(Row - 1, Column - 1);
        }

        public void AutofitColumns()
        {
            for (int c = Column; c <= LastColumn; c++)
                sheet.Sheet.Column(c).AdjustToContents(Row, LastRow);
        }

        public void AutofitRows()
        {
            for (int r = Row; r <= LastRow; r++)
                sheet.Sheet.Row(r).AdjustToContents(Column, LastColumn);
        }

        public void BorderAround()
        {
            Target.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            Target.Style.Border.OutsideBorderColor = XLColor.Black;
        }
    }

    public class IStyle
    {
        readonly Func<IXLStyle> style;

        internal IStyle(Func<IXLStyle> style)
        {
            this.style = style;
            Font = new IFont(() => style().Font);
        }

        public IFont Font { get; }

        public Syncfusion.Drawing.Color Color
        {
            get
            {
                var c = style().Fill.BackgroundColor;
                return c.ColorType == XLColorType.Color ? Syncfusion.Drawing.Color.FromArgb(c.Color.A, c.Color.R, c.Color.G, c.Color.B) : Syncfusion.Drawing.Color.White;
            }
            set => style().Fill.BackgroundColor = XLColor.FromArgb(value.A, value.R, value.G, value.B);
        }

        public string NumberFormat
        {
            get => style().NumberFormat.Format;
            set => style().NumberFormat.Format = value;
        }

        public bool WrapText
        {
            get => style().Alignment.WrapText;
            set => style().Alignment.WrapText = value;
        }

        public ExcelHAlign HorizontalAlignment
        {
            get => style().Alignment.Horizontal switch
            {
                XLAlignmentHorizontalValues.Left => ExcelHAlign.HAlignLeft,
                XLAlignmentHorizontalValues.Center => ExcelHAlign.HAlignCenter,
                XLAlignmentHorizontalValues.Right => ExcelHAlign.HAlignRight,
                _ => ExcelHAlign.HAlignGeneral
            };
            set => style().Alignment.Horizontal = value switch
            {
                ExcelHAlign.HAlignLeft => XLAlignmentHorizontalValues.Left,
                ExcelHAlign.HAlignCenter => XLAlignmentHorizontalValues.Center,
                ExcelHAlign.HAlignRight => XLAlignmentHorizontalValues.Right,
                _ => XLAlignmentHorizontalValues.General
            };
        }

        public ExcelVAlign VerticalAlignment
        {
            get => style().Alignment.Vertical switch
            {
                XLAlignmentVerticalValues.Top => ExcelVAlign.VAlignTop,
                XLAlignmentVerticalValues.Center => ExcelVAlign.VAlignCenter,
                _ => ExcelVAlign.VAlignBottom
            };
            set => style().Alignment.Vertical = value switch
            {
                ExcelVAlign.VAlignTop => XLAlignmentVerticalValues.Top,
                ExcelVAlign.VAlignCenter => XLAlignmentVerticalValues.Center,
                _ => XLAlignmentVerticalValues.Bottom
            };
        }
    }

    public class IFont
    {
        readonly Func<IXLFont> font;

        internal IFont(Func<IXLFont> font)
        {
            this.font = font;
        }

        public bool Bold
        {
            get => font().Bold;
            set => font().Bold = value;
        }

        public ExcelKnownColors Color
        {
            // The getter always gives Black in this stub, whatever was set. XlsIO gives back the
            // font's color.
            get => ExcelKnownColors.Black;
            set => font().FontColor = value switch
            {
                ExcelKnownColors.White => XLColor.White,
                ExcelKnownColors.Red => XLColor.Red,
                ExcelKnownColors.Blue => XLColor.Blue,
                ExcelKnownColors.Green => XLColor.Green,
                ExcelKnownColors.Yellow => XLColor.Yellow,
                ExcelKnownColors.Grey_50_percent => XLColor.Gray,
                _ => XLColor.Black
            };
        }

        public Syncfusion.Drawing.Color RGBColor
        {
            get
            {
                var c = font().FontColor;
                return c.ColorType == XLColorType.Color ? Syncfusion.Drawing.Color.FromArgb(c.Color.A, c.Color.R, c.Color.G, c.Color.B) : Syncfusion.Drawing.Color.FromArgb(255, 0, 0, 0);
            }
            set => font().FontColor = XLColor.FromArgb(value.A, value.R, value.G, value.B);
        }
    }

    public class IPageSetup
    {
        readonly IXLPageSetup setup;

        internal IPageSetup(IXLPageSetup setup)
        {
            this.setup = setup;
        }

        public ExcelPageOrientation Orientation
        {
            get => setup.PageOrientation == XLPageOrientation.Landscape ? ExcelPageOrientation.Landscape : ExcelPageOrientation.Portrait;
            set => setup.PageOrientation = value == ExcelPageOrientation.Landscape ? XLPageOrientation.Landscape : XLPageOrientation.Portrait;
        }

        public int FitToPagesWide
        {
            get => setup.PagesWide;
            set => setup.PagesWide = value;
        }

        public int FitToPagesTall
        {
            get => setup.PagesTall;
            set => setup.PagesTall = value;
        }

        public double TopMargin { get => setup.Margins.Top; set => setup.Margins.Top = value; }
        public double BottomMargin { get => setup.Margins.Bottom; set => setup.Margins.Bottom = value; }
        public double LeftMargin { get => setup.Margins.Left; set => setup.Margins.Left = value; }
        public double RightMargin { get => setup.Margins.Right; set => setup.Margins.Right = value; }
    }

    public class IHyperLinks
    {
        public IHyperLink Add(IRange range) => new IHyperLink(range);
    }

    /// <summary>A link on a cell; a Workbook link's Address (A1 or R1C1, with sheet) points inside the file.</summary>
    public class IHyperLink
    {
        readonly IRange range;
        string address;

        internal IHyperLink(IRange range)
        {
            this.range = range;
        }

        public ExcelHyperLinkType Type { get; set; } = ExcelHyperLinkType.Url;

        public string Address
        {
            get => address;
            set
            {
                address = value;
                // Type is read only at this moment, so a Type set after Address does not change
                // the link already put on the cell.
                var link = Type == ExcelHyperLinkType.Workbook ? new XLHyperlink(ToA1(value)) : new XLHyperlink(new Uri(value, UriKind.RelativeOrAbsolute));
                range.Target.FirstCell().SetHyperlink(link);
            }
        }

        static string ToA1(string reference)
        {
            var bang = reference.LastIndexOf('!');
            var sheet = bang < 0 ? string.Empty : reference.Substring(0, bang + 1);
            var cell = bang < 0 ? reference : reference.Substring(bang + 1);
            var m = System.Text.RegularExpressions.Regex.Match(cell, @"^R(\d+)C(\d+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (m.Success)
                cell = XLHelper.GetColumnLetterFromNumber(int.Parse(m.Groups[2].Value)) + m.Groups[1].Value;
            return sheet + cell;
        }
    }

    public class IListObjects
    {
        /// <summary>Makes a table over the range (first row the headers); headers unfit for a table leave the range as it is.</summary>
        public IListObject Create(string name, IRange range)
        {
            try
            {
                return new IListObject(range.Target.CreateTable(name));
            }
            catch (Exception)
            {
                return new IListObject(null);
            }
        }
    }

    public class IListObject
    {
        readonly IXLTable table;

        internal IListObject(IXLTable table)
        {
            this.table = table;
        }

        public TableBuiltInStyles BuiltInTableStyle
        {
            get => Enum.TryParse<TableBuiltInStyles>(table?.Theme.Name, out var s) ? s : TableBuiltInStyles.None;
            set
            {
                if (table != null)
                    table.Theme = XLTableTheme.FromName(value.ToString()) ?? XLTableTheme.None;
            }
        }
    }

    public class IPivotCaches
    {
        public IPivotCache Add(IRange source) => new IPivotCache(source);
    }

    public class IPivotCache
    {
        internal IPivotCache(IRange source)
        {
            Source = source;
        }

        internal IRange Source { get; }
    }

    public class IPivotTables
    {
        readonly IWorksheet sheet;

        internal IPivotTables(IWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public IPivotTable Add(string name, IRange destination, IPivotCache cache)
        {
            var table = sheet.Sheet.PivotTables.Add(name, sheet.Sheet.Cell(destination.Row, destination.Column), cache.Source.Target);
            return new IPivotTable(table);
        }
    }

    public class IPivotTable
    {
        readonly IXLPivotTable table;

        internal IPivotTable(IXLPivotTable table)
        {
            this.table = table;
            Fields = new IPivotFields(table);
            DataFields = new IPivotDataFields(table);
        }

        public IPivotFields Fields { get; }
        public IPivotDataFields DataFields { get; }

        public PivotBuiltInStyles BuiltInStyle
        {
            get => Enum.TryParse<PivotBuiltInStyles>(table.Theme.ToString(), out var s) ? s : PivotBuiltInStyles.None;
            set => table.Theme = Enum.TryParse<XLPivotTableTheme>(value.ToString(), out var theme) ? theme : XLPivotTableTheme.None;
        }
    }

    public class IPivotFields
    {
        readonly IXLPivotTable table;
        readonly Dictionary<string, IPivotField> fields = new Dictionary<string, IPivotField>();

        internal IPivotFields(IXLPivotTable table)
        {
            this.table = table;
        }

        public IPivotField this[string name]
        {
            get
            {
                if (!fields.TryGetValue(name, out var field))
                    fields[name] = field = new IPivotField(table, name);
                return field;
            }
        }
    }

    public class IPivotField
    {
        readonly IXLPivotTable table;
        PivotAxisTypes axis;

        internal IPivotField(IXLPivotTable table, string name)
        {
            this.table = table;
            Name = name;
        }

        public string Name { get; }

        public PivotAxisTypes Axis
        {
            get => axis;
            set
            {
                axis = value;
                if (value == PivotAxisTypes.Row)
                    table.RowLabels.Add(Name);
                else if (value == PivotAxisTypes.Column)
                    table.ColumnLabels.Add(Name);
                else if (value == PivotAxisTypes.Page)
                    table.ReportFilters.Add(Name);
            }
        }
    }

    public class IPivotDataFields
    {
        readonly IXLPivotTable table;

        internal IPivotDataFields(IXLPivotTable table)
        {
            this.table = table;
        }

        public void Add(IPivotField field, string name, PivotSubtotalTypes subtotal)
        {
            var value = table.Values.Add(field.Name, name);
            value.SetSummaryFormula(subtotal switch
            {
                PivotSubtotalTypes.Count => XLPivotSummary.Count,
                PivotSubtotalTypes.Average => XLPivotSummary.Average,
                PivotSubtotalTypes.Max => XLPivotSummary.Maximum,
                PivotSubtotalTypes.Min => XLPivotSummary.Minimum,
                _ => XLPivotSummary.Sum
            });
        }
    }
}
