/*
 * Reads embedded manifest resources from a given assembly. One method finds exactly one resource
 * whose name ends with a path and decodes it as UTF-8 text. The other collects every resource
 * whose name contains a pattern, keeping its raw bytes and the name text after the pattern.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UtilsTorrizo;

namespace UtilsTorrizo
{
    public static class Helper_Resources
    {
        /// <summary>
        /// Holds one resource's raw bytes in OziResursyn and its trimmed name in Ady.
        /// </summary>
        public class TekResurs
        {
            public byte[] OziResursyn { get; set; }
            public string Ady { get; set; }
        }

        public static string fnVerStringResursy(string fullPathDosyanin, Assembly fromThis)
        {
            var bundanAssembly = fromThis;

            var manifestResourceNames = bundanAssembly.GetManifestResourceNames().ToList();

            // Matching is by suffix, so a short path can match several resources. Zero matches and
            // more than one match both throw.
            var simdiListeMatchingNames = manifestResourceNames
                .Where(bir => bir.EndsWith(fullPathDosyanin))
                .ToList();

            if (simdiListeMatchingNames.isYokElemanBunda())
            {
                throw new Exception("Resource not found : " + fullPathDosyanin);
            }
            else if (simdiListeMatchingNames.Count > 1)
            {
                throw new Exception("Resource duplication : " + fullPathDosyanin);
            }

            var ret = bundanAssembly.GetManifestResourceStream(simdiListeMatchingNames.First());

            using (MemoryStream ms = new MemoryStream())
            {
                // get all bytes of stream
                ret.CopyTo(ms);

                // The whole stream is buffered and then decoded as UTF-8, and a leading byte-order
                // mark is kept as a character.
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static List<TekResurs> fnVerResurslary(string patternBu
            , Assembly fromThis)
        {
            var bundanAssembly = fromThis;

            var manifestResourceNames = bundanAssembly.GetManifestResourceNames();

            var ret = new List<TekResurs>();

            // Matching is by substring, and every match becomes one entry. No match gives an empty
            // list.
            foreach (var matchingResource in manifestResourceNames.ToList().Where(bir => bir.Contains(patternBu)).ToList())
            {
                var thisStream = bundanAssembly.GetManifestResourceStream(matchingResource);

                // cut specified portion
                var cutPoint = matchingResource.IndexOf(patternBu) + patternBu.Length;

                string justFileName = matchingResource.Substring(cutPoint);

                using (MemoryStream ms = new MemoryStream())
                {
                    // get all bytes of stream
                    thisStream.CopyTo(ms);

                    ret.Add(new TekResurs()
                    {
                        Ady = justFileName,
                        OziResursyn = ms.ToArray()
                    });
                }
            }

            return ret;
        }




    }
}
