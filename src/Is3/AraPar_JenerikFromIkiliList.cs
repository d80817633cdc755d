/*
 * Search parameters that carry a name and a serialized list of string pairs as possible values,
 * which starts empty.
 */
using System.Collections.Generic;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3 {

	public class AraPar_JenerikFromIkiliList : AraPar_JenerikStringAdi {
		[JsonProperty]
		public List<Ikili<string, string>> lstPossibleVals { get; set; }

		public AraPar_JenerikFromIkiliList()
		{
			lstPossibleVals = new List<Ikili<string, string>>();
		}
	}
}
