using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Is3.Desc;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler;
using Is3.POS;
using Is3.Tipler;
using Obnero.Ortak;
using static Is3.myPosYrd;

namespace Is3.VMler
{
    public partial class vmFatura : vmBase
    {
        /// <summary>
        /// Commands not listed are ignored. Commands that edit the invoice stop in preview mode,
        /// and print or Excel ask canPrintOrToExcel_fat with the preview flag.
        /// </summary>
        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case enKomutIslet.EKD_Ekle: await fnEkle(); break;
                case enKomutIslet.EKD_YanlisOlaraIsaretle: await fnEKD_YanlisOlarakIsaretle(enAppPart.Faktura_Normal, false); break;
                case enKomutIslet.EKD_YanlisOlaraIsaretleZorla: await fnEKD_YanlisOlarakIsaretle(enAppPart.Faktura_Normal, true); break;
                case enKomutIslet.Baska_Temizle:
                    if (isPreviewMode) break;
                    if (!sluj_isUrunsTemizlenebilir()) break;
                    fnTemizle();
                    break;
                case enKomutIslet.Baska_ExceleExport: if (Isl_Terminal.canPrintOrToExcel_fat(isPreviewMode)) await fnExcele(); break;
                // The receipt is printed from an invoice built from the current object, without
                // kitchen orders, PrintKopyaSayisi times.
                case enKomutIslet.Baska_Print: if (Isl_Terminal.canPrintOrToExcel_fat(isPreviewMode)) await fnPrint_Static_YeniFn(clsCalcZarf.fnMake_invoiceForInsert(gecerliObje), false, PrintKopyaSayisi); break;
                case enKomutIslet.Baska_LoadAllTheHistoryOfTheDoc: YerliDb.Misc.loadAndShowAllTheHistory(gecerliObje.sluj_babaZarfId); break;
                case enKomutIslet.OpenCashDrawer: await Ayar_CashDrawer.fnOpenTheDrawer(); break;
                case enKomutIslet._Ara_Generic:
                case enKomutIslet.Ara_Fatura:
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura), async gzl =>
                    {
                        await onIdSecilince(gzl.TekSonuc_Yen);
                    });
                    break;
                case enKomutIslet.Ara_Urun:
                    if (isPreviewMode) break;
                    await _fnKomut_UrunAra();
                    break;
                case enKomutIslet.Ara_Musteri:
                    if (isPreviewMode) break;
                    if (!OrtElz.izFat.izin_MusteriyiManualSecebilir) break;
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri), gzl =>
                    {
                        gecerliObje.id_must1 = gzl.TekSonuc_Yen;
                    });
                    break;
                case enKomutIslet.Fatura_BekleyenFatura_Upload: await fnBekleyenFatura_Ekle(_enBekleyenFaturaMediaTipi._Database, enAppPart.Faktura_Normal); break;
                case enKomutIslet.Fatura_BekleyenFatura_Download: await fnBekleyenFatura_Yansit(_enBekleyenFaturaMediaTipi._Database); break;
                case enKomutIslet.Fatura_GaralamaFatura_Upload: await fnGaralamaFaktura_Upload(enAppPart.Faktura_Normal); break;
                case enKomutIslet.Fatura_GaralamaFatura_Download: await fnGaralamaFaktura_Gozle(); break;
                case enKomutIslet.Fatura_GaralamaFatura_BirinjisiniAc: await fnGaralamaFaktura_BirinjisiniAc(); break;
                case enKomutIslet.Fatura_SetFocus_Barcode: ui_fnSetFocusToBarkodInput?.Invoke(); break;
                case enKomutIslet.Fatura_SetFocus_UrunArama: ui_fnSetFocusToUrunAramaInput?.Invoke(); break;
                case enKomutIslet.Fatura_SetFocus_KalemEditCurrent: ui_fnPut_UI_intoEditMode?.Invoke(); break;
                default: break;
            }
        }

        #region Urun Ekle

        /// <summary>
        /// Adds one line of the product in the terminal's default unit, priced for this invoice's
        /// type, customer and currency rate, with the invoice's discount.
        /// </summary>
        FaturaKalemi UrunEkle_NonSkuGroup(string urunId)
        {
            FaturaKalemi kalem = Isl_Fatura.verUrunuDefOlcuyle(HelperJson.DerinKopyaJson(Kesh.Get.Tek<Urun>(urunId)));
            decimal? fiyat = Isl_Urunler.verUrunFiyatini_Iskosuz((enFatTipi)gecerliObje.Tipi, gecerliObje.id_must1, urunId, out bool _);
            // A product with no price for this invoice type and customer is added at zero rather
            // than refused.
            if (fiyat == null)
            {
                fiyat = decimal.Zero;
            }
            kalem.fnSetNewConversionRateWalyuta(gecerliObje.conversionRateWalyuta);
            // The line keeps two unit prices: one converted with the invoice's currency rate, and
            // the base-currency price as found.
            kalem.esasOlc_FiyatBiri_Iskosuz = Isl_Urunler.verWalyutadakyBahasyny(fiyat, gecerliObje.conversionRateWalyuta);
            kalem.anaOlcuAnaDovizFiyatBiriIskosuz = fiyat;
            kalem.iskontoAyirEkleFiyatdan = gecerliObje.iskontoAyirEkleFiyatdan;
            kalem.iskonto = gecerliObje.iskonto;
            gecerliObje.sluj_kalems_normal.Add(kalem);
            lastProduct = Kesh.Get._iSlujAdi_IzinBazli<Urun>(urunId);
            ui_fnRefreshSiraNoBinding?.Invoke();
            return kalem;
        }

        /// <summary>
        /// A product already on the invoice gets one more of its unit; otherwise a new line is
        /// added. Returns null when nothing was added.
        /// </summary>
        public async Task<FaturaKalemi> UrunEkle_Aramadan(string urunId, bool silinenleriGelsinmi = true, bool isOnlyAddToList = true, bool del360Check = false)
        {
            if (isPreviewMode) return null;
            if (Kesh.Get.IsYok<Urun>(urunId)) return null;
            if (!silinenleriGelsinmi && !Kesh.Get.Tek<Urun>(urunId).fnStatus_IsActive()) return null;

            // Only a non-promo line of the same product is increased, and a promotion line is
            // never merged into. With several matches, the last one is taken.
            FaturaKalemi kalem = gecerliObje.sluj_kalems_normal.LastOrDefault(bir => bir.Id_Urun == urunId && !bir.IsPromo);
            if (kalem != null)
            {
                kalem.ekOlcu_Sayisi += 1;
            }
            else
            {
                // The line limit is checked only for a new line and only when del360Check is set.
                // Raising the count of an existing line never hits it.
                if (del360Check && gecerliObje.sluj_kalems_normal.Count >= OrtElz._MaxFatUruns)
                {
                    await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_FaturadaMaximumUrunSayisiVar), true);
                    return null;
                }
                kalem = UrunEkle_NonSkuGroup(urunId);
            }

            // With isOnlyAddToList false, the added or increased line is also made the current
            // row.
            if (!isOnlyAddToList)
            {
                ui_fnBuSatiriCurrentYapmayaCalis?.Invoke(kalem);
            }
            return kalem;
        }

        /// <summary>
        /// Lines picked in the smartphone search come with their quantities already set.
        /// </summary>
        public void Urun_Ekle_Aramadan(List<FaturaKalemi> kalemler)
        {
            if (isPreviewMode) return;
            foreach (var bir in kalemler)
            {
                // A line object already on the invoice is skipped, so passing the same list twice
                // does not add it twice.
                if (gecerliObje.sluj_kalems_normal.Contains(bir)) continue;
                // Unlike UrunEkle_NonSkuGroup, no price is looked up here and
                // iskontoAyirEkleFiyatdan is not copied. Only the rate and discount are set.
                bir.fnSetNewConversionRateWalyuta(gecerliObje.conversionRateWalyuta);
                bir.iskonto = gecerliObje.iskonto;
                gecerliObje.sluj_kalems_normal.Add(bir);
            }
            ui_fnRefreshSiraNoBinding?.Invoke();
            ui_fnRebindInvoiceItems?.Invoke();
        }

        public async Task UrunEkle_NormalBarkoddan(string urunId)
        {
            // A scanned code skips inactive products, checks the line limit, and makes the line
            // current.
            FaturaKalemi kalem = await UrunEkle_Aramadan(urunId, false, false, true);
            if (kalem != null)
            {
                ui_fnPut_UI_intoEditMode?.Invoke();
            }
        }

        /// <summary>
        /// A code with a leading minus takes one unit of the product off; the last unit takes the
        /// line off.
        /// </summary>
        public void UrunAyir_NormalBarkkoddan(string urunId)
        {
            if (isPreviewMode) return;
            FaturaKalemi kalem = gecerliObje.sluj_kalems_normal.LastOrDefault(bir => bir.Id_Urun == urunId && !bir.IsPromo);
            // A minus code for a product that is not on the invoice, or is only on a promotion
            // line, does nothing.
            if (kalem == null) return;
            // Example: a count of 3 becomes 2, and a count of 1 removes the line.
            if (kalem.ekOlcu_Sayisi > 1)
            {
                kalem.ekOlcu_Sayisi -= 1;
            }
            else
            {
                Tiklandi_SilTeKalemi(kalem);
            }
        }

        /// <summary>
        /// A weighing-scale label gives the product and its weighed quantity in the main unit.
        /// </summary>
        public async Task UrunEkle_BarkodluTeraziden(BarkodluTerazidenGelenBilgi bilgi)
        {
            if (isPreviewMode) return;
            if (Kesh.Get.IsYok<Urun>(bilgi.IdUrun)) return;
            // A weighed item always adds a new line, even for a product already on the invoice, so
            // the limit is checked every time.
            if (gecerliObje.sluj_kalems_normal.Count >= OrtElz._MaxFatUruns)
            {
                await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_FaturadaMaximumUrunSayisiVar), true);
                return;
            }
            FaturaKalemi kalem = UrunEkle_NonSkuGroup(bilgi.IdUrun);
            // The weighed amount replaces the quantity of the new line and is given in the main
            // unit.
            kalem.sluj_Fn_EsasOlceGoreSayi_SET_Forcibly(bilgi.miktar);
            ui_fnBuSatiriCurrentYapmayaCalis?.Invoke(kalem);
        }

        /// <summary>
        /// The code comes from what the scanner types into the prompt. Normally it is entered like a
        /// scanned barcode; for preview the product it belongs to is only shown.
        /// </summary>
        public async Task Tiklandi_QrCodeOkuma(bool useForPreview)
        {
            string kod = (await OrtElz.OnZalsafenPlatform.fn_PromptInput(klYazi.ToYazi(enYazilar.common_barcode_generally))).SafeString();
            if (kod == OrtElz.BOSH) return;
            List<string> urunIdler = Isl_Urunler._fnBuBarkodHangiUrunlereAit(kod);
            // A code that matches no product or more than one is reported as not found, so an
            // ambiguous code never picks a product.
            if (urunIdler.Count != 1)
            {
                await OrtElz.OnZalsafenPlatform.MsgBox_Hata(enYazilar.search_common_nothingWasFound, null);
                return;
            }
            if (useForPreview)
            {
                await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), urunIdler[0], false);
                return;
            }
            // Showing the product works in preview mode, but adding it does not.
            if (isPreviewMode) return;
            await UrunEkle_NormalBarkoddan(urunIdler[0]);
        }

        #endregion Urun Ekle

        #region Print

        /// <summary>
        /// Prints the receipt on the terminal's receipt printer as many times as asked, and with
        /// mutfagaDa the kitchen orders on each product's own printer.
        /// </summary>
        public static async Task fnPrint_Static_YeniFn(Fatura fat, bool mutfagaDa, long kopyaSayisi)
        {
            CekIcin_Fatura gln = await CekIcin_Fatura.fnHesapla(fat, true);
            var ishler = new List<YekePosPrinterIshi>();
            // The first copy passes false and every later copy passes true (i > 0).
            for (long i = 0; i < kopyaSayisi; i++)
            {
                ishler.Add(new YekePosPrinterIshi(_YrdPos.nfo_ReceiptPrinter, fnFat2strlst(gln, _YrdPos.nfo_ReceiptPrinter, i > 0)));
            }
            // Kitchen orders are sent once whatever the copy count, as one job per printer holding
            // that printer's products.
            if (mutfagaDa && gln.sluj_isGidebilirMutfagaZakazlar)
            {
                foreach (var bir in gln.sluj_dic_printerin_urunleri)
                {
                    ishler.Add(new YekePosPrinterIshi(bir.Key, fnFat2strlst(gln, bir.Key, false, bir.Value)));
                }
            }
            // All jobs go in one call, receipt copies first and kitchen orders after.
            await Ayar_ReceiptPrinter.GonderReceiptPrintere(ishler);
        }

        /// <summary>
        /// Prints several invoices summed into one receipt.
        /// </summary>
        public static async Task fnPrint_Static_YeniFn(CekIcin_Fatura gln, enFatTipi tipi, enFatTipi_Odemenin odemeTipi, string koduTxt)
        {
            await Ayar_ReceiptPrinter.GonderReceiptPrintere(new YekePosPrinterIshi(_YrdPos.nfo_ReceiptPrinter, fnFat2strlst(gln, _YrdPos.nfo_ReceiptPrinter, false)));
        }

        #endregion Print

        #region Promo

        /// <summary>
        /// Finds the automatic promotions each invoice earns, lets the user pick which to give and
        /// adds their free lines.
        /// </summary>
        public static async Task<_IslemSonucu> _fnPromo_IsleOtomatikleri(y_Zarf zrf)
        {
            var innerVm = new vmFatura_PromoAppliableSelect();
            foreach (var fat in zrf.lst_fatura)
            {
                // Only invoice types whose description allows normal promotions are checked. An
                // invoice that earns none adds no choice.
                if (!GiveDescription.fnDescFat(fat.Tipi).isPromo_NormalOlabilir) continue;
                var lstPromolar = _fnPromo_01_verKazanilanPromolari(fat);
                if (lstPromolar.isVarElemanBunda())
                {
                    innerVm.EkleSecenek(fat, lstPromolar);
                }
            }
            return await fnCustomUi_PromoAppliableSelect(innerVm);
        }

        /// <summary>
        /// A promotion counts when it is running on the invoice date, allows this terminal,
        /// customer and book, and its conditions are met at least once. Conditions joined by AND
        /// take the fewest times among them, OR the most.
        /// </summary>
        private static List<_PromoAppliable> _fnPromo_01_verKazanilanPromolari(Fatura fat)
        {
            var jogap = new List<_PromoAppliable>();
            // Totals come from non-promo lines only, so free lines already given do not earn
            // further promotions.
            var dicToplamlar = _SayiVeToplamFytUrnFat.fnHesapla(fat.lstKalems.Where(bir => !bir.IsPromo), fat.conversionRateWalyuta);
            // Promotions are taken in ascending Priority. Both ends of the date range are
            // inclusive.
            var promolar = Kesh.Core.ver_LST_yi<PromoUrunun>()
                .Where(bir => bir.fnStatus_IsActive() && bir.slujKendisi != null)
                .Where(bir => bir.TarihBas <= fat.Tarihi && fat.Tarihi <= bir.TarihSon)
                .OrderBy(bir => bir.Priority);
            foreach (var promo in promolar)
            {
                var tpr = promo.slujKendisi;
                // Each filter applies only when its fGaramazdan flag is false. A missing list then
                // makes an allow filter reject and a deny filter pass.
                if (!tpr.fGaramazdan_terminal && !(tpr.bulunan_terminal?.CachedGenelSonucListesi.Contains(OrtElz.terminalCur.Id) ?? false)) continue;
                if (!tpr.fGaramazdan_kag_izinli && !(tpr.bulunan_kag_izinli?.CachedGenelSonucListesi.Contains(fat.id_must1) ?? false)) continue;
                if (!tpr.fGaramazdan_kag_yasakli && (tpr.bulunan_kag_yasakli?.CachedGenelSonucListesi.Contains(fat.id_must1) ?? false)) continue;
                if (!tpr.fGaramazdan_defter_izinli && !(tpr.bulunan_defter_izinli?.CachedGenelSonucListesi.Contains(fat.id_defter) ?? false)) continue;
                if (!tpr.fGaramazdan_defter_yasakli && (tpr.bulunan_defter_yasakli?.CachedGenelSonucListesi.Contains(fat.id_defter) ?? false)) continue;
                // A promotion without conditions is never given.
                if (tpr.Formulasy == null || tpr.Formulasy.lstShertler.isYokElemanBunda()) continue;

                var appliable = new _PromoAppliable { GenelPromo = promo, Formulasy = tpr.Formulasy };
                long? kacGezek = null;
                // The first condition sets the count, and each later one joins with the operator
                // stored on the condition before it. This is strictly left to right. Example: 3
                // AND 1 OR 2 gives min(3,1)=1, then max(1,2)=2.
                string oncekiOperand = _LogicalOperand.AND;
                foreach (var shert in tpr.Formulasy.lstShertler)
                {
                    var birShert = new _PromoAppliable_HarytSherti { Shert = shert, IncrementPromoBy = tpr.Formulasy.VerBunlari.minimumSatis_or_PromoIncrementBy };
                    birShert.DoOlusturDicFatdakiUrunSayisi(dicToplamlar);
                    birShert.CalculateEvaluatesTimes(tpr);
                    appliable.lstShertler.Add(birShert);
                    if (kacGezek == null) kacGezek = birShert.EvaluatedTimes;
                    else if (oncekiOperand == _LogicalOperand.OR) kacGezek = Math.Max(kacGezek.Value, birShert.EvaluatedTimes);
                    else kacGezek = Math.Min(kacGezek.Value, birShert.EvaluatedTimes);
                    oncekiOperand = shert.LogicalOperandSonrakiyle;
                }
                // Only promotions met at least once are offered.
                appliable.SherteNaceGezekGabatGelya = kacGezek ?? 0;
                if (appliable.SherteNaceGezekGabatGelya > 0)
                {
                    jogap.Add(appliable);
                }
            }
            return jogap;
        }

        /// <summary>
        /// This builds the free lines in a new list and adds nothing to an invoice. Each line is
        /// marked with the id of the promotion that gave it.
        /// </summary>
        private static List<FaturaKalemi> _fnPromo_03_olushturSecilenOtoPromolari(List<_PromoAppliable> lstPromolar)
        {
            var jogap = new ObservableCollection<FaturaKalemi>();
            foreach (var promo in lstPromolar)
            {
                foreach (var bir in promo.sluj_oto_promolar)
                {
                    Isl_Fatura.UrunEkle_PromoUrunu(bir.Key, jogap, bir.Value);
                    FaturaKalemi eklenen = jogap.LastOrDefault(kalem => kalem.Id_Urun == bir.Key);
                    if (eklenen != null) eklenen.IdPromo = promo.GenelPromo.Id;
                }
            }
            return jogap.ToList();
        }

        #endregion Promo
    }
}
