/*
 * Plain data classes that hold rows read from reporting SQL views, plus one sync table mapped to
 * SQLite through sqlite-net attributes. The three transaction classes are invoices, cash
 * transactions and product flow. They carry a view-name template with a {0} placeholder, while the
 * three remainder classes carry a fixed view name. Each view class implements
 * ISanitizeDecimalsForParquet through fnSanitizeDecimals, which rounds its decimal properties in
 * place. Money, quantity, price and percentage values go to 4 places and conversion rates to 12.
 * Fill the properties first and call fnSanitizeDecimals afterwards, because it only rounds what is
 * already set.
 */
using System;
using SQLite;

namespace Obnero.ExternalReporting;

/// <summary>
/// The definition/structure of SQL view is provided while creating the database with the right script.
/// </summary>
public class vw_invoice : ISanitizeDecimalsForParquet
{
    /// <summary>
    /// Composite format string: formatting it with "abc" gives "vw_abc_tx_invoice", so there is one
    /// invoice view per substituted value. The remainder classes use a fixed VIEW_NAME instead.
    /// </summary>
    public static string TEMPLATEOF_VIEW_NAME { get; } = "vw_{0}_tx_invoice";

    /// <summary>
    /// Numeric row counter, separate from the string id further down.
    /// </summary>
    public long   auto_id { get; set; }
    
    public string envelope { get; set; }
    public string status   { get; set; }

    /// <summary>
    /// Non-nullable, so a missing date reads as DateTime.MinValue, not null; compare
    /// last_date_to_close_by, which is declared nullable.
    /// </summary>
    public DateTime transaction_date { get; set; }
    
    public string type         { get; set; }
    public string sub_type     { get; set; }
    public string payment_type { get; set; }
    
    public string code { get; set; }

    /// <summary>
    /// The three money values are in the currency below and are rounded to 4 places by
    /// fnSanitizeDecimals; for example 12.34567 becomes 12.3457.
    /// </summary>
    public decimal money_total { get; set; }
    public decimal money_received_at_salemoment { get; set; }
    public decimal money_total_before_discount { get; set; }
    public string currency { get; set; }

    public string warehouse_1    { get; set; }
    public string warehouse_2    { get; set; }
    public string warehouse_promo    { get; set; }

    public string book     { get; set; }
    public string customer_1 { get; set; }
    public string customer_2 { get; set; }
    public string special_code { get; set; }

    public string byuser { get; set; }
    public string markasinvalid_byuser { get; set; }

    /// <summary>
    /// One of the few nullable date and string members here; the other dates and strings are
    /// declared without '?'.
    /// </summary>
    public DateTime? last_date_to_close_by { get; set; }
    public string? note { get; set; }
    public DateTime markasinvalid_date { get; set; }
    public string? markasinvalid_note { get; set; }

    public string editedby { get; set; }
    public decimal totalweight_ingrams { get; set; }
    public decimal vat_percentage { get; set; }
    
    public bool is_group_part { get; set; }
    
    public DateTime effective_date { get; set; }

    /// <summary>
    /// The original_ amounts are kept beside the converted ones, in original_currency, together
    /// with the rate used; that rate is rounded to 12 places, not 4.
    /// </summary>
    public decimal original_money_total { get; set; }
    public decimal original_money_received_at_salemoment { get; set; }
    public decimal original_money_total_before_discount { get; set; }
    public decimal original_conversion_rate { get; set; }
    public string  original_currency { get; set; }

    /// <summary>
    /// String identifier of the invoice; id_parent_envelope links it to its envelope.
    /// </summary>
    public string id { get; set; }
    public string id_parent_envelope { get; set; }
    
    /// <summary>
    /// The type and payment type are stored as long codes here, while type and payment_type above
    /// hold their text form.
    /// </summary>
    public long id_typeof_tx { get; set; }
    public long id_typeof_payment { get; set; }
    
    public string id_byuser { get; set; }
    public string id_markasinvalid_byuser { get; set; }

    public string id_warehouse_1 { get; set; }
    public string id_warehouse_2 { get; set; }
    public string id_warehouse_promo { get; set; }
    
    public string id_book { get; set; }
    
    public string id_customer_1 { get; set; }
    public string id_customer_2 { get; set; }

    /// <summary>
    /// Count kept as a long; the tag1 to tag5 slots are nullable and may all be empty.
    /// </summary>
    public long auto_print_count { get; set; }
    public string?  tag1 { get; set; }
    public string?  tag2 { get; set; }
    public string?  tag3 { get; set; }
    public string?  tag4 { get; set; }
    public string?  tag5 { get; set; }
    
    /// <summary>
    /// Kept as a string; it is compared as text, not parsed.
    /// </summary>
    public string revision { get; set; }
    public DateTime editedon { get; set; }
    public string id_editedby { get; set; }
    
    
    /// <summary>
    /// From here down the class carries display name, code and group for the user, warehouse, book
    /// and customer ids listed above, so a report needs no further lookups.
    /// </summary>
    public string byuser_name { get; set; }
    public string byuser_code { get; set; }
    public string invalidbyuser_name { get; set; }
    public string invalidbyuser_code { get; set; }

    public string   warehouse_1_name { get; set; }
    public string   warehouse_1_code { get; set; }
    public string   warehouse_1_group { get; set; }
    
    public string   warehouse_2_name { get; set; }
    public string   warehouse_2_code { get; set; }
    public string   warehouse_2_group { get; set; }
    
    public string   warehouse_promo_name { get; set; }
    public string   warehouse_promo_code { get; set; }
    public string   warehouse_promo_group { get; set; }
    
    public string book_name { get; set; }
    public string book_code { get; set; }
    public string book_group { get; set; }
    
    public string customer_1_name { get; set; }
    public string customer_1_code { get; set; }
    public string customer_2_name { get; set; }
    public string customer_2_code { get; set; }
    
    /// <summary>
    /// Rounds each decimal property in place. Math.Round on decimal uses round-half-to-even, so
    /// 1.00005 becomes 1.0000 and 1.00015 becomes 1.0002. Calling it twice changes nothing more.
    /// </summary>
    public void fnSanitizeDecimals()
    {
        money_total = Math.Round(money_total,4);
        money_received_at_salemoment = Math.Round(money_received_at_salemoment,4);
        money_total_before_discount = Math.Round(money_total_before_discount,4);
        
        original_money_total = Math.Round(original_money_total,4);
        original_money_received_at_salemoment = Math.Round(original_money_received_at_salemoment,4);
        original_money_total_before_discount = Math.Round(original_money_total_before_discount,4);
        // The rate multiplies amounts, so it keeps 12 places: 0.0123456789012345 becomes
        // 0.012345678901.
        original_conversion_rate = Math.Round(original_conversion_rate,12);
        
        // Weight and VAT percentage get the same 4-place rounding as money.
        totalweight_ingrams = Math.Round(totalweight_ingrams,4);
        vat_percentage = Math.Round(vat_percentage,4);
    }
}

/// <summary>
/// Same layout as vw_invoice, but for cash transactions, which move money between two books and two
/// customers, each side with its own currency.
/// </summary>
public class vw_cashtx : ISanitizeDecimalsForParquet
{
    public static string TEMPLATEOF_VIEW_NAME { get; } = "vw_{0}_tx_cashtx";
    
    public long auto_id { get; set; }
    
    public string envelope { get; set; }
    public string status { get; set; }

    public DateTime transaction_date { get; set; }

    public string type { get; set; }
    public string sub_type { get; set; }
    /// <summary>
    /// Both invoice references are nullable, because a cash transaction need not belong to an
    /// invoice.
    /// </summary>
    public string? invoice_special_code { get; set; }
    public string? code_parent_invoice { get; set; }

    /// <summary>
    /// amount, amount_operational_expense and amount_received_by_book2 are rounded to 4 places;
    /// conversion_rate is rounded to 12.
    /// </summary>
    public decimal amount { get; set; }
    public decimal amount_operational_expense { get; set; }
    public decimal amount_received_by_book2 { get; set; }
    /// <summary>
    /// Rate between currency_1 and currency_2; it keeps more precision than the amounts.
    /// </summary>
    public decimal conversion_rate { get; set; }

    public string book_1 { get; set; }
    public string book_2 { get; set; }
    
    public string currency_1 { get; set; }
    public string currency_2 { get; set; }
    
    public string customer_1 { get; set; }
    public string customer_2 { get; set; }

    /// <summary>
    /// Flags whether amount_operational_expense applies to this row.
    /// </summary>
    public bool is_operational_expense { get; set; }
    
    /// <summary>
    /// Applicable when invoice is with debt/cash payment type.
    /// For these special cashtx transactions the value "true"  means that current cash received will pay the invoice partially or totally OR
    /// for these special cashtx transactions the value "false" means that the cash received is only an amount to be stored in conj/ to the invoice but it doesn't close the invoice.
    /// </summary>
    public bool is_full_or_partial_payment { get; set; }
    
    public string? note { get; set; }

    public string id { get; set; }
    
    public string? id_parent_envelope { get; set; }
    
    public string? id_parent_invoice { get; set; }
    
    public string?  id_byuser { get; set; }

    public string?  id_markasinvalid_byuser { get; set; }

    /// <summary>
    /// Non-nullable, unlike markasinvalid_note, so a row never marked invalid still holds a date
    /// value, DateTime.MinValue by default.
    /// </summary>
    public DateTime markasinvalid_date { get; set; }

    public string? markasinvalid_note { get; set; }
    
    public string  id_customer_1 { get; set; }
    public string  id_customer_2 { get; set; }
    
    public string id_book_1 { get; set; }
    public string id_book_2 { get; set; }

    public long id_typeof_tx { get; set; }

    public long auto_print_count          { get; set; }
    public string? tag1                   { get; set; }
    public string? tag2                   { get; set; }
    public string? tag3                   { get; set; }
    public string? tag4                   { get; set; }
    public string? tag5                   { get; set; }
    /// <summary>
    /// Five nullable special codes in addition to the five tags; nothing in this class fills or
    /// checks them.
    /// </summary>
    public string? special_code1          { get; set; }
    public string? special_code2          { get; set; }
    public string? special_code3          { get; set; }
    public string? special_code4          { get; set; }
    public string? special_code5          { get; set; }
    
    public string revision { get; set; }
    
    public DateTime editedon { get; set; }
    public string id_editedby { get; set; }
    
    /// <summary>
    /// Denormalized names, codes and groups for both books, both customers and the users, carried
    /// so reports avoid joins.
    /// </summary>
    public string book_1_name { get; set; }
    public string book_1_code { get; set; }
    public string book_1_group { get; set; }
    
    public string book_2_name { get; set; }
    public string book_2_code { get; set; }
    public string book_2_group { get; set; }
    
    public string customer_1_name { get; set; }
    public string customer_1_code { get; set; }
    
    public string customer_2_name { get; set; }
    public string customer_2_code { get; set; }
    
    public string byuser_name { get; set; }
    public string byuser_code { get; set; }
    public string invalidbyuser_name { get; set; }
    public string invalidbyuser_code { get; set; }

    /// <summary>
    /// Rounds the four cash decimals in place; round-half-to-even applies, so 2.00005 becomes
    /// 2.0000.
    /// </summary>
    public void fnSanitizeDecimals()
    {
        amount = Math.Round(amount, 4);
        amount_operational_expense = Math.Round(amount_operational_expense, 4);
        amount_received_by_book2=Math.Round(amount_received_by_book2, 4);
        conversion_rate = Math.Round(conversion_rate, 12);
    }
}

/// <summary>
/// One row per product line: invoice fields such as invoice_type, invoice_code and invoice_note
/// repeat on every line of the same invoice.
/// </summary>
public class vw_productflow : ISanitizeDecimalsForParquet
{
    public static string TEMPLATEOF_VIEW_NAME { get; } = "vw_{0}_tx_flowofproducts";
    
    public long auto_id { get; set; }
    
    public string envelope { get; set; }
    public string status { get; set; }
    public string invoice_type { get; set; }
    public string payment_type { get; set; }

    public string invoice_code { get; set; }
    
    public string invoice_note { get; set; }

    public DateTime transaction_date { get; set; }

    public string sku_product { get; set; }

    public string book { get; set; }

    public string warehouse_1 { get; set; }

    public string warehouse_2 { get; set; }

    public string customer_1 { get; set; }

    public string customer_2 { get; set; }

    public string measure_main { get; set; }

    public string measure_additional { get; set; }

    /// <summary>
    /// Quantities in the main and additional measure are stored separately and both are rounded to
    /// 4 places.
    /// </summary>
    public decimal qty_inmainmeasure { get; set; }

    public decimal qty_inadditionalmeasure { get; set; }

    public decimal pricesingle_ofmainmeasure { get; set; }

    /// <summary>
    /// price_total and pricesingle_ofmainmeasure are stored as given; this class does not compute
    /// one from the other.
    /// </summary>
    public decimal price_total { get; set; }

    public string currency { get; set; }

    public string? item_note { get; set; }
    
    /// <summary>
    /// Non-nullable, so lines without an expiry date still hold a date value.
    /// </summary>
    public DateTime expiry_date { get; set; }

    public decimal additionalmeasure_ratioto_mainmeasure { get; set; }

    public bool is_promotional { get; set; }

    
    /// <summary>
    /// Nullable, together with id_sku_parent, for lines whose product has no parent sku.
    /// </summary>
    public string? parent_sku { get; set; }


    /// <summary>
    /// The four atmoment_skucard_ prices are stored beside the line price and rounded to 4 places
    /// like it.
    /// </summary>
    public decimal atmoment_skucard_price_mainsale { get; set; }

    public decimal atmoment_skucard_price_mainpurchase { get; set; }

    public decimal atmoment_skucard_price_minimumsale { get; set; }

    public decimal atmoment_skucard_price_4th { get; set; }

    /// <summary>
    /// Rounded to 12 places; original_price_total and original_pricesingle_ofmainmeasure keep 4.
    /// </summary>
    public decimal original_conversion_rate { get; set; }

    public decimal original_price_total { get; set; }

    public decimal original_pricesingle_ofmainmeasure { get; set; }

    public string id { get; set; }

    public string id_parent_invoice { get; set; }
    
    /// <summary>
    /// Unlike vw_invoice, which stores these type ids as long, here they are strings.
    /// </summary>
    public string id_typeof_invoice { get; set; }
    public string id_typeof_paymentofinvoice { get; set; }

    public string id_warehouse_1 { get; set; }

    public string id_warehouse_2     { get; set; }

    public string id_customer_1     { get; set; }

    public string id_customer_2     { get; set; }

    public string  id_book {get;set;}

    public string id_sku_product { get; set; }

    public string? id_sku_parent { get; set; }

    public string? id_additional_measure { get; set; }

    public string revision { get; set; }
    public DateTime editedon { get; set; }
    public string id_editedby { get; set; }

    public string warehouse_1_name { get; set; }

    public string warehouse_1_code { get; set; }

    public string warehouse_1_group { get; set; }

    public string warehouse_2_name     { get; set; }

    public string warehouse_2_code     { get; set; }

    public string warehouse_2_group     { get; set; }

    
    /// <summary>
    /// The book fields include book_currency, which vw_invoice does not carry.
    /// </summary>
    public string book_name {get;set;}
    public string book_code {get;set;}
    public string book_group {get;set;}
    public string book_currency {get;set;}
    
    public string customer_1_name     { get; set; }

    public string customer_1_code     { get; set; }

    public string customer_2_name     { get; set; }

    public string customer_2_code     { get; set; }

    public string product_name { get; set; }

    public string product_code { get; set; }

    public string mainmeasure_name { get; set; }

    public string mainmeasure_code { get; set; }

    /// <summary>
    /// Nullable, because a product may have no auxiliary measure.
    /// </summary>
    public string? auxmeasure_name { get; set; }

    public string? auxmeasure_code { get; set; }

    public string editedby_name { get; set; }

    public string editedby_code { get; set; }

    /// <summary>
    /// Rounds all twelve decimals in place; only original_conversion_rate keeps 12 places, and all
    /// the others keep 4.
    /// </summary>
    public void fnSanitizeDecimals()
    {
        qty_inmainmeasure = Math.Round(qty_inmainmeasure, 4);
        qty_inadditionalmeasure = Math.Round(qty_inadditionalmeasure, 4);
        pricesingle_ofmainmeasure = Math.Round(pricesingle_ofmainmeasure, 4);
        price_total = Math.Round(price_total, 4);
        additionalmeasure_ratioto_mainmeasure = Math.Round(additionalmeasure_ratioto_mainmeasure, 4);
        atmoment_skucard_price_mainsale = Math.Round(atmoment_skucard_price_mainsale, 4);
        atmoment_skucard_price_mainpurchase = Math.Round(atmoment_skucard_price_mainpurchase, 4);
        atmoment_skucard_price_minimumsale = Math.Round(atmoment_skucard_price_minimumsale, 4);
        atmoment_skucard_price_4th = Math.Round(atmoment_skucard_price_4th, 4);
        original_conversion_rate = Math.Round(original_conversion_rate, 12);
        original_price_total = Math.Round(original_price_total, 4);
        original_pricesingle_ofmainmeasure = Math.Round(original_pricesingle_ofmainmeasure,4);
    }
}



/// <summary>
/// Remainder per customer and book, in the row's currency.
/// </summary>
public class RemainderCustomer : ISanitizeDecimalsForParquet
{
    /// <summary>
    /// Fixed name with no placeholder, unlike TEMPLATEOF_VIEW_NAME on the transaction classes.
    /// </summary>
    public static string VIEW_NAME { get; } = "vw_remainder_customer";

    public string  id_customer { get; set; }
    public string  customer { get; set; }
    public string  id_book { get; set; }
    public string  book { get; set; }
    public decimal remainder { get; set; }
    public string  currency { get; set; }

    public void fnSanitizeDecimals()
    {
        // Same 4-place, round-half-to-even rounding as the transaction views: 5.12345 becomes
        // 5.1234.
        remainder = Math.Round(remainder, 4);
    }
}


/// <summary>
/// Remainder per book only, with its currency.
/// </summary>
public class RemainderBook : ISanitizeDecimalsForParquet
{
    public static string VIEW_NAME { get; } = "vw_remainder_book";

    public string id_book { get; set; }
    public string book { get; set; }
    public decimal remainder { get; set; }
    public string currency { get; set; }

    public void fnSanitizeDecimals()
    {
        remainder = Math.Round(remainder, 4);
    }
}


/// <summary>
/// Remainder per sku and warehouse. It has no currency field, and mainmeasure_name, which may be
/// null, names its measure.
/// </summary>
public class RemainderSku : ISanitizeDecimalsForParquet
{
    public static string VIEW_NAME { get; } = "vw_remainder_sku_product";

    public string   id_sku { get; set; }
    public string   sku_product { get; set; }
    
    
    public string   id_warehouse { get; set; }
    public string   warehouse { get; set; }
    
    
    public decimal  remainder { get; set; }
    public string?  mainmeasure_name {get;set;}

    public void fnSanitizeDecimals()
    {
        remainder = Math.Round(remainder, 4);
    }
}

/// <summary>
/// Helper-Table. It wont be needed after initial syncronization of a datasource(srv). It can be dropped after that.
/// The view "vw_tx_invoice", "vw_tx_cashtx", "dbo_tx_flowofproducts" depends on this helper table.
/// </summary>
[Table("srv_tbl_sync")]
public class SyncObj
{
    /// <summary>
    /// // referance of the cache database where sync.data is stored
    /// </summary>
    public long cachedb_auto_id { get; set; }
    /// <summary>
    /// Starts at 0 for a newly built object until it is set.
    /// </summary>
    public long api_export_version { get; set; } = 0; //references the constant in ExportCachedb_ServiceApiVer
    /// <summary>
    /// It is appraoch value, its NOT a GUID.
    /// Instead it is created based on the unique field(s) of the related entity[InvoiceEnvolope, CashTxEnvelope,SKUProduct etc ]
    /// </summary>
    [PrimaryKey]public string id { get; set; } = "";
    /// <summary>
    /// It is appraoch value, its NOT a GUID.
    /// Instead it is created based on the unique field(s) of the related entity[Terminal, WHCode etc ]
    /// </summary>
    public string localuniqueid { get; set; } = "";
    /// <summary>
    /// Defaults to an empty string, like id and localuniqueid, so new objects never carry null in
    /// these columns.
    /// </summary>
    public string cachedb_real_id { get; set; } = "";

    /// <summary>
    /// Static, so sqlite-net maps it to no column of srv_tbl_sync; it is a shared constant read
    /// through the type.
    /// </summary>
    public static string RefId { get; } = "PassPort";
}
