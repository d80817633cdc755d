/*
 * Holds the settings for one search result column: a header text function that returns an empty
 * text unless replaced, a hyperlink flag, visibility and alignment.
 */
using System;

namespace Is3.Islemler
{
    public class SearchUiColumn
    {

        public Func<string> ColumnHeader { get; set; } = (() => UtilsTorrizo.ConstantsTorrizo.Symb.BOSH);
        
        public bool IsHyperlinkColumn { get; set; }
        public bool IsVisible { get; set; }
        public UtilsTorrizo.enTorrizoAlign Align { get; set; }
    }
}
