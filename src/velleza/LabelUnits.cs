using System;
using System.Linq;

namespace velleza
{
    /// <summary>
    /// Conversions between millimetres, points, inches and 96-per-inch screen units. The decimal
    /// overloads avoid binary rounding drift, and the overloads that take a decimals count round
    /// midpoints away from zero.
    /// </summary>
    public static class LabelUnits
    {
        /// <summary>
        /// 96/72m is evaluated in decimal because the m suffix promotes the whole expression.
        /// Integer division would give 1.
        /// </summary>
        private const decimal PtToDipFactor = 96 / 72m; // 1.33333...
        private const decimal DipToPtFactor = 72 / 96m; // 0.75
        private const decimal DipToMmFactor = 25.4m / 96.0m;
        private const decimal MmToDipFactor = 96 / 25.4m;

        // Core conversion methods (your existing functions, but public)
        public static double PtToDip(double pt) => pt * 1.3333333333333335;

        public static double DipToPt(double dip) => dip * 0.75;

        public static decimal PtToDip(decimal pt) => pt * PtToDipFactor;

        public static decimal DipToPt(decimal dip) => dip * DipToPtFactor;
        public static double dip2mm(this double dip) => dip * 0.26458333333333334;
        public static double mm2dip(this double mm) => mm * 3.7795275590551185;

        /// <summary>
        /// Multiplying before dividing keeps decimal precision. For example, 96 screen units give
        /// exactly 25.4 mm.
        /// </summary>
        public static decimal dip2mm(this decimal dip) => dip * 25.4m / 96m;
        public static decimal mm2dip(this decimal mm) => mm * 96m / 25.4m;
        public static decimal dip2mm(this decimal dip, int decimals)
        {
            return Math.Round(dip * 25.4m / 96m, decimals, MidpointRounding.AwayFromZero);
        }
        public static decimal mm2dip(this decimal mm, int decimals)
        {
            return Math.Round(mm * 96m / 25.4m, decimals, MidpointRounding.AwayFromZero);
        }
        public static double dip2mm(this double dip, int decimals)
        {
            return Math.Round(dip * 0.26458333333333334, decimals, MidpointRounding.AwayFromZero);
        }
        public static double mm2dip(this double mm, int decimals)
        {
            return Math.Round(mm * 3.7795275590551185, decimals, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// The double is converted to decimal first, so the rounding below is exact in decimal.
        /// </summary>
        public static decimal mm2unit(this double mm, enSizeUnit unit)
        {
            return mm2unit((decimal)mm, unit);
        }

        /// <summary>
        /// Inches round to 3 decimals and points to 2. For example, 10 mm gives 0.394 in and 28.35
        /// pt. An unknown unit throws an exception.
        /// </summary>
        public static decimal mm2unit(this decimal mm, enSizeUnit unit)
        {
            // inch: always 3 decimals (0.001")
            // point: always 2 decimals
            // no_unit,millimeters are internal designer coordinates so no rounding
            switch (unit)
            {
                case enSizeUnit.inches:
                    return Math.Round(mm / 25.4m, 3, MidpointRounding.AwayFromZero);
                case enSizeUnit.points:
                    return Math.Round(mm * 72m / 25.4m, 2, MidpointRounding.AwayFromZero);
                case enSizeUnit.no_unit:
                case enSizeUnit.millimeters:
                    return mm;
                default:
                    throw new ArgumentOutOfRangeException(nameof(unit), $"Unsupported unit: {unit}");
            }
        }

        /// <summary>
        /// extension method. returns conveted unmit from mm
        /// a value is specified in a given unit. to convert it to mm or microns, apply a scaling factor
        /// described by this utility.
        /// usually this is the opposite task of display text for field text boxes with the given unit for example.
        /// this method also special rounds according to unit.
        /// for example inches in won't show more than 3 decimal points
        /// </summary>
        /// <param name="mm"></param>
        /// <param name="decimals">how many digits after . to round to</param>
        /// <returns></returns>
        public static decimal mm2inch(this decimal mm, int decimals = 3)
        {
            // round off to default 3 decimals, with away from zero mid points
            var inch = mm / 25.4m;
            // Midpoints round away from zero. For example, 0.0125 in rounds to 0.013 at 3
            // decimals.
            return Math.Round(inch, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// extension method. returns conveted unmit from mm
        /// a value is specified in a given unit. to convert it to mm or microns, apply a scaling factor
        /// described by this utility.
        /// usually this is the opposite task of display text for field text boxes with the given unit for example.
        /// why round to a specific number of decimals? mostly because the underlying value can contain more significant digits than the the final display might
        /// afford. ie in inches you can have 1.000009 inches, but we want to limit this to 1.000. or lets say you have some decimal arithmetic that
        /// yields a number like 0.16 cm * (1000m/cm) * (1inch/25.4mm) = 6.29 in. this is more typical case
        /// any "round-to-nearest" rule (e.g. rounding to 2 decimal places) introduces rounding error on the order of half a unit in the last place.
        /// for example, if you round to 2 decimal places, the logical real value could be −0.005 to +0.005
        /// https://en.wikipedia.org/wiki/Scale_and_shift
        /// </summary>
        /// <param name="mm"></param>
        /// <param name="decimals">how many digits after . to round to</param>
        /// <returns></returns>
        public static decimal mm2pt(this decimal mm, int decimals = 2)
        {
            // For example, 10 mm gives 28.346..., which rounds to 28.35 pt.
            var pt = mm * 72m / 25.4m;
            return Math.Round(pt, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// convert *internal* or *canonical* rotation to *our ui editor Avalonia* rotation
        /// internally we always represent rotation internal *CANONICAL* rotation in the range (0,360) degrees
        /// however Avalonia knows rotations as signed angles. therefore when transfering
        /// to/from or between UI of Avalonia and our internal representation mostly in vmSelectableSingleItem
        /// you must call the conversion, else for example a rotation of exactly 360 (valid after some rotations)
        /// will not be detected by Avalonia.
        /// method takes into account the unknown or huge rotation angles of
        /// ±360n,
        /// ±(360n+x), or
        /// ±(360n−x)
        /// where n∈Z and x∈[0,360]
        /// here we normalize any magnitude multitude multiple kind of da rotation to its equivalent within (-90, 270] degrees.
        /// n could be an unknown large value
        /// </summary>
        /// <param name="canonicalDegrees">our internal rotation which might be negative and possibly an extremely large multiple of 360</param>
        /// <returns>Avalonia style rotation between -90 and +270</returns>
        public static decimal ToAvaloniaRotation(decimal canonicalDegrees)
        {
            // Normalize to [0, 360)
            decimal normalized = ((canonicalDegrees % 360.00m) + 360.00m) % 360.00m;
            // Convert to (-90, 270]
            return normalized <= 270.00m ? normalized : normalized - 360.00m;
        }

        /// <summary>
        /// decimal, canonical rotation (0..360)
        /// </summary>
        /// <param name="avaloniaDegrees">Avalonia decimal rotation</param>
        /// <returns>double [0,360) similar to modulos operator</returns>
        public static decimal ToCanonicalRotation(decimal avaloniaDegrees)
        {

            // Normalize to [0, 360)
            decimal normalized = avaloniaDegrees % 360.00m;
            // Decimal % keeps the sign of the dividend, so negative results are shifted into the
            // range from 0 to 360. For example, -90 becomes 270, and 720 becomes 0.
            if (normalized < 0m)
                normalized += 360.00m;
            // This maps a negative zero such as -0.00 to plain 0.00.
            return normalized == 0.00m ? 0.00m : normalized;
        }

        /// <summary>
        /// convert a transparency [0..100,(0=no transparency)] to Avalonia opacity [0..1,(1=no transparency)]
        /// </summary>
        /// <param name="transparency"></param>
        /// <returns></returns>
        public static decimal TransparencyToOpacity(decimal transparency)
        {
            // Out-of-range input is clamped before the conversion. For example, 150 becomes 100,
            // which gives opacity 0. A transparency of 25 gives 0.75.
            decimal clamped = Math.Clamp(transparency, 0m, 100m);
            return Math.Round((100m - clamped) / 100m, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// convert avalonia ui opacity value to model transparency value
        /// </summary>
        /// <param name="avaloniaOpacity">[0...1]</param>
        /// <returns>[0...100]</returns>
        public static decimal OpacityToTransparency(decimal avaloniaOpacity)
        {
            // Clamp to [0, 1] in case the input slightly exceeds due to float error
            decimal clamped = Math.Clamp(avaloniaOpacity, 0.0m, 1.0m);
            // For example, an opacity of 0.333 gives a transparency of 66.7. The result is rounded
            // to 2 decimals.
            return Math.Round((1.0m - clamped) * 100m, 2, MidpointRounding.AwayFromZero);
        }


        public static decimal fnDipToUnit(this double dip96, enSizeUnit unit)
        {
            return fnDipToUnit((decimal)dip96, unit);
        }

        /// <summary>
        /// The input is in screen units at 96 per inch. For example, 96 gives 1.000 in, 72 pt or
        /// 25.4 mm. Unlike mm2unit, millimetres are rounded here to 2 decimals.
        /// </summary>
        public static decimal fnDipToUnit(this decimal dip96, enSizeUnit unit)
        {
            switch (unit)
            {
                case enSizeUnit.inches:
                    return Math.Round(dip96 / 96m, 3, MidpointRounding.AwayFromZero);
                case enSizeUnit.points:
                    return Math.Round(dip96 * (72m / 96m), 2, MidpointRounding.AwayFromZero);
                case enSizeUnit.no_unit:
                case enSizeUnit.millimeters:
                    return dip2mm(dip96, 2);
                default:
                    throw new ArgumentOutOfRangeException(nameof(unit), $"Unsupported unit: {unit}");
            }
        }
    }
}
