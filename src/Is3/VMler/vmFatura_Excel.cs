/*
 * Loads a FlexCelReport with every single value an invoice Excel template can name, and builds the
 * line-item DataTable for the template's band. It also produces an HTML help page that lists those
 * names. fnExcel_BilgileriTabloyaYaz reads the invoice and its precomputed totals from a
 * CekIcin_Fatura (buFat, Discount_Total, Total_WithoutDiscount, the customer balances,
 * CountAndWeights). It writes labels, header fields, totals, customer fields and a QR image with
 * rpr.SetValue, then returns the rows produced by OrtRpr.fnExportToDataTable. Shared state read
 * along the way is the Kesh.AyarBu settings and the OrtElz.terminalCur permissions.
 * fnExceleSablonuHelp repeats the key and column names by hand, so both methods must be changed
 * together.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text;
using FlexCel.Core; using FlexCel.Report;
using System.Data;

using Is3.Tipler;
using Is3.Islemler;
using Is3.Dil;
using static Is3.Islemler.Kesh;
using Is3.EkObjeler;
using Is3.Islemler.Raporlar;

using Is3.Desc;

using Obnero.Ortak;

using ZXing;


using static Is3.myPosYrd;

namespace Is3.VMler
{
    public partial class vmFatura : vmBase
    {
        //Faktura bilgilerini Excel Raportynda hopbermelerden onki owrumek sablonyna tabloya yazmak
        public static DataTable fnExcel_BilgileriTabloyaYaz(FlexCelReport rpr, myPosYrd.CekIcin_Fatura fatCekIcin)
        {
            // buFat and id_defter are read once here and reused below; id_defter selects the book
            // whose currency formats every money value.
            var buFat = fatCekIcin.buFat;
            var id_defter = fatCekIcin.buFat.id_defter;
            // paraAdi is captured by the row converters below, so every line item's "pul" and
            // "Currency" column holds this one invoice-level value.
            var paraAdi = fatCekIcin.buFat.sluj_adi_walyuta_defter1;
            var tenneAdi = fatCekIcin.buFat.sluj_adi_tenne_defter1;


            //Dillendirmek
            rpr.SetValue("label_invoice", klYazi.ToYazi(enYazilar.common_invoiceSingular_generally));
            rpr.SetValue("label_discount", klYazi.ToYazi(enYazilar.common_discount_general));
            rpr.SetValue("label_note", klYazi.ToYazi(enYazilar.common_noteSingular_generally));
            rpr.SetValue("label_warehouse", klYazi.ToYazi(enYazilar.common_warehouseSingular));
            rpr.SetValue("label_customer", klYazi.ToYazi(enYazilar.common_customerSingular));
            rpr.SetValue("label_book", klYazi.ToYazi(enYazilar.common_bookSingular));
            rpr.SetValue("label_employee", klYazi.ToYazi(enYazilar.common_employeeSingular));
            rpr.SetValue("label_printed", klYazi.ToYazi(enYazilar.action_msg_printedSuccessfully));


            rpr.SetValue("label_row", klYazi.ToYazi(enYazilar.common_rowNumber_generally));
            rpr.SetValue("label_barcode", klYazi.ToYazi(enYazilar.common_barcode_generally));
            rpr.SetValue("label_product", klYazi.ToYazi(enYazilar.common_skuProductSingular));
            rpr.SetValue("label_amount", klYazi.ToYazi(enYazilar.common_quantity_generally));
            rpr.SetValue("label_measure", klYazi.ToYazi(enYazilar.common_measureUnitOf));
            rpr.SetValue("label_priceSingle", klYazi.ToYazi(enYazilar.price_priceSingular_unitPrice));
            rpr.SetValue("label_priceSingleMainMeasure", klYazi.ToYazi(enYazilar.invoice_lineitem_unitPriceOfMainMeasure));
            rpr.SetValue("label_totalSum", klYazi.ToYazi(enYazilar.price_totalPrice_generally));
            rpr.SetValue("label_currency", klYazi.ToYazi(enYazilar.common_currencySingular));
            rpr.SetValue("label_ratioToMainMeasure", klYazi.ToYazi(enYazilar.invoice_lineitem_ratioToTheMainMeasureUnit));

            rpr.SetValue("label_sum", klYazi.ToYazi(enYazilar.totalMoney_inMoneyTotal));
            rpr.SetValue("label_sumWritten", klYazi.ToYazi(enYazilar.UI_Frm_Fat_ToplamParaYaziyla));

            rpr.SetValue("label_totalDiscountSum", klYazi.ToYazi(enYazilar.UI_Frm_Fat_ToplamIskontoParayla));
            rpr.SetValue("label_totalWithoutDiscount", klYazi.ToYazi(enYazilar.totalMoney_sumWithoutDiscount));

            rpr.SetValue("label_overduePayment", klYazi.ToYazi(enYazilar.UI_Frm_Fat_Excel_SenedeWagtyGecenToleg));
            rpr.SetValue("label_amountPaid", klYazi.ToYazi(enYazilar.UI_Frm_Fat_Excel_SenedeTolanPuly));

            rpr.SetValue("label_customerResultBalance", klYazi.ToYazi(enYazilar.UI_Frm_Fat_Excel_MustSonDurumu));

            // Both invalid-invoice keys are always written empty here, so templates that reference
            // them resolve to blank text.
            rpr.SetValue("fakturaYalnysmy", OrtElz.BOSH);
            rpr.SetValue("isinvalid", OrtElz.BOSH);

            object s;
            if (true)
            {
                // The payment-type text starts as the Nagt entry and is replaced only when
                // odemeTipi equals the stored value of Veresiye or Parca; any other odemeTipi
                // keeps the Nagt text.
                s = klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_Nagt);
                if (fatCekIcin.buFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye))
                    s = klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_NagtDal);

                if (fatCekIcin.buFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Parca))
                    s = klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_BolekToleg);

                // Most values in this method are written under two keys holding the same value, so
                // a template may use either name; the help page lists both.
                rpr.SetValue("toleginGornusi", s);
                rpr.SetValue("paymentType", s);
            }


            //SET SPECIAL VALUES - BELGILI BAHALARY GORKEZMEK ICIN
            if (true)
            {
                // KoduTxt goes in as it is, with no extra formatting.
                s = buFat.KoduTxt;
                rpr.SetValue("kody", s);
                rpr.SetValue("code", s);
            }


            if (true)
            {
                // klYazi.FatTipi turns the stored invoice type into its display text.
                s = klYazi.FatTipi(fatCekIcin.buFat.Tipi);
                rpr.SetValue("gornusi", s);
                rpr.SetValue("type", s);
            }
            // The subtype text comes from a conversion on the customer print settings, not from
            // klYazi.
            rpr.SetValue("subtype",
                Kesh.AyarBu.mustSablonCekIcin.fnConvertFatSubtype(fatCekIcin.buFat.subType)
                );




            // From_To_Ambar is called separately for each of the two keys, so its work is done
            // twice.
            rpr.SetValue("ambar", Kesh.From_To_Ambar(fatCekIcin.buFat));
            rpr.SetValue("warehouse", Kesh.From_To_Ambar(fatCekIcin.buFat));



            // The book name comes from the permission-based lookup _iSlujAdi_IzinBazli, while the
            // employee name at the Isgar step uses the plain _iSlujAdi.
            s = Is3.Islemler.Kesh.Get._iSlujAdi_IzinBazli<Hesap>(id_defter);
            rpr.SetValue("depder", s);
            rpr.SetValue("book", s);


            // The first customer is always formatted, even when id_must1 is empty; the second
            // customer is checked first.
            s = Is3.Islemler.SablonMustCekIcin.fnFormatla(fatCekIcin.buFat.id_must1);
            rpr.SetValue("musderi", s);
            rpr.SetValue("customer", s);

            // When _isSlujOrNoId holds for id_must2, the second-customer keys are blank instead of
            // going through fnFormatla.
            if (Obnero.Ortak.OrtElz._isSlujOrNoId(fatCekIcin.buFat.id_must2))
            {
                s = OrtElz.BOSH;
            }
            else
            {
                s = Is3.Islemler.SablonMustCekIcin.fnFormatla(fatCekIcin.buFat.id_must2);
            }
            rpr.SetValue("customer_2", s); 
            rpr.SetValue("musderi_2", s);




            // senesi and date receive the raw Tarihi value, while senesiGysga and date_onlydate
            // further down get the text from FormatlaTarihi.
            s = fatCekIcin.buFat.Tarihi;
            rpr.SetValue("senesi", s);
            rpr.SetValue("date", s);

            s = fatCekIcin.buFat.Bellik;
            rpr.SetValue("bellik", s);
            rpr.SetValue("note", s);





            //Isgar
            s = Is3.Islemler.Kesh.Get._iSlujAdi<Terminal>(fatCekIcin.buFat.hangiTerminaldenYapildi);
            rpr.SetValue("isgar", s);
            rpr.SetValue("employee", s);




            // jemiPul and sum receive the invoice total as text formatted for the book's money by
            // ParayiTmParayaCevir; the next step writes the same total in words with Sayi2Yazi.
            s = Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(fatCekIcin.buFat.ToplamPara, id_defter);
            rpr.SetValue("jemiPul", s);
            rpr.SetValue("sum", s);

            s = Sayi2Yazi.CevirParaya(fatCekIcin.buFat.ToplamPara, fatCekIcin.buFat.id_defter);
            rpr.SetValue("jemiPul_HatBilen", s);
            rpr.SetValue("sumWritten", s);




            // totalDiscount shows the invoice-level discount setting, built from iskonto and
            // iskontoAyirEkleFiyatdan, not the money amount computed later.
            s = Isl_Fatura.toSlujDiscount(fatCekIcin.buFat.iskonto, fatCekIcin.buFat.iskontoAyirEkleFiyatdan);
            rpr.SetValue("umumySkidka", s);
            rpr.SetValue("totalDiscount", s); 



            // The no-discount total defaults to ToplamPara_Iskosuz. A positive Discount_Total
            // switches it to Total_WithoutDiscount. A negative one switches it only when
            // isAktif_farkSkidkalySkidkasyzPahaliyken is on, and zero keeps the default. Example:
            // Discount_Total 15 and Total_WithoutDiscount 115 print 115 formatted; Discount_Total
            // -5 with the setting off keeps ToplamPara_Iskosuz.
            s = Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(fatCekIcin.buFat.ToplamPara_Iskosuz, id_defter);
            if(fatCekIcin.Discount_Total != decimal.Zero)
            {
                if(fatCekIcin.Discount_Total > decimal.Zero )
                {
                    s = Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(fatCekIcin.Total_WithoutDiscount, id_defter);
                }
                else
                {
                    if(Kesh.AyarBu.mustSablonCekIcin.isAktif_farkSkidkalySkidkasyzPahaliyken)
                    {
                        s = Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(fatCekIcin.Total_WithoutDiscount, id_defter);
                    }
                }
            }


            rpr.SetValue("jemiPulSkidkasyz", s);
            rpr.SetValue("sumWithoutDiscount", s);

            if (true)
            {
                // The discount amount defaults to a formatted zero. A positive Discount_Total
                // prints as the MINUS sign text followed by the absolute amount (15 gives MINUS
                // plus 15). A negative one prints as PLUS followed by the negated amount (-5 gives
                // PLUS plus 5), but only when the same setting is on. Otherwise the zero stays.
                s = Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(0, id_defter);
                if (fatCekIcin.Discount_Total != decimal.Zero)
                {



                    if (fatCekIcin.Discount_Total > decimal.Zero)
                    {
                        s = klYazi.Anx_SPC(OrtElz.MINUS) + Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(Math.Abs(fatCekIcin.Discount_Total), id_defter);
                    }
                    else
                    {
                        if (Kesh.AyarBu.mustSablonCekIcin.isAktif_farkSkidkalySkidkasyzPahaliyken)
                        {
                            s = klYazi.Anx_SPC(OrtElz.PLUS) + Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(-fatCekIcin.Discount_Total, id_defter);
                        }
                    }



                }
            }
            rpr.SetValue("jemiSkidkaPulda", s);
            rpr.SetValue("totalDiscountSum", s);

            if (true)
            {
                // The percentage defaults to the text toSlujDiscount gives for a zero discount in
                // add mode, and fnGetRealDicsountPercentage replaces it whenever Discount_Total is
                // non-zero.
                s = Isl_Fatura.toSlujDiscount(decimal.Zero, YrdStrFormat.Degeri(enAddSubtract.add));
                if (fatCekIcin.Discount_Total != decimal.Zero)
                {
                    s = fatCekIcin.fnGetRealDicsountPercentage();

                }
            }
            rpr.SetValue("umumySkidkaHakykyProsent", s);
            rpr.SetValue("totalDiscountRealPercentage", s);



            // The last argument true is passed to both balance texts, so the balance after the
            // invoice and the balance before it share one format.
            s = klYazi.toKAgDurumuYaziyla(fatCekIcin.MustDurumu_Son, fatCekIcin.buFat.id_defter, true);
            rpr.SetValue("musderininSonkyYagdayy", s);
            rpr.SetValue("clientBalance", s);

            s = klYazi.toKAgDurumuYaziyla(fatCekIcin.MustDurumu_FaturadanOnce, fatCekIcin.buFat.id_defter, true);
            rpr.SetValue("musderininFakturadanOnkiYagdagy", s);
            rpr.SetValue("clientBalanceBeforeInvoice", s);


            s = Obnero.Ortak.UzantilarOrtak.FormatlaTarihi(fatCekIcin.buFat.Tarihi);
            rpr.SetValue("senesiGysga", s);
            rpr.SetValue("date_onlydate", s);

            // The copy count is passed as the raw field value, not as formatted text.
            rpr.SetValue("autoPrintCopyCount", fatCekIcin.buFat.autoChekPrintSayisi);
            rpr.SetValue("awtomatikiCapdaKopiyaSany", fatCekIcin.buFat.autoChekPrintSayisi);

            // The book is looked up again through Get.Tek<Hesap> to reach its IdWalyuta, whose
            // name walyuta_baska.AdiniVer returns.
            s = walyuta_baska.AdiniVer(Get.Tek<Hesap>(id_defter).IdWalyuta);
            rpr.SetValue("currencyOfBook", s);
            rpr.SetValue("depderinWalyutasy", s);



            // Each count text from CountAndWeights has NEWLINE replaced by VIRGUL, so a multi-line
            // summary lands in one cell as a comma-separated line; totalWeight is passed
            // unchanged.
            rpr.SetValue("totalWeight", fatCekIcin.CountAndWeights.sluj_totalWeight);
            rpr.SetValue("jemiAgram", fatCekIcin.CountAndWeights.sluj_totalWeight);
            rpr.SetValue("totalCount_ByMainMeasure", fatCekIcin.CountAndWeights.sluj_countBy_MainMeasure.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL));
            rpr.SetValue("jemiSany_EsasyOlcegeGora", fatCekIcin.CountAndWeights.sluj_countBy_MainMeasure.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL));
            rpr.SetValue("totalCount_ByMainMeasure_NoWeight", fatCekIcin.CountAndWeights.sluj_countBy_MainMeasure_noWeight.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL));
            rpr.SetValue("jemiSany_EsasyOlcegeGora_Agramsyz", fatCekIcin.CountAndWeights.sluj_countBy_MainMeasure_noWeight.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL));
            rpr.SetValue("totalCount_ByAdditionalMeasure", fatCekIcin.CountAndWeights.sluj_countBy_SecondaryMeasure.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL));
            rpr.SetValue("jemiSany_GosmacaOlcegeGora", fatCekIcin.CountAndWeights.sluj_countBy_SecondaryMeasure.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL));
            rpr.SetValue("totalCount_ByAdditionalMeasure_NoWeight", fatCekIcin.CountAndWeights.sluj_countBy_SecondaryMeasure_noWeight.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL));
            rpr.SetValue("jemiSany_GosmacaOlcegeGora_Agramsyz", fatCekIcin.CountAndWeights.sluj_countBy_SecondaryMeasure_noWeight.Replace(OrtElz.NEWLINE, OrtElz.VIRGUL));



            if (true)
            {
                // The overdue and paid keys are set only for CIKAN_SATILAN invoices; for any other
                // type these keys are never written.
                if (fatCekIcin.buFat.Tipi == YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN))
                {
                    s = Obnero.Ortak.UzantilarOrtak.ParayiTmParayaCevir(fatCekIcin.WagtyGecenToleg, id_defter);
                    rpr.SetValue("wagtyGecenToleg", s);
                    rpr.SetValue("overdueSum", s);






                    // The paid amount is written empty first, so a sale with no part payment still
                    // defines both keys.
                    s = OrtElz.BOSH;
                    rpr.SetValue("tolanPuly", s);
                    rpr.SetValue("sumPaidByClient", s);




                    // Both conditions must hold, a non-null nakitYaParcaOdeme and a Parca payment
                    // type, before its Miktari is formatted with ParayiFormatla for the book.
                    if (fatCekIcin.buFat.nakitYaParcaOdeme != null && fatCekIcin.buFat.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Parca))
                    {
                        s = YrdStrFormat.ParayiFormatla(fatCekIcin.buFat.nakitYaParcaOdeme.Miktari, id_defter);
                        rpr.SetValue("tolanPuly", s);
                        rpr.SetValue("sumPaidByClient", s);

                    }

                }
            }


			// The QR key is set to null up front so it exists even when no first customer, or no
			// map data, is available; it is replaced only when an image is rendered.
			rpr.SetValue("customer_gpsqrcode", null);

			if (true)
			{

                // The birthday text stays empty unless every check below passes: the terminal may
                // see the customer, the id is real, the record exists, sluj_birthday is set, the
                // days setting is within 0 to 10, and the birthday is today or close enough.
                s = OrtElz.BOSH;
                // First-customer fields, the birthday text and the QR image all depend on
                // sluj_isYasak being false and on id_must1 not being a _isSlujOrNoId case.
                if(!Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(buFat.id_must1,neAraniyor.Musteri) && !Obnero.Ortak.OrtElz._isSlujOrNoId(buFat.id_must1))
                {
					// A null lookup skips the fields, birthday and QR, leaving their keys as set
					// above.
					var must = Is3.Islemler.Kesh.Get.Tek<Kontragent>(fatCekIcin.buFat.id_must1);

                    if (must != null)
                    {
                        DescInfoMust.verInfos(true).ForEach(
                            birInfo =>
                            {
                                // Each DescInfoMust entry from verInfos(true) writes one key,
                                // named by excelExportStatikFieldName, with the getter's value as
                                // a string; the help page lists the same names under customer 1.
                                rpr.SetValue(birInfo.excelExportStatikFieldName, birInfo.propertyValueGetter(must).SafeString());
                            });

                            // maksat is the number of days ahead that still counts as upcoming; a
                            // value outside 0 to 10 turns the birthday text off.
                            var maksat = Kesh.AyarBu.mustSablonCekIcin.daysBeforeStartingToCongratulateCustomerBirthday;                           
                            if (must.sluj_birthday != null &&  maksat >= 0 && maksat <= 10)
						    {
                                // The birthday is moved into the invoice's year, or into the next
                                // year when it already passed, so a birthday a few days into the
                                // next year counts as upcoming.
                                var gun1 = ((DateTime)(must.sluj_birthday));
								// A birthday of 29 February is taken as 28 February when the
								// invoice year is not a leap year.
								var gunBirthday = new DateTime(fatCekIcin.buFat.Tarihi.Date.Year, gun1.Month, Math.Min(gun1.Day, DateTime.DaysInMonth(fatCekIcin.buFat.Tarihi.Date.Year, gun1.Month))).Date;
								// Comparing dates without time keeps an invoice written later in
								// the day from pushing today's birthday into next year.
								if (gunBirthday < fatCekIcin.buFat.Tarihi.Date) gunBirthday = gunBirthday.AddYears(1);
								if (gunBirthday >= fatCekIcin.buFat.Tarihi.Date)
								{
									// On the day itself the text is the happy-birthday entry
									// prefixed with YILDIZ.
									if (gunBirthday == fatCekIcin.buFat.Tarihi.Date)
									{
										s = OrtElz.YILDIZ + klYazi.ToYazi(enYazilar.common_happyBirthdayToYou_generally);

                                    }
									else
									{
										// Example: an invoice dated 28 December and a birthday of
										// 2 January. The birthday moves to 2 January of the next
										// year, ajn is 5 days, and the upcoming text appears only
										// if maksat is 5 or more.
										var ajn = gunBirthday - fatCekIcin.buFat.Tarihi.Date;
										if (ajn.TotalDays <= maksat)
										{
											s = OrtElz.YILDIZ + klYazi.ToYazi(enYazilar.common_happyBirthdayWithYourUpcomingBirthdayToYou);
										}
									}
								}
							}

                        // The QR payload is built with the terminal's permissions considered. When
                        // isBosh(true) reports it empty, no image is made and the key stays null.
                        var zzt = must.slujFn_qrMapDataForPrintConsideringPermissions();
                        if (!zzt.isBosh(true))
                        {
                            // ZXing renders the payload as a 300 by 300 QR code, and its raw bytes
                            // become the value a template image refers to.
                            var zzt_image = Helper_ZXing.fnRenderBarcodeQrCodeToRawBytes(BarcodeFormat.QR_CODE, 300, 300, zzt);
                            rpr.SetValue("customer_gpsqrcode", zzt_image);
                        }
						
                    }
                }

                // Both birthday keys are written even when the first customer was skipped, so they
                // always hold at least the empty text.
                rpr.SetValue("happyBirthdayToYou", s);
                rpr.SetValue("doglanGununizGutlyBolsun", s);

					// s is reset before this step, so the due date cannot inherit the birthday
					// text.
					s = OrtElz.BOSH;
					if (fatCekIcin.buFat.lastDateToCloseThisTransaction != null)
					{
						// The nullable due date is formatted only when it has a value; otherwise
						// both keys are empty.
						s = (fatCekIcin.buFat.lastDateToCloseThisTransaction.Value.FormatlaTarihi());
					}
					rpr.SetValue("dateToCloseBy", s);
					rpr.SetValue("yapylmalyWagty", s);

			}
			if (!Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(buFat.id_must2, neAraniyor.Musteri) && !Obnero.Ortak.OrtElz._isSlujOrNoId(buFat.id_must1))
			{
				// The second customer's fields come from verInfos(false), the list the help page
				// shows under customer 2. A null lookup leaves those keys unset.
				var must_iki = Is3.Islemler.Kesh.Get.Tek<Kontragent>(fatCekIcin.buFat.id_must2);
					if (must_iki != null)
					{
						DescInfoMust.verInfos(false).ForEach(
						birInfo =>
						{
							rpr.SetValue(birInfo.excelExportStatikFieldName, birInfo.propertyValueGetter(must_iki).SafeString());
						});
					}
			}




			if (true)
            {
                // The expected monthly payment is computed from the invoice as ready text and
                // written under both names unchanged.
                string zzt = Is3.Islemler.Isl_Fatura._fnCalcExpectedMonthlyPayment_Str(fatCekIcin.buFat);
                rpr.SetValue("monthlyExpectedPayment",zzt);
                rpr.SetValue("aylykBolmalyToleg", zzt);
            }



            if (true)
            {
                // The builder maps each line-item column name to a function of the FaturaKalemi,
                // and most columns are registered under two names with identical functions. No and
                // RowNumber use the two-argument form, printing syc + 1, so a counter that starts
                // at 0 prints as 1. The PriceDiff columns take the card sale price, converted with
                // the line's rate and rounded, minus esasOlc_FiyatBiri. Example: 12 minus 10 gives
                // 2 per main measure, 2 times a ratio of 6 gives 12 per additional measure, and 2
                // times a total count of 30 gives 60.
                _BilgiExport<FaturaKalemi> bilgiExport =

                    new _BilgiExport<FaturaKalemi>()
                    .EkleConverter("No", (syc, klm) => (syc + 1))
                    .EkleConverter("RowNumber", (syc, klm) => (syc + 1))

                    .EkleConverter("Haryt", (klm) => _ExceleHaryt(klm))
                    .EkleConverter("Product", (klm) => _ExceleHaryt(klm))


					.EkleConverter("Barkodlar", (klm) => _ExceleBarkodlar(klm))
                    .EkleConverter("Barcodes", (klm) => _ExceleBarkodlar(klm))

                    .EkleConverter("Skidka", (klm) => Isl_Fatura.toSlujDiscount(klm.iskonto, klm.iskontoAyirEkleFiyatdan))
                    .EkleConverter("Discount", (klm) => Isl_Fatura.toSlujDiscount(klm.iskonto, klm.iskontoAyirEkleFiyatdan))

                    .EkleConverter("Sany", (klm) => YrdStrFormat.FormatlaGenel(klm.ekOlcu_Sayisi, YrdStrFormat.FMTS.olanKadarBirak))
                    .EkleConverter("Quantity", (klm) => YrdStrFormat.FormatlaGenel(klm.ekOlcu_Sayisi, YrdStrFormat.FMTS.olanKadarBirak))


					.EkleConverter("Olceg", (klm) => Kesh.Get._name<Olcu_Birimi>(klm.Id_ekOlcu))
                    .EkleConverter("Measure", (klm) => Kesh.Get._name<Olcu_Birimi>(klm.Id_ekOlcu))


					.EkleConverter("BirindakiSany", (klm) => klm.sluj_TemeleOrani)
                    .EkleConverter("RatioToMainMeasure", (klm) => klm.sluj_TemeleOrani)


					.EkleConverter("Baha_Biri", (klm) => klm.ekOlcu_FiyatBiri_Iskosuz.MiktariFormatla())
                    .EkleConverter("PriceSingle", (klm) => klm.ekOlcu_FiyatBiri_Iskosuz.MiktariFormatla())


					.EkleConverter("Baha_Biri_SkidkadanSon", (klm) => klm.ekOlcu_FiyatBiri.MiktariFormatla())
					.EkleConverter("PriceSingle_AfterDiscount", (klm) => klm.ekOlcu_FiyatBiri.MiktariFormatla())

					.EkleConverter("Baha_Biri_SkidkadanSonWeKartockaBaha", (klm) => _ExcelePriceWithReferencePrice(buFat, klm))
					.EkleConverter("PriceSingle_AfterDiscountWithReferencePrice", (klm) => _ExcelePriceWithReferencePrice(buFat, klm))

					.EkleConverter("BirininBahasyEsasyOlcegeGora", (klm) => klm.esasOlc_FiyatBiri_Iskosuz.MiktariFormatla())
                    .EkleConverter("PriceSingleForMainMeasure", (klm) => klm.esasOlc_FiyatBiri_Iskosuz.MiktariFormatla())


					.EkleConverter("Baha_Jemi", (klm) => klm.Fiyat_Toplam_Iskosuz.MiktariFormatla())
                    .EkleConverter("PriceTotal", (klm) => klm.Fiyat_Toplam_Iskosuz.MiktariFormatla())

                    .EkleConverter("pul", (klm) => paraAdi)
                    .EkleConverter("Currency", (klm) => paraAdi)

                    .EkleConverter("Bellik", (klm) => klm.Bellik)
                    .EkleConverter("Note", (klm) => klm.Bellik)


                    .EkleConverter("PromoHarytmy", (klm) => _ExceleIsPromo(klm))
                    .EkleConverter("IsPromo", (klm) => _ExceleIsPromo(klm))





                    .EkleConverter("Haryt_Ady", (klm) => Kesh.Get._name<Urun>(klm.Id_Urun))
                    .EkleConverter("Product_Name", (klm) => Kesh.Get._name<Urun>(klm.Id_Urun))


                    .EkleConverter("Haryt_Kody", (klm) => Kesh.Get._code<Urun>(klm.Id_Urun))
                    .EkleConverter("Product_Code", (klm) => Kesh.Get._code<Urun>(klm.Id_Urun))



                    .EkleConverter("itemOfLineWeight", (klm) => myPosYrd.CekIcin_Fatura_WeightAndCount.fnCalculate(klm))
                    .EkleConverter("setirinAgramy", (klm) => myPosYrd.CekIcin_Fatura_WeightAndCount.fnCalculate(klm))



                    .EkleConverter("Product_OneMainMeasureWeightReferenceWeightInGrams", (klm) => klm.slujUrunBu.agramyGramda1esasyOlcegin)
                    .EkleConverter("Haryt_BirEsasyOlcegininGramdaAgramy", (klm) => klm.slujUrunBu.agramyGramda1esasyOlcegin)



					.EkleConverter("productProperty1", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 1,true))
					.EkleConverter("harytAyratynlyk1", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 1,true))


					.EkleConverter("productProperty2", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 2,true))
					.EkleConverter("harytAyratynlyk2", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 2,true))


					.EkleConverter("productProperty3", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 3,true))
					.EkleConverter("harytAyratynlyk3", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 3,true))


					.EkleConverter("productProperty4", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 4,true))
					.EkleConverter("harytAyratynlyk4", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 4,true))


					.EkleConverter("productProperty5", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 5,true))
					.EkleConverter("harytAyratynlyk5", (klm) => Isl_Urun.slujFn_verOz(klm.slujUrunBu, 5,true))

					.EkleConverter("productPrice_sale", (klm) => klm.slujUrunBu.temelSatisFiyati)
                    .EkleConverter("harytBahasy_satys", (klm) => klm.slujUrunBu.temelSatisFiyati)

					.EkleConverter("productPrice_sale_minimum", (klm) =>
                    {
                        // The minimum sale price is shown only when the terminal's general
                        // permissions allow it. It is converted from the base currency with the
                        // line's conversionRateWalyuta and then rounded; without the permission
                        // the column holds the unknown-value text.
                        if (Obnero.Ortak.OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
                        {
                            return YrdStrFormat.fnRoundTheNumber(klm.kart_urun_minimum_satish_fiyati.fromDovuzAna(klm.conversionRateWalyuta));
                        }
                        else
                        {
                            // The fallback is text while the allowed value is a number, so one
                            // column can hold either type depending on permission.
                            return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                        }
                    })
					.EkleConverter("harytBahasy_satys_minimum", (klm) =>
					{
						// This is the same permission check and conversion as
						// productPrice_sale_minimum, registered under its second name; a change to
						// one must be made to both.
						if (Obnero.Ortak.OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
						{
							return YrdStrFormat.fnRoundTheNumber(klm.kart_urun_minimum_satish_fiyati.fromDovuzAna(klm.conversionRateWalyuta));
						}
						else
						{
							return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
						}
					})

					.EkleConverter("productPrice_purchase", (klm) =>
                    {
                        // The purchase price follows the same pattern as the minimum sale price,
                        // but it is gated by the separate GorunsinEsasyAlysBahasy permission.
                        if (Obnero.Ortak.OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
                        {
                            return YrdStrFormat.fnRoundTheNumber(klm.kart_urun_alish_fiyati.fromDovuzAna(klm.conversionRateWalyuta));
                        }
                        else
                        {
                            return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);

                        }
                    })
					.EkleConverter("harytBahasy_alys", (klm) =>
					{
						// This duplicates productPrice_purchase under its second column name and
						// must stay identical to it.
						if (Obnero.Ortak.OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
						{
							return YrdStrFormat.fnRoundTheNumber(klm.kart_urun_alish_fiyati.fromDovuzAna(klm.conversionRateWalyuta));
						}
						else
						{
							return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
						}
					})


					.EkleConverter("totalCountInMainMeasure", (klm) => new _UrunSayisi(klm.esasOlc_SayisiToplam,klm.Id_EsasOlcu,klm.Id_EsasOlcu, 1m).fnFormatla_EskiUsulde(false))
                    .EkleConverter("jemiSanyEsasyOlcegde", (klm) => new _UrunSayisi(klm.esasOlc_SayisiToplam, klm.Id_EsasOlcu, klm.Id_EsasOlcu, 1m).fnFormatla_EskiUsulde(false))



                    .EkleConverter("PriceDiffWithReferencePrice_SingleMainMeasure", (klm) => YrdStrFormat.fnRoundTheNumber(klm.kart_urun_satish_fiyati.fromDovuzAna(klm.conversionRateWalyuta)) - klm.esasOlc_FiyatBiri)
                    .EkleConverter("BahaTapawudyKartockaBahaBilen_YekeEsasyOlceginki", (klm) => YrdStrFormat.fnRoundTheNumber(klm.kart_urun_satish_fiyati.fromDovuzAna(klm.conversionRateWalyuta)) - klm.esasOlc_FiyatBiri)


                    .EkleConverter("PriceDiffWithReferencePrice_SingleAddiontalMeasure", (klm) => (YrdStrFormat.fnRoundTheNumber(klm.kart_urun_satish_fiyati.fromDovuzAna(klm.conversionRateWalyuta)) - klm.esasOlc_FiyatBiri) * klm.ekOlcu_TemeleOrani)
                    .EkleConverter("BahaTapawudyKartockaBahaBilen_YekeGosmacaOlceginki", (klm) => (YrdStrFormat.fnRoundTheNumber(klm.kart_urun_satish_fiyati.fromDovuzAna(klm.conversionRateWalyuta)) - klm.esasOlc_FiyatBiri) * klm.ekOlcu_TemeleOrani)


                    .EkleConverter("PriceDiffWithReferencePrice_Total", (klm) => (YrdStrFormat.fnRoundTheNumber(klm.kart_urun_satish_fiyati.fromDovuzAna(klm.conversionRateWalyuta)) - klm.esasOlc_FiyatBiri) * klm.esasOlc_SayisiToplam)
                    .EkleConverter("BahaTapawudyKartockaBahaBilen_Jemi", (klm) => (YrdStrFormat.fnRoundTheNumber(klm.kart_urun_satish_fiyati.fromDovuzAna(klm.conversionRateWalyuta)) - klm.esasOlc_FiyatBiri) * klm.esasOlc_SayisiToplam)




                    ;
                // fnExportToDataTable applies the converters to lstKalems and returns the
                // resulting DataTable, the method's only result; every other value reached the
                // report through SetValue.
                return OrtRpr.fnExportToDataTable(bilgiExport, buFat.lstKalems);
            }

            
        }



        
        /// <summary>
        /// The names an invoice Excel template can use, as an HTML page: the single values
        /// (written as &lt;#name&gt;), the customers' fields and the line-item columns (written as
        /// &lt;#T.column&gt; in the band). The lists follow fnExcel_BilgileriTabloyaYaz.
        /// </summary>
        public static string fnExceleSablonuHelp()
        {
            // This list restates, by hand, the single-value keys set in
            // fnExcel_BilgileriTabloyaYaz; a key added or renamed there must be changed here too,
            // or the help page will not show it.
            string[] degerler =
            {
            "label_invoice", "label_discount", "label_note", "label_warehouse", "label_customer",
            "label_book", "label_employee", "label_printed", "label_row", "label_barcode", "label_product",
            "label_amount", "label_measure", "label_priceSingle", "label_priceSingleMainMeasure",
            "label_totalSum", "label_currency", "label_ratioToMainMeasure", "label_sum", "label_sumWritten",
            "label_totalDiscountSum", "label_totalWithoutDiscount", "label_overduePayment",
            "label_amountPaid", "label_customerResultBalance", "fakturaYalnysmy", "isinvalid",
            "toleginGornusi", "paymentType", "kody", "code", "gornusi", "type", "subtype", "ambar",
            "warehouse", "depder", "book", "musderi", "customer", "customer_2", "musderi_2", "senesi",
            "date", "bellik", "note", "isgar", "employee", "jemiPul", "sum", "jemiPul_HatBilen",
            "sumWritten", "umumySkidka", "totalDiscount", "jemiPulSkidkasyz", "sumWithoutDiscount",
            "jemiSkidkaPulda", "totalDiscountSum", "umumySkidkaHakykyProsent", "totalDiscountRealPercentage",
            "musderininSonkyYagdayy", "clientBalance", "musderininFakturadanOnkiYagdagy",
            "clientBalanceBeforeInvoice", "senesiGysga", "date_onlydate", "autoPrintCopyCount",
            "awtomatikiCapdaKopiyaSany", "currencyOfBook", "depderinWalyutasy", "totalWeight", "jemiAgram",
            "totalCount_ByMainMeasure", "jemiSany_EsasyOlcegeGora", "totalCount_ByMainMeasure_NoWeight",
            "jemiSany_EsasyOlcegeGora_Agramsyz", "totalCount_ByAdditionalMeasure",
            "jemiSany_GosmacaOlcegeGora", "totalCount_ByAdditionalMeasure_NoWeight",
            "jemiSany_GosmacaOlcegeGora_Agramsyz", "wagtyGecenToleg", "overdueSum", "tolanPuly",
            "sumPaidByClient", "customer_gpsqrcode", "happyBirthdayToYou", "doglanGununizGutlyBolsun",
            "dateToCloseBy", "yapylmalyWagty", "monthlyExpectedPayment", "aylykBolmalyToleg"
            };
            // This list restates the converter column names registered on the builder and has to
            // be kept in step with that chain in the same way.
            string[] sutunlar =
            {
            "No", "RowNumber", "Haryt", "Product", "Barkodlar", "Barcodes", "Skidka", "Discount", "Sany",
            "Quantity", "Olceg", "Measure", "BirindakiSany", "RatioToMainMeasure", "Baha_Biri",
            "PriceSingle", "Baha_Biri_SkidkadanSon", "PriceSingle_AfterDiscount",
            "Baha_Biri_SkidkadanSonWeKartockaBaha", "PriceSingle_AfterDiscountWithReferencePrice",
            "BirininBahasyEsasyOlcegeGora", "PriceSingleForMainMeasure", "Baha_Jemi", "PriceTotal", "pul",
            "Currency", "Bellik", "Note", "PromoHarytmy", "IsPromo", "Haryt_Ady", "Product_Name",
            "Haryt_Kody", "Product_Code", "itemOfLineWeight", "setirinAgramy",
            "Product_OneMainMeasureWeightReferenceWeightInGrams", "Haryt_BirEsasyOlcegininGramdaAgramy",
            "productProperty1", "harytAyratynlyk1", "productProperty2", "harytAyratynlyk2",
            "productProperty3", "harytAyratynlyk3", "productProperty4", "harytAyratynlyk4",
            "productProperty5", "harytAyratynlyk5", "productPrice_sale", "harytBahasy_satys",
            "productPrice_sale_minimum", "harytBahasy_satys_minimum", "productPrice_purchase",
            "harytBahasy_alys", "totalCountInMainMeasure", "jemiSanyEsasyOlcegde",
            "PriceDiffWithReferencePrice_SingleMainMeasure",
            "BahaTapawudyKartockaBahaBilen_YekeEsasyOlceginki",
            "PriceDiffWithReferencePrice_SingleAddiontalMeasure",
            "BahaTapawudyKartockaBahaBilen_YekeGosmacaOlceginki", "PriceDiffWithReferencePrice_Total",
            "BahaTapawudyKartockaBahaBilen_Jemi"
            };
            // The page is built in one StringBuilder, and the utf-8 meta tag lets localized
            // headings display correctly.
            var sb = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>");
            // _bolum writes one heading and then one code element per name, in the form "<#" +
            // prefix + name + ">", HTML-encoded. For example, sum with no prefix appears as
            // &lt;#sum&gt;, which the browser shows as <#sum>.
            void _bolum(string baslik, IEnumerable<string> adlar, string onEk)
            {
                sb.Append("<h3>").Append(System.Net.WebUtility.HtmlEncode(baslik)).Append("</h3><p>");
                foreach (var ad in adlar) sb.Append("<code>").Append(System.Net.WebUtility.HtmlEncode("<#" + onEk + ad + ">")).Append("</code> ");
                sb.Append("</p>");
            }
            _bolum(klYazi.ToYazi(enYazilar.common_invoiceSingular_generally), degerler, OrtElz.BOSH);
            // The customer sections read their names from DescInfoMust.verInfos, so they match
            // what the report method writes without a hand-kept list.
            _bolum(klYazi.ToYazi(enYazilar.common_customerSingular) + " 1", DescInfoMust.verInfos(true).Select(bir => bir.excelExportStatikFieldName), OrtElz.BOSH);
            _bolum(klYazi.ToYazi(enYazilar.common_customerSingular) + " 2", DescInfoMust.verInfos(false).Select(bir => bir.excelExportStatikFieldName), OrtElz.BOSH);
            // Line-item columns get tForTableName and a dot as a prefix, so they are shown as they
            // must be written inside the template's table band.
            _bolum(klYazi.ToYazi(enYazilar.common_skuProductSingular), sutunlar, OrtElz.Baska.tForTableName + ".");
            return sb.Append("</body></html>").ToString();
        }
    }
}
