using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Is3;
using Is3.Dil;
using Is3.Islemler;

namespace Obnero.Ortak;

/// <summary>The extensions that need the running app: its dialogs, its texts and its cache.</summary>
public static partial class UzantilarOrtak
{
    /// <summary>
    /// True when the caller should stop. The wait window is closed on failure, and on success too
    /// unless told otherwise; a failure is shown to the user unless bGosterHataMesj is off, and a
    /// "do not go on" result stops without a message.
    /// </summary>
    public static async Task<bool> isHaltProcessingNeeded(_IslemSonucu netije, bool hideBeklePenceresiIfSuccess = true,
        bool bGosterHataMesj = true, bool detaylarGosterilsin = false, bool inCaseUpdatesExists = false)
    {
        if (netije == null) return false;

        if (netije.IsFailure || hideBeklePenceresiIfSuccess)
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

        if (netije.Result == enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin || netije.Result == enIslemSonucu.Ortak_OzelKomut_ForceRestart)
            return netije.IsFailure;

        if (netije.IsFailure && bGosterHataMesj)
            await OrtElz.OnZalsafenPlatform.MsgBox_Hata(netije.fnVerHataMesajini(detaylarGosterilsin ? OrtElz.NEWLINE_DOUBLE : null));

        return netije.IsFailure;
    }

    public static async Task<bool> isHaltProcessingNeeded(Task<_IslemSonucu> netije, bool hideBeklePenceresiIfSuccess = true)
        => await (await netije).isHaltProcessingNeeded(hideBeklePenceresiIfSuccess);

    /// <summary>
    /// The date in the language's short form; with saatIle, or with triggerAutomaticDateAndTime
    /// when the time is not midnight, in the long form with the time.
    /// </summary>
    public static string FormatlaTarihi(DateTime tarih, bool saatIle = false, bool triggerAutomaticDateAndTime = false)
    {
        bool uzun = saatIle || (triggerAutomaticDateAndTime && tarih.TimeOfDay != TimeSpan.Zero);
        return tarih.ToString(klYazi.ToYazi(uzun ? enYazilar.format_date_long_yyyy_MM_dd_HH_mm_ss : enYazilar.format_date_short_yyyy_MM_dd));
    }

    public static string FormatlaSaati(DateTime tarih, bool saniyeIle = true) => tarih.ToString(saniyeIle ? "HH:mm:ss" : "HH:mm");

    /// <summary>A receipt always prints the date with its time.</summary>
    public static string FormatlaTarihi_ReceiptIcin(DateTime tarih) => FormatlaTarihi(tarih, true);

    /// <summary>An amount with two decimals and the name of the currency of that book (or of the main currency).</summary>
    public static string ParayiTmParayaCevir(decimal miktar, string idDefter = null)
    {
        string walyuta = OrtElz.paraAdi;
        if (OrtElz.notNoId(idDefter) && Kesh.sluj_WasCacheInitialized && Kesh.Get.IsVar<Hesap>(idDefter))
            walyuta = Kesh.walyuta_baska.AdiniVer(Kesh.Get.Tek<Hesap>(idDefter).IdWalyuta);
        return miktar.ToString("N2").Anx_SPC() + walyuta.SafeString();
    }

    /// <summary>The id as the HTTP interface gives it out; Kesh.Get.fn_HttpId_to_Id reads it back.</summary>
    public static string toHttpId(string id) => OrtElz.isNoId(id) ? OrtElz.CouchNoId : id.SafeString();
}

public static partial class Uzantilar
{
    public static Task<bool> isHaltProcessingNeeded(this _IslemSonucu netije, bool hideBeklePenceresiIfSuccess = true,
        bool bGosterHataMesj = true, bool detaylarGosterilsin = false, bool inCaseUpdatesExists = false) => UzantilarOrtak.isHaltProcessingNeeded(netije, hideBeklePenceresiIfSuccess, bGosterHataMesj, detaylarGosterilsin, inCaseUpdatesExists);
    public static Task<bool> isHaltProcessingNeeded(this Task<_IslemSonucu> netije, bool hideBeklePenceresiIfSuccess = true) => UzantilarOrtak.isHaltProcessingNeeded(netije, hideBeklePenceresiIfSuccess);
    public static Task<bool> isHaltProcessingNeeded(this UtilsTorrizo.ProcRsltTorrizo netije, bool hideBeklePenceresiIfSuccess = true) => velleza.HelperUi.isHaltProcessingNeeded(netije, hideBeklePenceresiIfSuccess);
    public static async Task<bool> isHaltProcessingNeeded(this Task<UtilsTorrizo.ProcRsltTorrizo> netije, bool hideBeklePenceresiIfSuccess = true) => await (await netije).isHaltProcessingNeeded(hideBeklePenceresiIfSuccess);
    public static string FormatlaTarihi(this DateTime tarih, bool saatIle = false, bool triggerAutomaticDateAndTime = false) => UzantilarOrtak.FormatlaTarihi(tarih, saatIle, triggerAutomaticDateAndTime);
    public static string FormatlaTarihi(this DateTimeOffset tarih, bool saatIle = false, bool triggerAutomaticDateAndTime = false) => UzantilarOrtak.FormatlaTarihi(tarih.LocalDateTime, saatIle, triggerAutomaticDateAndTime);
    /// <summary>The day written out for reading: its number, month name, year and weekday.</summary>
    public static string FormatlaTarihi_OkunakliGun(this DateTime tarih) => tarih.ToString("dd MMMM yyyy, dddd");
    /// <summary>Makes the folder when it is missing; false when it can't be made.</summary>
    public static bool fnCreateDirIfNotExistent(this string yol)
    {
        try
        {
            if (!System.IO.Directory.Exists(yol))
                System.IO.Directory.CreateDirectory(yol);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
    public static string FormatlaSaati(this DateTime tarih, bool saniyeIle = true) => UzantilarOrtak.FormatlaSaati(tarih, saniyeIle);
    public static string ParayiTmParayaCevir(this decimal miktar, string idDefter = null) => UzantilarOrtak.ParayiTmParayaCevir(miktar, idDefter);
    public static string toHttpId(this string id) => UzantilarOrtak.toHttpId(id);
    public static bool trueIfNull(this bool? girdi) => UtilsTorrizo.ExtensionsTorrizo.trueIfNull(girdi);
    public static string fnMD5hash(this string girdi) => UtilsTorrizo.ExtensionsTorrizo.fnMD5hash(girdi);
    public static string EkleBunaBoshDegilse(this string buna, string bunu, string onEk = null) => UtilsTorrizo.ExtensionsTorrizo.EkleBunaBoshDegilse(buna, bunu, onEk);
    public static bool isBoshOrMinus(this object girdi) => UtilsTorrizo.ExtensionsTorrizo.isBoshOrMinus(girdi);
    public static List<string> fnTokenizeSearchText(this string searchText) => UtilsTorrizo.ExtensionsTorrizo.fnTokenizeSearchText(searchText);
    public static void DoForEach<T>(this IEnumerable<T> obsColl, Action<T> aksiyon) => UtilsTorrizo.ExtensionsTorrizo.DoForEach(obsColl, aksiyon);
    public static bool DoIfNotNull<T>(this T deger, Action<T> aksiyon) => OrtElz.DoIfNotNull(deger, aksiyon);
    public static Task<bool> NetijeyleDo<T>(this Task<T> arama, Action<T> bunu) where T : class => OrtElz.NetijeyleDo(arama, bunu);
    public static Task<bool> NetijeyleDo<T>(this Task<T> arama, Func<T, Task> bunu) where T : class => OrtElz.NetijeyleDo(arama, bunu);
    public static bool _isSlujOrNoId(this string id) => OrtElz._isSlujOrNoId(id);
    public static void trySetAt(this IList<string> liste, int atPosition, string value) => UtilsTorrizo.ExtensionsTorrizo.trySetAt(liste, atPosition, value);
    public static bool hasElements(this System.Collections.ICollection bunda) => UtilsTorrizo.ExtensionsTorrizo.hasElements(bunda);
}
