/*
 * Keeps a Dictionary for lookups alongside two ObservableCollections that hold keys and values in
 * insertion order, exposed through read-only wrappers. Every mutator updates all three, so that
 * _keys[i] belongs to _values[i] and both lists match the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UtilsTorrizo
{
    public class OrderedDictionaryTorrizo<TKey, TValue>
    {
        private ObservableCollection<TValue> _values;
        private ObservableCollection<TKey> _keys;

        private Dictionary<TKey, TValue> dicDegerler;

        public ReadOnlyObservableCollection<TValue> Values { get; private set; }

        public ReadOnlyObservableCollection<TKey> Keys { get; private set; }

        public int Count
        {
            get { return dicDegerler.Count; }
        }

        public TValue this[TKey anahtar]
        {
            get
            {
                if (dicDegerler.ContainsKey(anahtar))
                {
                    return dicDegerler[anahtar];
                }
                else
                {
                    // A missing key yields a fresh TValue that is not stored. TValue needs a
                    // public parameterless constructor or must be a value type, otherwise
                    // Activator throws.
                    return Activator.CreateInstance<TValue>();
                }
            }
        }

        public OrderedDictionaryTorrizo()
        {
            _values = new ObservableCollection<TValue>();
            _keys = new ObservableCollection<TKey>();

            Values = new ReadOnlyObservableCollection<TValue>(_values);
            Keys = new ReadOnlyObservableCollection<TKey>(_keys);

            dicDegerler = new Dictionary<TKey, TValue>();
        }

        public void Ekle(TKey anahtar, TValue deger)
        {
            // The dictionary is updated first, so a duplicate key throws ArgumentException before
            // either list changes.
            dicDegerler.Add(anahtar, deger);
            _values.Add(deger);
            _keys.Add(anahtar);
        }

        public void Sil(TKey anahtar)
        {
            // Throws KeyNotFoundException for a missing key before any list is touched.
            TValue value = dicDegerler[anahtar];
            int sira = _keys.IndexOf(anahtar);
            _values.RemoveAt(sira);
            _keys.RemoveAt(sira);
            dicDegerler.Remove(anahtar);
        }

        /// <summary>
        /// Only the key list and the dictionary change. The value keeps its position in Values, and
        /// the new key takes the old key's index. If newKey already exists under another entry,
        /// ArgumentException is thrown before anything changes.
        /// </summary>
        public void ChangeKey(TKey oldKey, TKey newKey)
        {
            TValue value = this.dicDegerler[oldKey];
            if (!this.dicDegerler.Comparer.Equals(oldKey, newKey) && this.dicDegerler.ContainsKey(newKey))
            {
                throw new ArgumentException("An item with the same key has already been added.", "newKey");
            }

            // RemoveAt followed by Insert raises a Remove and an Add notification on Keys, not a
            // Replace.
            int sira = this._keys.IndexOf(oldKey);
            this._keys.RemoveAt(sira);
            this._keys.Insert(sira, newKey);
            this.dicDegerler.Remove(oldKey);
            this.dicDegerler.Add(newKey, value);
        }

        public bool IsVar(TKey anahtar)
        {
            return dicDegerler.ContainsKey(anahtar);
        }

        /// <summary>
        /// Get-or-add: an absent key is inserted with a new TValue at the end of both lists, and
        /// that stored instance is returned.
        /// </summary>
        public TValue verHokman(TKey anahtar)
        {
            if (!IsVar(anahtar))
            {
                Ekle(anahtar, Activator.CreateInstance<TValue>());
            }
            return this[anahtar];
        }

        /// <summary>
        /// Each collection raises a Reset notification.
        /// </summary>
        public void Clear()
        {
            this._keys.Clear();
            this._values.Clear();
            this.dicDegerler.Clear();
        }
    }
}
