using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Obnero.Ortak;

namespace Is3
{
    /// <summary>
    /// Result rows of a report or list with an optional row filter: ResultView holds the rows the
    /// filter lets through, and sluj_toplam the totals line worked out from them.
    /// </summary>
    public class FilterableCollection : _TemelObje
    {
        readonly Func<IList, string> _fn_for_result_row;
        Func<object, bool> _Filter;

        public IList SourceCollection { get; private set; }
        public Type RowType { get; private set; }
        public IList ResultView { get; private set; }

        public FilterableCollection(IList source, Type rowType, Func<IList, string> fn_for_result_row = null)
        {
            SourceCollection = source ?? new List<object>();
            RowType = rowType;
            _fn_for_result_row = fn_for_result_row;
            fnRefresh();
        }

        /// <summary>
        /// Rows for which this gives false are left out of ResultView; null lets every row through.
        /// </summary>
        public Func<object, bool> Filter
        {
            get { return _Filter; }
            set { _Filter = value; fnRefresh(); }
        }

        public string sluj_toplam => _fn_for_result_row == null ? OrtElz.BOSH : _fn_for_result_row(ResultView);

        public void fnRefresh()
        {
            ResultView = SourceCollection.Cast<object>().Where(bir => _Filter == null || _Filter(bir)).ToList();
            OnPropertyChanged(nameof(ResultView));
            OnPropertyChanged(nameof(sluj_toplam));
        }
    }
}
