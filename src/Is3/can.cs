/*
 * Provides a tree node whose check state cascades one level to children or parent, an ordered
 * dictionary that keeps read-only observable key and value lists in step with a lookup table,
 * query extensions that narrow invoice and cash-movement tables to one counterparty, and a parser
 * that reads weighing-scale barcodes. The parser checks the input against each configured template
 * of equal length, cuts a product code and a numeric amount out of the positions marked 'K' and
 * 'M', and looks the code up among products. It then prices the amount from the first matching
 * product.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using SQLite;
using Is3.Islemler;
using Obnero;
using Obnero.Ortak;

namespace Is3
{
    /// <summary>
    /// Eski Node<T> sınıfı
    /// </summary>
    public class NodeBenim<T> :Obnero.Ortak._TemelObje
    {
        public NodeBenim<T> Parent { get; set; }
        public string Label { get; set; }
        public List<NodeBenim<T>> Children { get; set; }
        public T Tag { get; set; }
        bool _disableCascadingChanges = false;
        bool _IsChecked = true;
        /// <summary>
        /// Setting a node that has children pushes the value to each direct child with that child's
        /// flag raised, so the child stores it and returns without cascading further. Setting a
        /// leaf lifts the value to the parent once all siblings agree, again with the flag raised
        /// so the parent does not push back down. The change notification is raised even when the
        /// value is unchanged.
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                OnPropertyChanged(nameof(IsChecked));
                if (_disableCascadingChanges)
                    return;
                if (Children.isVarElemanBunda())
                    Children.ForEach(tek =>
                    {
                        tek._disableCascadingChanges = true;
                        tek.IsChecked = value;
                        tek._disableCascadingChanges = false;
                    });
                else if (Parent != null && Parent.Children.All(tek => tek.IsChecked == value))
                {
                    Parent._disableCascadingChanges = true;
                    Parent.IsChecked = value;
                    Parent._disableCascadingChanges = false;
                }
            }
        }

        public NodeBenim()
        {
            Label = OrtElz.BOSH;
            Children = new List<NodeBenim<T>>();

        }
        public NodeBenim(string lbl, IEnumerable<NodeBenim<T>> children) : this()
        {
            Label = lbl;
            children.DoForEach(tek => Children.Add(tek));
        }
    }
    
    /// <summary>
    /// Keys İndexleri anahtarlar eşleşen sıralı dictionnary
    /// </summary>
    public class SiraliSozluk<TKey,TValue>
    {
        ObservableCollection<TValue> _values;
        ObservableCollection<TKey> _keys;
        public ReadOnlyObservableCollection<TValue> Values { get; private set; }
        public ReadOnlyObservableCollection<TKey> Keys { get; private set; }
        Dictionary<TKey, TValue> dicDegerler;
        public int Count => dicDegerler.Count;
        /// <summary>
        /// A missing key is not added; the getter returns a new instance from Activator, which for
        /// value types is the default, such as 0 for int.
        /// </summary>
        public TValue this[TKey anahtar] 
        {
            get 
            {
                if (dicDegerler.ContainsKey(anahtar))
                    return dicDegerler[anahtar];

                return Activator.CreateInstance<TValue>();
            } 
        }
        public SiraliSozluk()
        {
            _values = new ObservableCollection<TValue>();
            _keys = new ObservableCollection<TKey>();
            Values = new ReadOnlyObservableCollection<TValue>(_values);
            Keys = new ReadOnlyObservableCollection<TKey>(_keys);
            dicDegerler = new Dictionary<TKey, TValue>();
        }
        /// <summary>
        /// Dictionary.Add throws on a duplicate key before either list is touched, so keys, values
        /// and the table stay the same length.
        /// </summary>
        public void Ekle(TKey anahtar, TValue deger)
        {
            dicDegerler.Add(anahtar, deger);
            _values.Add(deger);
            _keys.Add(anahtar);
        }
        /// <summary>
        /// The indexer on the table throws for an unknown key before anything is removed; the value
        /// is then removed from Values by equality, taking the first equal item.
        /// </summary>
        public void Sil(TKey anahtar)
        {
            TValue dinamik = dicDegerler[anahtar];
            _values.Remove(dinamik);
            _keys.Remove(anahtar);
            dicDegerler.Remove(anahtar);
        }
        /// <summary>
        /// The new key takes the old key's slot in Keys and Values is left untouched, so the order
        /// is kept; renaming a key to one the comparer treats as equal is allowed.
        /// </summary>
        public void ChangeKey(TKey oldKey, TKey newKey)
        {
            TValue eldekiD = dicDegerler[oldKey];
            // The lookup on the line above already throws if oldKey is absent, so this only guards
            // against colliding with another existing key.
            if (!dicDegerler.Comparer.Equals(oldKey, newKey) && dicDegerler.ContainsKey(newKey))
            {
                throw new ArgumentException("An item with the same key has already been added.", "newKey");
            }
            int indeks = _keys.IndexOf(oldKey);
            _keys.RemoveAt(indeks);
            _keys.Insert(indeks, newKey);

            dicDegerler.Remove(oldKey);
            dicDegerler.Add(newKey, eldekiD);
        }
        public bool IsVar(TKey anahtar) => dicDegerler.ContainsKey(anahtar);
        /// <summary>
        /// Get-or-add: an unknown key is first stored with a fresh instance, so the later indexer
        /// call always finds it.
        /// </summary>
        public TValue verHokman(TKey anahtar)
        {
            if (!IsVar(anahtar))
            {
                Ekle(anahtar, Activator.CreateInstance<TValue>());
            }
            return this[anahtar];
        }
        public void Clear()
        {
            _keys.Clear();
            _values.Clear();
            dicDegerler.Clear();
        }
    }
    public static class Sorgular
    {
        /// <summary>
        /// Id_Must anlamında bakar bir kontragentle olan faturaları getirir. Id geçersizse veya kontragent yoksa null döner
        /// </summary>
        /// <param name="idMust"></param>
        public static TableQuery<Fatura> _srg_TekMust_Fat(this TableQuery<Fatura> srg, string idMust)
        {
            // Returns null instead of an empty query for an invalid id or an unknown counterparty,
            // so callers must check for null before enumerating.
            if (OrtElz._isSlujOrNoId(idMust) || Kesh.Get.IsYok<Kontragent>(idMust))
                return null;
            // Only rows whose isYanlis equals 0 are kept, and results come newest first by Tarihi.
            srg = srg.Where(bir => bir.isYanlis == 0);
            srg = srg.Where(bir => bir.id_must1 == idMust);
            return srg.OrderByDescending(bir => bir.Tarihi);
        }
        /// <summary>
        /// Id_Must anlamında bakar bir kontragentle olan kasa eski dönemdeki cari hareketleri getirir. Id geçersizse veya kontragent yoksa null döner
        /// </summary>
        /// <param name="idMust"></param>
        public static TableQuery<KassaHerekedi> _srg_TekMust_Kasa(this TableQuery<KassaHerekedi> srg, string idMust)
        {
            if (OrtElz._isSlujOrNoId(idMust) || Kesh.Get.IsYok<Kontragent>(idMust))
                return null;
            srg = srg.Where(bir => bir.isYanlis == 0);
            // Cash movements match when the counterparty is on either side of the movement.
            srg = srg.Where(bir => bir.id_must1 == idMust || bir.id_must2 == idMust);
            return srg.OrderByDescending(bir => bir.Tarihi);
        }
    }
    public class BarkodluTerazidenGelenBilgi
    {
        public string barkod { get; private set; }
        public decimal fiyat { get; set; }
        public decimal miktar { get; private set; }
        public string IdUrun { get; private set; }
        public BarkodluTerazidenGelenBilgi()
        {
            barkod = OrtElz.BOSH;
            fiyat = decimal.Zero;
            miktar = decimal.Zero;
            IdUrun = OrtElz.CouchNoId;
        }
        public void fnSet_IdUrun(string idbu)
        {
            IdUrun = idbu;
        }
        /// <summary>
        /// RightToLeft makes the regex return the rightmost match; ParseInput compares that match
        /// with the whole template to demand a full match.
        /// </summary>
        public static bool IsCorrectTemplate(string input, out string correctTemplate)
        {
            input = input.SafeString().ToUpperInvariant();

            Regex r = new Regex(OrtElz.Baska.RegExBarkodluTeraziSablonu, RegexOptions.RightToLeft);
            correctTemplate = OrtElz.BOSH;
            if (!r.IsMatch(input))
                return false;
            Match m = r.Match(input);
            correctTemplate = m.Value;
            return true;
        }
        public static BarkodluTerazidenGelenBilgi ParseInput(string input)
        {
            BarkodluTerazidenGelenBilgi btgb = new BarkodluTerazidenGelenBilgi();
            input = input.SafeString();
            int indxBarkodBasla = 0;
            string prfx = OrtElz.BOSH;
            int MiktarUzunlugu = 0;
            int FiyatUzunlugu = 0;
            int icSayilar = 0;
            int icFiyat = 0;
            string stMiktar = OrtElz.BOSH;

            bool bulundu = false;
            long fiyatOrMiktar = 0;
            // Only templates with exactly the input's length are tried, so positions in the
            // template map directly onto the input.
            List<string> ocVarOlanlar = Kesh.AyarBu.ocTeraziBarkodlari.ToList().DerinKopyaJson();
            ocVarOlanlar = ocVarOlanlar.Where(bir => bir.Length == input.Length).ToList();
            if (ocVarOlanlar.Count() == 0)
                return null;
            foreach (string birihtimal in ocVarOlanlar)
            {
                string gelenTmplt;

                if (!IsCorrectTemplate(birihtimal, out gelenTmplt) || gelenTmplt.SafeString().ToUpperInvariant() != birihtimal.ToUpperInvariant())
                    continue;
                // The checks run in order, so the prefix ends after the last digit among the first
                // three characters; for a template starting digit, digit, letter the prefix is the
                // first two characters.
                if (Char.IsNumber(birihtimal[0]))
                    indxBarkodBasla = 1;
                if (Char.IsNumber(birihtimal[1]))
                    indxBarkodBasla = 2;
                if (Char.IsNumber(birihtimal[2]))
                    indxBarkodBasla = 3;
                // The count of 'K' gives the code length and the count of 'M' the amount length,
                // each starting at its letter's first index, so both runs are read as contiguous.
                MiktarUzunlugu = birihtimal.Count(birHarf => birHarf == 'K');
                FiyatUzunlugu = birihtimal.Count(birHarf => birHarf == 'M');
                icSayilar = birihtimal.IndexOf('K');
                icFiyat = birihtimal.IndexOf('M');
                prfx = birihtimal.Substring(0, indxBarkodBasla);
                if (!input.StartsWith(prfx))
                    continue;
                // The 'K' segment is the product code used for the lookup and stored as barkod.
                stMiktar = input.Substring(icSayilar, MiktarUzunlugu);
                if (!long.TryParse(input.Substring(icFiyat, FiyatUzunlugu), out fiyatOrMiktar))
                    continue;
                List<string> ocIdBulunanlar = Islemler.Isl_Urunler._fnBuBarkodHangiUrunlereAit(stMiktar);
                if (ocIdBulunanlar.Count == 0)
                    continue;
                // When several products share the code, the first id returned is used.
                Urun urundekiilgili = Kesh.Get.Tek<Urun>(ocIdBulunanlar.First()).DerinKopyaJson();
                btgb.barkod = stMiktar;
                // Five amount digits are read as thousandths, so "01250" gives 1.25; any other
                // length as hundredths, so "1250" gives 12.5.
                if (FiyatUzunlugu == 5)
                    btgb.miktar = (decimal)fiyatOrMiktar / 1000;
                else
                    btgb.miktar = (decimal)fiyatOrMiktar / 100;
                // The price is the parsed amount times the product's base price, for example 1.25
                // × 8 = 10.
                btgb.fiyat = btgb.miktar * urundekiilgili.slujFytStsTemelAnaDovuzde;
                btgb.IdUrun = urundekiilgili.Id;
                bulundu = true;
                break;
            }
            // Null means no template matched, the prefix differed, the amount was not numeric or
            // no product had the code.
            if (!bulundu)
                return null;
            return btgb;
        }
    }
}
