/*
 * Search parameters that carry a name and the kind of item whose properties are wanted; the kind
 * starts as Belirsiz.
 */
using Is3.Islemler;
using Newtonsoft.Json;

namespace Is3 {

	public class AraPar_ArbitraryProps : AraPar_JenerikStringAdi {

		[JsonProperty]
		public neAraniyor PropsOfWhat { get; set; }
		public AraPar_ArbitraryProps() : base() {
			PropsOfWhat = neAraniyor.Belirsiz;
		}
	}

}
