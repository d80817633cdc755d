/*
 * Writes console messages through OrtElz.fnYazConsola, by default prefixed with the seconds
 * elapsed on a stopwatch that starts when the class is first used.
 */
using Obnero.Ortak;
using System;
using System.Diagnostics;

namespace Is3.Islemler
{
    public static class SwHelper
    {
        public static void toConsole(string msj, bool doAddTimeStamp = true)
        {
            if (doAddTimeStamp)
                OrtElz.fnYazConsola("{0} saniyede: {1}", Math.Round(sw.Elapsed.TotalSeconds, 2).ToString().PadRight(8, ' '), msj);

            else
                OrtElz.fnYazConsola(msj);
        }

        public static Stopwatch sw { get; private set; } = new Stopwatch();


        /// <summary>
        /// Runs after the property initializer, replacing that Stopwatch with a started one, so
        /// elapsed time counts from the first touch of SwHelper.
        /// </summary>
        static SwHelper()
        {
            sw = new Stopwatch();

            sw.Start();

        }

    }

}
