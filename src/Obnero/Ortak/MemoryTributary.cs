using System.IO;

namespace Obnero.Ortak;

/// <summary>
/// The growable in-memory stream exports and update packages are written into (zip archives,
/// spreadsheets); it grows as it is written and gives its bytes back with ToArray.
/// </summary>
public class MemoryTributary : MemoryStream
{
}
