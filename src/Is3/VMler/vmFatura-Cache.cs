/*
 * Saves the invoice being edited as a new record and then runs the follow-up steps. Preview mode
 * or a failed repeat-insert check ends it early. Outside full app mode the invoice is only stored
 * locally. Otherwise it refreshes the cache, checks the session, builds an envelope and inserts
 * it, and then runs the after-save steps.
 */
using Avalonia.Media;
using Is3.Islemler;
using Is3.Tipler;
using Is3.POS;
using Obnero.Ortak;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.Dil;


namespace Is3.VMler;

public partial class vmFatura : vmBase
{
    public async Task fnEkle()
    {
        if (this.isPreviewMode)
            return;

        // Any insert that this check rejects for invoices returns silently.
        if (OrtElz.isGectiSaniyeler(neAraniyor.Fatura, enDbIslemi.Ekle, 2) is false)
            return;


        if (OrtElz.IsAppMode_Full is false)
        {
            // The message is shown only when the local save result needs no halt, and the method
            // returns either way.
            var islemSonucu_yatda = await this.fnLocalSlujFatYatdaSakla();
            if (await islemSonucu_yatda.isHaltProcessingNeeded(true) is false)
                HataBelirsiz.fnMesajEkle(enYazilar.slujLocalGaralama_yatdaSaklandy);
            return;
        }


        // Cache refresh and session check come before any invoice is built, so a halt in either
        // leaves nothing changed.
        var islemSonucu_mh = await Kesh.doRefreshCache(forceControl: true);
        if (await islemSonucu_mh.isHaltProcessingNeeded(false))
            return;


        var islemSonucu = await clSessionControl.fnSessionCheck();
        if (await islemSonucu.isHaltProcessingNeeded(false))
            return;

        if (OrtElz.izFat.oto_Tarihi)
            this.gecerliObje.Tarihi = Kesh.LastServerTimeRead;

        this.gecerliObje.autoChekPrintSayisi = this.PrintKopyaSayisi;
        var neden_yonLsr = new List<string>();

        // The insert copy is flagged as standalone, not part of a group.
        Fatura objFatura = clsCalcZarf.fnMake_invoiceForInsert(this.gecerliObje);
        objFatura.isGruptaIlk = false;
        objFatura.isGrupParcasi = false;

        // A one-item list goes into the envelope, and neden_yonLsr gathers reasons later handed to
        // fnEkle_Inner.
        islemSonucu = await clsPreCheckZarf.fnConstructEnvelope(objFatura.fnTekObjeListeHalinde<Fatura>(), true, false,  neden_yonLsr);
        if(islemSonucu.IsFailure)
            return;

        y_Zarf zarf = islemSonucu.fnGetTag<y_Zarf>();


        if (OrtElz.terminalCur.izinler_Fatura.baska_fatEkledenOnceTasdikIstenilsin)
        {
            // Declining returns before anything is saved.
            var sonVer = await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.UI_Frm_Fat_BuFaturaEklensinmiSorusu));
            if (sonVer is false)
            {
                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                return;
            }
        }

        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

        islemSonucu = await vmFatura.fnEkle_Inner(enAppPart.Faktura_Normal, zarf, neden_yonLsr);
        if (await islemSonucu.isHaltProcessingNeeded(true))
            return;


        await OrtElz.AfterEkdFatKasa_UpdateVmKagent();


        y_Zarf veri = vmPutevoyList.tryToParseFromResponse(islemSonucu);
        var readList = veri?.lst_fatura;

        // With no parsed list, null is passed on and the selection step below falls back to the
        // id.
        Fatura _fDegisken = readList?.FirstOrDefault();
        Fatura fatBackup = Isl_Fatura._fnDbdenYukle(_fDegisken);


        // Only an outgoing sale paid with Nakit or Parca opens the drawer.
        if (OrtElz.izFat.oto_OpenCashDrawer &&
            objFatura.Tipi == enFatTipi.CIKAN_SATILAN.Degeri() &&
            (objFatura.odemeTipi == enFatTipi_Odemenin.Nakit.Degeri() || objFatura.odemeTipi == enFatTipi_Odemenin.Parca.Degeri()))
        {
            await Ayar_CashDrawer.fnOpenTheDrawer();
        }


        if (OrtElz.izFat.oto_PrintCek)
        {
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.common_printJobHasStarted);
            await vmFatura.fnPrint_Static_YeniFn(objFatura, true, this.PrintKopyaSayisi);
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        }

        var islemSonucu2 = await Obnero.Ortak.OrtElz.fnSmsAfterEkle_FatKasa(objFatura);
        // An SMS failure is only reported and does not stop the steps after it.
        if (islemSonucu2.IsFailure)
            HataBelirsiz.fnMesajEkle(islemSonucu2, true);


        #region Eklediğini RAmde tut, isteyen seçince DB den getirsin.

        if (OrtElz.izFat.oto_EkledenSonraTemizle)
            fnTemizle();
        else if (fatBackup != null)
            await onObjeSecilince(fatBackup);
        else
            await onIdSecilince(objFatura.Id);


        // The copy count is reset after printing has used it.
        this.PrintKopyaSayisi = OrtElz.LongNoId;


        #endregion

    }
}
