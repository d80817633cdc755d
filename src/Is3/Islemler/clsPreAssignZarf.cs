/*
 * Fills derived fields on an envelope and an invoice before they are stored. doAssignTerminalInfo
 * sets the ypn fields from the terminal, marks the envelope active and resets the yln fields to
 * empty or no-id values. doAssign settles payment type and the linked payment record from the
 * invoice's description, then rewrites promo lines and the card prices on every line.
 */
using System;
using System.Linq;
using Is3.Desc;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler {
    public static class clsPreAssignZarf {
        public static void doAssignTerminalInfo(y_Zarf bunu, Terminal ulanyjy) {
            bunu.ypn_terminal = ulanyjy.Id;
            bunu.ypn_isci = OrtElz.IdSluj.Kontragent;
            bunu.StatusIsAktif = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
            bunu.yln_bellik = OrtElz.BOSH;
            bunu.yln_tarihi = DateTime.Now;
            bunu.yln_isci = OrtElz.CouchNoId;
            bunu.yln_terminal = OrtElz.CouchNoId;
        }

        public static void doAssign(Fatura yen) {
            descFatura desc = GiveDescription.fnDescFat(yen.Tipi);
            // Forced to Veresiye when cash is not allowed, which then also drops the payment
            // record below.
            if(!desc.isNakitOdenebilir) {
                yen.odemeTipi = YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye);
            }
            if(desc.musteri == null) {
                yen.id_must1 = OrtElz.IdSluj.Kontragent;
            }
            if(yen.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Veresiye)) {
                yen.nakitYaParcaOdeme = null;
            }
            if(yen.nakitYaParcaOdeme != null) {
                yen.nakitYaParcaOdeme.id_must1 = yen.id_must1;
                yen.nakitYaParcaOdeme.id_defter1 = yen.id_defter;
                yen.nakitYaParcaOdeme.Tipi = YrdStrFormat.Degeri(enKasIslTipi.giren_Tolegden);
                yen.nakitYaParcaOdeme.Tarihi = yen.Tarihi;
                // Only a Nakit invoice copies its total into the payment amount; other payment
                // types keep the amount already set.
                if(yen.odemeTipi == YrdStrFormat.Degeri(enFatTipi_Odemenin.Nakit)) {
                    yen.nakitYaParcaOdeme.Miktari = yen.ToplamPara;
                }
            }
            yen.Bellik = Uzantilar_String.SafeString(yen.Bellik);

            OrtElz.DoForEach<FaturaKalemi>(yen.lstKalems.Where(bir => bir.IsPromo), bir => {
                // If cascading was suppressed on a line, the flag is cleared for these two
                // assignments and then restored, so the zeroing cascades while the line's flag
                // ends as it was.
                bool suppressed = bir.sluj_fSuppressCascadingChanges;
                OrtElz.DoIfTrue(suppressed, () => { bir.sluj_fSuppressCascadingChanges = false; });
                bir.iskonto = 0m;
                bir.esasOlc_FiyatBiri_Iskosuz = 0m;
                OrtElz.DoIfTrue(suppressed, () => { bir.sluj_fSuppressCascadingChanges = true; });
            });

            OrtElz.DoForEach<FaturaKalemi>(yen.lstKalems, bir => {
                // Prices are zeroed first, so a line without a product keeps 0 instead of an old
                // snapshot.
                bir.kart_urun_alish_fiyati = 0m;
                bir.kart_urun_satish_fiyati = 0m;
                bir.kart_urun_minimum_satish_fiyati = 0m;
                bir.kart_urun_4th_price = 0m;
                Urun urun = bir.slujUrunBu;
                if(urun != null) {
                    // Each card price is stored converted to the main currency through the
                    // product.
                    bir.kart_urun_alish_fiyati = Isl_Urunler.verTemelFiyati_anaDovuzde(urun.temelAlisFiyati, urun);
                    bir.kart_urun_satish_fiyati = Isl_Urunler.verTemelFiyati_anaDovuzde(urun.temelSatisFiyati, urun);
                    bir.kart_urun_minimum_satish_fiyati = Isl_Urunler.verTemelFiyati_anaDovuzde(urun.minimumSatisFiyati, urun);
                    bir.kart_urun_4th_price = Isl_Urunler.verTemelFiyati_anaDovuzde(urun.price4th, urun);
                }
                bir.Bellik = Uzantilar_String.SafeString(bir.Bellik);
            });
        }
    }
}
