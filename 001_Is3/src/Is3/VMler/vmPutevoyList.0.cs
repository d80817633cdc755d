using Is3.Islemler;
using Obnero.Ortak;

namespace Is3.VMler;

/// <summary>
/// The group invoice (waybill) sheet. This piece holds what the single-invoice save reads.
/// </summary>
public partial class vmPutevoyList : vmBase
{
    /// <summary>
    /// The envelope a save sent back, when the result carries one as an object or as JSON;
    /// otherwise null.
    /// </summary>
    public static y_Zarf tryToParseFromResponse(_IslemSonucu islemSonucu)
    {
        if (islemSonucu?.Tag is y_Zarf zrf) return zrf;
        if (islemSonucu?.Tag is string json && !json.isBosh()) return HelperJson.Deserialize<y_Zarf>(json);
        return null;
    }
}
