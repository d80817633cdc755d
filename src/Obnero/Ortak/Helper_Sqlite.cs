/*
 * Builds SQL text for the local SQLite database and runs a few lookups. It covers the tables and
 * triggers that keep running balances per depo and urun, per hesap, and per hesap and must as
 * stock, cash and invoice rows are inserted or deleted. It also builds composite indexes, query
 * strings and select/group fragments for reports and sync, and sqlite-net TableQuery helpers that
 * add raw SQL filters and page through results. Trigger text passes through a chain of header,
 * condition, body and complete builders, where the static isForSqlite switch picks SQLite syntax
 * or a PostgreSQL form with one plpgsql function per trigger. Amounts are stored as integers
 * scaled by 10000 through x10kRound. Most methods return strings or queries for the caller to
 * execute; a few run queries on the connection themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using UtilsTorrizo;

namespace Obnero.Ortak
{
    /// <summary>
    /// Every member is static, and many are extension methods on sqlite-net types. The table names,
    /// the sekans column and the isForSqlite switch below are shared by all the trigger builders.
    /// </summary>
    public static class Helper_Sqlite
    {
        /// <summary>
        /// Selects the dialect of every generated trigger, index and sequence stamp. True emits
        /// SQLite syntax; false emits PostgreSQL syntax with WHEN in parentheses, plpgsql functions
        /// and ON CONFLICT clauses.
        /// </summary>
        private static bool isForSqlite = true;
        /// <summary>
        /// _fnTrigger04_complete looks for these table names inside a trigger header to choose the
        /// ON CONFLICT target, so every trigger name built from them must keep the table name in
        /// it.
        /// </summary>
        private static string tbl_ostatok_urun = "ostatok_urun";
        private static string tbl_ostatok_hesap = "ostatok_hesap";
        private static string tbl_ostatok_must = "ostatok_must";
        /// <summary>
        /// The column stamped by update_sekans on each balance change; _fnsekansindex indexes it
        /// for every balance table.
        /// </summary>
        private static string stn_sekans { get { return "sekans"; } }
        /// <summary>
        /// Shared by the three CREATE TABLE statements. Both columns are not null, so every insert
        /// into a balance table must supply them, which is why the triggers insert 0,0.
        /// </summary>
        private static string stn_ostatok_sekans_definition { get { return "ostatok bigint not null, sekans bigint not null"; } }
        /// <summary>
        /// Returns a SET fragment that starts with a comma, so it can only follow another
        /// assignment such as "ostatok = ostatok + x". It stamps the updated row with the current
        /// global sequence: SQLite reads MAX(autoId) from the table mapped to
        /// tbl_zalsafenGlobalSequence, while the other dialect reads last_value of
        /// aishcachesequence.
        /// </summary>
        private static string update_sekans()
        {
            if (isForSqlite)
            {
                return $", sekans = (SELECT MAX({SqlMap.fnStnAdi<Is3.Islemler.YerliDb.tbl_zalsafenGlobalSequence>(nameof(Is3.Islemler.YerliDb.tbl_zalsafenGlobalSequence.autoId))}) FROM {SqlMap.fnTableName<Is3.Islemler.YerliDb.tbl_zalsafenGlobalSequence>()} LIMIT 1) ";
            }
            else
            {
                return $", sekans = (SELECT last_value FROM aishcachesequence) ";
            }
        }

        #region #trigger_queries
        /// <summary>
        /// Collects the statements for the three balance tables in one list: urun first, then
        /// hesap, then must. Each group begins with its CREATE TABLE and sekans index, followed by
        /// its triggers, so running the list in order creates each table before the triggers that
        /// write to it. dCon is only read for table mappings; nothing is executed here.
        /// </summary>
        public static List<string> fnTriggers(SQLiteConnection dCon)
        {
            List<string> trgs = _fnTriggers_UrunOstatok(dCon);
            trgs.AddRange(_fnTriggers_HesapOstatok(dCon));
            trgs.AddRange(_fnTriggers_MustOstatok(dCon));
            return trgs;
        }
        /// <summary>
        /// Builds the index on sekans for one balance table, named idx_ plus the table name, for
        /// example idx_ostatok_hesap.
        /// </summary>
        private static string _fnsekansindex(string tbl_name)
        {
            if (isForSqlite)
            {
                // IF NOT EXISTS lets the SQLite list be run again on an existing database; the
                // other branch has no such guard, so there each index can be created only once.
                return $"CREATE INDEX IF NOT EXISTS idx_{tbl_name} ON {tbl_name} ({stn_sekans});";
            }
            else
            {
                return $"CREATE INDEX idx_{tbl_name} ON {tbl_name} ({stn_sekans});";
            }
        }
        /// <summary>
        /// Builds the opening line of a row-level AFTER trigger. The name gets the prefix trig_,
        /// and the event is DELETE when isForDelete is set and INSERT otherwise.
        /// </summary>
        private static string _fnTrigger01_header(string name_of_trigger, string for_table, bool isForDelete = false)
        {
            var trig = "INSERT";
            if (isForDelete) { trig = "DELETE"; }
            if (isForSqlite)
            {
                // For example, name ostatok_urun_ekleme_giris gives "CREATE TRIGGER IF NOT EXISTS
                // trig_ostatok_urun_ekleme_giris AFTER INSERT ON <table> FOR EACH ROW". The "
                // trig_" and " AFTER " pieces are what _fnTrigger04_complete splits on, so they
                // must keep this spelling.
                return $"CREATE TRIGGER IF NOT EXISTS trig_{name_of_trigger} AFTER {trig} ON {for_table} FOR EACH ROW \n";
            }
            else
            {
                return $"CREATE TRIGGER trig_{name_of_trigger} AFTER {trig} ON {for_table} FOR EACH ROW \n";
            }
        }
        /// <summary>
        /// Wraps the filter that decides whether the trigger fires for a row; the PostgreSQL form
        /// needs parentheses around the WHEN expression.
        /// </summary>
        private static string _fnTrigger02_condition(string condition)
        {
            if (isForSqlite)
            {
                return $"WHEN {condition} \n";
            }
            else
            {
                return $"WHEN ({condition}) \n";
            }
        }
        /// <summary>
        /// Adds no spacing of its own. The bodies built below start and end with line breaks, so
        /// BEGIN and END land on separate lines.
        /// </summary>
        private static string _fnTrigger03_body(string body)
        {
            return "BEGIN" + body + "END;";
        }
        /// <summary>
        /// For SQLite, joins header, condition and body into one CREATE TRIGGER statement.
        /// Otherwise it turns the same pieces into two statements: a plpgsql function named fn_
        /// plus the trigger name that holds the body, and a CREATE TRIGGER that runs that function
        /// under the same WHEN condition.
        /// </summary>
        private static string _fnTrigger04_complete(string header, string condition, string body)
        {
            if (isForSqlite)
            { return header + condition + body; }
            else
            {
                // Splits the header around its name. preHeader is the text before " trig_",
                // trgrName runs from trig_ up to AFTER, and restHeader starts at AFTER. For the
                // example header above, preHeader is "CREATE TRIGGER" and restHeader is "AFTER
                // INSERT ON <table> FOR EACH ROW".
                int indx01 = header.IndexOf(" trig_");
                int indx02 = header.IndexOf(" AFTER ");
                string preHeader = header.Substring(0, indx01);
                string trgrName = Uzantilar_String.SafeString(header.Substring(indx01 + 1, indx02 - indx01));
                string restHeader = header.Substring(indx02 + 1);
                string newFunctionName = "fn_" + trgrName;
                // PostgreSQL has no INSERT OR IGNORE, so "or ignore" is removed and the ON
                // CONFLICT ... DO NOTHING clause added below takes its place.
                body = body.Replace("or ignore", "");
                if (header.Contains("VWMALAKISI"))
                {
                    header = header.Replace("VWMALAKISI", "MALAKISI");
                }
                string plsqlScript1, plsqlScript2;
                // The conflict target has to match the primary key of the balance table named in
                // the header: depo,urun for ostatok_urun, hesap,must for ostatok_must, and hesap
                // for ostatok_hesap, as the CREATE TABLE statements define them.
                string confictAction = " ON CONFLICT (primary_key) DO NOTHING";
                if (header.Contains(tbl_ostatok_urun))
                {
                    confictAction = " ON CONFLICT (depo,urun) DO NOTHING";
                }
                else if (header.Contains(tbl_ostatok_must))
                {
                    confictAction = " ON CONFLICT (hesap,must) DO NOTHING";
                }
                else if (header.Contains(tbl_ostatok_hesap))
                {
                    confictAction = " ON CONFLICT (hesap) DO NOTHING";
                }
                // IndexOf finds the first semicolon, so the clause goes into the first statement
                // of the body, which is an insert in every body built here. A body with no
                // semicolon would make Insert throw ArgumentOutOfRangeException, because IndexOf
                // returns -1.
                int indxDotVirgouel = body.IndexOf(";");
                body = body.Insert(indxDotVirgouel, confictAction);

                // The body sits inside a single-quoted string literal as the function source, so
                // it must contain no single quote; the bodies built here hold only identifiers and
                // numbers.
                plsqlScript1 = $"CREATE FUNCTION {newFunctionName}()" +
                    $"   RETURNS trigger AS '{OrtElz.NEWLINE}" +
                    $"{body} " +
                    $"'" +
                    $"  LANGUAGE plpgsql;";

                // Rebuilds the CREATE TRIGGER from its pieces and replaces the body with EXECUTE
                // PROCEDURE on the new function, keeping the WHEN condition.
                plsqlScript2 = preHeader + OrtElz.PROBEL + trgrName + OrtElz.PROBEL + restHeader + OrtElz.PROBEL +
                    condition + " EXECUTE PROCEDURE " + newFunctionName + "();";
                // The function statement comes first because the trigger statement refers to it.
                return plsqlScript1 + OrtElz.NEWLINE_DOUBLE + plsqlScript2 + OrtElz.NEWLINE + OrtElz.NEWLINE_DOUBLE;
            }
        }
        /// <summary>
        /// Builds the ostatok_urun table, its sekans index and six triggers on the table mapped to
        /// vwHarytHereketi. Inserts and deletes each have three triggers: one for stock coming in,
        /// one for stock going out, and one for transfers between depo values. Every trigger fires
        /// only for rows whose isYanlis is 0.
        /// </summary>
        private static List<string> _fnTriggers_UrunOstatok(SQLiteConnection dCon)
        {
            List<string> netije = new List<string>();
            // Only the mapped table name is used, as the table the triggers watch.
            TableMapping tblMapVwHarekt = dCon.GetMapping<Is3.Islemler.vwHarytHereketi>();
            // Descriptions of every invoice type in tipler_DepoyuEtkileyen; the type lists below
            // are filtered from these.
            List<Is3.Desc.descFatura> diziFatTRaw = Is3.Desc.descFatura.tipler_DepoyuEtkileyen.Select(bir => Is3.Desc.GiveDescription.fnDescFat(bir)).ToList();
            {
                // The primary key on depo,urun allows one balance row per pair. That is what lets
                // each trigger run "insert or ignore" with a zero balance before updating, without
                // ever creating a second row.
                string ac_ura = $"CREATE TABLE IF NOT EXISTS {tbl_ostatok_urun} (depo text not null, urun text not null, {stn_ostatok_sekans_definition}, primary key(depo,urun));";
                netije.Add(ac_ura);
                netije.Add(_fnsekansindex(tbl_ostatok_urun));

                string faz1Id = OrtElz.BOSH;
                string faz2Id = OrtElz.BOSH;
                string faz3Id = OrtElz.BOSH;
                string ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_urun + "_ekleme_giris", tblMapVwHarekt.TableName, false);
                string ins_trg2_Condition = OrtElz.BOSH;
                string ins_trg3_Body = OrtElz.BOSH;
                string trg_allin_one = OrtElz.BOSH;

                List<Is3.Desc.descFatura> dizifiltered01;

                dizifiltered01 = diziFatTRaw;
                // Invoice types whose depoDan effect is Add, excluding the DEPOLARARASI transfer
                // type, make up faz1Id. The null check on depoDan has to run before
                // NasilEtkileniyor is read, or a type with no depoDan entry would throw.
                dizifiltered01 = dizifiltered01.Where(bir => bir.FaturaTipi != Is3.Tipler.enFatTipi.DEPOLARARASI).ToList();
                dizifiltered01 = dizifiltered01.Where(bir => bir.depoDan != null).ToList();
                dizifiltered01 = dizifiltered01.Where(bir => bir.depoDan.NasilEtkileniyor == Is3.Desc.enEtki.Add).ToList();
                dizifiltered01 = dizifiltered01.OrderBy(bir => (bir.FaturaTipi)).ToList();

                // The Degeri values are sorted and joined with OrtElz.VIRGUL, giving the list
                // placed inside "FaturaTipi in (...)" in the trigger condition.
                faz1Id = dizifiltered01.Select(bir => Is3.YrdStrFormat.Degeri(bir.FaturaTipi)).OrderBy(bir => bir).ToList().BirlestirToString(OrtElz.VIRGUL);

                // Same filter with Subtract gives faz2Id, the types that take stock out of
                // depoDAN.
                dizifiltered01 = diziFatTRaw;
                dizifiltered01 = dizifiltered01.Where(bir => bir.FaturaTipi != Is3.Tipler.enFatTipi.DEPOLARARASI).ToList();
                dizifiltered01 = dizifiltered01.Where(bir => bir.depoDan != null).ToList();
                dizifiltered01 = dizifiltered01.Where(bir => bir.depoDan.NasilEtkileniyor == Is3.Desc.enEtki.Subtract).ToList();
                dizifiltered01 = dizifiltered01.OrderBy(bir => (bir.FaturaTipi)).ToList();
                faz2Id = dizifiltered01.Select(bir => Is3.YrdStrFormat.Degeri(bir.FaturaTipi)).OrderBy(bir => bir).ToList().BirlestirToString(OrtElz.VIRGUL);

                /* depolar arasi sekler */
                faz3Id = Is3.YrdStrFormat.Degeri(Is3.Tipler.enFatTipi.DEPOLARARASI).ToString();


                // Insert trigger for incoming stock. Example: a new row with isYanlis 0, an Add
                // type, depoDAN D1, UrunId U1 and esasOlcu_SayisiToplam 2.5 creates (D1, U1, 0, 0)
                // if it is missing, then adds 25000 to its ostatok and stamps sekans.
                trg_allin_one = ins_trg1_Header; ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.FaturaTipi in ({faz1Id})");
                // The insert must come before the update: the update only changes an existing row,
                // so without it the first movement of a depo and urun pair would be lost.
                ins_trg3_Body = _fnTrigger03_body(
                    $"\r\n\tinsert or ignore into {tbl_ostatok_urun} (depo,urun,ostatok,{stn_sekans}) values (new.depoDAN, new.UrunId,0,0);\r\n" +
                    $"\r\n\tupdate {tbl_ostatok_urun} set ostatok = ostatok + {"new.esasOlcu_SayisiToplam".x10kRound()}{update_sekans()} where depo = new.depoDAN and urun = new.UrunId;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);


                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                // Same shape as the incoming trigger, but it subtracts the scaled amount for the
                // types in faz2Id.
                string ins_trg1_Header_cikis = _fnTrigger01_header(tbl_ostatok_urun + "_ekleme_cikis", tblMapVwHarekt.TableName, false);
                trg_allin_one = ins_trg1_Header_cikis; ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.FaturaTipi in ({faz2Id})");
                ins_trg3_Body = _fnTrigger03_body(
                    $"\r\n\tinsert or ignore into {tbl_ostatok_urun} (depo,urun,ostatok,{stn_sekans}) values (new.depoDAN, new.UrunId,0,0);\r\n" +
                    $"\r\n\tupdate {tbl_ostatok_urun} set ostatok = ostatok - {"new.esasOlcu_SayisiToplam".x10kRound()}{update_sekans()} where depo = new.depoDAN and urun = new.UrunId;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                // Transfer trigger. Both depo rows are created first, then the amount is taken
                // from depoDAN and added to depoYA. A transfer of 3 moves 30000 from one row to
                // the other, so the sum over all depo values stays the same.
                string ins_trg1_Header_depoarasi = _fnTrigger01_header(tbl_ostatok_urun + "_ekleme_depoarasi", tblMapVwHarekt.TableName, false);
                trg_allin_one = ins_trg1_Header_depoarasi; ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.FaturaTipi in ({faz3Id})");
                ins_trg3_Body = _fnTrigger03_body(
                    $" \r\n\tinsert or ignore into {tbl_ostatok_urun} (depo,urun,ostatok,{stn_sekans}) values (new.depoDAN, new.UrunId,0,0);" +
                    $"\r\n\tinsert or ignore into {tbl_ostatok_urun} (depo,urun,ostatok,{stn_sekans}) values (new.depoYA,new.UrunId,0,0);\r\n" +
                    $"\r\n\tupdate {tbl_ostatok_urun} set ostatok = ostatok - {"new.esasOlcu_SayisiToplam".x10kRound()}{update_sekans()} where depo = new.depoDAN and urun = new.UrunId;" +
                    $"\r\n\tupdate {tbl_ostatok_urun} set ostatok = ostatok + {"new.esasOlcu_SayisiToplam".x10kRound()}{update_sekans()} where depo = new.depoYA and urun = new.UrunId;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                // Delete triggers read the old row and apply the opposite sign of the matching
                // insert trigger. Deleting the 2.5 incoming row from the example subtracts 25000,
                // which brings the balance back to its value before the insert.
                string del_trg1_Header = _fnTrigger01_header(tbl_ostatok_urun + "_silme_giris", tblMapVwHarekt.TableName, true);
                trg_allin_one = del_trg1_Header; ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.FaturaTipi in ({faz1Id})");
                ins_trg3_Body = _fnTrigger03_body(
                     $" \r\n\tinsert or ignore into {tbl_ostatok_urun} (depo,urun,ostatok,{stn_sekans}) values (old.depoDAN, old.UrunId,0,0);\r\n" +
                     $"\r\n\tupdate {tbl_ostatok_urun} set ostatok = ostatok - {"old.esasOlcu_SayisiToplam".x10kRound()}{update_sekans()} where depo = old.depoDAN and urun = old.UrunId;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                // Undoes an outgoing movement by adding the old amount back to depoDAN.
                string del_trg1_Header_cikis = _fnTrigger01_header(tbl_ostatok_urun + "_silme_cikis", tblMapVwHarekt.TableName, true);
                trg_allin_one = del_trg1_Header_cikis; ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.FaturaTipi in ({faz2Id})");
                ins_trg3_Body = _fnTrigger03_body(
                    $" \r\n\tinsert or ignore into {tbl_ostatok_urun} (depo,urun,ostatok,{stn_sekans}) values (old.depoDAN, old.UrunId,0,0);\r\n" +
                    $"\r\n\tupdate {tbl_ostatok_urun} set ostatok = ostatok + {"old.esasOlcu_SayisiToplam".x10kRound()}{update_sekans()} where depo = old.depoDAN and urun = old.UrunId;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                // Undoes a transfer: the amount goes back to depoDAN and comes off depoYA.
                string del_trg1_Header_depoarasi = _fnTrigger01_header(tbl_ostatok_urun + "_silme_depoarasi", tblMapVwHarekt.TableName, true);
                trg_allin_one = del_trg1_Header_depoarasi; ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.FaturaTipi in ({faz3Id})");
                ins_trg3_Body = _fnTrigger03_body(
                     $" \r\n\tinsert or ignore into {tbl_ostatok_urun} (depo,urun,ostatok,{stn_sekans}) values (old.depoDAN, old.UrunId,0,0);" +
                     $"\r\n\tinsert or ignore into {tbl_ostatok_urun} (depo,urun,ostatok,{stn_sekans}) values (old.depoYA,old.UrunId,0,0);\r\n" +
                     $"\r\n\tupdate {tbl_ostatok_urun} set ostatok = ostatok + {"old.esasOlcu_SayisiToplam".x10kRound()}{update_sekans()} where depo = old.depoDAN and urun = old.UrunId;" +
                     $"\r\n\tupdate {tbl_ostatok_urun} set ostatok = ostatok - {"old.esasOlcu_SayisiToplam".x10kRound()}{update_sekans()} where depo = old.depoYA and urun = old.UrunId;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);
            }
            return netije;
        }
        /// <summary>
        /// Builds the ostatok_hesap table, its sekans index and six triggers on the table mapped to
        /// KassaHerekedi. These keep one balance per hesap, from id_defter1 and, for transfers,
        /// id_defter2. The conditions test the row's Tipi column against the cash type lists.
        /// </summary>
        private static List<string> _fnTriggers_HesapOstatok(SQLiteConnection dCon)
        {
            List<string> netije = new List<string>();
            var nused01 = dCon.GetMapping<Is3.Islemler.Fatura>();
            // Only its table name is used, as the table these triggers watch.
            TableMapping tblMapKasHareket = dCon.GetMapping<Is3.Islemler.KassaHerekedi>();
            List<Is3.Desc.descFatura> diziFatTRaw = Is3.Desc.descFatura.tipler_DepoyuEtkileyen.Select(bir => Is3.Desc.GiveDescription.fnDescFat(bir)).ToList();
            // Descriptions of every cash type in tipler_Olusturulabilen; each list below is
            // filtered from them.
            List<Is3.Desc.descKasaIslemi> diziKasTRaw = Is3.Desc.descKasaIslemi.tipler_Olusturulabilen.Select(bir => Is3.Desc.GiveDescription.fnDescKasa(bir)).ToList();
            {
                string faz1Id = OrtElz.BOSH;
                string faz2Id = OrtElz.BOSH;
                string faz3Id = OrtElz.BOSH;

                List<Is3.Desc.descKasaIslemi> dizifiltered01;

                // The primary key on hesap gives one balance row per hesap, so "insert or ignore"
                // adds at most one.
                string ac_ost = $"CREATE TABLE IF NOT EXISTS {tbl_ostatok_hesap} (hesap text not null, {stn_ostatok_sekans_definition}, primary key(hesap));";
                netije.Add(ac_ost);
                netije.Add(_fnsekansindex(tbl_ostatok_hesap));

                // Cash types whose hesapDan effect is Add, excluding the hesaplarArasi transfer
                // type, make up faz1Id. The null check has to run before NasilEtkileniyor is read.
                dizifiltered01 = diziKasTRaw;
                dizifiltered01 = dizifiltered01.Where(bir => bir.IslemTipi != Is3.Tipler.enKasIslTipi.hesaplarArasi).ToList();
                dizifiltered01 = dizifiltered01.Where(bir => bir.hesapDan != null).ToList();
                dizifiltered01 = dizifiltered01.Where(bir => bir.hesapDan.NasilEtkileniyor == Is3.Desc.enEtki.Add).ToList();
                dizifiltered01 = dizifiltered01.OrderBy(bir => (bir.IslemTipi)).ToList();
                faz1Id = dizifiltered01.Select(bir => Is3.YrdStrFormat.Degeri(bir.IslemTipi)).OrderBy(bir => bir).ToList().BirlestirToString(OrtElz.VIRGUL);

                // Same filter with Subtract gives faz2Id.
                dizifiltered01 = diziKasTRaw;
                dizifiltered01 = dizifiltered01.Where(bir => bir.IslemTipi != Is3.Tipler.enKasIslTipi.hesaplarArasi).ToList();
                dizifiltered01 = dizifiltered01.Where(bir => bir.hesapDan != null).ToList();
                dizifiltered01 = dizifiltered01.Where(bir => bir.hesapDan.NasilEtkileniyor == Is3.Desc.enEtki.Subtract).ToList();
                dizifiltered01 = dizifiltered01.OrderBy(bir => bir.IslemTipi).ToList();
                faz2Id = dizifiltered01.Select(bir => Is3.YrdStrFormat.Degeri(bir.IslemTipi)).OrderBy(bir => bir).ToList().BirlestirToString(OrtElz.VIRGUL);

                // hesaplarArasi is handled by the two-sided triggers below.
                faz3Id = Is3.YrdStrFormat.Degeri(Is3.Tipler.enKasIslTipi.hesaplarArasi).ToString();

                string ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_hesap + "_ekleme_giris", tblMapKasHareket.TableName, false);

                string ins_trg2_Condition = OrtElz.BOSH; string ins_trg3_Body = OrtElz.BOSH;
                string trg_allin_one = OrtElz.BOSH;

                // Adds the scaled Miktari to the id_defter1 balance when a row of an Add type is
                // inserted.
                trg_allin_one = ins_trg1_Header; ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.Tipi in ({faz1Id})");
                ins_trg3_Body = _fnTrigger03_body(
                    $"\r\n\tinsert or ignore into {tbl_ostatok_hesap} (hesap,ostatok,{stn_sekans}) values (new.id_defter1,0,0);\r\n" +
                    $"\r\n\tupdate {tbl_ostatok_hesap} set ostatok = ostatok + {"new.Miktari".x10kRound()}{update_sekans()} where hesap = new.id_defter1;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                string ins_trg1_Header_cikis = _fnTrigger01_header(tbl_ostatok_hesap + "_ekleme_cikis", tblMapKasHareket.TableName, false);
                // Subtracts the scaled Miktari from id_defter1 for Subtract types.
                trg_allin_one = ins_trg1_Header_cikis; ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.Tipi in ({faz2Id})");
                ins_trg3_Body = _fnTrigger03_body(
                    $"\r\n\tinsert or ignore into {tbl_ostatok_hesap} (hesap,ostatok,{stn_sekans}) values (new.id_defter1,0,0);\r\n" +
                    $"\r\n\tupdate {tbl_ostatok_hesap} set ostatok = ostatok - {"new.Miktari".x10kRound()}{update_sekans()} where hesap = new.id_defter1;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                // Transfer between hesap values: Miktari comes off id_defter1 and
                // Miktar_VaranHesabA goes onto id_defter2. The two amounts are separate columns,
                // so the totals of the two balances need not change by the same number.
                string ins_trg1_Header_defterlerarasi = _fnTrigger01_header(tbl_ostatok_hesap + "_ekleme_defterlerarasi", tblMapKasHareket.TableName, false);
                trg_allin_one = ins_trg1_Header_defterlerarasi; ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.Tipi in ({faz3Id})");
                ins_trg3_Body = _fnTrigger03_body(
                    $"\r\n\tinsert or ignore into {tbl_ostatok_hesap} (hesap,ostatok,{stn_sekans}) values (new.id_defter1,0,0);" +
                    $"\r\n\tinsert or ignore into {tbl_ostatok_hesap} (hesap,ostatok,{stn_sekans}) values (new.id_defter2,0,0);\r\n" +
                    $"\r\n\tupdate {tbl_ostatok_hesap} set ostatok = ostatok - {"new.Miktari".x10kRound()}{update_sekans()} where hesap = new.id_defter1;" +
                    $"\r\n\tupdate {tbl_ostatok_hesap} set ostatok = ostatok + {"new.Miktar_VaranHesabA".x10kRound()}{update_sekans()} where hesap = new.id_defter2;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                // Delete triggers reverse the insert triggers with the same type lists, using the
                // old row's id_defter1, id_defter2, Miktari and Miktar_VaranHesabA.
                string del_trg1_Header = _fnTrigger01_header(tbl_ostatok_hesap + "_silme_giris", tblMapKasHareket.TableName, true);
                trg_allin_one = del_trg1_Header; ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.Tipi in ({faz1Id})");
                ins_trg3_Body = _fnTrigger03_body(
                     $"\r\n\tinsert or ignore into {tbl_ostatok_hesap} (hesap,ostatok,{stn_sekans}) values (old.id_defter1,0,0);\r\n" +
                     $"\r\n\tupdate {tbl_ostatok_hesap} set ostatok = ostatok - {"old.Miktari".x10kRound()}{update_sekans()} where hesap = old.id_defter1;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                string del_trg1_Header_cikis = _fnTrigger01_header(tbl_ostatok_hesap + "_silme_cikis", tblMapKasHareket.TableName, true);
                trg_allin_one = del_trg1_Header_cikis; ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.Tipi in ({faz2Id})");
                ins_trg3_Body = _fnTrigger03_body(
                    $"\r\n\tinsert or ignore into {tbl_ostatok_hesap} (hesap,ostatok,{stn_sekans}) values (old.id_defter1,0,0);\r\n" +
                    $"\r\n\tupdate {tbl_ostatok_hesap} set ostatok = ostatok + {"old.Miktari".x10kRound()}{update_sekans()} where hesap = old.id_defter1;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);

                trg_allin_one = OrtElz.BOSH; ins_trg2_Condition = OrtElz.BOSH; ins_trg3_Body = OrtElz.BOSH;
                // Undoes a transfer: Miktari goes back to id_defter1 and Miktar_VaranHesabA comes
                // off id_defter2.
                string del_trg1_Header_defterlerarasi = _fnTrigger01_header(tbl_ostatok_hesap + "_silme_defterlerarasi", tblMapKasHareket.TableName, true);
                trg_allin_one = del_trg1_Header_defterlerarasi; ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.Tipi in ({faz3Id})");
                ins_trg3_Body = _fnTrigger03_body(
                     $"\r\n\tinsert or ignore into {tbl_ostatok_hesap} (hesap,ostatok,{stn_sekans}) values (old.id_defter1,0,0);" +
                     $"\r\n\tinsert or ignore into {tbl_ostatok_hesap} (hesap,ostatok,{stn_sekans}) values (old.id_defter2,0,0);\r\n" +
                     $"\r\n\tupdate {tbl_ostatok_hesap} set ostatok = ostatok + {"old.Miktari".x10kRound()}{update_sekans()} where hesap = old.id_defter1;" +
                     $"\r\n\tupdate {tbl_ostatok_hesap} set ostatok = ostatok - {"old.Miktar_VaranHesabA".x10kRound()}{update_sekans()} where hesap = old.id_defter2;\r\n");
                trg_allin_one = _fnTrigger04_complete(trg_allin_one, ins_trg2_Condition, ins_trg3_Body);
                netije.Add(trg_allin_one);
            }
            return netije;
        }
        /// <summary>
        /// Builds the ostatok_must table, its sekans index and ten triggers. Six of them are on the
        /// KassaHerekedi table and four on the Fatura table, and together they keep one balance per
        /// hesap and must pair. Cash rows use id_defter1/id_must1, plus id_defter2/id_must2 for
        /// transfers, and Miktari; invoice rows use id_defter/id_must1 and ToplamPara.
        /// </summary>
        private static List<string> _fnTriggers_MustOstatok(SQLiteConnection dCon)
        {
            List<string> netije = new List<string>();
            // Two mappings, because the triggers below watch both tables.
            TableMapping tblMapFat = dCon.GetMapping<Is3.Islemler.Fatura>();
            TableMapping tblMapKas = dCon.GetMapping<Is3.Islemler.KassaHerekedi>();

            string ac_ost, lstTiplerEksi, lstTiplerArti, lstFatTiplerArti, lstFatTiplerEksi;
            string ins_trg1_Header, ins_trg2_Condition = OrtElz.BOSH, ins_trg3_Body = OrtElz.BOSH;
            string trg_allin_one;

            // The primary key on hesap,must gives one balance row per pair.
            ac_ost = $"CREATE TABLE IF NOT EXISTS {tbl_ostatok_must} (hesap text not null, must text not null, {stn_ostatok_sekans_definition}, primary key(hesap,must));";
            netije.Add(ac_ost);
            netije.Add(_fnsekansindex(tbl_ostatok_must));

            List<Is3.Desc.descFatura> lstTiplerRaw = Is3.Desc.descFatura.tipler_DepoyuEtkileyen.Select(bir => Is3.Desc.GiveDescription.fnDescFat(bir)).ToList();
            List<Is3.Desc.descKasaIslemi> diziKasTRaw = Is3.Desc.descKasaIslemi.tipler_Olusturulabilen.Select(bir => Is3.Desc.GiveDescription.fnDescKasa(bir)).ToList();

            List<Is3.Desc.descKasaIslemi> dizifiltered01;
            List<Is3.Desc.descFatura> dizifiltered02;

            // Cash types whose musteriDen effect is Add, excluding the musterilerArasi transfer
            // type, form lstTiplerArti; the Subtract ones form lstTiplerEksi. The null check has
            // to run before NasilEtkileniyor is read.
            dizifiltered01 = diziKasTRaw;
            dizifiltered01 = dizifiltered01.Where(bir => bir.IslemTipi != Is3.Tipler.enKasIslTipi.musterilerArasi).ToList();
            dizifiltered01 = dizifiltered01.Where(bir => bir.musteriDen != null).ToList();
            dizifiltered01 = dizifiltered01.Where(bir => bir.musteriDen.NasilEtkileniyor == Is3.Desc.enEtki.Add).ToList();
            dizifiltered01 = dizifiltered01.OrderBy(bir => (bir.IslemTipi)).ToList();
            lstTiplerArti = dizifiltered01.Select(bir => Is3.YrdStrFormat.Degeri(bir.IslemTipi)).OrderBy(bir => bir).ToList().BirlestirToString(OrtElz.VIRGUL);

            dizifiltered01 = diziKasTRaw;
            dizifiltered01 = dizifiltered01.Where(bir => bir.IslemTipi != Is3.Tipler.enKasIslTipi.musterilerArasi).ToList();
            dizifiltered01 = dizifiltered01.Where(bir => bir.musteriDen != null).ToList();
            dizifiltered01 = dizifiltered01.Where(bir => bir.musteriDen.NasilEtkileniyor == Is3.Desc.enEtki.Subtract).ToList();
            dizifiltered01 = dizifiltered01.OrderBy(bir => bir.IslemTipi).ToList();
            lstTiplerEksi = dizifiltered01.Select(bir => Is3.YrdStrFormat.Degeri(bir.IslemTipi)).OrderBy(bir => bir).ToList().BirlestirToString(OrtElz.VIRGUL);

            // Invoice types are sorted by their musteri effect. Unlike the cash lists, no type is
            // excluded here, because invoices have no two-sided transfer trigger.
            dizifiltered02 = lstTiplerRaw;
            dizifiltered02 = dizifiltered02.Where(bir => bir.musteri != null).ToList();
            dizifiltered02 = dizifiltered02.Where(bir => bir.musteri.NasilEtkileniyor == Is3.Desc.enEtki.Add).ToList();
            dizifiltered02 = dizifiltered02.OrderBy(bir => (bir.FaturaTipi)).ToList();
            lstFatTiplerArti = dizifiltered02.Select(bir => Is3.YrdStrFormat.Degeri(bir.FaturaTipi)).OrderBy(bir => bir).ToList().BirlestirToString(OrtElz.VIRGUL);

            dizifiltered02 = lstTiplerRaw;
            dizifiltered02 = dizifiltered02.Where(bir => bir.musteri != null).ToList();
            dizifiltered02 = dizifiltered02.Where(bir => bir.musteri.NasilEtkileniyor == Is3.Desc.enEtki.Subtract).ToList();
            dizifiltered02 = dizifiltered02.OrderBy(bir => (bir.FaturaTipi)).ToList();
            lstFatTiplerEksi = dizifiltered02.Select(bir => Is3.YrdStrFormat.Degeri(bir.FaturaTipi)).OrderBy(bir => bir).ToList().BirlestirToString(OrtElz.VIRGUL);

            // Names carry kasa or fat as well as the table name, so the ten trigger names stay
            // distinct and _fnTrigger04_complete still finds ostatok_must in each header.
            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_kasa_ekleme_cogaltan", tblMapKas.TableName, false);
            ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.Tipi in ({lstTiplerArti})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (new.id_defter1, new.id_must1, 0,0);\r\n" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok + {"new.Miktari".x10kRound()}{update_sekans()} where hesap = new.id_defter1 and must = new.id_must1;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_kasa_ekleme_azaltan", tblMapKas.TableName, false);
            ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.Tipi in ({lstTiplerEksi})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (new.id_defter1, new.id_must1, 0,0);\r\n" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok - {"new.Miktari".x10kRound()}{update_sekans()} where hesap = new.id_defter1 and must = new.id_must1;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            // The transfer between must values adds Miktari to the id_defter1/id_must1 balance and
            // subtracts Miktar_VaranHesabA from the id_defter2/id_must2 balance. This is the
            // opposite sign of the hesap transfer trigger.
            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_kasa_ekleme_mustlerarasi", tblMapKas.TableName, false);
            ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.Tipi in ({Is3.YrdStrFormat.Degeri(Is3.Tipler.enKasIslTipi.musterilerArasi)})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (new.id_defter1, new.id_must1, 0,0);" +
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (new.id_defter2, new.id_must2, 0,0);\r\n" +
                $"\t\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok + {"new.Miktari".x10kRound()}{update_sekans()} where hesap = new.id_defter1 and must = new.id_must1;" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok - {"new.Miktar_VaranHesabA".x10kRound()}{update_sekans()} where hesap = new.id_defter2 and must = new.id_must2;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            // The cash delete triggers reverse the matching insert triggers using the old row.
            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_kasa_silme_cogaltan", tblMapKas.TableName, true);
            ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.Tipi in ({lstTiplerArti})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (old.id_defter1, old.id_must1, 0,0);\r\n" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok - {"old.Miktari".x10kRound()}{update_sekans()} where hesap = old.id_defter1 and must = old.id_must1;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_kasa_silme_azaltan", tblMapKas.TableName, true);
            ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.Tipi in ({lstTiplerEksi})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (old.id_defter1, old.id_must1, 0,0);\r\n" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok + {"old.Miktari".x10kRound()}{update_sekans()} where hesap = old.id_defter1 and must = old.id_must1;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            // Undoes the must transfer: Miktari comes off the first pair and Miktar_VaranHesabA
            // goes back onto the second.
            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_kasa_silme_mustlerarasi", tblMapKas.TableName, true);
            ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.Tipi in ({Is3.YrdStrFormat.Degeri(Is3.Tipler.enKasIslTipi.musterilerArasi)})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (old.id_defter1, old.id_must1, 0,0);" +
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (old.id_defter2, old.id_must2, 0,0);\r\n" +
                $"\t\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok - {"old.Miktari".x10kRound()}{update_sekans()} where hesap = old.id_defter1 and must = old.id_must1;" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok + {"old.Miktar_VaranHesabA".x10kRound()}{update_sekans()} where hesap = old.id_defter2 and must = old.id_must2;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            // Invoice triggers test new.Tipi on the Fatura table against the invoice type lists
            // and move the scaled ToplamPara on the id_defter/id_must1 balance.
            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_fat_ekleme_cogaltan", tblMapFat.TableName, false);
            ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.Tipi in ({lstFatTiplerArti})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (new.id_defter, new.id_must1, 0,0);\r\n" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok + {"new.ToplamPara".x10kRound()}{update_sekans()} where hesap = new.id_defter and must = new.id_must1;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_fat_ekleme_azaltan", tblMapFat.TableName, false);
            ins_trg2_Condition = _fnTrigger02_condition($"new.isYanlis = 0 and new.Tipi in ({lstFatTiplerEksi})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (new.id_defter, new.id_must1, 0,0);\r\n" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok - {"new.ToplamPara".x10kRound()}{update_sekans()} where hesap = new.id_defter and must = new.id_must1;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            // The invoice delete triggers reverse the invoice insert triggers.
            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_fat_silme_cogaltan", tblMapFat.TableName, true);
            ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.Tipi in ({lstFatTiplerArti})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (old.id_defter, old.id_must1, 0,0);\r\n" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok - {"old.ToplamPara".x10kRound()}{update_sekans()} where hesap = old.id_defter and must = old.id_must1;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);

            ins_trg1_Header = _fnTrigger01_header(tbl_ostatok_must + "_fat_silme_azaltan", tblMapFat.TableName, true);
            ins_trg2_Condition = _fnTrigger02_condition($"old.isYanlis = 0 and old.Tipi in ({lstFatTiplerEksi})");
            ins_trg3_Body = _fnTrigger03_body(
                $"\r\n\tinsert or ignore into {tbl_ostatok_must} (hesap,must,ostatok,{stn_sekans}) values (old.id_defter, old.id_must1, 0,0);\r\n" +
                $"\r\n\tupdate {tbl_ostatok_must} set ostatok = ostatok + {"old.ToplamPara".x10kRound()}{update_sekans()} where hesap = old.id_defter and must = old.id_must1;\r\n");
            trg_allin_one = _fnTrigger04_complete(ins_trg1_Header, ins_trg2_Condition, ins_trg3_Body);
            netije.Add(trg_allin_one);
            return netije;
        }
        /// <summary>
        /// Returns the distinct non-empty subType values of cash rows whose Tipi is tipAnaKasanin,
        /// or one of its inner types. The rows are filtered by status unless status is beraber. The
        /// list stays empty when no row matches.
        /// </summary>
        public static List<string> Query_KassaSubtypes(long tipAnaKasanin, Is3.Tipler.enYanlisDogru status = Is3.Tipler.enYanlisDogru.sadeceDogrular)
        {
            List<string> netije = new List<string>();
            Is3.Desc.descKasaIslemi tipOrnegi = Is3.Desc.GiveDescription.fnDescKasa(tipAnaKasanin);
            // Starts with the single given type. When its description has IsHepsiTipi set, it uses
            // a copy of lstIcindekiTipler from HelperJson.DerinKopyaJson instead.
            List<long> tiplerListesi = tipAnaKasanin.fnTekObjeListeHalinde();
            if (tipOrnegi.IsHepsiTipi == true)
            {
                tiplerListesi = HelperJson.DerinKopyaJson(tipOrnegi.lstIcindekiTipler);
            }

            // The result is whatever the callback stores in netije; if the callback has not run by
            // the time DoDatabaseJob returns, the empty list is returned.
            Is3.Islemler.YerliDb.DoDatabaseJob(dCon =>
            {
                var lpNedir = Uzantilar_String.BirlestirToString(tiplerListesi, OrtElz.VIRGUL);
                var net1 = SqlMap.fnTableName<Is3.Islemler.KassaHerekedi>();
                // sadeceDogrular, the default, filters on the Dogry value and sadeceYanlislar on
                // the Yalnys value. beraber sets net2 to null, so no StatusIsAktif test is added.
                var net2 = Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Dogry).ToString();
                if (status == Is3.Tipler.enYanlisDogru.sadeceYanlislar)
                {
                    net2 = Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Yalnys).ToString();
                }
                if (status == Is3.Tipler.enYanlisDogru.beraber) { net2 = null; }
                string preQuery =
                    $"SELECT DISTINCT {SqlMap.Kasa.subType} AS {"Yazi"} " +
                    $"FROM {SqlMap.Kasa.TABLE_NAME} " +
                    $"WHERE {SqlMap.Kasa.Tipi} IN ({lpNedir}) "
                    ;
                if (net2 != null)
                {
                    preQuery += $"AND {SqlMap.Kasa.StatusIsAktif} = {net2} ";
                }
                // Rows with a null or empty subType are left out, so no blank entry reaches the
                // list.
                preQuery += $"AND {SqlMap.Kasa.subType} IS NOT NULL AND {SqlMap.Kasa.subType} <> ''";
                List<IdToString<string>> qwe1 = dCon.CreateCommand(preQuery).ExecuteQuery<IdToString<string>>();
                if (qwe1.isVarElemanBunda())
                {
                    // The values go through SafeString and then _fnMakeUniqueAndSort, so entries
                    // that differ only after SafeString collapse into one.
                    netije = qwe1.Select(bir => Uzantilar_String.SafeString(bir.Yazi))._fnMakeUniqueAndSort(true);
                }
            });
            return netije;
        }
        /// <summary>
        /// Returns the distinct Bellik values that start with '#' from invoices of one type, or of
        /// every creatable type, with the same status handling as Query_KassaSubtypes.
        /// </summary>
        public static List<string> Query_FaturaHashBelliks(long tipFaturanin, Is3.Tipler.enYanlisDogru status = Is3.Tipler.enYanlisDogru.sadeceDogrular)
        {
            List<string> netije = new List<string>();
            List<long> tiplerListesi = new List<long>();
            // OrtElz.LongNoId means no type was given, and the list then stays empty. The next
            // check swaps in the Id of every type in oc_Fatura_Tipleri_Olusturulabilen.
            if (tipFaturanin != OrtElz.LongNoId)
            {
                tiplerListesi = tipFaturanin.fnTekObjeListeHalinde();
            }
            if (tiplerListesi.isYokElemanBunda())
            {
                tiplerListesi = Is3.TiplerCols.oc_Fatura_Tipleri_Olusturulabilen.Select(uno => uno.Id).ToList();
            }
            Is3.Islemler.YerliDb.DoDatabaseJob(dCon =>
            {
                var lpNedir = tiplerListesi.BirlestirToString(OrtElz.VIRGUL);
                var net1 = SqlMap.fnTableName<Is3.Islemler.Fatura>();
                var net2 = Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Dogry).ToString();
                if (status == Is3.Tipler.enYanlisDogru.sadeceYanlislar)
                {
                    net2 = Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Yalnys).ToString();
                }
                if (status == Is3.Tipler.enYanlisDogru.beraber) { net2 = null; }
                string preQuery =
                    $"SELECT DISTINCT {SqlMap.Fat.Bellik} AS {"Yazi"} " +
                    $"FROM {SqlMap.Fat.TABLE_NAME} " +
                    $"WHERE {SqlMap.Fat.Tipi} IN ({lpNedir}) "
                    ;
                if (net2 != null)
                {
                    preQuery += $"AND {SqlMap.Fat.StatusIsAktif} = {net2} ";
                }
                // LIKE '#%' keeps only values whose first character is '#'.
                preQuery += $"AND {SqlMap.Fat.Bellik} IS NOT NULL AND {SqlMap.Fat.Bellik} <> '' AND {SqlMap.Fat.Bellik} LIKE '#%'";
                List<IdToString<string>> qwe1 = dCon.CreateCommand(preQuery).ExecuteQuery<IdToString<string>>();
                if (qwe1.isVarElemanBunda())
                {
                    netije = qwe1.Select(bir => Uzantilar_String.SafeString(bir.Yazi))._fnMakeUniqueAndSort(true);
                }
            });
            return netije;
        }
        #endregion
        #region #trigger_conditions
        /// <summary>
        /// Wraps an SQL expression so that an amount becomes an integer count of ten-thousandths.
        /// For example, 1.23456 * 10000 = 12345.6, which rounds to 12346, and 2.5 becomes 25000.
        /// The balance columns and report sums are stored as these bigint values.
        /// </summary>
        public static string x10kRound(this string sutun)
        {
            return "cast(round(" + sutun + " * 10000,0) as bigint)";
        }
        #endregion
        /// <summary>
        /// Returns CREATE INDEX IF NOT EXISTS and DROP INDEX IF EXISTS statements for the invoice,
        /// cash, KayitliBuyruk, KayitliWaka and GaralamaKayitli tables. Every statement is guarded,
        /// so the list can be run again on a database that already has them. dCon is not read.
        /// </summary>
        public static List<string> fnCompositeIndexes(SQLiteConnection dCon)
        {
            List<string> netije = new List<string>();
            /* FATURALAR */
            string prefix = "create index if not exists idx_", sufix = OrtElz.BOSH;
            /* fatura */
            sufix = $"fatura_tarih_status on {SqlMap.Fat.TABLE_NAME} ({SqlMap.Fat.Tarihi} , {SqlMap.Fat.isYanlis})";
            netije.Add(prefix + sufix);
            // Drops any index named idx_fatura_status_tarih; the one above indexes the same two
            // columns with Tarihi first.
            netije.Add("drop index if exists idx_fatura_status_tarih");
            /* tarihi (Fatura) */
            sufix = $"fatura_status_tarih_must on {SqlMap.Fat.TABLE_NAME} ({SqlMap.Fat.isYanlis} , {SqlMap.Fat.Tarihi} , {SqlMap.Fat.id_must1})";
            netije.Add(prefix + sufix);
            /* kasa */
            sufix = $"kasa_tarih_status on {SqlMap.Kasa.TABLE_NAME} ({SqlMap.Kasa.Tarihi} , {SqlMap.Kasa.isYanlis})";
            netije.Add(prefix + sufix);


            // Covers lookups on id_must1 alone, or on id_must1 and id_must2.
            sufix = $"kasa_must1_must_2 on {SqlMap.Kasa.TABLE_NAME} ({SqlMap.Kasa.id_must1} , {SqlMap.Kasa.id_must2})";
            netije.Add(prefix + sufix);
            // Drops any index named idx_kasa_status_tarih; the next index starts with the same two
            // columns and adds both must columns.
            netije.Add("drop index if exists idx_kasa_status_tarih");
            sufix = $"kasa_status_tarih_must on {SqlMap.Kasa.TABLE_NAME} ({SqlMap.Kasa.isYanlis} , {SqlMap.Kasa.Tarihi} , {SqlMap.Kasa.id_must1} , {SqlMap.Kasa.id_must2})";
            netije.Add(prefix + sufix);

            /* Buyruk */
            sufix = $"buyruk_status_terminal on {SqlMap.KayitliBuyruk.TABLE_NAME} ({SqlMap.KayitliBuyruk.fnStnAdi("StatusIsAktif")} , {SqlMap.KayitliBuyruk.fnStnAdi("destTerminal")})";
            netije.Add(prefix + sufix);
            sufix = $"buyruk_terminal_status on {SqlMap.KayitliBuyruk.TABLE_NAME} ({SqlMap.KayitliBuyruk.fnStnAdi("destTerminal")} , {SqlMap.KayitliBuyruk.fnStnAdi("StatusIsAktif")})";
            netije.Add(prefix + sufix);


            // The same two column orders for aramasi_neyin and olay_tipi.
            sufix = $"wakaparsed_aramaneyin_olay_tipi on {SqlMap.KayitliWaka.TABLE_NAME} ({SqlMap.KayitliWaka.fnStnAdi("aramasi_neyin")} , {SqlMap.KayitliWaka.fnStnAdi("olay_tipi")})";
            netije.Add(prefix + sufix);
            sufix = $"wakaparsed_olay_tipi_aramasineyin on {SqlMap.KayitliWaka.TABLE_NAME} ({SqlMap.KayitliWaka.fnStnAdi("olay_tipi")} , {SqlMap.KayitliWaka.fnStnAdi("aramasi_neyin")})";
            netije.Add(prefix + sufix);


            /* garalama */
            sufix = $"garalama_tip_status on {SqlMap.GaralamaKayitli.TABLE_NAME} ({SqlMap.GaralamaKayitli.tipGaralama} , {SqlMap.GaralamaKayitli.StatusIsAktif})";
            netije.Add(prefix + sufix);
            sufix = $"garalama_tip_status_tarih on {SqlMap.GaralamaKayitli.TABLE_NAME} ({SqlMap.GaralamaKayitli.tipGaralama} , {SqlMap.GaralamaKayitli.StatusIsAktif}, {SqlMap.GaralamaKayitli.tarihi})";
            netije.Add(prefix + sufix);
            return netije;
        }

        /// <summary>
        /// Runs SELECT DISTINCT on one column of T's table and returns each value as Yazi.
        /// distinctByColumn goes into the SQL as written, so it must be a column name or SQL
        /// expression.
        /// </summary>
        public static List<IdToString<string>> Query_FatKasaMalakisiDistinct<T>(SQLiteConnection dCon, string distinctByColumn) where T : class
        {
            string tablename = SqlMap.fnTableName<T>();
            string stn_alias = "Yazi";
            string preQuery = $"SELECT DISTINCT {distinctByColumn} AS {stn_alias} FROM {tablename}";
            return dCon.CreateCommand(preQuery).ExecuteQuery<IdToString<string>>();
        }
        /// <summary>
        /// Returns a command without running it. sqlite-net's GenerateCommand puts the given
        /// selection in place of the select list, while keeping srg's own filters, order and
        /// paging. The alias Yazi lets the rows load as IdToString&lt;string&gt;.
        /// </summary>
        public static SQLiteCommand Query_BabaZarfId_fat_dan(this TableQuery<Is3.Islemler.Fatura> srg)
        {
            string stn_alias = "Yazi";
            return srg.GenerateCommand($"{SqlMap.Fat.sluj_babaZarfId} as {stn_alias}");
        }
        /// <summary>
        /// Builds the same selection for a cash query, with the column name taken from
        /// SqlMap.Fat.sluj_babaZarfId.
        /// </summary>
        public static SQLiteCommand Query_BabaZarfId_kasa_dan(this TableQuery<Is3.Islemler.KassaHerekedi> srg)
        {
            string stn_alias = "Yazi";
            return srg.GenerateCommand($"{SqlMap.Fat.sluj_babaZarfId} as {stn_alias}");
        }
        /// <summary>
        /// Selects the sluj_fat_kodutxt_lowered column of each invoice matched by srg, under the
        /// alias Yazi.
        /// </summary>
        public static SQLiteCommand Query_ForFatKodlarTxt(TableQuery<Is3.Islemler.Fatura> srg)
        {
            string stn_alias = "Yazi";
            return srg.GenerateCommand($"{SqlMap.Fat.sluj_fat_kodutxt_lowered} as {stn_alias}");
        }
        /// <summary>
        /// Selects the column mapped to id_property_name on KayitliWaka, named by property rather
        /// than by column, under the alias Yazi.
        /// </summary>
        public static SQLiteCommand Query_Aramalar_Idler_Waka(TableQuery<Is3.Islemler.YerliDb.KayitliWaka> srg, string id_property_name)
        {
            string stn_alias = "Yazi";
            return srg.GenerateCommand($"{SqlMap.fnStnAdi<Is3.Islemler.YerliDb.KayitliWaka>(id_property_name)} as {stn_alias}");
        }
        /// <summary>
        /// Selects the invoice column mapped to id_property_name under the alias Yazi.
        /// </summary>
        public static SQLiteCommand Query_Aramalar_Idler_Fat(TableQuery<Is3.Islemler.Fatura> srg, string id_property_name)
        {
            string stn_alias = "Yazi";
            return srg.GenerateCommand($"{SqlMap.Fat.fnStnAdi(id_property_name)} as {stn_alias}");
        }
        /// <summary>
        /// Selects the cash column mapped to id_property_name under the alias Yazi.
        /// </summary>
        public static SQLiteCommand Query_Aramalar_Idler_Kasa(TableQuery<Is3.Islemler.KassaHerekedi> srg, string id_property_name)
        {
            string stn_alias = "Yazi";
            return srg.GenerateCommand($"{SqlMap.Kasa.fnStnAdi(id_property_name)} as {stn_alias}");
        }
        /// <summary>
        /// Selects the KayitliGaralama column mapped to id_property_name under the alias Yazi.
        /// </summary>
        public static SQLiteCommand Query_Aramalar_Idler_GaralamaFaktura(TableQuery<Is3.Islemler.YerliDb.KayitliGaralama> srg, string id_property_name)
        {
            string stn_alias = "Yazi";
            return srg.GenerateCommand($"{SqlMap.fnStnAdi<Is3.Islemler.YerliDb.KayitliGaralama>(id_property_name)} as {stn_alias}");
        }
        /// <summary>
        /// Fills three pairs of select and group-by fragments that give the hesap and must balances
        /// from the source rows rather than from ostatok_must. The pairs cover invoices, cash rows
        /// on the first pair, and the receiving side of must transfers. All three select the same
        /// four aliases, so their rows share one shape.
        /// </summary>
        public static void QueryString_ForOstatokMust(out string fat_select_qry, out string fat_group_qry, out string kasa_select_qry, out string kasa_group_qry, out string kasa_mustara_select_qry, out string kasa_mustara_group_qry)
        {
            new Is3.Islemler.Raporlar._rprMust_Kop._Yrd_Durum_Must();
            var id_must = "id_must";
            var id_defter = "id_defter";

            var miktarCogalan = "miktar_cogalan";
            var miktarAzalan = "miktar_azalan";

            // Each invoice row counts its scaled ToplamPara in miktar_cogalan when Tipi is in
            // lstTipler_Giren, in miktar_azalan when it is in lstTipler_Cikan, and adds 0
            // otherwise.
            fat_select_qry =
            $"{SqlMap.Fat.id_defter} as {id_defter} , {SqlMap.Fat.id_must1} as {id_must} , \n" +
            $"sum(case when {SqlMap.Fat.Tipi} in ({Is3.Islemler.Isl_Fatura.lstTipler_Giren.BirlestirToString(",")}) then {SqlMap.Fat.ToplamPara.x10kRound()} else 0 end) as {miktarCogalan} , \n" +
            $"sum(case when {SqlMap.Fat.Tipi} in ({Is3.Islemler.Isl_Fatura.lstTipler_Cikan.BirlestirToString(",")}) then {SqlMap.Fat.ToplamPara.x10kRound()} else 0 end) as {miktarAzalan} "
            ;
            fat_group_qry =
            $"{SqlMap.Fat.id_defter} , {SqlMap.Fat.id_must1}"
            ;
            // Cash rows on id_defter1/id_must1 are split by the type lists
            // tipler_MustDen_Cogaltanlar and tipler_MustDEN_Azaltanlar, with the scaled Miktari.
            kasa_select_qry =
            $"{SqlMap.Kasa.id_defter1} as {id_defter} , {SqlMap.Kasa.id_must1} as {id_must} , \n" +
            $"sum(case when {SqlMap.Kasa.Tipi} in ({Is3.Desc.descKasaIslemi.tipler_MustDen_Cogaltanlar.BirlestirToString(",")}) then {SqlMap.Kasa.Miktari.x10kRound()} else 0 end) as {miktarCogalan} , \n" +
            $"sum(case when {SqlMap.Kasa.Tipi} in ({Is3.Desc.descKasaIslemi.tipler_MustDEN_Azaltanlar.BirlestirToString(",")}) then {SqlMap.Kasa.Miktari.x10kRound()} else 0 end) as {miktarAzalan} "
            ;
            kasa_group_qry =
            $"{SqlMap.Kasa.id_defter1} , {SqlMap.Kasa.id_must1}"
            ;
            // The receiving side of a musterilerArasi transfer is grouped on id_defter2/id_must2,
            // with miktar_cogalan fixed at 0 and the scaled Miktar_VaranHesabA as miktar_azalan.
            kasa_mustara_select_qry =
    $"{SqlMap.Kasa.id_defter2} as {id_defter} , {SqlMap.Kasa.id_must2} as {id_must} , \n" +
    $"0 as {miktarCogalan} , \n" +
    $"sum(case when {SqlMap.Kasa.Tipi} in ({Is3.YrdStrFormat.Degeri(Is3.Tipler.enKasIslTipi.musterilerArasi)}) then {SqlMap.Kasa.Miktar_VaranHesabA.x10kRound()} else 0 end) as {miktarAzalan} "
    ;
            kasa_mustara_group_qry =
            $"{SqlMap.Kasa.id_defter2} , {SqlMap.Kasa.id_must2}"
            ;
        }

        /// <summary>
        /// Fills the select and group-by fragments for hesap balances from cash rows. Rows are
        /// grouped by the id_defter1 and id_defter2 pair, and three scaled sums are split by the
        /// type lists tipler_HesapDAN_Azaltanlar, tipler_HesapDAN_Cogaltanlar and
        /// tipler_HesabA_Cogaltanlar. dCon is not read.
        /// </summary>
        public static void QueryString_ForDefterOstatokParada(SQLiteConnection dCon, out string select_qry, out string group_qry)
        {
            new Is3.Islemler.Raporlar._rpr_DepderinYagdayy._YrdDefterDurumu2();

            var alan01 = "id_defter1";
            var alan02 = "id_defter2";
            var alan03 = "hesapDAN_azalan";
            var alan04 = "hesapDAN_cogalan";
            var alan05 = "hesaBA_cogalan";
            var tipler_HesapDAN_Azaltanlar = Is3.Desc.descKasaIslemi.tipler_HesapDAN_Azaltanlar.BirlestirToString(",");
            var tipler_HesapDAN_Cogaltanlar = Is3.Desc.descKasaIslemi.tipler_HesapDAN_Cogaltanlar.BirlestirToString(",");
            var tipler_HesabA_Cogaltanlar = Is3.Desc.descKasaIslemi.tipler_HesabA_Cogaltanlar.BirlestirToString(",");
            // The first two sums use Miktari for id_defter1, while hesaBA_cogalan uses
            // Miktar_VaranHesabA, matching the two amounts the transfer triggers move.
            select_qry =
                $"{SqlMap.Kasa.id_defter1} as {alan01} , {SqlMap.Kasa.id_defter2} as {alan02} , " +
                $"sum(case when {SqlMap.Kasa.Tipi} in ({tipler_HesapDAN_Azaltanlar}) then {SqlMap.Kasa.Miktari.x10kRound()} else 0 end) as {alan03} , " +
                $"sum(case when {SqlMap.Kasa.Tipi} in ({tipler_HesapDAN_Cogaltanlar}) then {SqlMap.Kasa.Miktari.x10kRound()} else 0 end) as {alan04} , " +
                $"sum(case when {SqlMap.Kasa.Tipi} in ({tipler_HesabA_Cogaltanlar}) then {SqlMap.Kasa.Miktar_VaranHesabA.x10kRound()} else 0 end) as {alan05}"
                ;
            group_qry =
                $"{SqlMap.Kasa.id_defter1} , {SqlMap.Kasa.id_defter2}"
                ;
        }
        /// <summary>
        /// Fills the select and group-by fragments for stock balances from the rows mapped by
        /// SqlMap.MalAkisi. Rows are grouped by depoDAN, depoYA and UrunId, with three scaled sums
        /// of esasOlcu_SayisiToplam: incoming types, outgoing types and DEPOLARARASI.
        /// </summary>
        public static void QueryString_ForOstatokUrun(SQLiteConnection dCon, out string select_qry, out string group_qry)
        {
            TableMapping tblMapVwHarekt = dCon.GetMapping<Is3.Islemler.vwHarytHereketi>();
            new Is3.Islemler.Raporlar._rprUrun_OstatokStukda._YrdStok2();

            // The DEPOLARARASI sum is kept in its own column, depolarArasi, because a transfer
            // takes stock from depoDAN and adds it to depoYA of the same group.
            select_qry = $"{SqlMap.MalAkisi.UrunId} as {"Id_Urun"} , {SqlMap.MalAkisi.depoDAN} as {"Id_depoDAN"} , {SqlMap.MalAkisi.depoYA} as {"Id_depoYA"} , " +
                    $"sum(case when {SqlMap.MalAkisi.FaturaTipi} in ({Is3.Islemler.Isl_Fatura.lstTipler_Giren.BirlestirToString(" , ")}) then {SqlMap.MalAkisi.esasOlcu_SayisiToplam.x10kRound()} else 0 end) as {"depodan_giren"} , " +
                    $"sum(case when {SqlMap.MalAkisi.FaturaTipi} in ({Is3.Islemler.Isl_Fatura.lstTipler_Cikan.BirlestirToString(" , ")}) then {SqlMap.MalAkisi.esasOlcu_SayisiToplam.x10kRound()} else 0 end) as {"depodan_cikan"} , " +
                    $"sum(case when {SqlMap.MalAkisi.FaturaTipi} = {(long)Is3.Tipler.enFatTipi.DEPOLARARASI} then {SqlMap.MalAkisi.esasOlcu_SayisiToplam.x10kRound()} else 0 end) as {"depolarArasi"}";
            group_qry =
                $"{SqlMap.MalAkisi.depoDAN} , {SqlMap.MalAkisi.depoYA} , {SqlMap.MalAkisi.UrunId}"
                ;
        }
        /// <summary>
        /// Builds a SELECT DISTINCT of the KayitliWaka column mapped to propertyName, under the
        /// alias Deger.
        /// </summary>
        public static string QueryString_ForDistinctStringFromKayitliWaka(SQLiteConnection dCon, string propertyName)
        {
            return $"SELECT DISTINCT {SqlMap.KayitliWaka.fnStnAdi(propertyName)} AS {"Deger"} FROM {SqlMap.KayitliWaka.TABLE_NAME}";
        }
        /// <summary>
        /// Builds a query that returns the Id and uytgeme_tarih of every ObjeKayitli row whose
        /// tip_ana is TipCloud.waka, as Key and Value pairs ordered by Id.
        /// </summary>
        public static string QueryString_WakaIdWeTarihi(SQLiteConnection dCon)
        {

            var s_ID = SqlMap.ObjeKayitli.fnStnAdi("Id");
            var sTARIH = SqlMap.ObjeKayitli.fnStnAdi("uytgeme_tarih");
            var stn_TIP_ANA = SqlMap.ObjeKayitli.fnStnAdi("tip_ana");

            string aha =
                $"SELECT {s_ID} as {"Key"}, {sTARIH} as {"Value"} " +
                $"FROM {SqlMap.ObjeKayitli.TABLE_NAME} " +
                $"WHERE {stn_TIP_ANA} = '{TipCloud.waka}' " +
                $"ORDER BY {s_ID}"
                ;
            return aha;
        }

        /// <summary>
        /// Builds a keyset-paged query over ObjeKayitli. It returns Id as Key and IdInCouchDb as
        /// Value for rows with an Id above since, ordered by Id. For example, since 500 and limit
        /// 100 return at most 100 rows starting after 500, and the last Key returned can serve as
        /// the next since.
        /// </summary>
        public static string QueryString_HttpCacheObjeleri(SQLiteConnection dCon, long since, int limit)
        {

            var s_ID = SqlMap.ObjeKayitli.fnStnAdi("Id");
            var sREV = SqlMap.ObjeKayitli.fnStnAdi("IdInCouchDb");
            var stn_TIP_ANA = SqlMap.ObjeKayitli.fnStnAdi("tip_ana");

            // Builds the tip_ana IN list from each cached type that has an entry in
            // dic_http_type_correlations. Each type is mapped to its CloudType in double quotes,
            // and the values are joined with OrtElz.VIRGUL.
            var lpNetije = Is3.Islemler.BazDbInfo.lstKeshdekiTipler.
                Where(tip => Is3.Islemler.BazDbInfo.dic_http_type_correlations.ContainsKey(tip)).
                Select(tip => Is3.Islemler.BazDbInfo.verEntityInfo(tip).CloudType).
                Select(bir => "\"" + bir + "\"").
                BirlestirToString(OrtElz.VIRGUL);

            // A limit of zero or below leaves out LIMIT, so every row after since is returned.
            if (limit > 0)
            {
                string aha =
                    $"SELECT {s_ID} as {"Key"}, {sREV} as {"Value"} " +
                    $"FROM {SqlMap.ObjeKayitli.TABLE_NAME} " +
                    $"WHERE {SqlMap.ObjeKayitli.Id} > {since} AND {stn_TIP_ANA} in ({lpNetije}) " +
                    $"ORDER BY {s_ID} " +
                    $"LIMIT {limit}";
                return aha;
            }
            else
            {
                string aha =
                   $"SELECT {s_ID} as {"Key"}, {sREV} as {"Value"} " +
                   $"FROM {SqlMap.ObjeKayitli.TABLE_NAME} " +
                   $"WHERE {SqlMap.ObjeKayitli.Id} > {since} AND {stn_TIP_ANA} in ({lpNetije}) " +
                   $"ORDER BY {s_ID}";
                return aha;
            }
        }

        /// <summary>
        /// Builds a query that returns the distinct wakaIdObjenin values of KayitliWaka rows for
        /// one cloud type and one olay_tipi value, ordered by Id ascending or descending, as Deger.
        /// </summary>
        public static string QueryString_wakaIcindekiObjeIdleri(SQLiteConnection dCon, string cloudType, long olayTipiWakanyn, bool isDescendingSort)
        {
            var sorting = "ASC";
            if (isDescendingSort) { sorting = "DESC"; }
            var STN_id = SqlMap.KayitliWaka.fnStnAdi("wakaIdObjenin");
            var STN_cloud = SqlMap.KayitliWaka.fnStnAdi("wakaObjesiCloudType");
            var STN_tipi = SqlMap.KayitliWaka.fnStnAdi("olay_tipi");
            var STN_primary = SqlMap.KayitliWaka.fnStnAdi("Id");
            // Single quotes in cloudType are doubled so that the value stays one SQL string
            // literal. A null cloudType gives an empty literal, so the condition becomes "= ''".
            string qry =
            $"SELECT DISTINCT {STN_id} " +
            $"AS {"Deger"} " +
            $"FROM {SqlMap.KayitliWaka.TABLE_NAME} " +
            $"WHERE {STN_cloud} = '{cloudType?.Replace("'", "''")}' " +
            $"AND {STN_tipi} = {olayTipiWakanyn} " +
            $"ORDER BY {STN_primary} {sorting}";
            return qry;
        }
        /// <summary>
        /// Returns the SELECT for konwert objects after buIdDenSonrakiler whose status is Dogry and
        /// whose IdInCouchDb does not appear in any ekd_added KayitliWaka entry.
        /// </summary>
        public static string QueryString_zarfDogruAmaEklesiYok(SQLiteConnection dCon, long buIdDenSonrakiler)
        {
            // This is a query string rather than a list. It is placed through OrtElz.inBrackets as
            // the NOT IN operand, so SQLite runs it as a subquery; its sort order does not change
            // which values it holds.
            var lstAglant_Eklesi = Helper_Sqlite.QueryString_wakaIcindekiObjeIdleri(
                        dCon,
                        TipCloud.konwert,
                        Is3.YrdStrFormat.Degeri(Is3.Tipler.enWakaTipi.ekd_added),
                        isDescendingSort: true);
            // buIdDenSonrakiler is a long and the status is a number, so they go into the text
            // without quotes; konwert is quoted as a literal.
            string qryWhereStatusDogru =
              SqlMap.ObjeKayitli.fnStnAdi("tip_ana") + " = '" + TipCloud.konwert + "' " +
              $"AND {SqlMap.ObjeKayitli.fnStnAdi("Id")} > " + buIdDenSonrakiler + " " +
              $"AND {SqlMap.ObjeKayitli.fnStnAdi("statusIsAktif")} = " + Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Dogry) + " " +
              $"AND {SqlMap.ObjeKayitli.fnStnAdi("IdInCouchDb")} " +
              $"NOT IN {OrtElz.inBrackets(lstAglant_Eklesi)}"
              ;
            string plsWhere = $"SELECT * FROM {SqlMap.ObjeKayitli.TABLE_NAME} WHERE " + qryWhereStatusDogru;
            return plsWhere;
        }
        /// <summary>
        /// Same as QueryString_zarfDogruAmaEklesiYok, but for konwert objects whose status is
        /// Yalnys and that have no ekd_yanlisisharetlendi entry.
        /// </summary>
        public static string QueryString_zarfYanlisAmaYalnysBellimegiYok(SQLiteConnection dCon, long buIdDenSonrakiler)
        {
            var lstAglant_Bellimegi_f_yanlys = Helper_Sqlite.QueryString_wakaIcindekiObjeIdleri(
                dCon,
                TipCloud.konwert,
                Is3.YrdStrFormat.Degeri(Is3.Tipler.enWakaTipi.ekd_yanlisisharetlendi),
                isDescendingSort: true);
            string qryWhereStatusYalnys =
                SqlMap.ObjeKayitli.fnStnAdi("tip_ana") + " = '" + TipCloud.konwert + "' " +
                $"AND {SqlMap.ObjeKayitli.fnStnAdi("Id")} > " + buIdDenSonrakiler + " " +
                $"AND {SqlMap.ObjeKayitli.fnStnAdi("statusIsAktif")} = " + Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Yalnys) + " " +
                $"AND {SqlMap.ObjeKayitli.fnStnAdi("IdInCouchDb")} " +
                $"NOT IN {OrtElz.inBrackets(lstAglant_Bellimegi_f_yanlys)}"
                ;
            string plsWhere = $"SELECT * FROM {SqlMap.ObjeKayitli.TABLE_NAME} WHERE " + qryWhereStatusYalnys;
            return plsWhere;
        }


        /// <summary>
        /// Limits a query on the vwHarytHereketi mapping to rows whose UrunId is in lst_uruns. A
        /// null or empty list leaves the query unchanged rather than matching nothing.
        /// </summary>
        public static TableQuery<Is3.Islemler.vwHarytHereketi> _fn_vwMalAkishi_Filtre_Urun(SQLiteConnection ses, TableQuery<Is3.Islemler.vwHarytHereketi> srg, IEnumerable<string> lst_uruns)
        {
            return srg = _fnCustomWhere<Is3.Islemler.vwHarytHereketi>(srg, ses, lst_uruns, SqlMap.MalAkisi.UrunId);
        }

        /// <summary>
        /// Same filter on MustId.
        /// </summary>
        public static TableQuery<Is3.Islemler.vwHarytHereketi> _fn_vwMalAkishi_Filtre_Must(SQLiteConnection ses, TableQuery<Is3.Islemler.vwHarytHereketi> srg, IEnumerable<string> lst_kags)
        {
            return _fnCustomWhere<Is3.Islemler.vwHarytHereketi>(srg, ses, lst_kags, SqlMap.MalAkisi.MustId);
        }
        /// <summary>
        /// Same filter on MustId2.
        /// </summary>
        public static TableQuery<Is3.Islemler.vwHarytHereketi> _fn_vwMalAkishi_Filtre_Must2(SQLiteConnection ses, TableQuery<Is3.Islemler.vwHarytHereketi> srg, IEnumerable<string> lst_kags)
        {
            return _fnCustomWhere<Is3.Islemler.vwHarytHereketi>(srg, ses, lst_kags, SqlMap.MalAkisi.MustId2);
        }
        #region #kies
        /// <summary>
        /// Starts a query on every invoice, narrowed to the given must values on id_must1 and hesap
        /// values on id_defter. Each filter is skipped when its list is empty. Only rows whose
        /// isYanlis equals the Dogry value are kept.
        /// </summary>
        public static TableQuery<Is3.Islemler.Fatura> _fn_fatura_TemelQuery(this SQLiteConnection dCon, IEnumerable<string> lst_mustler, IEnumerable<string> lst_defters)
        {
            TableQuery<Is3.Islemler.Fatura> srgFat = dCon.Table<Is3.Islemler.Fatura>();
            srgFat = _fn_fatura_Filtre_Must(dCon, srgFat, lst_mustler);
            srgFat = _fn_fatura_Filtre_Defter(dCon, srgFat, lst_defters);
            srgFat = srgFat.Where(bir => bir.isYanlis == (long)Is3.Tipler.enStatusFatKasa.Dogry);
            return srgFat;
        }

        /// <summary>
        /// Starts a cash query narrowed to the given must values, with rows whose isYanlis equals
        /// the Dogry value kept.
        /// </summary>
        public static TableQuery<Is3.Islemler.KassaHerekedi> _fn_kassa_TemelQuery(this SQLiteConnection dCon, IEnumerable<string> lst_mustler)
        {
            TableQuery<Is3.Islemler.KassaHerekedi> srgFat = dCon.Table<Is3.Islemler.KassaHerekedi>();
            if (lst_mustler.isVarElemanBunda())
            {
                // Both id_must1 and id_must2 go to fnCustomWhereInClause in one call, so a
                // transfer can match through either side.
                List<string> stnAdlari = new List<string>() { SqlMap.Kasa.id_must1, SqlMap.Kasa.id_must2 };
                string where_query_kasa_mustler = Is3.Islemler.YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(dCon, lst_mustler, stnAdlari, true);
                srgFat = srgFat._fnCustomWhere(where_query_kasa_mustler);
            }
            srgFat = srgFat.Where(bir => bir.isYanlis == (long)Is3.Tipler.enStatusFatKasa.Dogry);
            return srgFat;
        }

        /// <summary>
        /// Filters invoices on id_must1; an empty list leaves the query unchanged.
        /// </summary>
        public static TableQuery<Is3.Islemler.Fatura> _fn_fatura_Filtre_Must(SQLiteConnection ses, TableQuery<Is3.Islemler.Fatura> srg, IEnumerable<string> lst_kags)
        {
            return _fnCustomWhere<Is3.Islemler.Fatura>(srg, ses, lst_kags, SqlMap.Fat.id_must1);
        }

        /// <summary>
        /// Filters invoices on id_defter; an empty list leaves the query unchanged.
        /// </summary>
        public static TableQuery<Is3.Islemler.Fatura> _fn_fatura_Filtre_Defter(SQLiteConnection ses, TableQuery<Is3.Islemler.Fatura> srg, IEnumerable<string> lst_defters)
        {
            return _fnCustomWhere<Is3.Islemler.Fatura>(srg, ses, lst_defters, SqlMap.Fat.id_defter);
        }

        /// <summary>
        /// Queries and SQL conditions for invoices that carry a lastDateToCloseThisTransaction.
        /// </summary>
        public static class FaturaIcin
        {
            /// <summary>
            /// Returns active CIKAN_SATILAN invoices with payment type Veresiye, a
            /// lastDateToCloseThisTransaction and a non-empty specialCode. Nothing is run until the
            /// caller enumerates the query.
            /// </summary>
            public static TableQuery<Is3.Islemler.Fatura> fnQry_KapatmaTarihli_Fatura_Dogru(SQLiteConnection dCon)
            {
                long statDogru = Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Dogry);
                long fatTip = Is3.YrdStrFormat.Degeri(Is3.Tipler.enFatTipi.CIKAN_SATILAN);
                long fatTipOdm = Is3.YrdStrFormat.Degeri(Is3.Tipler.enFatTipi_Odemenin.Veresiye);
                var srg_Fat = dCon.Table<Is3.Islemler.Fatura>();
                // The specialCode tests are split into != null and != "", so that both null and
                // empty codes are left out.
                srg_Fat =
                    srg_Fat.
                    Where(fat => fat.lastDateToCloseThisTransaction != null).
                    Where(fat => fat.specialCode != null).
                    Where(fat => fat.specialCode != "").
                    Where(fat => fat.StatusIsAktif == statDogru).
                    Where(fat => fat.Tipi == fatTip).
                    Where(fat => fat.odemeTipi == fatTipOdm);
                return srg_Fat;
            }
            /// <summary>
            /// Returns the SQL WHERE clause for the same kind of invoices, but accepting both Parca
            /// and Veresiye payment types. "specialCode &lt;&gt; ''" also rejects NULL, because a
            /// comparison with NULL is never true in SQL.
            /// </summary>
            public static string fnKapatmaTarihliFatura_Fatura_WhereQuery()
            {
                long statDogru = Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Dogry);
                long fatTip = Is3.YrdStrFormat.Degeri(Is3.Tipler.enFatTipi.CIKAN_SATILAN);
                long fatTipOdmVeresiye = Is3.YrdStrFormat.Degeri(Is3.Tipler.enFatTipi_Odemenin.Veresiye);
                long fatTipOdmParca = Is3.YrdStrFormat.Degeri(Is3.Tipler.enFatTipi_Odemenin.Parca);
                string aha = $"WHERE {SqlMap.Fat.lastDateToCloseThisTransaction} IS NOT NULL AND {SqlMap.Fat.specialCode} <> '' " +
                    $"AND {SqlMap.Fat.Tipi} = {fatTip} AND {SqlMap.Fat.odemeTipi} IN ({fatTipOdmParca} , {fatTipOdmVeresiye}) AND {SqlMap.Fat.StatusIsAktif} = {statDogru} ";
                return aha;
            }
            /// <summary>
            /// Keeps the invoices of srg_Fat whose Id is in the set matched by
            /// fnKapatmaTarihliFatura_Fatura_WhereQuery for con_dateToCloseBy, or not in it for
            /// sin_dateToCloseBy. Any other enBunlariHesapla value throws.
            /// </summary>
            public static TableQuery<Is3.Islemler.Fatura> fnQry_KapatmaTarihli_Fatura_OnlyThese(TableQuery<Is3.Islemler.Fatura> srg_Fat, Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla includeThese)
            {
                string inorNotIn = "IN"; if ((includeThese != Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla.con_dateToCloseBy) &&
                    (includeThese != Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla.sin_dateToCloseBy)) { throw new Exception("ONLY with/without date to close by can be filtered out"); }
                if (includeThese == Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla.sin_dateToCloseBy) { inorNotIn = "NOT IN"; }
                // _fnCustomWhere lowers the whole condition. That is harmless here because it
                // holds only column names, which SQLite matches without regard to case, numbers
                // and an empty literal.
                string whereq = $"{SqlMap.Fat.Id} {inorNotIn} (SELECT {SqlMap.Fat.Id} FROM {SqlMap.Fat.TABLE_NAME} {fnKapatmaTarihliFatura_Fatura_WhereQuery()})";
                srg_Fat = srg_Fat._fnCustomWhere(whereq);
                return srg_Fat;
            }
        }
        /// <summary>
        /// Queries and SQL conditions for giren_Tolegden cash rows tagged with a zalsafenTag.
        /// </summary>
        public static class KasaIcin
        {
            /// <summary>
            /// Returns active giren_Tolegden cash rows whose zalsafenTag is neither null nor empty,
            /// as a query that has not been run.
            /// </summary>
            public static TableQuery<Is3.Islemler.KassaHerekedi> fnQry_KapatmaTarihli_FaturaOdemesi_Dogru(SQLiteConnection dCon)
            {
                long statDogru = Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Dogry);
                long kasTip = Is3.YrdStrFormat.Degeri(Is3.Tipler.enKasIslTipi.giren_Tolegden);
                var srg_Kasa = dCon.Table<Is3.Islemler.KassaHerekedi>();
                srg_Kasa =
                    srg_Kasa.
                    Where(bir => bir.Tipi == kasTip).
                    Where(bir => bir.zalsafenTag != null && bir.zalsafenTag != "").
                    Where(bir => bir.StatusIsAktif == statDogru);
                return srg_Kasa;
            }
            /// <summary>
            /// Without specialCode, this matches every valid payment with a non-empty zalsafenTag.
            /// With specialCode, it matches one tag, with its quotes doubled.
            /// </summary>
            public static string fnKapatmaTarihliFatura_Kasa_WhereQuery(string? specialCode = null)
            {
                long statDogru = Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Dogry);
                long kasTip = Is3.YrdStrFormat.Degeri(Is3.Tipler.enKasIslTipi.giren_Tolegden);
                string aha = $"WHERE {SqlMap.Kasa.Tipi} = {kasTip} AND {SqlMap.Kasa.zalsafenTag} <> '' AND {SqlMap.Kasa.zalsafenTag} IS NOT NULL " +
                    $"AND {SqlMap.Kasa.StatusIsAktif} = {statDogru} ";
                if (specialCode != null) { aha += $"AND {SqlMap.Kasa.zalsafenTag} = '{specialCode.Replace("'", "''")}' "; }
                return aha;
            }
            /// <summary>
            /// Keeps the cash rows of srg_Kasa whose Id is in the tagged payment set for
            /// con_dateToCloseBy, or not in it for sin_dateToCloseBy. Any other value throws.
            /// </summary>
            public static TableQuery<Is3.Islemler.KassaHerekedi> fnQry_KapatmaTarihli_FaturaOdemesi_OnlyThese(TableQuery<Is3.Islemler.KassaHerekedi> srg_Kasa, Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla includeThese)
            {
                string inorNotIn = "IN";
                if ((includeThese != Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla.con_dateToCloseBy) &&
                    (includeThese != Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla.sin_dateToCloseBy))
                { throw new Exception("ONLY with/without date to close by can be filtered out"); }
                if (includeThese == Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams.enBunlariHesapla.sin_dateToCloseBy) { inorNotIn = "NOT IN"; }
                // The where clause is requested without specialCode, because a quoted tag would be
                // lowered by _fnCustomWhere and could then fail to match.
                string whereq = $"{SqlMap.Kasa.Id} {inorNotIn} (SELECT {SqlMap.Kasa.Id} FROM {SqlMap.Kasa.TABLE_NAME} {fnKapatmaTarihliFatura_Kasa_WhereQuery()})";
                srg_Kasa = srg_Kasa._fnCustomWhere(whereq);
                return srg_Kasa;
            }
            /// <summary>
            /// Runs a query returning, for each tagged payment, its Id, id_defter1 as Yazi,
            /// id_must1 as Yazi2 and zalsafenTag as Grup.
            /// </summary>
            public static List<IdToString<string>> fnKapatmaTarihliFatura_Kasa_DefterVeMustler(SQLiteConnection dCon)
            {
                var stnDefterEtiketi = "Id";
                var stnDefter = "Yazi";
                var stnMust = "Yazi2";
                var stnGroup = "Grup";
                var qryString =
                $"SELECT {SqlMap.Kasa.Id} as {stnDefterEtiketi}, {SqlMap.Kasa.id_defter1} as {stnDefter}, {SqlMap.Kasa.id_must1} as {stnMust}, {SqlMap.Kasa.zalsafenTag} as {stnGroup} " +
                    $"FROM {SqlMap.Kasa.TABLE_NAME} " +
                    $"{fnKapatmaTarihliFatura_Kasa_WhereQuery()}";
                List<IdToString<string>> lstIds_kasa = dCon.Query<IdToString<string>>(qryString);
                return lstIds_kasa;
            }
            /// <summary>
            /// Runs a query that totals Miktari per zalsafenTag over the tagged payments. The sum
            /// is the plain decimal amount, not the x10kRound integer, rounded to 4 places through
            /// fnRoundTheNumber. For example, payments of 10.5 and 2.25 under one tag give 12.75.
            /// </summary>
            public static List<Ikili<string, decimal>> fnKapatmaTarihliFatura_Kasa_SumOfOdemeler(SQLiteConnection dCon)
            {
                var stnDefter = "Key";
                var stnMust = "Value";
                var qryString =
                $"SELECT {SqlMap.Kasa.zalsafenTag} as {stnDefter}, SUM({SqlMap.Kasa.Miktari}) as {stnMust} FROM {SqlMap.Kasa.TABLE_NAME} " +
                    $"{fnKapatmaTarihliFatura_Kasa_WhereQuery()} GROUP BY {SqlMap.Kasa.zalsafenTag}";
                List<Ikili<string, decimal>> lstIds_kasa = dCon.Query<Ikili<string, decimal>>(qryString).
                    Select(gelen => new Ikili<string, decimal>(gelen.Key, Is3.YrdStrFormat.fnRoundTheNumber(gelen.Value, 4))).
                    ToList();
                return lstIds_kasa;
            }
        }
        #endregion
        #region #algorithms
        /// <summary>
        /// Runs runThis once per page of gelen_srg and never passes it an empty list; a null action
        /// returns before any query runs. Pages are read by offset, so rows come in the query's own
        /// order, and if runThis inserts or deletes rows the query matches, later pages can skip or
        /// repeat rows.
        /// </summary>
        public static void _fnDoRunOnQuery_list<T>(this TableQuery<T> gelen_srg, Action<List<T>> runThis)
        {
            if (runThis == null) { return; }
            int page = 0;
            List<T> lst;
            // Paging stops after a short or empty page. With a page size P and 2P+3 rows, the loop
            // runs pages of P, P and 3 and then stops; with exactly 2P rows, it reads one extra
            // empty page before stopping.
            do
            {
                lst = gelen_srg.Skip(page * OrtElz.Take1_000).Take(OrtElz.Take1_000).ToList();
                if (lst.isVarElemanBunda())
                { runThis.Invoke(lst); }
                page++;
            }
            while (lst.isYokElemanBunda() == false && lst.Count >= OrtElz.Take1_000);
        }

        /// <summary>The same paging, called on the connection the query belongs to.</summary>
        public static void _fnDoRunOnQuery_list<T>(this SQLiteConnection dCon, TableQuery<T> gelen_srg, Action<List<T>> runThis) => gelen_srg._fnDoRunOnQuery_list(runThis);

        /// <summary>
        /// Same offset paging as _fnDoRunOnQuery_list, but calls runThis for each row. Rows
        /// inserted or deleted by runThis can shift later pages in the same way.
        /// </summary>
        public static void _fnDoRunOnQuery_single<T>(this TableQuery<T> gelen_srg, Action<T> runThis)
        {
            if (runThis == null) { return; }
            int page = 0;
            List<T> lst;
            do
            {
                lst = gelen_srg.Skip(page * OrtElz.Take1_000).Take(OrtElz.Take1_000).ToList();
                foreach (var item in lst)
                { runThis.Invoke(item); }
                page++;
            }
            while (lst.isYokElemanBunda() == false && lst.Count >= OrtElz.Take1_000);
        }
        #endregion
        /// <summary>
        /// Adds a condition written in SQL (such as the IN clauses of tbl_IdlerTmp) to the query's
        /// filters. sqlite-net turns an unknown call into "name(args)", so the condition goes in
        /// as the name of a call whose argument is 1 ("1 and (cond) and abs(1)"); the name is
        /// lowered there, so the condition must hold no case-sensitive literal. Null or empty adds
        /// none.
        /// </summary>
        public static TableQuery<T> _fnCustomWhere<T>(this TableQuery<T> srg, string rawWhere)
        {
            // A blank or whitespace-only condition returns srg itself, so callers can pass the
            // result of fnCustomWhereInClause without checking it.
            if (string.IsNullOrWhiteSpace(rawWhere)) return srg;
            // The DynamicMethod is never invoked; it only supplies a method name and a signature
            // that the expression tree can call.
            var kosul = new System.Reflection.Emit.DynamicMethod($"({rawWhere.ToLowerInvariant()}) and abs", typeof(bool), new[] { typeof(long) });
            // The parameter is only there because Where needs a Func<T, bool>; the condition does
            // not read it.
            var bir = System.Linq.Expressions.Expression.Parameter(typeof(T), "bir");
            var cagri = System.Linq.Expressions.Expression.Call(kosul, System.Linq.Expressions.Expression.Constant(1L));
            var ifade = System.Linq.Expressions.Expression.AndAlso(System.Linq.Expressions.Expression.Constant(true), cagri);
            return srg.Where(System.Linq.Expressions.Expression.Lambda<Func<T, bool>>(ifade, bir));
        }
        /// <summary>
        /// Adds an IN condition for one column, built by fnCustomWhereInClause from the list. A
        /// null or empty list leaves the query unchanged, so an empty filter means no filter rather
        /// than no rows.
        /// </summary>
        public static TableQuery<T> _fnCustomWhere<T>(this TableQuery<T> srg, SQLiteConnection dCon, IEnumerable<string> liste, string stnAdi)
        {
            if (liste.isVarElemanBunda())
            {
                string where_query = Is3.Islemler.YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(dCon, liste, new List<string>() { stnAdi }, true);
                srg = srg._fnCustomWhere(where_query);
            }
            return srg;
        }
        /// <summary>
        /// Same as the one-column form, with every column in stnAdlari handed to
        /// fnCustomWhereInClause.
        /// </summary>
        public static TableQuery<T> _fnCustomWhere<T>(this TableQuery<T> srg, SQLiteConnection dCon, IEnumerable<string> liste, List<string> stnAdlari)
        {
            if (liste.isVarElemanBunda())
            {
                string where_query = Is3.Islemler.YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(dCon, liste, stnAdlari, true);
                srg = srg._fnCustomWhere(where_query);
            }
            return srg;
        }

        /// <summary>
        /// Adds the NOT IN form from fnCustomWhereNotInClause for one column. An empty list leaves
        /// the query unchanged.
        /// </summary>
        public static TableQuery<T> _fnCustomNotWhere<T>(this TableQuery<T> srg, SQLiteConnection dCon, IEnumerable<string> liste, string stnAdi)
        {
            if (liste.isVarElemanBunda())
            {
                string where_query = Is3.Islemler.YerliDb.tbl_IdlerTmp.fnCustomWhereNotInClause(dCon, liste, new List<string>() { stnAdi }, true);
                srg = srg._fnCustomWhere(where_query);
            }
            return srg;
        }
        /// <summary>
        /// NOT IN form for several columns; an empty list leaves the query unchanged.
        /// </summary>
        public static TableQuery<T> _fnCustomNotWhere<T>(this TableQuery<T> srg, SQLiteConnection dCon, IEnumerable<string> liste, List<string> stnAdlari)
        {
            if (liste.isVarElemanBunda())
            {
                string where_query = Is3.Islemler.YerliDb.tbl_IdlerTmp.fnCustomWhereNotInClause(dCon, liste, stnAdlari, true);
                srg = srg._fnCustomWhere(where_query);
            }
            return srg;
        }
    }
}
