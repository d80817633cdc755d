/*
 * Provides OR and AND operator strings; fnNegate returns AND for OR, and OR for anything else.
 */
namespace UtilsTorrizo.Misc;

public static class _LogicalOperand
{
    public static string OR  { get; } = "||";
    public static string AND { get; } = "&&";

    public static string fnNegate(string thisOperator)
    {
        if (thisOperator == _LogicalOperand.OR)  return _LogicalOperand.AND;
        return _LogicalOperand.OR;
    }
}
