// Stands in for LeaderAnalytics.LeaderPivot's pivot control (not served by any registry): draws the
// view builder's matrix as a grid of cells; a click on an expandable group header expands or
// collapses that group.
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;

namespace LeaderAnalytics.LeaderPivot.XAML.WPF
{
    /// <summary>
    /// Draws the matrix as a Grid and rebuilds the whole grid after each toggle.
    /// </summary>
    public class LeaderPivotControl : UserControl
    {
        static readonly IBrush headerBrush = new SolidColorBrush(Color.Parse("#2C92D6"));
        static readonly IBrush totalBrush = new SolidColorBrush(Color.FromRgb(235, 235, 235));

        public PivotViewBuilder ViewBuilder { get; set; }

        public Task BuildGrid()
        {
            var grid = new Grid();
            // Content is replaced before the null checks, so an empty grid clears whatever was
            // drawn before.
            Content = grid;
            if (ViewBuilder == null)
                return Task.CompletedTask;

            var matrix = ViewBuilder.Matrix;
            if (matrix.Rows.Count == 0)
                return Task.CompletedTask;
            // Row 0 spans every column: the left columns plus the data columns.
            int columns = 0;
            foreach (var cell in matrix.Rows[0].Cells)
                columns += cell.ColSpan;
            for (int c = 0; c < columns; c++)
                grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            for (int r = 0; r < matrix.Rows.Count; r++)
                grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));

            // Cells hidden under a span from an earlier row are not in Cells, so each cell goes to
            // the next column its row still has free.
            var taken = new bool[matrix.Rows.Count, columns];
            for (int r = 0; r < matrix.Rows.Count; r++)
            {
                int c = 0;
                foreach (var cell in matrix.Rows[r].Cells)
                {
                    // Skips columns still covered by a row span from an earlier row.
                    while (c < columns && taken[r, c])
                        c++;
                    // Stops placing cells once the row has no free column.
                    if (c >= columns)
                        break;
                    // Spans are clipped to the grid when marking columns as taken.
                    for (int rr = r; rr < r + cell.RowSpan && rr < matrix.Rows.Count; rr++)
                        for (int cc = c; cc < c + cell.ColSpan && cc < columns; cc++)
                            taken[rr, cc] = true;
                    var shown = CellControl(cell);
                    Grid.SetRow(shown, r);
                    Grid.SetColumn(shown, c);
                    Grid.SetRowSpan(shown, cell.RowSpan);
                    Grid.SetColumnSpan(shown, cell.ColSpan);
                    grid.Children.Add(shown);
                    c += cell.ColSpan;
                }
            }
            return Task.CompletedTask;
        }

        Control CellControl(IMatrixCell cell)
        {
            var text = cell.Value?.ToString();
            // Only group headers that can toggle get the "+"/"-" marker.
            if (cell.CellType == CellType.GroupHeader && cell.CanToggleExapansion)
                text = (cell.IsExpanded ? "- " : "+ ") + text;
            var block = new TextBlock { Text = text, Margin = new Thickness(6, 3), VerticalAlignment = VerticalAlignment.Center };
            var border = new Border { BorderBrush = Brushes.LightGray, BorderThickness = new Thickness(0.5), Child = block };
            switch (cell.CellType)
            {
                case CellType.Measure:
                    block.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case CellType.Total:
                case CellType.GrandTotal:
                    border.Background = totalBrush;
                    block.HorizontalAlignment = HorizontalAlignment.Right;
                    if (cell.CellType == CellType.GrandTotal)
                        block.FontWeight = FontWeight.Bold;
                    break;
                case CellType.MeasureLabel:
                case CellType.MeasureTotalLabel:
                case CellType.TotalHeader:
                case CellType.GrandTotalHeader:
                    border.Background = headerBrush;
                    block.Foreground = Brushes.White;
                    block.HorizontalAlignment = HorizontalAlignment.Center;
                    if (cell.CellType == CellType.TotalHeader || cell.CellType == CellType.GrandTotalHeader)
                        block.FontWeight = FontWeight.Bold;
                    break;
                case CellType.GroupHeader:
                    border.Background = totalBrush;
                    if (cell.CanToggleExapansion)
                    {
                        border.Cursor = new Avalonia.Input.Cursor(Avalonia.Input.StandardCursorType.Hand);
                        // The handler keeps this cell's NodeID. BuildGrid then replaces Content,
                        // so this border is discarded.
                        border.PointerPressed += async (s, e) =>
                        {
                            // Rebuilds the matrix, so the BuildGrid call after it draws the new
                            // layout.
                            ViewBuilder.ToggleNodeExpansion(cell.NodeID);
                            await BuildGrid();
                        };
                    }
                    break;
            }
            return border;
        }
    }
}
