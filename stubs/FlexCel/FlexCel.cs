// Stand-in for FlexCel: XlsFile opens and saves an .xlsx, FlexCelReport fills a template in it,
// handing on to ClosedXML. Template tags as FlexCel writes them: a cell tag <#name> takes the value
// set with SetValue (a cell holding only the tag keeps the value's type), a picture named <#name>
// is replaced by the image bytes set under that name, and the rows of the named range __table__
// (else the rows holding <#table.column> tags) are repeated once for each row of the table added
// with AddTable, their <#table.column> tags taking that row's values. Other tags are left as they are.
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace FlexCel.Core
{
    public enum FlexCelGraphicFramework
    {
        Default,
        SkiaSharp
    }

    public static class FlexCelConfig
    {
        public static FlexCelGraphicFramework GraphicFramework { get; set; }
    }
}

namespace FlexCel.XlsAdapter
{
    public class XlsFile
    {
        internal XLWorkbook Book { get; private set; }

        public void Open(Stream stream)
        {
            Book = new XLWorkbook(stream);
        }

        public void Save(Stream stream)
        {
            Book.SaveAs(stream);
        }
    }
}

namespace FlexCel.Report
{
    using FlexCel.XlsAdapter;

    public class FlexCelReport : IDisposable
    {
        static readonly Regex tag = new Regex(@"<#([^<>#]+)>");

        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// disposeTables is ignored here. Dispose only forgets the tables and never disposes them,
        /// where FlexCel disposes them when this is true.
        /// </summary>
        public FlexCelReport(bool disposeTables)
        {
        }

        public void SetValue(string name, object value)
        {
            values[name] = value;
        }

        public void AddTable(string name, DataTable table)
        {
            tables[name] = table;
        }

        public void Run(XlsFile file)
        {
            foreach (var sheet in file.Book.Worksheets)
            {
                foreach (var table in tables)
                    FillBand(file.Book, sheet, table.Key, table.Value);
                foreach (var cell in sheet.CellsUsed(c => c.Value.IsText && c.GetText().Contains("<#")))
                    Fill(cell, name => values.TryGetValue(name, out var v) ? (true, v) : (false, null));
                foreach (var picture in sheet.Pictures.ToList())
                {
                    var m = tag.Match(picture.Name ?? string.Empty);
                    if (m.Success && values.TryGetValue(m.Groups[1].Value.Trim(), out var v) && v is byte[] image)
                    {
                        var replacement = sheet.AddPicture(new MemoryStream(image)).MoveTo(picture.TopLeftCell);
                        replacement.Width = picture.Width;
                        replacement.Height = picture.Height;
                        picture.Delete();
                    }
                }
            }
        }

        void FillBand(XLWorkbook book, IXLWorksheet sheet, string tableName, DataTable data)
        {
            int first, last;
            var bandName = "__" + tableName + "__";
            IXLRange named = null;
            if (sheet.DefinedNames.TryGetValue(bandName, out var local))
                named = local.Ranges.FirstOrDefault();
            else if (book.DefinedNames.TryGetValue(bandName, out var global))
                named = global.Ranges.FirstOrDefault(r => r.Worksheet == sheet);
            if (named != null)
            {
                first = named.FirstRow().RowNumber();
                last = named.LastRow().RowNumber();
            }
            else
            {
                var prefix = "<#" + tableName + ".";
                var rows = sheet.CellsUsed(c => c.Value.IsText && c.GetText().Contains(prefix, StringComparison.OrdinalIgnoreCase))
                    .Select(c => c.Address.RowNumber).ToList();
                if (rows.Count == 0)
                    return;
                first = rows.Min();
                last = rows.Max();
            }

            int height = last - first + 1;
            int lastColumn = Math.Max(sheet.LastColumnUsed()?.ColumnNumber() ?? 1, 1);
            var band = sheet.Range(first, 1, last, lastColumn);
            if (data.Rows.Count == 0)
            {
                sheet.Rows(first, last).Delete();
                return;
            }
            if (data.Rows.Count > 1)
            {
                sheet.Row(last).InsertRowsBelow(height * (data.Rows.Count - 1));
                for (int i = 1; i < data.Rows.Count; i++)
                {
                    band.CopyTo(sheet.Cell(first + i * height, 1));
                    for (int h = 0; h < height; h++)
                        sheet.Row(first + i * height + h).Height = sheet.Row(first + h).Height;
                }
            }
            for (int i = 0; i < data.Rows.Count; i++)
            {
                var row = data.Rows[i];
                var copy = sheet.Range(first + i * height, 1, first + i * height + height - 1, lastColumn);
                foreach (var cell in copy.CellsUsed(c => c.Value.IsText && c.GetText().Contains("<#")))
                    Fill(cell, name =>
                    {
                        var dot = name.IndexOf('.');
                        if (dot < 0 || !string.Equals(name.Substring(0, dot), tableName, StringComparison.OrdinalIgnoreCase))
                            return (false, null);
                        var column = name.Substring(dot + 1);
                        if (column.Equals("#RowPos", StringComparison.OrdinalIgnoreCase))
                            return (true, i);
                        if (column.Equals("#RowCount", StringComparison.OrdinalIgnoreCase))
                            return (true, data.Rows.Count);
                        return data.Columns.Contains(column) ? (true, row[column]) : (false, null);
                    });
            }
        }

        static void Fill(IXLCell cell, Func<string, (bool found, object value)> lookup)
        {
            var text = cell.GetText();
            var whole = tag.Match(text);
            if (whole.Success && whole.Length == text.Length)
            {
                var (found, value) = lookup(whole.Groups[1].Value.Trim());
                if (found)
                    cell.Value = ToCellValue(value);
                return;
            }
            var replaced = tag.Replace(text, m =>
            {
                var (found, value) = lookup(m.Groups[1].Value.Trim());
                return found ? Convert.ToString(value is DBNull ? null : value, CultureInfo.CurrentCulture) : m.Value;
            });
            if (replaced != text)
                cell.Value = replaced;
        }

        static XLCellValue ToCellValue(object value)
        {
            switch (value)
            {
                case null:
                case DBNull:
                    return Blank.Value;
                case string s: return s;
                case bool b: return b;
                case DateTime d: return d;
                case decimal m: return (double)m;
                case double or float or int or long or short or byte or uint or ulong or ushort or sbyte:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case byte[]:
                    return Blank.Value;
                default: return value.ToString();
            }
        }

        public void Dispose()
        {
            tables.Clear();
            values.Clear();
        }
    }
}
