/*
 * Interprets a barcode scanned or typed into the invoice control by trying a fixed chain of
 * readings and stopping at the first that applies. The order is: empty input, copy-count digits,
 * separator line-quantity commands, counterparty barcodes, minus-prefixed removals, product
 * barcodes, then scale barcodes. Each stage runs only while the handled flag is still false.
 * fnBarkodGirildi retries the whole chain once after a cache refresh, then either reports
 * not-found or plays a sound and resets the barcode box.
 */
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Is3;

public partial class ucFatura : BaseUserControl
{
    private async Task fnBarkodGirildi(string barkod)
    {
        bool islendi = await fnIsGirilenBarkodIslendi(barkod);
        if (!islendi)
        {
            // A miss may come from stale cached data, so the cache is refreshed before a single
            // retry with the same input.
            await Kesh.doRefreshCache(false, null);
            islendi = await fnIsGirilenBarkodIslendi(barkod);
        }

        if (!islendi)
        {
            await fnBarkodTapylmady();
            return;
        }

        if (OrtElz.terminalCur.izinler_Fatura.baska_BarkodTapylanBolsaSesOynat)
        {
            await OrtElz.OnZalsafenPlatform.fnOynatSesBarkodBulundu();
        }

        _txtBoxBarkod.Focus();
        _txtBoxBarkod.Focus();
        if (OrtElz.izFat.oto_BarkodYeriniTemizle)
        {
            _txtBoxBarkod.Text = OrtElz.BOSH;
        }
    }

    private async Task<bool> fnIsGirilenBarkodIslendi(string barkod)
    {
        barkod = Uzantilar_String.SafeString(barkod);
        bool islendi = false;

        // Empty input only moves focus to the paid-amount field, and it marks the input handled so
        // no lookup runs.
        if (barkod == OrtElz.BOSH)
        {
            _fnSetFocus_Ortak(txtAlinanPara);
            islendi = true;
        }

        // The single characters 0, 1 and 2 are consumed even without the permission, so they never
        // reach the product lookup.
        if (!islendi && (barkod == 0.ToString() || barkod == 1.ToString() || barkod == 2.ToString()))
        {
            if (OrtElz.terminalCur.izinler_Fatura.izin_PrintIcinKopyaSayisiniDegistirebilir)
            {
                buModel.PrintKopyaSayisi = long.Parse(barkod);
            }
            islendi = true;
        }

        if (!islendi)
        {
            char ayrac = Uzantilar_String.SafeString(OrtElz.SLASH)[0];
            // With the separator taken as the first character of OrtElz.SLASH, for example '/',
            // input "/3/2" adds 2 to the third normal line.
            if (barkod.StartsWith(ayrac.ToString()) && barkod.Length > 1 && barkod.Substring(1).Contains(ayrac))
            {
                List<string> parcalar = barkod.Substring(1).Split(new[] { ayrac })
                    .Select(bir => Uzantilar_String.SafeString(bir))
                    .Where(bir => bir != OrtElz.BOSH)
                    .ToList();
                // Empty pieces are dropped, so "/3//2" still yields two parts. The line number is
                // 1-based and must fit the normal lines list.
                if (parcalar.Count == 2
                    && int.TryParse(parcalar[0], out int sira)
                    && int.TryParse(parcalar[1], out int miktar)
                    && sira > 0
                    && sira <= buModel.gecerliObje.sluj_kalems_normal.Count)
                {
                    FaturaKalemi kalem = buModel.gecerliObje.sluj_kalems_normal[sira - 1];
                    // A negative amount subtracts, but the result is floored at zero: a count of 3
                    // with -5 gives 0.
                    if (kalem.ekOlcu_Sayisi + miktar >= decimal.Zero)
                    {
                        kalem.ekOlcu_Sayisi += miktar;
                    }
                    else
                    {
                        kalem.ekOlcu_Sayisi = decimal.Zero;
                    }
                    islendi = true;
                }
            }
        }

        if (!islendi)
        {
            // The 13-digit types need 13 characters and the others 8. The "2" types need a leading
            // '2' and the others '0'. A matching counterparty becomes the invoice's id_must1.
            _enKAgBarkdou tip = (_enKAgBarkdou)Kesh.AyarBu.tipKAgBarkodu;
            if (tip != _enKAgBarkdou._KontragentlerdeBarkodYok)
            {
                int uzunluk = 8;
                if (tip == _enKAgBarkdou.StartsWith_0_13_hanelik || tip == _enKAgBarkdou.StartsWith_2_13_hanelik)
                {
                    uzunluk = 13;
                }
                string basi = 0.ToString();
                if (tip == _enKAgBarkdou.StartsWith_2_13_hanelik || tip == _enKAgBarkdou.StartsWith_2_8_hanelik)
                {
                    basi = 2.ToString();
                }
                if (barkod.Length == uzunluk && barkod.StartsWith(basi))
                {
                    Kontragent kontragent = Isl_Kontr.fnGet_KAg_BarkodunaGore(barkod);
                    if (kontragent != null)
                    {
                        buModel.gecerliObje.id_must1 = kontragent.Id;
                        islendi = true;
                    }
                }
            }
        }

        // The input cannot be empty here, because that case was handled first, so indexing the
        // first character is valid.
        if (!islendi && barkod[0] == Uzantilar_String.SafeString(OrtElz.MINUS)[0])
        {
            string ayrilacakBarkod = Uzantilar_String.SafeString(barkod.Substring(1));
            if (ayrilacakBarkod != OrtElz.BOSH)
            {
                List<string> urunIdler = Isl_Urunler._fnBuBarkodHangiUrunlereAit(ayrilacakBarkod);
                if (urunIdler.Count > 1)
                {
                    // More than one matching product is reported as a duplicate and returns true,
                    // so the caller neither retries nor reports not-found.
                    await fnBarkodDuplicateHatasi(urunIdler);
                    return true;
                }
                if (urunIdler.Count == 1)
                {
                    islendi = true;
                    buModel.UrunAyir_NormalBarkkoddan(urunIdler.First());
                }
            }
        }

        if (!islendi)
        {
            List<string> urunIdler = Isl_Urunler._fnBuBarkodHangiUrunlereAit(barkod);
            if (urunIdler.Count > 1)
            {
                await Kesh.doRefreshCache(false, null);
                await fnBarkodDuplicateHatasi(urunIdler);
                return true;
            }
            if (urunIdler.Count == 1)
            {
                await buModel.UrunEkle_NormalBarkoddan(urunIdler.First());
                islendi = true;
            }
        }

        if (!islendi)
        {
            // This is the last fallback. A null result means the input is not a scale barcode, and
            // the method returns false.
            BarkodluTerazidenGelenBilgi teraziBilgisi = BarkodluTerazidenGelenBilgi.ParseInput(barkod);
            if (teraziBilgisi != null)
            {
                await buModel.UrunEkle_BarkodluTeraziden(teraziBilgisi);
                islendi = true;
            }
        }

        return islendi;
    }
}
