/*
 * Resolves SQLite table and column names for the app's mapped entity types, so SQL text can be
 * built from C# member names instead of literal column strings. A private cache holds one
 * TableMapping per type and is filled on first request by _getMapping. The generic helpers and
 * every nested class read through that cache, so they share one mapping instance per type. Each
 * nested class binds one entity type in a static field when the class is first used. It exposes
 * the table name plus column names per member, either looked up on each getter read or, in the
 * tbl_ and ostatok_ classes, computed once in a static constructor.
 */
using System;

using System.Collections.Generic;
using SQLite;

namespace Obnero.Ortak
{
    public static class SqlMap
    {
        /// <summary>
        /// Cache of mappings keyed by CLR type; the field has no initializer and is only touched
        /// inside _getMapping, so nothing else should read it directly.
        /// </summary>
        private static Dictionary<Type, TableMapping> _dicMappings;

        /// <summary>
        /// Returns the stored mapping for tip, building it through SQLiteOrmMappings.fnVerMapping
        /// only on the first request for that type; every later call for the same type returns that
        /// same instance, which the nested classes and the generic helpers then share.
        /// </summary>
        private static TableMapping _getMapping(Type tip)
        {
            // The field starts null, so this call has to come before the first dictionary access
            // below.
            OrtElz.IfNull_New<Dictionary<Type, TableMapping>>(ref _dicMappings);

            // Checking ContainsKey before Add avoids the duplicate-key exception Dictionary.Add
            // throws for a type that is already cached.
            if (!_dicMappings.ContainsKey(tip))
            {
                _dicMappings.Add(tip, SQLiteOrmMappings.fnVerMapping(tip));
            }
            return _dicMappings[tip];
        }

        /// <summary>
        /// Column name for member propertyname of T; for example,
        /// fnStnAdi&lt;Is3.Islemler.Fatura&gt;("Tarihi") first resolves the cached Fatura mapping,
        /// then finds the column bound to its Tarihi member.
        /// </summary>
        public static string fnStnAdi<T>(string propertyname)
        {
            return _getMapping(typeof(T)).fnStnAdi(propertyname);
        }

        /// <summary>The column name of the mapped member propertyname.</summary>
        public static string fnStnAdi(this TableMapping map, string propertyname)
        {
            // The search is by C# member name, not by column name, so callers pass the property as
            // written in the entity even when the mapped column is named differently.
            return map.FindColumnWithPropertyName(propertyname).Name;
        }

        /// <summary>
        /// Reads TableName from the shared mapping, so it follows whatever name the mapping gives
        /// the table rather than the name of T.
        /// </summary>
        public static string fnTableName<T>()
        {
            return _getMapping(typeof(T)).TableName;
        }

        public static class GaralamaKayitli
        {
            /// <summary>
            /// The mapping is fetched once, when the class is first touched; if _getMapping throws
            /// here, type initialization fails and every later access to this class throws
            /// TypeInitializationException.
            /// </summary>
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.KayitliGaralama));
            public static string TABLE_NAME { get { return _map.TableName; } }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
            /// <summary>
            /// These getters repeat the column search on every read, and nothing is cached at this
            /// level; the member names are plain strings, so renaming a member in the entity is not
            /// caught at compile time, only when the getter runs.
            /// </summary>
            public static string tipGaralama { get { return fnStnAdi("tipGaralama"); } }
            public static string StatusIsAktif { get { return fnStnAdi("StatusIsAktif"); } }
            public static string tarihi { get { return fnStnAdi("tarihi"); } }
        }

        public static class Kasa
        {

            /// <summary>
            /// Bound to KassaHerekedi; TABLE_NAME and each getter below read this mapping, not the
            /// one behind the generic helpers for another type.
            /// </summary>
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.KassaHerekedi));
            public static string TABLE_NAME { get { return _map.TableName; } }

            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }

            public static string Id { get { return fnStnAdi("Id"); } }
            public static string id_defter1 { get { return fnStnAdi("id_defter1"); } }
            public static string id_defter2 { get { return fnStnAdi("id_defter2"); } }
            public static string id_must1 { get { return fnStnAdi("id_must1"); } }
            public static string id_must2 { get { return fnStnAdi("id_must2"); } }
            public static string isYanlis { get { return fnStnAdi("isYanlis"); } }
            public static string Tarihi { get { return fnStnAdi("Tarihi"); } }
            public static string Tipi { get { return fnStnAdi("Tipi"); } }
            public static string Miktari { get { return fnStnAdi("Miktari"); } }
            public static string Miktar_VaranHesabA { get { return fnStnAdi("Miktar_VaranHesabA"); } }
            public static string sluj_babaZarfId { get { return fnStnAdi("sluj_babaZarfId"); } }
            public static string hangiTerminaldenYapildi { get { return fnStnAdi("hangiTerminaldenYapildi"); } }
            public static string StatusIsAktif { get { return fnStnAdi("StatusIsAktif"); } }
            public static string subType { get { return fnStnAdi("subType"); } }
            public static string sluj_file_attachmentForDb { get { return fnStnAdi("sluj_file_attachmentForDb"); } }
            public static string zalsafenTag { get { return fnStnAdi("zalsafenTag"); } }
            
        }

        public static class Fat
        {
            /// <summary>
            /// Several getters share names with Kasa's (Id, id_must1, Tarihi, StatusIsAktif), but
            /// they resolve against the Fatura mapping, so the column names returned can differ
            /// between the two classes.
            /// </summary>
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.Fatura));
            public static string TABLE_NAME { get { return _map.TableName; } }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
            public static string Id { get { return fnStnAdi("Id"); } }
            public static string Bellik { get { return fnStnAdi("Bellik"); } }
            public static string id_defter { get { return fnStnAdi("id_defter"); } }
            public static string id_must1 { get { return fnStnAdi("id_must1"); } }
            public static string id_must2 { get { return fnStnAdi("id_must2"); } }
            public static string id_depo1 { get { return fnStnAdi("id_depo1"); } }
            public static string id_depo2 { get { return fnStnAdi("id_depo2"); } }
            public static string isYanlis { get { return fnStnAdi("isYanlis"); } }
            public static string Tarihi { get { return fnStnAdi("Tarihi"); } }
            public static string Tipi { get { return fnStnAdi("Tipi"); } }
            public static string odemeTipi { get { return fnStnAdi("odemeTipi"); } }
            public static string ToplamPara { get { return fnStnAdi("ToplamPara"); } }

            public static string sluj_babaZarfId { get { return fnStnAdi("sluj_babaZarfId"); } }
            public static string sluj_fat_kodutxt_lowered { get { return fnStnAdi("sluj_fat_kodutxt_lowered"); } }

            public static string hangiTerminaldenYapildi { get { return fnStnAdi("hangiTerminaldenYapildi"); } }
            public static string specialCode { get { return fnStnAdi("specialCode"); } }
            public static string StatusIsAktif { get { return fnStnAdi("StatusIsAktif"); } }
            public static string lastDateToCloseThisTransaction { get { return fnStnAdi("lastDateToCloseThisTransaction"); } }
            public static string sluj_file_attachmentForDb { get { return fnStnAdi("sluj_file_attachmentForDb"); } }
        }

        public static class FatLocal
        {
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.sluj_LocalTempFatura));
            public static string TABLE_NAME { get { return _map.TableName; } }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
            /// <summary>
            /// Member names here use an underscore before the digit (must_1, defter_1), unlike
            /// Fat's id_must1, and are looked up exactly as written.
            /// </summary>
            public static string must_1 { get { return fnStnAdi("must_1"); } }
            public static string defter_1 { get { return fnStnAdi("defter_1"); } }
            public static string ToplamPara { get { return fnStnAdi("ToplamPara"); } }
            // Harytlr için gerken Json : string json_Harytlar
            public static string json_Harytlar { get { return fnStnAdi("json_Harytlar"); } }
        }

        public static class MalAkisi
        {
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.vwHarytHereketi));
            public static string TABLE_NAME { get { return _map.TableName; } }
            
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
            public static string UrunId { get { return fnStnAdi("UrunId"); } }
            public static string esasOlcu_FiyatBiri { get { return fnStnAdi("esasOlcu_FiyatBiri"); } }
            public static string esasOlcu_SayisiToplam { get { return fnStnAdi("esasOlcu_SayisiToplam"); } }
            public static string MalAkisiId { get { return fnStnAdi("MalAkisiId"); } }
            public static string MustId { get { return fnStnAdi("MustId"); } }
            /// <summary>
            /// The getter name and the looked-up member differ: MustId2 resolves the member
            /// id_must2, so the string, not the getter's name, must match the entity.
            /// </summary>
            public static string MustId2 { get { return fnStnAdi("id_must2"); } }
            public static string depoDAN { get { return fnStnAdi("depoDAN"); } }
            public static string hesapId { get { return fnStnAdi("hesapId"); } }
            public static string depoYA { get { return fnStnAdi("depoYA"); } }
            public static string FaturaId { get { return fnStnAdi("FaturaId"); } }
            public static string FaturaTipi { get { return fnStnAdi("FaturaTipi"); } }
            public static string FaturaTarihi { get { return fnStnAdi("FaturaTarihi"); } }
            public static string ekOlcu_Id { get { return fnStnAdi("ekOlcu_Id"); } }
            public static string isYanlis { get { return fnStnAdi("isYanlis"); } }
            public static string IsPromo { get { return fnStnAdi("IsPromo"); } }
            public static string orj_conversion_rate { get { return fnStnAdi("orj_conversion_rate"); } }
            public static string x_effectiveSany { get { return fnStnAdi("x_effectiveSany"); } }
        }

        public static class ObjeKayitli
        {
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.CouchdbObjeKayitli));
            public static string TABLE_NAME { get { return _map.TableName; } }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }

            public static string Id { get { return fnStnAdi("Id"); } }
            public static string IdInCouchDb { get { return fnStnAdi("IdInCouchDb"); } }
            /// <summary>
            /// Same mismatch: UpdateSeq looks up the member update_seq.
            /// </summary>
            public static string UpdateSeq { get { return fnStnAdi("update_seq"); } }
        }

        public static class KayitliWaka
        {
            /// <summary>
            /// Only the table name and the lookup by member name are exposed here; callers pass
            /// member names themselves.
            /// </summary>
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.KayitliWaka));
            public static string TABLE_NAME { get { return _map.TableName; } }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
        }
        public static class KayitliBuyruk
        {
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.KayitliBuyrukUrunHazirla));
            public static string TABLE_NAME { get { return _map.TableName; } }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
        }

        public static class tbl_urun
        {
            /// <summary>
            /// Static field initializers run before the static constructor body, so _map is already
            /// set when the constructor below reads TableName and calls fnStnAdi.
            /// </summary>
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.ForArama_Tbl_Urun));
            public static string TABLE_NAME {get; private set;}
            public static string id { get; private set; }
            /// <summary>
            /// Unlike the getter classes above, these names are resolved once during type
            /// initialization and then returned from auto-properties; the private setters keep them
            /// fixed, so tbl_urun.id always returns the string computed on first use.
            /// </summary>
            static tbl_urun()
            {
                TABLE_NAME = _map.TableName;
                id = fnStnAdi("id");
            }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
        }
        public static class tbl_kagent
        {
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.ForArama_Tbl_KAgent));
            public static string TABLE_NAME { get; private set; }
            public static string id { get; private set; }
            static tbl_kagent()
            {
                TABLE_NAME = _map.TableName;
                id = fnStnAdi("id");
            }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
        }
        public static class tbl_urun_izin
        {
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.ForArama_izin_tblUrun));
            public static string TABLE_NAME { get; private set; }
            public static string Id { get; private set; }
            static tbl_urun_izin()
            {
                TABLE_NAME = _map.TableName;
                // This entity's member is spelled Id, while tbl_urun and tbl_kagent look up id;
                // each class uses its own entity's spelling.
                Id = fnStnAdi("Id");
            }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
        }
        public static class tbl_kagent_izin
        {
            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.ForArama_izin_tblKagent));
            public static string TABLE_NAME { get; private set; }
            public static string Id { get; private set; }
            static tbl_kagent_izin()
            {
                TABLE_NAME = _map.TableName;
                Id = fnStnAdi("Id");
            }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
        }
        public static class ostatok_urun
        {

            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.ostatok_urun));
            public static string TABLE_NAME { get; private set; }
            public static string depo { get; private set; }
            public static string urun { get; private set; }
            public static string sekans { get; private set; }
            /// <summary>
            /// Resolves the table name and then three columns in order; if any one lookup throws,
            /// the whole class fails to initialize, and none of its properties can be read
            /// afterwards.
            /// </summary>
            static ostatok_urun()
            {
                TABLE_NAME = _map.TableName;
                depo = fnStnAdi("depo");
                urun = fnStnAdi("urun");
                sekans = fnStnAdi("sekans");
            }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
        }
        public static class ostatok_must
        {

            private static TableMapping _map = _getMapping(typeof(Is3.Islemler.YerliDb.ostatok_must));
            public static string TABLE_NAME { get; private set; }
            public static string hesap { get; private set; }
            public static string must { get; private set; }
            public static string sekans { get; private set; }
            /// <summary>
            /// Same shape as ostatok_urun, but keyed by hesap and must instead of depo and urun;
            /// sekans is resolved separately here because the two types have separate mappings.
            /// </summary>
            static ostatok_must()
            {
                TABLE_NAME = _map.TableName;
                hesap = fnStnAdi("hesap");
                must = fnStnAdi("must");
                sekans = fnStnAdi("sekans");
            }
            public static string fnStnAdi(string propertyname)
            {
                return _map.fnStnAdi(propertyname);
            }
        }
    }

}
