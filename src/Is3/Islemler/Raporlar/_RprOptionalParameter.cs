/*
 * Report parameter holder with two values of the same type T and a flag; each setter stores the
 * value and raises OnPropertyChanged from _TemelObje so bound views refresh.
 */
namespace Is3.Islemler.Raporlar
{
    public class _RprOptionalParameter<T> : Obnero.Ortak._TemelObje
    {

        #region propCOPY
        /// <summary>
        /// Defaults to true, so a new instance starts with the flag set until it is explicitly
        /// cleared.
        /// </summary>
        bool _doNotRespectParameter = true;
        public bool doNotRespectParameter
        {
            get => _doNotRespectParameter;
            set { _doNotRespectParameter = value; OnPropertyChanged(nameof(doNotRespectParameter)); }
        }

        T _Par_1;
        public T Par_1
        {
            get => _Par_1; set
            {
                _Par_1 = value; OnPropertyChanged(nameof(Par_1));
            }
        }

        T _Par_2;
        public T Par_2
        {
            get => _Par_2; set
            {
                _Par_2 = value; OnPropertyChanged(nameof(Par_2));
            }
        }
        #endregion propCOPY

    }
}
