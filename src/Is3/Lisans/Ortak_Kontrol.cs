/*
 * Gives the license code one place to read the prefix, suffix and delimiter strings that
 * Helper_Crypt defines for the Is3 and Obnero formats. Every member except Is3_delimiter is a
 * property that reads Helper_Crypt again on each access.
 */
using Newtonsoft.Json;
using Is3.Islemler;
using Obnero.Ortak;
using Serilog;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using static Is3.Lisans._bilgiLisans;

namespace Is3.Lisans;

public static class Ortak_Kontrol
{
    public static string Is3_ek_onceki => Is3.Islemler.Helper_Crypt.is3_prefix;
    public static string Is3_ek_sonraki => Is3.Islemler.Helper_Crypt.is3_suffix;

    public static string Obnero_ek_onceki => Is3.Islemler.Helper_Crypt.obnero_prefix;
    public static string Obnero_ek_sonraki => Is3.Islemler.Helper_Crypt.obnero_suffix;
    public static string Obnero_delimiter => Is3.Islemler.Helper_Crypt.obnero_delimiter;
    /// <summary>
    /// A static field, not a property, so it keeps the value Helper_Crypt.is3_delimiter had when
    /// this class was first initialised.
    /// </summary>
    public static string Is3_delimiter = Is3.Islemler.Helper_Crypt.is3_delimiter;
}
