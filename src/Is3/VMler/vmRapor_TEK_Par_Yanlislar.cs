/*
 * Holds a date range and a yanlisTipi code for a report, with both dates defaulting to today and
 * the code to 1.
 */
using System;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.VMler
{
    [JsonObject(MemberSerialization.OptIn)]
    public class vmRapor_TEK_Par_Yanlislar : vmRapor_Base
    {
        [JsonProperty] public DateTime TarihBas { get; set; }
        [JsonProperty] public DateTime TarihSon { get; set; }
        [JsonProperty] public Int64 yanlisTipi { get; set; }

        public vmRapor_TEK_Par_Yanlislar()
        {
            TarihBas = DateTime.Today;
            TarihSon = DateTime.Today;
            yanlisTipi = 1;
        }

        public override _IslemSonucu fnIsHesaplanabilir()
        {
            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// True only for code 1; this property is not serialized, because it lacks JsonProperty
        /// under opt-in serialization.
        /// </summary>
        public Boolean isFaturaYanlisiIsteniyor => yanlisTipi == 1;
    }
}
