/*
 * Holds a promotion rule as an ordered list of conditions plus VerBunlari, a separate condition
 * object, and tracks which condition is currently selected. Adding or removing a condition is
 * always followed by fnInvalidateShertAdlaraini, which renumbers the display names and and/or
 * suffixes. That method also keeps the list non-null and non-empty by adding a blank condition
 * when needed. The selected condition falls back to the first one in the list whenever it is null.
 */
using Is3.EkObjeler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Linq;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class _PromoFormula : _TemelObje
    {
        private _PromoHarytSherti _slujShartGecerli;

        public _PromoHarytSherti slujShartGecerli
        {
            get
            {
                // This lazy fallback is what makes a null selection, as set by Remove_Shart, show
                // the first remaining condition.
                if (_slujShartGecerli == null && Uzantilar_String.isVarElemanBunda(lstShertler))
                {
                    _slujShartGecerli = lstShertler[0];
                }
                return _slujShartGecerli;
            }
            set
            {
                _slujShartGecerli = value;
                OnPropertyChanged("slujShartGecerli");
            }
        }

        [JsonProperty]
        public ObservableCollection<_PromoHarytSherti> lstShertler { get; set; }

        [JsonProperty]
        public _PromoHarytSherti VerBunlari { get; set; }

        public _PromoFormula()
        {
            lstShertler = new ObservableCollection<_PromoHarytSherti>();
            VerBunlari = new _PromoHarytSherti();
        }

        public void Add_YeniShart(_PromoHarytSherti bundanSonraya)
        {
            _PromoHarytSherti promoHarytSherti = new _PromoHarytSherti();
            if (bundanSonraya != null)
            {
                // If bundanSonraya is not in the list, IndexOf returns -1 and the new condition is
                // inserted at position 0.
                int index = lstShertler.IndexOf(bundanSonraya);
                lstShertler.Insert(index + 1, promoHarytSherti);
            }
            else
            {
                lstShertler.Add(promoHarytSherti);
            }

            fnInvalidateShertAdlaraini();
            slujShartGecerli = promoHarytSherti;
        }

        public void fnInvalidateShertAdlaraini()
        {
            if (lstShertler == null)
            {
                lstShertler = new ObservableCollection<_PromoHarytSherti>();
            }

            // An empty list always gets one blank condition here, so removing the last condition
            // leaves a fresh one selected.
            if (Uzantilar_String.isYokElemanBunda(lstShertler))
            {
                lstShertler.Add(new _PromoHarytSherti());
                slujShartGecerli = lstShertler.First();
            }

            for (int i = 0; i < lstShertler.Count; i++)
            {
                _PromoHarytSherti promoHarytSherti = lstShertler[i];
                promoHarytSherti.sluj_adi = Dil.klYazi.Anx_SPC(enYazilar.common_condition) + (i + 1);
                // Only the last condition hides its suffix; for three conditions the flags are
                // true, true, false.
                promoHarytSherti.sluj_isVisibleAndOrSuffix = i + 1 < lstShertler.Count;
                // This assignment only raises the change notification so the readable operand text
                // refreshes.
                promoHarytSherti.sluj_logicalOperandSonrakiyle = OrtElz.BOSH;
            }
        }

        public void Remove_Shart(_PromoHarytSherti bunu)
        {
            lstShertler.Remove(bunu);
            if (ReferenceEquals(bunu, slujShartGecerli))
            {
                // Clearing the selection lets the getter fall back to the first remaining
                // condition.
                slujShartGecerli = null;
            }

            fnInvalidateShertAdlaraini();
        }
    }
}
