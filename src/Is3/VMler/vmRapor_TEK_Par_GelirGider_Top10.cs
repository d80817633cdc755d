/*
 * View model for a pivot-based report page, derived from vmRapor_BaseForPivot. It holds a date
 * range that defaults to the whole current calendar year, selected ledgers, customers and
 * products, and numeric settings for how many rows to take, the grouping and the date period
 * split. The Ara_Urun and Ara_Musteri commands run searches and fill parUrun or parMust. parDefter
 * is not filled by any command here. fnIsHesaplanabilir accepts any parameters.
 */
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using static Obnero.Ortak.Uzantilar;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

#region 'using' DC/DTA/ANA/ARA/RAP/PAR/REKUR...
#endregion

namespace Is3.VMler;

[JsonObject(MemberSerialization.OptIn)]
public class vmRapor_TEK_Par_GelirGider_Top10 : vmRapor_BaseForPivot
{
    #region TekParametre >>> Yalnız sadece bir TEK Parametrenin olduğu Rapor sayfasının Modelidir.
    [JsonProperty] public DateTime TarihBas { get; set; }
    [JsonProperty] public DateTime TarihSon { get; set; }
    #endregion

    #region Ek Parametreler, CheckBox, RadioButton vs.

    bool _fSenaGaramazdan;
    [JsonProperty] public bool fSenaGaramazdan
    {
        get { return _fSenaGaramazdan; }
        set { _fSenaGaramazdan = value; OnPropertyChanged(); }
    }

    #endregion
    Bulunanlar<AraPar_Depder> _parDefter;
    [JsonProperty] public Bulunanlar<AraPar_Depder> parDefter
    {
        get { return _parDefter; }
        set { _parDefter = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_KAgent> _parMust;
    [JsonProperty] public Bulunanlar<AraPar_KAgent> parMust
    {
        get { return _parMust; }
        set { _parMust = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_Urun> _parUrun;
    [JsonProperty] public Bulunanlar<AraPar_Urun> parUrun
    {
        get { return _parUrun; }
        set { _parUrun = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// Defaults to 10 and has no bounds check, so zero or negative values are stored as given.
    /// </summary>
    long _topHowMany = 10;
    [JsonProperty] public long topHowMany
    {
        get { return _topHowMany; }
        set { _topHowMany = value; OnPropertyChanged(); }
    }
    /// <summary>
    /// The grouping and the period choice are kept as long values converted by YrdStrFormat.Degeri
    /// from enum members. Whatever consumes them must compare against values converted the same
    /// way.
    /// </summary>
    long _groupByWhat = YrdStrFormat.Degeri(neAraniyor.Urun);
    [JsonProperty] public long groupByWhat
    {
        get { return _groupByWhat; }
        set { _groupByWhat = value; OnPropertyChanged(); }
    }
    long _datePeriodForDivision = YrdStrFormat.Degeri(_enDatePeriodDivision.yearQuarterMonth);
    [JsonProperty] public long datePeriodForDivision
    {
        get { return _datePeriodForDivision; }
        set { _datePeriodForDivision = value; OnPropertyChanged(); }
    }

    public vmRapor_TEK_Par_GelirGider_Top10() : base()
    {
        // In 2024, for example, the range runs from 1 January to 31 December of that year, both
        // taken from DateTime.Today.
        TarihBas = new DateTime(DateTime.Today.Year, 1, 1);
        TarihSon = new DateTime(DateTime.Today.Year, 12, 31);
    }

    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            // Each case assigns through the property setter so that OnPropertyChanged fires. A
            // command with no matching case falls out of the switch and does nothing.
            case enKomutIslet.Ara_Urun:
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun, true),
                    gzl => { parUrun = (Bulunanlar<AraPar_Urun>)gzl; }); break;
            case enKomutIslet.Ara_Musteri:
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, true),
                    gzl => { parMust = (Bulunanlar<AraPar_KAgent>)gzl; }); break;
        }
    }

    /// <summary>
    /// Returns the positive result unconditionally, even when no product, customer or ledger is
    /// selected.
    /// </summary>
    public override _IslemSonucu fnIsHesaplanabilir()
    {
        return _IslemSonucu.verOlumluCevap();
    }
}
