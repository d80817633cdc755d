/*
 * Provides a table of standard A-series paper sizes, each a translated caption paired with
 * portrait width and height in millimetres. The list is created on the first read of
 * lstStandardPageSizes, and that same instance is returned afterwards. The captions therefore
 * follow the language that was active at that first read.
 */
using System.Collections.Generic;
using UtilsTorrizo;

namespace velleza;
public static class TiplerCols {
	#region kagit olcu

	/// <summary>
	/// Built lazily on first access; the captions are translated at that moment and not refreshed
	/// afterwards.
	/// </summary>
	private static List<PairTorrizo<string, PairTorrizo<int, int>>> ? _lstStandardPageSizes;

	/// <summary>
	/// Each entry pairs a caption with paper width and height in millimetres, portrait, A0 down to
	/// A9, e.g. A4 is 210 by 297.
	/// </summary>
	public static List<PairTorrizo<string, PairTorrizo<int, int>>> lstStandardPageSizes {
		get {
			// The null check means the list is built only on the first read; later reads skip
			// straight to the return.
			if ( _lstStandardPageSizes == null ) {
				// Sizes run from A0 at 841 by 1189 down to A9 at 37 by 52. Each step halves the
				// longer side, so A3 at 297 by 420 becomes A4 at 210 by 297.
				_lstStandardPageSizes = new List<PairTorrizo<string, PairTorrizo<int, int>>>(){
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA0),new PairTorrizo<int, int>(841,1189)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA1),new PairTorrizo<int, int>(594,841)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA2),new PairTorrizo<int, int>(420,594)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA3),new PairTorrizo<int, int>(297,420)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA4),new PairTorrizo<int, int>(210,297)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA5),new PairTorrizo<int, int>(148,210)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA6),new PairTorrizo<int, int>(105,148)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA7),new PairTorrizo<int, int>(74,105)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA8),new PairTorrizo<int, int>(52,74)),
				new PairTorrizo<string, PairTorrizo<int, int>>(HelperUi.ToYazi(Evletec.enTorrizoWriting.kAlakagitolculerideA9),new PairTorrizo<int, int>(37,52))};
			}
			// Every read after the first returns this same list instance, so any change a caller
			// makes to it is seen by all later readers.
			return _lstStandardPageSizes;
		}
	}


	#endregion kagit olcu
}
