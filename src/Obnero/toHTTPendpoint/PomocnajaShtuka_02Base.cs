/*
 * Holds the fields that HTTP payload objects and type descriptions share. doInitialize fills the
 * type name, numeric type and schema version for a stored type, and doCopyFrom_Inner copies the
 * id, active status, revision and last edit from one stored object. The forbidden-object builder
 * calls them in that order.
 */
using System;
using Newtonsoft.Json.Linq;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using static Obnero.ExternalReporting.Utils;
using Obnero.Ortak;
using ChangeStatukTipleri = Obnero.ExternalReporting.Utils.SttsChangeDirection;

namespace Obnero.toHTTPendpoint
{
    public class _innerHttpClass_00
    {
        public long _sequence_number { get; set; }

        public string _id { get; set; } = OrtElz.BOSH;
        public string _isactive { get; set; } = OrtElz.BOSH;
        public string _rev { get; set; } = OrtElz.BOSH;

        public string OBJECT_TYPE { get; set; } = OrtElz.BOSH;
        public long OBJECT_TYPE_NUMERIC { get; set; }
        public long OBJECT_SCHEMA_VERSION { get; set; }

        public DateTime lastediton { get; set; } = OrtElz.yaramlylykTarihYok;
        public string lasteditby { get; set; } = OrtElz.BOSH;

        /// <summary>
        /// T must be a key of dic_http_object_types, or the lookup throws.
        /// </summary>
        internal void doInitialize<T>() where T : _TemelObje_02_Id
        {
            var t2utype = BazDbInfo.verEntityInfo(typeof(T));

            // The type name and the entity info are both looked up by typeof(T), so all three type
            // fields describe the same type.
            OBJECT_TYPE = BazDbInfo.dic_http_object_types[typeof(T)];
            OBJECT_TYPE_NUMERIC = t2utype.YeniCloudType;
            OBJECT_SCHEMA_VERSION = t2utype.ExpectedJsonVersion;
        }

        internal void doCopyFrom_Inner(_TemelObje_02_Id bundan)
        {
            _id = bundan.sluj_id_hash;
            _isactive = SttsObj.toStrStatus(bundan.StatusIsAktif);
            _rev = bundan.dokuman_rev.SafeString().toHttpId();

            // Always sent as UTC.
            lastediton = bundan.uytgeme_tarih.UtcDateTime;
            lasteditby = bundan.uytgeme_terminal.toHttpId();
        }
    }

    public class _innerHttpDescForTypes
    {
        public long TYPE_NUMERIC { get; set; }
        public string TYPE { get; set; } = OrtElz.BOSH;
        public string TYPE_SHORT { get; set; } = OrtElz.BOSH;
        /// <summary>
        /// Set per type by the derived classes' fnGetAll, using SttsChangeDirection.toStrStatus.
        /// </summary>
        public string book_1 { get; set; } = OrtElz.BOSH;
        public string customer_1 { get; set; } = OrtElz.BOSH;
    }
}
