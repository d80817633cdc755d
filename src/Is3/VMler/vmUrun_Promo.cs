/*
 * Edits one PromoUrunun held in buPromo together with its slujKendisi part, which is kept
 * separately in kendisi for binding. Setting buPromo also repoints kendisi and calls
 * fnInvalidateShertAdlaraini on its Formulasy. Saves work on the DerinKopyaJson result of buPromo
 * with the current kendisi attached, so buPromo itself is not passed to the save. A successful add
 * clears the form, and a successful change reloads it from the cache. fnUrunAra adds searched
 * product ids to the urns list of a _PromoHarytSherti.
 */
using Obnero.Ortak;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.VMler
{
    public class vmUrun_Promo : vmBase
    {
        private Islemler.PromoUrunun _buPromo;
        /// <summary>
        /// kendisi is assigned before Formulasy is used, and the kendisi setter passes its field
        /// through IfNull_New before Formulasy is reached.
        /// </summary>
        public Islemler.PromoUrunun buPromo { get => _buPromo; set { _buPromo = value; OnPropertyChanged(); kendisi = value?.slujKendisi; kendisi.Formulasy.fnInvalidateShertAdlaraini(); } }
        private Islemler._PromoTopary _kendisi = new Islemler._PromoTopary();
        public Islemler._PromoTopary kendisi { get => _kendisi; set { _kendisi = value; OrtElz.IfNull_New<Islemler._PromoTopary>(ref _kendisi); OnPropertyChanged(); } }
        /// <summary>
        /// The constructor runs fnTemizle, so buPromo and kendisi start from a new PromoUrunun.
        /// </summary>
        public vmUrun_Promo()
        {
            fnTemizle();
        }
        public async Task fnEKD_Ekle()
        {
            if (isPreviewMode) return;
            var kopyasi = buPromo.DerinKopyaJson();
            // The separately edited kendisi is put on the copy, so the edits made to kendisi are
            // what gets saved as slujKendisi.
            kopyasi.slujKendisi = kendisi;
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            var s = await Islemler.Isl_Ortak.Ekle<Islemler.PromoUrunun>(enAppPart.Kart_PromoGenel, kopyasi, true);
            Islemler.HataBelirsiz.DmlResultOf_Ekle<Islemler.PromoUrunun>(kopyasi, s);
            if (!await UzantilarOrtak.isHaltProcessingNeeded(s, true)) { fnTemizle(); }
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }
        public async Task fnEKD_Degistir()
        {
            if (isPreviewMode) return;
            var kopyasi = buPromo.DerinKopyaJson();
            kopyasi.slujKendisi = kendisi;
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            var s = await Islemler.Isl_Ortak.Degistir<Islemler.PromoUrunun>(enAppPart.Kart_PromoGenel, kopyasi, true);
            Islemler.HataBelirsiz.DmlResultOf_Degistir<Islemler.PromoUrunun>(kopyasi, s);
            // Reloads by the saved copy's Id, so buPromo and kendisi are replaced with the cached
            // version.
            if (!await UzantilarOrtak.isHaltProcessingNeeded(s, true)) { await onIdSecilince(kopyasi.Id); }
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }
        public void fnEKD_Sil()
        {
        }
        public void fnTemizle()
        {
            buPromo = new Islemler.PromoUrunun();
        }
        public override async Task onIdSecilince(string _id)
        {
            await onObjeSecilince(Islemler.Kesh.Get.Kopyasi<Islemler.PromoUrunun>(_id));
        }
        public override async Task onObjeSecilince(Islemler._TemelObje_02_Id obj)
        {
            // Objects of other types, and null, are ignored.
            if (obj is Islemler.PromoUrunun wpr)
            {
                buPromo = wpr.DerinKopyaJson();
            }
        }
        public override async Task I_KomutIslet_Islet(Islemler.enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case Islemler.enKomutIslet.EKD_Ekle: await fnEKD_Ekle(); break;
                case Islemler.enKomutIslet.EKD_Degistir: await fnEKD_Degistir(); break;
                case Islemler.enKomutIslet.EKD_Sil: fnEKD_Sil(); break;
                case Islemler.enKomutIslet.Baska_Temizle: fnTemizle(); break;
                case Islemler.enKomutIslet._Ara_Generic:
                    var simdiBulan = await Islemler.Helper_Arama.fnBasitAramaYap(Islemler.neAraniyor.PromoAksiya);
                    if (simdiBulan != null)
                    {
                        await onIdSecilince(simdiBulan.TekSonuc_Yen);
                    }
                    break;

                default: break;
            }
        }
        /// <summary>
        /// Returns without searching when bununIcine is null. Condition products are searched among
        /// normal SKUs with no extra filter. Otherwise sadecePromoUrunleriniGoster is set on the
        /// search parameters.
        /// </summary>
        public async Task fnUrunAra(Islemler._PromoHarytSherti bununIcine, bool isShartUrunuAraniyor)
        {
            if (bununIcine == null) return;
            I_Bulunanlar sim = null;

            if (isShartUrunuAraniyor)
            {
                sim = await Islemler.Helper_Wpf.fnSearchForSku_BySkuType_Normal(true, null);
            }
            else
            {
                sim = await Islemler.Helper_Wpf.fnSearchForSku_BySkuType_Normal(true, par =>
                {
                    par.sadecePromoUrunleriniGoster = true;
                });
            }

            if (sim != null)
            {
                // Results are ordered by Kesh._Sirala before adding, so new entries join urns in
                // that order.
                var grslr = Islemler.Kesh._Sirala(sim.GenelSonucListesi, Islemler.neAraniyor.Urun);
                foreach (var birUrun in grslr)
                {
                    // Ids already present as a Key are skipped, so existing entries keep their
                    // values and repeats are not added. New entries start with 0.
                    if (bununIcine.urns.FirstOrDefault(kvp => kvp.Key == birUrun) == null)
                    {
                        bununIcine.urns.Add(new Ikili<string, decimal>(birUrun, 0));
                    }
                }
            }
        }
    }
}
