using Obnero.Ortak;

namespace Is3.Kimlik
{
    /// <summary>
    /// Unit conversions for label sizes. One millimetre is 96 / 25.4 ≈ 3.78 WPF units, so a 50 mm
    /// label is about 189 units.
    /// </summary>
    public static class YrdKimlik
    {
        /// <summary>
        /// Equals to 96.0 WPF units
        /// </summary>
        public static double singleInch_in_wpfUnits { get; } = 96.0;
        /// <summary>
        /// Equals to 72.0 points
        /// </summary>
        public static double singleInch_in_points { get; } = 72.0;
        /// <summary>
        /// 25.4 mm
        /// </summary>
        public static double singleInch_in_mm { get; } = 25.4;
        /// <summary>
        /// Equals to 3.78 WPF units
        /// </summary>
        public static double singleMM_in_wpfUnits { get => singleInch_in_wpfUnits / singleInch_in_mm; }
    }
}
