/*
 * Search parameters for KimlikSablonUrun; they add nothing to the inherited name and gostYanl.
 */
namespace Is3
{

	public class AraPar_KimlikSablonUrun : AraPar_JenerikStringAdi
	{

		public AraPar_KimlikSablonUrun() : base() {
		}
	}
}
