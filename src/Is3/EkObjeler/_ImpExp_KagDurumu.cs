/*
 * Carries a book name and balance for JSON import/export. IdDefterin has no JsonProperty, so under
 * opt-in serialization it stays out of the JSON and starts at the no-id default.
 */
using Obnero.Ortak;

namespace Is3.EkObjeler
{
    [Newtonsoft.Json.JsonObject(MemberSerialization = Newtonsoft.Json.MemberSerialization.OptIn)]
    public class _ImpExp_KagDurumu
    {
        [Newtonsoft.Json.JsonProperty]
        public string Book { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public decimal Balance { get; set; }

        public string IdDefterin { get; set; }

        public _ImpExp_KagDurumu()
        {
            Book = OrtElz.BOSH;
            Balance = decimal.Zero;
            IdDefterin = OrtElz.CouchNoId;
        }
    }
}
