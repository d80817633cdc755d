/*
 * Manages one local SQLite file per db_unique_id, holding tbl_haber rows and three tables read
 * only at Id 1. UtilsDb builds the file path under Yollar.CacheSqlite and opens connections.
 * Opening a connection also creates any missing tables. fnOlushturDb seeds the Id 1 rows, and
 * fnDeleteDatabase removes the file. The _fnVer_ lookups return null on a file that fnOlushturDb
 * has not prepared. Db holds the sqlite-net table classes, which are also marked for JSON.
 */
#pragma warning disable

using System;
using System.IO;
using Obnero.Ortak;
using MyCouch;
using Newtonsoft.Json;
using SQLite;

namespace Is3.Islemler
{
    public static class YerliHaber
    {
        public static class UtilsDb
        {
            public static Db.tbl_info _fnVer_tblInfo(SQLiteConnection dCon)
            {
                // Each lookup reads the row with Id 1, the row that fnOlushturDb inserts.
                // FirstOrDefault returns null when that row is absent.
                return dCon.Table<Db.tbl_info>().FirstOrDefault(bir => bir.Id == 1);
            }

            public static Db.tbl_gorulenburayakadar _fnVer_tblGorulenYer(SQLiteConnection dCon)
            {
                return dCon.Table<Db.tbl_gorulenburayakadar>().FirstOrDefault(bir => bir.Id == 1);
            }

            public static Db.tbl_haberverilenburayakadar _fnVer_tblHaberVerilenYer(SQLiteConnection dCon)
            {
                return dCon.Table<Db.tbl_haberverilenburayakadar>().FirstOrDefault(bir => bir.Id == 1);
            }

            public static string fnDbFullPathForSqlite(string db_unique_id)
            {
                #region make the name for the db

                string dbName = db_unique_id.SafeString();
                dbName = dbName.SafeString();

                // An id that turns into OrtElz.BOSH throws instead of returning an _IslemSonucu.
                // Callers of isVarDb, verBag and fnDeleteDatabase get the exception, while
                // fnOlushturDb catches it.
                if (dbName == OrtElz.BOSH)
                {
                    throw new Exception("Db name is empty for yerli_haber");
                }

                // For id "abc" the result is "z_gyzykly_habar_abc_obnero_v1.sqlite3" under
                // Yollar.CacheSqlite.
                dbName += "_obnero";


                string sipop = "z_gyzykly_habar_" + dbName + "_v1.sqlite3";

                #endregion

                return System.IO.Path.Combine(
                    Yollar.CacheSqlite,
                    sipop);
            }

            public static bool isVarDb(string db_unique_id)
            {
                // This checks only that the file exists, not that its tables or Id 1 rows do.
                return File.Exists(fnDbFullPathForSqlite(db_unique_id));
            }

            public static _IslemSonucu fnOlushturDb(string db_unique_id)
            {
                try
                {
                    // verBag has already created the tables, so the steps below only add missing
                    // Id 1 rows. Running this again on a prepared file inserts nothing.
                    var dCon = verBag(db_unique_id);

                    // create the required records
                    if (_fnVer_tblInfo(dCon) == null)
                    {
                        var yeniRec = new Db.tbl_info
                        {
                            Id = 1,
                            source_last_seq = OrtElz.BOSH
                        };

                        dCon.Insert(yeniRec);
                    }

                    if (_fnVer_tblGorulenYer(dCon) == null)
                    {
                        var yeniRec = new Db.tbl_gorulenburayakadar
                        {
                            Id = 1,
                            nereyekadargoruldu = 0,
                        };

                        dCon.Insert(yeniRec);
                    }

                    if (_fnVer_tblHaberVerilenYer(dCon) == null)
                    {
                        var yeniRec = new Db.tbl_haberverilenburayakadar
                        {
                            Id = 1,
                            nereyekadarhaberverildi = 0,
                        };

                        dCon.Insert(yeniRec);
                    }

                    var bsonc = _IslemSonucu.verOlumluCevap();
                    // On success, the open connection is passed to fnSetTag on the positive
                    // result.
                    return bsonc.fnSetTag(dCon);
                }
                catch (Exception exc)
                {
                    // Any failure, including an empty id from the path builder, becomes an error
                    // result that carries only the exception message.
                    return _IslemSonucu.fnCiktiHata(exc.Message);
                }
            }

            public static _IslemSonucu fnDeleteDatabase(string db_unique_id)
            {
                if (isVarDb(db_unique_id))
                {
                    return Helper_File.fnDeleteSqliteDatabase(fnDbFullPathForSqlite(db_unique_id));
                }

                // nothing to do, since it already didn't exist
                return _IslemSonucu.verOlumluCevap();
            }

            public static SQLiteConnection verBag(string db_unique_id)
            {
                // With storeDateTimeAsTicks false, sqlite-net stores DateTime columns such as
                // uytgeme_tarih as text instead of tick counts. Changing the flag changes how
                // existing files are read.
                var dbCon = new SQLiteConnection(
                    fnDbFullPathForSqlite(db_unique_id),
                    storeDateTimeAsTicks: false
                );

                // SQLite applies page_size only before the file has pages or after a VACUUM, so it
                // matters on first creation. WAL mode is a persistent setting of the file.
                dbCon.ExecuteScalar<string>("PRAGMA page_size=32768");
                dbCon.ExecuteScalar<string>("PRAGMA journal_mode = WAL");

                // CreateTable creates a missing table and adds missing columns to an existing one.
                // Every new connection therefore brings the file in line with the classes below.
                dbCon.CreateTable<Db.tbl_info>();
                dbCon.CreateTable<Db.tbl_haber>();
                dbCon.CreateTable<Db.tbl_gorulenburayakadar>();
                dbCon.CreateTable<Db.tbl_haberverilenburayakadar>();

                return dbCon;
            }
        }

        public static class Db
        {
            #region _03--Tableler-Classlar

            /// <summary>
            /// OnlyAttributedFields limits the mapping to attributed members, so a new property
            /// needs an attribute to be stored.
            /// </summary>
            [Table("tbl_info", OnlyAttributedFields = true)]
            [JsonObject(MemberSerialization.OptIn)]
            public class tbl_info
            {
                [PrimaryKey, JsonProperty()]
                public long Id { get; set; }

                [Column, JsonProperty()]
                public string source_last_seq { get; set; } = OrtElz.BOSH;
            }

            /// <summary>
            /// The SQL table name comes from this attribute, not from the class name. Existing
            /// files use this name, so renaming the class does not touch the table, but editing the
            /// string does.
            /// </summary>
            [Table("tbl_haberverilenyenburayakadar", OnlyAttributedFields = true)]
            [JsonObject(MemberSerialization.OptIn)]
            public class tbl_haberverilenburayakadar
            {
                [PrimaryKey, JsonProperty()]
                public long Id { get; set; }

                [Column, JsonProperty()]
                public long nereyekadarhaberverildi { get; set; }
            }

            [Table("tbl_gorulenyenburayakadar", OnlyAttributedFields = true)]
            [JsonObject(MemberSerialization.OptIn)]
            public class tbl_gorulenburayakadar
            {
                [PrimaryKey, JsonProperty()]
                public long Id { get; set; }

                [Column, JsonProperty()]
                public long nereyekadargoruldu { get; set; }
            }

            [Table("tbl_haberler", OnlyAttributedFields = true)]
            [JsonObject(MemberSerialization.OptIn)]
            public class tbl_haber
            {
                /// <summary>
                /// AutoIncrement lets SQLite assign Id on insert. The three single-row tables
                /// instead set Id to 1 by hand.
                /// </summary>
                [AutoIncrement, PrimaryKey, JsonProperty()]
                public long Id { get; set; }

                [Column, JsonProperty()]
                public long tip_olayin { get; set; }

                [Column, JsonProperty()]
                public string friendly_name_tip_waka_objesinin { get; set; }

                [Column, JsonProperty()]
                public string waka_id_objenin { get; set; } = OrtElz.BOSH;

                [Column, JsonProperty()]
                public string waka_id_wakanyn { get; set; } = OrtElz.BOSH;

                [Column, JsonProperty()]
                public string ozet_waka_adi { get; set; } = OrtElz.BOSH;

                [Column, JsonProperty()]
                public string uytgeme_db_unique_id { get; set; } = OrtElz.BOSH;

                [Column, JsonProperty()]
                public string uytgeme_device { get; set; } = OrtElz.BOSH;

                [Column, JsonProperty()]
                public DateTime uytgeme_tarih { get; set; } = DateTimeOffset.MinValue.UtcDateTime;

                [Column, JsonProperty()]
                public string uytgeme_terminal { get; set; } = OrtElz.BOSH;

                [Column, JsonProperty()]
                public string ozet_farklar { get; set; } = OrtElz.BOSH;

                [Column, JsonProperty()]
                public string tip_waka_objesinin { get; set; } = OrtElz.BOSH;

                [Column, JsonProperty()]
                public string friendly_name_tip_olayin { get; set; } = OrtElz.BOSH;
            }

            #endregion
        }
    }
}
