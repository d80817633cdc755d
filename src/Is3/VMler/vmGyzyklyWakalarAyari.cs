/*
 * Keeps the full list of watch settings, one _GyzyklyWakaBiri per category, and stores them as
 * JSON inside a kayitli_CouchBag. It also creates and deletes the local SQLite database tied to a
 * bag. fnLoadFromDb restores the list, adds a blank setting for each category it lacks and orders
 * the result by a reference list. fnEKD_Degistir syncs each item's checked fields before saving.
 * gecerliObje is not serialized, and after loading it points at the first item.
 */
using Is3.Islemler;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Is3.Islemler.YerliAyar;
using Obnero.Ortak;
using Is3.Tipler;

namespace Is3.VMler
{
	[JsonObject(MemberSerialization.OptIn)]
    public class vmGyzyklyWakalarAyari : vmBase
    {

        private _GyzyklyWakaBiri _gecerliObje;
        public _GyzyklyWakaBiri gecerliObje { get => _gecerliObje; set { _gecerliObje = value; OnPropertyChanged("gecerliObje"); } }


        private ObservableCollection<_GyzyklyWakaBiri> _lst_gyzykly_wakalar;
        [JsonProperty]
        public ObservableCollection<_GyzyklyWakaBiri> lst_gyzykly_wakalar { get => _lst_gyzykly_wakalar; set { _lst_gyzykly_wakalar = value; OnPropertyChanged("lst_gyzykly_wakalar"); } }

        public vmGyzyklyWakalarAyari() {
            fnTemizle();
        }
        public void fnTemizle() {
            gecerliObje = null;
            lst_gyzykly_wakalar = new ObservableCollection<_GyzyklyWakaBiri>();
        }

        /// <summary>
        /// Has a side effect: every item's lst_GyzyklyFields is overwritten from its checked pairs,
        /// including items that are then left out because no flag is set.
        /// </summary>
        public List<_GyzyklyWakaBiri> verMevcutAyarlariListeOlarak() {
            List<_GyzyklyWakaBiri> netije = new List<_GyzyklyWakaBiri>();
            foreach (var birTek in lst_gyzykly_wakalar) {
                if (birTek.sluj_buTipinObjeParcalari.isVarElemanBunda()) {
                    birTek.lst_GyzyklyFields = birTek.sluj_buTipinObjeParcalari.Where(birAdet => birAdet.Key).Select(birAdet => birAdet.Value.parca).ToList();
                } else {
                    birTek.lst_GyzyklyFields = new List<_enParca_Objenin>();
                }
                if (birTek.sluj_isVarGyzyklyWakaAyari()) {
                    netije.Add(birTek);
                }
            }
            return netije;
        }

        public _IslemSonucu fnEKD_Degistir(kayitli_CouchBag buBag) {
            // Besides rejecting an empty setup, this call refreshes lst_GyzyklyFields before the
            // whole model is serialized, so inactive settings are stored too. The bag is
            // deep-copied so the caller's instance is not changed.
            if (verMevcutAyarlariListeOlarak().isYokElemanBunda()) { return _IslemSonucu.fnCiktiHata(enYazilar.common_error_nothingToSave); }
            kayitli_CouchBag yangi = HelperJson.DerinKopyaJson(buBag);
            yangi.ayarGyzyklyWakalar = HelperJson.JsonSerialize(this, true);
            return normalBag.set_single(yangi);
        }

        public static vmGyzyklyWakalarAyari fnLoadFromDb(kayitli_CouchBag bundan) {
            vmGyzyklyWakalarAyari netije = HelperJson.Deserialize<vmGyzyklyWakalarAyari>(bundan?.ayarGyzyklyWakalar, false);

            List<_GyzyklyWakaBiri> gelen = netije.lst_gyzykly_wakalar.ToList();
            List<string> listeRef = BazDbInfo.verDescNeAraniyor(neAraniyor.xSluj_waka_obje_tipleri_gyzykly).fn_arama_idlerFromAraPar(null).ToList();
            listeRef.ForEach(tek => {
                // A category from the reference list with no stored setting gets a new one with
                // all flags off.
                if (netije.lst_gyzykly_wakalar.FirstOrDefault(gz => tek.Degeri() == gz.wakaNeyin.Degeri()) == null) {
                    gelen.Add(new _GyzyklyWakaBiri((neAraniyor)tek.Degeri()));
                }
            });
            // Items are sorted by their position in the reference list, and a stored category
            // absent from it gets index -1 and goes first. Example: reference ["5","2"] with items
            // 2, 5 and 9 gives the order 9, 5, 2.
            gelen = gelen.OrderBy(birTek => listeRef.IndexOf(((long)birTek.wakaNeyin).ToString())).ToList();

            netije.lst_gyzykly_wakalar = new ObservableCollection<_GyzyklyWakaBiri>(gelen);
            netije.gecerliObje = netije.lst_gyzykly_wakalar.FirstOrDefault();

            return netije;
        }

        public static _IslemSonucu fnDbGyzykly_Doret(kayitli_CouchBag buBag) {
            // Creation requires both an SQLite server bag and an existing local server database;
            // otherwise the fixed texts are returned as errors.
            if (!buBag.sluj_isSqliteServer) { return _IslemSonucu.fnCiktiHata("Häzirlikçe diňe ýerli SQLite server bazasy üçin habar alyp bolýar"); }
            if (!YerliServer.Utils.isVarDb(buBag.DbName)) { return _IslemSonucu.fnCiktiHata("Ilki bilen ýerli SQLite server bazasyny dörediň"); }

            return YerliHaber.UtilsDb.fnOlushturDb(buBag.DbName);
        }
        public static async Task<_IslemSonucu> fnDbGyzykly_Sil(kayitli_CouchBag buBag) {
            _IslemSonucu barlag = _IslemSonucu.verOlumluCevap();
            // Deletion runs only when all three conditions hold; otherwise the initial positive
            // result is returned. It makes up to 7 attempts and stops at the first success. After
            // every failure, the last one included, it waits 2200 ms. The result of the last
            // attempt is returned.
            if ((buBag.sluj_isSqliteServer) && YerliServer.Utils.isVarDb(buBag.DbName) && YerliHaber.UtilsDb.isVarDb(buBag.DbName)) {
                for (int i = 0; i < 7; i++) {
                    barlag = YerliHaber.UtilsDb.fnDeleteDatabase(buBag.DbName);
                    if (barlag.IsSuccess) { break; }
                    await Task.Delay(2200);
                }
            }
            return barlag;
        }

    }
}
