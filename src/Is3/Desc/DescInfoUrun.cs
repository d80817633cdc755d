/*
 * Builds the field descriptor list for a product (Islemler.Urun). Each entry pairs a property
 * name, a fixed product key, a lambda that reads the value from the product, and a lambda that
 * gives a localized label. verInfos creates the static list on first use, adds the entries under
 * the same isYokElemanBunda check as the client descriptors, and returns the shared list. Some
 * values are converted first: the unit of measure through the cache, and booleans through
 * Helper_Excel.
 */
using System.Collections.Generic;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3.Desc
{
    public class DescInfoUrun : _DescParcaObjeninTemel <Islemler.Urun>
    {
        /// <summary>
        /// Unlike the client version, there is one list and no key prefix, so every key is a fixed
        /// string.
        /// </summary>
        public static List<_DescParcaObjeninTemel< Islemler.Urun>> verInfos()
        {
            // This _lstInfos is the static field of _DescParcaObjeninTemel<Urun>, separate from
            // the one the client descriptors use, because each closed generic type has its own
            // statics.
            if (_lstInfos == null)
            {
                _lstInfos = new List<_DescParcaObjeninTemel<Urun>>();
            }
            var lstInfos = _lstInfos;
            if (Obnero.Ortak.Uzantilar_String.isYokElemanBunda(lstInfos))
            {
                _ekle(lstInfos, "KoduTxt", "product_code", (k) => k.KoduTxt.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.common_label_codeOf));
                _ekle(lstInfos, "Adi", "product_name", (k) => k.Adi.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.common_label_name));
                // The stored unit value is turned into a name by Kesh.Get._iSlujAdi<Olcu_Birimi>,
                // then passed through SafeString.
                _ekle(lstInfos, "OlcuBirimi", "product_main_measure", (u) => Kesh.Get._iSlujAdi<Olcu_Birimi>(u.OlcuBirimi).SafeString())._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_OlcuBirimi_EsasOlcuBirimi));
                _ekle(lstInfos, "agramyGramda1esasyOlcegin", "product_1mainmeasure_weightingrams", (u) => u.agramyGramda1esasyOlcegin)._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_AgramyGramda1esasyOlcegin));
                _ekle(lstInfos, "temelAlisFiyati", "product_mainprice_selling", (u) => u.temelAlisFiyati)._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.price_skuCard_type_mainPurchasePrice));
                _ekle(lstInfos, "temelSatisFiyati", "product_mainprice_buying", (u) => u.temelSatisFiyati)._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.price_skuCard_type_mainSalePrice));
                _ekle(lstInfos, "minimumSatisFiyati", "product_minimum_buying_price", (u) => u.minimumSatisFiyati)._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.price_skuCard_type_minimumSalePrice));
                _ekle(lstInfos, "toparFakturaSiraNo", "product_sequence", (u) => u.toparFakturaSiraNo)._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_tertipNomeri));
                _ekle(lstInfos, "dostawkaProsent", "product_percentage", (u) => u.dostawkaProsent)._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_goterimProsent));
                // The two boolean flags go through Helper_Excel.Bool_To_Excel, so the entry holds
                // whatever that method returns rather than the bool itself.
                _ekle(lstInfos, "isEksiyeGidebilir", "product_can_stock_be_negative", (u) => Helper_Excel.Bool_To_Excel(u.isEksiyeGidebilir))._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_IsEksiyeGidebilir));
                _ekle(lstInfos, "IsPromo", "product_can_be_promotional", (u) => Helper_Excel.Bool_To_Excel(u.IsPromo))._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_promoOlarakVerilenUrun));
                _ekle(lstInfos, "kdv", "product_vat", (u) => u.kdv)._setGuiLabel(() => Dil.klYazi.ToYazi(enYazilar.vat_tax_percentage));
                // From here the label is again the fifth argument. The custom codes each use their
                // own label text instead of one shared text plus a number, and their values go
                // through SafeString.
                _ekle(lstInfos, "Stokda_EnAz", "product_minimum_in_stock", (u) => u.Stokda_EnAz, () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_StokdaEnAz));
                _ekle(lstInfos, "OzelKod1", "product_property_1", k => k.OzelKod1.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod1));
                _ekle(lstInfos, "OzelKod2", "product_property_2", k => k.OzelKod2.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod2));
                _ekle(lstInfos, "OzelKod3", "product_property_3", k => k.OzelKod3.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod3));
                _ekle(lstInfos, "OzelKod4", "product_property_4", k => k.OzelKod4.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod4));
                _ekle(lstInfos, "OzelKod5", "product_property_5", k => k.OzelKod5.SafeString(), () => Dil.klYazi.ToYazi(enYazilar.UI_Frm_Urun_OzelKod5));

                // As for clients, both barcode entries read lst_Barkodlar at positions 1 and 2
                // through tryGetAt.
                _ekle(lstInfos, "lst_Barkodlar", "proudct_barcodefirst", (k) => k.lst_Barkodlar.tryGetAt(1))._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.common_barcode_generally) + 1.ToString());
                _ekle(lstInfos, "lst_Barkodlar", "product_barcodesecond", (k) => k.lst_Barkodlar.tryGetAt(2))._setGuiLabel(() => Dil.klYazi.Anx_SPC(enYazilar.common_barcode_generally) + 2.ToString());
            }
            // Returns the shared static list itself, so every caller sees the same entries.
            return lstInfos;
        }
    }
}
