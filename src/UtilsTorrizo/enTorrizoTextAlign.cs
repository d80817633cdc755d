/*
 * Text alignment choices numbered from zero, so left is the default.
 */
namespace UtilsTorrizo;

public enum enTorrizoTextAlign
{
    left,
    right,
    center,
    justify
}
