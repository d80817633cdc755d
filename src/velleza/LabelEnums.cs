namespace velleza;

/// <summary>
/// Units a size is shown in. The values are stored through Degeri() and read back with
/// Enum.IsDefined on a long, so the underlying type is long.
/// </summary>
public enum enSizeUnit : long
{
   no_unit = 0,
   millimeters = 1,
   inches = 2,
   points = 3,
   centimeters = 4,
   picas = 5,
}

/// <summary>
/// Where an element takes its data from: 0 is a column of the printed row, manual is the literal
/// typed in, none is no data yet.
/// </summary>
public enum enFieldDataSource : long
{
   row = 0,
   manual = 1,
   none = 2,
}

/// <summary>
/// Where a text element's font is looked up: the system's fonts, those shipped with the designer, or
/// those uploaded with the label.
/// </summary>
public enum enFontSource : long
{
   system = 0,
   built_in = 1,
   custom_upload = 2,
}
