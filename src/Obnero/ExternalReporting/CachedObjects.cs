/*
 * Defines sqlite-net row classes that flatten catalog records (product SKUs, SKU extenders,
 * counteragents) and transaction records (invoices, cash movements, product-flow lines) into
 * tables for external reporting. Each class has a parameterless constructor for sqlite-net and a
 * converting constructor that copies one domain object into columns. Ids pass through toHttpId,
 * text through Uzantilar_String.SafeString, and most amounts through Math.Abs. Every converting
 * constructor except the product-flow one starts with a Utils.fnCopyToBaseObject helper; the
 * product-flow constructor sets id, status, revision, editedon and id_editedby itself.
 */
using System;
using Obnero.Ortak;
using SQLite;

namespace Obnero.ExternalReporting
{
    /// <summary>
    /// Catalog row for one product SKU, stored in cached_product_sku and filled from a Urun by the
    /// converting constructor.
    /// </summary>
    [Table("cached_product_sku")]
    public class ProductSku : IBaseObj
    {
        /// <summary>
        /// auto_id is the local SQLite key and is assigned on insert. It has no meaning in the
        /// source system, so rows are matched to source records through id.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public long auto_id { get; set; }

        /// <summary>
        /// Holds the source id in toHttpId form. The index is not unique, so the table itself does
        /// not stop the same SKU from being inserted twice.
        /// </summary>
        [Indexed]
        public string id { get; set; }
        public string id_main_measure { get; set; }
        public string id_user_responsible { get; set; }
        public string id_price_currency { get; set; }
        public string id_parent_sku { get; set; }
        /// <summary>
        /// Derived, not copied: it is true only when id_parent_sku is not OrtElz.BOSH.
        /// </summary>
        public bool ISVIRTUAL { get; set; }
        public string skutype { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public decimal price_base_sale { get; set; }
        public decimal price_base_purchase { get; set; }
        public decimal price_minimum_sale { get; set; }
        public decimal price_4th { get; set; }
        public long custom_sort_order { get; set; }
        public decimal delivery_percentage { get; set; }
        public bool can_have_negative_remainder { get; set; }
        public bool can_be_promotional { get; set; }
        public bool has_expiry_date { get; set; }
        public bool can_be_sold_cheaper_than_purchase { get; set; }
        public decimal minimum_remainder { get; set; }
        public string location_in_warehouse { get; set; }
        public string special_code_1 { get; set; }
        public string special_code_2 { get; set; }
        public string special_code_3 { get; set; }
        public string special_code_4 { get; set; }
        public string special_code_5 { get; set; }
        public string barcode_first { get; set; }
        public decimal weight_grams_single_mainmeasure { get; set; }
        public decimal vat_percentage { get; set; }


        /// <summary>
        /// status, revision, editedon and id_editedby are bookkeeping columns carried by every row
        /// class in this file; status and id_editedby are indexed.
        /// </summary>
        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }
        [Indexed]
        public string id_editedby { get; set; }

        /// <summary>
        /// sqlite-net creates instances through this constructor when it reads rows back, so it
        /// must stay public and parameterless.
        /// </summary>
        public ProductSku()  // Parameterless constructor
        {
        }
        /// <summary>
        /// Converts a Urun into a row. Utils.fnCopyToBaseObject_Obj runs first, so any column it
        /// fills that is also assigned below ends up with the later value.
        /// </summary>
        public ProductSku(Is3.Islemler.Urun fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);
            this.skutype = Utils.SttsSkuType.toStrStatus(fromThis.gornusi);
            this.code = Uzantilar_String.SafeString(fromThis.KoduTxt);
            this.name = Uzantilar_String.SafeString(fromThis.Adi);
            // The CouchNoId check runs on the SafeString result, before toHttpId. A measure equal
            // to CouchNoId is replaced by OrtElz.IdSluj.Olcu, so a product with no measure of its
            // own still gets one.
            string idOlcuBirimi = Uzantilar_String.SafeString(fromThis.OlcuBirimi);
            if (idOlcuBirimi == OrtElz.CouchNoId) { idOlcuBirimi = OrtElz.IdSluj.Olcu; }
            this.id_main_measure = idOlcuBirimi.toHttpId();
            // Math.Abs keeps the stored amounts non-negative: a source price of -3.50 is written
            // as 3.50. The same holds for every Math.Abs call in this file, so these columns carry
            // magnitude only.
            this.price_base_sale = Math.Abs(fromThis.temelSatisFiyati);
            this.price_base_purchase = Math.Abs(fromThis.temelAlisFiyati);
            this.price_minimum_sale = Math.Abs(fromThis.minimumSatisFiyati);
            this.price_4th = Math.Abs(fromThis.price4th);
            // custom_sort_order is an integer, and Math.Abs on the minimum value of an integer
            // type throws OverflowException instead of returning a value.
            this.custom_sort_order = Math.Abs(fromThis.toparFakturaSiraNo);
            this.delivery_percentage = Math.Abs(fromThis.dostawkaProsent);
            this.can_have_negative_remainder = fromThis.isEksiyeGidebilir;
            this.can_be_promotional = fromThis.IsPromo;
            this.has_expiry_date = fromThis.isYaramlylykBar;
            this.can_be_sold_cheaper_than_purchase = fromThis.isGiristenUcuzSatilabilir;
            // This id has no fallback, unlike the measure and currency ids; it is converted
            // exactly as the source holds it.
            this.id_user_responsible = fromThis.hazirlansinBuTerminalTarafindan.toHttpId();
            this.minimum_remainder = Math.Abs(fromThis.Stokda_EnAz);
            this.location_in_warehouse = Uzantilar_String.SafeString(fromThis.DepodakiYeri);
            this.special_code_1 = Uzantilar_String.SafeString(fromThis.OzelKod1);
            this.special_code_2 = Uzantilar_String.SafeString(fromThis.OzelKod2);
            this.special_code_3 = Uzantilar_String.SafeString(fromThis.OzelKod3);
            this.special_code_4 = Uzantilar_String.SafeString(fromThis.OzelKod4);
            this.special_code_5 = Uzantilar_String.SafeString(fromThis.OzelKod5);
            this.barcode_first = Uzantilar_String.SafeString(fromThis.sluj_Barkod_Bir);
            this.weight_grams_single_mainmeasure = Math.Abs(fromThis.agramyGramda1esasyOlcegin);
            this.vat_percentage = Math.Abs(fromThis.kdv);

            // Uses the same fallback as the measure: a currency equal to CouchNoId becomes
            // OrtElz.IdSluj.Walyuta before conversion.
            string idPriceCurrency = Uzantilar_String.SafeString(fromThis.idFiyatWalyutasy);
            if (idPriceCurrency == OrtElz.CouchNoId)
            {
                idPriceCurrency = OrtElz.IdSluj.Walyuta;
            }
            this.id_price_currency = idPriceCurrency.toHttpId();

            this.id_parent_sku = fromThis.parentSku.toHttpId();
            // ISVIRTUAL starts false. A parent id that converts to OrtElz.BOSH leaves it false,
            // and any other parent id marks the SKU virtual.
            this.ISVIRTUAL = false;
            if (this.id_parent_sku != OrtElz.BOSH)
            {
                this.ISVIRTUAL = true;
            }
        }

    }


    
    /// <summary>
    /// Catalog row for one SKU extender. It links to a parent SKU and stores code and name
    /// suffixes, its own barcode, a sort order and four price deltas.
    /// </summary>
    [Table("cached_sku_extender")]
    public class ExtenderSku : IBaseObj
    {
        [PrimaryKey]
        [AutoIncrement]
        public long auto_id { get; set; }
        [Indexed]
        public string id { get; set; }
        /// <summary>
        /// The parent link is copied from parentSku through toHttpId. No virtual flag is derived
        /// from it here, unlike in ProductSku.
        /// </summary>
        public string id_parent_sku { get; set; }
        public string suffixfor_code { get; set; }
        public string suffixfor_name { get; set; }
        public string barcode { get; set; }
        public long custom_sort_order { get; set; }
        public decimal delta_price_base_sale { get; set; }
        public decimal delta_price_base_purchase { get; set; }
        public decimal delta_price_minimum_sale { get; set; }
        public decimal delta_price_4th { get; set; }


        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }
        [Indexed]
        public string id_editedby { get; set; }

        public ExtenderSku()  // Parameterless constructor
        {
        }
        /// <summary>
        /// Converts a SkuExtender. Utils.fnCopyToBaseObject_Obj runs first, then the parent link,
        /// sort order and text fields are set.
        /// </summary>
        public ExtenderSku(Is3.Islemler.SkuExtender fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);
            this.id_parent_sku = fromThis.parentSku.toHttpId();
            this.custom_sort_order = Math.Abs(fromThis.customSortOrder);
            this.suffixfor_code = Uzantilar_String.SafeString(fromThis.suffixfor_codetxt);
            this.suffixfor_name = Uzantilar_String.SafeString(fromThis.suffixfor_name);
            this.barcode = Uzantilar_String.SafeString(fromThis.barcode);

            // Each delta is the result of SkuExtender.fnGetPrice called with a base of 0 and one
            // direction/delta pair from the source; the four lines differ only in which pair they
            // pass. These values are stored as returned, without Math.Abs, so any sign fnGetPrice
            // gives is kept.
            this.delta_price_base_sale = Is3.Islemler.SkuExtender.fnGetPrice(0, fromThis.direction_baseSalePrice, fromThis.delta_baseSalePrice);
            this.delta_price_base_purchase = Is3.Islemler.SkuExtender.fnGetPrice(0, fromThis.direction_basePurchasePrice, fromThis.delta_basePurchasePrice);
            this.delta_price_minimum_sale = Is3.Islemler.SkuExtender.fnGetPrice(0, fromThis.direction_minimumSalePrice, fromThis.delta_minimumSalePrice);
            this.delta_price_4th = Is3.Islemler.SkuExtender.fnGetPrice(0, fromThis.direction_4thPrice, fromThis.delta_4thPrice);
        }

    }



    /// <summary>
    /// Catalog row for one counteragent. The table holds ordinary records, typed as employee or
    /// customer, and the main record identified by OrtElz.IdSluj.Kontragent.
    /// </summary>
    [Table("cached_counteragent")]
    public class Counteragent : IBaseObj
    {
        [PrimaryKey]
        [AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Set when the source Id equals OrtElz.IdSluj.Kontragent. That record's code, name, note
        /// and agent_type are then blanked.
        /// </summary>
        public bool ismain { get; set; }
        public string note { get; set; }
        /// <summary>
        /// Holds "employee" or "customer" for ordinary records, and OrtElz.BOSH for the main
        /// record.
        /// </summary>
        public string agent_type { get; set; }

        public bool does_affect_general_balance { get; set; }
        public decimal credit_limit { get; set; }
        public string address_region { get; set; }
        public string address_city { get; set; }
        public string address_village { get; set; }
        public string customer_class { get; set; }
        public string barcode_first { get; set; }
        public long custom_sort_order { get; set; }
        public string special_code_1 { get; set; }
        public string special_code_2 { get; set; }
        public string special_code_3 { get; set; }
        public string special_code_4 { get; set; }
        public string special_code_5 { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }
        [Indexed]
        public string id_editedby { get; set; }

        public Counteragent()  // Parameterless constructor
        {
        }
        /// <summary>
        /// Converts a Kontragent. For the main record, code, name, note and agent_type become
        /// OrtElz.BOSH whatever the source holds; every column from does_affect_general_balance
        /// onward is copied the same way for both kinds.
        /// </summary>
        public Counteragent(Is3.Islemler.Kontragent fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);
            this.ismain = (fromThis.Id == OrtElz.IdSluj.Kontragent);
            if (this.ismain)
            {
                this.code = OrtElz.BOSH;
                this.name = OrtElz.BOSH;
                this.note = OrtElz.BOSH;
                this.agent_type = OrtElz.BOSH;
            }
            else
            {
                this.code = Uzantilar_String.SafeString(fromThis.KoduTxt);
                this.name = Uzantilar_String.SafeString(fromThis.Adi);
                this.note = Uzantilar_String.SafeString(fromThis.Bellik);
                // isIsgar alone picks the type: true gives "employee", false gives "customer", and
                // no other text is produced.
                if (fromThis.isIsgar)
                {
                    this.agent_type = "employee";
                }
                else
                {
                    this.agent_type = "customer";
                }
            }

            this.does_affect_general_balance = fromThis.isGenelHesabiEtkiliyor;
            // A negative source limit such as -500 is stored as 500.
            this.credit_limit = Math.Abs(fromThis.KrediLimiti);
            this.address_region = Uzantilar_String.SafeString(fromThis.zenvelix_adres_welayat);
            this.address_city = Uzantilar_String.SafeString(fromThis.zenvelix_adres_shaher);
            this.address_village = Uzantilar_String.SafeString(fromThis.zenvelix_adres_oba);
            this.customer_class = Uzantilar_String.SafeString(fromThis.customer_class);
            // Only the first barcode of the list is kept (tryGetAt counts from one); if the list has
            // no such element the helper's result goes through SafeString.
            this.barcode_first = Uzantilar_String.SafeString(Uzantilar_String.tryGetAt(fromThis.lst_Barkodlar, 1));
            // Same Math.Abs overflow rule as the product sort order: the minimum value of an
            // integer type throws.
            this.custom_sort_order = Math.Abs(fromThis.toparFakturaSiraNo);
            this.special_code_1 = Uzantilar_String.SafeString(fromThis.OzelKod1);
            this.special_code_2 = Uzantilar_String.SafeString(fromThis.OzelKod2);
            this.special_code_3 = Uzantilar_String.SafeString(fromThis.OzelKod3);
            this.special_code_4 = Uzantilar_String.SafeString(fromThis.OzelKod4);
            this.special_code_5 = Uzantilar_String.SafeString(fromThis.OzelKod5);
        }
    }




    /// <summary>
    /// Transaction row for one invoice (Fatura), stored in transaction_invoice.
    /// </summary>
    [Table("transaction_invoice")]
    public class tx_invoice : IBaseObj
    {

        [PrimaryKey]
        [AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }



        [Indexed]
        public string id_parent_envelope { get; set; }
        /// <summary>
        /// Copied unchanged from Tipi, unlike the amounts, which go through Math.Abs.
        /// </summary>
        [Indexed]
        public long id_typeof_tx { get; set; }
        [Indexed]
        public long id_typeof_payment { get; set; }
        public string id_byuser { get; set; }
        public string id_markasinvalid_byuser { get; set; }

        [Indexed]
        public string id_warehouse_1 { get; set; }
        [Indexed]
        public string id_warehouse_2 { get; set; }
        [Indexed]
        public string id_warehouse_promo { get; set; }

        [Indexed]
        public string id_book { get; set; }

        [Indexed]
        public string id_customer_1 { get; set; }

        [Indexed]
        public string id_customer_2 { get; set; }
        public string id_currency_main { get; set; }
        public DateTime tx_date { get; set; }
        public DateTime markasinvalid_date { get; set; }

        public string markasinvalid_note { get; set; }
        public long auto_print_count { get; set; }

        public string sub_type { get; set; }
        public string special_code { get; set; }
        /// <summary>
        /// The only nullable date in this row; it is assigned straight from
        /// lastDateToCloseThisTransaction.
        /// </summary>
        public DateTime? last_date_to_close_by { get; set; }
        public string tag1 { get; set; }

        public string tag2 { get; set; }
        public string tag3 { get; set; }

        public string tag4 { get; set; }
        public string tag5 { get; set; }
        public string code { get; set; }
        public decimal total_money { get; set; }
        public decimal total_money_before_discount { get; set; }
        public string note { get; set; }
        public decimal vat_percentage { get; set; }
        public bool is_group_part { get; set; }
        public decimal money_received { get; set; }
        public decimal conversion_rate { get; set; }
        public decimal totalweight_ingrams { get; set; }
        public DateTime effective_date { get; set; }


        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public tx_invoice()  // Parameterless constructor
        {
        }
        /// <summary>
        /// Converts a Fatura. It starts with Utils.fnCopyToBaseObject_Tx rather than the _Obj
        /// helper the catalog rows use, then sets the invoice columns.
        /// </summary>
        public tx_invoice(Is3.Islemler.Fatura fromThis)
        {
            Utils.fnCopyToBaseObject_Tx(fromThis, this);


            // tx_date and effective_date are read from separate source fields (Tarihi and
            // sluj_effectiveDate), so they can hold different values.
            this.tx_date = fromThis.Tarihi;
            this.id_parent_envelope = fromThis.sluj_babaZarfId.toHttpId();

            this.id_byuser = fromThis.hangiTerminaldenYapildi.toHttpId();
            // The markasinvalid columns are copied from the yln fields whatever status holds;
            // nothing here checks whether the invoice was actually marked invalid.
            this.markasinvalid_date = fromThis.ylnTarihi;
            this.markasinvalid_note = Uzantilar_String.SafeString(fromThis.ylnBellik);
            this.id_markasinvalid_byuser = fromThis.yln_terminal.toHttpId();
            this.auto_print_count = fromThis.autoChekPrintSayisi;
            this.sub_type = Uzantilar_String.SafeString(fromThis.subType);
            this.special_code = Uzantilar_String.SafeString(fromThis.specialCode);
            this.last_date_to_close_by = fromThis.lastDateToCloseThisTransaction;
            this.effective_date = fromThis.sluj_effectiveDate;

            this.tag1 = Uzantilar_String.SafeString(fromThis.Tag1);
            this.tag2 = Uzantilar_String.SafeString(fromThis.Tag2);
            this.tag3 = Uzantilar_String.SafeString(fromThis.Tag3);
            this.tag4 = Uzantilar_String.SafeString(fromThis.Tag4);
            this.tag5 = Uzantilar_String.SafeString(fromThis.Tag5);
            this.code = Uzantilar_String.SafeString(fromThis.KoduTxt);
            this.id_warehouse_1 = fromThis.id_depo1.toHttpId();
            this.id_warehouse_2 = fromThis.id_depo2.toHttpId();
            this.id_warehouse_promo = fromThis.id_depoPromo.toHttpId();
            this.id_book = fromThis.id_defter.toHttpId();
            this.id_customer_1 = fromThis.id_must1.toHttpId();
            this.id_customer_2 = fromThis.id_must2.toHttpId();
            // The main currency is always OrtElz.IdSluj.Walyuta, never a value from the invoice.
            // The invoice's own rate goes to conversion_rate.
            this.id_currency_main = OrtElz.IdSluj.Walyuta.toHttpId();
            this.id_typeof_tx = fromThis.Tipi;
            this.id_typeof_payment = fromThis.odemeTipi;
            // The totals, received money, VAT, rate and weight are all stored as absolute values.
            this.total_money = Math.Abs(fromThis.ToplamPara);
            this.total_money_before_discount = Math.Abs(fromThis.ToplamPara_Iskosuz);
            this.note = Uzantilar_String.SafeString(fromThis.Bellik);
            this.vat_percentage = Math.Abs(fromThis.dowletTutumy);
            this.is_group_part = fromThis.isGrupParcasi;
            this.money_received = Math.Abs(fromThis.sluj_AlinanPara);
            this.conversion_rate = Math.Abs(fromThis.conversionRateWalyuta);
            this.totalweight_ingrams = Math.Abs(fromThis.totalWeightInGrams);

        }


    }




    /// <summary>
    /// Transaction row for one cash movement (KassaHerekedi), optionally linked to the invoice it
    /// pays.
    /// </summary>
    [Table("transaction_cashtx")]
    public class tx_cash : IBaseObj
    {
        [PrimaryKey]
        [AutoIncrement]
        public long auto_id { get; set; }


        [Indexed]
        public string id { get; set; }



        [Indexed]
        public string id_parent_envelope { get; set; }
        /// <summary>
        /// Filled only when the movement is a full or partial invoice payment; otherwise it stays
        /// OrtElz.BOSH, and so does code_parent_invoice.
        /// </summary>
        [Indexed]
        public string id_parent_invoice { get; set; }
        public string id_byuser { get; set; }
        public string id_markasinvalid_byuser { get; set; }

        [Indexed]
        public string id_customer_1 { get; set; }

        [Indexed]
        public string id_customer_2 { get; set; }

        [Indexed]
        public string id_book_1 { get; set; }

        [Indexed]
        public string id_book_2 { get; set; }

        [Indexed]
        public long id_typeof_tx { get; set; }

        public DateTime tx_date { get; set; }
        public DateTime markasinvalid_date { get; set; }

        public string markasinvalid_note { get; set; }


        /// <summary>
        /// Filled from the source's zalsafenTag field.
        /// </summary>
        public string invoice_special_code { get; set; }
        public long auto_print_count { get; set; }

        public string sub_type { get; set; }
        public string tag1 { get; set; }

        public string tag2 { get; set; }
        public string tag3 { get; set; }

        public string tag4 { get; set; }
        public string tag5 { get; set; }
        public decimal amount { get; set; }
        public decimal amount_operational_expense { get; set; }
        public decimal amount_received_by_book2 { get; set; }
        public decimal conversion_rate { get; set; }
        public bool is_operational_expense { get; set; }
        public string special_code1 { get; set; }
        public string special_code2 { get; set; }
        public string special_code3 { get; set; }
        public string special_code4 { get; set; }
        public string special_code5 { get; set; }
        public bool is_full_or_partial_payment { get; set; }
        public string note { get; set; }
        public string code_parent_invoice { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public tx_cash()  // Parameterless constructor
        {
        }
        /// <summary>
        /// Converts a KassaHerekedi. Like the invoice constructor, it calls
        /// Utils.fnCopyToBaseObject_Tx first and then sets its own columns.
        /// </summary>
        public tx_cash(Is3.Islemler.KassaHerekedi fromThis)
        {
            Utils.fnCopyToBaseObject_Tx(fromThis, this);

            this.tx_date = fromThis.Tarihi;
            this.id_parent_envelope = fromThis.sluj_babaZarfId.toHttpId();

            this.id_byuser = fromThis.hangiTerminaldenYapildi.toHttpId();
            this.markasinvalid_date = fromThis.ylnTarihi;
            this.markasinvalid_note = Uzantilar_String.SafeString(fromThis.ylnBellik);
            this.id_markasinvalid_byuser = fromThis.yln_terminal.toHttpId();
            this.invoice_special_code = Uzantilar_String.SafeString(fromThis.zalsafenTag);
            this.auto_print_count = fromThis.autoChekPrintSayisi;
            this.sub_type = Uzantilar_String.SafeString(fromThis.subType);
            this.tag1 = Uzantilar_String.SafeString(fromThis.Tag1);
            this.tag2 = Uzantilar_String.SafeString(fromThis.Tag2);
            this.tag3 = Uzantilar_String.SafeString(fromThis.Tag3);
            this.tag4 = Uzantilar_String.SafeString(fromThis.Tag4);
            this.tag5 = Uzantilar_String.SafeString(fromThis.Tag5);
            this.id_customer_1 = fromThis.id_must1.toHttpId();
            this.id_customer_2 = fromThis.id_must2.toHttpId();
            this.id_book_1 = fromThis.id_defter1.toHttpId();
            this.id_book_2 = fromThis.id_defter2.toHttpId();
            this.id_typeof_tx = fromThis.Tipi;
            // All four amount and rate columns are stored as absolute values.
            // amount_received_by_book2 is copied from its own source field, separately from
            // amount.
            this.amount = Math.Abs(fromThis.Miktari);
            this.amount_operational_expense = Math.Abs(fromThis.Miktari_OperasyonelGiderin);
            this.amount_received_by_book2 = Math.Abs(fromThis.Miktar_VaranHesabA);
            this.conversion_rate = Math.Abs(fromThis.Conversion_Rate);
            this.note = Uzantilar_String.SafeString(fromThis.Bellik);
            this.is_operational_expense = fromThis.isOperasyonelGelirGider;
            this.special_code1 = Uzantilar_String.SafeString(fromThis.OzelKod1);
            this.special_code2 = Uzantilar_String.SafeString(fromThis.OzelKod2);
            this.special_code3 = Uzantilar_String.SafeString(fromThis.OzelKod3);
            this.special_code4 = Uzantilar_String.SafeString(fromThis.OzelKod4);
            this.special_code5 = Uzantilar_String.SafeString(fromThis.OzelKod5);
            this.is_full_or_partial_payment = fromThis.sluj_isNakitYaParcaOdeme; 

            // Both parent-invoice columns are first reset to OrtElz.BOSH and replaced only when
            // sluj_isNakitYaParcaOdeme is true. A false flag leaves them blank even if the source
            // carries an invoice id.
            this.id_parent_invoice = OrtElz.BOSH;
            this.code_parent_invoice = OrtElz.BOSH;
            if (fromThis.sluj_isNakitYaParcaOdeme)
            {
                this.id_parent_invoice = fromThis.sluj_IdHangiFaturayaAit.toHttpId();
                this.code_parent_invoice = Uzantilar_String.SafeString(fromThis.sluj_AitOlduguFaturaKoduTxt);
            }

        }


    }



    /// <summary>
    /// Row for one product line of an invoice, filled from a vwHarytHereketi and stored in
    /// transaction_flowofproducts.
    /// </summary>
    [Table("transaction_flowofproducts")]
    public class tx_product_flow : IBaseObj
    {

        [PrimaryKey]
        [AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }

        [Indexed]
        public string id_parent_envelope { get; set; }

        [Indexed]
        public string id_parent_invoice { get; set; }
        public string id_currency_main { get; set; }


        [Indexed]
        public long id_typeof_invoice { get; set; }


        public long id_typeof_paymentofinvoice { get; set; }
        public string id_warehouse_1 { get; set; }
        public string id_warehouse_2 { get; set; }
        public string id_customer_1 { get; set; }
        public string id_customer_2 { get; set; }
        public string id_book { get; set; }

        [Indexed]
        public string id_sku_product { get; set; }

        /// <summary>
        /// Holds the product's parent SKU, or the product itself when it has none. A variant and
        /// its parent therefore share one value here, so grouping on this column puts them
        /// together.
        /// </summary>
        [Indexed]
        public string id_sku_parent { get; set; }
        public string id_additional_measure { get; set; }

        public string invoice_code { get; set; }
        public string invoice_note { get; set; }

        [Indexed]
        public DateTime invoice_date { get; set; }


        public decimal qty_inmainmeasure { get; set; }

        public decimal qty_inadditionalmeasure { get; set; }

        public decimal pricesingle_ofmainmeasure { get; set; }

        [Indexed]
        public string note { get; set; }

        public DateTime expiry_date { get; set; }

        public decimal price_total { get; set; }

        public decimal additionalmeasure_ratioto_mainmeasure { get; set; }

        public bool is_promotional { get; set; }

        /// <summary>
        /// Copied from the source's kart_urun_* prices, stored as absolute values.
        /// </summary>
        public decimal atmoment_skucard_price_mainsale { get; set; }
        public decimal atmoment_skucard_price_mainpurchase { get; set; }
        public decimal atmoment_skucard_price_minimumsale { get; set; }
        public decimal atmoment_skucard_price_4th { get; set; }
        public decimal original_conversion_rate { get; set; }
        public decimal original_price_total { get; set; }
        public decimal original_pricesingle_ofmainmeasure { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public tx_product_flow()  // Parameterless constructor
        {
        }
        /// <summary>
        /// Converts a vwHarytHereketi. It calls no fnCopyToBaseObject helper, so the bookkeeping
        /// columns are set by hand in the first lines.
        /// </summary>
        public tx_product_flow(Is3.Islemler.vwHarytHereketi fromThis)
        {
            this.id = fromThis.MalAkisiId.toHttpId();
            // status comes from the isYanlis flag through Utils.SttsTx.toStrStatus; revision is
            // always OrtElz.BOSH for these rows.
            this.status = Utils.SttsTx.toStrStatus(fromThis.isYanlis);
            this.revision = OrtElz.BOSH;
            this.id_editedby = fromThis.TerminalId.toHttpId();
            // A line whose terminal id converts to OrtElz.BOSH is attributed to
            // OrtElz.IdSluj.Terminal instead.
            if (this.id_editedby == OrtElz.BOSH)
            {
                this.id_editedby = OrtElz.IdSluj.Terminal.toHttpId();
            }
            // editedon is the fixed value OrtElz.yaramlylykTarihYok, not a time taken from the
            // source.
            this.editedon = OrtElz.yaramlylykTarihYok;

            this.id_parent_envelope = fromThis.sluj_ZarfId.toHttpId();
            this.id_parent_invoice = fromThis.FaturaId.toHttpId();
            this.invoice_code = Uzantilar_String.SafeString(fromThis.FaturaKoduTxt);
            this.invoice_note = Uzantilar_String.SafeString(fromThis.FaturaBellik);
            this.invoice_date = fromThis.FaturaTarihi;
            this.id_typeof_invoice = fromThis.FaturaTipi;
            this.id_typeof_paymentofinvoice = fromThis.FaturaOdemeTipi;
            this.id_warehouse_1 = fromThis.depoDAN.toHttpId();
            this.id_warehouse_2 = fromThis.depoYA.toHttpId();
            this.id_customer_1 = fromThis.MustId.toHttpId();
            this.id_customer_2 = fromThis.id_must2.toHttpId();
            this.id_book = fromThis.hesapId.toHttpId();
            this.id_currency_main = OrtElz.IdSluj.Walyuta.toHttpId();
            this.id_sku_product = fromThis.UrunId.toHttpId();


            // Parent resolution starts from the product itself, then looks the product up in the
            // Kesh cache; if the product is found and its parentSku is a real id, that parent is
            // used. For example, variant V with parent P gives P, a standalone product S gives S,
            // and a product missing from the cache also gives its own id.
            this.id_sku_parent = this.id_sku_product;
            var sku = Is3.Islemler.Kesh.Get.Tek<Is3.Islemler.Urun>(fromThis.UrunId);
            if (sku != null && OrtElz.notNoId(sku.parentSku))
            {
                this.id_sku_parent = sku.parentSku.toHttpId();
            }
            // Final guard on the converted string: if it still counts as no id under isNoId, the
            // product's own id is used.
            if (OrtElz.isNoId(this.id_sku_parent))
            {
                this.id_sku_parent = this.id_sku_product;
            }

            
            // Quantities, prices and the measure ratio are stored as absolute values, so a line's
            // sign is not kept in these columns.
            this.qty_inmainmeasure = Math.Abs(fromThis.esasOlcu_SayisiToplam);
            this.qty_inadditionalmeasure = Math.Abs(fromThis.ekOlcu_Sayisi);
            this.price_total = Math.Abs(fromThis.Fiyat_Toplam);
            this.pricesingle_ofmainmeasure = Math.Abs(fromThis.esasOlcu_FiyatBiri);
            this.id_additional_measure = fromThis.ekOlcu_Id.toHttpId();
            this.additionalmeasure_ratioto_mainmeasure = Math.Abs(fromThis.ekOlcu_TemeleOrani);
            this.is_promotional = fromThis.IsPromo;
            this.note = Uzantilar_String.SafeString(fromThis.Bellik);
            this.expiry_date = fromThis.yaramlylykMohleti;
            this.atmoment_skucard_price_4th = Math.Abs(fromThis.kart_urun_4th_price);
            this.atmoment_skucard_price_mainpurchase = Math.Abs(fromThis.kart_urun_alish_fiyati);
            this.atmoment_skucard_price_mainsale = Math.Abs(fromThis.kart_urun_satish_fiyati);
            this.atmoment_skucard_price_minimumsale = Math.Abs(fromThis.kart_urun_minimum_satish_fiyati);
            // The orj_* values are stored next to price_total and pricesingle_ofmainmeasure, also
            // as absolute values, so both sets of figures are available to reports.
            this.original_conversion_rate = Math.Abs(fromThis.orj_conversion_rate);
            this.original_pricesingle_ofmainmeasure = Math.Abs(fromThis.orj_fyt_biri_anaolc);
            this.original_price_total = Math.Abs(fromThis.orj_fyt_toplam);
        }
    }

}
