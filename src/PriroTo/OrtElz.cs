/*
 * Extension method that turns any object into trimmed text, returning BOSH (empty) for null,
 * DBNull or empty text; also holds shared string constants.
 */
using System;


namespace PriroTo;

internal static class OrtElz
{
    
   
   
    public static string SafeString(this object girdi)
    {

        string SqlInjection = BOSH;

        // Whitespace-only text passes this check and trims to empty; for example, " a " becomes
        // "a".
        if (girdi != null && girdi != DBNull.Value && !string.IsNullOrEmpty(girdi.ToString()))
            SqlInjection = girdi.ToString().Trim();

        return SqlInjection;


    }

    public static string BOSH { get; } = "";
    public static string MINUS { get; } = "-";
    public static string NEWLINE_DOUBLE { get; } = "\n\n";
    
   


}
