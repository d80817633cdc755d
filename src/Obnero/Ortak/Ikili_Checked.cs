/*
 * Adds a checked flag to the Ikili key-value pair.
 */
namespace Obnero.Ortak
{
    public class Ikili_Checked<TKey, TValue> : Ikili<TKey, TValue>
    {

        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                // Setting the current value again returns early, so PropertyChanged fires only on
                // a real change, unlike Key and Value in Ikili.
                if (_IsChecked == value)
                {
                    return;
                }

                _IsChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public Ikili_Checked() : base()
        {

        }

        public Ikili_Checked(TKey anahtar, TValue deger) : base(anahtar, deger)
        {
        }
    }
}
