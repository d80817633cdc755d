/*
 * Validates and performs two operations on an envelope (y_Zarf) that holds either independent
 * invoices or exactly one independent cash movement: marking an existing one as invalid and adding
 * a new one. Each operation runs a chain of checks, each returning an _IslemSonucu, and stops at
 * the first failure. It then hands the envelope to Isl_Ortak.Degistir or Isl_Ortak.Ekle. The
 * checks read shared state: the current terminal's permissions (terminalCur), cached settings and
 * entities in Kesh, and the last server time read. verTarihSinirlarini supplies the allowed date
 * window to both operations, and the id-based extension methods at the end check single customers,
 * books, warehouses and products against the cache and terminal permissions.
 */
using static LorvoZo.Cmds;
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using SQLite;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using static Obnero.Ortak.UzantilarOrtak;
using static Obnero.Ortak.Uzantilar_Biznes;
using static Obnero.Ortak.Uzantilar_String;
using static Obnero.Ortak.OrtElz;
using static Is3.Tipler.enKasIslTipi;

namespace Is3.Islemler
{
   public static class Isl_Zrf
   {
      /// <summary>
      /// Loads the envelope by id from the server, sets the invalid-marking fields on that copy,
      /// and checks admin, forbidden-object, balance, permission, stock, closing-date-payment and
      /// date-window rules in order. It then calls Isl_Ortak.Degistir with the
      /// Other_doMarkAsInvalid hint. Any failing step returns its own result. The hints list may be
      /// extended here, so a non-null list passed by the caller can come back with extra hints.
      /// </summary>
      public static async Task<_IslemSonucu> YanlisOlarakIsaretle(enAppPart command_origin, string idZarfin, string? ylnBellik, List<string> hints) {
         // Forced marking is reserved for terminals of Admin type; any other terminal passing the
         // force hint fails here, before the reason check or any server read.
         if (isVarElemanBunda(hints) && hints.Contains(Hint.Tx_ForceMarkAsInvalid) && terminalCur.Tipi != YrdStrFormat.Degeri(enTerminalTipi.Admin)) {
            return _IslemSonucu.fnCiktiHata(enYazilar.common_error_onlyUserOfTypeAdminCanDoThis);
         }
         // A null hints list is replaced so the Contains and Add calls further down can run; this
         // happens after the admin check above.
         if (hints == null) { hints = new(); }
         // Forced marking skips the account-balance check at 72 and the stock check at 108; every
         // other check still applies.
         bool isNormalMarkAsInvalid = !hints.Contains(Hint.Tx_ForceMarkAsInvalid);

         // The reason is passed through SafeString before the emptiness test, so a null reason is
         // handled by that conversion rather than by this method.
         ylnBellik = SafeString(ylnBellik);
         if (isBosh(ylnBellik)) {
            return _IslemSonucu.fnCiktiHata(enYazilar.common_specifyReasonForMarkingAsInvalid_generally);
         }
         _IslemSonucu barlag = _IslemSonucu.verOlumluCevap();

         // The envelope is read fresh from the server by id; a null result is reported as a
         // database read failure.
         var bunu = await LantafenServer.GetObjectById_FromServer<y_Zarf?>(idZarfin);

         if (bunu == null) {
            return _IslemSonucu.fnCiktiHata(enYazilar.common_error_couldNotReadFromDb);
         }
         // Exactly one kind must be present: both invoices and cash movements fail, and neither
         // also fails.
         if (bunu.sluj_isVar_BagimsizFatlar() && bunu.sluj_isVar_BagimsizKasalar()) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_bagimsizFatVeKasaAyniZarftaOlamaz);
         } else if (!bunu.sluj_isVar_BagimsizFatlar() && !bunu.sluj_isVar_BagimsizKasalar()) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_zarfBoshOlamaz);
         }

         // Only an envelope whose status is currently the valid (Dogry) value can be marked; the
         // error text depends on whether it holds invoices or a cash movement.
         if (bunu.StatusIsAktif != YrdStrFormat.Degeri(enStatusFatKasa.Dogry)) {

            if (bunu.sluj_isVar_BagimsizFatlar()) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatZatenYanliIsaretli);
            } else {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaZatenYanliIsaretli);
            }
         }
         // These assignments change only the loaded copy; yln_tarihi takes the last server time
         // read and is checked against the date window at 146.
         bunu.StatusIsAktif = YrdStrFormat.Degeri(enStatusFatKasa.Yalnys);
         bunu.yln_bellik = SafeString(ylnBellik);
         bunu.yln_tarihi = Kesh.LastServerTimeRead;
         bunu.yln_isci = OrtElz.IdSluj.Kontragent;
         bunu.yln_terminal = terminalCur.Id;
         // If any warehouse, book, customer or product referenced by the envelope is forbidden for
         // this terminal, marking fails, and the error names the first kind found in this order.
         if (bunu.ListOf_Depos().Any(dpo => terminalCur.sluj_isYasak(dpo, neAraniyor.Depo))) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.yasakliObjeMevcut(neAraniyor.Depo));
         }
         if (bunu.ListOf_Hesaps().Any(hsp => terminalCur.sluj_isYasak(hsp, neAraniyor.Hesap))) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.yasakliObjeMevcut(neAraniyor.Hesap));
         }
         if (bunu.ListOf_Musts().Any(kag => terminalCur.sluj_isYasak(kag, neAraniyor.Musteri))) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.yasakliObjeMevcut(neAraniyor.Musteri));
         }
         if (bunu.ListOf_Uruns().Any(urn => terminalCur.sluj_isYasak(urn, neAraniyor.Urun))) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.yasakliObjeMevcut(neAraniyor.Urun));
         }

         if (isNormalMarkAsInvalid) {
            // Called with its second argument set to true, whereas the add path at 446 passes
            // false.
            barlag = clsPreCheckZarf.isEnough_hesapdaPara(bunu, true);
            if (barlag.IsFailure) { return barlag; }
         }

         // The window is computed once here and used for both the marking time and the transaction
         // date checks below.
         var (tarih_bas, tarih_son) = verTarihSinirlarini();

         // Invoice permission comes from the general Fatura flag, or from Fatura_Topar when any
         // invoice is part of a group, and is then combined with the invoice-specific
         // mark-as-invalid permission.
         if (isVarElemanBunda(bunu.lst_fatura)) {
            bool isGrup = bunu.lst_fatura!.Any(uno => uno.isGrupParcasi);
            bool izn = terminalCur.izinler_Genel.Fatura;
            var lst_izn_normal = new List<enAppPart>() { enAppPart.Faktura_PutevoyList, enAppPart.Faktura_Normal };
            if (isGrup) {
               izn = terminalCur.izinler_Genel.Fatura_Topar;
            }

            izn &= terminalCur.izinler_Fatura.izin_YanlisOlarakIsaretleyebilir;
            if (!izn) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatYanlisIsaretlemeyeIzninizYok);
            }
            // When the first invoice carries a cash or partial payment, the marking must come from
            // one of the two app parts in lst_izn_normal; any other origin is refused.
            if (bunu.lst_fatura[0].nakitYaParcaOdeme != null) {
               if (!lst_izn_normal.Contains(command_origin)) {
                  return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Kasa_nagtYaBolekTolegiAyratynYalnysBellemekBolanok);
               }
            }
         } else if (isVarElemanBunda(bunu.lst_kasa)) {
            // For a cash movement, the general Kasa permission and the cash-specific
            // mark-as-invalid permission must both be set.
            if ((terminalCur.izinler_Genel.Kasa & terminalCur.izinler_Kasa.izin_YanlisOlarakIsaretleyebilir) == false) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaYanlisIsaretlemeyeIzninizYok);
            }
         }


         // The date compared against the window is the first invoice's date for invoices, or the
         // first cash movement's date otherwise.
         DateTime kontrolIcinTarih;
         if (bunu.sluj_isInvoiceTx) {


            kontrolIcinTarih = bunu.lst_fatura![0].Tarihi;
            if (isNormalMarkAsInvalid) {
               var hpt = await clsPreCheckZarf.isEnough_depodaUrun(bunu, true, hints);
               barlag = hpt;
               if (barlag.IsFailure) {
                  return barlag;
               }
            }
            // Invoices that carry a last date to close can have payments linked to them through
            // their special code.
            var listeFaturalarGecmisteKapatilmisTarihli = bunu.lst_fatura!.Where(bir => bir.lastDateToCloseThisTransaction.HasValue)
                                                                                                           .ToList();
            if (isVarElemanBunda(listeFaturalarGecmisteKapatilmisTarihli)) {
               barlag = _IslemSonucu.verOlumluCevap();
               // The special codes are made unique and sorted before being used as a filter on the
               // local cash table.
               var listeSpecialCodes = listeFaturalarGecmisteKapatilmisTarihli.Select(bir => SafeString(bir.specialCode))._fnMakeUniqueAndSort(true);
               if (listeSpecialCodes.isVarElemanBunda()) {
                  // The local database is searched for a valid cash movement matched to these
                  // codes through the zalsafenTag mapping, excluding cash or partial invoice
                  // payments. If one exists, the invoice cannot be marked until that payment is
                  // marked invalid.
                  YerliDb.DoDatabaseJob(dCon => {
                     long dogryStatus = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
                     var hppt = dCon.Table<KassaHerekedi>().Where(bir => bir.StatusIsAktif == dogryStatus)._fnCustomWhere(dCon, listeSpecialCodes, SqlMap.Kasa.zalsafenTag)
                                                                                        .Where(uno => !uno.sluj_isNakitYaParcaOdeme)
                                                                                        .FirstOrDefault();
                     if (hppt != null) {
                        barlag = _IslemSonucu.fnCiktiHata(enYazilar.zarf_kapatmaTarihliFaturaninOdemesiVarIseYanlishOlarakIsharetlenemezOnceOdemeyiYanlisOlarakIsharetleyin);
                     }
                  });
               }
               if (barlag.IsFailure) {
                  return barlag;
               }
            }



         }

         else {   // kasa
            // A cash envelope is taken by its first movement; the add path requires exactly one.
            KassaHerekedi? uno = bunu.lst_kasa!.First();

            kontrolIcinTarih = uno.Tarihi;
         }


         // A marking time outside the window fails, with an invoice or cash message. A terminal
         // allowed to work independent of date limits is asked instead whether to halt.
         if (bunu.yln_tarihi < tarih_bas ||
             bunu.yln_tarihi > tarih_son) {
            barlag = _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatTarihProblemi);
            if (!bunu.sluj_isInvoiceTx) {
               barlag = OrtElz.fnCiktiHata(enYazilar.zarf_kasaTarihProblemi);
            }
            if (terminalCur.izinler_Genel.izin_TariheBagimsizCalisabilir) {
               // A halt choice returns the error with the special "chosen, do not continue"
               // outcome. Otherwise the date-independence hint is added and processing continues.
               var result = await wasHaltProcessingSelected(barlag);
               if (result) {
                  barlag.fnSetNetijani(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
                  return barlag;
               }
               hints.Add(Hint.Tx_CanWorkIndependentOfDateLimitation);
            } else {
               return barlag;
            }

         }
         // The same window check and override are applied to the transaction's own date. Both
         // checks can add the same hint, so it may appear twice in the list.
         if (kontrolIcinTarih < tarih_bas || kontrolIcinTarih > tarih_son) {
            barlag = _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatTarihi_izinliAralikdaDegil);
            if (!bunu.sluj_isInvoiceTx) {
               barlag = _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaTarihi_izinliAralikdaDegil);
            }
            if (terminalCur.izinler_Genel.izin_TariheBagimsizCalisabilir) {
               var result = await wasHaltProcessingSelected(barlag);
               if (result) {
                  barlag.fnSetNetijani(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
                  return barlag;
               }
               hints.Add(Hint.Tx_CanWorkIndependentOfDateLimitation);
            } else {
               return barlag;
            }
         }
         // The final structural control and the license check run only after all rule checks have
         // passed, just before the change is sent.
         barlag = clsSwerkaZarf.doControl(bunu);
         if (barlag.IsFailure) { return barlag; }

         barlag = await Isl_Ortak.Lisans.fnKontrolEtLisansi(false);
         if (barlag.IsFailure) {
            return barlag;
         }

         // This hint tells Isl_Ortak.Degistir that the change is an invalid-marking rather than an
         // ordinary edit.
         hints.fnAddHint(Hint.Other_doMarkAsInvalid);
         barlag = await Isl_Ortak.Degistir(command_origin, bunu, true, hints);
         if (barlag.IsFailure) { return barlag; }


         // A fresh success is returned, not the result object from Degistir.
         return _IslemSonucu.verOlumluCevap();
      }

      /// <summary>
      /// Adds a new envelope. It checks the license and the envelope's shape, normalises and
      /// validates either every invoice or the single cash movement, and applies shared subtype and
      /// closing-date rules. It then checks customer and product activity and permission, the year
      /// range and the date window, runs the final control, and returns the result of
      /// Isl_Ortak.Ekle unchanged.
      /// </summary>
      public static async Task<_IslemSonucu> Ekle(enAppPart command_origin, y_Zarf bunu, Terminal ulanyjy, List<string> hints) {

         // The license is checked before any validation, so an unlicensed call fails without
         // touching the envelope.
         _IslemSonucu? araSonuc = await Isl_Ortak.Lisans.fnKontrolEtLisansi(false);
         if (araSonuc.IsFailure) {
            return araSonuc;
         }



         // The same one-kind rule as in marking, but with internal-error message texts.
         if (bunu.sluj_isVar_BagimsizFatlar() && bunu.sluj_isVar_BagimsizKasalar()) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_innerHata_bagimsizFatKasalarBothExist);
         }
         if (!bunu.sluj_isVar_BagimsizFatlar() && !bunu.sluj_isVar_BagimsizKasalar()) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_innerHata_bagimsizFatKasalarBothAreEmpty);
         }
         if (bunu.sluj_isVar_BagimsizFatlar()) {
            // Every invoice in the envelope must share one invoice type and one payment type; the
            // error message joins the field title with the "all types should be same" text.
            if (bunu.lst_fatura!.Select(bir => bir.Tipi).Distinct().Count() != 1) {
               return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(enYazilar.common_invoiceTypeTitle) + Dil.klYazi.ToYazi(enYazilar.common_error_allTypesShouldBeSame));
            }
            if (bunu.lst_fatura!.Select(bir => bir.odemeTipi).Distinct().Count() != 1) {
               return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(enYazilar.common_invoicePaymentTypeTitle) + Dil.klYazi.ToYazi(enYazilar.common_error_allTypesShouldBeSame));
            }
            // For cash or partial payment types, every invoice must carry a payment object with a
            // positive amount; for example, an amount of 0 fails.
            if (bunu.lst_fatura!.First().odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit) ||
                bunu.lst_fatura!.First().odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Parca)) {
               if (bunu.lst_fatura!.Any(bir => bir.nakitYaParcaOdeme == null || bir.nakitYaParcaOdeme.Miktari <= 0)) {
                  return _IslemSonucu.fnCiktiHata(enYazilar.zarf_jemi0fakturadaNagtYaBolekTolegBolmalyDal);
               }
            }
         }

         // Terminal information from the given user terminal is assigned before any further
         // normalisation.
         clsPreAssignZarf.doAssignTerminalInfo(bunu, ulanyjy);
         // A placeholder value that both branches overwrite, so the year check at 526 always sees
         // a real transaction date.
         var kontrolIcinTarih = DateTimeOffset.MinValue.UtcDateTime;
         if (bunu.sluj_isInvoiceTx) {


            kontrolIcinTarih = bunu.lst_fatura![0].Tarihi;
            // Promo warehouse selection applies only when the first invoice's type allows promo
            // and the envelope has promo lines.
            if (GiveDescription.fnDescFat(bunu.lst_fatura![0].Tipi).isPromo_NormalOlabilir && bunu.sluj_hasPromo) {

               // The global promo warehouse setting is applied first. The per-warehouse rule below
               // runs afterwards, so when both apply, the loaded warehouse's own promo warehouse
               // wins.
               if (OrtElz.hasPromoDepo) {
                  bunu.id_depoPromo = Kesh.AyarBu.promoAmbaryId;
                  bunu.lst_fatura.ForEach(fat => {
                     fat.id_depoPromo = bunu.id_depoPromo;
                  });
               }

               if (Kesh.AyarBu.doUsePromoWarehouseIfExists) {
                  // The promo warehouse is looked up on the first invoice's first warehouse, and
                  // is used only if that id exists in the cache.
                  var yuklenilenDepo = Kesh.Get.Kopyasi<Depo>(bunu.lst_fatura[0].id_depo1!);
                  if (Kesh.Get.IsVar<Depo>(yuklenilenDepo.idBununPromoDeposu)) {
                     string? safe_PromoDepoIdAlfa = SafeString(yuklenilenDepo.idBununPromoDeposu);
                     bunu.id_depoPromo = safe_PromoDepoIdAlfa;
                     bunu.lst_fatura.ForEach(fat => {
                        fat.id_depoPromo = bunu.id_depoPromo;
                     });
                  }
               }
            }




            // faturaları sırayla kontrol edip ekleyelim.
            foreach (var uno in bunu.lst_fatura!) {
               // Each invoice is pre-assigned and its sums are computed before sanitising and
               // basic checks, so those checks see calculated totals. A basic-check failure is
               // returned with the offending invoice attached.
               clsPreAssignZarf.doAssign(uno);
               clsCalcZarf.fnInvoiceSum(uno);

               araSonuc = clsPreCheckZarf.fnInvoice_Sanitize(uno);
               if (araSonuc.IsFailure) { return araSonuc; }

               araSonuc = clsPreCheckZarf.fnInvoice_Basic(uno, false);
               if (araSonuc.IsFailure) {
                  return araSonuc.toFaturaIslemSonucu().fnSet_ZrfIslemindeHataliFatura(uno);
               }


               // Without the attach-file permission, any file attachment property is removed
               // rather than rejected.
               if (!OrtElz.terminalCur.izinler_Fatura.izin_canAttachFile) {
                  utils_arbitraryProps.ayirVarsa(uno.lst_arbitraryPros, OrtElz.KEY_FileAttachment);
               }



               // An invoice's cash or partial payment is forced into the same currency: rate 1,
               // arriving amount equal to the amount, and its last-day-to-close key cleared. For
               // example, a payment of 250 gets 250 as its arriving amount.
               if (uno.nakitYaParcaOdeme != null) {
                  uno.nakitYaParcaOdeme.Conversion_Rate = 1;
                  uno.nakitYaParcaOdeme.Miktar_VaranHesabA = uno.nakitYaParcaOdeme.Miktari;
                  uno.nakitYaParcaOdeme._fn_arbitrary_date_set(OrtElz.KEY_lastDayToCloseThisTransaction, null);
               }
            }

            // Stock sufficiency is checked once for the whole envelope after every invoice has
            // been normalised, with the second argument false here as opposed to true in marking.
            araSonuc = await clsPreCheckZarf.isEnough_depodaUrun(bunu, false, hints);
            if (araSonuc.IsFailure) {
               return araSonuc;
            }


         }
         else {   // kasa

            // The normalisation below runs before the count check at 310, so it only ever touches
            // the first movement.
            KassaHerekedi? toEkle = bunu.lst_kasa!.First();

            if (!OrtElz.terminalCur.izinler_Kasa.izin_canAttachFile) {
               utils_arbitraryProps.ayirVarsa(toEkle.lst_arbitraryPros, OrtElz.KEY_FileAttachment);
            }
            // A user-submitted movement is never itself an operational income or expense record;
            // such a record is generated separately at 433.
            toEkle.isOperasyonelGelirGider = false;

            // The operational expense is stored as an absolute value, so an entered -20 becomes
            // 20.
            toEkle.Miktari_OperasyonelGiderin = Math.Abs(toEkle.Miktari_OperasyonelGiderin);
            toEkle.OzelKod1 = SafeString(toEkle.OzelKod1);
            toEkle.OzelKod2 = SafeString(toEkle.OzelKod2);
            toEkle.OzelKod3 = SafeString(toEkle.OzelKod3);
            toEkle.OzelKod4 = SafeString(toEkle.OzelKod4);
            toEkle.OzelKod5 = SafeString(toEkle.OzelKod5);
            toEkle.sluj_IdHangiFaturayaAit = SafeString(toEkle.sluj_IdHangiFaturayaAit);
            toEkle.sluj_AitOlduguFaturaKoduTxt = SafeString(toEkle.sluj_AitOlduguFaturaKoduTxt);

            kontrolIcinTarih = toEkle.Tarihi;

            if (bunu.lst_kasa.Count != 1) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_zarftaTekBagimsizKasaOlabilir);
            }

            if (toEkle.Miktari <= 0) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaMiktari0danBuyukOlacak);
            }

            if (toEkle.Miktari_OperasyonelGiderin < 0) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_operasyonelGider0danKucukOlamaz);
            }

            if (toEkle.Miktar_VaranHesabA < 0) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaBaryanPul0danKiciOlamaz);
            }
            if (toEkle.Conversion_Rate <= 0) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaKurs0danUlyBolmaly);
            }

            descKasaIslemi metaBilgi = GiveDescription.fnDescKasa(toEkle.Tipi);

            // Only transfers between books or between customers may carry a different arriving
            // amount, and only when the currencies differ; then that amount must be positive.
            // Otherwise the rate is forced to 1 and the arriving amount to the amount, for example
            // 150 in and 150 arriving.
            if (toEkle.Tipi == YrdStrFormat.Degeri(hesaplarArasi) || toEkle.Tipi == YrdStrFormat.Degeri(musterilerArasi)) {
               if (toEkle.sluj_isFarkliWalyutalar) {
                  if (toEkle.Miktar_VaranHesabA <= 0) {
                     return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaBaryanPul0danUlyBolmaly);
                  }
               } else {
                  toEkle.Miktar_VaranHesabA = toEkle.Miktari;
                  toEkle.Conversion_Rate = 1;
               }
            }
            else {
               toEkle.Conversion_Rate = 1;
               toEkle.Miktar_VaranHesabA = toEkle.Miktari;
            }

            // The type description then checks the first and second book and customer fields,
            // including terminal permissions.
            araSonuc = metaBilgi._KontrolEtKassaHerekedini_hsp_1_2_ve_must_1_2(toEkle, true);
            if (araSonuc.IsFailure) {
               return araSonuc;
            }

            // A payment-in that carries a tag linking it to a closing-date invoice may not also
            // carry an operational expense.
            if (toEkle.Tipi == YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden)) {

               if (isNotBoshOrMinus(toEkle.zalsafenTag) && toEkle.Miktari_OperasyonelGiderin != 0) {
                  return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kapatmaTarihliFaturaninOdemesindeOperasyonelGiderOlamaz);
               }
            }

            toEkle.zalsafenTag = SafeString(toEkle.zalsafenTag);
            // In the standalone version, extra rules are checked against the local database.
            // Results are set inside the job and read at 420, and a return inside the lambda only
            // leaves the lambda.
            if (isStandaloneVersion) {

               YerliDb.DoDatabaseJob(ses => {
                  araSonuc = _IslemSonucu.verOlumluCevap();
                  long dogryStatus = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);

                  // For opening-balance types, a matching record for the same customer and book
                  // must not already exist (isYanlis equal to the valid status value), so each
                  // book has one opening balance per customer.
                  if (metaBilgi.IslemTipi == enKasIslTipi.basDurum_Alacak || metaBilgi.IslemTipi == enKasIslTipi.basDurum_Borc) {
                     List<long> _tips = new List<long> { YrdStrFormat.Degeri(enKasIslTipi.basDurum_Alacak), YrdStrFormat.Degeri(enKasIslTipi.basDurum_Borc) };
                     var eklenecek = ses.Table<KassaHerekedi>()
                                           .Where(kasaBir => _tips.Contains(kasaBir.Tipi)
                                                          && kasaBir.id_must1 == toEkle.id_must1
                                                          && kasaBir.id_defter1 == toEkle.id_defter1
                                                          && kasaBir.isYanlis == dogryStatus)
                                           .FirstOrDefault();
                     if (eklenecek != null) {
                        araSonuc = _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaBasDurumDefterBasinaTekOlabilir);
                     }
                  }

                  // A tagged payment-in must refer to a valid invoice with the same special code,
                  // book and first customer.
                  if (araSonuc.IsSuccess && toEkle.Tipi == YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden) && toEkle.zalsafenTag != OrtElz.BOSH) {

                     var kontrolEdilecekFatura = ses.Table<Fatura>().FirstOrDefault(bir => bir.specialCode == toEkle.zalsafenTag &&
                                                                                           bir.StatusIsAktif == dogryStatus);
                     if (kontrolEdilecekFatura == null) {
                        araSonuc = _IslemSonucu.fnCiktiHata(enYazilar.zarf_buOdemeIcinKapatmaTarihliFaturaBulunamadi);
                        return;
                     } else {
                        if (toEkle.id_defter1 != kontrolEdilecekFatura.id_defter) {
                           araSonuc = _IslemSonucu.fnCiktiHata(enYazilar.zarf_kapatmaTarihliFaturaninOdemesinde_DefterlerAyniOlmali);
                           return;
                        }
                        if (toEkle.id_must1 != kontrolEdilecekFatura.id_must1) {
                           araSonuc = _IslemSonucu.fnCiktiHata(enYazilar.zarf_kapatmaTarihliFaturaninOdemesinde_MusterilerAyniOlmali);
                           return;
                        }
                        long girisTip = YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden);
                        // The sum of earlier valid tagged payment-ins for the same tag, customer
                        // and book, plus this amount, may not exceed the invoice total. For
                        // example, total 1000, earlier 700 and new 400 gives 1100 and fails, with
                        // the message listing "400 + 700 > 1000".
                        var kapatmaTarihliFaturanOldugunaDairGirisiOlanKasaHareketlerini = ses.Table<KassaHerekedi>()
                                                                                              .Where(bir => bir.zalsafenTag == toEkle.zalsafenTag &&
                                                                                                            bir.Tipi == girisTip &&  // giriş bedelinden
                                                                                                            bir.StatusIsAktif == dogryStatus &&
                                                                                                            bir.id_must1 == toEkle.id_must1 &&
                                                                                                            bir.id_defter1 == toEkle.id_defter1)
                                                                                              .ToList();
                        decimal toplamOncekiGirisBedelleri = 0;
                        if (isVarElemanBunda(kapatmaTarihliFaturanOldugunaDairGirisiOlanKasaHareketlerini)) {
                           toplamOncekiGirisBedelleri = kapatmaTarihliFaturanOldugunaDairGirisiOlanKasaHareketlerini.Sum(uno => uno.Miktari);
                        }
                        decimal toplamGirisBedelleri = toEkle.Miktari + toplamOncekiGirisBedelleri;
                        if (kontrolEdilecekFatura.ToplamPara < toplamGirisBedelleri) {
                           string kontrolEdilecekFaturaPlusBedeller = YrdStrFormat.ParayiFormatla(toEkle.Miktari, kontrolEdilecekFatura.id_defter) +
                                                                            inProbel(PLUS) + YrdStrFormat.ParayiFormatla(toplamOncekiGirisBedelleri, kontrolEdilecekFatura.id_defter) +
                                                                            inProbel(BUYUKTUR) +
                                                                            YrdStrFormat.ParayiFormatla(kontrolEdilecekFatura.ToplamPara, kontrolEdilecekFatura.id_defter);
                           araSonuc = _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx(Dil.klYazi.Anx_NL(Dil.klYazi.Anx_NL(enYazilar.zarf_kapatmaTarihliFaturaninOdemeToplamlariTutarindanFazlaOlamaz)),
                                                                  kontrolEdilecekFaturaPlusBedeller));
                           return;
                        }
                     }
                  }
               });

               if (araSonuc.IsFailure) {
                  return araSonuc;
               }
            }




            // A non-zero operational expense needs its own permission and produces a second
            // record. That record is a deep JSON copy of the movement, with the expense as its
            // amount, the expense zeroed, the flag set, a fixed note, the second book and customer
            // equal to the first, the expense type and rate 1. For example, an amount of 500 with
            // an expense of 20 yields an extra record of 20.
            if (toEkle.Miktari_OperasyonelGiderin != 0) {

               if (!OrtElz.terminalCur.izinler_Kasa.izin_operasyonelGelirGiderOlusturabilir) {
                  return _IslemSonucu.fnCiktiHata(enYazilar.zarf_operasyonelGidereIzninizYok);
               }
               var yeniEklenenOperasyonelGiderKayitlari = HelperJson.DerinKopyaJson(toEkle);
               yeniEklenenOperasyonelGiderKayitlari.Miktari = toEkle.Miktari_OperasyonelGiderin;
               yeniEklenenOperasyonelGiderKayitlari.Miktari_OperasyonelGiderin = 0;
               yeniEklenenOperasyonelGiderKayitlari.isOperasyonelGelirGider = true;
               yeniEklenenOperasyonelGiderKayitlari.Bellik = Dil.klYazi.ToYazi(enYazilar.zarf_operasyonelGiderBelligi);
               yeniEklenenOperasyonelGiderKayitlari.id_defter2 = yeniEklenenOperasyonelGiderKayitlari.id_defter1;
               yeniEklenenOperasyonelGiderKayitlari.id_must2 = yeniEklenenOperasyonelGiderKayitlari.id_must1;
               yeniEklenenOperasyonelGiderKayitlari.Tipi = YrdStrFormat.Degeri(enKasIslTipi.cikan_Cykdajy);
               yeniEklenenOperasyonelGiderKayitlari.Conversion_Rate = 1;
               yeniEklenenOperasyonelGiderKayitlari.Miktar_VaranHesabA = yeniEklenenOperasyonelGiderKayitlari.Miktari;
               // The extra record is appended to the envelope, so the balance check below and the
               // common subtype loop also cover it.
               bunu.lst_kasa.Add(yeniEklenenOperasyonelGiderKayitlari);
            }

            // The balance check runs after any expense record is added, so it accounts for both
            // movements.
            araSonuc = clsPreCheckZarf.isEnough_hesapdaPara(bunu, false);
            if (araSonuc.IsFailure) {
               return araSonuc;
            }

         }

         // şimdi ortak işlemler
         araSonuc = _IslemSonucu.verOlumluCevap();

         // Each cash movement's last-day-to-close key is cleared. An empty subtype removes the
         // subtype property, and any other subtype is stored. A subtype longer than 32 characters
         // marks failure, but the loop still continues through the remaining movements before
         // returning.
         if (isVarElemanBunda(bunu.lst_kasa)) {
            foreach (var q in bunu.lst_kasa!) {
               q._fn_arbitrary_date_set(OrtElz.KEY_lastDayToCloseThisTransaction, null);
               q.subType = SafeString(q.subType);
               if (isBosh(q.subType)) {
                  utils_arbitraryProps.ayirVarsa(q.lst_arbitraryPros, OrtElz.KEY_SubType);
               } else {
                  utils_arbitraryProps.setDegeri(q.lst_arbitraryPros, OrtElz.KEY_SubType, q.subType);
                  if (q.subType.Length > 32) {
                     araSonuc = _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatKasaEkd_subtypeCanBeMaximum32charsInLength);
                  }
               }
            }
            if (araSonuc.IsFailure) {
               return araSonuc;
            }
         }

         // Invoices follow the same subtype rule but stop at the first failure, and each one then
         // goes through the closing-date check, which may also clear or validate its payment
         // schedule.
         if (isVarElemanBunda(bunu.lst_fatura)) {
            foreach (var q in bunu.lst_fatura!) {
               q.subType = SafeString(q.subType);
               if (isBosh(q.subType)) {
                  utils_arbitraryProps.ayirVarsa(q.lst_arbitraryPros, OrtElz.KEY_SubType);
               } else {
                  utils_arbitraryProps.setDegeri(q.lst_arbitraryPros, OrtElz.KEY_SubType, q.subType);
                  if (q.subType.Length > 32) {
                     araSonuc = _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatKasaEkd_subtypeCanBeMaximum32charsInLength);
                     break;
                  }
               }

               araSonuc = _fn_check_lastDateToCloseBy(q);
               if (araSonuc.IsFailure) {
                  break;
               }
            }
            if (araSonuc.IsFailure) {
               return araSonuc;
            }
         }

         #region aktif/izin_musts kontrol, ürünler kontrol
         // Customers that exist in the cache but are inactive are refused unless the settings
         // allow inactive customers. Customers missing from the permitted list are always refused.
         // In both cases the names are listed one per line.
         var uniqueMustIzin = bunu.ListOf_Musts();
         if (isVarElemanBunda(uniqueMustIzin)) {
            var hppt = Kesh._Sirala(uniqueMustIzin.Where(bir => Kesh.Get.IsVar<Kontragent>(bir) && !Kesh.Get.Tek<Kontragent>(bir).fnStatus_IsActive()), neAraniyor.Musteri);
            var hoppt = Kesh._Sirala(uniqueMustIzin.Where(bir => !Kesh.izinliUrunMust.lst_must_izinli.Contains(bir)), neAraniyor.Musteri);
            if (isVarElemanBunda(hppt) && !Kesh.AyarBu.isAktifOlmayanMustFatKasadaKullanilabilir) {
               return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_NL(Dil.klYazi.Anx_NL(enYazilar.zarf_aktifOlmayanMustlerMevcut)) + Kesh.Get._iSlujAdiBirlesik<Kontragent>(hppt, OrtElz.NEWLINE));
            }
            if (isVarElemanBunda(hoppt)) {
               return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_NL(Dil.klYazi.Anx_NL(enYazilar.zarf_izinOlmayanMustlerMevcut)) + Kesh.Get._iSlujAdiBirlesik<Kontragent>(hoppt, OrtElz.NEWLINE));
            }
         }


         // Products follow the same two rules, using the product setting. The failure carries the
         // sorted offending product ids for the invoice UI.
         var uniqueurunlerIzin = bunu.ListOf_Uruns();
         if (isVarElemanBunda(uniqueurunlerIzin)) {
            var urnC = Kesh._Sirala(uniqueurunlerIzin.Where(bir => Kesh.Get.IsVar<Urun>(bir) && !Kesh.Get.Tek<Urun>(bir).fnStatus_IsActive()), neAraniyor.Urun);
            var urnI = Kesh._Sirala(uniqueurunlerIzin.Where(bir => !Kesh.izinliUrunMust.lst_urun_izinli.Contains(bir)), neAraniyor.Urun);
            if (isVarElemanBunda(urnC) && !Kesh.AyarBu.isAktifOlmayanUrunFaturadaKullanilabilir) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_aktifOlmayanUrunlerMevcut).toFaturaIslemSonucu().fnSet_HataliUrunleri(urnC);
            }
            if (isVarElemanBunda(urnI)) {
               return _IslemSonucu.fnCiktiHata(enYazilar.zarf_izinOlmayanUrunlerMevcut).toFaturaIslemSonucu().fnSet_HataliUrunleri(urnI);
            }
         }


         #endregion

         // The transaction year must be between 2000 and 8000 inclusive, and this is checked
         // before the window so that a far-off date gets this message.
         if (kontrolIcinTarih.Year < 2000 || kontrolIcinTarih.Year > 8000) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_yil2000ve8000arasindaOlacak);
         }

         // Unlike marking, adding checks only the transaction date against the window, with the
         // same halt-or-continue prompt for terminals allowed to ignore date limits.
         var (tarih_bas, tarih_son) = verTarihSinirlarini();

         if (kontrolIcinTarih < tarih_bas || kontrolIcinTarih > tarih_son) {
            araSonuc = _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatTarihProblemi);
            if (!bunu.sluj_isInvoiceTx) {
               araSonuc = _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaTarihProblemi);
            }
            if (terminalCur.izinler_Genel.izin_TariheBagimsizCalisabilir) {
               var result = await wasHaltProcessingSelected(araSonuc);
               if (result) {
                  araSonuc.fnSetNetijani(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
                  return araSonuc;
               }
               hints.Add(Hint.Tx_CanWorkIndependentOfDateLimitation);
            } else {
               return araSonuc;
            }
         }
         araSonuc = clsSwerkaZarf.doControl(bunu);
         if (araSonuc.IsFailure) { return araSonuc; }
         // The caller receives Isl_Ortak.Ekle's result exactly as returned.
         araSonuc = await Isl_Ortak.Ekle(command_origin, bunu, false, hints);
         return araSonuc;
      }


      /// <summary>
      /// Validates an invoice's optional last date to close and its payment schedule. With no date,
      /// the schedule is emptied and the check passes. Otherwise the invoice must be a sale with
      /// credit or partial payment, the terminal must hold the matching permission, and the closing
      /// date must fall 3 days or more, and at most the configured maximum, after the invoice date.
      /// The date is then stored as an arbitrary property and the schedule is checked against the
      /// amount left after any cash part.
      /// </summary>
      private static _IslemSonucu _fn_check_lastDateToCloseBy(Fatura? fat) {
         if (fat.lastDateToCloseThisTransaction == null) {
            fat.lstPaymentSchedule = new ObservableCollection<Aux_Invc_PayBy>();
            return _IslemSonucu.verOlumluCevap();
         }
         if (fat.Tipi != YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN)) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_lastDateToCloseThisTransactionSadeceSatishFaturasindaOlabilir);
         }
         // The error text names the two accepted payment types, joined with an ampersand.
         if (fat.odemeTipi != YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye) && fat.odemeTipi != YrdStrFormat.Degeri(enFatTipi_Odemenin.Parca)) {
            string stPeym = Dil.klYazi.Anx(Dil.klYazi.Anx(enYazilar.UI_Frm_Fat_OdemeTipi_NagtDal, OrtElz.inProbel(OrtElz.AMPERSAND)), enYazilar.UI_Frm_Fat_OdemeTipi_BolekToleg);
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.formatla(enYazilar.zarf_sadeceVeresiyeFaturaOutOfFiFoOrderOlabilir, stPeym));
         }
         if (!OrtElz.terminalCur.izinler_Fatura.izin_canSellOutOfFiFoOrder) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.izinTermYok(Dil.klYazi.ToYazi(enYazilar.userPermissions_invoice_permission_canMakeSaleWithLastDateToCloseBy)));
         }
         // The invoice's calendar date must be before the closing date; an equal date fails here.
         if (fat.Tarihi.Date >= fat.lastDateToCloseThisTransaction.Value) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kapatmaTarihiFaturaninTarihindenSonraOlacak);
         }
         // Whole calendar days are counted. For example, invoice 10 March with closing 12 March
         // gives 2 and fails; closing 13 March gives 3 and passes if the configured maximum is at
         // least 3.
         long gunFarki = (long)(fat.lastDateToCloseThisTransaction.Value.Date - fat.Tarihi.Date).TotalDays;

         if (gunFarki < 3 || gunFarki > Kesh.AyarBu.fatKapanmaTarihiyleTarihiMaxFarki) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.formatla(enYazilar.zarf_kapatmaTarihiIzinliRangeIcindeDegil, Kesh.AyarBu.fatKapanmaTarihiyleTarihiMaxFarki));
         }
         // The closing date is written into the invoice's arbitrary properties only after the
         // range checks pass.
         fat._fn_arbitrary_date_set(OrtElz.KEY_lastDayToCloseThisTransaction, fat.lastDateToCloseThisTransaction.Value);



         var farkKapanmaTarihiyleFaturaTarihi = (fat.lastDateToCloseThisTransaction.Value.Date - fat.Tarihi.Date).TotalDays;
         if (farkKapanmaTarihiyleFaturaTarihi < 1) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_lastDateToCloseThisTransactionFaturaTarihindenEnAz1gunSonraOlacak);
         }

         if (isVarElemanBunda(fat.lstPaymentSchedule)) {
            // Only installments with a positive amount count, ordered by pay-by date; if every
            // installment is zero, the schedule is emptied at 609.
            var lstInstallmentsNonZeroAmounts = fat.lstPaymentSchedule.OrderBy(uno => uno.PayBy.Date).Where(uno => uno.Amount > 0).ToList();

            if (isVarElemanBunda(lstInstallmentsNonZeroAmounts)) {

               // The installments must cover the total minus any cash part. For example, a total
               // of 1000 with 200 paid in cash needs installments summing to 800, such as 400 +
               // 400.
               decimal yalnizNagtSiz = fat.ToplamPara;
               if (fat.nakitYaParcaOdeme != null) {
                  yalnizNagtSiz = yalnizNagtSiz - fat.nakitYaParcaOdeme.Miktari;
               }
               decimal sumInstallments = lstInstallmentsNonZeroAmounts.Sum(uno => uno.Amount);

               if (sumInstallments != yalnizNagtSiz) {

                  // The message shows the required sum on one line and the current sum after an
                  // arrow on the next.
                  string exception_Extra = Dil.klYazi.Anx_CLN(enYazilar.zarf_paymentSchedule_installmentsSumShouldBeEqualToThisSum) + YrdStrFormat.FormatlaGenel(yalnizNagtSiz, 0);
                  exception_Extra = Dil.klYazi.Anx_NL(Dil.klYazi.Anx_NL(exception_Extra)) + Dil.klYazi.Anx_SPC(TAB) + STRELKA_THEN + Dil.klYazi.Anx_CLN(enYazilar.common_nowTime_generally) + YrdStrFormat.FormatlaGenel(sumInstallments, 0);

                  return _IslemSonucu.fnCiktiHata(exception_Extra);
               }
               // Every counted installment must fall strictly after the invoice date and no later
               // than the closing date.
               if (lstInstallmentsNonZeroAmounts.Any(uno => uno.PayBy.Date <= fat.Tarihi.Date || uno.PayBy.Date > fat.lastDateToCloseThisTransaction.Value.Date)) {
                  return _IslemSonucu.fnCiktiHata(Dil.klYazi.ToYazi(enYazilar.zarf_paymentSchedule_paymentDateShouldBeAfterInvcDateAndUpToLastDateToCloseBy));
               }
            } else {
               fat.lstPaymentSchedule = new ObservableCollection<Aux_Invc_PayBy>();
            }
         }

         return _IslemSonucu.verOlumluCevap();
      }
      /// <summary>
      /// Builds the allowed date window from the configured start and end dates, passed through
      /// toTarihBas and toTarihSon, and swaps them if start is after end. When the
      /// daily-from-server setting is on, the configured dates are ignored and the window becomes
      /// the server date's own day. A terminal with the one-day permission gets one day either
      /// side, for example 14 to 16 March for a server time on 15 March.
      /// </summary>
      public static (DateTime tarih_bas, DateTime tarih_son) verTarihSinirlarini() {
         var tarihServer = Kesh.LastServerTimeRead;
         var tarih_bas = toTarihBas(Kesh.AyarBu.tarihBas);
         var tarih_son = toTarihSon(Kesh.AyarBu.tarihSon);
         if (tarih_bas > tarih_son) {
            var tarihSonTemp = tarih_bas;
            tarih_bas = toTarihBas(tarih_son);
            tarih_son = toTarihSon(tarihSonTemp);
         }


         if (Kesh.AyarBu.fIzinVerilenTarihlerGunlukOlarakServerdanAlinsin) {
            var tarihServerGunIlk = tarihServer;
            tarih_bas = toTarihBas(tarihServerGunIlk);
            tarih_son = toTarihSon(tarihServerGunIlk);
            if (OrtElz.terminalCur.izinler_Genel.izin_baska_OnceyeGeriye1gunIzinli) {
               tarih_bas = toTarihBas(tarihServerGunIlk.AddDays(-1));
               tarih_son = toTarihSon(tarihServerGunIlk.AddDays(1));
            }
         }
         return (tarih_bas, tarih_son);
      }

      /// <summary>
      /// Pre-add check for a single cash movement: the amount must be positive. When requested, the
      /// terminal must be permitted for this movement type, and the type description then checks
      /// its books and customers.
      /// </summary>
      public static _IslemSonucu fnKasa_EkleOncesiKontrol(KassaHerekedi toEkle, bool doCheckTerminalIzinlerini) {
         var metaBilgi = GiveDescription.fnDescKasa(toEkle.Tipi);
         if (toEkle.Miktari <= 0) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_kasaMiktari0danBuyukOlacak);
         }
         if (doCheckTerminalIzinlerini && !terminalCur.izinler_Kasa.ayrIzinKasaTipi.isVarIzinBuna(toEkle.Tipi)) {
            return _IslemSonucu.fnCiktiHata(enYazilar.zarf_izinYokTerminal_buTipKasaya);
         }
         var araSonuc = metaBilgi._KontrolEtKassaHerekedini_hsp_1_2_ve_must_1_2(toEkle, doCheckTerminalIzinlerini);
         if (araSonuc.IsFailure) {
            return araSonuc;
         }
         return _IslemSonucu.verOlumluCevap();
      }


      /// <summary>
      /// Fails when the two times are more than one hour apart in either direction or fall on
      /// different calendar dates. For example, 23:30 and 00:10 the next day are only 40 minutes
      /// apart but still fail.
      /// </summary>
      public static _IslemSonucu fnTimeoutOldumu(DateTime tarih_beginning, DateTime tarih_ending) {
         if (Math.Abs((tarih_ending - tarih_beginning).TotalHours) > 1 || tarih_beginning.Date != tarih_ending.Date) {
            return OrtElz.fnCiktiHata(enYazilar.zarf_fatKasaEkd_timeoutMoreThan1hourPassed).toFaturaIslemSonucu();
         }
         return _IslemSonucu.verOlumluCevap();
      }


      /// <summary>
      /// Checks a customer id. A missing id, or one absent from the cache, gives a "not in
      /// database" message with the optional customer number. A service id (isSlujId) is refused
      /// when the field is mandatory (Hokmany) and skips the terminal permission check.
      /// </summary>
      public static _IslemSonucu _OrtakKontrol_KAg(this string? Id, bool doCheckTerminalIzinlerini, enGrk fieldGerekliligi, int? mustNo = null) {
         string absText = Dil.klYazi.ToYazi(enYazilar.common_customerSingular);
         if (isNoId(Id) || Kesh.Get.IsYok<Kontragent>(Id)) {
            if (mustNo != null) {
               absText = Dil.klYazi.Anx_SPC(absText) + mustNo.Value.ToString();
            }
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.dbdeYok(absText));
         }




         if (fieldGerekliligi == enGrk.Hokmany && isSlujId(Id)) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.belirtiniz(absText));
         }
         if (!isSlujId(Id) && doCheckTerminalIzinlerini && !terminalCur.ayrIzin_KAg.isVarIzinBuna(Id)) {
            absText = Dil.klYazi.Anx_NL(Dil.klYazi.Anx_CLN(enYazilar.common_error_youAreNotAllowedToWorkWithThisCustomer)) + Kesh.Get._iSlujAdi<Kontragent>(Id);
            return _IslemSonucu.fnCiktiHata(absText);
         }
         return _IslemSonucu.verOlumluCevap();
      }

      /// <summary>
      /// Checks a book id the same way as customers, without the service-id case; the permission
      /// error names the book.
      /// </summary>
      public static _IslemSonucu _OrtakKontrol_Hsp(this string? Id, bool doCheckTerminalIzinlerini, int? hspNo = null) {
         if (isNoId(Id) || Kesh.Get.IsYok<Hesap>(Id)) {
            string absText = Dil.klYazi.ToYazi(enYazilar.common_bookSingular);
            if (hspNo != null) {
               absText = Dil.klYazi.Anx_SPC(absText) + hspNo.Value.ToString();
            }
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.dbdeYok(absText));
         }
         if (doCheckTerminalIzinlerini && !terminalCur.ayrIzin_Hesap.isVarIzinBuna(Id)) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_CLN(enYazilar.zarf_izinYokTerminal_buHesaba) + (Kesh.Get._iSlujAdi<Hesap>(Id)));
         }

         return _IslemSonucu.verOlumluCevap();

      }

      /// <summary>
      /// Checks a warehouse id. When the terminal has an invoice-specific warehouse permission set,
      /// its cached result list decides; otherwise the general warehouse permission decides.
      /// </summary>
      public static _IslemSonucu _OrtakKontrol_Depo(this string? Id, bool doCheckTerminalIzinlerini, int? dpoNo = null) {
         if (isNoId(Id) || Kesh.Get.IsYok<Depo>(Id)) {
            string absText = Dil.klYazi.ToYazi(enYazilar.common_warehouseSingular);
            if (dpoNo != null) {
               absText = Dil.klYazi.Anx_SPC(absText) + dpoNo.Value.ToString();
            }
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.dbdeYok(absText));
         }
         if (doCheckTerminalIzinlerini) {
            bool isIzinliMi = true;

            if (terminalCur.ayrIzin_FaturadakiDepo == null) {
               isIzinliMi = terminalCur.ayrIzin_Depo.isVarIzinBuna(Id);
            }
            else {
               isIzinliMi = terminalCur.ayrIzin_FaturadakiDepo.CachedGenelSonucListesi.Contains(Id);
            }

            if (!isIzinliMi) {
               return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_NL(Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Fat_TerminalBuDepoylaCalisamaz)) + Kesh.Get._iSlujAdi<Depo>(Id));
            }
         }
         return _IslemSonucu.verOlumluCevap();
      }
      /// <summary>
      /// Checks a product id; the "not in database" text carries no number because this check has
      /// no index parameter.
      /// </summary>
      public static _IslemSonucu _OrtakKontrol_Urun(this string? Id, bool doCheckTerminalIzinlerini) {
         if (isNoId(Id) || Kesh.Get.IsYok<Urun>(Id)) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.dbdeYok(enYazilar.common_skuProductSingular));
         }
         if (doCheckTerminalIzinlerini && !terminalCur.ayrIzin_Urun.isVarIzinBuna(Id)) {
            return _IslemSonucu.fnCiktiHata(Dil.klYazi.Anx_NL(Dil.klYazi.Anx_CLN(enYazilar.common_error_youAreNotAllowedToWorkWithThisSku)) + Kesh.Get._iSlujAdi<Urun>(Id));
         }

         return _IslemSonucu.verOlumluCevap();
      }
      /// <summary>
      /// Initial and maximum count are both 1, so at most one holder at a time; being static, it is
      /// shared across the whole process.
      /// </summary>
      public static readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

   }


}
