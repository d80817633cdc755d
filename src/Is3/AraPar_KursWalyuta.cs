/*
 * Search parameters for KursWalyuta; they carry only the inherited serialized gostYanl filter.
 */
namespace Is3 {
	public class AraPar_KursWalyuta : AraPar_Temel {


		public AraPar_KursWalyuta() : base() {
		}


	}

}
