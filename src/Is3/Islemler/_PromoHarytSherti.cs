/*
 * Represents one promotion condition: a collection of string and decimal pairs, a total quantity,
 * a minimum sale or increment amount, and the logical operand joining it to the next condition.
 * The sluj_ members are display state that is not serialized; their names and suffix flags are set
 * by _PromoFormula when it renumbers its list. Readable operand text is derived from the stored
 * operand on each read. New conditions start with no pairs, zero amounts and the AND operand.
 */
using System.Collections.ObjectModel;
using Is3.EkObjeler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class _PromoHarytSherti : _TemelObje
    {
        private string _LogicalOperandSonrakiyle;

        [JsonProperty]
        public ObservableCollection<Ikili<string, decimal>> urns { get; set; }

        [JsonProperty]
        public decimal toplamSayiTemelOlcude { get; set; }

        [JsonProperty]
        public decimal minimumSatis_or_PromoIncrementBy { get; set; }

        [JsonProperty]
        public string LogicalOperandSonrakiyle
        {
            get
            {
                return _LogicalOperandSonrakiyle;
            }
            set
            {
                _LogicalOperandSonrakiyle = value;
                // Setting this stores nothing; it only raises the change notification so displays
                // re-read the readable text.
                sluj_logicalOperandSonrakiyle = OrtElz.BOSH;
            }
        }

        private string _sluj_adi = OrtElz.BOSH;
        /// <summary>
        /// Defaults to true; _PromoFormula sets it to false for the last condition in its list.
        /// </summary>
        private bool _sluj_isVisibleAndOrSuffix = true;

        public string sluj_adi
        {
            get
            {
                return _sluj_adi;
            }
            set
            {
                _sluj_adi = value;
                OnPropertyChanged("sluj_adi");
            }
        }

        public bool sluj_isVisibleAndOrSuffix
        {
            get
            {
                return _sluj_isVisibleAndOrSuffix;
            }
            set
            {
                _sluj_isVisibleAndOrSuffix = value;
                OnPropertyChanged("sluj_isVisibleAndOrSuffix");
            }
        }

        public string sluj_logicalOperandSonrakiyle
        {
            get
            {
                // Derived on every read, so it always follows the current
                // LogicalOperandSonrakiyle.
                return _LogicalOperand.fnToReadableFormat(LogicalOperandSonrakiyle);
            }
            set
            {
                OnPropertyChanged("sluj_logicalOperandSonrakiyle");
            }
        }

        public _PromoHarytSherti()
        {
            urns = new ObservableCollection<Ikili<string, decimal>>();
            toplamSayiTemelOlcude = 0m;
            minimumSatis_or_PromoIncrementBy = 0m;
            // Going through the property setter also raises the readable-text notification during
            // construction.
            LogicalOperandSonrakiyle = _LogicalOperand.AND;
        }
    }
}
