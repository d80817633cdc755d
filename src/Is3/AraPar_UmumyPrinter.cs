/*
 * Search parameters for UmumyPrinter; they carry only AraPar_Temel's gostYanl filter.
 */
namespace Is3 {

	public class AraPar_UmumyPrinter : AraPar_Temel {

		public AraPar_UmumyPrinter() : base() {
		}
	}
}
