/*
 * Search parameters for OlcuBirimi; they carry only the inherited serialized name and gostYanl.
 */
namespace Is3
{

	public class AraPar_OlcuBirimi : AraPar_JenerikStringAdi
	{

		public AraPar_OlcuBirimi() : base() {
		}
	}
}
