/*
 * Builds, for a client record (Islemler.Kontragent), a list of field descriptors. Each descriptor
 * pairs a property name, a key prefixed with client or client2, a lambda that reads a value from
 * the record, and a lambda that yields a localized label. verInfos picks one of two static lists
 * by its flag, fills it when needed and returns it, so the first and second client each keep their
 * own cached set with distinct keys. Labels are lambdas, so their text is produced when they are
 * invoked, not when the list is built.
 */
using System.Collections.Generic;
using Obnero.Ortak;

namespace Is3.Desc
{
    /// <summary>
    /// The static lists used here belong to the closed base type
    /// _DescParcaObjeninTemel&lt;Islemler.Kontragent&gt;, so they are separate from those of any
    /// other type argument, such as the product descriptors.
    /// </summary>
    public class DescInfoMust : _DescParcaObjeninTemel <Islemler.Kontragent>
    {
        /// <summary>
        /// The two key prefixes: with client_1 the code entry gets the key client_code, with
        /// client_2 it gets client2_code.
        /// </summary>
        public static string client_1 { get => "client"; }
        public static string client_2 { get => "client2"; }
        public static string arbitraryClient_1 = "clientarbitrary";
        public static string arbitraryClient_2 = "client2arbitrary";
        /// <summary>
        /// Returns the list for the first client when isForFirstClient is true (the default),
        /// otherwise the list for the second; both are static, so every caller shares the same
        /// instances.
        /// </summary>
        public static List<_DescParcaObjeninTemel<Islemler.Kontragent>> verInfos(bool isForFirstClient = true)
        {
            // Both lists are created before either is chosen, so the list returned is never null.
            if (_lstInfos == null) _lstInfos = new List<_DescParcaObjeninTemel<Islemler.Kontragent>>();
            if (_lstInfos2 == null) _lstInfos2 = new List<_DescParcaObjeninTemel<Islemler.Kontragent>>();

            // Starts from the first client's list and prefix; the flag swaps both together,
            // keeping each list's keys matched to it.
            var lstInfos = _lstInfos;
            var name = client_1;
            if (!isForFirstClient)
            {
                lstInfos = _lstInfos2;
                name = client_2;
            }

            // Entries are added only when Uzantilar_String.isYokElemanBunda returns true for the
            // chosen list; otherwise the list is returned as it stands.
            if (Obnero.Ortak.Uzantilar_String.isYokElemanBunda(lstInfos))
            {
                // The first seven entries pass the label as the fifth argument to _ekle; the later
                // ones attach it by chaining _setGuiLabel on what _ekle returns.
                _ekle(lstInfos, "KoduTxt", name + "_code", (k) => k.KoduTxt.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.common_label_codeOf));
                _ekle(lstInfos, "Adi", name + "_name", (k) => k.Adi.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.common_label_name));
                _ekle(lstInfos, "Tel", name + "_phone", (k) => k.Tel.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Telefon));
                _ekle(lstInfos, "CepTel", name + "_mobilephone", (k) => k.CepTel.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_CepTel));
                _ekle(lstInfos, "EMail", name + "_email", (k) => k.EMail.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Email));
                _ekle(lstInfos, "Bellik", name + "_note", (k) => k.Bellik.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.common_noteSingular_generally));
                _ekle(lstInfos, "rayon_ozi", name + "_region", (k) => k.rayon_ozi.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.common_region_generally));
                _ekle(lstInfos, "rayon_marsrutno", name + "_orderonroute", k => k.rayon_marsrutno)
                    ._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_marsrutdakySiraNo));

                // The five custom codes share one label text with the index appended; the third,
                // for example, gets the Anx_SPC special-code text followed by 3. Their values go
                // in without SafeString.
                _ekle(lstInfos, "OzelKod1", name + "_propertyfirst", k => k.OzelKod1)._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.search_customer_specialCode) + 1.ToString());
                _ekle(lstInfos, "OzelKod2", name + "_propertysecond", k => k.OzelKod2)._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.search_customer_specialCode) + 2.ToString());
                _ekle(lstInfos, "OzelKod3", name + "_property3", k => k.OzelKod3)._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.search_customer_specialCode) + 3.ToString());
                _ekle(lstInfos, "OzelKod4", name + "_property4", k => k.OzelKod4)._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.search_customer_specialCode) + 4.ToString());
                _ekle(lstInfos, "OzelKod5", name + "_property5", k => k.OzelKod5)._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.search_customer_specialCode) + 5.ToString());

                // Two entries read the same property lst_Barkodlar, taking positions 1 and 2
                // through tryGetAt; only their keys and the number in the label tell them apart.
                _ekle(lstInfos, "lst_Barkodlar", name + "_barcodefirst", (k) => k.lst_Barkodlar.tryGetAt(1))._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.common_barcode_generally) + 1.ToString());
                _ekle(lstInfos, "lst_Barkodlar", name + "_barcodesecond", (k) => k.lst_Barkodlar.tryGetAt(2))._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.common_barcode_generally) + 2.ToString());
                _ekle(lstInfos, "customer_class", name + "_class", (k) => k.customer_class.SafeString())._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_SynpyKlasy));
                // Three entries map to the property Adres: this one builds the address through
                // Isl_KAgent.sluj_fnVerAdresini with false, the next passes true, and the third
                // reads the raw Adres field.
                _ekle(lstInfos, "Adres", name + "_address_full", k_ => Islemler.Isl_KAgent.sluj_fnVerAdresini(k_, false))
                    ._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.UI_Frm_Agent_Adres) + Dil.klYazi.inBrackets(enYazilar.common_full_generally));
                // The label brackets the full and short texts joined by OrtElz.VIRGUL, so it
                // differs from the previous entry's label only inside the brackets.
                _ekle(lstInfos, "Adres", name + "_address_full_short", k_ => Islemler.Isl_KAgent.sluj_fnVerAdresini(k_, true))
                    ._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.UI_Frm_Agent_Adres) + OrtElz.inBrackets(Dil.klYazi.ToYazi(enYazilar.common_full_generally) + OrtElz.VIRGUL + Dil.klYazi.ToYazi(enYazilar.common_shortly_generally)));
                _ekle(lstInfos, "Adres", name + "_address_general", (k) => k.Adres.SafeString())._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Umumy));
                // Each address part gets a label made of the Anx_CLN address text followed by that
                // part's own text.
                _ekle(lstInfos, "zenvelix_adres_welayat", name + "_address_province", (k) => k.zenvelix_adres_welayat.SafeString())._setGuiLabel(() => Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Adres) + Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Welayat));
                _ekle(lstInfos, "zenvelix_adres_shaher", name + "_address_city", (k) => k.zenvelix_adres_shaher.SafeString())._setGuiLabel(() => Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Adres) + Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Shaher));
                _ekle(lstInfos, "zenvelix_adres_oba", name + "_address_village", (k) => k.zenvelix_adres_oba.SafeString())._setGuiLabel(() => Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Adres) + Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Oba));
                _ekle(lstInfos, "Adres_Koce", name + "_address_street", k => k.Adres_Koce.SafeString())._setGuiLabel(() => Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Adres) + Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Koce));
                _ekle(lstInfos, "Adres_Jay", name + "_address_house", k => k.Adres_Jay.SafeString())._setGuiLabel(() => Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Adres) + Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Jay));
                _ekle(lstInfos, "Adres_Korpus", name + "_address_corpus", k => k.Adres_Korpus.SafeString())._setGuiLabel(() => Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Adres) + Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Korpus));
                _ekle(lstInfos, "Adres_Kwartira", name + "_address_flat", (k) => k.Adres_Kwartira.SafeString())._setGuiLabel(() => Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Adres) + Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_Adres_Kwartira));
                // Filed under the property name gps_latitude, but the value comes from
                // sluj_locationForMap on the record rather than from that field.
                _ekle(lstInfos, "gps_latitude", name + "_address_gps", k => k.sluj_locationForMap)._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Agent_gps_infoTitle));
            }
            // This is the static list itself, so any change a caller makes to it is seen by later
            // calls.
            return lstInfos;
        }
    }
}
