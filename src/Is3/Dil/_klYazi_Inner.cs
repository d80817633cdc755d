/*
 * Holds the shared language tables that klYazi reads: the active dictionary, the fallback
 * dictionary and every loaded language keyed by string. It also lists the available languages as
 * short/long name pairs and maps operation-result codes to user messages. The properties start
 * unset, so the code that loads languages must assign them before fnGetAvailableLangs is used.
 */
using Obnero.Ortak;
using System.Diagnostics.CodeAnalysis;

namespace Is3.Dil
{
    public static class _klYazi_Inner
    {
        public static Dictionary<enYazilar, String> dicCurrentLanguage { get; set; }

        public static List<Ikili<string, string>> fnGetAvailableLangs()
        {
            // Each language dictionary must contain both __lang_short and __lang_long, otherwise
            // the Dictionary indexer throws; the pairs are sorted by Key.
            return AllLanguages.Values.Select(dicler => new Ikili<string, string>(dicler[enYazilar.__lang_short], dicler[enYazilar.__lang_long])).OrderBy(bir => bir.Key).ToList();
        }

        public static String DB_Mesaji(enIslemSonucu sonuc)
        {
            // Codes without a case return the unknown marker.
            var result = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            switch (sonuc)
            {
                case enIslemSonucu.Ortak_BelirsizHata:
                    // This one message is a fixed English literal and is not translated.
                    result = "NO LAST ERROR FOUND";
                    break;

                case enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin:
                    result = klYazi.ToYazi(enYazilar.other_optionDoNotContinueWasPressedSelected);
                    break;

                case enIslemSonucu.EKD_Ekle_Basarili:
                    result = klYazi.ToYazi(enYazilar.action_msg_newItemSavedSuccessfully);
                    break;
                case enIslemSonucu.EKD_Ekle_Basarisiz:
                    result = klYazi.ToYazi(enYazilar.action_error_failedToSaveNewItem);
                    break;

                case enIslemSonucu.EKD_Degistir_Basarili:
                    result = klYazi.ToYazi(enYazilar.action_msg_modificationsSavedSuccessfully);
                    break;

                case enIslemSonucu.EKD_Degistir_Basarisiz:
                    result = klYazi.ToYazi(enYazilar.action_error_failedToSaveModifications);
                    break;

                case enIslemSonucu.EKD_Sil_Basarili:
                    result = klYazi.ToYazi(enYazilar.action_msg_deletedSuccessfully);
                    break;

                case enIslemSonucu.EKD_Sil_Basarisiz:
                    result = klYazi.ToYazi(enYazilar.action_error_failedToDelete);
                    break;

                case enIslemSonucu.EKD_YanlisOlarakIsaretle_Basarili:
                    result = klYazi.ToYazi(enYazilar.action_msg_successfullyMarkedAsInvalid);
                    break;

                case enIslemSonucu.EKD_YanlisOlarakIsaretle_Basarisiz:
                    result = klYazi.ToYazi(enYazilar.action_error_failedToMarkAsInvalid);
                    break;
            }
            return result;
        }

        public static Dictionary<string, Dictionary<enYazilar, string>> AllLanguages { get; set; }
        public static Dictionary<enYazilar, string> dicFallbackLanguage { get; set; }
    }
}
