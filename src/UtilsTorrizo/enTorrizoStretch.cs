/*
 * Stretch modes stored as long starting at 1, so the default zero names no member.
 */
namespace UtilsTorrizo;

public enum enTorrizoStretch : long
{
    fill = 1,
    none,
    uniform,
    uniform_to_fill
}
