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
public static class Uzantilar_String
{
    public static string SafeString(this object girdi) => ExtensionsTorrizo.SafeString(girdi);
    public static bool isBosh(this string girdi, bool doMakeSafeStringFirst = true) => ExtensionsTorrizo.isBosh(girdi, doMakeSafeStringFirst);
    public static bool notBosh(this object girdi) => ExtensionsTorrizo.notBosh(girdi);
    public static bool isNotBoshOrMinus(this object girdi) => ExtensionsTorrizo.isNotBoshOrMinus(girdi);
    public static bool isVarElemanBunda<T>(this IEnumerable<T> bunda) => ExtensionsTorrizo.isVarElemanBunda(bunda);
    public static bool isYokElemanBunda<T>(this IEnumerable<T> bunda) => ExtensionsTorrizo.isYokElemanBunda(bunda);
    public static TValue YoksaEkle<TKey, TValue>(this Dictionary<TKey, TValue> buna, TKey anahtar, TValue deger) => ExtensionsTorrizo.YoksaEkle(buna, anahtar, deger);
    public static TValue YoksaEkle<TKey, TValue>(this Dictionary<TKey, TValue> buna, TKey anahtar) => ExtensionsTorrizo.YoksaEkle(buna, anahtar);
    public static List<T> bundaOlmayanlariEkle<T>(this List<T> buna, IEnumerable<T> bunlardan) => ExtensionsTorrizo.ifNotInThisAdd(buna, bunlardan);
    public static List<T> fnTekObjeListeHalinde<T>(this T bundan) => ExtensionsTorrizo.fnTekObjeListeHalinde(bundan);
    public static string PathCombine(this string basePath, params string[] digerParcalar) => ExtensionsTorrizo.PathCombine(basePath, digerParcalar);
    public static string BirlestirToString<T>(this IEnumerable<T> bunlari, string ayirici = null) => ExtensionsTorrizo.BirlestirToString(bunlari, ayirici);
    public static string tryGetAt(this IList<string> liste, int atPositionOneBased) => ExtensionsTorrizo.tryGetAt(liste, atPositionOneBased);
    public static string fnSha256Hash(this string girdi) => ExtensionsTorrizo.fnSha256Hash(girdi);
    public static string fromUtf8Bytes(this byte[] dizi) => ExtensionsTorrizo.fromUtf8Bytes(dizi);
    public static List<string> ParcalayarakVer(this string girdi, char ayirici = ';') => ExtensionsTorrizo.ParcalayarakVer(girdi, ayirici);

    /// <summary>A .NET string is UTF-16; this gives the text its UTF-8 bytes read back one byte a char.</summary>
    public static string Utf16ToUtf8(string utf16String)
    {
        byte[] utf8Bytes = Encoding.UTF8.GetBytes(utf16String.SafeString());
        return new string(utf8Bytes.Select(b => (char)b).ToArray());
    }
}

/// <summary>
/// Number, date and list extensions shared by every part; where UtilsTorrizo has the same logic it is used.
/// </summary>
public static partial class UzantilarOrtak
{
    public static string fnRepeat(this string bunu, int count) => ExtensionsTorrizo.fnRepeat(bunu, count);
    public static decimal fnPercent_Add(this decimal girdi, decimal yuzde, int roundToDecimals = 4) => ExtensionsTorrizo.fnPercent_Add(girdi, yuzde, roundToDecimals);
    public static decimal fnPercent_Subtract(this decimal girdi, decimal yuzde, int roundToDecimals = 4) => ExtensionsTorrizo.fnPercent_Subtract(girdi, yuzde, roundToDecimals);
    public static decimal fnPercent_Calculate(this decimal girdi, decimal yuzde, int roundToDecimals = 4) => ExtensionsTorrizo.fnPercent_Calculate(girdi, yuzde, roundToDecimals);
    public static TValue fnGetVal<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, TKey anahtar, TValue degerAna = default) => ExtensionsTorrizo.fnGetVal(dicBu, anahtar, degerAna);
    public static Dictionary<TKey, TValue> fnRemove<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, Func<KeyValuePair<TKey, TValue>, bool> kosul) => ExtensionsTorrizo.fnRemove(dicBu, kosul);
    public static List<T>[] DoPartition<T>(this IEnumerable<T> kaynak, int size = 300) => ExtensionsTorrizo.DoPartition(kaynak, size);
    public static bool IsLast<T>(this IEnumerable<T> items, T item) where T : class => ExtensionsTorrizo.IsLast(items, item);
    public static T fnConvertTo<T>(this object bunu) where T : class => ExtensionsTorrizo.fnConvertTo<T>(bunu);
    public static string fnGetFromBeginning(this string girdi, int letterCount) => ExtensionsTorrizo.fnGetFromBeginning(girdi, letterCount);
    public static string toReadableMBsize(this long numberOfBytes) => ExtensionsTorrizo.toReadableMBsize(numberOfBytes);
    public static string BytesToBase58(this byte[] dizi) => ExtensionsTorrizo.BytesToBase58(dizi);
    public static string MiktariFormatla(this decimal miktar) => ExtensionsTorrizo.MiktariFormatla(miktar);
    public static string fnToInvariantSinDiacritics(this string girdi) => ExtensionsTorrizo.fnRemoveDiacritics(girdi.SafeString()).ToLowerInvariant();
    public static (bool, string) fnBarkodWithChecksum_EAN_8_13(this string barkodWithoutChecksum) => ExtensionsTorrizo.fnBarcodeEan8or13appendChecksum(barkodWithoutChecksum);
    public static (decimal, decimal) ver_TamCarpani_ve_ModuladanKalintiyi(this decimal girdi, decimal divider) => ExtensionsTorrizo.fnCalcWholePartAndModulaRemainder(girdi, divider);

    /// <summary>Multiplies by the rate; a rate of exactly one returns the amount untouched.</summary>
    public static decimal toDovuzAna(this decimal miktarEkWalyuta, decimal conversionRateFromEkWalyutaToAnaWalyuta)
    {
        if (conversionRateFromEkWalyutaToAnaWalyuta == decimal.One)
            return miktarEkWalyuta;
        return miktarEkWalyuta * conversionRateFromEkWalyutaToAnaWalyuta;
    }

    public static bool isMaxOrMinDateTime(this DateTime tarih) => tarih == DateTime.MaxValue || tarih == DateTime.MinValue;
    public static DateTime toTarihBas(this DateTime tarih) => tarih.Date;
    public static DateTime toTarihSon(this DateTime tarih) => tarih.Date.AddDays(1).AddTicks(-1);

    public static bool isDateBetween(DateTime tarih, DateTime bas, DateTime son, bool bCkinsinlar = false)
    {
        if (bCkinsinlar)
            return tarih >= bas && tarih <= son;
        return tarih > bas && tarih < son;
    }

    public static bool fnIsIPv4address(this string girdi)
    {
        var parcalar = girdi.SafeString().Split('.');
        return parcalar.Length == 4 && IPAddress.TryParse(girdi, out var ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork;
    }

    /// <summary>
    /// Whether aranan is in bunda, ignoring case and diacritics; with iArkadanBakma only a match
    /// at the beginning counts. An empty search text matches everything.
    /// </summary>
    public static bool VarmiIcinde(this string bunda, string aranan, bool iArkadanBakma = false)
    {
        var ara = aranan.fnToInvariantSinDiacritics();
        if (ara == string.Empty) return true;
        var icinde = bunda.fnToInvariantSinDiacritics();
        return iArkadanBakma ? icinde.StartsWith(ara) : icinde.Contains(ara);
    }

    /// <summary>
    /// Replaces the letters a receipt printer's code page lacks by plain Latin ones:
    /// turkmenceHarfler the Turkmen-only letters (ä ň ý ž), turkceHarfler those Turkmen shares
    /// with Turkish (ç ğ ı İ ö ş ü).
    /// </summary>
    public static string TmKarakterleriCevir(string girdi, bool turkmenceHarfler, bool turkceHarfler)
    {
        var sb = new StringBuilder(girdi.SafeString());
        if (turkmenceHarfler)
            foreach (var (harf, latin) in new[] { ("ä", "a"), ("Ä", "A"), ("ň", "n"), ("Ň", "N"), ("ý", "y"), ("Ý", "Y"), ("ž", "z"), ("Ž", "Z") })
                sb.Replace(harf, latin);
        if (turkceHarfler)
            foreach (var (harf, latin) in new[] { ("ç", "c"), ("Ç", "C"), ("ğ", "g"), ("Ğ", "G"), ("ı", "i"), ("İ", "I"), ("ö", "o"), ("Ö", "O"), ("ş", "s"), ("Ş", "S"), ("ü", "u"), ("Ü", "U") })
                sb.Replace(harf, latin);
        return sb.ToString();
    }

    /// <summary>
    /// A printer command is written as decimal byte values separated by commas or spaces (e.g.
    /// "27,112,0,25,250"); anything that is not a byte value is skipped.
    /// </summary>
    public static List<byte> CevirOPOS_Bytelara(this string komut)
    {
        var netije = new List<byte>();
        foreach (var parca in komut.SafeString().Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
            if (byte.TryParse(parca.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var b))
                netije.Add(b);
        return netije;
    }

    public static string CevirOPOS_Stringa(this string komut) => new string(CevirOPOS_Bytelara(komut).Select(b => (char)b).ToArray());
}
