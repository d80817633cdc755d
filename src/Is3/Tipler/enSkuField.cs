/*
 * Declares a long-backed enumeration of SKU field codes, grouped as 0–8, 11–15, 20–21 and 99.
 * Every value is explicit, so reordering members does not change any code.
 */
namespace Is3.Tipler
{
    public enum enSkuField : long
    {
        m00_specialCase_rowNumber = 0,
        m01_customOrderNumber = 1,
        m02_code = 2,
        m03_name = 3,
        m04_mainMeasure = 4,
        m05_priceBase_sale = 5,
        m06_price4th = 6,
        m07_priceBase_purchase = 7,
        m08_priceMinimum_sale = 8,

        m11_specialCode_1 = 11,
        m12_specialCode_2 = 12,
        m13_specialCode_3 = 13,
        m14_specialCode_4 = 14,        
        m15_specialCode_5 = 15,

        m20_barcode_single = 20,
        m21_barcode_all = 21,

        // diğer
        m99_staticField = 99,
    }
}
