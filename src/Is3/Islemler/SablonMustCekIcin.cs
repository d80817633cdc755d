/*
 * Holds the receipt-printing settings for customer-related output: switches, counts and custom
 * titles that are persisted as JSON, each tagged with a localized category key and a display-name
 * key, with defaults set in the constructor. Two helpers read these settings. fnConvertFatSubtype
 * swaps a recognized invoice subtype text for the custom label in subType_A, subType_B, subType_E
 * or subType_F when that label is filled in. The static fnFormatla builds a single customer
 * description from a customer id. It reads the settings held in Kesh.AyarBu.mustSablonCekIcin, not
 * the instance it is called near, so its output follows whichever object that cache holds.
 */
using Obnero.Ortak;
using Newtonsoft.Json;
using Is3.Dil;

namespace Is3.Islemler
{
    /// <summary>
    /// With opt-in serialization, Newtonsoft writes and reads only members marked [JsonProperty],
    /// and every property below carries that mark. On deserialization the parameterless constructor
    /// runs first and the JSON values are applied after it, so any key missing from stored JSON
    /// keeps its constructor default rather than the type default.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SablonMustCekIcin : _TemelObje
    {
        /// <summary>
        /// The category key groups this property with the general settings; the switches from here
        /// down to isAktif_RowHeaders use the settings category, and all later properties use the
        /// what-to-show category.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_settings)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_whenPrintingGroupInvoicesDoGroupReceiptsByCustomer)]
        [JsonProperty]
        public bool isToparPrintde_AyniMusteriyeAitOlanFaturalarGruplansin { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_settings)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_receiptsAfterFirstShouldContainCOPYwarning)]
        [JsonProperty]
        public bool isOrijinaldenSonrakilerdeKopiyaYazisiOlsun { get; set; }
        /// <summary>
        /// The constructor never assigns this, so it is left at the value it has before the body
        /// runs, which is 0 for a freshly created object.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_settings)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_secondsToPauseBetweenPrints)]
        [JsonProperty]
        public int secondsToPauseBetweenPrints { get; set; }

        /// <summary>
        /// The display-name key is the only link between a property and its visible label, so
        /// renaming a property does not change what the user sees, but changing the key does.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_printRowHeaders)]
        [JsonProperty]
        public bool isAktif_RowHeaders { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_printLinesBetweenRows)]
        [JsonProperty]
        public bool isAktif_Lines_Horizontal { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_printLinesBetweenColumns)]
        [JsonProperty]
        public bool isAktif_Lines_Vertical { get; set; }
        /// <summary>
        /// The three firmaAdi, firmaAdres and firmaTel switches default to on, while the customer
        /// contact switches that follow default to off.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_companyName)]
        [JsonProperty]
        public bool isAktif_firmaAdi { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_companyAddress)]
        [JsonProperty]
        public bool isAktif_firmaAdres { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_companyPhone)]
        [JsonProperty]
        public bool isAktif_firmaTel { get; set; }

        /// <summary>
        /// fnFormatla reads this flag and isAktif_CepTel, but only from the cached settings
        /// instance. Each number is appended only when it also passes isNotBoshOrMinus.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_customersPhone)]
        [JsonProperty]
        public bool isAktif_Tel { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_customersMobilePhone)]
        [JsonProperty]
        public bool isAktif_CepTel { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_customersAddress)]
        [JsonProperty]
        public bool isAktif_Adres { get; set; }
        /// <summary>
        /// This is an int rather than a bool. The constructor sets it to -1, a value the
        /// display-name key gives no day count for.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_customersAreCongratulatedWithUpcomingBirthdayStartingThisDaysBefore)]
        [JsonProperty]
        public int daysBeforeStartingToCongratulateCustomerBirthday { get; set; }

        /// <summary>
        /// isAktif_fatura_KoduTxt is the only invoice-header switch here that the constructor turns
        /// on. isAktif_fatura_Tipi through isAktif_fatura_ikinjiMusderi, apart from the two count
        /// switches it sets to false, are left unassigned.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_invoiceCode)]
        [JsonProperty]
        public bool isAktif_fatura_KoduTxt { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_invoiceType)]
        [JsonProperty]
        public bool isAktif_fatura_Tipi { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_paymentType)]
        [JsonProperty]
        public bool isAktif_faturaSatis_OdemeTipi { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_lastDateToCloseBy)]
        [JsonProperty]
        public bool isAktif_faturaSatis_yapylmalyWagty { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_qrCodeWithCustomersGpsLocation)]
        [JsonProperty]
        public bool isAktif_qrCodeWithCustomersGpsLocation { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_warehouse)]
        [JsonProperty]
        public bool isAktif_fatura_Depo { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_cashierOrSeller)]
        [JsonProperty]
        public bool isAktif_fatura_Terminal { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_book)]
        [JsonProperty]
        public bool isAktif_fatura_Hesap { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_totalWeight)]
        [JsonProperty]
        public bool isAktif_fatura_totalWeight { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_countByMainMeasure)]
        [JsonProperty]
        public bool isAktif_fatura_countByMainMeasure { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_countByAddionalMeasure)]
        [JsonProperty]
        public bool isAktif_fatura_countByAdditionalMeasure { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_2ndCustomer)]
        [JsonProperty]
        public bool isAktif_fatura_ikinjiMusderi { get; set; }


        /// <summary>
        /// These five switches are labelled with sale-invoice payment and balance keys. None of
        /// them is assigned in the constructor.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_inMomentPayment_paidAmountAndChange)]
        [JsonProperty]
        public bool isAktif_fatura_Satisda_NakitOdemedeOdenenParaVeUstu { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_partialPayment_amountPaid)]
        [JsonProperty]
        public bool isAktif_fatura_Satisda_ParcaOdemedeOdenenMiktar { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_inMomentNoPaymentOrPartialPayment_customersBalanceBeforeInvoice)]
        [JsonProperty]
        public bool isAktif_fatura_Satisda_VeresiyeParcaOdeme_FaturadanOncekiDurumu { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_inMomentNoPaymentOrPartialPayment_customersTotalBalance)]
        [JsonProperty]
        public bool isAktif_fatura_Satisda_VeresiyeParcaOdeme_SonDurumu { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_inMomentNoPaymentOrPartialPayment_overdueDebtOfCustomer)]
        [JsonProperty]
        public bool isAktif_fatura_Satisda_VeresiyeParcaOdeme_WagtyGecenToleg { get; set; }

        /// <summary>
        /// These line-item switches mostly default to off in the constructor.
        /// isAktif_fatura_urunFiyatindaParaAdi and isAktif_fatura_urunBarkoduGorunsun are not
        /// assigned there.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_lineItem_codeOfSku)]
        [JsonProperty]
        public bool isAktif_UrunKoduTxt { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_lineItem_rowNumber)]
        [JsonProperty]
        public bool isAktif_Urun_SiraNo { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_lineItem_nameOfMeasureUnit)]
        [JsonProperty]
        public bool isAktif_Urun_OlcuBirimi { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_lineItem_currencyNameInPrice)]
        [JsonProperty]
        public bool isAktif_fatura_urunFiyatindaParaAdi { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_lineItem_barcodeOfSku)]
        [JsonProperty]
        public bool isAktif_fatura_urunBarkoduGorunsun { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_lineItem_totalPriceSingleRowSum)]
        [JsonProperty]
        public bool isAktif_fatura_urunSatirToplamiGorunsun { get; set; }

        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_lineItem_priceBeforeDiscount)]
        [JsonProperty]
        public bool isAktif_fatura_urunSatirIskosuzFiyatGorunsun { get; set; }

        /// <summary>
        /// isAktif_SkidkasyzJemi and isAktif_JemiSkidka both default to on, while the related
        /// isAktif_farkSkidkalySkidkasyzPahaliyken defaults to off.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.totalMoney_sumWithoutDiscount)]
        [JsonProperty]
        public bool isAktif_SkidkasyzJemi { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.common_discountAmountInMoney)]
        [JsonProperty]
        public bool isAktif_JemiSkidka { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_showPricesWithOrWithoutDiscountEvenIfThePriceIsHigher)]
        [JsonProperty]
        public bool isAktif_farkSkidkalySkidkasyzPahaliyken { get; set; }
        /// <summary>
        /// This is free text and defaults to OrtElz.BOSH. Its display-name key ties it to the
        /// discount amount shown when the price is higher.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_customTitleForDiscountAmountWhenPriceIsHigher)]
        [JsonProperty]
        public string titleForJemiSkidkaPahaliyken { get; set; }
        /// <summary>
        /// This is free text as well and defaults to OrtElz.BOSH.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_saleInvoice_customTitleForTheBook)]
        [JsonProperty]
        public string titleForDepderinAdy { get; set; }
        /// <summary>
        /// This is declared as long and defaults to 0 in the constructor.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_invoice_trimSkuNameToThisMaxLength)]
        [JsonProperty]
        public long maxUrunAdiHarfSayisi { get; set; }

        /// <summary>
        /// Both cash-transaction switches default to on.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_cashtransaction_cashierUser)]
        [JsonProperty]
        public bool isAktif_kasa_terminal { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayName(enYazilar.receiptPrinter_config_cashtransaction_overduePayments)]
        [JsonProperty]
        public bool isAktif_kasa_wagtyGecenToleg { get; set; }
        /// <summary>
        /// These four labels map in order to entries 1, 2, 3 and 4 of TiplerCols.lst_FaturaSubtypes
        /// in fnConvertFatSubtype. Each display name is combined from two keys and a literal
        /// letter. An empty label leaves the matching subtype text unchanged.
        /// </summary>
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayNameAttribute_Combined(enYazilar.common_subtype, enYazilar.common_label_name, "A")]
        [JsonProperty]
        public string subType_A   {get;set;}
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayNameAttribute_Combined(enYazilar.common_subtype, enYazilar.common_label_name, "B")]
        [JsonProperty]
        public string subType_B { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayNameAttribute_Combined(enYazilar.common_subtype, enYazilar.common_label_name, "E")]
        [JsonProperty]
        public string subType_E { get; set; }
        [LocalizedCategory(enYazilar.receiptPrinter_config_title_whatToShowOnReceipt)]
        [LocalizedDisplayNameAttribute_Combined(enYazilar.common_subtype, enYazilar.common_label_name, "F")]
        [JsonProperty]
        public string subType_F { get; set; }

        /// <summary>
        /// Sets the defaults that a new object, or a deserialized one whose JSON lacks a key,
        /// starts with. Properties not listed here are not touched by this body.
        /// </summary>
        public SablonMustCekIcin(){
            isAktif_Lines_Horizontal = true;
            isAktif_Lines_Vertical = true;
            isAktif_RowHeaders = false;
            isAktif_CepTel = false;
            isAktif_Tel = false;
            isAktif_Adres = false;
            isAktif_firmaAdi = true;
            isAktif_firmaAdres = true;
            isAktif_firmaTel = true;
            
            isAktif_fatura_KoduTxt = true;

            isAktif_Urun_OlcuBirimi = false;
            isAktif_fatura_urunSatirToplamiGorunsun = false;
            isAktif_UrunKoduTxt = false;
            isAktif_Urun_SiraNo = false;

            isToparPrintde_AyniMusteriyeAitOlanFaturalarGruplansin = false;
            isOrijinaldenSonrakilerdeKopiyaYazisiOlsun = false;
            isAktif_JemiSkidka = true;
            isAktif_SkidkasyzJemi = true;

            isAktif_farkSkidkalySkidkasyzPahaliyken = false;
            isAktif_fatura_urunSatirIskosuzFiyatGorunsun = false;

            // A negative default here, unlike the 0 used for maxUrunAdiHarfSayisi below, is what
            // the rest of the program sees when the user never sets this value.
            daysBeforeStartingToCongratulateCustomerBirthday = -1;
            titleForJemiSkidkaPahaliyken = OrtElz.BOSH;
            titleForDepderinAdy = OrtElz.BOSH;

            isAktif_kasa_wagtyGecenToleg = true;
            isAktif_kasa_terminal = true;

            isAktif_fatura_countByMainMeasure = false;
            isAktif_fatura_countByAdditionalMeasure = false;
            
            maxUrunAdiHarfSayisi = 0;

            // The subtype labels start as OrtElz.BOSH, so fnConvertFatSubtype falls back to the
            // incoming subtype text until a label is entered.
            subType_A = OrtElz.BOSH;
            subType_B = OrtElz.BOSH;
            subType_E = OrtElz.BOSH;
            subType_F = OrtElz.BOSH;
        }

        /// <summary>
        /// Maps an invoice subtype text to the user's custom label. The input is first passed
        /// through SafeString. If the result is not OrtElz.BOSH, it is compared with the Yazi of
        /// list entries 1 to 4 in turn, and the first match picks subType_A, subType_B, subType_E
        /// or subType_F. Example: if the input equals lst_FaturaSubtypes[2].Yazi and subType_B is
        /// "R", the result is "R". If subType_B is empty, the input comes back as given. Entry 0,
        /// or any text matching none of the four entries, is returned unchanged.
        /// </summary>
        public string fnConvertFatSubtype(string subType)
        {
            subType = subType.SafeString();
            // Skipping the comparisons for an empty subtype keeps an empty input from being
            // matched against a list entry whose Yazi might also be empty.
            if(subType != OrtElz.BOSH)
            {
                // Because this is an else-if chain, if two list entries ever share the same Yazi,
                // only the earlier entry's label is used.
                if (subType == TiplerCols.lst_FaturaSubtypes[1].Yazi){
                    if (!subType_A.isBosh())
                        subType = subType_A.SafeString();
                }else if (subType == TiplerCols.lst_FaturaSubtypes[2].Yazi){
                    if (!subType_B.isBosh())
                        subType = subType_B.SafeString();
                }else if (subType == TiplerCols.lst_FaturaSubtypes[3].Yazi){
                    if (!subType_E.isBosh())
                        subType = subType_E.SafeString();
                }else if (subType == TiplerCols.lst_FaturaSubtypes[4].Yazi){
                    if (!subType_F.isBosh())
                        subType = subType_F.SafeString();
                }
            }
            // Either the SafeString form of the input or the chosen label is returned, and each
            // branch passes the label through SafeString too.
            return subType;
        }

        /// <summary>
        /// Builds the customer text for a receipt: the customer name, then the phone, mobile and
        /// address when they are enabled and present. It is static and takes its switches from the
        /// cached settings, not from an instance. The checks run in order, and the first one that
        /// applies returns early.
        /// </summary>
        public static string fnFormatla(string idMust)
        {
            idMust = idMust.SafeString();
            // This covers both an id rejected by OrtElz.isNoId and a customer the cache reports as
            // absent. It must come before Kopyasi below, so that no copy is ever requested for a
            // customer that is not in the cache.
            if (OrtElz.isNoId(idMust) || Kesh.Get.IsYok<Kontragent>(idMust))
                return Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            // An id accepted by isSlujId returns the common no-counteragent text instead of any
            // customer data.
            if (OrtElz.isSlujId(idMust))
                return Dil.klYazi.ToYazi(enYazilar.common_noOneCounteragent);

            // When the current terminal's sluj_isYasak check is true for this customer, only the
            // name from _iSlujAdi_IzinBazli plus the separator is returned. The phone, mobile and
            // address are never read or added in that case.
            if (OrtElz.terminalCur.sluj_isYasak(idMust, neAraniyor.Musteri))
                return Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(idMust) + Dil.klYazi.Anx_SPC(OrtElz.NOKTA);

            SablonMustCekIcin cbns = Kesh.AyarBu.mustSablonCekIcin;
            // Kopyasi is used here, and the code below only reads from mst.
            Kontragent mst = Kesh.Get.Kopyasi<Kontragent>(idMust);
            // Every part except the address ends with Anx_SPC(OrtElz.NOKTA). Example: name "N"
            // with the phone switch on and Tel "5" gives "N", the separator, the colon-form phone
            // label, "5" and a second separator.
            string sifade2 = mst.I_sluj_Adi.SafeString() + Dil.klYazi.Anx_SPC(OrtElz.NOKTA);
            
            // The phone is added only if the switch is on and isNotBoshOrMinus accepts the stored
            // value, so switching this on never prints a blank field.
            if (cbns.isAktif_Tel && mst.Tel.isNotBoshOrMinus())
                sifade2 += Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Telefon) + mst.Tel.SafeString() + Dil.klYazi.Anx_SPC(OrtElz.NOKTA);
            if (cbns.isAktif_CepTel && mst.CepTel.isNotBoshOrMinus())
                sifade2 += Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_CepTel) + mst.CepTel.SafeString() + Dil.klYazi.Anx_SPC(OrtElz.NOKTA);
            // The address is looked up only when its switch is on, which avoids calling
            // sluj_fnVerAdresini otherwise. It is added without a trailing separator and is
            // checked only against OrtElz.BOSH, not against the minus test used for the phones.
            if (cbns.isAktif_Adres)
            {
                string adress = Isl_KAgent.sluj_fnVerAdresini(mst, true).SafeString();
                if (adress != OrtElz.BOSH)
                    sifade2 += Dil.klYazi.Anx_CLN(enYazilar.UI_Frm_Agent_Adres) + adress;
            }
            // The accumulated text passes through SafeString once more before it is returned.
            return sifade2.SafeString();
        }


         
    }
}
