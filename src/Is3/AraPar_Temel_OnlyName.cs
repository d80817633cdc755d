/*
 * Opt-in serialized, name-only search parameters with a change-notifying Adi; they sit outside
 * AraPar_Temel and so have no gostYanl.
 */
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3 {

	[JsonObject(MemberSerialization.OptIn)]
	public class AraPar_Temel_OnlyName : _TemelObje {
		[JsonProperty]
		public string Adi { get { return (_Adi); } set { _Adi = value; OnPropertyChanged("Adi"); } }
		private string _Adi = OrtElz.BOSH;
	}
}
