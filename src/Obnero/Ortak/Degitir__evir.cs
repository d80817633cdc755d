/*
 * Groups fixed string values and a record type under enChange. AppType and Which expose constant
 * strings through get-only static properties. TranslationEntry carries a date, an integer version
 * and one list of Uclu<string, string, string> items for each of five language keys: TM, EN, RU,
 * TR and UZ.
 */
using System;
using System.Text.Json.Serialization;
using Is3.Serializers;
using Newtonsoft.Json;

namespace Obnero.Ortak
{







    public static class enChange
    {


        public static class AppType
        {
            public static string BNFX { get { return "BNFX"; } }

            public static string AISH { get { return "AISH"; } }

            public static string Common { get { return "Common"; } }

        }

        public static class Which
        {
            /// <summary>
            /// Each getter returns its literal on every call, so stored values can be matched
            /// against these properties by ordinary string comparison.
            /// </summary>
            public static string Added { get { return "Added"; } }
            public static string Modified { get { return "Modified"; } }
            public static string Fixed { get { return "Fixed"; } }
            public static string Warning { get { return "Warning"; } }
        }

        public class TranslationEntry
        {

            public DateTime tarih { get; set; }
            public int version { get; set; }

            /// <summary>
            /// All five lists start empty rather than null, so a new entry can be filled with Add
            /// calls straight away.
            /// </summary>
            public System.Collections.Generic.List<Uclu<string, string, string>> TM { get; set; } = new System.Collections.Generic.List<Uclu<string, string, string>>();
            public System.Collections.Generic.List<Uclu<string, string, string>> EN { get; set; } = new System.Collections.Generic.List<Uclu<string, string, string>>();
            public System.Collections.Generic.List<Uclu<string, string, string>> RU { get; set; } = new System.Collections.Generic.List<Uclu<string, string, string>>();
            public System.Collections.Generic.List<Uclu<string, string, string>> TR { get; set; } = new System.Collections.Generic.List<Uclu<string, string, string>>();
            public System.Collections.Generic.List<Uclu<string, string, string>> UZ { get; set; } = new System.Collections.Generic.List<Uclu<string, string, string>>();



        }




    }
}
