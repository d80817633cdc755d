using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Is3.Filtre;
using Obnero.Ortak;

namespace Is3
{
    /// <summary>
    /// Result rows of a report or list with an optional row filter: ResultView holds the rows the
    /// filter lets through, and sluj_toplam the totals line worked out from them. Each column's
    /// filter model (VerFiltreyi) filters and sorts them too.
    /// </summary>
    public class FilterableCollection : _TemelObje, ITipi
    {
        readonly Func<IList, string> _fn_for_result_row;
        Func<object, bool> _Filter;
        readonly Dictionary<PropertyInfo, TekFiltreModeli> _filtreler = new();
        TekFiltreModeli _siralama;

        public IList SourceCollection { get; private set; }
        public Type RowType { get; private set; }
        public Type Tipi => RowType;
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

        public TekFiltreModeli VerFiltreyi(PropertyInfo nfo)
        {
            if (!_filtreler.ContainsKey(nfo)) _filtreler[nfo] = new TekFiltreModeli(nfo.PropertyType) { Sahibi = this, propertyInfo = nfo };
            return _filtreler[nfo];
        }

        public void DoFilter()
        {
            Filter = setir => _filtreler.Values.All(bir => _fnGecer(bir, bir.propertyInfo.GetValue(setir)));
        }

        /// <summary>
        /// Rows are ordered by this model's column alone; the other columns lose their sort.
        /// </summary>
        public void DoSort(TekFiltreModeli bununla)
        {
            foreach (var bir in _filtreler.Values.Where(bir => bir != bununla)) bir.SiralamaArtan = null;
            _siralama = bununla;
            fnRefresh();
        }

        /// <summary>
        /// A text passes when it is ticked and holds the searched text; a number or date when it
        /// is greater than, less than or between the model's values (less than compares with its
        /// from value, as the filter view sets it).
        /// </summary>
        static bool _fnGecer(TekFiltreModeli bu, object deger)
        {
            if (bu.IsStringFilter)
            {
                var yazi = deger?.ToString() ?? string.Empty;
                return bu.CheckedList.All(bir => bir.IsChecked || bir.Yazi != yazi) && (string.IsNullOrEmpty(bu.Value_StringContains) || yazi.Contains(bu.Value_StringContains, StringComparison.CurrentCultureIgnoreCase));
            }
            if (!bu.IsComparableFilter || deger == null) return true;
            var bu_deger = (IComparable)(bu.IsDateFilter ? (deger is DateTimeOffset dto ? dto.DateTime : deger) : Convert.ToDecimal(deger));
            object bas = bu.IsDateFilter ? bu.Value_Date_From : bu.Value_Number_From, son = bu.IsDateFilter ? bu.Value_Date_To : bu.Value_Number_To;
            return (!bu.HasGreaterThanFilter || bas == null || bu_deger.CompareTo(bas) > 0)
                && (!bu.HasLessThanFilter || bas == null || bu_deger.CompareTo(bas) < 0)
                && (!bu.HasBetweenFilter || ((bas == null || bu_deger.CompareTo(bas) >= 0) && (son == null || bu_deger.CompareTo(son) <= 0)));
        }

        public void fnRefresh()
        {
            var setirler = SourceCollection.Cast<object>().Where(bir => _Filter == null || _Filter(bir));
            if (_siralama?.SiralamaArtan != null)
                setirler = _siralama.SiralamaArtan.Value ? setirler.OrderBy(bir => _siralama.propertyInfo.GetValue(bir)) : setirler.OrderByDescending(bir => _siralama.propertyInfo.GetValue(bir));
            ResultView = setirler.ToList();
            OnPropertyChanged(nameof(ResultView));
            OnPropertyChanged(nameof(sluj_toplam));
        }
    }
}
