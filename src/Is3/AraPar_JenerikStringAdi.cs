/*
 * Search parameters with a serialized, change-notifying name that defaults to OrtElz.BOSH.
 */
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3
{

	public class AraPar_JenerikStringAdi : AraPar_Temel
	{
		[JsonProperty]
		public string Adi { get { return (_Adi); } set { _Adi = value; OnPropertyChanged("Adi"); } }
		private string _Adi = OrtElz.BOSH;

	}


}
