/*
 * Builds blank goods-movement rows. fnVer0hareketi makes a zero-quantity, zero-price row for a
 * product with the service customer, warehouse and ledger ids. fnYeniHareket resets the invoice,
 * promotion and original-price fields of a given row and returns that same object.
 */
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler
{
 public static class Isl_MalAkisi
 {
  public static vwHarytHereketi fnVer0hareketi(string urun_id, long tip)
  {
   vwHarytHereketi cevap = new vwHarytHereketi
   {
    UrunId = urun_id,
    esasOlcu_SayisiToplam = 0
   };

   cevap.ekOlcu_Sayisi = cevap.esasOlcu_SayisiToplam;
   cevap.Fiyat_Toplam = 0;
   cevap.esasOlcu_FiyatBiri = 0;

   cevap.MustId = OrtElz.IdSluj.Kontragent;
   cevap.depoDAN = OrtElz.IdSluj.Depo;
   cevap.depoYA = OrtElz.IdSluj.Depo;
   // The extra unit is the product's main unit with a ratio of 1, so quantities in both units
   // agree.
   cevap.ekOlcu_Id = Kesh.Get._anaOlcId(urun_id);
   cevap.ekOlcu_TemeleOrani = 1;
   cevap.FaturaTipi = tip;
   cevap.FaturaTarihi = OrtElz.yaramlylykTarihYok;
   cevap.hesapId = OrtElz.IdSluj.Defter;

   return cevap;
  }

  public static vwHarytHereketi fnYeniHareket(vwHarytHereketi jgp)
  {
   jgp.sluj_raporActualMiktar = 0;
   // Without a session the display unit falls back to the main unit instead of the terminal's
   // default.
   if (OrtElz.sessionCur != null)
   {
    jgp.sluj_HangiOlcuyeGoreGosterilsin = OrtElz.terminalCur.izinler_Fatura.def_OlcuBirimi;
   }
   else
   {
    jgp.sluj_HangiOlcuyeGoreGosterilsin = enOlcuTipleri.AnaOlcu.Degeri();
   }

   jgp.FaturaTipi = OrtElz.LongNoId;
   jgp.FaturaId = OrtElz.CouchNoId;
   jgp.FaturaKoduTxt = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
   jgp.MalAkisiId = OrtElz.CouchNoId;
   jgp.FaturaKoduTxt = OrtElz.SORAG;
   jgp.parentUrun = OrtElz.CouchNoId;
   jgp.sluj_RunTotal = 0;
   jgp.FaturaBellik = OrtElz.BOSH;

   jgp.IsPromo = false;
   jgp.IdPromo = OrtElz.CouchNoId;

   jgp.orj_conversion_rate = 1;
   jgp.orj_fyt_biri_anaolc = 0;
   jgp.orj_fyt_toplam = 0;

   return jgp;
  }
 }
}
