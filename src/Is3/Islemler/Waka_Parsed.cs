/*
 * Parsed view of a Waka. The constructor passes itself and the source to
 * Isl_Waka.fnParseWakany_FromWaka, which fills the fields. The description and friendly-name
 * properties then look up BazDbInfo from those values on each read.
 */
using System.Collections.Generic;
using Is3.Dil;
using Obnero.Ortak;
using Is3.Tipler;
using Is3.Islemler;

namespace Is3.Islemler {
	public class Waka_Parsed {
		public enWakaTipi tip_olayin { get; set; }
		public string tip_cloud_waka_objesinin { get; set; }
		public string id_objenin { get; set; }
		public string bellik { get; set; }
		public neAraniyor aramasi_neyin { get; set; }
		
		public Waka oziWakanin { get; set; }
		public _TemelObje_02_Id obje_after { get; set; }
		public _TemelObje_02_Id obje_before { get; set; }
		public List<FarkWakanin.TekFark> sluj_lst_farklar { get; set; }

		/// <summary>
		/// Recomputed on every read and never cached, so it follows later changes to aramasi_neyin.
		/// </summary>
		public BazDbInfo.neAraniyorDesc sluj_desc { get { return BazDbInfo.tryVerDescNeAraniyor(this.aramasi_neyin); } }
		public string friendlyName_olayTipi { get { return BazDbInfo.fnFriendlyWakaOlayTipi(YrdStrFormat.Degeri(this.tip_olayin)); } }
		public string friendlyName_fromCloudType {
			get { return BazDbInfo.fnFriendlyNameFromCloudType(this.tip_cloud_waka_objesinin, false); }
		}

		public Waka_Parsed(Waka bunu) {
			// Every field is left to the parser, so anything it does not set keeps its default.
			Isl_Waka.fnParseWakany_FromWaka(this, bunu);
		}
	}
}
