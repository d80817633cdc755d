/*
 * Converts internal records (general settings, terminals, units of measure, books, warehouses,
 * currencies, exchange rates and SKU extenders) into flat HTTP DTOs and, for some of them,
 * converts posted JSON back into records. Each DTO constructor that takes a record first runs the
 * parameterless constructor, which calls doInitialize for the record type, then doCopyFrom, and
 * then maps the type-specific fields. Strings pass through SafeString, and internal ids become
 * HTTP ids through toHttpId. Each static fnParse resolves the HTTP _id to an internal id through
 * Kesh.Get and either edits a cached copy or creates a new record. It then deserializes the
 * JObject into the DTO, writes its own fields, and defers to _innerHttpClass.fnParse before
 * returning a success result tagged with the record. Rejections come back as failure results
 * carrying a message, not as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Is3;
using Is3.Islemler;
using Is3.Tipler;
using static Obnero.ExternalReporting.Utils;
using Obnero.Ortak;

namespace Obnero.toHTTPendpoint;

/// <summary>
/// DTO for the general settings record AyarUmum, exposing company details, frequently used
/// products, the promo warehouse and the database identity.
/// </summary>
public class httpAyarGenel : _innerHttpClass
{
    public httpAyarGenel()
    {
        doInitialize<AyarUmum>();
    }
    public httpAyarGenel(AyarUmum bundan ) : this()
    {
        doCopyFrom(bundan);

        // The product list is mapped only when the source list has elements; otherwise it keeps
        // its empty initializer.
        if (bundan.sluj_lstCokKullanilanUrunler.isVarElemanBunda())
        {
            lst_frequently_used_products = bundan.sluj_lstCokKullanilanUrunler.Select(urn => urn.toHttpId()).ToList();
        }
        
        company_title=bundan.sirketAdi.SafeString();
        company_owner=bundan.baslikAdi.SafeString();
        company_website = bundan.website.SafeString();
        company_phone = bundan.telefon.SafeString();
        company_fax = bundan.fax.SafeString();
        company_address = bundan.adres.SafeString();
        company_code = bundan.companyCode.SafeString();
        main_currency_name = bundan.paraAdi.SafeString();

        // The promo warehouse is exported only if its id still resolves to a Depo in the cache, so
        // a dangling id leaves the field at OrtElz.BOSH.
        if (Kesh.Get.IsVar<Depo>(bundan.promoAmbaryId))
        {
            promo_warehouse = bundan.promoAmbaryId.toHttpId();
        }

        // If nfoDbUniqueId or dbIdentity is null, the null-conditional chain yields null, and that
        // null replaces the OrtElz.BOSH initializer.
        db_unique_id=Kesh.nfoDbUniqueId?.dbIdentity?.SafeString();
    }
    public List<string> lst_frequently_used_products { get; set; } = [];
    public string db_unique_id { get; set; } = OrtElz.BOSH;
    public string company_title { get; set; } = OrtElz.BOSH;
    public string company_owner { get; set; } = OrtElz.BOSH;
    public string company_website { get; set; } = OrtElz.BOSH;
    public string company_phone { get; set; } = OrtElz.BOSH;
    public string company_fax { get; set; } = OrtElz.BOSH;
    public string company_address { get; set; } = OrtElz.BOSH;
    public string company_code { get; set; } = OrtElz.BOSH;
    public string main_currency_name { get; set; } = OrtElz.BOSH;
    public string promo_warehouse { get; set; } = OrtElz.BOSH;
}

/// <summary>
/// DTO for a Terminal, carrying its code, name, type and four forbid/allow permission pairs.
/// </summary>
public class httpTerminal : _innerHttpClass
{
    public httpTerminal()
    {
        doInitialize<Terminal>();
    }
    public httpTerminal(Terminal bundan ) : this()
    {
        doCopyFrom(bundan);

        code = bundan.KoduTxt.SafeString();
        name = bundan.Adi.SafeString();
        // The numeric terminal type is sent as its status string, produced by
        // SttsUserType.toStrStatus.
        type = SttsUserType.toStrStatus(bundan.Tipi);
        // Each permission pair is built by _innerHttpForbidAllowPair.fromThis from the terminal's
        // separate permission field for books, customers, products and warehouses.
        permission_book = _innerHttpForbidAllowPair.fromThis(bundan.ayrIzin_Hesap);
        permission_customer=_innerHttpForbidAllowPair.fromThis(bundan.ayrIzin_KAg);
        permission_product=_innerHttpForbidAllowPair.fromThis(bundan.ayrIzin_Urun);
        permission_warehouse=_innerHttpForbidAllowPair.fromThis(bundan.ayrIzin_Depo);
        receipt_code_prefix = bundan.FaturaIcinOnEk.SafeString();

    }
    public string name { get; set; } = OrtElz.BOSH;
    public string type { get; set; } = OrtElz.BOSH;
    public string receipt_code_prefix { get; set; } = OrtElz.BOSH;
    public _innerHttpForbidAllowPair permission_warehouse { get; set; } = new();
    public _innerHttpForbidAllowPair permission_book { get; set; } = new();
    public _innerHttpForbidAllowPair permission_customer { get; set; } = new();
    public _innerHttpForbidAllowPair permission_product { get; set; } = new();
}


/// <summary>
/// DTO for a unit of measure, with code, name and note.
/// </summary>
public class httpOlcu : _innerHttpClass
{
    public httpOlcu()
    {
        doInitialize<Olcu_Birimi>();
    }
    public httpOlcu(Olcu_Birimi bundan) : this()
    {
        doCopyFrom(bundan);

        code = bundan.KoduTxt.SafeString();
        name = bundan.Adi.SafeString();
        note = bundan.Bellik.SafeString();
    }
    public string name { get; set; } = OrtElz.BOSH;

    /// <summary>
    /// An empty _id creates a new unit. A non-empty _id must map to a cached unit, which is edited
    /// on a copy from Kopyasi, so the cache changes only when the caller saves the returned record.
    /// </summary>
    public static _IslemSonucu fnParse(string _id, JObject bundan)
    {
        
        _id = _id.SafeString();
        string? id=Kesh.Get.fn_HttpId_to_Id(_id);

        Olcu_Birimi? bu = null;

        // Only a non-empty _id triggers the existence and default checks; the failure reply is
        // built once and reused by both not-found exits.
        if(_id!=OrtElz.BOSH)
        {
            var onChekcingTagReply = _IslemSonucu.fnCiktiHata("No object with this _id was found");
            if(id.isNoId())return onChekcingTagReply;
            // This compares the converted internal id with the default marker.
            if(id==OrtElz.IdSluj.Olcu)return _IslemSonucu.fnCiktiHata("Default measure can't be edited");

            bu = Kesh.Get.Kopyasi<Olcu_Birimi>(id);
            if (bu==null)return onChekcingTagReply;
          
        }


        // Reached with bu still null only when _id was empty, so a new unit is created here.
        bu??=new();
        httpOlcu? bensin_casted_Whatever = bundan.ToObject<httpOlcu>();
        if (bensin_casted_Whatever == null)
        {
            return _IslemSonucu.fnCiktiHata("Couldn't parse this object");
        }

        #region .  kendime has yazdiklarim    .

        bu.KoduTxt = bensin_casted_Whatever.code.SafeString();
        bu.Adi = bensin_casted_Whatever.name.SafeString();
        // Bellik takes the note without SafeString, so a null note in the JSON is stored as null.
        bu.Bellik=bensin_casted_Whatever.note;

        #endregion . kendime has yazdiklarim    .

        // The shared base fields are applied last, and any failure from that step is returned
        // unchanged instead of the tagged record.
        var parseResult= _innerHttpClass.fnParse(bensin_casted_Whatever, bu);

        if(parseResult.IsFailure) return parseResult;

        return _IslemSonucu.verOlumluCevap().fnSetTag(bu);
    }
}

/// <summary>
/// DTO for a book (Hesap), with code, name, group, a credit limit and a currency given as an HTTP
/// id.
/// </summary>
public class httpDefter : _innerHttpClass
{
    public httpDefter()
    {
        doInitialize<Hesap>();
    }
    public httpDefter(Hesap bundan) : this()
    {
        doCopyFrom(bundan);

        code = bundan.KoduTxt.SafeString();
        name=bundan.Adi.SafeString();
        group=bundan.Bellik.SafeString();
        credit_limit = bundan.LimitiBorcda;
        currency = toHttpId<Walyuta>(bundan.IdWalyuta, OrtElz.IdSluj.Walyuta);

    }
    public string name { get; set; } = OrtElz.BOSH;
    public string group { get; set; } = OrtElz.BOSH;
    /// <summary>
    /// LimitiBorcda
    /// </summary>
    public decimal credit_limit { set; get; }
    /// <summary>
    /// IdWalyuta
    /// </summary>
    public string currency { get; set; } = OrtElz.BOSH;

    /// <summary>
    /// Book variant of the parse flow. Unlike the unit parser, it checks for the default book after
    /// the lookup, so an unknown _id reports not-found before the default check runs.
    /// </summary>
    public static _IslemSonucu fnParse( string _id, JObject bundan)
    {
        _id = _id.SafeString();
        string? id=Kesh.Get.fn_HttpId_to_Id(_id);

        Hesap? bu = null;

        if(_id!=OrtElz.BOSH)
        {
            var onChekcingTagReply = _IslemSonucu.fnCiktiHata("No object with this _id was found");
            if(id.isNoId())return onChekcingTagReply;

            bu = Kesh.Get.Kopyasi<Hesap>(id);
            if (bu==null)return onChekcingTagReply;
            if(id==OrtElz.IdSluj.Defter)return _IslemSonucu.fnCiktiHata("Default book can't be edited");
          
        }
        
        // A new book gets Id = OrtElz.CouchNoId so that the bu.Id.isNoId() test below can tell new
        // books from existing ones.
        bu??=new(){Id=OrtElz.CouchNoId};

        httpDefter? bensin_casted_Whatever = bundan.ToObject<httpDefter>();
        if (bensin_casted_Whatever == null)
        {
            return _IslemSonucu.fnCiktiHata("Couldn't parse this object");
        }
        #region .  kendime has yazdiklarim    .

        bu.KoduTxt = bensin_casted_Whatever.code.SafeString();
        bu.Adi = bensin_casted_Whatever.name.SafeString();
        bu.Bellik=bensin_casted_Whatever.group;
        // The limit is stored as a magnitude; a posted credit_limit of -500 is saved as 500.
        bu.LimitiBorcda = Math.Abs(bensin_casted_Whatever.credit_limit);

        // The currency field is required for every save: it must convert to an internal id that
        // exists as a Walyuta in the cache.
        var curChecked = Kesh.Get.fn_HttpId_to_Id(bensin_casted_Whatever.currency.SafeString());

        if(curChecked.isNoId() || Kesh.Get.IsYok<Walyuta>(curChecked))
        {
            return _IslemSonucu.fnCiktiHata("Currency can't be empty or invalid");
        }

        // A currency is assigned only on creation. For an existing book in currency A, posting
        // currency B fails, and posting A again passes unchanged.
        if(bu.Id.isNoId())
        {
            bu.IdWalyuta=curChecked;
        }
        else if(bu.IdWalyuta!=curChecked )
        {
            return _IslemSonucu.fnCiktiHata("Can'	t modify currency of the existing book");
        }

        #endregion . kendime has yazdiklarim    .

        var parseResult= _innerHttpClass.fnParse(bensin_casted_Whatever, bu);

        if(parseResult.IsFailure) return parseResult;

        return _IslemSonucu.verOlumluCevap().fnSetTag(bu);
    }
}

/// <summary>
/// DTO for a warehouse (Depo), with code, name, note, group, responsible terminal, linked promo
/// warehouse and product permissions.
/// </summary>
public class httpAmbar : _innerHttpClass
{
    public httpAmbar()
    {
        doInitialize<Depo>();
    }
    public httpAmbar(Depo bundan ) : this()
    {
        doCopyFrom(bundan);

        code = bundan.KoduTxt.SafeString();
        name=bundan.Adi.SafeString();
        note=bundan.Bellik.SafeString();
        group = bundan.Group.SafeString();
        responsible_user = toHttpId<Terminal>(bundan.sorumluTerminal, null);
        // The HTTP id of the warehouse's own promo warehouse, taken from idBununPromoDeposu.
        promotinal_warehouse_of_this_warehouse

            = toHttpId<Depo>(bundan.idBununPromoDeposu, null);
        

        permission_product = _innerHttpForbidAllowPair.fromThis(bundan.ayrIzin_Urun);
    }
    public string name { get; set; } = OrtElz.BOSH;
    public string group { get; set; } = OrtElz.BOSH;
    public string responsible_user { get; set; } = OrtElz.BOSH;
    /// <summary>
    /// idBununPromoDeposu
    /// </summary>
    public string promotinal_warehouse_of_this_warehouse { get; set; } = OrtElz.BOSH;
    public _innerHttpForbidAllowPair permission_product { get; set; } = new();

    /// <summary>
    /// Warehouse variant of the parse flow. As with books, the default warehouse is rejected after
    /// the lookup, and a new record starts with Id = OrtElz.CouchNoId.
    /// </summary>
    public static _IslemSonucu fnParse( string _id, JObject bundan)
    {
        _id = _id.SafeString();
        string? id=Kesh.Get.fn_HttpId_to_Id(_id);

        Depo? bu = null;

        if(_id!=OrtElz.BOSH)
        {
            var onChekcingTagReply = _IslemSonucu.fnCiktiHata("No object with this _id was found");
            if(id.isNoId())return onChekcingTagReply;

            bu = Kesh.Get.Kopyasi<Depo>(id);
            if (bu==null)return onChekcingTagReply;
            if(id==OrtElz.IdSluj.Depo)return _IslemSonucu.fnCiktiHata("Default warehouse can't be edited");
          
        }
        
        bu??=new(){Id=OrtElz.CouchNoId};

        httpAmbar? bensin_casted_Whatever = bundan.ToObject<httpAmbar>();
        if (bensin_casted_Whatever == null)
        {
            return _IslemSonucu.fnCiktiHata("Couldn't parse this object");
        }

        #region .  kendime has yazdiklarim    .

        // Only code, name, note and group are written back here, whatever other fields the JSON
        // carries.
        bu.KoduTxt = bensin_casted_Whatever.code.SafeString();
        bu.Adi = bensin_casted_Whatever.name.SafeString();
        bu.Bellik=bensin_casted_Whatever.note;
        bu.Group=bensin_casted_Whatever.group.SafeString();

        #endregion . kendime has yazdiklarim    .

        var parseResult= _innerHttpClass.fnParse(bensin_casted_Whatever, bu);

        if(parseResult.IsFailure) return parseResult;

        return _IslemSonucu.verOlumluCevap().fnSetTag(bu);
    }
}

/// <summary>
/// DTO for a currency, with code, name, sub-unit name, rounding step and note.
/// </summary>
public class httpWalyuta : _innerHttpClass
{
    public httpWalyuta()
    {
        doInitialize<Walyuta>();
    }
    public httpWalyuta(Walyuta bundan ) : this()
    {
        doCopyFrom(bundan);

        code = bundan.KoduTxt.SafeString();
        name = bundan.Adi.SafeString();
        cent_name = bundan.TenneAdi.SafeString();
        round_to_nearest_cent = bundan.roundToNearestTenne;
        note = bundan.bellik.SafeString();    

    }
    public string name { get; set; } = OrtElz.BOSH;
    public string cent_name { get; set; } = OrtElz.BOSH;
    public long round_to_nearest_cent { get; set; } 

    /// <summary>
    /// Currency variant of the parse flow. The default currency is refused before the cache lookup,
    /// so it fails with the default-currency message even if it is missing from the cache.
    /// </summary>
    public static _IslemSonucu fnParse(string _id, JObject bundan)
    {
        _id = _id.SafeString();
        string? id=Kesh.Get.fn_HttpId_to_Id(_id);

        Walyuta? bu = null;

        if(_id!=OrtElz.BOSH)
        {
            var onChekcingTagReply = _IslemSonucu.fnCiktiHata("No object with this _id was found");
            if(id.isNoId())return onChekcingTagReply;
            if(id==OrtElz.IdSluj.Walyuta)return _IslemSonucu.fnCiktiHata("Default currency can't be edited");

            bu = Kesh.Get.Kopyasi<Walyuta>(id);
            if (bu==null)return onChekcingTagReply;
          
        }

        bu??=new();

        httpWalyuta? bensin_casted_Whatever = bundan.ToObject<httpWalyuta>();
        if (bensin_casted_Whatever == null)
        {
            return _IslemSonucu.fnCiktiHata("Couldn't parse this object");
        }

        #region .  kendime has yazdiklarim    .

        bu.KoduTxt = bensin_casted_Whatever.code.SafeString();
        bu.Adi = bensin_casted_Whatever.name.SafeString();
        bu.TenneAdi=bensin_casted_Whatever.cent_name.SafeString();
        // Negative steps are stored as magnitudes (-5 becomes 5). long.MinValue has no positive
        // counterpart, so Math.Abs throws OverflowException for it.
        bu.roundToNearestTenne = Math.Abs(bensin_casted_Whatever.round_to_nearest_cent);
        bu.bellik = bensin_casted_Whatever.note.SafeString();

        #endregion . kendime has yazdiklarim    .

        var parseResult= _innerHttpClass.fnParse(bensin_casted_Whatever, bu);

        if(parseResult.IsFailure) return parseResult;

        return _IslemSonucu.verOlumluCevap().fnSetTag(bu);
    }
}

/// <summary>
/// DTO for an exchange rate between two currencies, given as HTTP ids, with the current rate and a
/// note.
/// </summary>
public class httpKursWalyuta : _innerHttpClass
{
    public httpKursWalyuta()
    {
        doInitialize<Kurs_Walyuta>();
    }
    public httpKursWalyuta(Kurs_Walyuta bundan ) : this()
    {
        doCopyFrom(bundan);

        currency_from = toHttpId<Walyuta>(bundan.IdWalyuta_From, null);
        currency_to = toHttpId<Walyuta>(bundan.IdWalyuta_To, null);
        rate = bundan.RateCurrent;
        note = bundan.bellik.SafeString();
    }

    public string currency_from { get; set; } = OrtElz.BOSH;
    public string currency_to { get; set; } = OrtElz.BOSH;
    /// <summary>
    /// The rate defaults to 1 when a DTO is created without a source record.
    /// </summary>
    public decimal rate {  get; set; } = Decimal.One;
}

/// <summary>
/// DTO for an SKU extender: suffixes, barcode and sort order, plus four price deltas relative to
/// the parent SKU.
/// </summary>
public class httpSkuExtender : _innerHttpClass
{
    public httpSkuExtender()
    {
        doInitialize<SkuExtender>();
    }
    public httpSkuExtender (SkuExtender bundan) : this()
    {
        // The parent SKU id is converted to its HTTP form like the other references.
        parentSku = bundan.parentSku.SafeString().toHttpId();
        suffixfor_codetxt = bundan.suffixfor_codetxt.SafeString();
        suffixfor_name = bundan.suffixfor_name.SafeString();
        barcode = bundan.barcode.SafeString();
        customSortOrder = bundan.customSortOrder;
        // The record stores each delta as a magnitude plus a direction flag, and the DTO folds
        // both into one signed number. A delta of 2.5 with direction subtract becomes -2.5, and
        // any other direction leaves it at +2.5.
        delta_baseSalePrice = Math.Abs(bundan.delta_baseSalePrice);
        if (bundan.direction_baseSalePrice == enAddSubtract.subtract.Degeri())
        {
            delta_baseSalePrice *= -1;
        }

        // The same sign folding applies to the purchase, minimum-sale and fourth-price deltas.
        delta_basePurchasePrice = Math.Abs(bundan.delta_basePurchasePrice);
        if (bundan.direction_basePurchasePrice == enAddSubtract.subtract.Degeri())
        {
            delta_basePurchasePrice *= -1;
        }

        delta_minimumSalePrice = Math.Abs(bundan.delta_minimumSalePrice);
        if (bundan.direction_minimumSalePrice == enAddSubtract.subtract.Degeri())
        {
            delta_minimumSalePrice *= -1;
        }

        delta_4thPrice = Math.Abs(bundan.delta_4thPrice);
        if (bundan.direction_4thPrice == enAddSubtract.subtract.Degeri())
        {
            delta_4thPrice *= -1;
        }
    }
    public string parentSku { get; set; } = OrtElz.BOSH;
    public string suffixfor_codetxt { get; set; } = OrtElz.BOSH;
    public string suffixfor_name { get; set; } = OrtElz.BOSH;
    public string barcode { get; set; } = OrtElz.BOSH;
    public long customSortOrder { get; set; } 
    /// <summary>
    /// Signed price deltas: a negative value means the amount is subtracted from the parent SKU's
    /// price.
    /// </summary>
    public decimal delta_baseSalePrice { get; set; } 
    public decimal delta_basePurchasePrice { get; set; } 
    public decimal delta_minimumSalePrice { get; set; } 
    public decimal delta_4thPrice { get; set; } 
}
