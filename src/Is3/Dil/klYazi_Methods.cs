/*
 * Loads every embedded language JSON into _klYazi_Inner.AllLanguages, marks English as the
 * fallback, and checks that all required languages are present and hold the same number of
 * entries. ToYazi(language) reads those dictionaries by code, so it needs this loading to have run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Obnero.Ortak;
using static Obnero.Ortak.OrtElz;

namespace Is3.Dil;

public static partial class klYazi
{
    /// <summary>
    /// enYazilar degerinden dogru yazili alir
    /// </summary>
    public static string ToYazi(this enYazilar hangisini,
        string language
    )
    {
        // An empty or unknown code falls back to English. If English is not loaded either, the
        // first loaded language is used.
        language = language.SafeString();

        if (language == BOSH || _klYazi_Inner.AllLanguages.ContainsKey(language) == false)
        {
            language = KnownLang.EN;
        }

        if (_klYazi_Inner.AllLanguages.ContainsKey(language) == false)
        {
            language = _klYazi_Inner.AllLanguages.Keys.First();
        }

        var sozluk = _klYazi_Inner.AllLanguages[language];

        // Unlike the other ToYazi, this overload gives "????" for the currency name as well as for
        // the unknown key.
        if (hangisini == enYazilar.other_category_qstMarksUnknown
            || hangisini == enYazilar.mainCurrencyName
           )
        {
            return "????";
        }

        if (hangisini == enYazilar.common_nameOfProhibitedObjectMaskHideInUI)
        {
            return "*****";
        }

        if (hangisini == enYazilar.common_document_type)
        {
            return "$dokuman_tipi";
        }

        // Throws KeyNotFoundException if the chosen dictionary lacks the key, because this
        // overload has no fallback.
        return sozluk[hangisini];
    }

    public static void _fnOlusturDilleri()
    {
        // Replaces any earlier set, so calling this again discards the current dictionaries.
        _klYazi_Inner.AllLanguages = new Dictionary<string, Dictionary<enYazilar, string>>();

        var all = _klYazi_Inner.AllLanguages;

        var tecmuelr = Helper_Resurs.fnVerResurslary(".lib.Dil.");
        // The expected entry count for each language file, compared against every dictionary after
        // loading.
        var jemiSany = Enum.GetValues(typeof(enYazilar)).Length - 4; /*bu sifir olmasin dye -4*/

        var options = new JsonSerializerOptions()
        {
            Converters = { new JsonStringEnumConverter() },
            PropertyNameCaseInsensitive = true
        };

        foreach (var tecmu in tecmuelr)
        {
            // Each resource is decoded as UTF-8 JSON into a key-to-text map, with case-insensitive
            // names.
            var mevcutSozluk = JsonSerializer.Deserialize<Dictionary<enYazilar, string>>
                (System.Text.Encoding.UTF8.GetString(tecmu.OziResursyn), options);

            // The file's own __lang_short entry becomes its code. A missing entry throws, and a
            // repeated code makes Add throw.
            var kod = mevcutSozluk[enYazilar.__lang_short];

            all.Add(kod, mevcutSozluk);

            if (kod == KnownLang.EN)
            {
                _klYazi_Inner.dicFallbackLanguage = mevcutSozluk;
            }
        }


        if (all.isYokElemanBunda())
        {
            throw new Exception($"No translation/localization was found!");
        }

        // Loading fails unless EN, RU, TM, TR and UZ are all present, and the message lists the
        // missing codes.
        var dilErlik = new List<string>
                { KnownLang.EN, KnownLang.RU, KnownLang.TM, KnownLang.TR, KnownLang.UZ }
            .Where(_ => all.ContainsKey(_) == false)
            .ToList();

        if (dilErlik.isVarElemanBunda())
        {
            throw new Exception($"Some mandatory languages are missing! "
                                + dilErlik.BirlestirToString(VIRGUL));
        }

        // simdi enumdaki degerleri tecrube ederyoruz
        // bunun sebebi sunuder ki baska jsonlarda birsey atlanmissa ordan gorelim ne eskik oldugun

        if (all.Values.All(sozluk => sozluk.Count == jemiSany) == false)
        {
            // her sozlukteki her key'e bak bi diger tum dictionaryler kendisini kabul ediyorlar
            // onlar etmiyorlasa hata
            var yaziyorVeTamam = new HashSet<enYazilar>();
            var valeAreri = all.Values.ToList();

            foreach (var biSozluk in valeAreri)
            {
                foreach (var key in biSozluk.Keys)
                {
                    foreach (var digerBiSozluk in valeAreri)
                    {
                        if (digerBiSozluk.ContainsKey(key) == false)
                        {
                            yaziyorVeTamam.Add(key);
                        }
                    }
                }
            }

            // Reached whenever any dictionary's count differs from jemiSany, so one file with a
            // missing or extra entry stops loading.
            throw new Exception($"sayilari denk gelmiyor yazilarin");
        }
    }
}
