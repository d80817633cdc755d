/*
 * Holds one watch setting for a single neAraniyor category and decides whether a parsed event
 * (Waka_Parsed) matches it. Three flags choose which event kinds count: added, edited and marked
 * wrong. For Fatura and Kasa, three string lists narrow matches further by document type; for
 * other categories, lst_GyzyklyFields narrows edits to chosen fields. sluj_buTipinObjeParcalari
 * turns the category's parts into checkbox pairs seeded from lst_GyzyklyFields, and
 * vmGyzyklyWakalarAyari copies the checked ones back before saving. Only [JsonProperty] members
 * are serialized.
 */
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

using Is3.Tipler;
using Is3.Islemler.FarkWakanin;

namespace Is3.Islemler
{
	[JsonObject(MemberSerialization.OptIn)]
	public class _GyzyklyWakaBiri : _TemelObje, _I_IdAdi<long>
    {

		private neAraniyor _wakaNeyin;
		[JsonProperty]
		public neAraniyor wakaNeyin { get => _wakaNeyin; set { _wakaNeyin = value; OnPropertyChanged("wakaNeyin"); } }


		private bool _isgyzykly_ekd_ekle;
		/// <summary>
		/// Each of the three flag setters also raises a change for sluj_fon_rengi, because that
		/// colour is derived from the flags.
		/// </summary>
		[JsonProperty]
		public bool isgyzykly_ekd_ekle { get => _isgyzykly_ekd_ekle; set { _isgyzykly_ekd_ekle = value; OnPropertyChanged("isgyzykly_ekd_ekle"); OnPropertyChanged("sluj_fon_rengi"); } }


		private bool _isgyzykly_ekd_degistir;
		[JsonProperty]
		public bool isgyzykly_ekd_degistir { get => _isgyzykly_ekd_degistir; set { _isgyzykly_ekd_degistir = value; OnPropertyChanged("isgyzykly_ekd_degistir"); OnPropertyChanged("sluj_fon_rengi"); } }


		private bool _isgyzykly_ekd_yanlisholarakisharetle;
		[JsonProperty]
		public bool isgyzykly_ekd_yanlisholarakisharetle { get => _isgyzykly_ekd_yanlisholarakisharetle; set { _isgyzykly_ekd_yanlisholarakisharetle = value; OnPropertyChanged("isgyzykly_ekd_yanlisholarakisharetle"); OnPropertyChanged("sluj_fon_rengi"); } }


		/// <summary>
		/// The three lists hold type ids as strings; a null or empty list lets every type through
		/// (see _fn_isUyuyorFatKasaFiltresine).
		/// </summary>
		private Bulunanlar<string> _ayar_fatkasa_ekd_add_tipler;
		[JsonProperty]
		public Bulunanlar<string> ayar_fatkasa_ekd_add_tipler { get => _ayar_fatkasa_ekd_add_tipler; set { _ayar_fatkasa_ekd_add_tipler = value; OnPropertyChanged("ayar_fatkasa_ekd_add_tipler"); } }


		private Bulunanlar<string> _ayar_fatkasa_ekd_edit_tipler;
		[JsonProperty]
		public Bulunanlar<string> ayar_fatkasa_ekd_edit_tipler { get => _ayar_fatkasa_ekd_edit_tipler; set { _ayar_fatkasa_ekd_edit_tipler = value; OnPropertyChanged("ayar_fatkasa_ekd_edit_tipler"); } }


		private Bulunanlar<string> _ayar_fatkasa_ekd_yanlis_tipler;
		[JsonProperty]
		public Bulunanlar<string> ayar_fatkasa_ekd_yanlis_tipler { get => _ayar_fatkasa_ekd_yanlis_tipler; set { _ayar_fatkasa_ekd_yanlis_tipler = value; OnPropertyChanged("ayar_fatkasa_ekd_yanlis_tipler"); } }


		private List<_enParca_Objenin> _lstGyzyklyFields;
		[JsonProperty]
		public List<_enParca_Objenin> lst_GyzyklyFields { get => _lstGyzyklyFields; set { _lstGyzyklyFields = value; OnPropertyChanged("lst_GyzyklyFields"); } }


		/// <summary>
		/// Cache behind sluj_buTipinObjeParcalari; it is not serialized, so after loading it is
		/// rebuilt from lst_GyzyklyFields on first read.
		/// </summary>
		public List<Ikili<bool, _attrib_ObjeParcasi>> _sluj_buTipinObjeParcalari;



		public _GyzyklyWakaBiri() : this(neAraniyor.Belirsiz) {

        }
        /// <summary>
        /// The field list starts empty, which makes an edit of any field match.
        /// </summary>
        public _GyzyklyWakaBiri(neAraniyor arananShey) {
            wakaNeyin = arananShey;
            lst_GyzyklyFields = new List<_enParca_Objenin>();
        }

        public bool sluj_isGorunsun_FaturaAyari => wakaNeyin == neAraniyor.Fatura;
        public bool sluj_isGorunsun_KasaAyari => wakaNeyin == neAraniyor.Kasa;
        public bool sluj_isGorunsun_ObjeAyari => !(sluj_isGorunsun_FaturaAyari || sluj_isGorunsun_KasaAyari);

        public List<Ikili<bool, _attrib_ObjeParcasi>> sluj_buTipinObjeParcalari {
            get {
                // Built once and then kept, so later changes to wakaNeyin or lst_GyzyklyFields do
                // not rebuild it unless this is set to null. Each part of the category's result
                // type becomes a pair whose Key is true when lst_GyzyklyFields already contains
                // that part.
                if (_sluj_buTipinObjeParcalari == null) {
                    var netije = new List<Ikili<bool, _attrib_ObjeParcasi>>();
                    BazDbInfo.fnVerObjeninParcalarini(BazDbInfo.verDescNeAraniyor(wakaNeyin).NetijeTipAramanin).Select(tek => tek.Value).ToList().ForEach(tek => {
                        if (lst_GyzyklyFields.isVarElemanBunda() && lst_GyzyklyFields.Contains(tek.parca)) {
                            netije.Add(new Ikili<bool, _attrib_ObjeParcasi>(true, tek));
                        } else {
                            netije.Add(new Ikili<bool, _attrib_ObjeParcasi>(false, tek));
                        }
                    });
                    _sluj_buTipinObjeParcalari = netije;
                }
                return _sluj_buTipinObjeParcalari;
            }
            set {
                _sluj_buTipinObjeParcalari = value;
                OnPropertyChanged("sluj_buTipinObjeParcalari");
            }
        }

        public bool sluj_isVarGyzyklyWakaAyari() {
            return (isgyzykly_ekd_degistir || isgyzykly_ekd_ekle || isgyzykly_ekd_yanlisholarakisharetle);
        }

        private static BazDbInfo.neAraniyorDesc _desc;
        public static BazDbInfo.neAraniyorDesc desc {
            get {
                // Shared by all instances and looked up only on first use.
                if (_desc == null) { _desc = BazDbInfo.verDescNeAraniyor(neAraniyor.xSluj_waka_obje_tipleri); }
                return _desc;
            }
        }

        public long I_sluj_Id => wakaNeyin.Degeri();

        public string I_sluj_Adi => desc.fn_arama_adi_from_id(I_sluj_Id.SafeString());

        /// <summary>
        /// Returns OrtElz.renk_yeshil when any of the three flags is on, otherwise
        /// OrtElz.renk_sari.
        /// </summary>
        public string sluj_fon_rengi => sluj_isVarGyzyklyWakaAyari() ? OrtElz.renk_yeshil : OrtElz.renk_sari;




        private bool _fn_isUyuyorFatKasaFiltresine(Bulunanlar<string> buna, long tipBu) {
            // A null or empty filter means no restriction. Otherwise the numeric type is compared
            // as text: with lstSonuc ["1","4"], type 4 gives "4" and matches, but type 5 does not.
            if (buna == null || buna.lstSonuc.isYokElemanBunda()) { return true; }
            return buna.lstSonuc.Contains(tipBu.ToString());
        }
        public bool sluj_isUyuyorFiltreye(Waka_Parsed parsed) {
            // A category value of zero never matches any event.
            if (wakaNeyin == 0) { return false; }
            if (wakaNeyin == neAraniyor.Fatura || wakaNeyin == neAraniyor.Kasa) {
                // A Fatura or Kasa setting accepts events from Fatura, Fatura_Topar or Kasa
                // searches; any other search returns false.
                if (parsed.aramasi_neyin == neAraniyor.Fatura || parsed.aramasi_neyin == neAraniyor.Fatura_Topar || parsed.aramasi_neyin == neAraniyor.Kasa) {
                    y_Zarf z = parsed.obje_after as y_Zarf;
                    // When obje_after is not a y_Zarf, the event matches without checking flags or
                    // type filters.
                    if (z == null) { return true; }
                    // Returns true at the first invoice whose type passes the filter for the
                    // event's kind while that kind's flag is on. Example: a Fatura setting with
                    // isgyzykly_ekd_degistir on and edit list ["3"] matches an ekd_edited event if
                    // any invoice in the envelope has Tipi 3.
                    if (z.sluj_fatlar.isVarElemanBunda() && wakaNeyin == neAraniyor.Fatura) {
                        foreach (var fat in z.sluj_fatlar) {
                            if (parsed.tip_olayin == Tipler.enWakaTipi.ekd_added && isgyzykly_ekd_ekle && _fn_isUyuyorFatKasaFiltresine(ayar_fatkasa_ekd_add_tipler, fat.Tipi)) { return true; }
                            if (parsed.tip_olayin == Tipler.enWakaTipi.ekd_edited && isgyzykly_ekd_degistir && _fn_isUyuyorFatKasaFiltresine(ayar_fatkasa_ekd_edit_tipler, fat.Tipi)) { return true; }
                            if (parsed.tip_olayin == Tipler.enWakaTipi.ekd_yanlisisharetlendi && isgyzykly_ekd_yanlisholarakisharetle && _fn_isUyuyorFatKasaFiltresine(ayar_fatkasa_ekd_yanlis_tipler, fat.Tipi)) { return true; }
                        }
                    }
                    // The same rules apply to Kasa settings, checked against the envelope's cash
                    // movements.
                    if (z.sluj_kasalar.isVarElemanBunda() && wakaNeyin == neAraniyor.Kasa) {
                        foreach (KassaHerekedi h in z.sluj_kasalar) {
                            if (parsed.tip_olayin == Tipler.enWakaTipi.ekd_added && isgyzykly_ekd_ekle && _fn_isUyuyorFatKasaFiltresine(ayar_fatkasa_ekd_add_tipler, h.Tipi)) { return true; }
                            if (parsed.tip_olayin == Tipler.enWakaTipi.ekd_edited && isgyzykly_ekd_degistir && _fn_isUyuyorFatKasaFiltresine(ayar_fatkasa_ekd_edit_tipler, h.Tipi)) { return true; }
                            if (parsed.tip_olayin == Tipler.enWakaTipi.ekd_yanlisisharetlendi && isgyzykly_ekd_yanlisholarakisharetle && _fn_isUyuyorFatKasaFiltresine(ayar_fatkasa_ekd_yanlis_tipler, h.Tipi)) { return true; }
                        }
                    }
                } else { return false; }
            } else {
                // Other categories match only events from the same search category, and
                // marked-wrong events never match in this branch.
                if (wakaNeyin == parsed.aramasi_neyin) {
                    if (parsed.tip_olayin == Tipler.enWakaTipi.ekd_added && isgyzykly_ekd_ekle) {
                        return true;
                    }
                    if (parsed.tip_olayin == Tipler.enWakaTipi.ekd_edited && isgyzykly_ekd_degistir) {
                        // With no chosen fields, any edit matches. Otherwise the event must carry
                        // at least one difference whose hangiParca is among the chosen fields, and
                        // an empty difference list fails.
                        if (lst_GyzyklyFields.isYokElemanBunda()) {
                            return true;
                        } else {
                            if (parsed.sluj_lst_farklar.isYokElemanBunda()) { return false; }
                            var ilkFarklardan = parsed.sluj_lst_farklar.FirstOrDefault(frk => lst_GyzyklyFields.Contains(frk.hangiParca));
                            if (ilkFarklardan == null) { return false; }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

    }

}
