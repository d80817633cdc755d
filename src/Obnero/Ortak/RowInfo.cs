/*
 * Holds a decimal sum, a numeric type, a string id and display text, each non-decimal field
 * defaulting to an OrtElz value.
 */
namespace Obnero.Ortak
{
    public class RowInfo
    {

        public decimal Sum { get; set; }

        public long Type { get; set; } = OrtElz.LongNoId;

        public string Id { get; set; } = OrtElz.BOSH;


        public string ForShowing { get; set; } = OrtElz.BOSH;

    }
}
