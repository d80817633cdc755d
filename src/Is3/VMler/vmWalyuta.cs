/*
 * Edits one Walyuta record in gecerliObje through the base add and change helpers. A search or an
 * id selection loads the DerinKopyaJson result of the cached object. A successful add clears the
 * form, and a successful change reloads the record from the cache by Id.
 */
using Obnero.Ortak;
using System;
using System.Threading.Tasks;

namespace Is3.VMler
{
    public class vmWalyuta : vmBase
    {
        private Islemler.Walyuta _gecerliObje;
        public Islemler.Walyuta gecerliObje { get => OrtElz.IfNull_New(ref _gecerliObje); set { _gecerliObje = value; OnPropertyChanged(); } }
        /// <summary>
        /// The constructor starts from a new Walyuta through fnTemizle.
        /// </summary>
        public vmWalyuta()
        {
            fnTemizle();
        }
        /// <summary>
        /// Skipped in preview mode. The form is cleared only when the result of _fnBaseEKD_Ekle
        /// does not call for halting.
        /// </summary>
        async Task fnEkle()
        {
            if (isPreviewMode) return;
            if (!await UzantilarOrtak.isHaltProcessingNeeded(await this._fnBaseEKD_Ekle(enAppPart.Kart_Walyuta, gecerliObje), true))
            {
                fnTemizle();
            }
        }
        /// <summary>
        /// Skipped in preview mode. After a successful change, gecerliObje is reloaded from the
        /// cache by its Id.
        /// </summary>
        async Task fnDegistir()
        {
            if (isPreviewMode) return;
            if (!await UzantilarOrtak.isHaltProcessingNeeded(await this._fnBaseEKD_Degistir(enAppPart.Kart_Walyuta, gecerliObje), true))
            {
                await onIdSecilince(gecerliObje.Id);
            }
        }
        void fnTemizle()
        {
            gecerliObje = new Islemler.Walyuta();
        }
        public override async Task onIdSecilince(string _id)
        {
            await onObjeSecilince(Islemler.Kesh.Get.Kopyasi<Islemler.Walyuta>(_id));
        }
        /// <summary>
        /// Ignores null and objects of other types, leaving gecerliObje unchanged.
        /// </summary>
        public override async Task onObjeSecilince(Islemler._TemelObje_02_Id obj)
        {
            if (!(obj is Islemler.Walyuta otomokore)) { return; }
            gecerliObje = otomokore.DerinKopyaJson();
        }
        public override async Task I_KomutIslet_Islet(Islemler.enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case Islemler.enKomutIslet.EKD_Ekle: await fnEkle(); break;
                case Islemler.enKomutIslet.EKD_Degistir: await fnDegistir(); break;
                case Islemler.enKomutIslet.Baska_Temizle: fnTemizle(); break;
                case Islemler.enKomutIslet._Ara_Generic:
                    var simdiBulan = await Islemler.Helper_Arama.fnBasitAramaYap(Islemler.neAraniyor.Walyuta);
                    if (simdiBulan != null)
                    {
                        await onIdSecilince(simdiBulan.TekSonuc_Yen);
                    }
                    break;

                default: break;
            }
        }
    }
}
