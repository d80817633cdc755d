/*
 * Converts invoices between their stored form and the flat JSON shape of the HTTP endpoint, in
 * both directions. The data constructor copies the shared header through httpZarf.doCopyFrom and
 * then the invoice fields, turning internal ids into HTTP ids. It also sorts the matching goods
 * movements into regular and promotional item lists. fnParse goes the other way: it deserializes a
 * JObject, checks it, resolves each HTTP id back to an internal id and parses every item line. It
 * then recomputes the totals and returns the new Fatura as the tag of a success result, or the
 * first error it meets.
 */
using Is3;
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Obnero.toHTTPendpoint;

public class httpFatura : _innerHttpClass
    {
        public DateTime transaction_date { get; set; }
        public DateTime? dateToCloseBy { get; set; }
        public string? parent_envelope { get; set; }
        public string? aish_tag { get; set; }
        public long autoprint_copycount { get; set; }
        public string? markedasinvalid_note { get; set; }
        public DateTime? markedasinvalid_date { get; set; }
        public string? markedasinvalid_bywhom { get; set; }
        public string? transaction_type { get; set; } //Kirim,Cikim,Devir,..just text in Turkish
        public string? warehouse_1 { get; set; }
        public string? warehouse_2 { get; set; }
        public string? warehouse_promotional { get; set; }
        public string? book_1 { get; set; }
        public string? customer_1 { get; set; }
        public string? customer_2 { get; set; }
        public decimal total_sum { get; set; }
        public decimal total_sum_before_discount { get; set; }
        public decimal discount_percent { get; set; }
        public string? discount_direction { get; set; }
        public string? payment_type { get; set; }
        public decimal VAT { get; set; }
        public decimal sum_of_change { get; set; }
        public bool groupinvoice_ispartofgroup { get; set; }
        public bool groupinvoice_isfirstingroup { get; set; }
        public decimal sum_received { get; set; }
        public decimal conversion_rate { get; set; }
        public decimal totalweight_ingrams { get; set; }
        /// <summary>
        /// Left null by the parameterless constructor until deserialization fills it; the data
        /// constructor always assigns a fresh list.
        /// </summary>
        public List<httpFaturaKalemi> lst_items { get; set; } = null!;
        public List<httpFaturaKalemi> lst_items_promo { get; set; }= null!;
        public string? subtype { get; set; }
        /// <summary>
        /// Used by ToObject in fnParse as well as by the data constructor, which chains to it so
        /// doInitialize runs before any field is copied.
        /// </summary>
        public httpFatura()
        {
            doInitialize<Fatura>();
        }
        /// <summary>
        /// lstMalAkisi may hold movements of several invoices; only those whose FaturaId equals
        /// this invoice's Id are kept.
        /// </summary>
        public httpFatura(Fatura bundan, List<vwHarytHereketi> lstMalAkisi)
            : this()
        {
            httpZarf.doCopyFrom(this, bundan);
            transaction_date = bundan.Tarihi;
            parent_envelope = bundan.sluj_babaZarfId.toHttpId();
            // Always emitted empty here, whatever aishTag the invoice holds.
            aish_tag = Obnero.Ortak.OrtElz.BOSH;
            autoprint_copycount = bundan.autoChekPrintSayisi;
            markedasinvalid_bywhom = bundan.yln_terminal.toHttpId();
            // The date is set only when isYanlis differs from Dogry; otherwise it keeps its null
            // default.
            if (bundan.isYanlis != enStatusFatKasa.Dogry.Degeri())
            {
                markedasinvalid_date = bundan.ylnTarihi;
            }
            markedasinvalid_note = bundan.ylnBellik.SafeString();
            descFatura desc = GiveDescription.fnDescFat(bundan.Tipi);
            // fnParse matches incoming transaction_type against exactly this text, so a value
            // produced here parses back to the same type.
            transaction_type = klYazi.ToYazi(desc.NAME, true);
            subtype = bundan.subType.SafeString();
            code = bundan.KoduTxt.SafeString();
            note = bundan.Bellik.SafeString();
            warehouse_1 = toHttpId<Depo>(bundan.id_depo1);
            warehouse_2 = toHttpId<Depo>(bundan.id_depo2);
            warehouse_promotional = toHttpId<Depo>(bundan.id_depoPromo);
            book_1 = toHttpId<Hesap>(bundan.id_defter);
            customer_1 = toHttpId<Kontragent>(bundan.id_must1);
            customer_2 = toHttpId<Kontragent>(bundan.id_must2);
            total_sum = bundan.ToplamPara;
            total_sum_before_discount = bundan.ToplamPara_Iskosuz;
            // Defaults to "subtract"; only the enAddSubtract.add value switches it to "add".
            discount_direction = "subtract";
            if (bundan.iskontoAyirEkleFiyatdan == enAddSubtract.add.Degeri())
            { 
                discount_direction = "add";
            }
            discount_percent = bundan.iskonto;
            // fnParse matches payment_type against this same FatOdemeTipi text, but it reads it
            // only for CIKAN_SATILAN invoices.
            payment_type = klYazi.FatOdemeTipi(bundan.odemeTipi, true);
            VAT = bundan.dowletTutumy;
            sum_of_change = bundan.gaytargy;
            groupinvoice_isfirstingroup = bundan.isGruptaIlk;
            groupinvoice_ispartofgroup = bundan.isGrupParcasi;
            sum_received = bundan.sluj_AlinanPara;
            conversion_rate = bundan.conversionRateWalyuta;
            totalweight_ingrams = bundan.totalWeightInGrams;
            dateToCloseBy = bundan.lastDateToCloseThisTransaction;
            lst_items = new List<httpFaturaKalemi>();
            lst_items_promo = new List<httpFaturaKalemi>();
            // When isVarElemanBunda does not hold, both item lists stay empty but not null.
            if (lstMalAkisi.isVarElemanBunda())
            {
                foreach (vwHarytHereketi item in lstMalAkisi)
                {
                    if (item.FaturaId != bundan.Id) continue;

                    httpFaturaKalemi itemt = new httpFaturaKalemi(item);
                    // A movement goes to exactly one list, chosen by IsPromo.
                    if (item.IsPromo)
                    {
                        lst_items_promo.Add(itemt);
                    }
                    else
                    {
                        lst_items.Add(itemt);
                    }
                }
            }
            

        }

        /// <summary>
        /// Returns a failure result at the first invalid field, so a half-filled Fatura is never
        /// handed back. Incoming totals, VAT, change, received sum and conversion_rate are not
        /// read; they are set or recomputed below.
        /// </summary>
        public static _IslemSonucu fnParse(JObject bundan)
        {
            var fat = Isl_Fatura._fnYeniFatura();
            var res = _IslemSonucu.verOlumluCevap();
            httpFatura? okundu = bundan.ToObject<httpFatura>();
            if (okundu == null)
            {
                return _IslemSonucu.fnCiktiHata("Couldn't parse this object");
            }
            // Only a zero invoice-level discount is accepted; any other value, e.g. 5, is
            // rejected.
            if (okundu.discount_percent != 0)
            {
                return _IslemSonucu.fnCiktiHata("discount_percent of the invoice has to be 0");
            }

            // An invoice needs at least one regular item; the error message says whether
            // promotional items alone were sent.
            if (okundu.lst_items.isYokElemanBunda())
            {
                if (okundu.lst_items_promo.isYokElemanBunda())
                {
                    return _IslemSonucu.fnCiktiHata("Invoice lst_items can't be empty");
                }
                return _IslemSonucu.fnCiktiHata("Invoice can't be only contain lst_items_promo");
            }


            okundu.transaction_type = okundu.transaction_type.SafeString();
            // Checks every enFatTipi value in turn and takes the first whose description text
            // equals the incoming string exactly, case included.
            var en = Enum.GetValues<enFatTipi>().Select(uno => GiveDescription.fnDescFat(uno)).FirstOrDefault(uno => klYazi.ToYazi(uno.NAME, true) == okundu.transaction_type);
            if (en == null)
            {
                return _IslemSonucu.fnCiktiHata("Couldn't recognize transaction_type");
            }
            fat.Tipi =en.FaturaTipi.Degeri();
            // Only CIKAN_SATILAN reads payment_type; every other type is forced to Veresiye
            // whatever the payload says.
            if (fat.Tipi != enFatTipi.CIKAN_SATILAN.Degeri())
            {
                fat.odemeTipi = enFatTipi_Odemenin.Veresiye.Degeri();
            }
            else//the only type that has сash payment method
            {
                var odem = Enum.GetValues<enFatTipi_Odemenin>().Select(uno => new Ikili<enFatTipi_Odemenin, string>(uno, klYazi.FatOdemeTipi(uno, true))).FirstOrDefault(uno => uno.Value == okundu.payment_type);
                if (odem == null)
                {
                    return _IslemSonucu.fnCiktiHata("Couldn't recognize payment_type");
                }
                fat.odemeTipi = odem.Key.Degeri();
            }
            

            // Envelope link, tag, print count and invalid note are reset instead of being taken
            // from the payload.
            fat.Tarihi = okundu.transaction_date;
            fat.sluj_babaZarfId = OrtElz.BOSH;
            fat.aishTag = OrtElz.BOSH;
            fat.autoChekPrintSayisi = 0;
            fat.ylnBellik = OrtElz.BOSH;
            fat.KoduTxt = okundu.code.SafeString();
            fat.Bellik = okundu.note.SafeString();
            // These defaults remain unless the payload supplies warehouse_2 or customer_2 below.
            fat.id_depo2 = OrtElz.IdSluj.Depo;
            fat.id_must2 = OrtElz.IdSluj.Kontragent;
            fat.subType = okundu.subtype.SafeString();
            fat.sluj_AlinanPara = 0;
            // Each reference is resolved by fromHttpId, which puts the internal id string in the
            // result's tag; the field name is passed for its error.
            res = _innerHttpClass.fromHttpId<Depo>(okundu.warehouse_1, "warehouse_1");
            if (res.IsFailure) return res;
            fat.id_depo1 = res.fnGetTag<string>();

            if(okundu.warehouse_2.notBosh())
            {
                res = _innerHttpClass.fromHttpId<Depo>(okundu.warehouse_2, "warehouse_2");
                if (res.IsFailure) return res;
                fat.id_depo2 = res.fnGetTag<string>();
            }

            // This uses notNoId, not notBosh; when it fails, id_depoPromo keeps the value given by
            // _fnYeniFatura.
            if (okundu.warehouse_promotional.notNoId())
            {
                res = _innerHttpClass.fromHttpId<Depo>(okundu.warehouse_promotional, "warehouse_promotional");
                if (res.IsFailure) return res;
                fat.id_depoPromo = res.fnGetTag<string>();
            }

            res = _innerHttpClass.fromHttpId<Hesap>(okundu.book_1, "book_1");
            if (res.IsFailure) return res;
            fat.id_defter = res.fnGetTag<string>();
            
            res = _innerHttpClass.fromHttpId<Kontragent>(okundu.customer_1, "customer_1");
            if (res.IsFailure) return res;
            fat.id_must1 = res.fnGetTag<string>();

            if (okundu.customer_2.notBosh())
            {
                res = _innerHttpClass.fromHttpId<Kontragent>(okundu.customer_2, "customer_2");
                if (res.IsFailure) return res;
                fat.id_must2 = res.fnGetTag<string>();
            }
            

            // Only the exact string "add" selects add; null, "Add" or any other text selects
            // subtract.
            if (okundu.discount_direction.SafeString() =="add")
            {
                fat.iskontoAyirEkleFiyatdan = enAddSubtract.add.Degeri();
            }
            else
            {
                fat.iskontoAyirEkleFiyatdan = enAddSubtract.subtract.Degeri();
            }

            // The rate comes from the cache for the currency pair, not from the payload, and is
            // read after id_defter has been assigned.
            var walyut_conver =Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, fat.sluj_id_walyuta_defter);
            fat.conversionRateWalyuta = walyut_conver;

            if (okundu.lst_items.isVarElemanBunda())
            {
                foreach(httpFaturaKalemi item in okundu.lst_items)
                {
                    // Each line is parsed against the partly built invoice, with a flag for
                    // promotional lines. Regular lines are added before promotional ones, and the
                    // first failing line aborts the whole parse.
                    res=httpFaturaKalemi.fnParse(fat, item, false);
                    if (res.IsFailure)return res;
                    fat.lstKalems.Add(res.fnGetTag<FaturaKalemi>());
                }
            }
            if (okundu.lst_items_promo.isVarElemanBunda())
            {
                foreach (httpFaturaKalemi item in okundu.lst_items_promo)
                {
                    res = httpFaturaKalemi.fnParse(fat, item, true);
                    if (res.IsFailure) return res;
                    fat.lstKalems.Add(res.fnGetTag<FaturaKalemi>());
                }
            }

            // Runs after every line has been added, so the totals reflect the full item list.
            clsCalcZarf.fnInvoiceSum(fat);



            return _IslemSonucu.verOlumluCevap().fnSetTag(fat);
        }

    }
