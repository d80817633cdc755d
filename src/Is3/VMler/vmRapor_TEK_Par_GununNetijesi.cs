/*
 * View model for a daily result report. It holds a date range, selected ledgers, invoice and cash
 * type selections, and the isYanlislarHemHesaplansin flag, which defaults to true.
 * fnIsHesaplanabilir lets the report run only when IsVarIzin accepts the ledger selection. The
 * computed result sits in sluj_Netije, and IsExportIcinBilgiVar checks that result to decide
 * whether there is anything to export.
 */
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Obnero.Ortak;
using static Obnero.Ortak.Uzantilar;
using Newtonsoft.Json;
using System;
using System.Collections;

#region 'using' DC/DTA/ANA/ARA/RAP/PAR/REKUR...
#endregion

namespace Is3.VMler;

[JsonObject(MemberSerialization.OptIn)]
public class vmRapor_TEK_Par_GununNetijesi : vmRapor_Base
{
    #region TekParametre >>> Yalnız sadece bir TEK Parametrenin olduğu Rapor sayfasının Modelidir.
    #endregion

    #region Dizyonlar, Listeler

    DateTime _tarihBas;
    [JsonProperty] public DateTime TarihBas
    {
        get { return _tarihBas; }
        set { _tarihBas = value; OnPropertyChanged(); }
    }
    DateTime _tarihSon;
    [JsonProperty] public DateTime TarihSon
    {
        get { return _tarihSon; }
        set { _tarihSon = value; OnPropertyChanged(); }
    }

    Bulunanlar<AraPar_Depder> _parDepder;
    [JsonProperty] public Bulunanlar<AraPar_Depder> parDepder
    {
        get { return _parDepder; }
        set { _parDepder = value; OnPropertyChanged(); }
    }

    Bulunanlar<AraPar_JenerikFromIkiliList> _parTiplerFatura;
    [JsonProperty] public Bulunanlar<AraPar_JenerikFromIkiliList> parTiplerFatura
    {
        get { return _parTiplerFatura; }
        set { _parTiplerFatura = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_JenerikFromIkiliList> _parTiplerKasa;
    [JsonProperty] public Bulunanlar<AraPar_JenerikFromIkiliList> parTiplerKasa
    {
        get { return _parTiplerKasa; }
        set { _parTiplerKasa = value; OnPropertyChanged(); }
    }
    #endregion

    #region Ek Parametreler, CheckBox, RadioButton vs.
    [JsonProperty] public bool isYanlislarHemHesaplansin { get; set; }

    #endregion

    public vmRapor_TEK_Par_GununNetijesi() : base()
    {
        TarihBas = DateTime.Today;
        TarihSon = DateTime.Today;
        // Clearing sluj_Netije here means IsExportIcinBilgiVar returns false until a result is
        // assigned.
        sluj_Netije = null;
        isYanlislarHemHesaplansin = true;
    }
    public override _IslemSonucu fnIsHesaplanabilir()
    {
        // Any failure from IsVarIzin is returned as it is, so its message reaches the caller. Only
        // a passing check leads on to the positive result.
        _IslemSonucu _irsl = IsVarIzin(neAraniyor.Hesap, parDepder, true);
        if (_irsl.IsFailure) { return _irsl; }

        return _IslemSonucu.verOlumluCevap();
    }

    /// <summary>
    /// This property has no [JsonProperty], so under OptIn serialization the computed result is
    /// never written with the parameters.
    /// </summary>
    public _rprGunSonucu sluj_Netije { get; set; }

    public override bool IsExportIcinBilgiVar(IList lcv)
    {
        // The method returns false when there is no result or when all three lists, invoices, cash
        // entries and goods flow, have no elements. One non-empty list is enough for it to return
        // true.
        if (sluj_Netije == null
            || (sluj_Netije.lstFatlar.isYokElemanBunda()
            && sluj_Netije.lstKasalar.isYokElemanBunda()
            && sluj_Netije.lstMalAkisi.isYokElemanBunda())) { return false; }

        return true;
    }
}
