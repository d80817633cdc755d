/*
 * Holds small data types. One is a generic key/value pair whose setters call OnPropertyChanged
 * inherited from _TemelObje, with a subclass that adds a checked flag. There is also a
 * single-value wrapper and a long-based enum of operation result codes.
 */
using System.Resources;
using System.Net.Mail;
using System.Xml.Serialization;
using Obnero.Ortak;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Data.Common;

namespace Obnero.Ortak
{
    public class PairTorrizo<TKey, TValue> : _TemelObje
    {
        private TKey _Key;
        private TValue _Value;
 
        public TKey Key
        {
            get { return _Key; }
            // Key and Value raise a notification on every assignment, even when the value is
            // unchanged, unlike IsChecked below.
            set { _Key = value; OnPropertyChanged("Key"); }
        }

        public TValue Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged("Value"); }
        }

        public PairTorrizo() { }

        public PairTorrizo(TKey anahtar, TValue deger)
        {
            // Assigning through the properties rather than the fields means notifications are
            // raised during construction.
            Key = anahtar;
            Value = deger;
        }

    }

    public class PairTorrizoChecked<TKey, TValue> : PairTorrizo<TKey, TValue>
    {
        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            // A notification is raised only when the flag actually changes, so setting the same
            // value twice raises nothing.
            set { if(_IsChecked != value) { _IsChecked = value; OnPropertyChanged("IsChecked"); } }
        }

        public PairTorrizoChecked() {  }

        public PairTorrizoChecked(TKey anahtar, TValue deger) : base(anahtar, deger) { }
    }

    public class SingleTorrizo<TKey>
    {
        /// <summary>
        /// This type does not derive from _TemelObje, so setting Deger raises no change
        /// notification.
        /// </summary>
        public TKey Deger { get ; set ; }        
    }

    /// <summary>
    /// İşlem Sonucu Açıklaması
    /// 1-100 kullanıcı ve normal akış ve iş kuralları içi işlemler
    /// 101-200 kullanıcı yada günlük kayıtlarından oluşmayan uygulama akışı için işlemler
    /// </summary>
    public enum enOperationResultTorrizo : long
    {
        #region İş Kuralları üzerinden kontrol edilerek yapılaçaklar

        all_correct = 1,
        unknown_error = 2,
        special_doNotContinue = 101,
        special_forceRestart = 102,
        #endregion

        /// <summary>
        /// This value lies outside both ranges listed in the summary above.
        /// </summary>
        not_found = 801,
    }
}
