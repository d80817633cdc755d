/*
 * Edits one UmumySkidka object held in buObj. It loads the object from the cache, saves it as a
 * new or changed record, clears it, picks allowed and blocked products, and previews the price the
 * rule gives. I_KomutIslet_Islet routes commands to these methods. Loading goes through
 * onIdSecilince and then onObjeSecilince, which stores the result of DerinKopyaJson rather than
 * the cached object. After a save, isHaltProcessingNeeded decides whether the form is cleared
 * (after an add) or reloaded from the cache (after a change).
 */
using Obnero.Ortak;
using Is3.Dil;
using Is3.Tipler;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.VMler
{
    public class vmUrun_IskolarGenel : vmBase
    {
        private Islemler.UmumySkidka _buObj = new Islemler.UmumySkidka();
        /// <summary>
        /// The getter passes the backing field by reference through IfNull_New before returning it.
        /// </summary>
        public Islemler.UmumySkidka buObj { get => OrtElz.IfNull_New(ref _buObj); set { _buObj = value; OnPropertyChanged(); } }
        public override async Task onIdSecilince(string _id)
        {
            await onObjeSecilince(Islemler.Kesh.Get.Kopyasi<Islemler.UmumySkidka>(_id));
        }
        public override async Task onObjeSecilince(Islemler._TemelObje_02_Id obj)
        {
            // Null, and objects of any other type, are ignored, and buObj stays as it was.
            if (!(obj is Islemler.UmumySkidka otomokore)) { return; }
            buObj = otomokore.DerinKopyaJson();
        }
        /// <summary>
        /// Does nothing in preview mode. The wait window opens before the save and closes after the
        /// result has been reported and the form possibly cleared.
        /// </summary>
        public async Task fnEkle()
        {
            if (isPreviewMode) return;
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            var s = await Islemler.Isl_Ortak.Ekle<Islemler.UmumySkidka>(enAppPart.Kart_IskoGenel, buObj, true);
            Islemler.HataBelirsiz.DmlResultOf_Ekle<Islemler.UmumySkidka>(buObj, s);
            // The form is cleared only when the save result does not call for halting, so a failed
            // add keeps the user's input.
            if (!await UzantilarOrtak.isHaltProcessingNeeded(s, true)) { fnTemizle(); }
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }
        public async Task fnDegistir()
        {
            if (isPreviewMode) return;
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            var s = await Islemler.Isl_Ortak.Degistir<Islemler.UmumySkidka>(enAppPart.Kart_IskoGenel, buObj, true);
            Islemler.HataBelirsiz.DmlResultOf_Degistir<Islemler.UmumySkidka>(buObj, s);
            // After a successful change, the object is reloaded from the cache by its Id, which
            // replaces the edited copy.
            if (!await UzantilarOrtak.isHaltProcessingNeeded(s, true)) { await onIdSecilince(buObj.Id); }
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }
        private void fnTemizle()
        {
            buObj = new Islemler.UmumySkidka();
        }
        public override async Task I_KomutIslet_Islet(Islemler.enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case Islemler.enKomutIslet.EKD_Ekle: await fnEkle(); break;
                case Islemler.enKomutIslet.EKD_Degistir: await fnDegistir(); break;
                case Islemler.enKomutIslet.Baska_Temizle: fnTemizle(); break;
                case Islemler.enKomutIslet._Ara_Generic:
                    // A null search result leaves the form unchanged. Otherwise the single chosen
                    // id is loaded.
                    var simdiBulan = await Islemler.Helper_Arama.fnBasitAramaYap(Islemler.neAraniyor.IskontoGenel);
                    if (simdiBulan != null)
                    {
                        await onIdSecilince(simdiBulan.TekSonuc_Yen);
                    }
                    break;

                default: break;
            }
        }
        /// <summary>
        /// The current izinli_Urun is passed into the search, and the callback adds
        /// enUrunTipi.Normal to nonUser_lstSkuTypes on the search parameters. A null result keeps
        /// the old selection. A result of another type sets izinli_Urun to null.
        /// </summary>
        public async Task fnSearch_Urun_Izinli()
        {
            var sim = await Islemler.Helper_Arama.fnBasitAramaYap(Islemler.neAraniyor.Urun, true, buObj.izinli_Urun, p =>
            {
                p.fnConvertTo<AraPar_Urun>().nonUser_lstSkuTypes.Add(Tipler.enUrunTipi.Normal.Degeri());
            });
            if (sim != null)
            {
                buObj.izinli_Urun = sim as Bulunanlar<AraPar_Urun>;
            }
        }
        /// <summary>
        /// Works the same way as fnSearch_Urun_Izinli, but reads and writes yasakli_Urun.
        /// </summary>
        public async Task fnSearch_Urun_Yasakli()
        {
            var sim = await Islemler.Helper_Arama.fnBasitAramaYap(Islemler.neAraniyor.Urun, true, buObj.yasakli_Urun, p =>
            {
                p.fnConvertTo<AraPar_Urun>().nonUser_lstSkuTypes.Add(Tipler.enUrunTipi.Normal.Degeri());
            });
            if (sim != null)
            {
                buObj.yasakli_Urun = sim as Bulunanlar<AraPar_Urun>;
            }
        }
        /// <summary>
        /// Uses only the first product in izinli_Urun. The message shows its name, its
        /// slujFytStsTemelAnaDovuzde price and the price after this rule. It returns silently if
        /// there is no object or no selection, or if the first id is not in the cache.
        /// </summary>
        public async Task fnTiklandiMisaliniVer()
        {
            if (buObj == null) return;
            if (buObj.izinli_Urun == null) return;
            var grslr = buObj.izinli_Urun.GenelSonucListesi;
            if (grslr.isYokElemanBunda()) return;
            if (Islemler.Kesh.Get.IsYok<Islemler.Urun>(grslr.First())) return;
            var simdiki = Islemler.Kesh.Get.Tek<Islemler.Urun>(grslr.First());
            string bilgi = enYazilar.common_skuProductSingular.Anx_CLN() + simdiki.I_sluj_Adi.SafeString().Anx_NL().Anx_NL().Anx_NL()
            + enYazilar.UI_Frm_Isko_satysBaha.Anx_CLN() + simdiki.slujFytStsTemelAnaDovuzde.ParayiFormatla().Anx_NL().Anx_NL()
            + enYazilar.UI_Frm_Isko_skidkalyBaha.Anx_CLN();
            var gecerliStt = buObj;
            // For any slujFiyatTipi other than TemeldenAyir and TemeleEkle, yuzde itself is shown
            // as the resulting price. For those two types, the percent is taken off or added to
            // the base price, with 4 passed as the last argument. If fnPercent_Subtract removes
            // the percentage, a base of 200 with yuzde 10 shows 180.
            decimal donecekFiyat = gecerliStt.yuzde;
            if (gecerliStt.slujFiyatTipi == Tipler.enEkFiyatTipleri.TemeldenAyir)
            {
                donecekFiyat = simdiki.slujFytStsTemelAnaDovuzde.fnPercent_Subtract(gecerliStt.yuzde, 4);
            }
            else if (gecerliStt.slujFiyatTipi == Tipler.enEkFiyatTipleri.TemeleEkle)
            {
                donecekFiyat = simdiki.slujFytStsTemelAnaDovuzde.fnPercent_Add(gecerliStt.yuzde, 4);
            }
            bilgi = bilgi + donecekFiyat.ParayiFormatla();
            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(bilgi);
        }

    }
}
