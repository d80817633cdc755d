/*
 * View model for a report page with a date range, selected products, ledgers and warehouses, and
 * the fSenaGaramazdan flag, which defaults to true. Only members marked [JsonProperty] are
 * serialized, because the class uses OptIn mode. Ara_Urun fills Urunler from a product search, and
 * other commands have no effect. fnIsHesaplanabilir does no validation.
 */
using Is3.Islemler;
using Obnero.Ortak;
using static Obnero.Ortak.Uzantilar;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

#region 'using' DC/DTA/ANA/ARA/RAP/PAR/REKUR...
#endregion

namespace Is3.VMler;

[JsonObject(MemberSerialization.OptIn)]
public class vmRapor_TEK_Par_GelirGider_WozwratlarSatyssyz : vmRapor_Base
{
    #region TekParametre >>> Yalnız sadece bir TEK Parametrenin olduğu Rapor sayfasının Modelidir.
    /// <summary>
    /// These are auto-properties with no OnPropertyChanged, unlike the lists below. Both are set to
    /// today in the constructor.
    /// </summary>
    [JsonProperty] public DateTime TarihBas { get; set; }
    [JsonProperty] public DateTime TarihSon { get; set; }
    #endregion

    #region Dizyonlar, Listeler

    Bulunanlar<AraPar_Urun> _Urunler;
    [JsonProperty] public Bulunanlar<AraPar_Urun> Urunler
    {
        get { return _Urunler; }
        set { _Urunler = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_Depder> _Defterler;
    [JsonProperty] public Bulunanlar<AraPar_Depder> Defterler
    {
        get { return _Defterler; }
        set { _Defterler = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_Ambar> _Ambarlar;
    [JsonProperty] public Bulunanlar<AraPar_Ambar> Ambarlar
    {
        get { return _Ambarlar; }
        set { _Ambarlar = value; OnPropertyChanged(); }
    }

    #endregion

    #region Ek Parametreler, CheckBox, RadioButton vs.

    bool _fSenaGaramazdan = true;
    [JsonProperty] public bool fSenaGaramazdan
    {
        get { return _fSenaGaramazdan; }
        set { _fSenaGaramazdan = value; OnPropertyChanged(); }
    }
    #endregion

    public vmRapor_TEK_Par_GelirGider_WozwratlarSatyssyz() : base()
    {
        TarihBas = DateTime.Today; TarihSon = DateTime.Today;
    }

    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        // The search result is cast to Bulunanlar<AraPar_Urun>. Assigning it through the setter is
        // what raises the change notification.
        if (hangiKomut == enKomutIslet.Ara_Urun)
            await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun, true), gzl => { Urunler = (Bulunanlar<AraPar_Urun>)gzl; });
    }
    public override _IslemSonucu fnIsHesaplanabilir()
    {
        return _IslemSonucu.verOlumluCevap();
    }
}
