/*
 * Describes an extra measure in import/export JSON, where only Measure and RatioToTheMainMeasure
 * are serialized. The name passes through SafeString, and the ratio defaults to one and is stored
 * as an absolute value, so −12 becomes 12.
 */
using Obnero.Ortak;
using System;

namespace Is3.EkObjeler
{
    [Newtonsoft.Json.JsonObject(MemberSerialization = Newtonsoft.Json.MemberSerialization.OptIn)]
    public class _ImpExp_GosmacaOlceg
    {
        public _ImpExp_GosmacaOlceg()
        {
        }

        private string _Olcu = OrtElz.BOSH;
        private decimal _TemeleOrani = decimal.One;

        [Newtonsoft.Json.JsonProperty]
        public string Measure
        {
            get { return _Olcu; }
            set { _Olcu = value.SafeString(); }
        }
        [Newtonsoft.Json.JsonProperty]
        public decimal RatioToTheMainMeasure
        {
            get { return _TemeleOrani; }
            set { _TemeleOrani = Math.Abs(value); }
        }
    }
}
