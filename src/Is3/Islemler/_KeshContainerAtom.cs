/*
 * Holds the cached objects of one entity type twice: a list in display order and a dictionary by
 * Id, both updated together by AddTheList. Each non-empty AddTheList call raises a generation
 * number. doSort compares that number with the one it last sorted at, so an unchanged collection
 * is not re-sorted. Adding also refreshes the shared Kesh.Core maps from each object's hash id to
 * the object and to its normal Id.
 */
using System.Collections.Generic;
using System.Linq;
using Is3.AramaIslemleri;
using Obnero.Ortak;

namespace Is3.Islemler {
    public class _KeshContainerAtom<T> where T : _TemelObje_02_Id {
        private Dictionary<string, HashSet<string>> ArbitraryProps;
        private long wasSortedOnGenerationNo;
        private long wereArbitraryPropsCalculatedOnGenerationNo;

        public List<T> LST { get; private set; }
        public Dictionary<string, T> DIC { get; private set; }
        public long KolleksiyonGenerationNO { get; private set; }

        public _KeshContainerAtom() {
            LST = new List<T>();
            DIC = new Dictionary<string, T>();
            ArbitraryProps = new Dictionary<string, HashSet<string>>();
            KolleksiyonGenerationNO = 0;
            wasSortedOnGenerationNo = 0;
            wereArbitraryPropsCalculatedOnGenerationNo = 0;
        }

        public Dictionary<string, HashSet<string>> getArbitraryProps() {
            // Rebuilt from LST as a map from each property key to the set of distinct values seen.
            // Pairs whose key or value is empty after SafeString are left out, and repeated values
            // collapse in the HashSet.
            if(wereArbitraryPropsCalculatedOnGenerationNo < KolleksiyonGenerationNO) {
                ArbitraryProps = new Dictionary<string, HashSet<string>>();
                foreach(T obj in LST) {
                    if(Uzantilar_String.isYokElemanBunda<Ikili<string, string>>(obj.lst_arbitraryPros)) {
                        continue;
                    }
                    foreach(Ikili<string, string> prop in obj.lst_arbitraryPros) {
                        string key = Uzantilar_String.SafeString(prop.Key);
                        string val = Uzantilar_String.SafeString(prop.Value);
                        if(key == OrtElz.BOSH || val == OrtElz.BOSH) {
                            continue;
                        }
                        if(!ArbitraryProps.ContainsKey(key)) {
                            ArbitraryProps.Add(key, new HashSet<string>());
                        }
                        ArbitraryProps[key].Add(val);
                    }
                }
            }
            return ArbitraryProps;
        }

        public void doSort() {
            if(wasSortedOnGenerationNo >= KolleksiyonGenerationNO) {
                return;
            }
            // Only Kontragent and Urun lists are reordered, through their Aramalar sort; for other
            // types the generation is just recorded. The casts through object are needed because T
            // cannot be converted to a concrete list type directly.
            if(typeof(T) == typeof(Kontragent)) {
                List<Kontragent> lstKontragent = (object)LST as List<Kontragent>;
                LST = (object)Aramalar._Sirala_Kontragent(lstKontragent).ToList() as List<T>;
            }
            if(typeof(T) == typeof(Urun)) {
                List<Urun> lstUrun = (object)LST as List<Urun>;
                LST = (object)Aramalar._Sirala_Urunu(lstUrun).ToList() as List<T>;
            }
            // Replaces LST with a new list of the same objects, so the dictionary entries stay
            // valid.
            wasSortedOnGenerationNo = KolleksiyonGenerationNO;
        }

        public void AddTheList(List<T> _islenenListe) {
            if(Uzantilar_String.isYokElemanBunda<T>(_islenenListe)) {
                return;
            }
            if(typeof(T) == typeof(Terminal)) {
                OrtElzNonStatic.Instance.fnUpdateIsAutoYazilarini();
            }
            string slujId = null;
            BazDbInfo.EntityInfo info = BazDbInfo.tryVerEntityInfo(typeof(T));
            if(info != null) {
                slujId = info.objSluj_Id;
            }
            List<T> lst = LST;
            Dictionary<string, T> dic = DIC;
            foreach(T obj in _islenenListe) {
                string id = obj.Id;
                // An existing Id is replaced in place. For example, with LST [a, b], adding b2
                // with b's Id gives [a, b2] and the count stays 2.
                if(dic.ContainsKey(id)) {
                    T onki = dic[id];
                    int index = lst.IndexOf(onki);
                    dic[id] = obj;
                    lst[index] = obj;
                } else {
                    lst.Add(obj);
                    dic.Add(id, obj);
                }
                // Removing first keeps Dictionary.Add from throwing when the hash id is already
                // mapped.
                if(Kesh.Core.dic_http_id_to_object.ContainsKey(obj.sluj_id_hash)) {
                    Kesh.Core.dic_http_id_to_object.Remove(obj.sluj_id_hash);
                }
                if(Kesh.Core.dic_http_id_to_normal_id.ContainsKey(obj.sluj_id_hash)) {
                    Kesh.Core.dic_http_id_to_normal_id.Remove(obj.sluj_id_hash);
                }
                Kesh.Core.dic_http_id_to_object.Add(obj.sluj_id_hash, obj);
                Kesh.Core.dic_http_id_to_normal_id.Add(obj.sluj_id_hash, obj.Id);
                if(slujId != null && slujId == id) {
                    BazDbInfo.EntityInfo._Atamalar_SlujObjeAdi<T>(obj);
                }
            }
            // Incremented once per call, however many objects were added.
            KolleksiyonGenerationNO++;
        }
    }
}
