/*
 * Base of most search parameters: it opts into JSON serialization and carries gostYanl, a
 * change-notifying long that starts at the value of enYanlisDogruSoftDelete.aktifler.
 */
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3
{
	[JsonObject(MemberSerialization.OptIn)]
	public class AraPar_Temel : _TemelObje
	{
		[JsonProperty]
		public long gostYanl { get { return (_gostYanl); } set { _gostYanl = value; OnPropertyChanged("gostYanl"); } }
		protected long _gostYanl = YrdStrFormat.Degeri(enYanlisDogruSoftDelete.aktifler);
	}
}
