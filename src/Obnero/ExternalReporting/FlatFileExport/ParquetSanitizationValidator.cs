/*
 * Checks, by reflection across every loaded assembly, that each concrete
 * ISanitizeDecimalsForParquet implementation cuts decimals down to at most 12 decimal places. Each
 * type is created, and every public readable and writable decimal or decimal? property is set to a
 * 20-place value. fnSanitizeDecimals is then called, and any property still above 12 places raises
 * InvalidOperationException naming the type and property.
 */
using System;
using System.Linq;
using System.Reflection;
using Obnero.ExternalReporting.FlatFileExport;

namespace Obnero.ExternalReporting.FlatFileExport
{
    public static class ParquetSanitizationValidator
    {
        public static void VerifySanitizationLogic()
        {
            var allExistingTypes = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(ISanitizeDecimalsForParquet).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract);

            foreach (var type in allExistingTypes)
            {
                // Create instance of entity
                var instance = (ISanitizeDecimalsForParquet)Activator.CreateInstance(type);

                // Get all decimal and nullable decimal properties
                var decimalProps = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanWrite && p.CanRead && 
                               (p.PropertyType == typeof(decimal) || p.PropertyType == typeof(decimal?)))
                    .ToList();

                // Set deliberately bad value with 20 decimal places
                decimal badValue = 0.12345678901234567890m;
                foreach (var prop in decimalProps)
                {
                    prop.SetValue(instance, badValue);
                }

                // Trigger logic
                instance.fnSanitizeDecimals();

                // Verify all decimal properties have now been sanitized to 12 decimal places or fewer
                foreach (var prop in decimalProps)
                {
                    var raw = prop.GetValue(instance);
                    // A nullable property that the sanitizer set to null passes the check.
                    if (raw == null)
                    {
                        continue;
                    }

                    var val = (decimal)raw;
                    int places = GetDecimalPlaces(val);
                    if (places > 12)
                    {
                        throw new InvalidOperationException(
                            $"PARQUET EXPORT FATAL: Entity '{type.Name}' failed sanitization on property '{prop.Name}'. " +
                            $"Expected max 12 decimal places, but found {places}. Resulting value: {val}"
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Reads the scale straight from the decimal's bits: the fourth element holds it in bits 16
        /// to 23. Trailing zeros count, so 1.50m gives 2 and the test value gives 20.
        /// </summary>
        private static int GetDecimalPlaces(decimal value)
        {
            var bits = decimal.GetBits(value);
            return (bits[3] >> 16) & 0xFF;
        }
    }
}
