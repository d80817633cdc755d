/*
 * Computes invoice totals and prepares working copies of a Fatura. fnInvoiceSum writes the sums of
 * the non-promo line totals back onto the invoice, and both other Fatura-producing methods end by
 * calling it. fnUrunCountsSum totals base quantities per product for either the promo or the
 * non-promo lines. fnRecalcKalemleriCascading recomputes each line's ekOlcu_Sayisi in place before
 * re-summing. fnMake_invoiceForInsert builds a JSON deep copy with a fresh special code and a
 * single line list, leaving the source untouched.
 */
using Is3.Tipler;
using Obnero.Ortak;

using HarfRandom = UtilsTorrizo.HarfRandom;
namespace Is3.Islemler
{
    public static class clsCalcZarf
    {
        public static void fnInvoiceSum /*faturadaki*/ (Fatura buFat)
        {
            // Promo lines count in neither total; e.g. lines of 100 and 50 where the 50 is promo
            // give ToplamPara 100, and an empty list gives zero.
            buFat.ToplamPara = buFat.lstKalems.Where(bir => !bir.IsPromo).Sum(bir => bir.Fiyat_Toplam);
            buFat.ToplamPara_Iskosuz = buFat.lstKalems.Where(bir => !bir.IsPromo).Sum(bir => bir.Fiyat_Toplam_Iskosuz);
        }

        /// <summary>
        /// Lines are grouped by Id_Urun, and only lines whose IsPromo equals isPromolar are kept;
        /// e.g. two lines of product A with 3 and 2 base units give A → 5.
        /// </summary>
        public static Dictionary<string, decimal> fnUrunCountsSum(IEnumerable<FaturaKalemi> liste, bool isPromolar)
        {
            var _dic = new Dictionary<string, decimal>();

            foreach (var tek in liste)
            {
                if (tek.IsPromo != isPromolar) continue;
                // The key must exist before the indexer's += below, because reading a missing key
                // from a Dictionary throws KeyNotFoundException.
                _dic.YoksaEkle(tek.Id_Urun, decimal.Zero);
                _dic[tek.Id_Urun] += tek.esasOlc_SayisiToplam;
            }

            return _dic;
        }

        public static Fatura fnRecalcKalemleriCascading(Fatura buFat)
        {
            foreach (var tek in buFat.lstKalems)
            {
                // A zero or negative ratio is replaced by one so the division below cannot throw;
                // e.g. ratio 0 with 12 base units yields 12.
                if (tek.ekOlcu_TemeleOrani <= decimal.Zero)
                {
                    tek.ekOlcu_TemeleOrani = decimal.One;
                }

                // The flag is false only while ekOlcu_Sayisi is assigned, and every line is left
                // with it set to true.
                tek.sluj_fSuppressCascadingChanges = false;
                // For example, 24 base units at ratio 6 gives 4 after rounding.
                tek.ekOlcu_Sayisi = YrdStrFormat.fnRoundTheNumber(tek.esasOlc_SayisiToplam / tek.ekOlcu_TemeleOrani);
                tek.sluj_fSuppressCascadingChanges = true;
            }

            // The totals are re-summed from the updated lines, and the same instance that came in
            // is returned.
            clsCalcZarf.fnInvoiceSum(buFat);

            return buFat;
        }

        public static Fatura fnMake_invoiceForInsert(Fatura bundan)
        {
            // Every change below is made on this JSON copy, so the caller's invoice is left
            // unchanged.
            var _zrfFat = HelperJson.DerinKopyaJson(bundan);

            // The closing date is kept only for CIKAN_SATILAN invoices that have the out-of-order
            // flag and a date; in every other case both the property and the stored arbitrary date
            // are cleared.
            if (bundan.sluj_isOutOfOrderKapatma && bundan.lastDateToCloseThisTransaction != null &&
                bundan.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN))
            {
                _zrfFat._fn_arbitrary_date_set(OrtElz.KEY_lastDayToCloseThisTransaction, bundan.lastDateToCloseThisTransaction.Value);
            }
            else
            {
                _zrfFat.lastDateToCloseThisTransaction = null;
                _zrfFat._fn_arbitrary_date_set(OrtElz.KEY_lastDayToCloseThisTransaction, null);
            }

            // The code joins the run value with a new Guid, so two calls never produce the same
            // code.
            _zrfFat.lst_arbitraryPros.setDegeri(OrtElz.KEY_specialCode, HarfRandom.forThisRun + OrtElz.ALTCIZGI + Guid.NewGuid().ToString());

            //
            // deep-copy kalemleri ayrı listeye; ilk normals ikinci promos
            //
            _zrfFat.lstKalems = new System.Collections.ObjectModel.ObservableCollection<FaturaKalemi> { };
            //normals
            _zrfFat.lstKalems.fnAddList(HelperJson.DerinKopyaJson(bundan.sluj_kalems_normal));
            //promos
            _zrfFat.lstKalems.fnAddList(HelperJson.DerinKopyaJson(bundan.sluj_kalems_promo));

            // The rebuilt list holds the copied normal lines first and the promo lines after them.
            _zrfFat.lstKalems.DoForEach(bir => bir.sluj_fSuppressCascadingChanges = false);

            // The split lists are cleared on the copy, so lstKalems is its only line collection.
            _zrfFat.sluj_kalems_normal = null;
            _zrfFat.sluj_kalems_promo = null;
            _zrfFat.lstKalems.DoForEach(bir => bir.sluj_IsHataliUrun = false);

            // The totals come from the rebuilt list and still leave promo lines out.
            clsCalcZarf.fnInvoiceSum(_zrfFat);

            return _zrfFat;
        }
    }
}
