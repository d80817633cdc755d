/*
 * Stored zip payload for one major version. Passing a version sets the id to local-doc prefix +
 * "zip_v" + version; for example, 3 gives prefix + "zip_v3", one document per major version. The
 * display name is constant.
 */
using Obnero.Ortak;
using static Obnero.Ortak.OrtElz;

namespace Is3.Islemler {
	[Newtonsoft.Json.JsonObjectAttribute(Newtonsoft.Json.MemberSerialization.OptIn)]
	[OptInSerialize]
	public class _ZippedAutoUpdate : _TemelObje_02_Id, _I_IdAdi<string> {
		
		[Newtonsoft.Json.JsonProperty]
		public int version_major { get; set; }

		[Newtonsoft.Json.JsonProperty]
		public byte[] zip_itself { get; set; }

		public _ZippedAutoUpdate()
			: base(true) {
				this.zip_itself = null;
				this.version_major = 0;
		}

		public _ZippedAutoUpdate(int major_ver)
			: this() {
				this.version_major = major_ver;
				this.Id = ForCouchDb._Id_LocalDoc_Prefix + $"zip_v{major_ver}";
		}
		
		public string I_sluj_Id { get { return this.Id; }}
		
		public string I_sluj_Adi { get {return "global_auto_update_info"; }}
	}
}
