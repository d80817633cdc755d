/*
 * Defines a serializable terminal configuration. It holds a name, a password, an invoice prefix,
 * printer and drive lists, four per-kind allow/deny sets and three permission groups built from
 * the terminal type. Static helpers always read OrtElz.terminalCur rather than any given instance.
 * sluj_isYasak maps a Type or a neAraniyor kind to the matching set and reports whether an id is
 * forbidden. The list helpers run every object cached in Kesh.Core through that check to build
 * allowed or forbidden id lists. fnVer_izinliListeyi returns null when nothing is restricted and
 * no search result is given.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection.Emit;

using Izin = Is3.Izinler.clYasakli_ve_Izinli<long>;
using Izin_String = Is3.Izinler.clYasakli_ve_Izinli<string>;

using Is3.Izinler;
using Obnero.Ortak;
using Is3.Tipler;
using Newtonsoft.Json;


namespace Is3.Islemler
{
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    [OptInSerialize]
    public class Terminal : _TemelObje_02_Id, _I_IdAdi<string>, _I_IdVeAdiVeKoduTxt, _I_AdiVeKoduTxt
    {
        string _Adi, _Password, _FatOnEk, _email;
        /// <summary>
        /// Backing fields for the per-kind sets; _ayrIzin_Must is the field behind ayrIzin_KAg.
        /// </summary>
        Izin_String _ayrIzin_Depo, _ayrIzin_Hesap, _ayrIzin_Must, _ayrIzin_Urun;

        List<GaralamaShert> _lstGaralamaShert;
        List<string> _lst_printerler;
        Izin _ayrIzin_AcilabilenYerler;

        Izin_Ana _izinler_Genel;
        Izin_Fatura _izinler_Fatura;
        Izin_Kasa _izinler_Kasa;
        ObservableCollection<string> _oc_hddleri;
        Bulunanlar<AraPar_Ambar> _ayrIzin_FaturadakiDepo;

        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.common_label_name, enYazilar.common_label_name, true, true)]
        public string Adi { get { return _Adi; } set { _Adi = value; OnPropertyChanged("Adi"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_password, enYazilar.common_label_password, true, false)]
        public string Password { get { return _Password; } set { _Password = value; OnPropertyChanged("Password"); } }
        /// <summary>
        /// Setting Tipi directly only raises notifications for Tipi and sluj_Tipi; it never
        /// rebuilds the permission groups, which only the sluj_Tipi setter and the constructor do.
        /// </summary>
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_tipi, enYazilar.common_type_generally, true, false)]
        public long Tipi { get { return _Tipi; } set { _Tipi = value; OnPropertyChanged("Tipi"); OnPropertyChanged("sluj_Tipi"); } }
        /// <summary>
        /// Field initializers run before the constructor body, so the call to onDegistiTerminalTipi
        /// at the end of the constructor sees this Kassir-derived value.
        /// </summary>
        long _Tipi = YrdStrFormat.Degeri(Is3.Tipler.enTerminalTipi.Kassir);

        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_fatura_icin_onek, enYazilar.UI_Frm_Terminal_FaturaOnEki, true, true)]
        public string FaturaIcinOnEk { get { return _FatOnEk; } set { _FatOnEk = value; OnPropertyChanged("FaturaIcinOnEk"); } }
        /// <summary>
        /// A null assignment keeps the previous list but still raises the change notification; the
        /// same guard is used by the other collection, set and group setters below.
        /// </summary>
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_printerler_bunun, enYazilar.UI_Frm_Terminal_printerlerTerminalin, false, false)]
        public List<string> lst_printerler { get { return _lst_printerler; } set { if (value != null) _lst_printerler = value; OnPropertyChanged("lst_printerler"); } }

        /// <summary>
        /// Each read passes the field through fnSetArananShey with the kind the set belongs to and
        /// returns what that call yields; the four Izin_String getters below follow this pattern.
        /// The constructor must assign every backing field before any getter is read.
        /// </summary>
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_ayr_izin_acilabilen_yerler, enYazilar.common_qstFromWhereCanLogIntoApp, false, false)]
        public Izin ayrIzin_AcilabilenYerler { get { return _ayrIzin_AcilabilenYerler.fnSetArananShey(Is3.Islemler.neAraniyor.xSluj_terminalNerelerdeAcilabilir); } set { if (value != null) _ayrIzin_AcilabilenYerler = value; OnPropertyChanged("ayrIzin_AcilabilenYerler"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_ayr_izin_urun, enYazilar.common_permissions_skuProduct, false, false)]
        public Izin_String ayrIzin_Urun { get { return _ayrIzin_Urun.fnSetArananShey(Is3.Islemler.neAraniyor.Urun); } set { if (value != null) _ayrIzin_Urun = value; OnPropertyChanged("ayrIzin_Urun"); } }
        /// <summary>
        /// Reads and writes _ayrIzin_Must and is tagged with neAraniyor.Musteri, which is the kind
        /// sluj_isYasak checks against this set.
        /// </summary>
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_ayr_izin_kagent, enYazilar.common_permissions_counteragent, false, false)]
        public Izin_String ayrIzin_KAg { get { return _ayrIzin_Must.fnSetArananShey(Is3.Islemler.neAraniyor.Musteri); } set { if (value != null) _ayrIzin_Must = value; OnPropertyChanged("ayrIzin_KAg"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_ayr_izin_depo, enYazilar.common_permissions_warehouse, false, false)]
        public Izin_String ayrIzin_Depo { get { return _ayrIzin_Depo.fnSetArananShey(Is3.Islemler.neAraniyor.Depo); } set { if (value != null) _ayrIzin_Depo = value; OnPropertyChanged("ayrIzin_Depo"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_ayr_izin_defter, enYazilar.common_permissions_book, false, false)]
        public Izin_String ayrIzin_Hesap { get { return _ayrIzin_Hesap.fnSetArananShey(Is3.Islemler.neAraniyor.Hesap); } set { if (value != null) _ayrIzin_Hesap = value; OnPropertyChanged("ayrIzin_Hesap"); } }

        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_sluj_garalama_shert, enYazilar.draftTx_autoSendToUser_titleConditionsForDraftSendToWhom, false, false)]
        public List<GaralamaShert> sluj_lstGaralamaShert { get { return _lstGaralamaShert; } set { if (value != null) _lstGaralamaShert = value; OnPropertyChanged("sluj_lstGaralamaShert"); } }

        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_lst_hddleri, enYazilar.UI_Frm_Terminal_HangiHDDlerdeDefaultBuTerminal, false, false)]
        public ObservableCollection<string> oc_hddleri { get { return _oc_hddleri; } set { if (value != null) _oc_hddleri = value; OnPropertyChanged("oc_hddleri"); } }

        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_izinler_genel, enYazilar.UI_Frm_Terminal_Izin_SayfaAdi_EnUstUI, false, false)]
        public Izin_Ana izinler_Genel { get { return _izinler_Genel; } set { if (value != null) _izinler_Genel = value; OnPropertyChanged("izinler_Genel"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_izinler_fatura, enYazilar.common_invoiceSingular_generally, false, false)]
        public Izin_Fatura izinler_Fatura { get { return _izinler_Fatura; } set { if (value != null) _izinler_Fatura = value; OnPropertyChanged("izinler_Fatura"); } }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_izinler_kasa, enYazilar.UI_Frm_Terminal_Izin_SayfaAdi_Kasa, false, false)]
        public Izin_Kasa izinler_Kasa { get { return _izinler_Kasa; } set { if (value != null) _izinler_Kasa = value; OnPropertyChanged("izinler_Kasa"); } }
        /// <summary>
        /// Unlike its neighbours, this setter accepts null, and the constructor sets it to null.
        /// </summary>
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.terminal_ayr_izin_depo, enYazilar.common_permissions_warehouse, false, false)]
        public Bulunanlar<AraPar_Ambar> ayrIzin_FaturadakiDepo { get { return _ayrIzin_FaturadakiDepo; } set { _ayrIzin_FaturadakiDepo = value; OnPropertyChanged("ayrIzin_FaturadakiDepo"); } }

        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.ortak_email, enYazilar.UI_Frm_Agent_Email, false, false)]
        public string email { get { return _email; } set { _email = value; OnPropertyChanged("email"); } }

        /// <summary>
        /// Plain auto-properties, so changing them raises no notification; both start as true in
        /// the constructor.
        /// </summary>
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.ortak_arbitrary_props, enYazilar.app_mode_full, false, false)]
        public bool AllowAppMode_Full { get; set; }
        [JsonProperty()]
        [_attrib_ObjeParcasi(Is3.Tipler._enParca_Objenin.ortak_arbitrary_props, enYazilar.app_mode_draft, false, false)]
        public bool AllowAppMode_Draft { get; set; }

        public Terminal() : base(true)
        {
            Adi = OrtElz.BOSH;
            // The stored default is the output of Helper_Crypt.EncryptString, not the plain
            // OrtElz.BOSH value.
            Password = Helper_Crypt.EncryptString(OrtElz.BOSH);
            FaturaIcinOnEk = OrtElz.BOSH;
            sluj_lstGaralamaShert = new List<GaralamaShert>();
            lst_printerler = new List<string>();
            oc_hddleri = new ObservableCollection<string>();
            // These assignments go through the null-guarded setters, so each backing field gets a
            // fresh empty set before any getter can call fnSetArananShey on it.
            ayrIzin_AcilabilenYerler = new Izin();
            ayrIzin_Depo = new Izin_String();
            ayrIzin_Hesap = new Izin_String();
            ayrIzin_KAg = new Izin_String();
            ayrIzin_Urun = new Izin_String();
            ayrIzin_FaturadakiDepo = null;
            AllowAppMode_Draft = true;
            AllowAppMode_Full = true;

            // Must come last so the three groups are built from the Tipi field default.
            onDegistiTerminalTipi();
        }
        /// <summary>
        /// Casts Tipi to enTerminalTipi and replaces all three groups with new instances for that
        /// type, so any settings held in the previous groups are discarded.
        /// </summary>
        void onDegistiTerminalTipi()
        {
            Is3.Tipler.enTerminalTipi SeciliTipi = (Is3.Tipler.enTerminalTipi)Tipi;
            izinler_Fatura = new Izin_Fatura(SeciliTipi);
            izinler_Genel = new Izin_Ana(SeciliTipi);
            izinler_Kasa = new Izin_Kasa(SeciliTipi);
        }

        /// <summary>
        /// Alias of Tipi whose setter also rebuilds the groups. It rebuilds when the value changes
        /// or when any group is null. Setting the same type again with all groups present keeps
        /// their current contents.
        /// </summary>
        public long sluj_Tipi
        {
            get { return Tipi; }
            set
            {
                long birOnceki = Tipi;
                Tipi = value;
                if (value != birOnceki || izinler_Fatura == null || izinler_Genel == null || izinler_Kasa == null)
                {
                    onDegistiTerminalTipi();
                }
            }
        }


        public string I_sluj_Adi { get { return _fnISlujAdi(Adi); } }
        public string I_sluj_Id { get { return Id; } }
        /// <summary>
        /// SafeString is applied to the invoice prefix, so the code text comes from it rather than
        /// from the name.
        /// </summary>
        public string KoduTxt { get { return FaturaIcinOnEk.SafeString(); } }


        /// <summary>
        /// If the current terminal allows every account, the result is OrtElz.CouchNoId. Otherwise
        /// it is the first allowed account after sorting. If no account is allowed, it is
        /// OrtElz.DummyNonExitsentId.
        /// </summary>
        public static string sluj_izinVerilenIlk_Hesap { get { if (OrtElz.terminalCur.ayrIzin_Hesap.isHepsineIzinVar()) return OrtElz.CouchNoId; List<string> lst = sluj_lst_izinli_hesaplar(); if (lst.isVarElemanBunda()) { return Kesh._Sirala(lst, neAraniyor.Hesap).First(); } else { return OrtElz.DummyNonExitsentId; } } }
        /// <summary>
        /// Same three-way result as the account version, using the warehouse set and list.
        /// </summary>
        public static string sluj_izinVerilenIlk_Depo { get { if (OrtElz.terminalCur.ayrIzin_Depo.isHepsineIzinVar()) return OrtElz.CouchNoId; List<string> lst = sluj_lst_izinli_depolar(); if (lst.isVarElemanBunda()) { return Kesh._Sirala(lst, neAraniyor.Depo).First(); } else { return OrtElz.DummyNonExitsentId; } } }

        /// <summary>
        /// True when any of the four sets on the current terminal is not allow-all. It reads
        /// OrtElz.terminalCur, so it says nothing about other Terminal instances.
        /// </summary>
        public static bool sluj_isVarBunaYasakObje { get { return !OrtElz.terminalCur.ayrIzin_Depo.isHepsineIzinVar() || !OrtElz.terminalCur.ayrIzin_Hesap.isHepsineIzinVar() || !OrtElz.terminalCur.ayrIzin_KAg.isHepsineIzinVar() || !OrtElz.terminalCur.ayrIzin_Urun.isHepsineIzinVar(); } }
        /// <summary>
        /// Matches by exact type equality, so a derived type matches none of the four branches. Any
        /// unmatched type returns false, meaning not forbidden.
        /// </summary>
        public bool sluj_isYasak(Type tip, string birid)
        {
            if (tip == typeof(Urun))
                return sluj_isYasak(birid, Is3.Islemler.neAraniyor.Urun);
            else if (tip == typeof(Kontragent))
                return sluj_isYasak(birid, Is3.Islemler.neAraniyor.Musteri);
            else if (tip == typeof(Hesap))
                return sluj_isYasak(birid, Is3.Islemler.neAraniyor.Hesap);
            else if (tip == typeof(Depo))
                return sluj_isYasak(birid, Is3.Islemler.neAraniyor.Depo);
            return false;
        }
        public bool sluj_isYasak<T>(string birid) where T : _TemelObje_02_Id
        {
            return sluj_isYasak(typeof(T), birid);
        }
        /// <summary>
        /// An id failing OrtElz.notNoId is never forbidden. Isci, Musteri and Musteri_SadeceMusteri
        /// all check the ayrIzin_KAg set, but an id for which OrtElz.isSlujId holds is exempt
        /// before that check. Kinds outside the five handled here fall through to false.
        /// </summary>
        public bool sluj_isYasak(string birid, Is3.Islemler.neAraniyor ArananShey)
        {
            if (OrtElz.notNoId(birid))
            {
                if (ArananShey == neAraniyor.Isci || ArananShey == neAraniyor.Musteri || ArananShey == neAraniyor.Musteri_SadeceMusteri)
                {
                    if (OrtElz.isSlujId(birid)) return false;
                    if (ayrIzin_KAg.isYokIzinBuna(birid)) return true;
                }
                else if (ArananShey == neAraniyor.Urun)
                {
                    if (ayrIzin_Urun.isYokIzinBuna(birid)) return true;
                }
                else if (ArananShey == neAraniyor.Depo)
                {
                    if (ayrIzin_Depo.isYokIzinBuna(birid)) return true;
                }
                else if (ArananShey == neAraniyor.Hesap)
                {
                    if (ayrIzin_Hesap.isYokIzinBuna(birid)) return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Static entry points that apply the current terminal's sets; the list builders below
        /// filter through these.
        /// </summary>
        public static bool sluj_isYasakGecerliTerminalde(Type tip, string birid)
        {
            return OrtElz.terminalCur.sluj_isYasak(tip, birid);
        }
        public static bool sluj_isYasakGecerliTerminalde<T>(string birid) where T : _TemelObje_02_Id
        {
            return sluj_isYasakGecerliTerminalde(typeof(T), birid);
        }


        /// <summary>
        /// Enumerates every cached Depo and keeps the ids not forbidden on the current terminal.
        /// The result is ordered by Kesh._Sirala for the Depo kind; the account list below is
        /// ordered the same way.
        /// </summary>
        public static List<string> sluj_lst_izinli_depolar()
        {
            return Kesh._Sirala(Kesh.Core.ver_LST_yi<Depo>().Where(dpo => sluj_isYasakGecerliTerminalde<Depo>(dpo.Id) == false).Select(bir => bir.Id), neAraniyor.Depo).ToList();
        }

        public static List<string> sluj_lst_izinli_hesaplar()
        {
            return Kesh._Sirala(Kesh.Core.ver_LST_yi<Hesap>().Where(hsp => sluj_isYasakGecerliTerminalde<Hesap>(hsp.Id) == false).Select(bir => bir.Id), neAraniyor.Hesap).ToList();
        }

        public static List<string> sluj_lst_izinli_mustler()
        {
            // Customer and product lists are returned in cache order, without the Kesh._Sirala
            // step used for warehouses and accounts.
            return Kesh.Core.ver_LST_yi<Kontragent>().Where(kag => sluj_isYasakGecerliTerminalde<Kontragent>(kag.Id) == false).Select(bir => bir.Id).ToList();
        }

        public static List<string> sluj_lst_izinli_urunler()
        {
            return Kesh.Core.ver_LST_yi<Urun>().Where(urn => sluj_isYasakGecerliTerminalde<Urun>(urn.Id) == false).Select(bir => bir.Id).ToList();
        }

        /// <summary>
        /// Builds the forbidden ids for Depo, Hesap, Urun or Musteri; any other kind yields an
        /// empty list. The Musteri branch goes through sluj_isYasak, so ids for which
        /// OrtElz.isSlujId holds never appear.
        /// </summary>
        public static List<string> fnVer_yasakliListeyi(neAraniyor tipBu)
        {
            List<string> lst_yasakli = new List<string>();
            if (tipBu == neAraniyor.Depo)
            {
                lst_yasakli = Kesh.Core.ver_LST_yi<Depo>().Where(bir => OrtElz.terminalCur.sluj_isYasak(bir.Id, tipBu)).Select(bir => bir.Id).ToList();
            }
            else if (tipBu == neAraniyor.Hesap)
            {
                lst_yasakli = Kesh.Core.ver_LST_yi<Hesap>().Where(bir => OrtElz.terminalCur.sluj_isYasak(bir.Id, tipBu)).Select(bir => bir.Id).ToList();
            }
            else if (tipBu == neAraniyor.Urun)
            {
                lst_yasakli = Kesh.Core.ver_LST_yi<Urun>().Where(bir => OrtElz.terminalCur.sluj_isYasak(bir.Id, tipBu)).Select(bir => bir.Id).ToList();
            }
            else if (tipBu == neAraniyor.Musteri)
            {
                lst_yasakli = Kesh.Core.ver_LST_yi<Kontragent>().Where(bir => OrtElz.terminalCur.sluj_isYasak(bir.Id, tipBu)).Select(bir => bir.Id).ToList();
            }
            return lst_yasakli;
        }
        /// <summary>
        /// Returns null only when the kind's set on the current terminal is allow-all and par is
        /// null. Otherwise it builds the allowed list for the kind. Passing par forces the full
        /// list even under allow-all, so the search results can be narrowed to it.
        /// </summary>
        public static List<string> fnVer_izinliListeyi(neAraniyor tipBu, I_Bulunanlar par = null)
        {
            List<string> lst_izinli = new List<string>();
            if (tipBu == neAraniyor.Depo)
            {
                if (OrtElz.terminalCur.ayrIzin_Depo.isHepsineIzinVar() && par == null) return null;
                lst_izinli = Terminal.sluj_lst_izinli_depolar();
            }
            else if (tipBu == neAraniyor.Hesap)
            {
                if (OrtElz.terminalCur.ayrIzin_Hesap.isHepsineIzinVar() && par == null) return null;
                lst_izinli = Terminal.sluj_lst_izinli_hesaplar();
            }
            else if (tipBu == neAraniyor.Urun)
            {
                if (OrtElz.terminalCur.ayrIzin_Urun.isHepsineIzinVar() && par == null) return null;
                lst_izinli = Terminal.sluj_lst_izinli_urunler();
            }
            else if (tipBu == neAraniyor.Musteri)
            {
                if (OrtElz.terminalCur.ayrIzin_KAg.isHepsineIzinVar() && par == null) return null;
                lst_izinli = Terminal.sluj_lst_izinli_mustler();
            }

            // Keeps par's own order and membership, dropping entries not in the allowed list. For
            // example, with results [a, b, c] and allowed ids [c, a], the result is [a, c].
            // Contains is a linear search per entry.
            if (par != null)
            {
                lst_izinli = par.GenelSonucListesi.Where(bir => lst_izinli.Contains(bir)).ToList();
            }
            // An empty result is replaced by a one-element list holding OrtElz.DummyNonExitsentId,
            // so the method never returns an empty list. This also covers a kind outside the four
            // handled above.
            if (lst_izinli.isYokElemanBunda())
            {
                lst_izinli = OrtElz.DummyNonExitsentId.fnTekObjeListeHalinde();
            }
            return lst_izinli;
        }


    }
}
