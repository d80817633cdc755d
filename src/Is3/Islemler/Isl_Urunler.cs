/*
 * Product helpers over the in-memory cache: barcode lookup, currency conversion of prices,
 * base-price choice, price after general discount rules, automatic code numbering, terminal
 * visibility diagnostics, special-code lists and name-to-id lookup. Prices are handled in the main
 * currency. verUrunFiyatini_Iskosuz picks a base price through the invoice type's description and
 * then lets the first matching active general rule change it. fnUrunNiyeGorunmuyorTerminalde
 * checks the terminal's product permission first and its warehouse permissions second.
 */
using static LorvoZo.Cmds;
using Is3.Dil;
using Is3.Desc;
using Is3.Tipler;
using Obnero.Ortak;
using static Is3.Islemler.Kesh;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Is3.Islemler
{
 /// <summary>
 /// gezenti: Urun
 /// canCiz: 00221110
 /// </summary>
 public static class Isl_Urunler
 {
  /// <summary>
  /// Returns a new list, so callers can change it without touching the cached barcode index; an
  /// empty or unknown barcode gives an empty list.
  /// </summary>
  public static List<string> _fnBuBarkodHangiUrunlereAit(string barkod)
  {
   string barKontrol = barkod.SafeString();

   if (barKontrol != OrtElz.BOSH && Kesh.urun_baska.dic_barkodlar.ContainsKey(barKontrol))
   {
    return new List<string>(Kesh.urun_baska.dic_barkodlar[barKontrol]);
   }

   return new List<string>();
  }

  public static decimal verWalyutadakyBahasyny(decimal? fytAnaDovuzde, string idDefter)
  {
   return verWalyutadakyBahasyny(fytAnaDovuzde, Kesh.walyuta_baska.verConversionRateToAnaDovuz(idDefter));
  }

  /// <summary>
  /// Converts a main-currency price by the given rate and rounds the result to 4 decimals.
  /// </summary>
  public static decimal verWalyutadakyBahasyny(this decimal? fytAnaDovuzde, decimal conversionRateToAnaDovuz)
  {
   return YrdStrFormat.fnRoundTheNumber(Uzantilar_Biznes.fromDovuzAna(fytAnaDovuzde, conversionRateToAnaDovuz), 4);
  }

  /// <summary>
  /// Converts only when the product has a real price currency that exists in the cache; otherwise
  /// the price is taken as already being in the main currency.
  /// </summary>
  public static decimal verTemelFiyati_anaDovuzde(decimal buFiyatdan, Urun hrt)
  {
   decimal fyt_anaDovuzde = buFiyatdan;
   if (!OrtElz._isSlujOrNoId(hrt.idFiyatWalyutasy) && Kesh.Get.IsVar<Walyuta>(hrt.idFiyatWalyutasy))
   {
    var walRate = Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, hrt.idFiyatWalyutasy);
    fyt_anaDovuzde = fyt_anaDovuzde.toDovuzAna(walRate);
   }

   return fyt_anaDovuzde;
  }

  /// <summary>
  /// Sale price is the default, and the enum can select the purchase price or the minimum sale
  /// price instead; an unknown product gives 0.
  /// </summary>
  public static decimal verTemelFiyati_anaDovuzde(enUrunHangiFiyati hangiTemelFiyat, string urunId)
  {
   var hrtx = Kesh.Get.Tek<Urun>(urunId);

   if (hrtx != null)
   {
    decimal fyt = hrtx.temelSatisFiyati;

    if (hangiTemelFiyat == enUrunHangiFiyati.temel_alis_fiyati)
    {
     fyt = hrtx.temelAlisFiyati;
    }
    else if (hangiTemelFiyat == enUrunHangiFiyati.minimum_satis_fiyati)
    {
     fyt = hrtx.minimumSatisFiyati;
    }

    return verTemelFiyati_anaDovuzde(fyt, hrtx);
   }

   return 0;
  }

  public static decimal verTemelFiyati_anaDovuzde(enFatTipi tipFat, string urunId)
  {
   return verTemelFiyati_anaDovuzde(Is3.Desc.GiveDescription.fnDescFat(tipFat).HangiTemelFiyat, urunId);
  }

  /// <summary>
  /// Inter-warehouse invoices may return the base sale price when the setting asks for it, before
  /// any type check. Other types that are in neither the incoming nor the outgoing list return
  /// null. Discount rules apply only when the chosen base price is the sale price.
  /// </summary>
  public static decimal? verUrunFiyatini_Iskosuz(enFatTipi tipFat, string mustId, string urunId, out bool olduIskoGenel)
  {
   olduIskoGenel = false;

   if (tipFat == enFatTipi.DEPOLARARASI && Kesh.AyarBu.isDepolarArasindaFiyat0degilTemelSatisFiyatiOlsun)
   {
    return verTemelFiyati_anaDovuzde(enUrunHangiFiyati.temel_satis_fiyati, urunId);
   }

   if (!(Isl_Fatura.lstTipler_Giren.Contains(tipFat.Degeri()) || Isl_Fatura.lstTipler_Cikan.Contains(tipFat.Degeri())))
   {
    return null;
   }

   decimal fyt_nihai = verTemelFiyati_anaDovuzde(tipFat, urunId);

   enUrunHangiFiyati hangiTemelFiyat = Is3.Desc.GiveDescription.fnDescFat(tipFat).HangiTemelFiyat;

   if (hangiTemelFiyat == enUrunHangiFiyati.temel_satis_fiyati)
   {
    var simdibakisi = Kesh.LastServerTimeRead;

    // Rules are tried by priority, then by name. The first rule whose date range holds the last
    // server time and whose product, customer and terminal filters all pass decides the price and
    // ends the loop. A rule that is neither TemeldenAyir nor TemeleEkle uses its yuzde as the
    // price itself, so yuzde 150 sets the price to 150.
    foreach (var bir in Kesh.Core.ver_LST_yi<UmumySkidka>().Where(bir => bir.fnStatus_IsActive()).OrderBy(bir => bir.Priority).ThenBy(bir => bir.Adi))
    {
     if (UzantilarOrtak.isDateBetween(simdibakisi, bir.TarihBas, bir.TarihSon, bCkinsinlar: true) && bir.izinli_Urun != null && bir.izinli_Must != null && bir.izinli_Terminal != null &&
         _doesThisIdPassFilter(bir.izinli_Urun.CachedGenelSonucListesi, urunId))
     {//ilk buna dahil olmasi gerekiyor. izinliUrun
      if (bir.yasakli_Urun == null || !_doesThisIdPassFilter(bir.yasakli_Urun.CachedGenelSonucListesi, urunId))
      {//sonra dahil olmamasin
       if (bir.izinli_Must == null || _doesThisIdPassFilter(bir.izinli_Must.CachedGenelSonucListesi, mustId))
       {
        if (bir.yasakli_Must == null || !_doesThisIdPassFilter(bir.yasakli_Must.CachedGenelSonucListesi, mustId))
        {
         if (bir.izinli_Terminal == null || _doesThisIdPassFilter(bir.izinli_Terminal.CachedGenelSonucListesi, OrtElz.terminalCur.Id))
         {
          if (bir.yasakli_Terminal == null || !_doesThisIdPassFilter(bir.yasakli_Terminal.CachedGenelSonucListesi, OrtElz.terminalCur.Id))
          {
           if (bir.slujFiyatTipi == enEkFiyatTipleri.TemeldenAyir)
           {
            fyt_nihai = fyt_nihai.fnPercent_Subtract(bir.yuzde, (int)bir.roundToDecimals);
            olduIskoGenel = true;
            break;
           }
           else if (bir.slujFiyatTipi == enEkFiyatTipleri.TemeleEkle)
           {
            fyt_nihai = fyt_nihai.fnPercent_Add(bir.yuzde, (int)bir.roundToDecimals);
            olduIskoGenel = true;
            break;
           }
           else
           {
            fyt_nihai = bir.yuzde;
            olduIskoGenel = true;
            break;
           }
          }
         }
        }
       }
      }
     }
    }
   }

   return fyt_nihai;
  }

  /// <summary>
  /// An empty filter lets nothing pass, so an empty allow list excludes every id and an empty deny
  /// list excludes none.
  /// </summary>
  private static bool _doesThisIdPassFilter<T>(HashSet<T> filterIds, T thisId)
  {
   if (filterIds.isYokElemanBunda())
   {
    return false;
   }
   return filterIds.Contains(thisId);
  }

  /// <summary>
  /// Same numbering scheme as for customers: codes of length toplamUzunluk + 1 that start with the
  /// dash-ended prefix yield the highest parsed suffix plus one, or 1 when none match.
  /// </summary>
  public static long fnGet_NextUrunNoOtomatikIcin(string prefix, int toplamUzunluk)
  {
   long enBuyukAdet = 0;

   prefix = prefix.SafeString();

   if (prefix == OrtElz.BOSH)
   {
    prefix = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
   }

   if (!prefix.EndsWith(OrtElz.MINUS.First()))
   {
    prefix = prefix + OrtElz.MINUS.SafeString();
   }

   var lstKodlarBu = Kesh.Core.ver_LST_yi<Urun>().Where(ag => ag.KoduTxt.Length == toplamUzunluk + 1 && ag.KoduTxt.StartsWith(prefix)).OrderBy(ag => ag.KoduTxt).Select(ag => ag.KoduTxt);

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

  /// <summary>
  /// The main service terminal and terminals allowed all warehouses skip the warehouse checks.
  /// Otherwise at least one of the terminal's warehouses must allow the product, either through an
  /// all-products permission or explicitly, and the error lists those warehouses.
  /// </summary>
  public static _IslemSonucu fnUrunNiyeGorunmuyorTerminalde(string terminalId, string urunId)
  {
   var _grk = Kesh.Get.Kopyasi<Terminal>(terminalId);

   if (!_grk.ayrIzin_Urun.isVarIzinBuna(urunId))
   {
    return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Terminal_urunIzinleridenBuUruneIzinYok);
   }

   if (_grk.Id != OrtElz.IdSluj.Terminal && !_grk.ayrIzin_Depo.isHepsineIzinVar())
   {
    var ambarlari = Kesh.Core.ver_LST_yi<Depo>().Where(bir => _grk.ayrIzin_Depo.isVarIzinBuna(bir.Id));

    if (ambarlari.isYokElemanBunda())
    {
     return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Terminal_terminalynHicBirAmbaraRugsadyYok);
    }

    if (!ambarlari.Any(bir => bir.ayrIzin_Urun.isHepsineIzinVar()) &&
        !ambarlari.Any(tek => tek.ayrIzin_Urun.isVarIzinBuna(urunId)))
    {
     return _IslemSonucu.fnCiktiHata($"{klYazi.Anx_CLN(enYazilar.UI_Frm_Terminal_terminalynBuAmbarlaraRugsadyBar)}{OrtElz.NEWLINE_DOUBLE}{String.Join(OrtElz.NEWLINE, ambarlari.Select(bir => bir.I_sluj_Adi))}{OrtElz.NEWLINE_DOUBLE}{Dil.klYazi.ToYazi(enYazilar.UI_Frm_Terminal_yoneBuAmbarlarynHicisindeBuHarydaRugsatYok)}");
    }
   }

   return _IslemSonucu.verOlumluCevap();
  }

  public static List<string> fnOzelKodlarListesi_Distinct(int hangiOzelKod)
  {
   // Only indexes 0 to 5 are looked up; any other index gives an empty list.
   if (hangiOzelKod < 0 || hangiOzelKod > 5)
   {
    return new List<string>();
   }

   return Kesh.urun_baska.dic_ozler[hangiOzelKod];
  }

  /// <summary>
  /// The exact name is tried first, then its invariant form without diacritics; the no-id value is
  /// returned when neither is a key.
  /// </summary>
  public static string fnFromAdi2Idsi(Dictionary<string, string> dicAdi2Id, string adi_olcunun)
  {
   string adisana2 = UzantilarOrtak.fnToInvariantSinDiacritics(adi_olcunun);

   if (dicAdi2Id.ContainsKey(adi_olcunun))
   {
    return dicAdi2Id[adi_olcunun];
   }
   else if (dicAdi2Id.ContainsKey(adisana2))
   {
    return dicAdi2Id[adisana2];
   }

   return OrtElz.CouchNoId;
  }

  /// <summary>
  /// Fails when any id belongs to no cached product or to a product whose kind is not Normal, and
  /// attaches the offending ids to the result; an empty list passes.
  /// </summary>
  public static _IslemSonucu AreAllUrunsAdetiTipliUrun(IEnumerable<string> lst_urun_ids)
  {
   if (lst_urun_ids.isVarElemanBunda())
   {
    var qInValidUrunIds = lst_urun_ids.Where(uno =>
    {
     var urun = Kesh.Get.Tek<Urun>(uno);
     return urun == null || urun.gornusi != enUrunTipi.Normal.Degeri();
    }).ToList();

    if (qInValidUrunIds.isVarElemanBunda())
    {
     return _IslemSonucu.fnCiktiHata(enYazilar.zarf_olamazFaturadaAdiUrundenBaskasi).fnSetTag(qInValidUrunIds);
    }
   }

   return _IslemSonucu.verOlumluCevap();
  }
 }
}
