/*
 * Search parameters for Walyuta that add a serialized, change-notifying Adi to AraPar_Temel's
 * gostYanl.
 */
namespace Is3 {

	public class AraPar_Walyuta : AraPar_Temel {
		[Newtonsoft.Json.JsonProperty]
		public string Adi { get { return (_Adi); } set { _Adi = value; OnPropertyChanged("Adi"); } }
		private string _Adi = Obnero.Ortak.OrtElz.BOSH;
	}

}
