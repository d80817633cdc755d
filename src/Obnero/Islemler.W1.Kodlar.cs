/*
 * Adds Syncfusion helpers that turn one of a fixed set of color strings kept in OrtElz into a
 * Syncfusion color. They use that color to fill spreadsheet cells; fnSetCellFill calls fnCevir and
 * only sets the fill when a match is found.
 */
using Newtonsoft.Json;
using SixLabors.ImageSharp.Processing.Processors.Convolution;

using Avalonia.Controls;
using Avalonia.Threading;
using LANTAFEN;
using Avalonia.Controls.Notifications;
using Obnero.Ortak;



namespace Obnero
{
    public static class Uzantilar_Syncfusion
    {

        /// <summary>
        /// Matches by exact, case-sensitive string equality after SafeString, in the order listed.
        /// Any string that equals none of the OrtElz constants returns null.
        /// </summary>
        public static Syncfusion.Drawing.Color? fnCevir(string renk_html)
        {
            renk_html = renk_html.SafeString();

            Syncfusion.Drawing.Color? endResult = null;



            if (renk_html == OrtElz.renk_gri)
            {
                endResult = Syncfusion.Drawing.Color.Gray;
            }

            else if (renk_html == OrtElz.renk_kirmizi)
            {
                endResult = Syncfusion.Drawing.Color.Red;
            }

            else if (renk_html == OrtElz.renk_mavi)
            {
                endResult = Syncfusion.Drawing.Color.Blue;
            }

            else if (renk_html == OrtElz.renk_sari)
            {
                endResult = Syncfusion.Drawing.Color.Yellow;
            }

            else if (renk_html == OrtElz.renk_yeshil)
            {
                // The green constant maps to SpringGreen, not Color.Green.
                endResult = Syncfusion.Drawing.Color.SpringGreen;
            }

            else if (renk_html == OrtElz.renk_beyaz)
            {
                endResult = Syncfusion.Drawing.Color.White;
            }


            return endResult;
        }



        public static void fnSetCellFill(this Syncfusion.XlsIO.IRange buna, string renkhtml)
        {

            var res = fnCevir(renkhtml);

            // An unknown color leaves the cell's existing fill unchanged instead of clearing it.
            if (res.HasValue)
            {
                buna.CellStyle.Color = res.Value;
            }
        }



    }



}
