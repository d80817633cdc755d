/*
 * Defines fixed string keys that callers attach as hints to invoice, transaction, single-document
 * and list requests and to product queries, plus a filter object for product-flow lookups. The
 * filter's FlowType holds the numeric value of an enWhichProductFlow member, and fnGetTypeFatura
 * turns that value into the matching invoice-type value.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Obnero;
using Is3;
using Obnero.Ortak;

namespace LorvoZo;

public static class Cmds
{
    /// <summary>
    /// Each property returns a constant key string, and the getter-only ones cannot be reassigned.
    /// </summary>
    public static class Hint
    {
        /// <summary>
        /// invoice continue
        /// </summary>
        public static string Invoice_ContinueOnSaleLessThanMinimumPrice { get; } = "invc_cont_onsale_lessthanminimumprice";
        public static string Invoice_ContinueOnCheaperSale { get; } = "invc_cont_onsale_cheaper";
        public static string Invoice_ContinueOnNegativeStock { get; } = "invc_cont_ngtv_stock";
        public static string Invoice_ContinueOnCustomerLimit { get; } = "invc_cont_cstmr_limit";
        public static string Invoice_ContinueOnOnlyCashCustomers { get; } = "invc_cont_oncash_customer";
        public static string Invoice_WasAutoPromo { get; } = "invc_was_autopromo";
        /// <summary>
        /// requests
        /// </summary>
        public static string Tx_CanWorkIndependentOfDateLimitation { get; } = "tx_regardless_date";
        public static string Tx_ForceMarkAsInvalid { get; } = "tx_forcibly_invalid";
        /// <summary>
        /// other
        /// </summary>
        public static string Other_doRefreshCacheBeforeAndAfter { get; set; } = "do_refresh_cache_before_and_after";
        public static string Other_doMarkAsInvalid { get; } = "do_mark_as_invalid";
        /// <summary>
        /// single doc II
        /// </summary>
        public static string singleDoc_zarfBy_fat_id { get; } = "get_zarf_by_fat_id";
        public static string singleDoc_zarfBy_kasa_id { get; } = "get_zarf_by_kasa_id";
        /// <summary>
        /// list of records
        /// </summary>
        public static string getList_productFlow { get; } = "getlist_product_flow";
        public static string getList_kayitliWakaForHistory { get; } = "getlist_kayitliwaka_for_history";
    }
    /// <summary>
    /// Keys for query options on products, kept apart from the request hints in Hint.
    /// </summary>
    public static class QryHint
    {
        public static class Product
        {
            public static string allow_negative_stock { get; } = "product_allow_negative_stock";
            public static string canbe_promo { get; } = "product_can_be_promo";
            public static string has_expirydate { get; } = "product_has_expiry_date";
            public static string canbe_sold_cheaper_than_purchase { get; } = "product_can_be_sold_cheaper_than_purchase";
            public static string onlycash_sale { get; } = "onlycash_sale";
        }
    }
}

public class clsWhichProductFlows
{
    /// <summary>
    /// Number of records to take, 10 unless the caller sets it.
    /// </summary>
    public int CountTake { get; set; } = 10;
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    /// <summary>
    /// Stored as the number YrdStrFormat.Degeri gives for the enum member, not as the enum itself,
    /// and fnGetTypeFatura compares against the same conversion.
    /// </summary>
    public long FlowType { get; set; } = Is3.YrdStrFormat.Degeri(enWhichProductFlow.Sale_Last);
    public List<string>? ids_customer { get; set; }
    public List<string>? ids_product { get; set; }

    public long fnGetTypeFatura()
    {
        // The three sale flow kinds all map to the CIKAN_SATILAN invoice type, and Purchase_Last
        // maps to GIREN_SATINALINAN.
        if (FlowType == YrdStrFormat.Degeri(enWhichProductFlow.Sale_MostCheap) || FlowType == YrdStrFormat.Degeri(enWhichProductFlow.Sale_MostExpensive) || FlowType == YrdStrFormat.Degeri(enWhichProductFlow.Sale_Last))
            return YrdStrFormat.Degeri(Is3.Tipler.enFatTipi.CIKAN_SATILAN);
        else if (FlowType == YrdStrFormat.Degeri(enWhichProductFlow.Purchase_Last))
            return YrdStrFormat.Degeri(Is3.Tipler.enFatTipi.GIREN_SATINALINAN);

        // Any other FlowType value, including one not produced from enWhichProductFlow, falls
        // through to OrtElz.LongNoId.
        return Obnero.Ortak.OrtElz.LongNoId;
    }
}
