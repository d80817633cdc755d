/*
 * Lists the stock receipts whose expiry date falls before a given date, for products that track
 * expiry and still have stock. It reads current stock together with its receipt movements from
 * _rprUrun_OstatokStukda and filters the remaining receipts by expiry, optionally by customer.
 * Each result then has its display unit set.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.AramaIslemleri;
using Is3.EkObjeler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using static Is3.YrdStrFormat;

namespace Is3.Islemler.Raporlar
{
    public static class _rprUrun_SonKT
    {
        public static List<vwHarytHereketi> fnHesapla_SonKT(vmRapor_TEK_Par_Urun_SonKT par)
        {
            List<vwHarytHereketi> Netije = new List<vwHarytHereketi>();


            // Selected ids are kept only if the product exists and tracks expiry; when no
            // selection is given, every such product is used, sorted.
            var kendilerininlistesi = par.Urunler?.GenelSonucListesi?.Where(birId => Kesh.Get.IsVar<Urun>(birId) && Kesh.Get.Tek<Urun>(birId).isYaramlylykBar).ToList();
            if (kendilerininlistesi == null)
            {                
                kendilerininlistesi = Kesh.Core.ver_LST_yi<Urun>().Where(bir => bir.isYaramlylykBar).Select(bir => bir.Id)._Sirala(neAraniyor.Urun).ToList();
            }
            // Stock is taken with no date limit, so it reflects every movement.
            var durumlarAmbardaBulunan = _rprUrun_OstatokStukda.fnHesapla_With_Harekets(DateTime.MaxValue, true, kendilerininlistesi, null, null);
            // The cutoff is passed through toTarihBas and written back to the parameter object.
            par.TarihHangiTarihtenOnceBitenler = par.TarihHangiTarihtenOnceBitenler.toTarihBas();
            List<string> AyriAyriSonuclaraBak = par.Musderiler?.GenelSonucListesi;
            foreach (string birId in kendilerininlistesi)
            {
                decimal durumBuUrundanAmbardaVar = 0;
                if (durumlarAmbardaBulunan.ContainsKey(birId))
                    durumBuUrundanAmbardaVar = durumlarAmbardaBulunan[birId].jemiAmbarlarda;

                if (durumBuUrundanAmbardaVar <= 0)
                    continue; //Halihazirda Ambarda Yoksa Baska Nesnelere Bakmaya Gerek Kalmiyor.

                // Only receipts listed as still present are checked, and a receipt with no expiry
                // date set is skipped.
                foreach (vwHarytHereketi bir in durumlarAmbardaBulunan[birId].lstPrihodlarVarOlan)
                {
                    if (bir.yaramlylykMohleti == Obnero.Ortak.OrtElz.yaramlylykTarihYok)
                        continue;
                    // A customer filter applies only when a list is given, and ids are compared
                    // without case.
                    if (AyriAyriSonuclaraBak != null && !AyriAyriSonuclaraBak.Contains(bir.MustId, StringComparer.InvariantCultureIgnoreCase))
                        continue;
                    // The comparison is strict, so a receipt expiring exactly on the cutoff is
                    // left out.
                    if (!(bir.yaramlylykMohleti < par.TarihHangiTarihtenOnceBitenler))
                        continue;
                    Netije.Add(bir);
                }
            }
            foreach (var bir in Netije)
                bir.sluj_HangiOlcuyeGoreGosterilsin = par.Id_Olcu;

            return Netije;
        }
    }
}
