/*
 * Edits the conversion rate between two Walyuta ids, held as separate fields rather than one
 * object. Changing either id looks up the cached Kurs_Walyuta for that pair and the current
 * conversion rate, so rate_current and aktifStatus follow the chosen pair. fnDegistir refreshes
 * the cache and rebuilds the record from the fields. It then updates the cached record with that
 * id, or adds a new one, and calls fnKapatAfterSuccessfulEdit when the save succeeded.
 */
using Avalonia.Media;
using Avalonia.Media.TextFormatting;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Threading.Tasks;
using static Obnero.Ortak.enAppPart;

namespace Is3.VMler
{
    public class vmWalyuta_Kurs : vmBase
    {
        /// <summary>
        /// Both id setters run slujFn_AtamaYapRateCurrent, which overwrites rate_current and
        /// aktifStatus.
        /// </summary>
        private string _id_walyuta_from; public string id_walyuta_from { get => _id_walyuta_from; set { _id_walyuta_from = value; OnPropertyChanged(); slujFn_AtamaYapRateCurrent(); } }
        private string _id_walyuta_to; public string id_walyuta_to { get => _id_walyuta_to; set { _id_walyuta_to = value; OnPropertyChanged(); slujFn_AtamaYapRateCurrent(); } }
        private decimal _rate_current; public decimal rate_current { get => _rate_current; set { _rate_current = value; OnPropertyChanged(); } }
        private long _aktifStatus; public long aktifStatus { get => _aktifStatus; set { _aktifStatus = value; OnPropertyChanged(); } }
        /// <summary>
        /// Optional callback run after a successful save. If it is left null, nothing happens.
        /// </summary>
        public Action fnKapatAfterSuccessfulEdit;
        public override async Task onIdSecilince(string _id)
        {
            await onObjeSecilince(Islemler.Kesh.Get.Kopyasi<Islemler.Kurs_Walyuta>(_id));
        }
        public override async Task onObjeSecilince(_TemelObje_02_Id obj)
        {
            if (!(obj is Islemler.Kurs_Walyuta kewPar))
            {
                return;
            }
            // The ids are set first because their setters reset rate_current and aktifStatus. The
            // object's own values are then written over those.
            id_walyuta_from = kewPar.IdWalyuta_From;
            id_walyuta_to = kewPar.IdWalyuta_To;
            rate_current = kewPar.RateCurrent;
            aktifStatus = kewPar.StatusIsAktif;
        }
        public vmWalyuta_Kurs()
        {
            fnTemizle();
        }
        void fnTemizle()
        {
            // Both ids start at OrtElz.IdSluj.Walyuta, so the starting pair has the same id on
            // both sides.
            id_walyuta_from = OrtElz.IdSluj.Walyuta;
            id_walyuta_to = OrtElz.IdSluj.Walyuta;
            aktifStatus = enObjeStatusu.Aktif.Degeri();
            slujFn_AtamaYapRateCurrent();
        }
        async Task fnDegistir()
        {
            // The cache is refreshed first so the lookup below sees current data. A failed refresh
            // stops the save.
            var s = await Islemler.Kesh.doRefreshCache();
            if (await UzantilarOrtak.isHaltProcessingNeeded(s, true)) return;
            Islemler.Kurs_Walyuta simdiObje = Islemler.Kurs_Walyuta._fnYenisi();
            simdiObje.RateCurrent = rate_current;
            simdiObje.IdWalyuta_From = id_walyuta_from;
            simdiObje.IdWalyuta_To = id_walyuta_to;
            simdiObje.StatusIsAktif = aktifStatus;
            // The Id is computed by slujFn_virtual_id after the fields are set, and the cache
            // lookup below uses it to choose between an update and an add.
            simdiObje.Id = simdiObje.slujFn_virtual_id();
            var benimBuldugum = Islemler.Kesh.Get.Kopyasi<Islemler.Kurs_Walyuta>(simdiObje.Id);
            if (benimBuldugum != null)
            {
                // The cached dokuman_rev is copied onto the new object before the change is sent.
                simdiObje.dokuman_rev = benimBuldugum.dokuman_rev;
                s = await this._fnBaseEKD_Degistir(enAppPart.Kart_Walyuta_Kurs, simdiObje);
            }
            else
            {
                s = await this._fnBaseEKD_Ekle(enAppPart.Kart_Walyuta_Kurs, simdiObje);
            }
            if (!await UzantilarOrtak.isHaltProcessingNeeded(s, true))
            {
                fnKapatAfterSuccessfulEdit?.Invoke();
            }
        }
        /// <summary>
        /// Only EKD_Degistir saves, and it covers both new and existing pairs.
        /// </summary>
        public override async Task I_KomutIslet_Islet(Islemler.enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case Islemler.enKomutIslet.EKD_Degistir: await fnDegistir(); break;
                case Islemler.enKomutIslet._Ara_Generic:
                    var simdiBulan = await Islemler.Helper_Arama.fnBasitAramaYap(Islemler.neAraniyor.Kurs_Walyuta);
                    if (simdiBulan != null)
                    {
                        await onIdSecilince(simdiBulan.TekSonuc_Yen);
                    }
                    break;
                case Islemler.enKomutIslet.Baska_Temizle: fnTemizle(); break;
                default: break;
            }
        }
        private void slujFn_AtamaYapRateCurrent()
        {
            // A cached record for the pair supplies aktifStatus; without one, aktifStatus falls
            // back to Aktif. rate_current is always taken from verConversionRate, not from the
            // cached record.
            var s = Islemler.Kesh.Get.Kopyasi<Islemler.Kurs_Walyuta>(BazDbInfo.Id_For_KursWalyuta(id_walyuta_from, id_walyuta_to));
            if (s != null)
            {
                aktifStatus = s.StatusIsAktif;
            }
            else
            {
                aktifStatus = enObjeStatusu.Aktif.Degeri();
            }
            rate_current = Islemler.Kesh.walyuta_baska.verConversionRate(id_walyuta_from, id_walyuta_to);
        }
    }
}
