using System;

namespace Obnero.Ortak;

/// <summary>
/// A position as the device reports it (degrees, meters, meters per second), kept with invoices
/// and "I am here" events.
/// </summary>
public partial class GpsLocationObnero
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public double? Altitude { get; set; }
    public double? Accuracy { get; set; }
    public double? Speed { get; set; }
    public double? Course { get; set; }
    public DateTimeOffset Timestamp { get; set; }

    /// <summary>The great-circle distance in meters (haversine, mean earth radius).</summary>
    public double DistanceTo_InMeters(GpsLocationObnero other)
    {
        const double R = 6371000.0;
        double rad(double d) => d * Math.PI / 180.0;
        double dLat = rad(other.Latitude - Latitude);
        double dLon = rad(other.Longitude - Longitude);
        double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                   + Math.Cos(rad(Latitude)) * Math.Cos(rad(other.Latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        return R * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
    }

    public override string ToString() => FormattableString.Invariant($"{Latitude:0.######}, {Longitude:0.######}");

    /// <summary>A point for the map's test view: sayac steps of carpanForFark degrees from a fixed base.</summary>
    public static GpsLocationObnero _verForTest(int sayac, double carpanForFark)
        => new GpsLocationObnero { Latitude = 41.2743 + sayac * carpanForFark, Longitude = 69.3626 + sayac * carpanForFark, Timestamp = DateTimeOffset.Now };
}
