/*
 * Keeps a decimal total of an observable collection up to date. It adds up one value taken from
 * each item, and sums the whole collection again whenever items are added or removed, or when one
 * named property changes on any item. Every new total raises a property-changed notification for
 * Toplam and then calls the ToplamDegisti callback.
 */
using Obnero;
using Obnero.Ortak;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Is3
{
    public class bnmLCV_Temel<T> : _TemelObje
        where T : INotifyPropertyChanged
    {
        public System.Collections.ObjectModel.ObservableCollection<T> kaynak { get; private set; }
        public string fieldChngNtfIcin { get; private set; } = OrtElz.BOSH;

        public Action ToplamDegisti { get; set; }
        public Func<T, decimal> fnToplayici { get; private set; }

        private decimal _Toplam;
        public decimal Toplam
        {
            get { return _Toplam; }
            // There is no equality check, so setting the same value still notifies and invokes the
            // callback.
            private set
            {
                _Toplam = value;
                OnPropertyChanged("Toplam");
                ToplamDegisti?.Invoke();
            }
        }

        public bnmLCV_Temel(ObservableCollection<T> source, string chgnNtfIcinField, Func<T, decimal> _fnToplayici)
        {
            fnToplayici = _fnToplayici;
            fieldChngNtfIcin = chgnNtfIcinField.SafeString();
            kaynak = source;
            kaynak.CollectionChanged += kaynak_CollectionChanged;

            // Items already in the source are subscribed before the first sum, so later edits to
            // them are seen too.
            foreach (var eleman in kaynak)
            {
                eleman.PropertyChanged += TekObje_PropertyChanged;
            }

            fnToplamiHesapla();
        }

        void TekObje_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes to any other property are ignored, so only edits to the named field move the
            // total.
            if (e.PropertyName == fieldChngNtfIcin)
            {
                fnToplamiHesapla();
            }
        }

        void kaynak_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems.hasElements())
            {
                // Added items are subscribed so their later edits count, and removed items are
                // unsubscribed so they stop triggering sums.
                foreach (T bir in e.NewItems)
                    bir.PropertyChanged += TekObje_PropertyChanged;
            }

            if (e.OldItems.hasElements())
            {
                foreach (T bir in e.OldItems)
                    bir.PropertyChanged -= TekObje_PropertyChanged;
            }

            fnToplamiHesapla();
        }

        /// <summary>
        /// This sums every item again rather than adjusting the old value. For example, items
        /// yielding 2.5 and 4 give 6.5.
        /// </summary>
        public void fnToplamiHesapla()
        {
            decimal tp = 0;

            // Outside runtime mode, or with no summing function, the total is reset to 0.
            if (OrtElz.IsRuntimeMode && fnToplayici != null)
            {
                tp = kaynak.Sum(bir => fnToplayici(bir));
            }

            Toplam = tp;
        }
    }
}
