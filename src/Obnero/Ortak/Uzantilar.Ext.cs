using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json.Linq;
using SQLite;
using System.Text;
using System.Linq;
using UtilsTorrizo;

namespace Obnero.Ortak;

/// <summary>List, text and number helpers the business parts call; the logic is the one of UtilsTorrizo.ExtensionsTorrizo.</summary>
public static partial class UzantilarOrtak
{
    public static void fnAddHint(List<string> hints, string hint) => ExtensionsTorrizo.fnAddHint(hints, hint);
    public static bool fnHasHint(List<string> bunda, string hint) => ExtensionsTorrizo.fnHasHint(bunda, hint);
    public static Dictionary<TKey, TValue> AyirVarsa<TKey, TValue>(Dictionary<TKey, TValue> bundan, TKey anahtar) => ExtensionsTorrizo.AyirVarsa(bundan, anahtar);
    public static List<T> AyirVarsa<T>(List<T> bunda, T bunu) => ExtensionsTorrizo.AyirVarsa(bunda, bunu);
    public static void fnAddList<T>(ObservableCollection<T> bu, List<T> liste) => ExtensionsTorrizo.fnAddList(bu, liste);
    public static void fnAddList<T>(ObservableCollection<T> bu, ObservableCollection<T> liste) => ExtensionsTorrizo.fnAddList(bu, liste);
    public static TValue fnGetValMandatory<TKey, TValue>(Dictionary<TKey, TValue> dicBu, TKey anahtar) where TValue : class, new() => ExtensionsTorrizo.fnGetValMandatory(dicBu, anahtar);
    public static List<string> _fnMakeUniqueAndSort(IEnumerable<string> bunu, bool doRemoveEmptyStrings = true, bool isListeBashindaBoshlukOlsun = false) => ExtensionsTorrizo._fnMakeUniqueAndSort(bunu, doRemoveEmptyStrings, isListeBashindaBoshlukOlsun);
    public static string fnRemoveFrom_End(string girdi, string bunu) => ExtensionsTorrizo.fnRemoveFrom_End(girdi, bunu);
    public static string fnRemoveFrom_Beginning(string girdi, string bunu) => ExtensionsTorrizo.fnRemoveFrom_Beginning(girdi, bunu);
    public static string ilkBuncaKarakter(string girdi, int uzunluk = 15, bool addTrailing3nokta = false) => ExtensionsTorrizo.ilkBuncaKarakter(girdi, uzunluk, addTrailing3nokta);
    public static StringBuilder EkleYazi(StringBuilder buna, object yazi) => ExtensionsTorrizo.EkleYazi(buna, yazi);
    public static StringBuilder BoshSatirEkle(StringBuilder buna) => ExtensionsTorrizo.BoshSatirEkle(buna);
    public static string PadBoth(string str, int length) => ExtensionsTorrizo.PadBoth(str, length);
    public static HashSet<T> fnGetNotIn<T>(IEnumerable<T> kaynak, IEnumerable<T> toCompare) => ExtensionsTorrizo.fnGetNotIn(kaynak, toCompare);
    public static bool hasNoElements(ICollection bunda) => ExtensionsTorrizo.hasNoElements(bunda);

    /// <summary>Whether the value is one of those given.</summary>
    public static bool In<T>(T bu, params T[] bunlar) => bunlar != null && bunlar.Contains(bu);

    public static bool _isBosh(string girdi) => Uzantilar_String.isBosh(girdi);

    /// <summary>The amount rounded to that many decimals (half away from zero, as amounts are shown).</summary>
    public static decimal Rndp(decimal bunu, int decimalPlaces = 2) => Math.Round(bunu, decimalPlaces, MidpointRounding.AwayFromZero);

    /// <summary>The whole number as a decimal, for comparing amounts with literals (0.M(), 1.M()).</summary>
    public static decimal M(int bunu) => bunu;

    /// <summary>
    /// Whether bunda equals aranan, ignoring case and diacritics; an empty search text matches
    /// everything (a filter that was not filled in).
    /// </summary>
    public static bool VarmiIcinde_Esitmi(string bunda, string aranan)
    {
        var ara = aranan.fnToInvariantSinDiacritics();
        if (ara == string.Empty) return true;
        return bunda.fnToInvariantSinDiacritics() == ara;
    }

    /// <summary>A local (not replicated) document of the database: "_local/...".</summary>
    public static bool isLocalId(string id) => id.SafeString().StartsWith(ForCouchDb._Id_LocalDoc_Prefix, StringComparison.Ordinal);

    /// <summary>A design document of the database: "_design/...".</summary>
    public static bool isDesignId(string id) => id.SafeString().StartsWith(ForCouchDb._Id_DesignDoc_Prefix, StringComparison.Ordinal);
}

/// <summary>The JSON (Newtonsoft JObject) helpers of the stored documents.</summary>
public static partial class Uzantilar_Json
{
    /// <summary>The text parsed as one JSON object; dates stay text, as they were stored.</summary>
    public static JObject parse_to_JObject(string girdi)
    {
        // JObject.Load throws on empty text or on text that is not a JSON object.
        using var okuyucu = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(girdi.SafeString())) { DateParseHandling = Newtonsoft.Json.DateParseHandling.None };
        return JObject.Load(okuyucu);
    }

    /// <summary>
    /// A null document has no fields.
    /// </summary>
    public static bool isVarField(JObject bunda, string fieldBu) => bunda != null && bunda.ContainsKey(fieldBu);
    public static bool isYokField(JObject bunda, string fieldBu) => !isVarField(bunda, fieldBu);
    public static bool isVarField_id(JObject bunda) => isVarField(bunda, ForCouchDb.FLD._id);
    public static bool isVarField_rev(JObject bunda) => isVarField(bunda, ForCouchDb.FLD._rev);

    /// <summary>The fields of the document by name, as a copy: the document may be changed while it is gone through.</summary>
    public static IDictionary<string, JToken> verAsDictionary(JObject bundan) => bundan.Properties().ToDictionary(bir => bir.Name, bir => bir.Value);

    /// <summary>Takes the field out of the document when it has it; the same document is given back.</summary>
    public static JObject AyirField(JObject bundan, string fieldBu)
    {
        // A null document passes through as null.
        bundan?.Remove(fieldBu);
        return bundan;
    }
    public static JObject AyirField_rev(JObject bundan) => AyirField(bundan, ForCouchDb.FLD._rev);
    public static JObject AyirField_revisions(JObject bundan) => AyirField(bundan, ForCouchDb.FLD._revisions);
}

public static partial class Uzantilar
{
    /// <summary>
    /// Extension-method forms of UzantilarOrtak, with the same behavior.
    /// </summary>
    public static void fnAddHint(this List<string> hints, string hint) => UzantilarOrtak.fnAddHint(hints, hint);
    public static bool fnHasHint(this List<string> bunda, string hint) => UzantilarOrtak.fnHasHint(bunda, hint);
    public static Dictionary<TKey, TValue> AyirVarsa<TKey, TValue>(this Dictionary<TKey, TValue> bundan, TKey anahtar) => UzantilarOrtak.AyirVarsa(bundan, anahtar);
    public static List<T> AyirVarsa<T>(this List<T> bunda, T bunu) => UzantilarOrtak.AyirVarsa(bunda, bunu);
    public static void fnAddList<T>(this ObservableCollection<T> bu, List<T> liste) => UzantilarOrtak.fnAddList(bu, liste);
    public static void fnAddList<T>(this ObservableCollection<T> bu, ObservableCollection<T> liste) => UzantilarOrtak.fnAddList(bu, liste);
    public static TValue fnGetValMandatory<TKey, TValue>(this Dictionary<TKey, TValue> dicBu, TKey anahtar) where TValue : class, new() => UzantilarOrtak.fnGetValMandatory(dicBu, anahtar);
    public static List<string> _fnMakeUniqueAndSort(this IEnumerable<string> bunu, bool doRemoveEmptyStrings = true, bool isListeBashindaBoshlukOlsun = false) => UzantilarOrtak._fnMakeUniqueAndSort(bunu, doRemoveEmptyStrings, isListeBashindaBoshlukOlsun);
    public static string fnRemoveFrom_End(this string girdi, string bunu) => UzantilarOrtak.fnRemoveFrom_End(girdi, bunu);
    public static string fnRemoveFrom_Beginning(this string girdi, string bunu) => UzantilarOrtak.fnRemoveFrom_Beginning(girdi, bunu);
    public static string ilkBuncaKarakter(this string girdi, int uzunluk = 15, bool addTrailing3nokta = false) => UzantilarOrtak.ilkBuncaKarakter(girdi, uzunluk, addTrailing3nokta);
    public static StringBuilder EkleYazi(this StringBuilder buna, object yazi) => UzantilarOrtak.EkleYazi(buna, yazi);
    public static StringBuilder BoshSatirEkle(this StringBuilder buna) => UzantilarOrtak.BoshSatirEkle(buna);
    public static string PadBoth(this string str, int length) => UzantilarOrtak.PadBoth(str, length);
    public static HashSet<T> fnGetNotIn<T>(this IEnumerable<T> kaynak, IEnumerable<T> toCompare) => UzantilarOrtak.fnGetNotIn(kaynak, toCompare);
    public static bool hasNoElements(this ICollection bunda) => UzantilarOrtak.hasNoElements(bunda);
    public static bool DoIfTrue(this bool buDeger, Action aksiyon) => OrtElz.DoIfTrue(buDeger, aksiyon);
    public static bool In<T>(this T bu, params T[] bunlar) => UzantilarOrtak.In(bu, bunlar);
    public static bool _isBosh(this string girdi) => UzantilarOrtak._isBosh(girdi);
    public static string GetIdOzel(this Avalonia.Controls.DataGridColumn obj) => Is3.Filtre.AttachedOzellikler.GetIdOzel(obj);
    public static bool GetAllowHideShow(this Avalonia.Controls.DataGridColumn obj) => Is3.Filtre.AttachedOzellikler.GetAllowHideShow(obj);
    public static bool GetIgnoreColumnWidthSerialization(this Avalonia.Controls.DataGridColumn obj) => Is3.Filtre.AttachedOzellikler.GetIgnoreColumnWidthSerialization(obj);
    public static IDictionary<string, JToken> verAsDictionary(this JObject bundan) => Uzantilar_Json.verAsDictionary(bundan);
    public static bool DoIfFalse(this bool buDeger, Action aksiyon) => OrtElz.DoIfFalse(buDeger, aksiyon);
    public static decimal Rndp(this decimal bunu, int decimalPlaces = 2) => UzantilarOrtak.Rndp(bunu, decimalPlaces);
    public static decimal M(this int bunu) => UzantilarOrtak.M(bunu);
    public static bool VarmiIcinde_Esitmi(this string bunda, string aranan) => UzantilarOrtak.VarmiIcinde_Esitmi(bunda, aranan);
    public static bool isLocalId(this string id) => UzantilarOrtak.isLocalId(id);
    public static bool isDesignId(this string id) => UzantilarOrtak.isDesignId(id);
    public static JObject parse_to_JObject(this string girdi) => Uzantilar_Json.parse_to_JObject(girdi);
    public static bool isVarField(this JObject bunda, string fieldBu) => Uzantilar_Json.isVarField(bunda, fieldBu);
    public static bool isYokField(this JObject bunda, string fieldBu) => Uzantilar_Json.isYokField(bunda, fieldBu);
    public static bool isVarField_id(this JObject bunda) => Uzantilar_Json.isVarField_id(bunda);
    public static bool isVarField_rev(this JObject bunda) => Uzantilar_Json.isVarField_rev(bunda);
    public static JObject AyirField_rev(this JObject bundan) => Uzantilar_Json.AyirField_rev(bundan);
    public static JObject AyirField_revisions(this JObject bundan) => Uzantilar_Json.AyirField_revisions(bundan);
}

/// <summary>
/// The queries the reports run with their own column list: the SQL the table query holds (its
/// filters), with the given selection instead of "*".
/// </summary>
public static class Uzantilar_Sqlite
{
    /// <summary>
    /// The lookup is cached per row type. The lock is needed because Dictionary is not safe for
    /// concurrent writes.
    /// </summary>
    static readonly Dictionary<Type, System.Reflection.MethodInfo> _generateCommands = new();

    public static SQLiteCommand GenerateCommand<T>(this TableQuery<T> srg, string selectionList)
    {
        System.Reflection.MethodInfo mi;
        lock (_generateCommands)
        {
            // A non-public method of sqlite-net's TableQuery, found by name and a single string
            // parameter. If none matches, null is cached, and the Invoke below throws a
            // NullReferenceException.
            if (!_generateCommands.TryGetValue(typeof(T), out mi))
                _generateCommands[typeof(T)] = mi = typeof(TableQuery<T>).GetMethod("GenerateCommand",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
        }
        return (SQLiteCommand)mi.Invoke(srg, new object[] { selectionList });
    }

    /// <summary>As GenerateCommand, grouped by the given columns (the group by goes before any order by / limit).</summary>
    public static SQLiteCommand GenerateCommand_GroupBy<T>(this TableQuery<T> srg, string selectionList, string groupBy)
    {
        var cmd = srg.GenerateCommand(selectionList);
        string sql = cmd.CommandText;
        // Example: "select a from T where x = ? order by a limit 10" with groupBy "a" becomes "...
        // where x = ? group by a order by a limit 10". With neither clause present, the group by
        // is appended at the end.
        int yer = sql.IndexOf(" order by ", StringComparison.OrdinalIgnoreCase);
        if (yer < 0) yer = sql.IndexOf(" limit ", StringComparison.OrdinalIgnoreCase);
        string grp = " group by " + groupBy;
        cmd.CommandText = yer < 0 ? sql + grp : sql.Insert(yer, grp);
        return cmd;
    }
}
