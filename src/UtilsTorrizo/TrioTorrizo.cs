/*
 * Generic holder for a key, a value and a tag of three independent types, filled through the
 * properties or all at once by the three-argument constructor.
 */
using UtilsTorrizo.Misc;

namespace UtilsTorrizo
{
    /// <summary>
    /// Plain key/value/tag triple with no change notification, unlike PairTorrizo.
    /// </summary>
    public class TrioTorrizo<TKey, TValue, TTag>
    {
        #region   members
        #endregion members

        #region  properties

        public TKey Key { get; set; } 

        public TValue Value { get; set; }

        public TTag Tag { get; set; }

        #endregion properties

        #region  ctor

        /// <summary>
        /// Leaves all three properties at their type defaults.
        /// </summary>
        public TrioTorrizo()
        {
        }

        public TrioTorrizo(TKey anahtar, TValue deger, TTag tag)
        {
            Key = anahtar;
            Value = deger;
            Tag = tag;
        }

        #endregion ctor
    }
}
