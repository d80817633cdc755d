/*
 * Declares the cell and total kinds and the generic contracts of a pivot table. Dimensions supply
 * grouping, header and ordering functions over rows of T, and measures supply an aggregate over
 * IMeasureData plus a formatter. A node builder turns data, dimensions and measures into a node
 * tree, and a validator checks dimensions and measures.
 */
using System;
using System.Collections.Generic;

namespace LeaderAnalytics.LeaderPivot
{
    public enum CellType
    {
        Root = 0,
        Measure = 1,
        Total = 2,
        GrandTotal = 3,
        MeasureLabel = 4,
        MeasureTotalLabel = 5,
        GroupHeader = 6,
        TotalHeader = 7,
        GrandTotalHeader = 8
    }


    public enum TotalType
    {
        None = 0,
        Total = 1,
        GrandTotal = 2
    }


    public interface IDimensionT<T> : IDimension
    {
        Func<T, string> GroupValue { get; set; }

        Func<T, string> HeaderValue { get; set; }

        Func<IEnumerable<T>, decimal> OrderByValue { get; set; }
    }


    public interface IMatrix
    {
        List<IMatrixRow> Rows { get; set; }
    }


    public interface IMatrixRow
    {
        List<IMatrixCell> Cells { get; set; }
    }


    /// <summary>
    /// Gives an aggregate three row sets: the rows of its own cell and those of its column group
    /// and row group, so one Aggragate function can relate a cell to its groups.
    /// </summary>
    public interface IMeasureData<T>
    {
        IEnumerable<T> Measure { get; set; }

        IEnumerable<T> ColumnGroup { get; set; }

        IEnumerable<T> RowGroup { get; set; }
    }


    public interface IMeasureT<T> : IMeasure
    {
        Func<IMeasureData<T>, decimal> Aggragate { get; set; }

        Func<IEnumerable<T>, string> FormatAggragate { get; set; }
    }


    /// <summary>
    /// Both methods take the grand-totals flag; BuildColumnHeaders accepts any sequences, whereas
    /// Build requires Lists.
    /// </summary>
    public interface INodeBuilder<T>
    {
        INodeT<T> Build(IEnumerable<T> data, List<IDimensionT<T>> dimensions, List<IMeasureT<T>> measures, bool displayGrandTotals);

        INodeT<T> BuildColumnHeaders(IEnumerable<T> data, IEnumerable<IDimensionT<T>> dimensions, IEnumerable<IMeasureT<T>> measures, bool displayGrandTotals);
    }


    public interface IValidator<T>
    {
        void Validate(IEnumerable<IDimensionT<T>> dimensions, IEnumerable<IMeasureT<T>> measures);

        List<IDimensionT<T>> ValidateDimensions(IEnumerable<IDimensionT<T>> dimensions);

        List<IMeasureT<T>> ValidateMeasures(IEnumerable<IMeasureT<T>> measures);
    }
}
