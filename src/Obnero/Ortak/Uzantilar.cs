using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using UtilsTorrizo;

namespace Obnero.Ortak;

/// <summary>
/// String and list extensions under the names this version calls them by; the logic is the one of
/// UtilsTorrizo.ExtensionsTorrizo.
/// </summary>
public static partial class Uzantilar_String
{
    public static string SafeString(object girdi) => ExtensionsTorrizo.SafeString(girdi);
    public static bool isBosh(string girdi, bool doMakeSafeStringFirst = true) => ExtensionsTorrizo.isBosh(girdi, doMakeSafeStringFirst);
    public static bool notBosh(object girdi) => ExtensionsTorrizo.notBosh(girdi);
    public static bool isNotBoshOrMinus(object girdi) => ExtensionsTorrizo.isNotBoshOrMinus(girdi);
    public static bool isVarElemanBunda<T>(IEnumerable<T> bunda) => ExtensionsTorrizo.isVarElemanBunda(bunda);
    public static bool isYokElemanBunda<T>(IEnumerable<T> bunda) => ExtensionsTorrizo.isYokElemanBunda(bunda);
    public static TValue YoksaEkle<TKey, TValue>(Dictionary<TKey, TValue> buna, TKey anahtar, TValue deger) => ExtensionsTorrizo.YoksaEkle(buna, anahtar, deger);
    public static TValue YoksaEkle<TKey, TValue>(Dictionary<TKey, TValue> buna, TKey anahtar) => ExtensionsTorrizo.YoksaEkle(buna, anahtar);
    public static List<T> bundaOlmayanlariEkle<T>(List<T> buna, IEnumerable<T> bunlardan) => ExtensionsTorrizo.ifNotInThisAdd(buna, bunlardan);
    public static List<T> fnTekObjeListeHalinde<T>(T bundan) => ExtensionsTorrizo.fnTekObjeListeHalinde(bundan);
    public static string PathCombine(string basePath, params string[] digerParcalar) => ExtensionsTorrizo.PathCombine(basePath, digerParcalar);
    public static string BirlestirToString<T>(IEnumerable<T> bunlari, string ayirici = null) => ExtensionsTorrizo.BirlestirToString(bunlari, ayirici);
    public static string tryGetAt(IList<string> liste, int atPositionOneBased) => ExtensionsTorrizo.tryGetAt(liste, atPositionOneBased);
    public static string fnSha256Hash(string girdi) => ExtensionsTorrizo.fnSha256Hash(girdi);
    public static string fromUtf8Bytes(byte[] dizi) => ExtensionsTorrizo.fromUtf8Bytes(dizi);
    public static List<string> ParcalayarakVer(string girdi, char ayirici = ';') => ExtensionsTorrizo.ParcalayarakVer(girdi, ayirici);

    /// <summary>A .NET string is UTF-16; this gives the text its UTF-8 bytes read back one byte a char.</summary>
    public static string Utf16ToUtf8(string utf16String)
    {
        // The result has one char per UTF-8 byte, each in 0 to 255, so its length is the UTF-8
        // byte count and not the char count. For example, "ä" comes back as two chars, while ASCII
        // text comes back unchanged.
        byte[] utf8Bytes = Encoding.UTF8.GetBytes(utf16String.SafeString());
        return new string(utf8Bytes.Select(b => (char)b).ToArray());
    }
}

/// <summary>
/// Number, date and list extensions shared by every part; where UtilsTorrizo has the same logic it is used.
/// </summary>
public static partial class UzantilarOrtak
{
    public static string fnRepeat(string bunu, int count) => ExtensionsTorrizo.fnRepeat(bunu, count);
    public static decimal fnPercent_Add(decimal girdi, decimal yuzde, int roundToDecimals = 4) => ExtensionsTorrizo.fnPercent_Add(girdi, yuzde, roundToDecimals);
    public static decimal fnPercent_Subtract(decimal girdi, decimal yuzde, int roundToDecimals = 4) => ExtensionsTorrizo.fnPercent_Subtract(girdi, yuzde, roundToDecimals);
    public static decimal fnPercent_Calculate(decimal girdi, decimal yuzde, int roundToDecimals = 4) => ExtensionsTorrizo.fnPercent_Calculate(girdi, yuzde, roundToDecimals);
    public static TValue fnGetVal<TKey, TValue>(Dictionary<TKey, TValue> dicBu, TKey anahtar, TValue degerAna = default) => ExtensionsTorrizo.fnGetVal(dicBu, anahtar, degerAna);
    public static Dictionary<TKey, TValue> fnRemove<TKey, TValue>(Dictionary<TKey, TValue> dicBu, Func<KeyValuePair<TKey, TValue>, bool> kosul) => ExtensionsTorrizo.fnRemove(dicBu, kosul);
    public static List<T>[] DoPartition<T>(IEnumerable<T> kaynak, int size = 300) => ExtensionsTorrizo.DoPartition(kaynak, size);
    public static bool IsLast<T>(IEnumerable<T> items, T item) where T : class => ExtensionsTorrizo.IsLast(items, item);
    public static T fnConvertTo<T>(object bunu) where T : class => ExtensionsTorrizo.fnConvertTo<T>(bunu);
    public static string fnGetFromBeginning(string girdi, int letterCount) => ExtensionsTorrizo.fnGetFromBeginning(girdi, letterCount);
    public static string toReadableMBsize(long numberOfBytes) => ExtensionsTorrizo.toReadableMBsize(numberOfBytes);
    public static string BytesToBase58(byte[] dizi) => ExtensionsTorrizo.BytesToBase58(dizi);
    public static string MiktariFormatla(decimal miktar) => ExtensionsTorrizo.MiktariFormatla(miktar);
    /// <summary>
    /// Diacritics are removed before lowercasing. The invariant culture keeps the result
    /// independent of the current culture; under a Turkish culture "I" would lowercase to dotless
    /// "ı" and stop matching "i".
    /// </summary>
    public static string fnToInvariantSinDiacritics(string girdi) => ExtensionsTorrizo.fnRemoveDiacritics(girdi.SafeString()).ToLowerInvariant();
    public static (bool, string) fnBarkodWithChecksum_EAN_8_13(string barkodWithoutChecksum) => ExtensionsTorrizo.fnBarcodeEan8or13appendChecksum(barkodWithoutChecksum);
    public static (decimal, decimal) ver_TamCarpani_ve_ModuladanKalintiyi(decimal girdi, decimal divider) => ExtensionsTorrizo.fnCalcWholePartAndModulaRemainder(girdi, divider);

    /// <summary>
    /// Divides by the rate, the one fromDovuzAna multiplies by (the main currency to the other, as
    /// Kesh.walyuta_baska.verConversionRate(main, other) and an invoice's conversionRateWalyuta give
    /// it); a rate of exactly one returns the amount untouched.
    /// </summary>
    public static decimal toDovuzAna(decimal miktarEkWalyuta, decimal conversionRateFromEkWalyutaToAnaWalyuta)
    {
        // A rate of zero throws DivideByZeroException, so the caller must pass a nonzero rate.
        // Example: 200 in the other currency at a rate of 20 gives 10 in the main one.
        if (conversionRateFromEkWalyutaToAnaWalyuta == decimal.One)
            return miktarEkWalyuta;
        return miktarEkWalyuta / conversionRateFromEkWalyutaToAnaWalyuta;
    }

    /// <summary>
    /// This is an exact tick comparison that ignores Kind. A value already moved off the limits no
    /// longer matches; toTarihBas(DateTime.MaxValue) is one example.
    /// </summary>
    public static bool isMaxOrMinDateTime(DateTime tarih) => tarih == DateTime.MaxValue || tarih == DateTime.MinValue;
    public static DateTime toTarihBas(DateTime tarih) => tarih.Date;
    /// <summary>
    /// This is the last tick of the same day, 23:59:59.9999999, so an inclusive range ending here
    /// covers the whole day. For DateTime.MaxValue it equals MaxValue itself, so it cannot
    /// overflow.
    /// </summary>
    public static DateTime toTarihSon(DateTime tarih) => tarih.Date.AddTicks(TimeSpan.TicksPerDay - 1);

    public static bool isDateBetween(DateTime tarih, DateTime bas, DateTime son, bool bCkinsinlar = false)
    {
        // Inclusive: both ends count, which pairs with toTarihBas and toTarihSon to cover whole
        // days.
        if (bCkinsinlar)
            return tarih >= bas && tarih <= son;
        // Exclusive: a date equal to bas or son is outside. When bas is after son, both forms
        // return false.
        return tarih > bas && tarih < son;
    }

    public static bool fnIsIPv4address(string girdi)
    {
        // The four-part check is needed because IPAddress.TryParse also accepts shortened IPv4
        // forms such as "10.1" or a lone number. The family check then rejects IPv6 text.
        var parcalar = girdi.SafeString().Split('.');
        return parcalar.Length == 4 && IPAddress.TryParse(girdi, out var ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork;
    }

    /// <summary>
    /// Whether aranan is in bunda, ignoring case and diacritics; with iArkadanBakma only a match
    /// at the beginning counts. An empty search text matches everything.
    /// </summary>
    public static bool VarmiIcinde(string bunda, string aranan, bool iArkadanBakma = false)
    {
        var ara = aranan.fnToInvariantSinDiacritics();
        // This is checked before bunda is touched, so even a null or empty bunda matches an empty
        // search.
        if (ara == string.Empty) return true;
        var icinde = bunda.fnToInvariantSinDiacritics();
        // Both sides go through the same normalisation, so neither case nor diacritics decide a
        // match.
        return iArkadanBakma ? icinde.StartsWith(ara) : icinde.Contains(ara);
    }

    /// <summary>
    /// Replaces the letters a receipt printer's code page lacks by plain Latin ones:
    /// turkmenceHarfler the Turkmen-only letters (ä ň ý ž), turkceHarfler those Turkmen shares
    /// with Turkish (ç ğ ı İ ö ş ü).
    /// </summary>
    public static string TmKarakterleriCevir(string girdi, bool turkmenceHarfler, bool turkceHarfler)
    {
        // Characters not listed stay as they are. With both flags false, only SafeString is
        // applied.
        var sb = new StringBuilder(girdi.SafeString());
        // The two sets share no letter, so their order does not matter and each flag works on its
        // own.
        if (turkmenceHarfler)
            foreach (var (harf, latin) in new[] { ("ä", "a"), ("Ä", "A"), ("ň", "n"), ("Ň", "N"), ("ý", "y"), ("Ý", "Y"), ("ž", "z"), ("Ž", "Z") })
                sb.Replace(harf, latin);
        // Dotless ı becomes i and dotted İ becomes I, so both Turkish i's fall onto the plain
        // Latin pair.
        if (turkceHarfler)
            foreach (var (harf, latin) in new[] { ("ç", "c"), ("Ç", "C"), ("ğ", "g"), ("Ğ", "G"), ("ı", "i"), ("İ", "I"), ("ö", "o"), ("Ö", "O"), ("ş", "s"), ("Ş", "S"), ("ü", "u"), ("Ü", "U") })
                sb.Replace(harf, latin);
        return sb.ToString();
    }

    /// <summary>
    /// A printer command is written as decimal byte values separated by commas or spaces (e.g.
    /// "27,112,0,25,250"); anything that is not a byte value is skipped.
    /// </summary>
    public static List<byte> CevirOPOS_Bytelara(string komut)
    {
        var netije = new List<byte>();
        // Commas, spaces and semicolons all separate, and empty entries are dropped, so "27,
        // 112;;0" gives 27, 112 and 0. A value over 255, a negative one or a hex form is skipped
        // without error: "27,300,x,112" gives 27 and 112.
        foreach (var parca in komut.SafeString().Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
            if (byte.TryParse(parca.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var b))
                netije.Add(b);
        return netije;
    }

    /// <summary>
    /// This gives one char per byte with the same code, 0 to 255. For example, "27,112" gives a
    /// two-char string with codes 27 and 112, and skipped parts leave no gap.
    /// </summary>
    public static string CevirOPOS_Stringa(string komut) => new string(CevirOPOS_Bytelara(komut).Select(b => (char)b).ToArray());
}

/// <summary>
/// The extension forms of the helpers of OrtElz, Uzantilar_String and UzantilarOrtak, for calls
/// written as bunu.SafeString(); those classes keep the plain forms that a using static reaches.
/// </summary>
public static partial class Uzantilar
{
    public static bool isNoId(this string id) => OrtElz.isNoId(id);
    public static bool notNoId(this string id) => OrtElz.notNoId(id);
    public static bool isSlujId(this string id) => OrtElz.isSlujId(id);
    public static bool notSlujId(this string id) => OrtElz.notSlujId(id);
    public static string inProbel(this string bunu) => OrtElz.inProbel(bunu);
    public static string inBrackets(this string bunu) => OrtElz.inBrackets(bunu);
    public static string inSqBrackets(this string bunu) => OrtElz.inSqBrackets(bunu);
    public static string inCurlyBrackets(this string bunu) => OrtElz.inCurlyBrackets(bunu);
    public static string inStars(this string bunu) => UtilsTorrizo.ExtensionsWrapIn.inStars(bunu);
    public static string sayi0padded(this int sayi) => OrtElz.sayi0padded(sayi);
    public static string sayi0padded(this long sayi) => OrtElz.sayi0padded(sayi);
    /// <summary>
    /// Being an extension, this can be called on a null reference without a NullReferenceException
    /// at the call site.
    /// </summary>
    public static string SafeString(this object girdi) => Uzantilar_String.SafeString(girdi);
    public static bool isBosh(this string girdi, bool doMakeSafeStringFirst = true) => Uzantilar_String.isBosh(girdi, doMakeSafeStringFirst);
    public static bool notBosh(this object girdi) => Uzantilar_String.notBosh(girdi);
    public static bool isNotBoshOrMinus(this object girdi) => Uzantilar_String.isNotBoshOrMinus(girdi);
    public static bool isVarElemanBunda<T>(this IEnumerable<T> bunda) => Uzantilar_String.isVarElemanBunda<T>(bunda);
    public static bool isYokElemanBunda<T>(this IEnumerable<T> bunda) => Uzantilar_String.isYokElemanBunda<T>(bunda);
    public static TValue YoksaEkle<TKey, TValue>(this Dictionary<TKey, TValue> buna, TKey anahtar, TValue deger) => Uzantilar_String.YoksaEkle<TKey, TValue>(buna, anahtar, deger);
    public static TValue YoksaEkle<TKey, TValue>(this Dictionary<TKey, TValue> buna, TKey anahtar) => Uzantilar_String.YoksaEkle<TKey, TValue>(buna, anahtar);
    public static List<T> bundaOlmayanlariEkle<T>(this List<T> buna, IEnumerable<T> bunlardan) => Uzantilar_String.bundaOlmayanlariEkle<T>(buna, bunlardan);
    public static List<T> fnTekObjeListeHalinde<T>(this T bundan) => Uzantilar_String.fnTekObjeListeHalinde<T>(bundan);
    public static string PathCombine(this string basePath, params string[] digerParcalar) => Uzantilar_String.PathCombine(basePath, digerParcalar);
    public static string BirlestirToString<T>(this IEnumerable<T> bunlari, string ayirici = null) => Uzantilar_String.BirlestirToString<T>(bunlari, ayirici);
    public static string tryGetAt(this IList<string> liste, int atPositionOneBased) => Uzantilar_String.tryGetAt(liste, atPositionOneBased);
    public static string fnSha256Hash(this string girdi) => Uzantilar_String.fnSha256Hash(girdi);
    public static string fromUtf8Bytes(this byte[] dizi) => Uzantilar_String.fromUtf8Bytes(dizi);
    public static List<string> ParcalayarakVer(this string girdi, char ayirici = ';') => Uzantilar_String.ParcalayarakVer(girdi, ayirici);
    public static string fnRepeat(this string bunu, int count) => UzantilarOrtak.fnRepeat(bunu, count);
    public static decimal fnPercent_Add(this decimal girdi, decimal yuzde, int roundToDecimals = 4) => UzantilarOrtak.fnPercent_Add(girdi, yuzde, roundToDecimals);
    public static decimal fnPercent_Subtract(this decimal girdi, decimal yuzde, int roundToDecimals = 4) => UzantilarOrtak.fnPercent_Subtract(girdi, yuzde, roundToDecimals);
    public static decimal fnPercent_Calculate(this decimal girdi, decimal yuzde, int roundToDecimals = 4) => UzantilarOrtak.fnPercent_Calculate(girdi, yuzde, roundToDecimals);
    public static TValue fnGetVal<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, TKey anahtar, TValue degerAna = default) => UzantilarOrtak.fnGetVal<TKey, TValue>(dicBu, anahtar, degerAna);
    public static Dictionary<TKey, TValue> fnRemove<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, Func<KeyValuePair<TKey, TValue>, bool> kosul) => UzantilarOrtak.fnRemove<TKey, TValue>(dicBu, kosul);
    public static List<T>[] DoPartition<T>(this IEnumerable<T> kaynak, int size = 300) => UzantilarOrtak.DoPartition<T>(kaynak, size);
    public static bool IsLast<T>(this IEnumerable<T> items, T item) where T : class => UzantilarOrtak.IsLast<T>(items, item);
    public static T fnConvertTo<T>(this object bunu) where T : class => UzantilarOrtak.fnConvertTo<T>(bunu);
    public static string fnGetFromBeginning(this string girdi, int letterCount) => UzantilarOrtak.fnGetFromBeginning(girdi, letterCount);
    public static string toReadableMBsize(this long numberOfBytes) => UzantilarOrtak.toReadableMBsize(numberOfBytes);
    public static string BytesToBase58(this byte[] dizi) => UzantilarOrtak.BytesToBase58(dizi);
    public static string MiktariFormatla(this decimal miktar) => UzantilarOrtak.MiktariFormatla(miktar);
    public static string fnToInvariantSinDiacritics(this string girdi) => UzantilarOrtak.fnToInvariantSinDiacritics(girdi);
    public static (bool, string) fnBarkodWithChecksum_EAN_8_13(this string barkodWithoutChecksum) => UzantilarOrtak.fnBarkodWithChecksum_EAN_8_13(barkodWithoutChecksum);
    public static (decimal, decimal) ver_TamCarpani_ve_ModuladanKalintiyi(this decimal girdi, decimal divider) => UzantilarOrtak.ver_TamCarpani_ve_ModuladanKalintiyi(girdi, divider);
    public static decimal toDovuzAna(this decimal miktarEkWalyuta, decimal conversionRateFromEkWalyutaToAnaWalyuta) => UzantilarOrtak.toDovuzAna(miktarEkWalyuta, conversionRateFromEkWalyutaToAnaWalyuta);
    public static bool isMaxOrMinDateTime(this DateTime tarih) => UzantilarOrtak.isMaxOrMinDateTime(tarih);
    /// <summary>
    /// Only the clock time is compared and the offset plays no part. A DateTimeOffset whose clock
    /// time is DateTime.MinValue or MaxValue matches whatever its offset.
    /// </summary>
    public static bool isMaxOrMinDateTime(this DateTimeOffset tarih) => UzantilarOrtak.isMaxOrMinDateTime(tarih.DateTime);
    /// <summary>The date as the ISO day ("2026-05-20") that the arbitrary properties hold.</summary>
    public static string seriToZalsafenDate(this DateTime tarih) => tarih.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
    public static DateTime toTarihBas(this DateTime tarih) => UzantilarOrtak.toTarihBas(tarih);
    public static DateTime toTarihSon(this DateTime tarih) => UzantilarOrtak.toTarihSon(tarih);
    /// <summary>The quarter of the year the date falls in, 1 to 4.</summary>
    public static int getQuarterNumber(this DateTime tarih) => (tarih.Month - 1) / 3 + 1;
    /// <summary>The week of its month the date falls in, from 1; weeks begin on Monday.</summary>
    public static int getWeekNumberOfMonth(this DateTime tarih) => (tarih.Day - 1 + ((int)new DateTime(tarih.Year, tarih.Month, 1).DayOfWeek + 6) % 7) / 7 + 1;
    public static bool fnIsIPv4address(this string girdi) => UzantilarOrtak.fnIsIPv4address(girdi);
    public static bool VarmiIcinde(this string bunda, string aranan, bool iArkadanBakma = false) => UzantilarOrtak.VarmiIcinde(bunda, aranan, iArkadanBakma);
    public static List<byte> CevirOPOS_Bytelara(this string komut) => UzantilarOrtak.CevirOPOS_Bytelara(komut);
    public static string CevirOPOS_Stringa(this string komut) => UzantilarOrtak.CevirOPOS_Stringa(komut);
}
