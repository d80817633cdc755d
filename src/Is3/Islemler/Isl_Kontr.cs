/*
 * Customer lookups and code-number generators over the cached customer list. One method finds a
 * customer by barcode, and another totals a customer's overdue payments through the
 * overdue-payments report. Two more pick the next numeric suffix for automatic codes, one for
 * customers flagged isIsgar and one for the rest.
 */
using Is3.Dil;
using Is3.Desc;
using Is3.Tipler;
using Obnero.Ortak;
using static Is3.Islemler.Kesh;
using System;
using System.Linq;

namespace Is3.Islemler
{
 /// <summary>
 /// gezenti: Kontragent 
 /// </summary>
 public static class Isl_Kontr
 {
  /// <summary>
  /// The barcode is upper-cased before it is matched against each customer's barcode list. When
  /// several customers match, the first by name is taken and returned as a deep JSON copy; when
  /// none match, the result is null.
  /// </summary>
  public static Kontragent fnGet_KAg_BarkodunaGore(string barkod)
  {
   barkod = barkod.ToUpperInvariant().SafeString();
   Kontragent cevap = Kesh.Core.ver_LST_yi<Kontragent>().AsParallel().Where(birAdet =>
       birAdet.lst_Barkodlar.Contains(barkod)
       ).OrderBy(birAdet => birAdet.Adi).FirstOrDefault();
   if (cevap == null)
   {
    return null;
   }
   return cevap.DerinKopyaJson<Kontragent>();
  }

  public static decimal fnWagtyGecenToleginMukdary(string IdKag, DateTime hangiTarihSonunda, string IdDefter)
  {
   // A missing ledger id drops the ledger filter so the report covers every ledger; the result is
   // 0 when the report yields nothing.
   Bulunanlar<AraPar_Depder> bulunanlar_depder = new Bulunanlar<AraPar_Depder>().fnSetTekSecim(IdDefter);
   if (OrtElz.isNoId(IdDefter))
   {
    bulunanlar_depder = null;
   }

   var wagiMust = Is3.Islemler.Raporlar._rprMust_WagtyGecenTolegler.fnHesapla(new VMler.vmRapor_TEK_Par_Must_WagtyGecenTolegler
   {
    isAyriHareketlerOlsun = false,
    isGecikmeAyariFromMustKartindan = true,
    Musderiler = new Bulunanlar<AraPar_KAgent>().fnSetTekSecim(IdKag),
    Depderler = bulunanlar_depder,
    HangiTarihSonunda = hangiTarihSonunda
   }).FirstOrDefault();

   if (wagiMust != null)
   {
    return wagiMust.JemiWagtyGecenToleg;
   }

   return 0;
  }

  /// <summary>
  /// Scans isIsgar codes of exactly toplamUzunluk + 1 characters made of the letter, a dash and a
  /// number, and returns the highest number plus one. Example: toplamUzunluk 5 with codes A-0007
  /// and A-0012 gives 13. A suffix that fails to parse counts as 0, and no match gives 1.
  /// </summary>
  public static long fnGet_NextIsciNoOtomatikIcin(char basHarf, int toplamUzunluk)
  {
   long enBuyukAdet = 0;
   int dolyHarpSany = toplamUzunluk + 1;

   var lstKodlarBu = Kesh.Core.ver_LST_yi<Kontragent>().Where(ag => ag.isIsgar && ag.KoduTxt.Length == dolyHarpSany && ag.KoduTxt[0] == basHarf && ag.KoduTxt[1] == '-').Select(ag => ag.KoduTxt);

   long sonNo = -1;

   foreach (string kod in lstKodlarBu)
   {
    long.TryParse(kod.Substring(2), out sonNo);
    if (sonNo > enBuyukAdet)
    {
     enBuyukAdet = sonNo;
    }
   }

   return enBuyukAdet + 1;
  }

  /// <summary>
  /// Same scheme for the other customers, with the prefix forced to end in a dash and an empty
  /// prefix replaced by a placeholder text.
  /// </summary>
  public static long fnGet_NextMusteriNoOtomatikIcin(string prefix, int toplamUzunluk)
  {
   long enBuyukAdet = 0;
   int dolyHarpSany = toplamUzunluk + 1;
   prefix = prefix.SafeString();

   if (prefix == OrtElz.BOSH)
   {
    prefix = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
   }

   if (!prefix.EndsWith(OrtElz.MINUS.First()))
   {
    prefix = prefix + OrtElz.MINUS.SafeString();
   }

   var lstKodlarBu = Kesh.Core.ver_LST_yi<Kontragent>().Where(ag => !ag.isIsgar && ag.KoduTxt.Length == dolyHarpSany && ag.KoduTxt.StartsWith(prefix)).Select(ag => ag.KoduTxt);

   long sonNo = -1;

   foreach (string kod in lstKodlarBu)
   {
    long.TryParse(kod.Substring(prefix.Length), out sonNo);
    if (sonNo > enBuyukAdet)
    {
     enBuyukAdet = sonNo;
    }
   }

   return enBuyukAdet + 1;
  }
 }
}
