/*
 * Holds one editable printer record for the view. Selecting by id takes a copy from the cache, and
 * SeciliPrinter then receives a deep copy of it, so edits never touch the object handed over.
 * I_KomutIslet_Islet dispatches the search, add, change and clear commands. Add and change send a
 * further deep copy to the data layer inside a wait window. On success they reload the record by
 * id, so the view shows what was stored.
 */
using System;
using System.Threading.Tasks;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3.VMler
{
	public class vmPrinterUmumy : vmBase
	{
        Is3.Islemler.UmumyPrinter _seciliPrinter = new UmumyPrinter();

        public Is3.Islemler.UmumyPrinter SeciliPrinter
        {
            // The getter replaces a null backing field with a new instance, so readers never get
            // null even after null was assigned.
            get { return OrtElz.IfNull_New(ref _seciliPrinter); }
            set { _seciliPrinter = value; OnPropertyChanged(nameof(SeciliPrinter)); }
        }

        public override async Task onIdSecilince(string _id)
            => await onObjeSecilince(Kesh.Get.Kopyasi<UmumyPrinter>(_id));

        public override async Task onObjeSecilince(_TemelObje_02_Id obj)
        {
            var printer = obj as Islemler.UmumyPrinter;
            // Objects of any other type are ignored, and the current selection stays as it is.
            if (printer == null) return;

            SeciliPrinter = printer.DerinKopyaJson();
        }

        void fnTemizle()
        {
            SeciliPrinter = new Islemler.UmumyPrinter();
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case enKomutIslet._Ara_Generic:
                    var bulunan = await Helper_Arama.fnBasitAramaYap(neAraniyor.Printer);
                    if (bulunan != null)
                        await onIdSecilince(bulunan.TekSonuc_Yen);
                    break;
                case enKomutIslet.EKD_Ekle: await fn_ekle(); break;
                case enKomutIslet.EKD_Degistir: await fn_degistir(); break;
                case enKomutIslet.Baska_Temizle: fnTemizle(); break;
            }
        }

        async Task fn_ekle()
        {
            // In preview mode the whole operation is skipped, including the wait window.
            if (isPreviewMode) return;

            var toEdit = SeciliPrinter.DerinKopyaJson();
            // sluj_ForDml gets its own deep copy from the selected printer, overwriting what the
            // whole-object copy produced.
            toEdit.sluj_ForDml = SeciliPrinter.sluj_ForDml.DerinKopyaJson();

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            var islemSonucu = await Isl_Ortak.Ekle(enAppPart.Kart_PrinterGenel, toEdit, doRefreshCacheBeforeAndAfter: true);

            toEdit.DmlResultOf_Ekle(islemSonucu);
            // The reload runs only when no halt is needed, and the wait window is stopped in both
            // branches.
            if (!await islemSonucu.isHaltProcessingNeeded())
                await onIdSecilince(toEdit.Id);
            
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }

        async Task fn_degistir()
        {
            if (isPreviewMode) return;

            var toEdit = SeciliPrinter.DerinKopyaJson();
            toEdit.sluj_ForDml = SeciliPrinter.sluj_ForDml.DerinKopyaJson();

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

            var islemSonucu = await Isl_Ortak.Degistir(enAppPart.Kart_PrinterGenel, toEdit, doRefreshCacheBeforeAndAfter: true);

            toEdit.DmlResultOf_Degistir(islemSonucu);
            if (!await islemSonucu.isHaltProcessingNeeded())
                await onIdSecilince(toEdit.Id);
            
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }
    }
}
