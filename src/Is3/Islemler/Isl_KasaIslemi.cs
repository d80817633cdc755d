/*
 * Checks proposed cash movements against customer balances and credit limits, and builds new cash
 * movements from terminal defaults. _fnMustDurumuKontrolu reads the current balance of every
 * customer in the batch from the customer report. It applies each movement's amount in the
 * direction the cash type prescribes. For three outgoing types it then asks
 * _Is_MustLimitiniAshiyor whether the credit limit is exceeded. A breach either aborts the batch
 * or becomes a warning, depending on a terminal permission, and a "no" to the warning box ends the
 * operation.
 */
using static Is3.Islemler.Kesh;
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Dil;
using Is3.Tipler;
using Is3.Desc;
using Obnero.Ortak;
using System.Threading.Tasks;
using static LorvoZo.Cmds;

namespace Is3.Islemler
{
 /// <summary>
 /// gezenti: KassaHerekedi
 /// </summary>
 public static class Isl_KasaIslemi
 {
  /// <summary>
  /// Returns true with a message only when the customer has a positive credit limit and the balance
  /// after the movement is negative by more than that limit. A missing customer or a limit of zero
  /// counts as no limit. Example: limit 1000 and balance -1200 give true with a debt of 1200, while
  /// balance -900 gives false.
  /// </summary>
  public static Ikili<bool, string> _Is_MustLimitiniAshiyor(string id_must, decimal durumAfterHareket)
  {
   Kontragent kag = Kesh.Get.Tek<Kontragent>(id_must)?.DerinKopyaJson<Kontragent>();
   decimal krediLimiti = kag?.KrediLimiti ?? 0;

   if (krediLimiti > 0)
   {
    if (durumAfterHareket < 0)
    {
     if (Math.Abs(durumAfterHareket) > krediLimiti)
     {
      decimal borcu = Math.Abs(durumAfterHareket);
      string msg = kag.I_sluj_Adi.SafeString() + OrtElz.NOKTA.Anx_SPC() + Dil.klYazi.formatla(enYazilar.zarf_buMustKrediLimiti, krediLimiti.ParayiFormatla()).Anx_NL() + OrtElz.TAB + Dil.klYazi.formatla(enYazilar.zarf_hareketdenSonraBorcuBuKadarOlacak, borcu.ParayiFormatla());
      return new Ikili<bool, string>(true, msg);
     }
    }
   }

   return new Ikili<bool, string>(false, OrtElz.BOSH);
  }

  public async static Task<_IslemSonucu> _fnMustDurumuKontrolu(IEnumerable<KassaHerekedi> liste, long tipKasa, List<string> hints)
  {
   List<string> lstUyarilar = new List<string>();
   enKasIslTipi eltip = (enKasIslTipi)tipKasa;

   // The cash type's description decides whether the customer's balance rises, falls or stays
   // untouched; with NoChange no check runs and the result is positive.
   enEtki mustNasilEtkileniyor = GiveDescription.fnDescKasa(tipKasa).sluj_Etkisi_MustDEN;

   if (mustNasilEtkileniyor != enEtki.NoChange)
   {
    // Balances are computed once for all distinct customers in the batch with no end date, so
    // every stored movement counts.
    var hepsi = Is3.Islemler.Raporlar._rprMust_Kop.fnHesapla_Sin_Harekets(new Is3.Islemler.Raporlar._rprMust_Kop._rprMust_Kop_HesaplaParams
    {
     buTarihSonunda = DateTime.MaxValue,
     lst_must = liste.Select(bir => bir.id_must1).Distinct().ToList(),
     isGenelHesabiEtklimeyenlerHesaplansin = true
    });

    // Running balance per customer, seeded once with the current balance in the ledger of that
    // customer's first movement and then moved by every movement of that customer. Two movements
    // for the same customer are therefore judged by their combined effect: balance 100 and two
    // Subtract movements of 80 and 50 give -30.
    Dictionary<string, decimal> dicDurumsAfterHareket = new Dictionary<string, decimal>();

    liste.DoForEach(tek =>
    {
     string id_kag = tek.id_must1;
     decimal nowadaysDurum = 0;
     if (hepsi.ContainsKey(id_kag))
     {
      nowadaysDurum = hepsi[id_kag].fnVerDurumu(tek.id_defter1);
     }

     if (!dicDurumsAfterHareket.ContainsKey(id_kag))
     {
      dicDurumsAfterHareket.Add(id_kag, nowadaysDurum);
     }

     if (mustNasilEtkileniyor == enEtki.Add)
     {
      dicDurumsAfterHareket[id_kag] += tek.Miktari;
     }
     else if (mustNasilEtkileniyor == enEtki.Subtract)
     {
      dicDurumsAfterHareket[id_kag] -= tek.Miktari;
     }
    });

    // Only these three outgoing types are checked against the credit limit.
    if (eltip == enKasIslTipi.cikan_Basga || eltip == enKasIslTipi.cikan_KarzBerlen || eltip == enKasIslTipi.cikan_Tolege)
    {
     List<string> lstProhibitive = new List<string>();

     liste.DoForEach(tek =>
     {
      // The running balance is divided by the movement's conversion rate before it is compared
      // with the limit.
      var kontrol = _Is_MustLimitiniAshiyor(tek.id_must1, dicDurumsAfterHareket[tek.id_must1] / tek.Conversion_Rate);
      if (kontrol.Key)
      {
       // With this terminal permission a breach blocks the whole batch; otherwise it becomes a
       // warning and a hint for continuing over the limit is recorded.
       if (OrtElz.terminalCur.izinler_Kasa.baska_LimitiniAsanMusterilereParaCikmasin)
       {
        lstProhibitive.Add(kontrol.Value);
       }
       else
       {
        lstUyarilar.Add(kontrol.Value);
        hints.fnAddHint(Hint.Invoice_ContinueOnCustomerLimit);
       }
      }
     });

     if (lstProhibitive.isVarElemanBunda())
     {
      return _IslemSonucu.fnCiktiHata($"{lstProhibitive.BirlestirToString().Anx_NL()}{Dil.klYazi.ToYazi(enYazilar.zarf_limitiniGecemMustlerePulBerilmeyar)}");
     }
    }

    // Adds a balance note when the result moves with the effect, meaning positive after Add or
    // negative after Subtract; an identical note for the same customer is added only once.
    liste.DoForEach(tek =>
    {
     bool ekle = false;
     decimal durumAfterHareket = dicDurumsAfterHareket[tek.id_must1];

     if (mustNasilEtkileniyor == enEtki.Add && durumAfterHareket > 0)
     {
      ekle = true;
     }
     else if (mustNasilEtkileniyor == enEtki.Subtract && durumAfterHareket < 0)
     {
      ekle = true;
     }

     if (ekle)
     {
      string msg = Kesh.Get._iSlujKAg(tek.id_must1).Anx_NL() + OrtElz.TAB + Dil.klYazi.formatla(enYazilar.zarf_hereketdenSonMustDepderdakiYagdagyShuncaBolyar, durumAfterHareket.ParayiTmParayaCevir(tek.id_defter1));

      if (!lstUyarilar.Contains(msg))
      {
       lstUyarilar.Add(msg);
      }
     }
    });

    if (lstUyarilar.isVarElemanBunda())
    {
     // Any warning needs confirmation, and answering no returns the special-case failure result
     // instead of success.
     if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked($"{Dil.klYazi.Anx_NL(enYazilar.zarf_hereketlerGoshulsynmy).Anx_NL()}{lstUyarilar.BirlestirToString()}" , klYazi.ToYazi(enYazilar.common_attentionTitle)))
     {
      return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
     }
    }
   }

   return _IslemSonucu.verOlumluCevap();
  }

  /// <summary>
  /// Fills a new movement with the terminal's default cash type, customers and ledgers. It then
  /// runs the after-deserialize normalization and reloads the conversion rate from the cache, in
  /// that order.
  /// </summary>
  public static KassaHerekedi _fnYeniIslem()
  {
   var cevap = new KassaHerekedi
   {
    Tarihi = DateTime.Now,
    Tipi = OrtElz.izKasa.def_KasaIslTipi,
    id_must1 = OrtElz.izKasa.def_MusteriDEN,
    id_must2 = OrtElz.izKasa.def_MusteriYE,
    id_defter1 = OrtElz.izKasa.def_HesapDAN,
    id_defter2 = OrtElz.izKasa.def_HesabA,
    Bellik = OrtElz.BOSH
   };
   Isl_Garalama.fnKasa_DoMakeSafe_AfterDeserialize(cevap);
   cevap._slujFn_yenidenAtaConversionRateFromKesh(true);

   return cevap;
  }
 }
}
