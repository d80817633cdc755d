/*
 * Reads stored balance rows (per customer and ledger, per product and warehouse, or per ledger)
 * from the local SQLite database and turns them into report dictionaries. The fnReelOstatok_
 * methods only query rows; the fnHesapla_ methods call them, filter the rows and pass each one to
 * a fnProcess_TekOstatok_ method, which hands it to OrtRpr. Balances are stored as long values
 * scaled by 10000, and fromOstatokTbl turns them back into decimals (12345 becomes 1.2345). Each
 * database access goes through YerliDb.DoDatabaseJob, and results are taken out of its callback
 * through a captured local.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obnero.Ortak;
using SQLite;
using SqlMap = Obnero.Ortak.SqlMap;

namespace Is3.Islemler.Raporlar
{
    //en son defter basına tutulan bakiye SQLİTE için
    public static class YerliDbEnSon
    {
        #region raporSqliteCL
        //SQLite den ostatok_hesap 'tan alınan bakiyeleri alıyor
        #region Dısardan gelen
        private static decimal fromOstatokTbl(this long ostatok) => ostatok * 0.0001m;
        #endregion Dısardan gelen
        #region ifsef_OSTATOK

        /// <summary>
        /// The defterler argument is not applied to the query here; fnHesapla_MustOstatok filters
        /// by ledger after the rows are read.
        /// </summary>
        public static List<YerliDb.ostatok_must> fnReelOstatok_Must(List<string> lstMustler, List<string> defterler, string subquery)
        {
            // Starts empty and is replaced inside the callback by the query result, so the caller
            // gets this empty list if no rows are assigned.
            var netije = new List<YerliDb.ostatok_must>();
            YerliDb.DoDatabaseJob(dCon =>
           {
               TableQuery<YerliDb.ostatok_must> tquery = dCon.Table<YerliDb.ostatok_must>();

               // The customer filter is added only when isVarElemanBunda accepts the list;
               // otherwise every customer's rows are read.
               if (lstMustler.isVarElemanBunda()) tquery = tquery._fnCustomWhere(dCon, lstMustler, SqlMap.ostatok_must.must);
               // A non-null subquery adds a further raw condition on top of the customer filter;
               // the shown callers pass null.
               if (subquery != null) tquery = tquery._fnCustomWhere(subquery);
               netije = tquery.ToList();


           });
            return netije;
        }

        /// <summary>
        /// Works like fnReelOstatok_Must but on product rows, filtered by product code instead of
        /// customer.
        /// </summary>
        public static List<YerliDb.ostatok_urun> fnReelOstatok_Urun(List<string> lstUrunler, string subquery)
        {
            var netije = new List<YerliDb.ostatok_urun>();
            YerliDb.DoDatabaseJob(dCon =>
           {
               TableQuery<YerliDb.ostatok_urun> tquery = dCon.Table<YerliDb.ostatok_urun>();

               if (lstUrunler.isVarElemanBunda()) tquery = tquery._fnCustomWhere(dCon, lstUrunler, SqlMap.ostatok_urun.urun);
               if (subquery != null) tquery = tquery._fnCustomWhere(subquery);
               netije = tquery.ToList();


           });
            return netije;
        }

        public static void fnProcess_TekOstatok_Must(this Dictionary<string, _rprMust_Kop> netije, YerliDb.ostatok_must tek)
        {//tekBir den tutucuya aktar
            // The stored scaled value is converted before being merged, so OrtRpr receives the
            // decimal balance for this customer and ledger.
            OrtRpr._fnDegistir_Durum_Musterinin(netije, must: tek.must, defter: tek.hesap, miktar: tek.ostatok.fromOstatokTbl());
        }

        public static void fnProcess_TekOstatok_Urun(this Dictionary<string, _rprUrun_OstatokStukda> netije, YerliDb.ostatok_urun tek)
        {//tekBir den tutucuya aktar
            OrtRpr._fnDegistir_Durum_Deponun(netije, urun: tek.urun, depo: tek.depo, miktar: tek.ostatok.fromOstatokTbl());
        }
        /// <summary>
        /// Dışarı sadece bakiye verir.
        /// </summary>
        /// <param name="lstMustler"></param>
        /// <param name="defterler"></param>
        /// <returns></returns>
        public static Dictionary<string, _rprMust_Kop> fnHesapla_MustOstatok(List<string> lstMustler, List<string> defterler)
        {
            var netije = new Dictionary<string, _rprMust_Kop>();

            var tekBir = fnReelOstatok_Must(lstMustler, defterler, null);
            if (tekBir.isVarElemanBunda())
            {
                foreach (var tek in tekBir)
                {
                    // A row is kept when no ledger list is given or its hesap appears in the list;
                    // with defterler ["A"], a row for ledger "B" is skipped.
                    if (!defterler.isVarElemanBunda() || defterler.Contains(tek.hesap))
                        netije.fnProcess_TekOstatok_Must(tek);
                }
            }

            return netije;
        }

        /// <summary>
        /// Dışarı sadece bakiye verir.
        /// </summary>
        /// <param name="lstUrunler"></param>
        /// <returns></returns>
        public static Dictionary<string, _rprUrun_OstatokStukda> fnHesapla_UrunOstatok(List<string> lstUrunler)
        {
            var netije = new Dictionary<string, _rprUrun_OstatokStukda>();

            var tekBir = fnReelOstatok_Urun(lstUrunler, null);
            if (tekBir.isVarElemanBunda())
            {
                foreach (var tek in tekBir)
                {
                    netije.fnProcess_TekOstatok_Urun(tek);
                }
            }

            return netije;
        }


        /// <summary>
        /// Dışarı sadece bakiye verir.
        /// </summary>
        /// <param name="id_defter"></param>
        /// <returns></returns>
        public static Dictionary<string, decimal> fnHesapla_DefterOstatok(string id_defter)
        {
            // The id is normalized first so that the notNoId check below works on the cleaned
            // value.
            id_defter = id_defter.SafeString();
            var netije = new Dictionary<string, decimal>();
            long max_sekans = 0;

            YerliDb.DoDatabaseJob(dCon =>
           {
               TableQuery<YerliDb.ostatok_hesap> tquery = dCon.Table<YerliDb.ostatok_hesap>();
               // Without a usable ledger id, rows of every ledger are read and each gets its own
               // total.
               if (OrtElz.notNoId(id_defter)) tquery = tquery.Where(bir => bir.hesap == id_defter);
               foreach (var tek in tquery.ToList())
               {//tekBir den tutucuya aktar
                   if (max_sekans < tek.sekans) max_sekans = tek.sekans;
                   // Several rows may share a ledger, so the entry is created at zero once and
                   // then summed: rows of 5000 and 2500 give 0.5 + 0.25 = 0.75.
                   netije.YoksaEkle(tek.hesap, 0m);
                   netije[tek.hesap] += tek.ostatok.fromOstatokTbl();
               }


           });
            return netije;
        }

        #endregion ifsef_OSTATOK
        #endregion raporSqliteCL
    }
}
