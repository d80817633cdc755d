/*
 * Marks an invoice as invalid and formats invoice lines as text for an Excel export. The static
 * pre-check collects a reason, refreshes the cache and session, checks the permission flag, then
 * loads the invoice's parent envelope to reject invoices that cannot be invalidated on their own.
 * The instance handler runs that pre-check on the current invoice, asks for confirmation, shows a
 * wait window, sends the request through Isl_Zrf and, on success, reloads the record. The Excel
 * helpers each turn one FaturaKalemi into a display string.
 */
using Flurl.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;
using Is3.Tipler;
using LorvoZo;
using static LorvoZo.Cmds;

namespace Is3.VMler;

public partial class vmFatura : vmBase
{
   #region nonUIEvents
   /// <summary>
   /// Returns the first failing check as an error result and a positive result only when all checks
   /// pass; it may also write the prompted reason into buFat.ylnBellik.
   /// </summary>
   public static async Task<_IslemSonucu> _OrtakYanlisOlarakIsaretle_Oncesi(Fatura buFat, bool isTopardanYapiliyor)
   {

      if (buFat == null || OrtElz.isNoId(buFat.sluj_babaZarfId) == true)
      {
         return _IslemSonucu.fnCiktiHata(klYazi.ilkBilenSaylan(neAraniyor.Fatura));
      }
      if (buFat.ylnBellik.isBosh() == true)
      {
         var txtCevabi = await OrtElz.OnZalsafenPlatform.fn_PromptInput(klYazi.ToYazi(enYazilar.common_qst_whyTransactionIsBeingMarkedAsInvalid));
         // A null reply is treated as the user cancelling and returns a stop result instead of an
         // error text; an empty reply is stored and then rejected by the check below.
         if (txtCevabi == null)
         {
            return _IslemSonucu.fnCiktiHata(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
         }
         buFat.ylnBellik = txtCevabi.SafeString();
      }
      if (buFat.ylnBellik.isBosh() == true)
      {
         return _IslemSonucu.fnCiktiHata(enYazilar.common_error_provideReasonWhyTransactionIsBeingMarkedAsInvalid);
      }
      // A failure from the cache refresh or the session check is returned unchanged, so the
      // permission flag is read only after both succeed.
      var barlag = await Kesh.doRefreshCache(false);
      if (barlag.IsFailure) { return barlag; }
      barlag = await clSessionControl.fnSessionCheck();
      if (barlag.IsFailure) { return barlag; }
      if (OrtElz.izFat.izin_YanlisOlarakIsaretleyebilir == false)
      {
         return OrtElz.fnCiktiHata(enYazilar.invoice_thisUserHasNoPermissionToMarkInvoiceAsInvalid);
      }
      var zrfBu = await LantafenServer.GetObjectById_FromServer<y_Zarf>(buFat.sluj_babaZarfId);
      if (zrfBu == null)
      {
         return _IslemSonucu.fnCiktiHata(enYazilar.common_error_couldNotReadFromDb);
      }
      // An envelope whose invoice list is empty is rejected.
      if (zrfBu.lst_fatura.isYokElemanBunda() == true)
      {
         return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_kasaIslemiFaturadanYanlisYapilamaz);
      }
      // Part of a group inside a multi-invoice envelope can only be invalidated with
      // isTopardanYapiliyor true; for example, two invoices, a group part and false give an error.
      if (zrfBu.lst_fatura.Count > 1 && buFat.isGrupParcasi == true && isTopardanYapiliyor == false)
      {
         return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_toparFakturanyBardeYanlysEdipBolmayar);
      }
      return _IslemSonucu.verOlumluCevap();
   }
   /// <summary>
   /// Returns silently in draft mode, when the two-second change check fails, or in preview mode.
   /// </summary>
   private async Task fnEKD_YanlisOlarakIsaretle(enAppPart command_origin, bool forceMarkAsInvalid)
   {
      if (OrtElz.IsAppMode_Draft == true)
      {
         return;
      }
      if (OrtElz.isGectiSaniyeler(neAraniyor.Fatura, enDbIslemi.Degistir, 2) == false)
      {
         return;
      }
      if (isPreviewMode == true)
      {
         return;
      }
      // Passes false for isTopardanYapiliyor, so a group part in a multi-invoice envelope is
      // stopped here.
      if (await (await _OrtakYanlisOlarakIsaretle_Oncesi(gecerliObje, false)).isHaltProcessingNeeded(true) == true)
      {
         return;
      }
      if (await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.invoice_areYouSureToMarkInvoiceAsInvalid)) == false)
      {
         return;
      }
      await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
      List<string> hints = [];
      if (forceMarkAsInvalid == true)
      {
         // The hint list goes to the server call, so forcing only adds this flag.
         hints.Add(Hint.Tx_ForceMarkAsInvalid);
      }
      var barlag = _IslemSonucu.verOlumluCevap();
      // In standalone mode the cache is refreshed before and after the call, and a failed first
      // refresh ends the handler.
      if (OrtElz.isStandaloneVersion == true)
      {
         barlag = await Kesh.doRefreshCache(false);
         if (await barlag.isHaltProcessingNeeded(false) == true) { return; }
      }

      barlag = await Isl_Zrf.YanlisOlarakIsaretle(command_origin, gecerliObje.sluj_babaZarfId, gecerliObje.ylnBellik, hints);
      if (OrtElz.isStandaloneVersion == true)
      {
         await Kesh.doRefreshCache(false);
      }
      // Receives the result whether or not the call succeeded.
      HataBelirsiz.DmlResultOf_YanlisOlarakIsaretle(gecerliObje, barlag);
      if (OrtElz.isStandaloneVersion == true)
      {
         await _fnAzajykGarash_ForZarf();
         await Kesh.doRefreshCache(false);
      }
      // The record is reloaded by its Id only when the result does not require a halt.
      if (await barlag.isHaltProcessingNeeded(true) == false)
      {
         await onIdSecilince(gecerliObje.Id);
         await OrtElz.AfterEkdFatKasa_UpdateVmKagent(null);
      }
   }
   #endregion  
   #region nonUIEvents
   /// <summary>
   /// Product name showed in "stock return", "stock output", "stock input", "stock correction" etc. Ended up in the method b/c of the need of the code reuse
   /// </summary>
   public static string _ExceleHaryt(FaturaKalemi klm)
   {
      // Promo lines put the upper-case promo word in square brackets in front of the product name.
      if (klm.AkisTipi == YrdStrFormat.Degeri(enAkisTipiFatKalemi.PromoAkisi))
      {
         return klYazi.Anx_SPC(OrtElz.inSqBrackets(klYazi.ToYazi(enYazilar.common_promoSingular).ToUpper())) + Kesh.Get._iSlujAdi_IzinBazli<Urun>(klm.Id_Urun);
      }
      else
      {
         return Kesh.Get._iSlujAdi_IzinBazli<Urun>(klm.Id_Urun);
      }
   }
   public static string _ExceleIsPromo(FaturaKalemi klm)
   {
      if (klm.AkisTipi == YrdStrFormat.Degeri(enAkisTipiFatKalemi.PromoAkisi))
      {
         return klYazi.ToYazi(enYazilar.common_promoSingular).ToUpper();
      }
      else
      {
         return OrtElz.BOSH;
      }
   }
   public static string _ExceleBarkodlar(FaturaKalemi klm)
   {
      // Barcodes are joined one per line so they share one cell; with no barcodes the cell is
      // empty.
      if (klm.slujUrunBu.lst_Barkodlar.isVarElemanBunda() == true)
      {
         return string.Join(OrtElz.NEWLINE, klm.slujUrunBu.lst_Barkodlar);
      }
      else
      {
         return OrtElz.BOSH;
      }
   }
   public static string _ExcelePriceWithReferencePrice(Fatura buFat, FaturaKalemi klm)
   {
      var dah_ret = klm.ekOlcu_FiyatBiri.MiktariFormatla();
      // A reference price is used only for this invoice type, for non-promo lines with a positive
      // card price.
      if (buFat.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN)
         && klm.IsPromo == false && klm.kart_urun_satish_fiyati > 0)
      {
         // Reference equals the converted card price times the unit ratio, rounded to 4 places;
         // for example, 5 with ratio 2 gives 10.
         var degZ_strFiyFarkiOlsun = YrdStrFormat.fnRoundTheNumber(klm.kart_urun_satish_fiyati.fromDovuzAna(buFat.id_defter) * klm.ekOlcu_TemeleOrani, 4);
         bool rfrsFyt_VeFatFyt_AraliKosulTuttu = false;
         // A line price of 9 against 10 shows both prices; 12 against 10 does so only when the
         // setting is active; an equal price or a zero reference shows the line price alone.
         if (klm.ekOlcu_FiyatBiri != degZ_strFiyFarkiOlsun
            && degZ_strFiyFarkiOlsun != decimal.Zero)
         {
            if (klm.ekOlcu_FiyatBiri < degZ_strFiyFarkiOlsun)
            {
               rfrsFyt_VeFatFyt_AraliKosulTuttu = true;
            }
            if (klm.ekOlcu_FiyatBiri > degZ_strFiyFarkiOlsun)
            {
               if (Kesh.AyarBu.mustSablonCekIcin.isAktif_farkSkidkalySkidkasyzPahaliyken == true)
               {
                  rfrsFyt_VeFatFyt_AraliKosulTuttu = true;
               }
            }
         }
         if (rfrsFyt_VeFatFyt_AraliKosulTuttu == true)
         {
            dah_ret = klYazi.Anx_SPC(klm.ekOlcu_FiyatBiri.MiktariFormatla()) + OrtElz.inBrackets(degZ_strFiyFarkiOlsun.MiktariFormatla());
         }
      }
      return dah_ret;
   }
   #endregion
}
