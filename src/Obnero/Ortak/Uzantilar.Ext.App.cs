using System.Threading.Tasks;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Newtonsoft.Json.Linq;

namespace Obnero.Ortak;

public static partial class Uzantilar_String
{
    /// <summary>The amount in the currency of that book converted to the main currency.</summary>
    public static decimal toDovuzAna(decimal miktarEkWalyuta, string idDefter)
        => UzantilarOrtak.toDovuzAna(miktarEkWalyuta, Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, Isl_Hesap.ver_id_defterWalyutasinin(idDefter)));

    /// <summary>The amount in the main currency converted to the currency of that book.</summary>
    public static decimal fromDovuzAna(decimal miktarAnaWalyuta, string idDefter)
        => miktarAnaWalyuta.fromDovuzAna(Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, Isl_Hesap.ver_id_defterWalyutasinin(idDefter)));
}

public static partial class OrtElz
{
    /// <summary>A failed result goes to the list of unexpected errors the user is shown.</summary>
    public static void fnOutputToHataBelirsiz(_IslemSonucu netije) => HataBelirsiz.fnMesajEkle(netije);
}

public static partial class UzantilarOrtak
{
    /// <summary>
    /// Shows the problem and asks whether to go on anyway (the user's permission allows it); true
    /// when the user chose to stop. A result that is no failure stops nothing.
    /// </summary>
    public static async Task<bool> wasHaltProcessingSelected(_IslemSonucu netije)
    {
        if (netije == null || netije.IsSuccess) return false;
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        return !await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(netije.fnVerHataMesajini() + OrtElz.NEWLINE_DOUBLE + enYazilar.common_qstContinueAnyway.ToYazi());
    }

    /// <summary>The same result as an invoice result, which can carry the invoice and the products at fault.</summary>
    public static _Fatura_IslemSonucu toFaturaIslemSonucu(_IslemSonucu netije)
    {
        if (netije is _Fatura_IslemSonucu fatNetije) return fatNetije;
        var yeni = new _Fatura_IslemSonucu(netije.Result, netije.ErrorMessage);
        yeni.Tag = netije.Tag;
        yeni.TagHint = netije.TagHint;
        return yeni;
    }
}

public static partial class Uzantilar_Json
{
    /// <summary>The text value of the field in the Tag; a failure when the document lacks the field.</summary>
    public static _IslemSonucu fnVerFieldValue(JObject bunda, string fieldBu)
    {
        if (isYokField(bunda, fieldBu))
            return _IslemSonucu.fnCiktiHata("$" + fieldBu + " field is missing");
        return _IslemSonucu.verOlumluCevap().fnSetTag(bunda[fieldBu].ToString());
    }
}

public static partial class Uzantilar
{
    public static decimal toDovuzAna(this decimal miktarEkWalyuta, string idDefter) => Uzantilar_String.toDovuzAna(miktarEkWalyuta, idDefter);
    public static decimal fromDovuzAna(this decimal miktarAnaWalyuta, string idDefter) => Uzantilar_String.fromDovuzAna(miktarAnaWalyuta, idDefter);
    public static Task<bool> wasHaltProcessingSelected(this _IslemSonucu netije) => UzantilarOrtak.wasHaltProcessingSelected(netije);
    public static _Fatura_IslemSonucu toFaturaIslemSonucu(this _IslemSonucu netije) => UzantilarOrtak.toFaturaIslemSonucu(netije);
    public static _IslemSonucu fnVerFieldValue(this JObject bunda, string fieldBu) => Uzantilar_Json.fnVerFieldValue(bunda, fieldBu);
    public static System.Tuple<System.DateTime, System.DateTime> TarihleriSirala(this System.DateTime bas, System.DateTime son, bool vsSaatDahilMi = false) => OrtElz.TarihleriSirala(bas, son, vsSaatDahilMi);
    public static long fatTipiToLogoTipi(this long tipi) => OrtElz.fatTipiToLogoTipi((Is3.Tipler.enFatTipi)tipi);
}
