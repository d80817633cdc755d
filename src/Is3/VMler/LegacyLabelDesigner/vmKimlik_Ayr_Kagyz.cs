/*
 * Holds the paper and layout settings of the older label designer, with A4 portrait defaults, and
 * converts them to vmPaper. toNewFormat copies every setting, and it renames the two per-card
 * margins to the spacing between columns and between rows.
 */
using velleza;

namespace Is3.VMler.LegacyLabelDesigner
{
    public class vmKimlik_Ayr_Kagyz
    {
        public decimal mm_en { get; set; }
        public decimal mm_boy { get; set; }
        public decimal mm_margin_left { get; set; }
        public decimal mm_margin_top { get; set; }
        public decimal mm_margin_right { get; set; }
        public decimal mm_margin_bottom { get; set; }
        public decimal mm_card_margin_right { get; set; }
        public decimal mm_card_margin_bottom { get; set; }
        public bool is_landscapePrinting { get; set; }
        public bool is_rollpaper { get; set; }
        public bool is_rotateObjectsBy90Degrees { get; set; }
        public int nusgaSany { get; set; }
        public int bastanBosBirakilsinKacTanesi { get; set; }

        public vmKimlik_Ayr_Kagyz() : base()
        {
            // 210 by 297 mm is A4 portrait; the page margins and the spacing between cards start
            // at 2 mm.
            mm_boy = 297;
            mm_en = 210;

            mm_margin_left = 2;
            mm_margin_top = 2;
            mm_margin_right = 2;
            mm_margin_bottom = 2;

            mm_card_margin_right = 2;
            mm_card_margin_bottom = 2;

            is_landscapePrinting = false;
            is_rollpaper = false;
            is_rotateObjectsBy90Degrees = false;

            nusgaSany = 1;
            bastanBosBirakilsinKacTanesi = 0;
        }

        /// <summary>
        /// mm_card_margin_right becomes mm_space_between_columns and mm_card_margin_bottom becomes
        /// mm_space_between_rows; a null argument throws NullReferenceException because from is
        /// read without a check.
        /// </summary>
        public static vmPaper toNewFormat(vmKimlik_Ayr_Kagyz from) => new vmPaper
        {
            mm_en = from.mm_en,
            mm_boy = from.mm_boy,
            mm_margin_left = from.mm_margin_left,
            mm_margin_top = from.mm_margin_top,
            mm_margin_right = from.mm_margin_right,
            mm_margin_bottom = from.mm_margin_bottom,

            mm_space_between_columns = from.mm_card_margin_right,
            mm_space_between_rows = from.mm_card_margin_bottom,
            is_landscapePrinting = from.is_landscapePrinting,
            is_rollpaper = from.is_rollpaper,
            is_rotateObjectsBy90Degrees = from.is_rotateObjectsBy90Degrees,
            nusgaSany = from.nusgaSany,
            bastanBosBirakilsinKacTanesi = from.bastanBosBirakilsinKacTanesi
        };
    }
}
