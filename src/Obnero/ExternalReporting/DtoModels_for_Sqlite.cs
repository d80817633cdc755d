using System;
using Is3;
using Is3.Desc;
using Obnero.Ortak;
using SQLite;

namespace Obnero.ExternalReporting;

/// <summary>
/// Description of the type of an invoice.
/// </summary>
[Table("description_typeof_invoice")]
public class desc_type_invoice
{
    /// <summary>
    /// Auto increment sequence field. MUST NOT be used as the primary key externally. It SHALL BE used as "ORDER BY" field
    /// </summary>
    [PrimaryKey, AutoIncrement] public long auto_id { get; set; }
    
    /// <summary>
    /// String field that identifies the language. Can only be 2 characters long. Is not primary key here.
    /// </summary>
    [Indexed] public string LANGUAGE { get; set; }

    /// <summary>
    /// Fixed integer value of the invoice type. The recieving language can not change the meaning of it.
    /// As usual with bellaRa models this values can be changed overtime and if there is no current column 
    /// for the new value the value is added to this DTO so that no breaking change can occur while exporting.
    /// </summary>
    [Indexed] public long TYPE_VALUE { get; set; }

    /// <summary>
    /// Human readable informative text. Language dependent.
    /// </summary>
    public string TYPE_NAME{ get; set; }
    
    /// <summary>
    /// A checked and tested informative text explaining the type of invoice. Language dependent.
    /// </summary>
    public string? DESCRIPTION { get; set; }

    /// <summary>
    /// How the invoices change the book when they are saved in the item code "VALIDATED"
    /// </summary>
    public string? effect_on_book_1 { get; set; }
    /// <summary>
    /// How the invoices change the customer when they are saved in the item code "VALIDATED"
    /// </summary>
    public string? effect_on_customer_1 { get; set; }

    /// <summary>
    /// How the invoices changes the SKU stock in warehouse-1 when they are saved in the item code "VALIDATED"
    /// </summary>
    public string? effect_on_warehouse_1{ get; set; }

    /// <summary>
    /// How the invoices changes the SKU stock in warehouse-2 when they are saved in the item code "VALIDATED"
    /// </summary>
    public string? effect_on_warehouse_2{ get; set; }
    
    /// <summary>
    /// The direction of products.
    /// </summary>        
    public string flowdirection_ofproducts { get; set; }
    
    
    public desc_type_invoice() {}
    public desc_type_invoice(descFatura fromThis, string lang)
    {
        // The language code is passed through SafeString before it is stored, so every row of this
        // table gets its LANGUAGE value from the same cleaned string.
        lang = Uzantilar_String.SafeString(lang);
        
        // Zero leaves the key unset so the SQLite AutoIncrement column assigns the real sequence
        // value on insert; rows built here carry no meaningful id until then.
        auto_id = 0;
        LANGUAGE = lang;
        // TYPE_VALUE holds the numeric value of the invoice type, not its name, so the text
        // columns can vary by language while the key stays the same for every language.
        TYPE_VALUE = YrdStrFormat.Degeri(fromThis.FaturaTipi);
        TYPE_NAME = Is3.Dil.klYazi.ToYazi(fromThis.NAME,lang);
        // DESCRIPTION starts out as the shared empty value and is only replaced when a sample text
        // exists, so a type with no sample never ends up with a null description.
        DESCRIPTION = OrtElz.BOSH;
        // The "unknown" text marker means no description was provided for this type, so it is
        // never translated into visible text.
        if (fromThis.Tutorial_Sample_Itself != enYazilar.other_category_qstMarksUnknown)
        {
            DESCRIPTION = Is3.Dil.klYazi.ToYazi(fromThis.Tutorial_Sample_Itself, lang);
        }
        // Each effect column maps the add/subtract effect of one side of the invoice to increase,
        // decrease or nochange; a missing description on that side maps to nochange.
        effect_on_book_1 = Utils.SttsChangeDirection.toStrStatus(fromThis.hesap);
        effect_on_customer_1 = Utils.SttsChangeDirection.toStrStatus(fromThis.musteri);
        effect_on_warehouse_1 = Utils.SttsChangeDirection.toStrStatus(fromThis.depoDan);
        effect_on_warehouse_2 = Utils.SttsChangeDirection.toStrStatus(fromThis.depoYa);
        // An unrecognised direction value comes out as "undefined" instead of raising an error.
        flowdirection_ofproducts = Utils.SttsFlowDirection.toStrStatus(fromThis.SkuLineItemsFlowDirection);
    }
}



/// <summary>
/// Description of the type of the payment of an invoice.. It is used for i18n lookup. 
/// </summary>
[Table("description_typeof_paymentofinvoice")]
public class desc_type_paymentofinvoice
{
    /// <summary>
    /// Auto increment sequence field. MUST NOT be used as the primary key externally. It SHALL BE used as "ORDER BY" field
    /// </summary>
    [PrimaryKey, AutoIncrement] public long auto_id { get; set; }
    /// <summary>
    /// String field that identifies the language. Can only be 2 characters long. Is not primary key here.
    /// </summary>
    [Indexed] public string LANGUAGE { get; set; }

    /// <summary>
    /// Fixed integer value of the payment type of invoice. The recieving language can not change the meaning of it.
    /// As usual with bellaRa models this values can be changed overtime and if there is no current column 
    /// for the new value the value is added to this DTO so that no breaking change can occur while exporting.
    /// </summary>
    [Indexed] public long TYPE_VALUE { get; set; }

    /// <summary>
    /// Human readable informative text. Language dependent.
    /// </summary>
    public string TYPE_NAME { get; set; }

    /// <summary>
    /// A checked and tested informative text explaining the payment type of invoice. Language dependent.
    /// </summary>
    public string? DESCRIPTION { get; set; }

    public desc_type_paymentofinvoice() { }
    /// <summary>
    /// Only the three payment types handled below can be exported; any other enum value throws, so
    /// adding a new payment type requires a new branch here.
    /// </summary>
    public desc_type_paymentofinvoice(Is3.Tipler.enFatTipi_Odemenin fromThis, string lang)
    {
        lang = Uzantilar_String.SafeString(lang);
        
        // Zero leaves the key to the SQLite AutoIncrement column, the same as in the invoice
        // description.
        auto_id = 0;
        LANGUAGE = lang;
        TYPE_VALUE = YrdStrFormat.Degeri(fromThis);
        // Each branch sets the name and the description together and then returns, so a row never
        // mixes the texts of two payment types.
        if(fromThis == Is3.Tipler.enFatTipi_Odemenin.Nakit)
        {
            TYPE_NAME = Is3.Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_Nagt,lang);
            DESCRIPTION = Is3.Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_xpln_Nagt,lang);
            return;
        }
        if(fromThis == Is3.Tipler.enFatTipi_Odemenin.Parca)
        {
            TYPE_NAME = Is3.Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_BolekToleg,lang);
            DESCRIPTION = Is3.Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_xpln_BolekToleg,lang);
            return;
        }
        if(fromThis == Is3.Tipler.enFatTipi_Odemenin.Veresiye)
        {
            TYPE_NAME = Is3.Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_NagtDal,lang);
            DESCRIPTION = Is3.Dil.klYazi.ToYazi(enYazilar.UI_Frm_Fat_OdemeTipi_xpln_NagtDal,lang);
            return;
        }
        // Reached only by a payment type that has no branch above; the row is never created and
        // the exception passes to the caller.
        throw new Exception("VERY STRANGE! This payment type is not supported here"); 
    }
}

/// <summary>
/// Description of the type of a cash transaction. It is used for i18n lookup. 
/// </summary>
[Table("description_typeof_cashtx")]
public class desc_type_cashtx
{
    /// <summary>
    /// Auto increment sequence field. MUST NOT be used as the primary key externally. It SHALL BE used as "ORDER BY" field
    /// </summary>
    [PrimaryKey, AutoIncrement] public long auto_id { get; set; }
    
    /// <summary>
    /// String field that identifies the language. Can only be 2 characters long. Is not primary key here.
    /// </summary>
    [Indexed] public string LANGUAGE { get; set; }

    /// <summary>
    /// Fixed integer value of the type of cash transaction. The recieving language can not change the meaning of it.
    /// As usual with bellaRa models this values can be changed overtime and if there is no current column 
    /// for the new value the value is added to this DTO so that no breaking change can occur while exporting.
    /// </summary>
    [Indexed] public long TYPE_VALUE { get; set; }

    /// <summary>
    /// Human readable informative text. Language dependent.
    /// </summary>
    public string TYPE_NAME { get; set; }

    /// <summary>
    /// A checked and tested informative text explaining the type of cash transaction. Language dependent.
    /// </summary>
    public string? DESCRIPTION { get; set; }

    /// <summary>
    /// How the cash-transactions change the first book when they are saved in the item code "VALIDATED"
    /// </summary>
    public string? effect_on_book_1{ get; set; }

    /// <summary>
    /// How the cash-transactions change the second book when they are saved in the item code "VALIDATED"
    /// </summary>
    public string? effect_on_book_2 { get; set; }

    /// <summary>
    /// How the cash-transactions change the first customer when they are saved in the item code "VALIDATED"
    /// </summary>
    public string? effect_on_customer_1 { get; set; }

    /// <summary>
    /// How the cash-transactions change the second customer when they are saved in the item code "VALIDATED"
    /// </summary>
    public string? effect_on_customer_2 { get; set; }

    /// <summary>
    /// The direction of money.
    /// </summary>        
    public string flowdirection_ofmoney { get; set; }
    
    public desc_type_cashtx() { }
    /// <summary>
    /// This follows the same steps as the invoice description, but with two book sides and two
    /// customer sides, because a cash transaction moves money between two parties.
    /// </summary>
    public desc_type_cashtx(descKasaIslemi fromThis, string lang)
    {
        lang = Uzantilar_String.SafeString(lang);
        
        // Zero leaves the key to the SQLite AutoIncrement column.
        auto_id = 0;
        LANGUAGE = lang;
        TYPE_VALUE = YrdStrFormat.Degeri(fromThis.IslemTipi);
        TYPE_NAME = Is3.Dil.klYazi.ToYazi(fromThis.NAME,lang);
        // DESCRIPTION stays the shared empty value when the type carries only the "unknown" text
        // marker.
        DESCRIPTION = OrtElz.BOSH;
        if (fromThis.Tutorial_Sample_Itself != enYazilar.other_category_qstMarksUnknown)
        {
            DESCRIPTION = Is3.Dil.klYazi.ToYazi(fromThis.Tutorial_Sample_Itself, lang);
        }
        // The "from" side of the transaction fills the _1 columns and the "to" side fills the _2
        // columns; the two sides keep this order in both the book and the customer pairs.
        effect_on_book_1 = Utils.SttsChangeDirection.toStrStatus(fromThis.hesapDan);
        effect_on_book_2 = Utils.SttsChangeDirection.toStrStatus(fromThis.hesabA);
        effect_on_customer_1 = Utils.SttsChangeDirection.toStrStatus(fromThis.musteriDen);
        effect_on_customer_2 = Utils.SttsChangeDirection.toStrStatus(fromThis.musteriYe);
        // An unrecognised direction value comes out as "undefined".
        flowdirection_ofmoney = Utils.SttsFlowDirection.toStrStatus(fromThis.MoneyFlowDirection);
    }
}
