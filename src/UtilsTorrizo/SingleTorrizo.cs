/*
 * Generic holder for one settable value of type TKey in the Deger property, which starts at its
 * default.
 */
using UtilsTorrizo.Misc;

namespace UtilsTorrizo
{
    public class SingleTorrizo<TKey>
    {
        #region   members
        #endregion members

        #region  properties
        public TKey Deger { get; set; }

        #endregion properties

        #region  ctor

        public SingleTorrizo()
        {
        }

        #endregion ctor
    }
}
