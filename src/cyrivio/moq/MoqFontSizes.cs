/*
 * Supplies fixed default font sizes for I_FontSizes, used by DlgUtils.Fonts until the host
 * replaces it. The Large sizes are offsets from FontSize_Heading0, and Small10 is an offset from
 * normal text.
 */
using AvaCommon;
using static System.Net.Mime.MediaTypeNames;

namespace cyrivio.moq
{
    public class MoqFontSizes : I_FontSizes
    {
        public double FontSize_Heading0 => 28;
        public double FontSize_Heading1 => 24;
        public double FontSize_Heading2 => 18;
        public double FontSize_Heading3 => 16;
        public double FontSize_Heading4 => 14;
        public double FontSize_NormalText => 12;
        /// <summary>
        /// With Heading0 at 28 these give 30, 32, 36, 40 and 48; Small10 gives 12 - 2 = 10.
        /// </summary>
        public double FontSize_Large30 => FontSize_Heading0 + 2;
        public double FontSize_Large32 => FontSize_Heading0 + 4;
        public double FontSize_Large36 => FontSize_Heading0 + 8;
        public double FontSize_Large40 => FontSize_Heading0 + 12;
        public double FontSize_Large48 => FontSize_Heading0 + 20;
        public double FontSize_Small10 => FontSize_NormalText - 2;

        public double FontSize_MenuFontIcon_Large => 30;
        public double FontSize_MenuFontIcon_Large2 => 20;
        public double FontSize_MenuFontIcon_Small => 18;
    }
}
