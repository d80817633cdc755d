/*
 * Converts legacy text settings into a text configuration and stores it in the parent's property
 * dictionary.
 */
using Avalonia.Media;

using UtilsTorrizo;

namespace velleza;

public static class _Helper_Legacy
{
    public static void fromLegacyTextConfig(vmSingleContent parent, enTorrizoTextAlign align, string html_color, bool is_bold, bool is_strike_through, bool is_italic, bool is_underline, string font_family, int font_size)
    {
        vmConfigContent_Text c = new vmConfigContent_Text();
        // Center is the default, so any alignment other than left or right stays centered.
        c.text_align = TextAlignment.Center.Degeri();
        if (align == enTorrizoTextAlign.left) c.text_align = TextAlignment.Left.Degeri();
        else if (align == enTorrizoTextAlign.right) c.text_align = TextAlignment.Right.Degeri();
        c.ReelRenk = html_color;
        c.isKoyu = is_bold;
        c.isCizgili = is_strike_through;
        c.isItalik = is_italic;
        c.isAltCizgili = is_underline;
        c.FontAilesi = font_family;
        // The legacy size is treated as DIPs and converted to points, e.g. 16 gives 12.
        c.FontBoyutu = LabelUnits.DipToPt(1m * font_size);
        c.font_source = enFontSource.system.Degeri();

        // Only the dictionary entries persist; the config object itself is discarded.
        vmConfigContent_Text.toDictionary(c, parent.arbitrary_props);
    }
}
