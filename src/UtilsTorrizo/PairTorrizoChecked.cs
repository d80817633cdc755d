/*
 * Adds a checked flag to PairTorrizo, notifying under the name IsChecked like the inherited Key
 * and Value.
 */
using UtilsTorrizo.Misc;

namespace UtilsTorrizo
{
    /// <summary>
    /// Property change notifying Pair class with a checked state
    /// </summary>
    public class PairTorrizoChecked<TKey, TValue> : PairTorrizo<TKey, TValue>
    {
        #region   members

        private bool _IsChecked;
        #endregion members

        #region  properties

        public bool IsChecked
        {
            get
            {
                return _IsChecked;
            }

            set
            {
                // Skips the notification when the value is unchanged, so setting true twice raises
                // one IsChecked event.
                if (_IsChecked == value)
                    return;

                _IsChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        #endregion properties

        #region  ctor

        public PairTorrizoChecked()
            : base() { }

        /// <summary>
        /// Key and Value still notify during construction through the base constructor.
        /// </summary>
        public PairTorrizoChecked(TKey anahtar, TValue deger)
            : base(anahtar, deger) { }

        #endregion ctor
    }
}
