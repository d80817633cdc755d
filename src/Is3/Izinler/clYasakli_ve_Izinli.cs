/*
 * Holds an allow list and a deny list of ids of type T for one search kind, plus a flag that bans
 * everything, and answers whether a given id is permitted. isVarIzinBuna applies the rules in a
 * fixed order, and isHepsineIzinVar short-cuts the case where nothing restricts access.
 * fnSearchYap lets the user edit either list through a search window and then replaces that list
 * with the result.
 */
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.Izinler
{
    /// <summary>
    /// Opt-in serialization: only the two sets and IsHepsiYasak are written and read, so after
    /// loading, _ArananShey is the constructor's default until fnSetArananShey sets it.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class clYasakli_ve_Izinli<T>:_TemelObje
    {
        HashSet<T> _hs_yasakli;
        HashSet<T> _hs_izinli;
        bool _IsHepsiYasak;
        [Newtonsoft.Json.JsonProperty]
        public HashSet<T> hs_yasakli
        {
            get
            {
                return _hs_yasakli;
            }
            set
            {
                _hs_yasakli = value;
                // The count summary is built from this set, so its change is raised too; adding to
                // the set in place raises neither notification.
                OnPropertyChanged(nameof(hs_yasakli));
                OnPropertyChanged(nameof(sluj_ozet_yasakli));
            }
        }
        [Newtonsoft.Json.JsonProperty]
        public HashSet<T> hs_izinli
        {
            get
            {
                return _hs_izinli;
            }
            set
            {
                _hs_izinli = value;
                OnPropertyChanged(nameof(hs_izinli));
                OnPropertyChanged(nameof(sluj_ozet_izinli));
            }
        }
        [Newtonsoft.Json.JsonProperty]
        public bool IsHepsiYasak
        {
            get
            {
                    return _IsHepsiYasak;
            }
            set
            {
                _IsHepsiYasak = value;
                OnPropertyChanged(nameof(IsHepsiYasak));
            }
        }
        public neAraniyor _ArananShey { get; set; }
        public BazDbInfo.neAraniyorDesc _desc
        {
            get
            {
                return BazDbInfo.verDescNeAraniyor(this._ArananShey);
            }
        }
        public string global_uniq_obj_type
        {
            get
            {
                // Example: search kind Belirsiz with T as long gives
                // "cl_yasakli_izinli-BelirsizInt64".
                return "cl_yasakli_izinli" + ("-" + _ArananShey.ToString()) + typeof(T).Name;
            }
        }
        public string Title_NeyinIziniBu
        {
            get
            {
                return _desc.fn_lbl_for_rugsat();
            }
        }
        public clYasakli_ve_Izinli()
        {
            _ArananShey = neAraniyor.Belirsiz;
            IsHepsiYasak = false;
            hs_yasakli = new HashSet<T>();
            hs_izinli = new HashSet<T>();
        }
        public string sluj_ozet_izinli
        {
            get
            {
                return klYazi.Anx_CLN(enYazilar.alloweProhibitedPair_howMany_allowedOnes) + hs_izinli.Count.ToString();
            }
        }
        public string sluj_ozet_yasakli
        {
            get
            {
                return klYazi.Anx_CLN(enYazilar.alloweProhibitedPair_howMany_prohibitedOnes) + hs_yasakli.Count.ToString();
            }
        }
        /// <summary>
        /// Order of checks: no restrictions allows, an honoured ban-all denies, a non-empty allow
        /// list denies ids outside it, then the deny list denies its members. With izinli {5} and
        /// yasakli {5}, id 5 passes the allow check but is denied; id 7 is denied by the allow
        /// list.
        /// </summary>
        public bool isVarIzinBuna(T gelenId)
        {
            if(isHepsineIzinVar())
            {
                return true;
            }
            
            T id = gelenId;
            
            // IsHepsiYasak only counts when the search kind's description allows banning
            // everything.
            if ((_desc.IsYasaklanabilirHepsi && this.IsHepsiYasak))
            {
                return false;
            }
            
            if (hs_izinli.Count > 0)
            {
                if (!hs_izinli.Contains(id))
                {
                    return false;
                }
            }
            
            if (hs_yasakli.Count > 0)
            {
                if (hs_yasakli.Contains(id))
                {
                    return false;
                }
            }
            
            return true;
        }
        public bool isYokIzinBuna(T gelenId)
        {
            return !this.isVarIzinBuna(gelenId);
        }
        /// <summary>
        /// True only when the ban-all flag is not in effect and both lists are empty.
        /// </summary>
        public bool isHepsineIzinVar()
        {
            if ((this.IsHepsiYasak && _desc.IsYasaklanabilirHepsi))
            {
                return false;
            }
            if ((this.hs_izinli.Count != 0 || this.hs_yasakli.Count != 0))
            {
                return false;
            }
            return true;
        }
        public clYasakli_ve_Izinli<T> fnSetArananShey(neAraniyor yeni)
        {
            _ArananShey = yeni;
            return this;
        }
        public async Task fnSearchYap(bool toIzinli)
        {
            // A search kind with value zero has nothing to search, so both lists stay unchanged.
            if (_ArananShey == 0L)
            {
                return;
            }
            HashSet<T> lst = hs_izinli;
            
            if(!toIzinli)
            {
                lst = hs_yasakli;
            }
            
            // Only long and string ids are supported for the search round trip; other T types fail
            // before the window opens.
            if (typeof(T) != typeof(long) && typeof(T) != typeof(string))
                throw new Exception(typeof(T).Name + " is not long or string type");
        
            var rt = await Is3.Islemler.Helper_Arama.fnWndSaylaBasitArama(_ArananShey, lst.Cast<object>());
        
            // A null result leaves the chosen list as it was.
            if (rt==null)
            {
                return;
            }

            List<object> objs = new List<object>();
        
            foreach (var xq in rt)
            {
                // For long-id kinds each result is converted to its long id before the cast to T
                // below; other kinds are cast as returned.
                if (this._desc.IsLongIdType)
                {
                    objs.Add(Is3.Islemler.BazDbInfo.neAraniyorDesc.verLongIdyi(xq));
                }
                else
                {
                    objs.Add(xq);
                }
            }
        
            // A new set is assigned through the property so change notifications fire; the old set
            // is replaced, not edited.
            lst = new HashSet<T>((from obj in objs select (T)obj).ToList());

            if (toIzinli)
            {
                hs_izinli = lst;
                return;
            }
            hs_yasakli = lst;
        }
    }
}
