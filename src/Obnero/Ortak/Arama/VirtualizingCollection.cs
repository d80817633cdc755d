using System;
using System.Collections;
using System.Collections.Generic;

namespace Obnero.Ortak.Arama
{
    /// <summary>
    /// A read-only list over an IItemsProvider that loads its items a page at a time, when an index
    /// of that page is first read. The count is asked of the provider once.
    /// </summary>
    public class VirtualizingCollection<T> : IList<T>, IList
    {
        readonly IItemsProvider<T> _provider;
        readonly int _pageSize;
        readonly Dictionary<int, IList<T>> _pages = new Dictionary<int, IList<T>>();
        /// <summary>
        /// -1 means the count has not been fetched yet. It is then cached for the collection's
        /// lifetime, so later changes at the provider are not seen.
        /// </summary>
        int _count = -1;

        public VirtualizingCollection(IItemsProvider<T> provider, int pageSize)
        {
            _provider = provider;
            _pageSize = pageSize;
        }

        public int Count
        {
            get
            {
                if (_count == -1) _count = _provider.FetchCount();
                return _count;
            }
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException(nameof(index));
                // Example: pageSize 50 and index 123 give page 2, fetched from 100, offset 23. A
                // pageSize of 0 throws a DivideByZeroException here.
                int page = index / _pageSize;
                if (!_pages.TryGetValue(page, out var items))
                {
                    items = _provider.FetchRange(page * _pageSize, _pageSize);
                    // Pages are kept for the collection's lifetime; nothing is ever evicted.
                    _pages[page] = items;
                }
                int offset = index % _pageSize;
                // A page shorter than pageSize gives default for the missing positions instead of
                // throwing.
                return offset < items.Count ? items[offset] : default;
            }
            set => throw new NotSupportedException();
        }

        object IList.this[int index] { get => this[index]; set => throw new NotSupportedException(); }

        public IEnumerator<T> GetEnumerator()
        {
            // A full enumeration loads every page.
            for (int i = 0; i < Count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public int IndexOf(T item)
        {
            // Only the pages loaded so far are searched, so an item on an unread page gives -1 and
            // Contains gives false.
            foreach (var page in _pages)
            {
                int i = page.Value.IndexOf(item);
                if (i >= 0) return page.Key * _pageSize + i;
            }
            return -1;
        }

        int IList.IndexOf(object value) => value is T t ? IndexOf(t) : -1;
        public bool Contains(T item) => IndexOf(item) >= 0;
        bool IList.Contains(object value) => value is T t && Contains(t);
        public void CopyTo(T[] array, int arrayIndex) { for (int i = 0; i < Count; i++) array[arrayIndex + i] = this[i]; }
        void ICollection.CopyTo(Array array, int index) { for (int i = 0; i < Count; i++) array.SetValue(this[i], index + i); }

        public bool IsReadOnly => true;
        bool IList.IsFixedSize => false;
        object ICollection.SyncRoot => this;
        bool ICollection.IsSynchronized => false;

        public void Add(T item) => throw new NotSupportedException();
        int IList.Add(object value) => throw new NotSupportedException();
        public void Insert(int index, T item) => throw new NotSupportedException();
        void IList.Insert(int index, object value) => throw new NotSupportedException();
        public bool Remove(T item) => throw new NotSupportedException();
        void IList.Remove(object value) => throw new NotSupportedException();
        public void RemoveAt(int index) => throw new NotSupportedException();
        public void Clear() => throw new NotSupportedException();
    }
}
