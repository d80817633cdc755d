using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Is3.Dil;
using Obnero.Ortak;

namespace Is3.Filtre
{
    /// <summary>
    /// The sort and filter choice of one grid column; the grid's ITipi that made it applies it.
    /// </summary>
    public class TekFiltreModeli : _TemelObje
    {
        public Type Tipi { get; }
        public PropertyInfo propertyInfo { get; set; }
        /// <summary>
        /// The sort and filter commands only act when an owner is set. With a null Sahibi they
        /// change this model's state and nothing else.
        /// </summary>
        public ITipi Sahibi { get; set; }

        public bool CanBeFiltered { get; set; } = true;
        public bool CanBeSorted { get; set; } = true;

        /// <summary>
        /// Null means no sorting, true A to Z, false Z to A.
        /// </summary>
        public bool? SiralamaArtan { get => _SiralamaArtan; internal set { _SiralamaArtan = value; OnPropertyChanged(); } }
        bool? _SiralamaArtan;

        /// <summary>
        /// Value_Number_* and Value_Date_* only count as a filter when the matching Has*Filter flag
        /// is on.
        /// </summary>
        public bool HasGreaterThanFilter { get; set; }
        public bool HasLessThanFilter { get; set; }
        public bool HasBetweenFilter { get; set; }
        public decimal? Value_Number_From { get; set; }
        public decimal? Value_Number_To { get; set; }
        public DateTime? Value_Date_From { get; set; }
        public DateTime? Value_Date_To { get; set; }
        public string Value_StringContains { get; set; }
        public List<TekFiltreSecimi> CheckedList { get; set; } = new List<TekFiltreSecimi>();

        /// <summary>
        /// True while a comparison, a searched text or an unticked text filters the column.
        /// </summary>
        public bool IsFiltreVar => HasGreaterThanFilter || HasLessThanFilter || HasBetweenFilter || !string.IsNullOrEmpty(Value_StringContains) || CheckedList.Any(bir => !bir.IsChecked);

        public TekFiltreModeli(Type tipi)
        {
            // A nullable column type is unwrapped, so an int? column is treated as a whole-number
            // filter.
            Tipi = Nullable.GetUnderlyingType(tipi) ?? tipi;
        }

        public bool IsDateFilter => Tipi == typeof(DateTime) || Tipi == typeof(DateTimeOffset);
        public bool IsWholeNumberFilter => Tipi == typeof(int) || Tipi == typeof(long) || Tipi == typeof(short) || Tipi == typeof(byte);
        /// <summary>
        /// double and float count as real numbers here, so they share the decimal filter UI.
        /// </summary>
        public bool IsRealNumberFilter => Tipi == typeof(decimal) || Tipi == typeof(double) || Tipi == typeof(float);
        public bool IsStringFilter => Tipi == typeof(string);
        public bool IsComparableFilter => IsDateFilter || IsWholeNumberFilter || IsRealNumberFilter;

        public string GUI_Sirala_AdanZye => klYazi.ToYazi(IsDateFilter ? enYazilar.filterAndSort_sort_date_ascending : enYazilar.filterAndSort_sort_general_ascending);
        public string GUI_Sirala_ZdenAya => klYazi.ToYazi(IsDateFilter ? enYazilar.filterAndSort_sort_date_descending : enYazilar.filterAndSort_sort_general_descending);
        public string GUI_Filtre_DanBuyukler => klYazi.ToYazi(IsDateFilter ? enYazilar.filterAndSort_compare_date_afterDate : enYazilar.filterAndSort_compare_general_greaterThan);
        public string GUI_Filtre_DenKucukler => klYazi.ToYazi(IsDateFilter ? enYazilar.filterAndSort_compare_date_beforeDate : enYazilar.filterAndSort_compare_general_lessThan);
        public string GUI_Filtre_IkiDegerArasindakiler => klYazi.ToYazi(IsDateFilter ? enYazilar.filterAndSort_compare_date_betweenDates : enYazilar.filterAndSort_compare_general_betweenValues);

        public void komut_Sirala_AdanZye() { _fnSirala(true); }
        public void komut_Sirala_ZdenAya() { _fnSirala(false); }
        public void komut_Sirala_NoSort() { _fnSirala(null); }

        void _fnSirala(bool? artan)
        {
            // The new direction is stored before the owner sorts, so DoSort reads the current
            // choice.
            SiralamaArtan = artan;
            Sahibi?.DoSort(this);
        }

        public void komut_OK()
        {
            Sahibi?.DoFilter();
            // IsFiltreVar is computed and has no change notice of its own, so it is raised here
            // after filtering.
            OnPropertyChanged(nameof(IsFiltreVar));
        }

        /// <summary>
        /// Before the popup opens, the list of distinct values of a text column is refreshed from
        /// the rows.
        /// </summary>
        public void fnMenuOpening()
        {
            // Only text columns with an owner, rows and a property get a value list. The others
            // keep their current list.
            if (!IsStringFilter || Sahibi?.SourceCollection == null || propertyInfo == null)
            {
                return;
            }
            var secilenler = new HashSet<string>();
            CheckedList.ForEach(bir => { if (bir.IsChecked) secilenler.Add(bir.Yazi); });
            var hemmesi = new SortedSet<string>();
            foreach (var setir in Sahibi.SourceCollection)
            {
                // A null cell becomes an empty string entry. The sorted set removes repeats and
                // orders the values with the default string comparer.
                hemmesi.Add(propertyInfo.GetValue(setir)?.ToString() ?? string.Empty);
            }
            // A new list replaces the old one, so values no longer present in the rows drop out.
            CheckedList = new List<TekFiltreSecimi>();
            foreach (var yazi in hemmesi)
            {
                // Ticks are carried over by text. If nothing was ticked before, as on the first
                // open or when everything was unticked, every value starts ticked. Example: rows
                // "b", "a", null and "a", with only "a" ticked before, give "" unticked, "a"
                // ticked and "b" unticked.
                CheckedList.Add(new TekFiltreSecimi() { Yazi = yazi, IsChecked = secilenler.Count == 0 || secilenler.Contains(yazi) });
            }
        }
    }

    public class TekFiltreSecimi
    {
        public string Yazi { get; set; }
        public bool IsChecked { get; set; }
    }
}
