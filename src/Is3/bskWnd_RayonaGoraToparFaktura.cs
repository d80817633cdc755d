/*
 * Shows a dialog that lists grouped invoice entries, numbers them and lets the user open or print
 * the invoices of one entry. Each button finds its entry through the sender's Tag. Opening first
 * asks the user to pick one invoice from the group by its code. Printing builds one Excel export
 * from the group's invoices, then prints each variant that the global settings turn on. It reports
 * one success or failure result for the whole run. Escape and clicking outside close the dialog.
 */
using Avalonia.Interactivity;
using Is3.Converters;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using cyrivio;
using AvaCommon;

namespace Is3;

public partial class bskWnd_RayonaGoraToparFaktura : MyDialogPresenter
{
    public List<EkObjeler._RayonaGoraToparFaktura> liste;

    public bskWnd_RayonaGoraToparFaktura()
    {
        InitializeComponent();

        DoCloseOnEscape = true;
        IsLightDismissEnabled = true;
    }

    public bskWnd_RayonaGoraToparFaktura(List<EkObjeler._RayonaGoraToparFaktura> bunlar):this()
    {
        liste = bunlar;
        lb_rayonagorafatlar.ItemsSource = liste;

        // Numbers the entries from 1 in list order, so three entries get 1, 2 and 3.
        for(var j = 0; j < liste.Count; j++) liste[j].sluj_sira_no = j + 1;
    }

    private async void TiklandiFatura(object sender, RoutedEventArgs e)
    {
        var _liste = sender.FromTag<EkObjeler._RayonaGoraToparFaktura>().lst_fatura;
        // The user picks one invoice from the group, with each shown by its KoduTxt; if nothing
        // comes back, nothing opens.
        var gelen = await Helper_Arama.fnBasitArama_ValsGeneric(_liste, bir => bir.KoduTxt, null, null);
        gelen.DoIfNotNull(async tek => await _HyperlinkTiklandi.JenerikTiklama(typeof(Islemler.Fatura), tek.Id, false));
    }

    private async void TiklandiPrint(object sender, RoutedEventArgs e)
    {
        // Printing needs the Must or Haryt summary setting turned on; the Is211 and
        // separate-invoice options alone are not enough.
        if(!OrtElzNonStatic.Instance.isToparPrint_Must_ToparFaktura
            && !OrtElzNonStatic.Instance.isToparPrint_Haryt_ToparFaktura)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.toparFatRayonaGora_mustORurunToparFatAzyndanBiriSaylanmaly).isHaltProcessingNeeded(true);
            return;
        }

        var toparFatRayonObje = sender.FromTag<EkObjeler._RayonaGoraToparFaktura>();

        try
        {
            // Builds the export once, and every enabled print block below reuses it.
            var exportObje = vmPutevoyList._ToparExcelEksport.fnOlusturExcelleri(null, toparFatRayonObje.lst_fatura, toparFatRayonObje.rayon_must);
            var fitToSingleHorizontal = OrtElzNonStatic.Instance.ToparFaktura_FitToSinglePage_Horizontal;
            var fitToSingleVertical = OrtElzNonStatic.Instance.ToparFaktura_FitToSinglePage_Vertical;
            //Hazırla
            if(OrtElzNonStatic.Instance.isToparPrint_Is211_ToparFaktura)
            {
                var memStm = exportObje.fnHazirlaForPrint_Is2011(fitToSingleHorizontal, fitToSingleVertical).GetAsByteArray();
                HataBelirsiz.fnMesajEkle(Helper_Excel.fnNetOffice_print_excel_bytes(memStm, 1L), true);
            };

            if(OrtElzNonStatic.Instance.isToparPrint_Must_ToparFaktura)
            {
                var memStm = exportObje.fnHazirlaForPrint_Topar_Must(fitToSingleHorizontal, fitToSingleVertical).GetAsByteArray();
                HataBelirsiz.fnMesajEkle(Helper_Excel.fnNetOffice_print_excel_bytes(memStm, 1L), true);
            };

            if(OrtElzNonStatic.Instance.isToparPrint_Haryt_ToparFaktura)
            {
                var memStm = exportObje.fnHazirlaForPrint_Topar_Haryt(fitToSingleHorizontal, fitToSingleVertical).GetAsByteArray();
                HataBelirsiz.fnMesajEkle(Helper_Excel.fnNetOffice_print_excel_bytes(memStm, 1L), true);
            };

            if(OrtElzNonStatic.Instance.isToparPrint_AyriMustFatlari)
            {
                // Prints the group's invoices one by one, each awaited before the next.
                foreach (var advFat in toparFatRayonObje.lst_fatura) await vmFatura.fnPrint_Static_YeniFn(advFat, false, 1L);
            };

            // The result is keyed by the first invoice's code, and an exception in any print step
            // goes to the failure report below.
            HataBelirsiz.onPrintResult(true, toparFatRayonObje.lst_fatura[0].KoduTxt, null);
        }
        catch(Exception excp)
        {
            HataBelirsiz.onPrintResult(false, toparFatRayonObje.lst_fatura[0].KoduTxt, excp);
        };
    }
}
