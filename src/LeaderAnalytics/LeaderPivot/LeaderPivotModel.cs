// Stands in for the rest of LeaderAnalytics.LeaderPivot (not served by any registry), beside its own
// part in LeaderPivotTypes.cs: dimensions, measures, nodes and the matrix of cells a pivot is drawn from.
using System;
using System.Collections.Generic;

namespace LeaderAnalytics.LeaderPivot
{
    public interface IDimension
    {
        string DisplayValue { get; set; }

        /// <summary>
        /// True puts the dimension on the row axis, false on the column axis.
        /// </summary>
        bool IsRow { get; set; }

        /// <summary>
        /// Default for groups of this dimension until a user toggles one.
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Orders enabled dimensions within their axis; ties keep input order.
        /// </summary>
        int Sequence { get; set; }

        bool IsAscending { get; set; }

        bool IsEnabled { get; set; }
    }


    public interface IMeasure
    {
        string DisplayValue { get; set; }

        /// <summary>
        /// Composite format string applied to the aggregate with the value as {0}. Empty means
        /// "{0}".
        /// </summary>
        string Format { get; set; }

        int Sequence { get; set; }

        bool IsEnabled { get; set; }
    }


    public interface IMatrixCell
    {
        CellType CellType { get; set; }

        object Value { get; set; }

        /// <summary>
        /// At least 1. Cells hidden under a span are left out of their row.
        /// </summary>
        int RowSpan { get; set; }

        int ColSpan { get; set; }

        bool IsExpanded { get; set; }

        bool CanToggleExapansion { get; set; }

        /// <summary>
        /// Node a group header stands for, so a click can expand or collapse it.
        /// </summary>
        string NodeID { get; set; }
    }


    /// <summary>
    /// One group of the row or column tree. Total nodes repeat their parent's data.
    /// </summary>
    public interface INodeT<T>
    {
        string ID { get; }

        IDimensionT<T> Dimension { get; }

        string Header { get; }

        IEnumerable<T> Data { get; }

        List<INodeT<T>> Children { get; }

        TotalType TotalType { get; }

        bool IsExpanded { get; }

        bool CanToggleExpansion { get; }

        /// <summary>
        /// Root is 0, the groups of the first dimension are 1.
        /// </summary>
        int Depth { get; }
    }


    /// <summary>
    /// Groups are keyed by GroupValue, with null read as empty. The header comes from the group's
    /// first item.
    /// </summary>
    public class Dimension<T> : IDimensionT<T>
    {
        public string DisplayValue { get; set; }
        public bool IsRow { get; set; }
        public bool IsExpanded { get; set; }
        public int Sequence { get; set; }
        public bool IsAscending { get; set; }
        public bool IsEnabled { get; set; }
        public Func<T, string> GroupValue { get; set; }
        public Func<T, string> HeaderValue { get; set; }
        /// <summary>
        /// When set, groups are ordered by this value instead of their key.
        /// </summary>
        public Func<IEnumerable<T>, decimal> OrderByValue { get; set; }
    }


    public class Measure<T> : IMeasureT<T>
    {
        public string DisplayValue { get; set; }
        public string Format { get; set; }
        public int Sequence { get; set; }
        public bool IsEnabled { get; set; }
        public Func<IMeasureData<T>, decimal> Aggragate { get; set; }
        /// <summary>
        /// When set, it is used instead of Aggragate and Format.
        /// </summary>
        public Func<IEnumerable<T>, string> FormatAggragate { get; set; }
    }


    public class MeasureData<T> : IMeasureData<T>
    {
        /// <summary>
        /// Items in both the row group and the column group of the cell.
        /// </summary>
        public IEnumerable<T> Measure { get; set; }
        public IEnumerable<T> ColumnGroup { get; set; }
        public IEnumerable<T> RowGroup { get; set; }
    }


    public class NodeT<T> : INodeT<T>
    {
        public string ID { get; set; }
        public IDimensionT<T> Dimension { get; set; }
        public string Header { get; set; }
        public IEnumerable<T> Data { get; set; }
        /// <summary>
        /// Never null, so leaves can be found by an empty list.
        /// </summary>
        public List<INodeT<T>> Children { get; } = new List<INodeT<T>>();
        public TotalType TotalType { get; set; }
        public bool IsExpanded { get; set; }
        public bool CanToggleExpansion { get; set; }
        public int Depth { get; set; }
    }


    public class Matrix : IMatrix
    {
        public List<IMatrixRow> Rows { get; set; } = new List<IMatrixRow>();
    }


    public class MatrixRow : IMatrixRow
    {
        public List<IMatrixCell> Cells { get; set; } = new List<IMatrixCell>();
    }


    public class MatrixCell : IMatrixCell
    {
        /// <summary>
        /// Spans default to 1, covering a single grid cell.
        /// </summary>
        public MatrixCell(CellType cellType, object value, int rowSpan = 1, int colSpan = 1)
        {
            CellType = cellType;
            Value = value;
            RowSpan = rowSpan;
            ColSpan = colSpan;
        }

        public CellType CellType { get; set; }
        public object Value { get; set; }
        public int RowSpan { get; set; }
        public int ColSpan { get; set; }
        public bool IsExpanded { get; set; }
        public bool CanToggleExapansion { get; set; }
        public string NodeID { get; set; }
    }
}
