/*
 * View model for a per-product report page. Its parameters are a date range, selected warehouses,
 * products, customers on two sides, terminals, ledgers and invoices, and a set of flags and type
 * codes. The constructor sets defaults for the invoice types, the profit/loss filter and the unit
 * of measure. The Ara_Urun and Ara_Terminal commands fill Urunler and Terminals from searches, and
 * the other lists are not filled here. This is the only report model in this group whose
 * fnIsHesaplanabilir rejects input: it needs at least one product.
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
public class vmRapor_TEK_Par_GelirGider_UrunBazinda : vmRapor_Base
{
    #region TekParametre >>> Yalnız sadece bir TEK Parametrenin olduğu Rapor sayfasının Modelidir.


    #endregion

    #region Dizyonlar, Listeler

    /// <summary>
    /// Unlike the other report models here, this one backs the dates with fields so that changing
    /// either one raises OnPropertyChanged.
    /// </summary>
    DateTime _tarihBas;
    [JsonProperty] public DateTime TarihBas { get { return _tarihBas; } set { _tarihBas = value; OnPropertyChanged(); } }
    DateTime _tarihSon;
    [JsonProperty] public DateTime TarihSon { get { return _tarihSon; } set { _tarihSon = value; OnPropertyChanged(); } }

    Bulunanlar<AraPar_Ambar> _Ambarlar;
    [JsonProperty] public Bulunanlar<AraPar_Ambar> Ambarlar
    {
        get { return _Ambarlar; }
        set { _Ambarlar = value; OnPropertyChanged(); }
    }

    Bulunanlar<AraPar_Urun> _Urunler;
    [JsonProperty] public Bulunanlar<AraPar_Urun> Urunler
    {
        get { return _Urunler; }
        set { _Urunler = value; OnPropertyChanged(); }
    }

    Bulunanlar<AraPar_KAgent> _Musderiler_GirenYeri;
    [JsonProperty] public Bulunanlar<AraPar_KAgent> Musderiler_GirenYeri
    {
        get { return _Musderiler_GirenYeri; }
        set { _Musderiler_GirenYeri = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_KAgent> _Musderiler_CikanYeri;
    [JsonProperty]
    public Bulunanlar<AraPar_KAgent> Musderiler_CikanYeri
    {
        get { return _Musderiler_CikanYeri; }
        set { _Musderiler_CikanYeri = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_KAgent> _Musderiler_CikanYeri_Customer2;
    [JsonProperty]
    public Bulunanlar<AraPar_KAgent> Musderiler_CikanYeri_Customer2
    {
        get { return _Musderiler_CikanYeri_Customer2; }
        set { _Musderiler_CikanYeri_Customer2 = value; OnPropertyChanged(); }
    }

    Bulunanlar<AraPar_Terminal> _Terminals;
    [JsonProperty] public Bulunanlar<AraPar_Terminal> Terminals
    {
        get { return _Terminals; }
        set { _Terminals = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_Depder> _Defterler;
    [JsonProperty] public Bulunanlar<AraPar_Depder> Defterler
    {
        get { return _Defterler; }
        set { _Defterler = value; OnPropertyChanged(); }
    }
    Bulunanlar<AraPar_Fatura> _Fatlar;
    [JsonProperty]
    public Bulunanlar<AraPar_Fatura> Fatlar
    {
        get { return _Fatlar; }
        set { _Fatlar = value; OnPropertyChanged(); }
    }
    #endregion

    #region Ek Parametreler, CheckBox, RadioButton vs.

    /// <summary>
    /// These settings are auto-properties and raise no change notification. The invoice types and
    /// filtreKarZararTipi hold long values produced by YrdStrFormat.Degeri, not enum values.
    /// </summary>
    [JsonProperty] public long FaturaTipi_Giren { get; set; }
    [JsonProperty] public long FaturaTipi_Cikan { get; set; }
    [JsonProperty] public bool isAyriHareketlerOlsun { get; set; }
    [JsonProperty] public bool fCikisFiyatlarinaGoreGruplaraAyir { get; set; }
    [JsonProperty] public long filtreKarZararTipi { get; set; }
    [JsonProperty] public bool tryToCalcGirisWozwratsyz { get; set; }
    [JsonProperty] public bool fCikisiOlmayanlari0olarakGoster { get; set; }
    [JsonProperty] public bool urunStoguTarihBazliOlsun { get; set; } = true; //tarih başlangıçtaki stoğu hesaplarsa true, yoksa en bastaki stoğunu hesaplar.

    #endregion

    public vmRapor_TEK_Par_GelirGider_UrunBazinda() : base()
    {
        TarihBas = DateTime.Today; TarihSon = DateTime.Today;
        // The outgoing and incoming invoice types default to the CIKAN_HEPSI and GIREN_HEPSI
        // members.
        FaturaTipi_Cikan = YrdStrFormat.Degeri(enFatTipi.CIKAN_HEPSI);
        FaturaTipi_Giren = YrdStrFormat.Degeri(enFatTipi.GIREN_HEPSI);
        isAyriHareketlerOlsun = false;
        // Id_Olcu is not declared in this class. Its default is read from the current terminal's
        // invoice permissions, so construction depends on OrtElz.terminalCur and its
        // izinler_Fatura being set.
        Id_Olcu = OrtElz.terminalCur.izinler_Fatura.def_OlcuBirimi;
        fCikisFiyatlarinaGoreGruplaraAyir = false;
        filtreKarZararTipi = YrdStrFormat.Degeri(enFiltreKarZarar.Hepsi);
        tryToCalcGirisWozwratsyz = true;
        fCikisiOlmayanlari0olarakGoster = false;
    }
    /// <summary>
    /// Each branch assigns through the property setter so that OnPropertyChanged fires. Commands
    /// other than these two are ignored.
    /// </summary>
    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        if (hangiKomut == enKomutIslet.Ara_Urun)
            await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Urun, true), gzl => { Urunler = (Bulunanlar<AraPar_Urun>)gzl; });
        else if (hangiKomut == enKomutIslet.Ara_Terminal)
            await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Terminal, true), gzl => { Terminals = (Bulunanlar<AraPar_Terminal>)gzl; });
    }
    public override _IslemSonucu fnIsHesaplanabilir()
    {
        // The null test comes first, so the short-circuit stops GenelSonucListesi from being read
        // on a null Urunler. Both a missing selection and an empty one return the same error text
        // asking for at least one product.
        if (Urunler == null || Urunler.GenelSonucListesi.isYokElemanBunda()) { return _IslemSonucu.fnCiktiHata(enYazilar.common_error_doSpecifyAtLeastOneSkuProduct); }
        return _IslemSonucu.verOlumluCevap();
    }
}
