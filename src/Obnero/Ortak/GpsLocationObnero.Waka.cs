using Is3.Islemler;

namespace Obnero.Ortak;

public partial class GpsLocationObnero
{
    /// <summary>The position an "I am here" event holds, as text.</summary>
    public static string ToGostermekIcin(Waka waka)
        => HelperJson.Deserialize<GpsLocationObnero>(waka?.obje_after, true)?.ToString() ?? OrtElz.BOSH;
}
