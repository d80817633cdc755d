/*
 * Small string helpers that the localization methods build on. Anx joins two values with
 * String.Concat, and the suffix and arrow helpers build on Anx with the separator constants from
 * OrtElz.
 */
using System;
using Obnero.Ortak;
using Is3.Dil;
using static Obnero.Ortak.OrtElz;

namespace Is3.Dil;

public static partial class klYazi
{
    public static string inBrackets(this long bunu) => bunu.ToString().inBrackets();
    public static string inBrackets(this int bunu) => bunu.ToString().inBrackets();

    #region .string extension helpers

    /// <summary>
    /// Uses the string itself as the composite format, so a {0} placeholder receives arg.
    /// </summary>
    public static string formatla(this string yaziBu, object arg)
    {
        return string.Format(yaziBu, arg);
    }

    public static string Anx(this string buna, string bunu) =>
        String.Concat(buna, bunu);

    #region Anx overloads

    /// <summary>
    /// Each overload uses the value's own ToString(), so numbers and dates take the current
    /// culture's format.
    /// </summary>
    public static string Anx(this string buna, Int32 bunu) =>
        String.Concat(buna, bunu.ToString());

    public static string Anx(this string buna, Int64 bunu) =>
        String.Concat(buna, bunu.ToString());

    public static string Anx(this string buna, Double bunu) =>
        String.Concat(buna, bunu.ToString());

    public static string Anx(this string buna, DateTime bunu) =>
        String.Concat(buna, bunu.ToString());

    public static string Anx(this string buna, DateTimeOffset bunu) =>
        string.Concat(buna, bunu.ToString());

    #endregion

    /// <summary>
    /// Adds COLON, NEWLINE or PROBEL to the end of the string, with nothing added in between.
    /// </summary>
    public static string Anx_CLN(this string buna) =>
        Anx(buna, COLON);

    public static string Anx_NL(this string buna) =>
        Anx(buna, NEWLINE);

    public static string Anx_SPC(this string buna) =>
        Anx(buna, PROBEL);

    /// <summary>
    /// string iki tarafindan strelka koyur
    /// </summary>
    public static string from_to_strelka(this string yaziBu, string buna) =>
        Anx(Anx(yaziBu, MINUS.Anx(BUYUKTUR).inProbel()), buna);

    /// <summary>
    /// Adds the colon and then a PROBEL. Compare Anx_CLN, which adds the colon only.
    /// </summary>
    public static string colonEkle(this string yaziBu) =>
        yaziBu.Anx(COLON.SafeString()).Anx(PROBEL);

    /// <summary>
    /// stringde bosluklerin oldugu yere yeni satir koyuyor
    /// </summary>
    public static string toAyriSatirlara(this string bunu) =>
        bunu.Replace(PROBEL, NEWLINE);

    #endregion
}
