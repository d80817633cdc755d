/*
 * Rejects an envelope whose operations fall in a closed reconciliation period. The general closing
 * record is read from the cache once, as a deep copy. Each invoice is checked with its customer,
 * and each cash movement with both its customer ids; the first failure is returned, otherwise
 * success.
 */
using System;
using Is3.Dil;
using Obnero.Ortak;

namespace Is3.Islemler {
    public static class clsSwerkaZarf {
        public static _IslemSonucu doControl(y_Zarf zrfBu) {
            Swerka_Gulp umumyGulp = HelperJson.DerinKopyaJson<Swerka_Gulp>(Kesh.Get.Tek<Swerka_Gulp>(OrtElz.IdSluj.SwerkaGulp));
            if(Uzantilar_String.isVarElemanBunda<Fatura>(zrfBu.lst_fatura)) {
                foreach(Fatura fat in zrfBu.lst_fatura) {
                    _IslemSonucu netije = doInnerCheck(fat.Tarihi, fat.id_must1, umumyGulp);
                    if(netije.IsFailure) {
                        return netije;
                    }
                }
            }
            foreach(KassaHerekedi kassa in clsParseDiffZarf.verKasalarinHepsini(zrfBu)) {
                _IslemSonucu netije = doInnerCheck(kassa.Tarihi, kassa.id_must1, umumyGulp);
                if(netije.IsFailure) {
                    return netije;
                }
                netije = doInnerCheck(kassa.Tarihi, kassa.id_must2, umumyGulp);
                if(netije.IsFailure) {
                    return netije;
                }
            }
            return _IslemSonucu.verOlumluCevap();
        }

        private static _IslemSonucu doInnerCheck(DateTime tarihIslemin, string idMust, Swerka_Gulp umumyGulp) {
            // The comparison includes the date itself: an operation dated exactly at the closing
            // limit is rejected.
            if(umumyGulp.fnHangiTarihSonunaKadarKapali() >= tarihIslemin) {
                return _IslemSonucu.fnCiktiHata(enYazilar.zarf_gulpUmumyYapykBuCisloda, Array.Empty<string>());
            }
            // Service or no-id values, and ids not cached as Kontragent, skip the per-customer
            // check.
            if(!OrtElz._isSlujOrNoId(idMust) && Kesh.Get.IsVar<Kontragent>(idMust)) {
                Swerka_Gulp mustGulp = Kesh.Get.Kopyasi<Swerka_Gulp>(BazDbInfo.Id_For_SwerkaGulp(idMust));
                if(mustGulp != null && mustGulp.fnHangiTarihSonunaKadarKapali() >= tarihIslemin) {
                    // The error text starts with the customer's display name, followed by the
                    // localized closed-period message.
                    return _IslemSonucu.fnCiktiHata(klYazi.Anx_CLN(Kesh.Get._iSlujKAg(idMust)) + klYazi.ToYazi(enYazilar.zarf_gulpMustYapykBuCisloda, false), Array.Empty<string>());
                }
            }
            return _IslemSonucu.verOlumluCevap();
        }
    }
}
