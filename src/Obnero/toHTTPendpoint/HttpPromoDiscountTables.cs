/*
 * Defines the HTTP wire shapes for invoice line items, for creatable invoice and cash-operation
 * types, for cache info and for balances. httpFaturaKalemi works in both directions: its
 * constructor copies a vwHarytHereketi row out under HTTP field names, and fnParse checks an
 * incoming item against the product cache and builds a FaturaKalemi, which it returns in the
 * result's tag. The two description classes walk the creatable type collections and turn each
 * description's direction flags into strings. The last classes carry balances whose ids default to
 * OrtElz.BOSH.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Is3;
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using static Obnero.ExternalReporting.Utils;
using Obnero.Ortak;
using Tipler = Is3.Tipler;

namespace Obnero.toHTTPendpoint
{

    /// <summary>
    /// Property names are the JSON names of an invoice line item.
    /// </summary>
    public class httpFaturaKalemi //////Fatura kalemi! 
    {
        public string product { get; set; } = null;
        public string additionalmeasure { get; set; }

        /// <summary>
        /// fnParse requires count_mainmeasure to equal count_additionalmeasure ×
        /// ratio_to_the_base_measure once rounded to 4 places.
        /// </summary>
        public decimal count_additionalmeasure { get; set; }
        public decimal count_mainmeasure { get; set; }
        public decimal conversion_rate_at_receipt_date { get; set; }
        public DateTime date_of_expiration { get; set; }
        public decimal discount { get; set; }

        public string note { get; set; }

        public decimal price_single_mainmeasure { get; set; }
        public decimal price_single_mainmeasure_in_product_currency { get; set; }
        public decimal price_total { get; set; }
        public decimal price_total_in_product_currency { get; set; }

        public decimal product_card_price_sale_at_receipt_date { get; set; }
        public decimal product_card_price_purchase_at_receipt_date { get; set; }
        public decimal product_card_price_saleminimum_at_receipt_date { get; set; }

        public decimal ratio_to_the_base_measure { get; set; }

        public httpFaturaKalemi() { }

        /// <summary>
        /// Copies outward; product and additionalmeasure are converted with toHttpId, so they hold
        /// HTTP ids, not internal ids.
        /// </summary>
        public httpFaturaKalemi(vwHarytHereketi bundan)
        {
            product = bundan.UrunId.toHttpId();
            additionalmeasure = bundan.ekOlcu_Id.toHttpId();

            count_additionalmeasure = bundan.ekOlcu_Sayisi;
            count_mainmeasure = bundan.esasOlcu_SayisiToplam;
            conversion_rate_at_receipt_date = bundan.orj_conversion_rate;
            date_of_expiration = bundan.yaramlylykMohleti;
            discount = bundan.iskonto;
            note = bundan.Bellik;

            price_single_mainmeasure = bundan.esasOlcu_FiyatBiri;
            price_single_mainmeasure_in_product_currency = bundan.orj_fyt_biri_anaolc;
            price_total = bundan.Fiyat_Toplam;
            price_total_in_product_currency = bundan.orj_fyt_toplam;

            product_card_price_sale_at_receipt_date = bundan.kart_urun_satish_fiyati;
            product_card_price_purchase_at_receipt_date = bundan.kart_urun_alish_fiyati;
            product_card_price_saleminimum_at_receipt_date = bundan.kart_urun_minimum_satish_fiyati;

            ratio_to_the_base_measure = bundan.ekOlcu_TemeleOrani;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned at once. invc supplies the
        /// currency rate and discount mode, and is_promo picks the flow type. On success the tag
        /// holds the new FaturaKalemi, and this method does not add it to invc.
        /// </summary>
        public static _IslemSonucu fnParse(Fatura invc, httpFaturaKalemi from, bool is_promo)
        {
            _IslemSonucu ret = _IslemSonucu.verOlumluCevap();

            if (from == null)
            {
                return _IslemSonucu.fnCiktiHata("line_item can't be NULL");
            }

            // Only a zero discount is accepted; the price fields below set the undiscounted
            // (Iskosuz) prices equal to the discounted ones, which holds only because of this
            // check.
            if (from.discount != 0.0M)
            {
                return _IslemSonucu.fnCiktiHata("discount of the line_item has to be 0");
            }

            FaturaKalemi yeni_fatkln = new FaturaKalemi();
            {
                yeni_fatkln.sluj_fSuppressCascadingChanges = true;
            }

            yeni_fatkln.conversionRateWalyuta = invc.conversionRateWalyuta;
            yeni_fatkln.iskontoAyirEkleFiyatdan = invc.iskontoAyirEkleFiyatdan;

            if (is_promo)
            {
                yeni_fatkln.AkisTipi = YrdStrFormat.Degeri(Tipler.enAkisTipiFatKalemi.PromoAkisi);
            }
            else
            {
                yeni_fatkln.AkisTipi = YrdStrFormat.Degeri(Tipler.enAkisTipiFatKalemi.NormalAkis);
            }

            // Turns the HTTP id into an internal product id and fails if it is empty, unknown, or
            // not an Urun in the cache.
            ret = _innerHttpClass.fromHttpId<Urun>(from.product, "product");

            if (ret.IsFailure)
            {
                return ret;
            }

            yeni_fatkln.Id_Urun = ret.fnGetTag<string>();

            // Read after Id_Urun is set, so it refers to the product just resolved.
            Urun urn = yeni_fatkln.slujUrunBu;

            string id_olcu = from.additionalmeasure.SafeString();

            // Checked before the branch, so a zero or negative ratio fails even when
            // additionalmeasure is omitted.
            if (from.ratio_to_the_base_measure <= 0.0M)
            {
                return _IslemSonucu.fnCiktiHata("ratio_to_the_base_measure has to be bigger than 0");
            }

            // With no additional measure, the item takes the product's main measure and the ratio
            // must be exactly 1.
            if (id_olcu == OrtElz.BOSH)
            {
                yeni_fatkln.Id_ekOlcu = yeni_fatkln.Id_EsasOlcu;

                if (from.ratio_to_the_base_measure != 1.0M)
                {
                    return _IslemSonucu.fnCiktiHata("ratio_to_the_base_measure can only be 1 when additionalmeasure wasn't specified");
                }
            }
            else
            {
                ret = _innerHttpClass.fromHttpId<Olcu_Birimi>(id_olcu, "additionalmeasure");

                if (ret.IsFailure)
                {
                    return ret;
                }

                string HTTPID_OLCU = ret.fnGetTag<string>();

                // If the given measure is the product's main measure, the ratio must be 1.
                // Otherwise the measure must be one of the product's listed additional measures.
                // The request's ratio is not compared with any stored ratio here.
                if (HTTPID_OLCU == urn.OlcuBirimi)
                {
                    if (from.ratio_to_the_base_measure != 1.0M)
                    {
                        return _IslemSonucu.fnCiktiHata("ratio_to_the_base_measure has to be 1 when mainmeasure = additionalmeasure");
                    }
                }
                else
                {
                    var olc = urn.lst_EkOlculer.FirstOrDefault(uno => uno.olcuId == HTTPID_OLCU);

                    if (olc == null)
                    {
                        return _IslemSonucu.fnCiktiHata("this additionalmeasure is not for this product");
                    }
                }

                yeni_fatkln.Id_ekOlcu = HTTPID_OLCU;
            }

            yeni_fatkln.Bellik = from.note.SafeString();
            yeni_fatkln.yaramlylykMohleti = from.date_of_expiration;            

            if (from.count_mainmeasure <= 0.0M)
            {
                return _IslemSonucu.fnCiktiHata("count_mainmeasure has to be bigger than 0");
            }

            yeni_fatkln.esasOlc_SayisiToplam = from.count_mainmeasure;

            if (from.count_additionalmeasure <= 0.0M)
            {
                return _IslemSonucu.fnCiktiHata("count_additionalmeasure has to be bigger than 0");
            }

            yeni_fatkln.ekOlcu_Sayisi = from.count_additionalmeasure;

            // Reads the ratio from the new item (ekOlcu_TemeleOrani), not from the request field.
            // Example: a ratio of 12 and count_additionalmeasure 2.5 require count_mainmeasure to
            // be exactly 30.
            if (YrdStrFormat.fnRoundTheNumber(yeni_fatkln.ekOlcu_Sayisi * yeni_fatkln.ekOlcu_TemeleOrani, 4) != yeni_fatkln.esasOlc_SayisiToplam)
            {
                return _IslemSonucu.fnCiktiHata("count_mainmeasure has to be equal to count_additionalmeasure x ratio_to_the_base_measure");
            }

            // Only negatives are rejected, so zero prices pass.
            if (from.price_single_mainmeasure < 0)
            {
                return _IslemSonucu.fnCiktiHata("price_single_mainmeasure can't be smaller than 0");
            }

            if (from.price_total < 0)
            {
                return _IslemSonucu.fnCiktiHata("price_total can't be smaller than 0");
            }

            yeni_fatkln.esasOlc_FiyatBiri = from.price_single_mainmeasure;
            yeni_fatkln.esasOlc_FiyatBiri_Iskosuz = from.price_single_mainmeasure;

            yeni_fatkln.Fiyat_Toplam = from.price_total;
            yeni_fatkln.Fiyat_Toplam_Iskosuz = from.price_total;

            // Example: a price of 1.5 and a count of 3 require price_total 4.5. Only the product
            // is rounded to 4 places, so a total sent with more than 4 decimals fails.
            if (yeni_fatkln.Fiyat_Toplam != YrdStrFormat.fnRoundTheNumber(yeni_fatkln.esasOlc_FiyatBiri * yeni_fatkln.esasOlc_SayisiToplam, 4))
            {
                return _IslemSonucu.fnCiktiHata("price_total has to be equal to price_single_mainmeasure x count_mainmeasure");
            }

            // Builds a new success result instead of reusing ret, whose tag still holds the last
            // resolved id.
            return _IslemSonucu.verOlumluCevap().fnSetTag(yeni_fatkln);
        }
    }

    /// <summary>
    /// One creatable invoice type as sent over HTTP; book_1, customer_1 and the TYPE fields come
    /// from the base class.
    /// </summary>
    public class http_desc_fat_tip : _innerHttpDescForTypes
    {
        public static List<http_desc_fat_tip> fnGetAll()
        {
            List<http_desc_fat_tip> ret = new List<http_desc_fat_tip>();

            // Produces one entry per item of oc_Fatura_Tipleri_Olusturulabilen, in that
            // collection's order.
            foreach (var mhf in TiplerCols.oc_Fatura_Tipleri_Olusturulabilen)
            {
                http_desc_fat_tip yeni = new http_desc_fat_tip();

                descFatura hr = Is3.Desc.GiveDescription.fnDescFat(mhf.Id);

                // Invoice descriptions have one book and one customer direction, plus a from and a
                // to warehouse.
                yeni.book_1 = SttsChangeDirection.toStrStatus(hr.hesap);

                yeni.customer_1 = SttsChangeDirection.toStrStatus(hr.musteri);

                yeni.warehouse_1 = SttsChangeDirection.toStrStatus(hr.depoDan);
                yeni.warehouse_2 = SttsChangeDirection.toStrStatus(hr.depoYa);

                yeni.TYPE_NUMERIC = YrdStrFormat.Degeri(hr.FaturaTipi);
                yeni.TYPE = hr.NAME.ToYazi(true);
                yeni.TYPE_SHORT = hr.NAME_SHORT.ToYazi(true);

                ret.Add(yeni);
            }

            return ret;
        }   

        /// <summary>
        /// Defaults of OrtElz.BOSH remain only if an object is built outside fnGetAll.
        /// </summary>
        public string warehouse_1 { get; set; } = OrtElz.BOSH;
        public string warehouse_2 { get; set; } = OrtElz.BOSH;
    }

    /// <summary>
    /// Cash-operation types have a from and a to side for both book and customer, and no warehouse.
    /// </summary>
    public class http_desc_kasa_tip : _innerHttpDescForTypes
    {
        public static List<http_desc_kasa_tip> fnGetAll()
        {
            List<http_desc_kasa_tip> ret = new List<http_desc_kasa_tip>();

            foreach (var mhf in TiplerCols.oc_KasaIslemi_Tipleri_Olusturulabilen)
            {
                http_desc_kasa_tip yeni = new http_desc_kasa_tip();

                // Each description is looked up by the collection item's Id.
                descKasaIslemi hr = Is3.Desc.GiveDescription.fnDescKasa(mhf.Id);

                yeni.book_1 = SttsChangeDirection.toStrStatus(hr.hesapDan);
                yeni.book_2 = SttsChangeDirection.toStrStatus(hr.hesabA);

                yeni.customer_1 = SttsChangeDirection.toStrStatus(hr.musteriDen);
                yeni.customer_2 = SttsChangeDirection.toStrStatus(hr.musteriYe);

                yeni.TYPE_NUMERIC = YrdStrFormat.Degeri(hr.IslemTipi);
                yeni.TYPE = hr.NAME.ToYazi(true);
                yeni.TYPE_SHORT = hr.NAME_SHORT.ToYazi(true);

                ret.Add(yeni);
            }

            return ret;
        }

        public string book_2 { get; set; } = OrtElz.BOSH;
        public string customer_2 { get; set; } = OrtElz.BOSH;
    }

    /// <summary>
    /// Row count and last sequence number of the cache.
    /// </summary>
    public class http_cache_info
    {
        public long total_rows { get; set; }
        public long last_sequence { get; set; }
    }

    /// <summary>
    /// Customer balance per book, in the book's currency.
    /// </summary>
    public class http_ostatok_kagent
    {
        public decimal balance_in_books_currency { get; set; }
        public string customer_id { get; set; } = OrtElz.BOSH;
        public string book_id { get; set; } = OrtElz.BOSH;
    }

    public class http_ostatok_depder
    {
        public decimal balance { get; set; }
        public string book_id { get; set; } = OrtElz.BOSH;
    }

    /// <summary>
    /// Stock of one product in one warehouse, counted in the product's main measure.
    /// </summary>
    public class http_ostatok_urun
    {
        public decimal stock_in_main_measure { get; set; }
        public string product_id { get; set; } = OrtElz.BOSH;
        public string warehouse_id { get; set; } = OrtElz.BOSH;
    }

}
