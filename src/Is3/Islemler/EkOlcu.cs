/*
 * Describes one extra unit of measure by its id and a ratio to the base unit, and resolves the
 * matching unit object on demand for its id and name. Changing the id clears the cached unit so
 * the next read resolves it again against the new id. The constructor sets the ratio to 1 and the
 * id to OrtElz.CouchNoId.
 */
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class EkOlcu : _TemelObje, _I_IdAdi<string>
    {
        private string _olcuId;

        private decimal _temeleOrani;

        private Olcu_Birimi _slujOlcBu;

        [JsonProperty]
        public string olcuId
        {
            get
            {
                return _olcuId;
            }
            set
            {
                _olcuId = value;
                OnPropertyChanged("olcuId");
                // Clearing the cache here makes the next slujOlcBu read resolve against the new
                // id; assigning sluj_OlcuAdi only raises its change notification.
                slujOlcBu = null;
                sluj_OlcuAdi = null;
            }
        }

        [JsonProperty]
        public decimal temeleOrani
        {
            get
            {
                decimal result = _temeleOrani;
                // A stored value of zero or below reads as 1, so -2 or 0 gives 1 and 0.5 stays
                // 0.5; serialization reads through this getter too.
                if (result <= 0m)
                {
                    result = 1m;
                }

                return result;
            }
            set
            {
                _temeleOrani = value;
                OnPropertyChanged("temeleOrani");
            }
        }

        public string sluj_OlcuAdi
        {
            get
            {
                return slujOlcBu.Adi;
            }
            set
            {
                // The assigned value is discarded, and the name is always read from slujOlcBu.
                OnPropertyChanged("sluj_OlcuAdi");
            }
        }

        public Olcu_Birimi slujOlcBu
        {
            get
            {
                // The cached field is passed by ref together with the current olcuId.
                return Kesh.Get.FreshObjeTek(ref _slujOlcBu, olcuId);
            }
            set
            {
                _slujOlcBu = value;
                OnPropertyChanged("slujOlcBu");
            }
        }

        public string I_sluj_Id => slujOlcBu.Id;

        public string I_sluj_Adi => slujOlcBu.Adi;

        public EkOlcu()
        {
            temeleOrani = 1m;
            olcuId = OrtElz.CouchNoId;
        }
    }
}
