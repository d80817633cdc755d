/*
 * Supplies the OR and AND operator strings, a localized label for each, and negation by swapping
 * them. Both methods treat any string other than OR as AND.
 */
namespace Is3.EkObjeler
{
    public static class _LogicalOperand
    {
        public static string OR { get; } = "||";
        public static string AND { get; } = "&&";

        public static string fnToReadableFormat(string operand)
        {
            if (operand == OR) return Dil.klYazi.ToYazi(enYazilar.logicalOperand_or);
            return Dil.klYazi.ToYazi(enYazilar.logicalOperand_and);
        }

        public static string fnNegate(string thisOperator)
        {
            if (thisOperator == OR) return AND;
            return OR;
        }
    }
}
