/*
 * Builds a report row for each invoice or cash transaction marked isYanlis = 1 within a date
 * range. Each row holds either the invoice or the cash record, never both, and isFaturaYanlisi
 * tells which one. The sluj_ properties read display values from whichever record is present,
 * mostly through the shared _OrtakFatKasa base. fnHesapla normalizes the dates in the parameter
 * object, which it changes in place, then runs one query on one table.
 */
using Obnero.Ortak;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.Islemler.Raporlar
{
    public class _rprYanlislar
    {
        #region unupdateable store
        /// <summary>
        /// The setters are private, so these are only set by the object initializers in fnHesapla.
        /// </summary>
        public Fatura fatBu { get; private set; }
        public KassaHerekedi kasaBu { get; private set; }
        public string ylnZarfId { get; private set; }
        public bool isFaturaYanlisi { get; private set; }
        #endregion updateable store

        #region Slujable


        /// <summary>
        /// Picks the type text by whether fatBu is null, which for rows built by fnHesapla matches
        /// isFaturaYanlisi.
        /// </summary>
        public string sluj_Tipi => fatBu != null ? Dil.klYazi.FatTipi((Tipler.enFatTipi)fatBu.Tipi, true) : Dil.klYazi.KasaIslTipi((Tipler.enKasIslTipi)kasaBu.Tipi, false);


        /// <summary>
        /// Cash rows have no invoice code and show OrtElz.BOSH.
        /// </summary>
        public string sluj_KoduTxt => fatBu != null ? fatBu.KoduTxt : OrtElz.BOSH;

        public _OrtakFatKasa sluj_kendisiYanlisin => isFaturaYanlisi ? fatBu : kasaBu;
        public decimal sluj_tutar => isFaturaYanlisi ? fatBu.ToplamPara : kasaBu.Miktari;
        /// <summary>
        /// Looks up the terminal's display name through Kesh from the terminal id stored on the
        /// record.
        /// </summary>
        public string sluj_Terminal => Kesh.Get._iSlujAdi<Terminal>(sluj_kendisiYanlisin.yln_terminal);
        public string sluj_Bellik => sluj_kendisiYanlisin.ylnBellik;

        public DateTime sluj_Tarihi => sluj_kendisiYanlisin.ylnTarihi;



        #endregion Slujable

        #region fn_hesaplama
        public static async Task<List<_rprYanlislar>> fnHesapla(Is3.VMler.vmRapor_TEK_Par_Yanlislar par)
        {
            var netije = new List<_rprYanlislar>();


            // Years before 1980 or after 9000 are treated as unset and replaced by today's date.
            if (par.TarihBas.Year < 1980 || par.TarihBas.Year > 9000) par.TarihBas = DateTime.Today;
            if (par.TarihSon.Year < 1980 || par.TarihSon.Year > 9000) par.TarihSon = DateTime.Today;
            // A reversed range is swapped, so 10 March to 1 March becomes 1 March to 10 March.
            if (par.TarihBas > par.TarihSon) { var tarih = par.TarihBas; par.TarihBas = par.TarihSon; par.TarihSon = tarih; }
            par.TarihBas = par.TarihBas.toTarihBas();
            par.TarihSon = par.TarihSon.toTarihSon();
            YerliDb.DoDatabaseJob(dCon =>
           {
               if (par.isFaturaYanlisiIsteniyor)
               {
                   var onDb = dCon.Table<Fatura>().Where(birAdet => birAdet.isYanlis == 1
                   && birAdet.Tarihi >= par.TarihBas
                   && birAdet.Tarihi <= par.TarihSon)
                    .OrderBy(birAdet => birAdet.Tarihi).ToList();
                   netije = onDb.Select(birYanlis => new _rprYanlislar {fatBu=birYanlis
                   ,kasaBu=null
                   ,isFaturaYanlisi=true
                    , ylnZarfId =birYanlis.sluj_babaZarfId
                   }).ToList();
                   // Leaves the callback so the cash query below does not run; the report holds
                   // only invoice rows.
                   return;

               }
               // Reached only when invoice errors are not requested; matches by the same isYanlis
               // flag and date range, ordered by date.
               var onDbKs = dCon.Table<KassaHerekedi>().Where(birAdet => birAdet.isYanlis == 1
                  && birAdet.Tarihi >= par.TarihBas
                  && birAdet.Tarihi <= par.TarihSon)
                  .OrderBy(birAdet => birAdet.Tarihi).ToList();
               netije = onDbKs.Select(birYanlis => new _rprYanlislar {fatBu=null
                   ,kasaBu=birYanlis
                   ,isFaturaYanlisi=false
                       , ylnZarfId = birYanlis.sluj_babaZarfId
                   }).ToList();




           });






            return netije;
        }

        #endregion fn_hesaplama
    }
}
