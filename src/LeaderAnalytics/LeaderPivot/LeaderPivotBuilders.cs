// Stands in for the rest of LeaderAnalytics.LeaderPivot (not served by any registry): the grouping
// of the data into row and column trees with totals, and the matrix of header, measure and total
// cells built from them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LeaderAnalytics.LeaderPivot
{
    /// <summary>
    /// Checks and filters the dimensions and measures before any tree is built.
    /// </summary>
    public class Validator<T> : IValidator<T>
    {
        /// <summary>
        /// Throws ArgumentException before anything is grouped. The dimension check covers disabled
        /// dimensions too, while the measure checks look only at enabled ones.
        /// </summary>
        public void Validate(IEnumerable<IDimensionT<T>> dimensions, IEnumerable<IMeasureT<T>> measures)
        {
            if (dimensions.Any(d => d.GroupValue == null || d.HeaderValue == null))
                throw new ArgumentException("Every dimension needs a GroupValue and a HeaderValue.");
            if (!ValidateMeasures(measures).Any())
                throw new ArgumentException("At least one measure must be enabled.");
            if (measures.Any(m => m.IsEnabled && m.Aggragate == null))
                throw new ArgumentException("Every enabled measure needs an Aggragate.");
        }

        public List<IDimensionT<T>> ValidateDimensions(IEnumerable<IDimensionT<T>> dimensions)
        {
            // Disabled dimensions are dropped. OrderBy is stable, so dimensions with equal
            // Sequence keep their input order.
            return dimensions.Where(d => d.IsEnabled).OrderBy(d => d.Sequence).ToList();
        }

        public List<IMeasureT<T>> ValidateMeasures(IEnumerable<IMeasureT<T>> measures)
        {
            return measures.Where(m => m.IsEnabled).OrderBy(m => m.Sequence).ToList();
        }
    }


    /// <summary>
    /// Groups the data by each dimension in turn. An expanded group with subgroups gets a total
    /// node after them; the root gets a grand total node when grand totals are shown. A group's
    /// expansion comes from expandedNodes when it was toggled, else from its dimension.
    /// </summary>
    public class NodeBuilder<T> : INodeBuilder<T>
    {
        readonly Dictionary<string, bool> expandedNodes;

        public NodeBuilder(Dictionary<string, bool> expandedNodes)
        {
            this.expandedNodes = expandedNodes;
        }

        public INodeT<T> Build(IEnumerable<T> data, List<IDimensionT<T>> dimensions, List<IMeasureT<T>> measures, bool displayGrandTotals)
        {
            // The "R" and "C" prefixes keep row IDs apart from column IDs, because FindNode
            // searches both trees for one ID.
            return BuildTree("R", data, dimensions, displayGrandTotals);
        }

        public INodeT<T> BuildColumnHeaders(IEnumerable<T> data, IEnumerable<IDimensionT<T>> dimensions, IEnumerable<IMeasureT<T>> measures, bool displayGrandTotals)
        {
            return BuildTree("C", data, dimensions.ToList(), displayGrandTotals);
        }

        INodeT<T> BuildTree(string id, IEnumerable<T> data, List<IDimensionT<T>> dimensions, bool displayGrandTotals)
        {
            var root = new NodeT<T> { ID = id, Data = data.ToList(), IsExpanded = true, Depth = 0 };
            AddChildren(root, dimensions);
            // With no dimensions the root is the only leaf and already holds all the data, so a
            // grand total would repeat it.
            if (displayGrandTotals && dimensions.Count > 0)
                root.Children.Add(new NodeT<T> { ID = id + "/#grandtotal", Data = root.Data, TotalType = TotalType.GrandTotal, Depth = 1, Header = "Grand Total" });
            return root;
        }

        void AddChildren(NodeT<T> parent, List<IDimensionT<T>> dimensions)
        {
            // The root at depth 0 groups by dimensions[0], and recursion stops once every
            // dimension has been used.
            if (parent.Depth >= dimensions.Count)
                return;
            var dimension = dimensions[parent.Depth];
            // A null group value lands in the same group as an empty string.
            var groups = parent.Data.GroupBy(x => dimension.GroupValue(x) ?? string.Empty).ToList();
            IOrderedEnumerable<IGrouping<string, T>> ordered;
            if (dimension.OrderByValue != null)
                ordered = dimension.IsAscending ? groups.OrderBy(g => dimension.OrderByValue(g)) : groups.OrderByDescending(g => dimension.OrderByValue(g));
            else
                ordered = dimension.IsAscending ? groups.OrderBy(g => g.Key, StringComparer.Ordinal) : groups.OrderByDescending(g => g.Key, StringComparer.Ordinal);

            foreach (var group in ordered)
            {
                // IDs are built from group keys, e.g. "R/0:East/1:Q1", so they stay the same
                // across rebuilds. That lets expandedNodes keep a toggle after the data is
                // regrouped.
                var id = parent.ID + "/" + parent.Depth + ":" + group.Key;
                // Groups of the last dimension have nothing left to split by, so they can never be
                // expanded, whatever expandedNodes or the dimension say.
                bool canToggle = parent.Depth + 1 < dimensions.Count;
                var node = new NodeT<T>
                {
                    ID = id,
                    Dimension = dimension,
                    Header = dimension.HeaderValue(group.First()),
                    Data = group.ToList(),
                    Depth = parent.Depth + 1,
                    CanToggleExpansion = canToggle,
                    IsExpanded = canToggle && (expandedNodes.TryGetValue(id, out var expanded) ? expanded : dimension.IsExpanded)
                };
                parent.Children.Add(node);
                if (node.IsExpanded)
                {
                    AddChildren(node, dimensions);
                    // The total is added after the subgroups, so it is the last leaf of this group
                    // and is drawn after them.
                    node.Children.Add(new NodeT<T> { ID = id + "/#total", Data = node.Data, TotalType = TotalType.Total, Depth = node.Depth + 1, Header = node.Header + " Total" });
                }
            }
        }
    }


    /// <summary>
    /// A pivot ready to be drawn: its matrix, built on first use and again after a group is
    /// expanded or collapsed.
    /// </summary>
    public abstract class PivotViewBuilder
    {
        IMatrix matrix;

        public object Tag { get; set; }

        public IMatrix Matrix
        {
            // The matrix is built lazily on first read; Rebuild replaces it.
            get { return matrix ?? (matrix = BuildMatrix()); }
        }

        public IMatrix Rebuild()
        {
            matrix = BuildMatrix();
            return matrix;
        }

        public abstract void ToggleNodeExpansion(string nodeID);

        protected abstract IMatrix BuildMatrix();
    }


    /// <summary>
    /// Layout of the matrix: row 0 holds a root cell over the row headers and a measure label over
    /// all data columns; then one row per column dimension, a row of measure labels, one row per
    /// row group (with its total rows) and the grand total row. Header cells span the rows or
    /// columns of their subgroups; a cell hidden under a span is not in its row's Cells.
    /// </summary>
    public class PivotViewBuilder<T> : PivotViewBuilder
    {
        readonly List<Dimension<T>> dimensions;
        readonly List<Measure<T>> measures;
        readonly Func<IEnumerable<T>> dataSource;
        readonly bool displayGrandTotals;
        /// <summary>
        /// Holds only the groups a user toggled. It outlives each rebuild and is handed to every
        /// NodeBuilder.
        /// </summary>
        readonly Dictionary<string, bool> expandedNodes = new Dictionary<string, bool>();

        public PivotViewBuilder(IEnumerable<Dimension<T>> dimensions, IEnumerable<Measure<T>> measures, Func<IEnumerable<T>> dataSource, bool displayGrandTotals)
        {
            this.dimensions = dimensions.ToList();
            this.measures = measures.ToList();
            this.dataSource = dataSource;
            this.displayGrandTotals = displayGrandTotals;
        }

        public override void ToggleNodeExpansion(string nodeID)
        {
            // The trees are rebuilt to learn the node's current state. An unknown ID is ignored.
            var current = FindNode(nodeID);
            if (current == null)
                return;
            // Stores the opposite of what is shown now, which from then on overrides the
            // dimension's IsExpanded for this node.
            expandedNodes[nodeID] = !current.IsExpanded;
            Rebuild();
        }

        INodeT<T> FindNode(string nodeID)
        {
            // Calls the data source again, so the node is looked up against current data.
            var (rowRoot, colRoot, _, _, _) = BuildTrees();
            return Flatten(rowRoot).Concat(Flatten(colRoot)).FirstOrDefault(n => n.ID == nodeID);
        }

        static IEnumerable<INodeT<T>> Flatten(INodeT<T> node)
        {
            yield return node;
            foreach (var child in node.Children)
                foreach (var below in Flatten(child))
                    yield return below;
        }

        (INodeT<T> rowRoot, INodeT<T> colRoot, List<IDimensionT<T>> rowDims, List<IDimensionT<T>> colDims, List<IMeasureT<T>> meas) BuildTrees()
        {
            var validator = new Validator<T>();
            validator.Validate(dimensions, measures);
            var rowDims = validator.ValidateDimensions(dimensions.Where(d => d.IsRow));
            var colDims = validator.ValidateDimensions(dimensions.Where(d => !d.IsRow));
            var meas = validator.ValidateMeasures(measures);
            // A data source that returns null is treated as empty.
            var data = (dataSource() ?? Enumerable.Empty<T>()).ToList();
            var nodeBuilder = new NodeBuilder<T>(expandedNodes);
            var rowRoot = nodeBuilder.Build(data, rowDims, meas, displayGrandTotals);
            var colRoot = nodeBuilder.BuildColumnHeaders(data, colDims, meas, displayGrandTotals);
            return (rowRoot, colRoot, rowDims, colDims, meas);
        }

        /// <summary>
        /// Nodes drawn as a row or a column of values: groups without shown subgroups and totals.
        /// </summary>
        static List<INodeT<T>> Leaves(INodeT<T> node)
        {
            if (node.Children.Count == 0)
                return new List<INodeT<T>> { node };
            return node.Children.SelectMany(Leaves).ToList();
        }

        protected override IMatrix BuildMatrix()
        {
            var (rowRoot, colRoot, rowDims, colDims, meas) = BuildTrees();
            var colLeaves = Leaves(colRoot);
            var rowLeaves = Leaves(rowRoot);
            // At least one left column, so the root cell still has room when there are no row
            // dimensions.
            int leftColumns = Math.Max(1, rowDims.Count);
            // Each column leaf gets one column per measure, e.g. 3 leaves and 2 measures give 6
            // data columns.
            int dataColumns = colLeaves.Count * meas.Count;
            var matrix = new Matrix();

            var title = new MatrixRow();
            title.Cells.Add(new MatrixCell(CellType.Root, null, 1, leftColumns));
            title.Cells.Add(new MatrixCell(CellType.MeasureLabel, string.Join(", ", meas.Select(m => m.DisplayValue)), 1, dataColumns));
            matrix.Rows.Add(title);

            for (int level = 1; level <= colDims.Count; level++)
            {
                var row = new MatrixRow();
                if (level == 1)
                    row.Cells.Add(new MatrixCell(CellType.Root, null, colDims.Count, leftColumns));
                foreach (var node in Flatten(colRoot).Where(n => n.Depth == level))
                {
                    // A leaf (a collapsed group or a total) spans down to the last column
                    // dimension row. With 3 column dimensions, a total at depth 2 spans 3 - 2 + 1
                    // = 2 rows.
                    int rowSpan = node.Children.Count == 0 ? colDims.Count - level + 1 : 1;
                    row.Cells.Add(HeaderCell(node, rowSpan, Leaves(node).Count * meas.Count));
                }
                matrix.Rows.Add(row);
            }

            var labels = new MatrixRow();
            // Fills the single left column when there are no row dimensions.
            if (rowDims.Count == 0)
                labels.Cells.Add(new MatrixCell(CellType.Root, null));
            foreach (var dimension in rowDims)
                labels.Cells.Add(new MatrixCell(CellType.MeasureLabel, dimension.DisplayValue));
            foreach (var leaf in colLeaves)
                foreach (var measure in meas)
                    labels.Cells.Add(new MatrixCell(leaf.TotalType == TotalType.None ? CellType.MeasureLabel : CellType.MeasureTotalLabel, measure.DisplayValue));
            matrix.Rows.Add(labels);

            foreach (var leaf in rowLeaves)
            {
                var row = new MatrixRow();
                if (rowDims.Count == 0)
                    row.Cells.Add(new MatrixCell(CellType.Root, null));
                // A header is emitted only in the row of its group's first leaf and spans all of
                // its leaves' rows. In later rows it is hidden under that span.
                foreach (var node in PathTo(rowRoot, leaf).Skip(1))
                {
                    var leaves = Leaves(node);
                    if (leaves[0] != leaf)
                        continue;
                    // A leaf header fills the remaining left columns. With 3 row dimensions, a
                    // collapsed group at depth 1 spans 3 columns and a total at depth 2 spans 2.
                    int colSpan = node.Children.Count == 0 ? leftColumns - node.Depth + 1 : 1;
                    row.Cells.Add(HeaderCell(node, leaves.Count, colSpan));
                }
                // Items are matched with T's equality, so the items in a cell are those that
                // belong to both the row leaf and the column leaf.
                var rowItems = new HashSet<T>(leaf.Data);
                foreach (var colLeaf in colLeaves)
                {
                    var both = colLeaf.Data.Where(rowItems.Contains).ToList();
                    // A grand total on either axis wins over a total, and a total wins over a
                    // plain measure.
                    var cellType = leaf.TotalType == TotalType.GrandTotal || colLeaf.TotalType == TotalType.GrandTotal ? CellType.GrandTotal
                        : leaf.TotalType == TotalType.Total || colLeaf.TotalType == TotalType.Total ? CellType.Total
                        : CellType.Measure;
                    foreach (var measure in meas)
                        row.Cells.Add(new MatrixCell(cellType, both.Count == 0 ? null : Format(measure, both, leaf.Data, colLeaf.Data)));
                }
                matrix.Rows.Add(row);
            }
            return matrix;
        }

        static string Format(IMeasureT<T> measure, List<T> both, IEnumerable<T> rowGroup, IEnumerable<T> columnGroup)
        {
            // FormatAggragate takes precedence and sees only the intersection. Aggragate also gets
            // the whole row group and column group.
            if (measure.FormatAggragate != null)
                return measure.FormatAggragate(both);
            var value = measure.Aggragate(new MeasureData<T> { Measure = both, RowGroup = rowGroup, ColumnGroup = columnGroup });
            // An empty Format falls back to "{0}".
            return string.Format(string.IsNullOrEmpty(measure.Format) ? "{0}" : measure.Format, value);
        }

        static IMatrixCell HeaderCell(INodeT<T> node, int rowSpan, int colSpan)
        {
            var cellType = node.TotalType == TotalType.GrandTotal ? CellType.GrandTotalHeader
                : node.TotalType == TotalType.Total ? CellType.TotalHeader
                : CellType.GroupHeader;
            return new MatrixCell(cellType, node.Header, rowSpan, colSpan)
            {
                IsExpanded = node.IsExpanded,
                CanToggleExapansion = node.CanToggleExpansion,
                NodeID = node.ID
            };
        }

        /// <summary>
        /// Depth-first search that returns the path from root to target inclusive, or null when
        /// target is not under root.
        /// </summary>
        static List<INodeT<T>> PathTo(INodeT<T> root, INodeT<T> target)
        {
            if (root == target)
                return new List<INodeT<T>> { root };
            foreach (var child in root.Children)
            {
                var path = PathTo(child, target);
                if (path != null)
                {
                    path.Insert(0, root);
                    return path;
                }
            }
            return null;
        }
    }
}
