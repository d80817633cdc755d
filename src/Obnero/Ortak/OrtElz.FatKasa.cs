using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using LANTAFEN;
using static Is3.myPosYrd;

namespace Obnero.Ortak;

/// <summary>
/// What follows a saved invoice or cash transaction: the customer cards and the customer's text
/// message.
/// </summary>
public static partial class OrtElz
{
    /// <summary>
    /// Open customer cards whose balance was shown read it again, so they include the transaction
    /// just saved.
    /// </summary>
    public static async Task AfterEkdFatKasa_UpdateVmKagent(object bu = null)
    {
        if (UiUtils.TabsOfTheApp == null) return;
        var acik = UiUtils.TabsOfTheApp.OfType<Control>().Select(bir => bir.DataContext).OfType<vmKAgent>().ToList();
        foreach (var vm in acik)
        {
            if (vm.wasBalanceCalculated) await vm.fnOkuTransactions();
        }
    }

    /// <summary>
    /// With the setting on, the customer gets the saved invoice as a text message on the mobile
    /// number of the card. No setting or no number sends nothing.
    /// </summary>
    public static async Task<_IslemSonucu> fnSmsAfterEkle_FatKasa(Fatura fat)
    {
        if (YerliAyar.AyarlarBaska.get_AyarBaska().ekleninceFatKasaMusteriyeSmsGonder != true) return _IslemSonucu.verOlumluCevap();
        return await _fnSmsGonder(fat.id_must1, fnFat2strlst_forsms(await CekIcin_Fatura.fnHesapla(fat)));
    }

    /// <summary>
    /// Sends the chosen invoices or cash transactions, each to its own customer. Failures are
    /// shown together at the end.
    /// </summary>
    public static async Task fnSendSmsBunlara(neAraniyor neyi)
    {
        I_Bulunanlar gzl = await Helper_Arama.fnBasitAramaYap(neyi, cokluAramaYapilsin: true);
        if (gzl == null) return;

        var hatalar = new List<string>();
        await OnZalsafenPlatform.fnBeklePenceresi_Start();
        foreach (var id in gzl.GenelSonucListesi)
        {
            _IslemSonucu sonuc;
            if (neyi == neAraniyor.Kasa)
            {
                KassaHerekedi kasa = await YerliDb.GetBy.Id_Zarfdan_Kasayi(id);
                if (kasa == null) { hatalar.Add(klYazi.dbDenOkunamadi(neAraniyor.Kasa)); continue; }
                sonuc = await _fnSmsGonder(kasa.id_must1, fnKasa2strlst_forsms(await CekIcin_Makbuz.fnHesapla(kasa)));
            }
            else
            {
                Fatura fat = await Isl_Fatura._fnDbdenYukle(id);
                if (fat == null) { hatalar.Add(klYazi.dbDenOkunamadi(neAraniyor.Fatura)); continue; }
                sonuc = await _fnSmsGonder(fat.id_must1, fnFat2strlst_forsms(await CekIcin_Fatura.fnHesapla(fat)));
            }
            if (sonuc.IsFailure) hatalar.Add(sonuc.fnVerHataMesajini());
        }
        await OnZalsafenPlatform.fnBeklePenceresi_Stop();

        if (hatalar.Count > 0)
        {
            await OnZalsafenPlatform.MsgBox_Hata(string.Join(NEWLINE, hatalar));
        }
    }

    private static async Task<_IslemSonucu> _fnSmsGonder(string idMust, List<string> setirler)
    {
        if (setirler.isYokElemanBunda()) return _IslemSonucu.fnCiktiHata(enYazilar.generic_error_noDataToSendSms);
        if (Kesh.Get.IsYok<Kontragent>(idMust)) return _IslemSonucu.verOlumluCevap();
        string tel = Kesh.Get.Tek<Kontragent>(idMust).CepTel.SafeString();
        if (tel == BOSH) return _IslemSonucu.verOlumluCevap();
        return await OnZalsafenPlatform.fnSendSms(string.Join(NEWLINE, setirler), tel);
    }
}
