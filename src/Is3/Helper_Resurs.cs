/*
 * Reads embedded manifest resources into memory. fnVerResurslary collects every resource whose
 * name contains a pattern as name and byte pairs. fnYukleResimVeSesResurlaryny caches the
 * ".lib.Sesler." set in lstSesler, and fnVer_Sesi looks up one entry by name. fnVerStringResursy
 * reads one resource whose name ends with a given path as UTF-8 text. lstSesler starts null, so
 * fnVer_Sesi needs the loader to have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using LANTAFEN;
using Obnero.Ortak;

namespace Is3
{
    public static class Helper_Resurs
    {
        public static List<TekResurs> lstSesler { get; set; }



        public static MemoryStream fnVer_Sesi(string yol_sesin)
        {
            // If several entries share a name, the first one wins; a missing name gives null
            // rather than an exception.
            var a_ses = lstSesler.Where(bir => bir.Ady == yol_sesin.SafeString()).FirstOrDefault();

            if (a_ses == null)
            {
                return null;
            }
            // A new stream is made on each call so callers can read and dispose independently; it
            // wraps the cached bytes without copying them.
            return new MemoryStream(a_ses.OziResursyn);
        }

        public static void fnYukleResimVeSesResurlaryny()
        {
            lstSesler = fnVerResurslary(".lib.Sesler.");
        }



        public static string fnVerStringResursy(string fullPathDosyanin)
        {
            var yer = System.Reflection.Assembly.GetExecutingAssembly();
            // This is a suffix match, so a short path can match several resources; that case
            // throws below instead of picking one.
            var strBuldugu = yer.GetManifestResourceNames().ToList().Where(bir => bir.EndsWith(fullPathDosyanin)).ToList();

            if (strBuldugu.isYokElemanBunda())
            {
                throw new Exception("Resource not found : " + fullPathDosyanin);
            }

            if (strBuldugu.Count > 1)
            {
                throw new Exception("Resource duplication : " + fullPathDosyanin);
            }


            var str = yer.GetManifestResourceStream(strBuldugu.First());


            using (var destination = new MemoryStream())
            {

                str.CopyTo(destination);
                return Encoding.UTF8.GetString(destination.ToArray());
            }


        }


        public static List<TekResurs> fnVerResurslary
            (string patternBu, Assembly fromThis = null)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            if (fromThis != null)
                asm = fromThis;
            List<TekResurs> result = new List<TekResurs>();

            foreach (var item in asm.GetManifestResourceNames()
           .Where(bir => bir.Contains(patternBu)).ToList())
            {
                var s = asm.GetManifestResourceStream(item);
                // The key is the text after the first occurrence of the pattern, e.g.
                // "Is3.lib.Sesler.click.wav" with ".lib.Sesler.": index 3 + length 12 = 15, so Ady
                // is "click.wav".
                var q = item.IndexOf(patternBu) + patternBu.Length;

                var ady = item.Substring(q);


                using (var destination = new MemoryStream())
                {
                    s.CopyTo(destination);

                    result.Add(new TekResurs() { Ady = ady, OziResursyn = destination.ToArray() });
                }
            }





            return result;
        }


        /// <summary>
        /// Holds a resource's key, taken after the pattern, and its full content as bytes.
        /// </summary>
        public class TekResurs
        {
            public byte[] OziResursyn { get; set; }
            public string Ady { get; set; }
        }


    }
}
