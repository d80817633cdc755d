/*
 * Appends or overwrites timestamped entries in a log file whose path defaults to the cache
 * directory; write errors are discarded, so logging never throws to callers.
 */
using System;
using System.IO;
using Is3.Dil;
using Obnero.Ortak;

namespace Is3.Islemler {
    public static class Helper_Log {
        private static string _logYolu;
        public static string logYolu {
            get {
                // The path is built on first read and kept; assigning null makes the next read
                // rebuild the default.
                if(_logYolu == null) {
                    _logYolu = Path.Combine(Yollar.CacheSqlite, OrtElz.Baska.LogFileName);
                }
                return _logYolu;
            }
            set {
                _logYolu = value;
            }
        }

        public static void _fnYazLoga(string icerik, bool append = true) {
            string tarih = DateTime.Now.ToString(klYazi.ToYazi(enYazilar.format_date_long_yyyy_MM_dd_HH_mm_ss, false));
            // Each entry combines the timestamp, a separator and the content.
            string basy = klYazi.Anx_NL(klYazi.Anx(klYazi.Anx_NL(tarih), "=============================================="));
            string yazgy = klYazi.Anx_NL(klYazi.Anx_NL(klYazi.Anx(basy, icerik)));
            try {
                // With append false the file is replaced, so earlier entries are lost.
                if(!append) {
                    File.WriteAllText(logYolu, yazgy);
                } else {
                    File.AppendAllText(logYolu, yazgy);
                }
            } catch(Exception) {
            }
        }
    }
}
