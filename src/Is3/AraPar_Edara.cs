namespace Is3 {

	/// <summary>
	/// Department search: by name; the active/deleted filter comes from AraPar_Temel.
	/// </summary>
	public class AraPar_Edara : AraPar_Temel {
		[Newtonsoft.Json.JsonProperty]
		public string Adi { get { return (_Adi); } set { _Adi = value; OnPropertyChanged("Adi"); } }
		private string _Adi = Obnero.Ortak.OrtElz.BOSH;
	}

}
