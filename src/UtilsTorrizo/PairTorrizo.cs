/*
 * Generic key/value pair that reports each assignment to Key or Value by name through
 * OnPropertyChanged from BaseNotifyChanged.
 */
using UtilsTorrizo.Misc;

namespace UtilsTorrizo
{
    /// <summary>
    /// Property change notifying Pair class
    /// </summary>
    public class PairTorrizo<TKey, TValue> : BaseNotifyChanged
    {
        #region   members

        private TKey _Key;

        private TValue _Value;

        #endregion members

        #region  properties

        public TKey Key
        {
            get { return _Key; }

            set
            {
                // Notifies on every set, even when the new value equals the old one, unlike
                // IsChecked in PairTorrizoChecked.
                _Key = value;
                OnPropertyChanged("Key");
            }
        }

        public TValue Value
        {
            get { return _Value; }

            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }
        #endregion properties

        #region  ctor

        public PairTorrizo()
        {
        }

        /// <summary>
        /// Assigns through the properties, so construction also raises both notifications.
        /// </summary>
        public PairTorrizo(TKey anahtar, TValue deger)
        {
            Key = anahtar;
            Value = deger;
        }

        #endregion ctor
    }
}
