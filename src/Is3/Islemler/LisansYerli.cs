/*
 * Stores and finds license records in a local SQLite file. Each lookup matches the local, remote
 * and synthetic ids from OrtElz.fnGetInstanceId and keeps a row only if
 * OrtElz.Lisans.ValidateSignature accepts it. An instance without a synthetic id gets null before
 * the database is opened. verBag opens the file and ensures the table on every call, and callers
 * dispose the connection.
 */
using Is3.Dil;
using Obnero.Ortak;
using Newtonsoft.Json;
using SQLite;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;


namespace Is3.Islemler
{
    public static class LisansYerli
    {
        /// <summary>
        /// Only JsonProperty members are serialized, and the signature is stored under the column
        /// and JSON key LisansFingerprint. Tarih_Ay holds the value each lookup matches: LongNoId,
        /// a quarter key or a month number.
        /// </summary>
        [Table("KisaLisans")]
        [JsonObject(MemberSerialization.OptIn)]
        public class KisaLisans
        {
            [PrimaryKey, AutoIncrement, JsonProperty]
            public long Id { get; set; }

            [Column, JsonProperty]
            public long Tarih_Yil { get; set; }
            [Column, JsonProperty]
            public long Tarih_Ay { get; set; }

            [Column, JsonProperty]
            public string Id_Local { get; set; } = OrtElz.BOSH;
            [Column, JsonProperty]
            public string Id_Remote { get; set; } = OrtElz.BOSH;
            [Column, JsonProperty]
            public string Id_Sintetik { get; set; } = OrtElz.BOSH;

            [Column("LisansFingerprint"), JsonProperty("LisansFingerprint")]
            public string SignatureForLisans { get; set; } = OrtElz.BOSH;

            [Column, JsonProperty]
            public string SystemDiskLetter { get; set; } = OrtElz.BOSH;
        }//cls
        /// <summary>
        /// Keys are tried in order: the LongNoId row for the year, then the quarter key, then the
        /// month. With getQuarterNumber returning 2, the quarter key is 2 × 15 = 30. A row that
        /// fails signature validation is discarded and the next key is tried; the first valid row
        /// wins.
        /// </summary>
        public async static Task<KisaLisans> ver_lisansi(DateTime tarihCurrent)
        {
            KisaLisans cevap = null;
            var instanceId = await OrtElz.fnGetInstanceId(); var tmp = instanceId;
            if (tmp.Id_Sintetik.SafeString() == OrtElz.BOSH) //butun lisanslar id sintetikli geliyor eskisi kalmamalidir zati da
                return cevap;

            var year = tarihCurrent.Year;
            var mo = tarihCurrent.Month;
            var kwartal = tarihCurrent.getQuarterNumber() * 15;
            using (var dCon = verBag())
            {
                var qry = dCon.Table<KisaLisans>().Where(bir => bir.Tarih_Yil == year && bir.Id_Local == tmp.Id_Local && bir.Id_Remote == tmp.Id_Remote && bir.Id_Sintetik == tmp.Id_Sintetik);
                cevap = qry.Where(bir => bir.Tarih_Ay == OrtElz.LongNoId).FirstOrDefault();
                if (!await OrtElz.Lisans.ValidateSignature(cevap))
                    cevap = null;

                if (cevap == null)
                    cevap = qry.Where(bir => bir.Tarih_Ay == kwartal).FirstOrDefault();
                if (!await OrtElz.Lisans.ValidateSignature(cevap))
                    cevap = null;


                if (cevap == null)
                    cevap = qry.Where(bir => bir.Tarih_Ay == mo).FirstOrDefault();
                if (!await OrtElz.Lisans.ValidateSignature(cevap))
                    cevap = null;
            }
            return cevap;
        }

        /// <summary>
        /// Exact year and month match with the same instance and signature checks, and no fallback
        /// to other keys.
        /// </summary>
        public async static Task<KisaLisans> ver_lisansi(long yil, long ay)
        {
            KisaLisans cevap = null;
            var instanceId = await OrtElz.fnGetInstanceId(); var tmp = instanceId;
            if (tmp.Id_Sintetik.SafeString() == OrtElz.BOSH) //butun lisanslar id sintetikli geliyor eskisi kalmamalidir zati da
                return cevap;

            using (var dCon = verBag())
                cevap = dCon.Table<KisaLisans>().Where(bir => bir.Tarih_Yil == yil && bir.Id_Local == tmp.Id_Local && bir.Id_Remote == tmp.Id_Remote && bir.Id_Sintetik == tmp.Id_Sintetik && bir.Tarih_Ay == ay).FirstOrDefault();
            if (!await OrtElz.Lisans.ValidateSignature(cevap))
                cevap = null;

            return cevap;
        }

        /// <summary>
        /// Id is filled by AutoIncrement on insert. A failure returns an error result combining the
        /// localized save-error text with the exception message.
        /// </summary>
        public static _IslemSonucu fnEkleLisans(KisaLisans to_ekle)
        {
            try
            {
                using (var dCon = verBag())
                    dCon.Insert(to_ekle);
            }
            catch (Exception exc)
            {
                return _IslemSonucu.fnCiktiHata(klYazi.Anx_CLN(enYazilar.licensekey_error_sthWentWrongWhenSavingUnlockKey) + exc.Message);
            }
            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// In sqlite-net the false argument stores DateTime values as text rather than ticks.
        /// CreateTable runs on every open, so the table exists before any query or insert, and the
        /// caller owns and disposes the connection.
        /// </summary>
        static SQLiteConnection verBag()
        {
            var grk = new SQLiteConnection(Path.Combine(OrtElz.YolDataStorage, OrtElz.Baska.dbAdi_aylikAcar), false);
            grk.CreateTable<KisaLisans>(CreateFlags.None);
            return grk;
        }
    }//cls
}//ns
