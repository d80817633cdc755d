/*
 * Turns one scanned or typed string into a BarcodeResult that says what the input means and which
 * id or numbers go with it. fnProcess tries the checks in a fixed order: empty input, a copy
 * count, a slash-delimited delta line, a counteragent barcode, a minus-prefixed removal, a product
 * barcode, and finally barcode-scale data. The first check that matches fills the result and
 * returns. Earlier checks therefore take precedence over later ones. Most properties have private
 * setters, so only fnProcess fills them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UtilsTorrizo;
using static UtilsTorrizo.ConstantsTorrizo;

namespace Obnero.BarcodeProcessing
{
    public class BarcodeResult
    {
        /// <summary>
        /// Tells which kind of entity the Id or duplicate list refers to.
        /// </summary>
        public enum enBarcodeOf : long
        {           
            unknown = 0L,
            sku = 1L, 
            counteragent = 2L,
        }
        public enum enIntent : long
        {
            unknown = 0L,
            selected_id = 1L,
            preview_id = 2L,
            number_of_copies_to_print = 3L,
            goto_money_received = 4L,
            delta_line_item = 5L,
            remove_id = 6L,
            from_barcode_scales = 7L,
            /// <summary>
            /// Used with lstDuplicates when one barcode maps to several products.
            /// </summary>
            exception_duplicate_barcoded = 111L
        }

        public enBarcodeOf BarcodeOf { get; private set; }
        public string Id { get; private set; } = Symb.BOSH;
        /// <summary>
        /// For delta_line_item, Key holds the line item number and Value the quantity.
        /// </summary>
        public PairTorrizo<int, int> Delta { get; private set; } = new PairTorrizo<int, int>();
        public enIntent IntentFor { get; set; }
        public bool IsSuccess { get; private set; }
        public List<string> lstDuplicates { get; private set; } = new List<string>();
        public Is3.BarkodluTerazidenGelenBilgi FromBarcodeScales { get; private set; } = new Is3.BarkodluTerazidenGelenBilgi();

        public static async Task<BarcodeResult> fnProcess(string barkod)
        {
            // IsSuccess starts true and is set to false only when every check below fails.
            BarcodeResult result = new BarcodeResult() { IsSuccess = true };
            barkod = barkod.SafeString();

            // Input that normalizes to Symb.BOSH moves on to money received instead of a lookup.
            if (barkod == Symb.BOSH)
            {
                result.IntentFor = enIntent.goto_money_received;
                return result;
            }

            
            switch (barkod)
            {
                // These three strings are caught before any product lookup, so they never reach
                // the SKU search.
                case "0":
                case "1":
                case "2":
                    result.IntentFor = enIntent.number_of_copies_to_print;
                    result.Id = barkod;
                    return result;
            }

            char ilkchar;            

            ilkchar = Symb.SLASH.SafeString()[0];
            // Delta ürün satırı... örn: /9586/5 veya /1000/2
            if (barkod.StartsWith(ilkchar.ToString()) && barkod.Length > 1 && barkod.Substring(1).Contains(ilkchar))
            {
                List<string> onlardam = barkod.Substring(1).Split(new char[] { ilkchar }).Select(bir => bir.SafeString()).Where(bir => bir != Symb.BOSH).ToList();
                if (onlardam.Count == 2 && int.TryParse(onlardam[0], out int deltalineitem) && int.TryParse(onlardam[1], out int deltaquantity))
                {
                    result.IntentFor = enIntent.delta_line_item;
                    result.Delta.Key = deltalineitem;
                    result.Delta.Value = deltaquantity;
                    return result;
                }
            }

            // The counteragent barcode format comes from the cached settings, and
            // _KontragentlerdeBarkodYok skips this check entirely.
            Is3.Tipler._enKAgBarkdou tipKAgBarkodu = (Is3.Tipler._enKAgBarkdou)Is3.Islemler.Kesh.AyarBu.tipKAgBarkodu;
            if (tipKAgBarkodu != Is3.Tipler._enKAgBarkdou._KontragentlerdeBarkodYok)
            {
                bool kagbarkdix()
                {
                    // The required length defaults to 8 and the required prefix to "0". For
                    // example, StartsWith_2_13_hanelik changes them to 13 and "2", so only a
                    // 13-character input starting with "2" qualifies.
                    int jg_eksiklistehanele = 8;
                    if (tipKAgBarkodu == Is3.Tipler._enKAgBarkdou.StartsWith_0_13_hanelik || tipKAgBarkodu == Is3.Tipler._enKAgBarkdou.StartsWith_2_13_hanelik)
                        jg_eksiklistehanele = 13;
                    int fg_ilk_2_hari_ne_olacak = 0;
                    string ss_tistene_basla = fg_ilk_2_hari_ne_olacak + Symb.BOSH;
                    if (tipKAgBarkodu == Is3.Tipler._enKAgBarkdou.StartsWith_2_13_hanelik || tipKAgBarkodu == Is3.Tipler._enKAgBarkdou.StartsWith_2_8_hanelik)
                    {
                        fg_ilk_2_hari_ne_olacak = 2;
                        ss_tistene_basla = fg_ilk_2_hari_ne_olacak + Symb.BOSH; 
                    }                
                    if (barkod.Length == jg_eksiklistehanele && barkod.StartsWith(ss_tistene_basla))
                        return true;
                    return false;
                }

                if (kagbarkdix())
                {
                    // If no counteragent is found, processing continues with the product checks
                    // below.
                    Is3.Islemler.Kontragent kontragent = Is3.Islemler.Isl_Kontr.fnGet_KAg_BarkodunaGore(barkod);
                    if (kontragent != null)
                    {
                        result.BarcodeOf = enBarcodeOf.counteragent;
                        result.IntentFor = enIntent.selected_id;
                        result.Id = kontragent.Id;
                        return result;
                    }
                }
            }
           

            // Geri al (satır baştaki eksi ile birlikte)
            if (barkod[0] == Symb.MINUS.SafeString()[0])
            {
                string ss_z = barkod.Substring(1).SafeString();
                if (ss_z != Symb.BOSH)
                {                    
                    // The text after the minus is looked up as a product barcode: several matches
                    // give the duplicate result, and one match gives remove_id. With no match, the
                    // whole input, minus included, continues to the normal SKU search.
                    List<string> gyg_ss = Is3.Islemler.Isl_Urunler._fnBuBarkodHangiUrunlereAit(ss_z);
                    if (gyg_ss.Count > 1)
                    {
                        
                        result.IntentFor = enIntent.exception_duplicate_barcoded;
                        result.BarcodeOf = enBarcodeOf.sku;
                        result.lstDuplicates = gyg_ss;
                        return result;                        
                    }
                    else if (gyg_ss.Count == 1)
                    {
                        result.IntentFor = enIntent.remove_id;
                        result.BarcodeOf = enBarcodeOf.sku; 
                        result.Id = gyg_ss.First();
                        return result;
                    }
                }
            }
            // Geri al (satır baştaki eksi ile birlikte)
            

            // SKU
            List<string> bulunanListe = Is3.Islemler.Isl_Urunler._fnBuBarkodHangiUrunlereAit(barkod);
            if (bulunanListe.Count > 1)
            {
                // The cache refresh runs only on this duplicate path and is the only await in the
                // method.
                await Is3.Islemler.Kesh.doRefreshCache(false);
                result.IntentFor = enIntent.exception_duplicate_barcoded;
                result.BarcodeOf = enBarcodeOf.sku;
                result.lstDuplicates = bulunanListe;
                return result;                
            }
            else if (bulunanListe.Count == 1)
            {
                result.IntentFor = enIntent.selected_id;
                result.BarcodeOf = enBarcodeOf.sku;
                result.Id = bulunanListe.First();
                return result;
            }
            else
            {
                // This runs only when no product matched, and a non-null parse result is treated
                // as scale data.
                var sonuc_BarkodluTerazidenGelenBilgi = Is3.BarkodluTerazidenGelenBilgi.ParseInput(barkod);
                if (sonuc_BarkodluTerazidenGelenBilgi != null)
                {
                    result.IntentFor = enIntent.from_barcode_scales;
                    result.BarcodeOf = enBarcodeOf.sku;
                    result.FromBarcodeScales = sonuc_BarkodluTerazidenGelenBilgi;
                    return result;
                }

                // Reached only when no check matched; IntentFor and BarcodeOf keep their defaults.
                result.IsSuccess = false;
                return result;
            }
        }
    }
}
