/*
 * String decoration helpers. They wrap a value in spaces, brackets, braces, angle brackets or
 * stars, append values through the Anx overloads, and format or split text. Every helper builds a
 * new string and leaves its input unchanged.
 */
using System;

namespace UtilsTorrizo;

public static class ExtensionsWrapIn
{
    public static string inSpace(this string bunu)
    {
        return " " + bunu + " ";
    }

    public static string inBrackets(this string bunu)
    {
        return "(" + bunu + ")";
    }
    /// <summary>
    /// Numbers are converted with ToString and then wrapped, so 42 gives "(42)".
    /// </summary>
    public static string inBrackets(this long bunu)
    {
        return inBrackets(bunu.ToString());
    }
    public static string inBrackets(this int bunu)
    {
        return inBrackets(bunu.ToString());
    }

    public static string inSqBrackets(this string bunu)
    {
        return "[" + bunu + "]";
    }

    public static string inCurlyBrackets(this string bunu)
    {
        return "{" + bunu + "}";
    }

    public static string inAngleBrackets(this string bunu)
    {
        return "<" + bunu + ">";
    }
    public static string inStars(this string bunu)
    {
        return "*" + bunu + "*";
    }

    /// <summary>
    /// Fills placeholder {0} with arg. Any other placeholder index makes string.Format throw
    /// FormatException.
    /// </summary>
    public static string doFormat(this string yaziBu, object arg)
    {
        return string.Format(yaziBu, arg);
    }


    public static string Anx(this string buna, string bunu)
    {
        return buna + bunu;
    }

    public static string Anx(this string buna, int bunu)
    {
        return buna + bunu.ToString();
    }

    public static string Anx(this string buna, long bunu)
    {
        return buna + bunu.ToString();
    }

    /// <summary>
    /// ToString uses the current culture, so the decimal separator and the date layout in the
    /// DateTime overloads depend on the machine's settings.
    /// </summary>
    public static string Anx(this string buna, double bunu)
    {
        return buna + bunu.ToString();
    }

    public static string Anx(this string buna, DateTime bunu)
    {
        return buna + bunu.ToString();
    }

    public static string Anx(this string buna, DateTimeOffset bunu)
    {
        return buna + bunu.ToString();
    }

    /// <summary>
    /// Appends " : " by default, or a bare ":" when colonIsSpaceWrapped is false.
    /// </summary>
    public static string Anx_CLN(this string buna, bool colonIsSpaceWrapped = true)
    {
        if (colonIsSpaceWrapped)
        {
            return buna.Anx(" : ");
        }

        return buna.Anx(":");
    }

    public static string Anx_NL(this string buna)
    {
        return buna.Anx("\n");
    }

    public static string Anx_SPC(this string buna)
    {
        return buna.Anx(" ");
    }

    /// <summary>
    /// Every single space becomes a newline, so two spaces in a row produce an empty line.
    /// </summary>
    public static string toSeparateRows(this string bunu)
    {
        return bunu.Replace(" ", "\n");
    }
}
