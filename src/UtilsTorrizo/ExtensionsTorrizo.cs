/*
 * Extension helpers for strings, collections, dictionaries, decimals, byte arrays and hashing.
 * SafeString is the base for most string handling: the emptiness checks, splitting, tokenizing and
 * unique-sorting all trim through it and compare against Symb.BOSH. The SHA-256 and MD5 string
 * helpers share fnConvertByteArrayToHexString. FormatlaGenel feeds MiktariFormatla,
 * fnPercent_Calculate is used by fnPercent_Add and fnPercent_Subtract, and the barcode checksum
 * relies on IsNumericOnlySequence. The only static member is the source-generated digit regex.
 */
using System.Text;
using System.Text.Json.Nodes;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using static UtilsTorrizo.ConstantsTorrizo;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.IO;
using Klinkby.Checkum;

namespace UtilsTorrizo;

public static partial class ExtensionsTorrizo
{
    /// <summary>
    /// Works on the non-generic ICollection, so arrays and non-generic collections qualify. Null
    /// and a Count of zero both count as having no elements.
    /// </summary>
    public static bool hasElements(this ICollection bunda)
    {
        if (bunda == null || bunda.Count == 0)
        {
            return false;
        }
        return true;
    }
    public static bool hasNoElements(this ICollection bunda)
    {
        return !bunda.hasElements();
    }
    /// <summary>
    /// Each candidate is checked against the list as it grows, so duplicates inside fromThis are
    /// added only once. For example, [1] plus [2,2,1] gives [1,2]. The same list is returned for
    /// chaining, and each lookup is a linear Contains.
    /// </summary>
    public static List<T> ifNotInThisAdd<T>(this List<T> buna, IEnumerable<T> fromThis)
    {
        foreach (var bir in fromThis)
        {
            if (!buna.Contains(bir))
            {
                buna.Add(bir);
            }
        }
        return buna;
    }

    /// <summary>
    /// Null counts as empty. Any() may start enumerating a lazy sequence.
    /// </summary>
    public static bool isVarElemanBunda<T>(this IEnumerable<T> bunda)
    {
        if (bunda == null || bunda.Any() == false)
        {
            return false;
        }
        return true;
    }
    public static bool isYokElemanBunda<T>(this IEnumerable<T> bunda)
    {
        return !bunda.isVarElemanBunda();
    }

    /// <summary>
    /// Returns false for a null or empty list before Contains is reached.
    /// </summary>
    public static bool fnHasHint(this List<string> bunda, string hint)
    {
        return bunda.isVarElemanBunda() && bunda.Contains(hint);
    }
    public static bool fnHasHint(this ObservableCollection<string> bunda, string hint)
    {
        return bunda.isVarElemanBunda() && bunda.Contains(hint);
    }
    /// <summary>
    /// A null list is silently ignored, and a hint that is already present is not added twice.
    /// </summary>
    public static void fnAddHint(this List<string> hints, string hint)
    {
        if (hints != null && !hints.Contains(hint))
        {
            hints.Add(hint);
        }
    }

    /// <summary>
    /// Places outside 0..10 return the value unrounded. Math.Round uses its default midpoint rule,
    /// which rounds halves to even.
    /// </summary>
    public static double fnRoundTo(this double bunu, int decimalPlaces = 2)
    {
        if (decimalPlaces < 0 || decimalPlaces > 10)
        {
            return bunu;
        }
        return Math.Round(bunu, decimalPlaces);
    }




    #region StringHandling

    /// <summary>
    /// Null, DBNull.Value and an empty ToString result all give Symb.BOSH. Any other value is
    /// returned trimmed.
    /// </summary>
    public static string SafeString(this object? girdi)
    {
        string yaziNew = Symb.BOSH;

        if (girdi != null)
        {
            if (girdi != DBNull.Value)
            {
                if (string.IsNullOrEmpty(girdi.ToString()) == false)
                {
                    yaziNew = girdi.ToString().Trim();
                }
            }
        }

        return yaziNew;
    }

    /// <summary>
    /// For a JSON string value, JsonNode.ToString gives the bare text without quotes. Objects and
    /// arrays give their JSON text. The result is then trimmed.
    /// </summary>
    public static string SafeString(this JsonNode? girdi)
    {
        string yaziNew = Symb.BOSH;

        if (girdi != null)
        {
            string girdi_String = girdi.ToString();
            if (string.IsNullOrEmpty(girdi_String) == false)
            {
                yaziNew = girdi_String.Trim();
            }
        }

        return yaziNew;
    }

    /// <summary>
    /// By default the input first passes through SafeString, so null counts as empty. With false,
    /// the raw string is compared with Symb.BOSH as it stands.
    /// </summary>
    public static bool isBosh(this string girdi, bool doMakeSafeStringFirst = true)
    {
        if (doMakeSafeStringFirst)
        {
            girdi = girdi.SafeString();
        }

        if (girdi == Symb.BOSH)
        {
            return true;
        }
        return false;
    }

    public static bool notBosh(this object girdi)
    {
        return !girdi.SafeString().isBosh();
    }

    /// <summary>
    /// After trimming, a lone hyphen also counts as empty, so " - " gives true.
    /// </summary>
    public static bool isBoshOrMinus(this object? girdi)
    {
        string cheknexk = girdi.SafeString();
        if (cheknexk == Symb.BOSH || cheknexk == "-")
        {
            return true;
        }
        return false;
    }

    public static bool isNotBoshOrMinus(this object? girdi)
    {
        return !girdi.isBoshOrMinus();
    }


    #endregion








    #region IList
    /// <summary>
    /// Get item from a list and return as string. Access by human ordinal number i.e. [1,2,3,.......]. Don't get confused with the indexes of a [c# list] which are = [0,1,2,.......]
    /// </summary>
    public static string tryGetAt(this IList<string> liste, int atPositionOneBased)
    {
        // Positions are 1-based. For ["a","b"], position 2 gives "b", and position 3 exceeds Count
        // and gives Symb.BOSH.
        if (liste.isYokElemanBunda() || liste.Count < atPositionOneBased)
        {
            return Symb.BOSH;
        }
        else
        {
            return liste[atPositionOneBased - 1];
        }
    }

    /// <summary>
    /// Set an item in a list. Access by human ordinal number i.e. [1,2,3,.......]. Don't get confused with the indexes of a [c# list] which are = [0,1,2,.......]
    /// </summary>
    public static void trySetAt(this IList<string> liste, int atPosition, string value)
    {
        // A null list is rejected before padding. The list grows with Symb.BOSH entries until it
        // reaches the position, so setting position 4 on a one-item list adds three entries and
        // then overwrites the fourth.
        if (liste == null)
        {
            throw new NullReferenceException();
        }

        while (liste.Count < atPosition)
        {
            liste.Add(Symb.BOSH);
        }

        liste[atPosition - 1] = value;
    }

    /// <summary>
    /// Truncation happens only when the input is longer than uzunluk, and the ellipsis is added
    /// after the cut. So "abcdefghij" with 5 and true gives "abcde...", which is eight characters.
    /// </summary>
    public static string ilkBuncaKarakter(this string girdi, int uzunluk = 15, bool addTrailing3nokta = false)
    {
        string girdiNew = girdi.SafeString();

        if (girdiNew.Length > uzunluk)
        {
            girdiNew = girdiNew.Substring(0, uzunluk);

            if (addTrailing3nokta)
            {
                girdiNew += "...";
            }
        }

        return girdiNew;
    }
    #endregion







    #region Cevrimler

    /// <summary>
    /// A null value gives true. Otherwise the stored value is returned.
    /// </summary>
    public static bool trueIfNull(this bool? girdi)
    {
        // because do not use: bool? niceSayi = value.GetValueOrDefault();
        // as it has effect: GetValueOrDefault()  returns FALSE which we do not always want.

        if (girdi == null)
            return true;

        return (bool)girdi;
    }
    /// <summary>
    /// Null gives default(T). Any other value is cast directly, so a boxed value of a different
    /// type throws InvalidCastException; unboxing an int as long is one such case.
    /// </summary>
    public static T GetValueOrDefault<T>(this object value)
    {
        if (value == null) return default;
        return (T)value;
    }


    #endregion



    #region ListOfString

    /// <summary>
    /// Each piece is trimmed, and pieces that come out as Symb.BOSH are dropped. For example, "a;
    /// b;;c" gives ["a","b","c"].
    /// </summary>
    public static List<string> ParcalayarakVer(this string girdi, char ayirici = ';')
    {
        return girdi.SafeString().Split(ayirici)
            .Select(bir => bir.SafeString())
            .Where(bir => bir != Symb.BOSH).ToList<string>();
    }

    /// <summary>
    /// The string is encoded as UTF-8 before hashing, so the result is always 32 bytes.
    /// </summary>
    public static byte[] fnSha256Hash_Bytes(this string girdi)
    {
        SHA256 sha256 = SHA256.Create();
        byte[] sourceBytes = Encoding.UTF8.GetBytes(girdi);
        return sha256.ComputeHash(sourceBytes);
    }


    /// <summary>
    /// Produces 64 lowercase hexadecimal characters.
    /// </summary>
    public static string fnSha256Hash(this string girdi)
    {
        var hash = girdi.fnSha256Hash_Bytes();
        return hash.fnConvertByteArrayToHexString();
    }


    /// <summary>
    /// Hashes raw bytes directly and disposes the hasher through using.
    /// </summary>
    public static byte[] fnSha256Hash(this byte[] input)
    {
        using (SHA256 sha256 = SHA256.Create())
        {
            return sha256.ComputeHash(input);
        }
    }

    #endregion


    #region Dictionary Ensure


    /// <summary>
    /// An existing key keeps its value and deger is ignored. The returned value is always the one
    /// stored under the key.
    /// </summary>
    public static TValue YoksaEkle<TKey, TValue>(this Dictionary<TKey, TValue> buna, TKey anahtar, TValue deger)
    {
        if (buna.ContainsKey(anahtar) == false)
        {
            buna.Add(anahtar, deger);
        }

        return buna[anahtar];
    }

    /// <summary>
    /// A missing key leaves the dictionary unchanged. The same dictionary is returned for chaining.
    /// </summary>
    public static Dictionary<TKey, TValue> AyirVarsa<TKey, TValue>(this Dictionary<TKey, TValue> bundan, TKey anahtar)
    {
        if (bundan.ContainsKey(anahtar))
        {
            bundan.Remove(anahtar);
        }

        return bundan;
    }

    /// <summary>
    /// List.Remove drops only the first matching occurrence.
    /// </summary>
    public static List<T> AyirVarsa<T>(this List<T> bunda, T bunu)
    {
        if (bunda.Contains(bunu))
        {
            bunda.Remove(bunu);
        }
        return bunda;
    }


    /// <summary>
    /// Reference types get a new instance from Activator.CreateInstance, which needs a public
    /// parameterless constructor. Value types get default. An existing entry is returned untouched.
    /// </summary>
    public static TValue YoksaEkle<TKey, TValue>(this Dictionary<TKey, TValue> buna, TKey anahtar)
    {
        if (buna.ContainsKey(anahtar) == false)
        {
            if (typeof(TValue).IsClass)
            {
                buna.Add(anahtar, Activator.CreateInstance<TValue>());
            }
            else
            {
                buna.Add(anahtar, default);
            }
        }

        return buna[anahtar];
    }

    #endregion




    /// <summary>
    /// Wraps a single value in a new one-element list.
    /// </summary>
    public static List<T> fnTekObjeListeHalinde<T>(this T bundan)
    {
        return new List<T>() { bundan };
    }


    /// <summary>
    /// Returns the same builder so calls can be chained.
    /// </summary>
    public static StringBuilder EkleYazi(this StringBuilder buna, object yazi)
    {
        buna.Append(yazi);
        return buna;
    }
    public static StringBuilder BoshSatirEkle(this StringBuilder buna)
    {
        buna.AppendLine();
        return buna;
    }

    /// <summary>
    /// A null onEk becomes a single space. An empty or null bunu leaves buna unchanged, so "Ali"
    /// with "Veli" gives "Ali Veli".
    /// </summary>
    public static string EkleBunaBoshDegilse(this string buna, string bunu, string onEk = null)
    {
        if (onEk is null)
        {
            onEk = " ";
        }

        if (string.IsNullOrEmpty(bunu) == false)
        {
            return buna + onEk + bunu;
        }


        return buna;
    }

    /// <summary>
    /// The default separator is a newline. A null or empty sequence gives Symb.BOSH, and each
    /// element is joined through its ToString.
    /// </summary>
    public static string BirlestirToString<T>(this IEnumerable<T> bunlari, string? ayirici = null)
    {
        if (ayirici == null)
        {
            ayirici = "\n";
        }

        if (bunlari.isYokElemanBunda() == true)
        {
            return Symb.BOSH;
        }

        return string.Join(ayirici, bunlari);
    }


    #region Tokenize


    /// <summary>
    /// Returns a List of entities by splitting and removing any empty which are: "" , NULL 
    /// </summary>
    public static List<string> fnTokenizeSearchText(this string searchText)
    {
        // Consecutive spaces create empty pieces, which ParcalayarakVer drops.
        return searchText.ParcalayarakVer(' ');
    }



    #endregion

    #region Path



    /// <summary>
    /// use order same as the order of folder tree starting from directory to file.
    /// </summary>
    public static string PathCombine(this string basePath, params string[] digerParcalar)
    {
        // basePath is put first, then the parts follow in their given order. Path.Combine discards
        // everything before any later part that is rooted.
        var yeniListeOfString = new List<string>(digerParcalar);
        yeniListeOfString.Insert(0, basePath);

        return Path.Combine(yeniListeOfString.ToArray());
    }
    #endregion


    /// <summary>
    /// The left side gets half of the missing width, rounded down, and the right side gets the
    /// rest. For "ab" with 7, (7-2)/2+2 = 4 gives "  ab", and PadRight(7) then gives "  ab   ".
    /// Strings already at or above length come back unchanged.
    /// </summary>
    public static string PadBoth(this string str, int length)
    {
        char bosluk = ' ';
        int gerçekUzunluk = (length - str.Length) / 2 + str.Length;
        return str.PadLeft(gerçekUzunluk, bosluk).PadRight(length, bosluk);
    }



    #region Percentage










    /// <summary>
    /// Decimal division, so a zero bundan throws DivideByZeroException. For example, (1,3) gives
    /// 33.333… and rounds to 33.33.
    /// </summary>
    public static decimal CalcPercentage(decimal bunu, decimal bundan, int roundTo = 2)
    {
        return Math.Round((bunu / bundan) * 100m, roundTo);
    }

    /// <summary>
    /// The long values convert implicitly to decimal before the division.
    /// </summary>
    public static decimal CalcPercentage(this (long, long) tuple, int roundTo = 2)
    {
        return CalcPercentage(tuple.Item1, tuple.Item2, roundTo);
    }

    public static decimal CalcPercentage(this (decimal, decimal) tuple, int roundTo = 2)
    {
        return CalcPercentage(tuple.Item1, tuple.Item2, roundTo);
    }

    #endregion





    /// <summary>
    /// Values are trimmed and de-duplicated, so only one Symb.BOSH can exist and a single Remove
    /// clears it. When requested, one Symb.BOSH is appended after the removal, and its final place
    /// is set by the sort.
    /// </summary>
    public static List<string> _fnMakeUniqueAndSort(this IEnumerable<string> bunu, bool doRemoveEmptyStrings = true, bool isListeBashindaBoshlukOlsun = false)
    {
        // make safe strings and unique
        var ret = bunu.Select(bir => bir.SafeString()).Distinct().ToList<string>();

        if (doRemoveEmptyStrings && ret.Contains(Symb.BOSH))
        {
            ret.Remove(Symb.BOSH);
        }

        if (isListeBashindaBoshlukOlsun)
        {
            ret.Add(Symb.BOSH);
        }

        // sort
        ret.Sort();

        return ret;
    }




    public static byte[] ToUtf8Bytes(this string input)
    {
        return Encoding.UTF8.GetBytes(input);
    }

    public static string fromUtf8Bytes(this byte[] dizi)
    {
        return Encoding.UTF8.GetString(dizi);
    }

    /// <summary>
    /// Standard Base64 with padding.
    /// </summary>
    public static string ToBase64aish(this byte[] dizi)
    {
        return Convert.ToBase64String(dizi);
    }





    #region PARTITION







    /// <param name="size">if size is too small a large umber of List will be created and if too high then some of the code bench might also crash. 300 is a good number tested to avoid System.OutOfMemoryException or other System crashes.</param>
    public static List<T>[] DoPartition<T>(this IEnumerable<T> kaynak, int size = 300)
    {
        // Count() enumerates the source once before it is copied. For example, 650 items with size
        // 300 give Math.Ceiling(2.17) = 3 partitions of 300, 300 and 50. A source of size or fewer
        // items, including an empty one, gives a single list.
        if (kaynak == null)
        {
            throw new ArgumentNullException(nameof(kaynak));
        }

        if (kaynak.Count() <= size)
        {
            return new List<T>[] { new List<T>(kaynak) };
        }

        List<T> source = new List<T>(kaynak);

        // create new paritions
        List<T>[] partitions = new List<T>[(int)Math.Ceiling(source.Count / (double)size)];

        // j is the source offset where the current partition starts. The inner loop stops early at
        // the end of the source for the last partition.
        int j = 0;
        for (var i = 0; i < partitions.Length; i++)
        {
            partitions[i] = new List<T>(size);
            for (int k = j; k < j + size; k++)
            {
                if (k >= source.Count) break;
                partitions[i].Add(source[k]);
            }
            j += size;
        }

        return partitions;

    }

    #endregion


    /// <summary>
    /// MD5 of the UTF-8 bytes as 32 lowercase hexadecimal characters.
    /// </summary>
    public static string fnMD5hash(this string girdi)
    {
        var ret = MD5.HashData(Encoding.UTF8.GetBytes(girdi));
        return ret.fnConvertByteArrayToHexString();
    }

    /// <summary>
    /// Two lowercase hexadecimal digits per byte, so {0x0A, 0xFF} gives "0aff".
    /// </summary>
    public static string fnConvertByteArrayToHexString(this byte[] girdi)
    {
        StringBuilder ret = new StringBuilder();

        for (int i = 0; i < girdi.Length; i++)
        {
            ret.Append(girdi[i].ToString("x2"));
        }

        return ret.ToString();
    }





    /// <summary>
    /// Lazy initialisation through ref. The factory runs only when the variable is null, and the
    /// caller's variable is assigned the new value.
    /// </summary>
    public static T IfNull_New<T>(ref T buna, Func<T> bundan)
    {
        if (buna == null)
        {
            buna = bundan();
        }
        return buna;
    }

    /// <summary>
    /// The new instance comes from the public parameterless constructor of T.
    /// </summary>
    public static T IfNull_New<T>(ref T bundan) where T : class
    {
        if (bundan == null)
        {
            bundan = Activator.CreateInstance<T>();
        }
        return bundan;
    }





    #region Decimal_Manip


    /// <summary>
    /// Returns yuzde percent of girdi. Exactly 100 returns the input unrounded, and any other value
    /// outside (0,100) gives zero, so 150 gives 0. Rounding applies only for 1..10 places. For
    /// example, 250 at 12.5 gives 31.25.
    /// </summary>
    public static decimal fnPercent_Calculate(this decimal girdi, decimal yuzde, int roundToDecimals = 4)
    {
        if (yuzde == 100m)
        {
            // percentage of 100% is just the number : (girdi.fnPercent_Calculate(100)) = girdi
            return girdi;
        }

        if (yuzde <= Decimal.Zero || yuzde >= 100m)
        {
            return Decimal.Zero;
        }

        decimal ret = girdi * (yuzde / 100m);

        if (roundToDecimals > 0 && roundToDecimals <= 10)
        {
            ret = Math.Round(ret, roundToDecimals);
        }

        return ret;
    }


    /// <summary>
    /// Percentages outside (0,100] return the input. The portion is computed with its own default
    /// 4-decimal rounding, and then the sum is rounded, so 200 plus 15 gives 230.
    /// </summary>
    public static decimal fnPercent_Add(this decimal girdi, decimal yuzde, int roundToDecimals = 4)
    {
        if (yuzde <= Decimal.Zero || yuzde > 100m)
        {
            return girdi;
        }

        decimal esas = girdi.fnPercent_Calculate(yuzde);
        return Math.Round((girdi + esas), roundToDecimals);
    }

    /// <summary>
    /// Mirrors fnPercent_Add: 200 minus 15 percent gives 170, and 100 percent gives 0.
    /// </summary>
    public static decimal fnPercent_Subtract(this decimal girdi, decimal yuzde, int roundToDecimals = 4)
    {
        if (yuzde <= Decimal.Zero || yuzde > 100m)
        {
            return girdi;
        }

        decimal esas = girdi.fnPercent_Calculate(yuzde);
        return Math.Round((girdi - esas), roundToDecimals);
    }



    #endregion




    /// <summary>
    /// The sequence is enumerated by Count() and again by First(). Equality uses item.Equals.
    /// </summary>
    public static bool IsFirst<T>(this IEnumerable<T> items, T item) where T : class
    {
        if (items == null || items.Count() == 0)
        {
            return false;
        }

        return item.Equals(items.First());
    }

    public static bool IsLast<T>(this IEnumerable<T> items, T item) where T : class
    {
        if (items == null || items.Count() == 0)
        {
            return false;
        }

        return item.Equals(items.Last());
    }



    #region Dictionary Remove Add Get Set



    /// <summary>
    /// removes key value pair where struck is true
    /// </summary>
    public static Dictionary<TKey, TValue> fnRemove<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, Func<KeyValuePair<TKey, TValue>, bool> fn_shert)
    {
        // The dictionary is copied to a list first, so entries can be removed while iterating
        // without breaking the enumerator. A null dictionary or null predicate returns the input
        // unchanged.
        if (dicBu != null && fn_shert != null)
        {
            dicBu.ToList().ForEach(kvp =>
            {
                if (fn_shert(kvp))
                {
                    dicBu.Remove(kvp.Key);
                }
            });
        }

        return dicBu;
    }

    /// <summary>
    /// Returns the fallback without inserting it when the key is missing.
    /// </summary>
    public static TValue fnGetVal<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, TKey anahtar, TValue degerAnahtarYoksa)
    {
        if (dicBu.ContainsKey(anahtar))
        {
            return dicBu[anahtar];
        }

        return degerAnahtarYoksa;
    }

    /// <summary>
    /// Inserts the key, or overwrites its existing value.
    /// </summary>
    public static void fnSetVal<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, TKey anahtar, TValue deger)
    {
        if (dicBu.ContainsKey(anahtar))
        {
            dicBu[anahtar] = deger;
        }
        else
        {
            dicBu.Add(anahtar, deger);
        }
    }

    /// <summary>
    /// Missing keys get a new TValue() stored under them, so the returned value is never absent
    /// from the dictionary afterwards.
    /// </summary>
    public static TValue fnGetValMandatory<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, TKey anahtar)
        where TValue : class, new()
    {
        if (dicBu.ContainsKey(anahtar) == false)
        {
            dicBu.Add(anahtar, new TValue());
        }

        return dicBu[anahtar];
    }

    #endregion






    /// <summary>
    /// "ab" with 3 gives "ababab". A count of zero gives an empty result, and a negative count
    /// makes Enumerable.Repeat throw.
    /// </summary>
    public static string fnRepeat(this string bunu, int count)
    {
        return String.Concat(Enumerable.Repeat(bunu, count));
    }





    #region ObservableCollection

    /// <summary>
    /// Items are added one at a time, so CollectionChanged is raised once per item.
    /// </summary>
    public static void fnAddList<T>(this ObservableCollection<T> bu, List<T> liste)
    {
        foreach (T bir in liste)
        {
            bu.Add(bir);
        }
    }
    public static void fnAddList<T>(this ObservableCollection<T> bu, ObservableCollection<T> liste)
    {
        foreach (T bir in liste)
        {
            bu.Add(bir);
        }
    }
    /// <summary>
    /// The as operator gives null instead of throwing when the runtime type does not match T.
    /// </summary>
    public static T fnConvertTo<T>(this object bunu) where T : class
    {
        if (bunu == null)
        {
            return default(T);
        }

        return (bunu as T);
    }


    #endregion






    #region String StartFrom Remove

    /// <summary>
    /// A non-positive count gives Symb.BOSH. Otherwise "abcdef" with 3 gives "abc", and a shorter
    /// input comes back whole.
    /// </summary>
    public static string fnGetFromBeginning(this string girdi, int letterCount)
    {
        if (letterCount <= 0)
        {
            return Symb.BOSH;
        }

        if (girdi.Length <= letterCount)
        {
            return girdi;
        }

        return girdi.Substring(0, letterCount);
    }

    /// <summary>
    /// Removes one trailing occurrence and then trims through SafeString, so "file.txt.txt" minus
    /// ".txt" gives "file.txt". EndsWith here uses the culture-sensitive string comparison.
    /// </summary>
    public static string fnRemoveFrom_End(this string girdi, string bunu)
    {
        if (bunu == Symb.BOSH)
        {
            return girdi;
        }

        if (girdi.EndsWith(bunu))
        {
            return girdi.Substring(0, girdi.Length - bunu.Length).SafeString();
        }

        return girdi;
    }

    /// <summary>
    /// Removes one leading occurrence and then trims, so "--x " minus "-" gives "-x".
    /// </summary>
    public static string fnRemoveFrom_Beginning(this string girdi, string bunu)
    {
        if (bunu == Symb.BOSH)
        {
            return girdi;
        }

        if (girdi.StartsWith(bunu))
        {
            return girdi.Substring(bunu.Length).SafeString();
        }

        return girdi;
    }


    #endregion







    #region GetNot IN




    /// <summary>
    /// The result holds the distinct items of toCompare that do not appear in kaynak, not the other
    /// way round. For example, kaynak {1,2} with toCompare {2,3,3} gives {3}.
    /// </summary>
    public static HashSet<T> fnGetNotIn<T>(this IEnumerable<T> kaynak, IEnumerable<T> toCompare)
    {
        HashSet<T> ret = new HashSet<T>(toCompare);

        foreach (var item in kaynak)
        {
            if (ret.Contains(item))
            {
                ret.Remove(item);
            }
        }
        return ret;
    }


    #endregion




    /// <summary>
    /// ByteSizeLib chooses the largest binary unit, such as KiB or MiB, in which the value is at
    /// least one whole unit.
    /// </summary>
    public static string toReadableMBsize(this long numberOfBytes)
    {
        var bytes = ByteSizeLib.ByteSize.FromBytes(numberOfBytes);
        return bytes.ToString(bytes.LargestWholeNumberBinarySymbol);
    }





    #region BlockingCollection ~ .queue()



    /// <summary>
    /// Drains items until a single TryTake waits the timeout without getting one; the default is 10
    /// ms. Items added during the drain can be included. The loop also ends when the collection is
    /// marked complete and is empty.
    /// </summary>
    public static List<T> fnToList<T>(this BlockingCollection<T> bundan, int millisecondTimeout = 00010)
    {
        List<T> simdiListe = new List<T>();

        while (true)
        {
            if (bundan.TryTake(out var bundanBir, millisecondTimeout) == false)
            {
                break;
            }

            simdiListe.Add(bundanBir);
        }

        return simdiListe;
    }


    #endregion





    #region Decimal



    /// <summary>
    /// decimalPlaces is cast to int for Math.Round, and the default is 4 places.
    /// </summary>
    public static decimal fnRoundTheNumber(this decimal miktar, long decimalPlaces = 4)
    {
        return Math.Round(miktar, (int)decimalPlaces);
    }

    public static decimal fnRoundThe_ConversionRate(this decimal miktar)
    {
        return Math.Round(miktar, 12);
    }

    /// <summary>
    /// Multiplies by -1 to flip the sign.
    /// </summary>
    public static decimal fnNegate(this decimal miktar)
    {
        return Decimal.MinusOne * miktar;
    }




    /// <summary>
    /// Absolute values are used, so the sign is dropped: -25 of 200 gives 12.5. A zero amount or
    /// zero total gives zero.
    /// </summary>
    public static decimal fnToPercentage(this decimal amount, decimal totalAmount, long decimalPlaces = 2)
    {
        if (totalAmount == Decimal.Zero || amount == Decimal.Zero)
        {
            return Decimal.Zero;
        }

        return (Math.Abs(amount) * 100m / Math.Abs(totalAmount))
            .fnRoundTheNumber(decimalPlaces);
    }

    #endregion





    #region GetNumbers_Convert_Decimal_ToReadable



    /// <summary>
    /// Convert.ToInt64 gives 0 for null and parses strings. Values it cannot convert throw.
    /// </summary>
    public static long Degeri(this object idBu)
    {
        return Convert.ToInt64(idBu);
    }




    /// <summary>
    /// Counts decimal places up to a cap of 5 by testing the remainder at each scale. For 12.305,
    /// %1 gives 0.305 (1), %0.1 gives 0.005 (2) and %0.01 gives 0.005 (3), but %0.001 gives 0, so
    /// the result is 3. Values with more than four places report 5.
    /// </summary>
    private static int _fnNoldanSonkySifrSany(decimal miktar)
    {
        int genelsifr = 0;

        miktar = Math.Abs(miktar);

        // .0 or .XA or .XAB or .XABC or .XABCD or .XABCDE
        if (miktar % Decimal.One > Decimal.Zero)
        {
            genelsifr = 1;

            if (miktar % 0.1m > Decimal.Zero)
            {
                genelsifr = 2;

                if (miktar % 0.01m > Decimal.Zero)
                {
                    genelsifr = 3;

                    if (miktar % 0.001m > Decimal.Zero)
                    {
                        genelsifr = 4;

                        if (miktar % 0.0001m > Decimal.Zero)
                        {
                            genelsifr = 5;
                        }
                    }
                }
            }
        }

        return genelsifr;
    }


    /// <summary>
    /// After rounding to 4 places, the N format uses the larger of the requested and actual decimal
    /// counts, so no significant decimals are hidden. For example, 1234.5 with 0 becomes N1. A
    /// requested count outside 0..4 falls back to N2.
    /// </summary>
    public static string FormatlaGenel(this decimal miktar, int sifirdanSonraRakamSayisi = 0)
    {
        string ret = "????";

        // Original format required : Round to maximum 4 digits allowed before "Format() during UI binding.
        miktar = miktar.fnRoundTheNumber();

        int tskacane = _fnNoldanSonkySifrSany(miktar);

        // WIll not be able to format it with more zeros after decimal point, more than what is found after decimal point in actual amount? So no.

        if (sifirdanSonraRakamSayisi >= 0 && sifirdanSonraRakamSayisi <= 4)
        {
            if (tskacane <= sifirdanSonraRakamSayisi)
            {
                ret = miktar.ToString("N" + sifirdanSonraRakamSayisi);
            }
            else
            {
                ret = miktar.ToString("N" + tskacane);
            }
        }
        else // default.
        {
            ret = miktar.ToString("N2");
        }

        return ret;
    }


    /// <summary>
    /// so will it print : 43,392.92 or 43.392,92 automatically, depending on the regional language which is set as default, on (owner's) local PC of the user.
    /// </summary>
    public static string MiktariFormatla(this decimal miktar)
    {
        // Probes the current culture by formatting 123.3 with N2. When that text has no comma, the
        // replacement is a comma; otherwise it is a dot. Every Symb.CHAR_NonBreakingSpace in the
        // formatted amount is then swapped for the chosen character.
        string miktariMax4decimalsOlucak = miktar.FormatlaGenel();

        // decimal separator could be COMMA or DOT so we have to do the (.) fix now, ONLY REPLACE the NonBreakingSpace with whatever is a dot in that particular language, for .AED (that is it supports comma as thousand seperator and hence wants (.) to be used a decimal seperator.

        char dotOrCommaNeeded = '.';

        if (123.3.ToString("N2").IndexOf(',') == -1)
        {
            dotOrCommaNeeded = ',';
        }

        return miktariMax4decimalsOlucak.Replace(Symb.CHAR_NonBreakingSpace, dotOrCommaNeeded);
    }



    #endregion





    /// <summary>
    /// get rid of unwanted stuff in texts, so that one can make use of search
    /// </summary>
    public static string fnRemoveDiacritics(this string girdi)
    {
        // FormD splits accented letters into a base letter plus combining marks. Removing the
        // marks and recomposing turns "ç" into "c". Letters that do not decompose stay as they
        // are.
        return new string(girdi.Normalize(NormalizationForm.FormD)
            .Where(ch => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(ch)
            != System.Globalization.UnicodeCategory.NonSpacingMark)
            .ToArray())
            .Normalize(NormalizationForm.FormC);
    }






    /// <summary>
    /// Returns (true, digits plus check digit) on success, or (false, message). The input is
    /// trimmed first, and the length is checked before the numeric test, so the empty-input
    /// exception in IsNumericOnlySequence cannot be reached from here.
    /// </summary>
    public static (bool, string) fnBarcodeEan8or13appendChecksum(this string barkodWithoutChecksum)
    {
        // check https://en.wikipedia.org/wiki/International_Article_Number

        string girdiNew = barkodWithoutChecksum.SafeString();

        int girdiLength = girdiNew.Length; // (without checksum) , i.e. 0-7 or 0-12 , max position of digit = 7 or 12

        if (girdiLength == 7 || girdiLength == 12)
        {
            string yaziNew = girdiNew;

            // For 12 digits, odd positions weigh 1 and even positions weigh 3. For 7 digits the
            // weights are swapped, so the digit next to the check digit always weighs 3.
            int weight13 = 3; // default weight

            int weight8 = 1;

            if (girdiLength == 12)
            {
                weight13 = 1; // default weight

                weight8 = 3;
            }

            // AT THIS POINT, barcode should contain only numbers i.e. 0-9
            if (IsNumericOnlySequence(yaziNew) == false)
            {
                return (false, "BarcodeWithoutCheksum should contain only numbers i.e. 0-9");
            }

            int sum = 0;
            for (int i = 1; i <= girdiLength; i++)
            {
                int thisDigit = int.Parse(yaziNew[i - 1].ToString()); // array index is zero based

                if (i % 2 == 0) // EVEN
                {
                    sum += thisDigit * weight8;
                }
                else      // ODD
                {
                    sum += thisDigit * weight13;
                }
            }

            // For "123456789012", the odd positions sum to 26 and the even ones to 22×3 = 66,
            // giving 92. Then 10 - 2 = 8, so the result is "1234567890128". For "1234567", 16×3 +
            // 12 = 60 gives 10, which becomes 0.
            int remainder = sum % 10;

            remainder = 10 - remainder;

            if (remainder == 10)
            {
                remainder = 0;
            }

            // so contains Checksum
            return (true, yaziNew + remainder.ToString());
        }
        else
        {
            return (false, "BarcodeWithoutCheksum length should be 7 or 12");
        }
    }





    /// <summary>
    /// Both parts take the sign of girdi, and the sign of divider is ignored. For example, -17 with
    /// 5 uses 17 % 5 = 2 and (17-2)/5 = 3, and returns (-3, -2).
    /// </summary>
    public static (decimal, decimal) fnCalcWholePartAndModulaRemainder(this decimal girdi, decimal divider)
    {
        decimal preSign = Decimal.One;

        if (girdi < Decimal.Zero)
        {
            preSign = Decimal.MinusOne;
        }

        girdi = Math.Abs(girdi);

        divider = Math.Abs(divider);

        if (divider > girdi)
        {
            return (Decimal.Zero, (girdi * preSign));
        }
        else if (divider == girdi)
        {
            return (Decimal.One * preSign, Decimal.Zero);
        }
        else
        {
            // moduler atimetik
            decimal zogunluk = girdi % divider;
            return (((girdi - zogunluk) / divider) * preSign, (zogunluk * preSign));
        }
    }








    /// <summary>
    /// Base58 encoding with the Bitcoin alphabet from SimpleBase.
    /// </summary>
    public static string BytesToBase58(this byte[] dizi)
    {
        return SimpleBase.Base58.Bitcoin.Encode(dizi);
    }





    /// <summary>
    /// BitConverter gives 4 or 8 bytes in the machine's native byte order.
    /// </summary>
    public static byte[] ToBytes(this int deger)
    {
        return BitConverter.GetBytes(deger);
    }

    public static byte[] ToBytes(this long deger)
    {
        return BitConverter.GetBytes(deger);
    }

    public static byte[] ToBytes(this ulong deger)
    {
        return BitConverter.GetBytes(deger);
    }



    /// <summary>
    /// Source-generated regex that accepts one or more ASCII digits and nothing else.
    /// </summary>
    [GeneratedRegex(@"^[0-9]+$", RegexOptions.IgnoreCase)]
    private static partial Regex NumericRegex();


    /// <summary>
    /// The input is trimmed first, so " 123 " passes. An empty value throws instead of returning
    /// false.
    /// </summary>
    public static bool IsNumericOnlySequence(this string girdi)
    {
        string val = girdi.SafeString();

        if (val == ConstantsTorrizo.Symb.BOSH)
        {
            throw new Exception("girdi IS AN EMPTY sequence");
        }

        return NumericRegex().IsMatch(val);
    }






    /// <summary>
    /// Returns whether the action ran.
    /// </summary>
    public static bool DoIfNotNull<T>(this T? deger, Action<T> aksiyon)
    {
        if (deger is not null)
        {
            aksiyon(deger);
        }

        return deger is not null;
    }

    public static bool DoIfTrue(this bool buDeger, Action aksiyon)
    {
        if (buDeger is true)
        {
            aksiyon();
        }

        return buDeger;
    }
    /// <summary>
    /// Runs the action when the value is false, and returns true exactly when it ran.
    /// </summary>
    public static bool DoIfFalse(this bool buDeger, Action aksiyon)
    {
        if (buDeger is not true)
        {
            aksiyon();
        }

        return !buDeger;
    }

    /// <summary>
    /// A null or empty sequence is a no-op. Otherwise the action runs on each element in order.
    /// </summary>
    public static void DoForEach<T>(this IEnumerable<T>? obsColl, Action<T> aksiyon)
    {
        if (obsColl.isYokElemanBunda())
        {
            return;
        }

        foreach (var bu in obsColl!)
        {
            aksiyon(bu);
        }
    }






    public static string BytesToString(this byte[] dizi
        )
    {
        // BitConverter.ToString gives uppercase hexadecimal pairs joined by hyphens, and each
        // Symb.MINUS is then replaced by Symb.BOSH. This differs from the lowercase output of
        // fnConvertByteArrayToHexString.
        return BitConverter.ToString(dizi).Replace(Symb.MINUS, Symb.BOSH);
    }




    // COMMON CODE ACROSS MANY PROJECTS


    public static byte[] fnCrc32bytes(this string str)
    {
        // The checksum goes through the ToBytes overload that matches the value's type, so the
        // bytes follow native byte order.
        return Crc32.ComputeChecksum(str).ToBytes();
    }
    public static byte[] fnCrc64bytes(this string str)
    {
        return Crc64.ComputeChecksum(str).ToBytes();
    }
    public static string fnCrc32(this string str)
    {
        // Hex text of the CRC bytes in native byte order, passed through SafeString.
        return fnCrc32bytes(str).BytesToString().SafeString();
    }
    public static string fnCrc64(this string str)
    {
        return fnCrc64bytes(str).BytesToString().SafeString();
    }







}
