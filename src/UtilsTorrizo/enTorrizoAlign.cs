/*
 * Alignment choices stored as long, where none is zero and therefore the default value.
 */
namespace UtilsTorrizo;

public enum enTorrizoAlign : long
{
    none = 0,
    begin,
    center,
    end
}
