/*
 * Holds a key and a value, raising PropertyChanged on every assignment, even when the value is
 * unchanged.
 */
namespace Obnero.Ortak
{
    // Iki degeri birlikte tutar
    public class Ikili<TKey, TValue>
    : _TemelObje
    {

        #region Properties

        //------------
        private TKey _Key;
        public TKey Key
        {
            get { return _Key; }
            set { _Key = value; OnPropertyChanged("Key"); }
        }

        //------------
        private TValue _Value;
        public TValue Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged("Value"); }
        }

        //------------



        #endregion Properties

        public Ikili()
        {

        }
        //========================
        public Ikili(TKey anahtar, TValue deger)
        {
            // Assigning through the properties raises PropertyChanged, but no outside handler can
            // be attached yet while the constructor runs.
            this.Key = anahtar;
            this.Value = deger;
        }

        //------------

    }
}
