/*
 * Keeps a shared search filter: a date range, a type, walyutaId, the gostYanl mode and id lists
 * for customers, accounts, terminals and subtypes. Each id list has a paired tapylan_* property
 * that builds a Bulunanlar selection from the list on its first read, and whose setter writes the
 * selection's GenelSonucListesi back into the list. The date setters ignore years outside 2000 to
 * 8000. fnProcessIsMusteriIsExclusiveMode can replace a large customer selection with its
 * complement among the cached Kontragent keys and then sets isMusteriExcludeMode.
 */
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System.Data;

namespace Is3;


[JsonObject(MemberSerialization.OptIn)]
public class _AraPar_OrtakFatKasa : _TemelObje
{
    private long _fatKasaTipi;
    private long _gostYanl;
    private List<string> _lstMusteri_DEN;
    private List<string> _lstHesap_DAN;
    private List<string> _lstTerminal;

    /// <summary>
    /// Auto-property with no change event; fnProcessIsMusteriIsExclusiveMode sets it after swapping
    /// lstMusteri_DEN for the complement list, and once it is true that method returns at once.
    /// </summary>
    [JsonProperty]
    public bool isMusteriExcludeMode { get; set; }
    private string _walyutaId = OrtElz.CouchNoId;
    [JsonProperty]
    public List<string> lstMusteri_DEN
    {
        get => this._lstMusteri_DEN; set
        {
            this._lstMusteri_DEN = value;
            OnPropertyChanged(nameof(lstMusteri_DEN));
        }
    }
    [JsonProperty]
    public List<string> lstHesap_DAN { get => this._lstHesap_DAN; set { this._lstHesap_DAN = value; OnPropertyChanged(nameof(lstHesap_DAN)); } }
    [JsonProperty]
    public List<string> lstTerminal { get => this._lstTerminal; set { this._lstTerminal = value; OnPropertyChanged(nameof(lstTerminal)); } }

    [JsonProperty]
    public DateTime tarihBas
    {
        get => this._tarihBas; set
        {
            // Years before 2000 or after 8000 are dropped silently: the field keeps its old value
            // and no event fires.
            if (value.Year < 2000 || value.Year > 8000)
                return;

            // Stores the value as returned by toTarihBas, so a later read may differ from what was
            // assigned.
            this._tarihBas = value.toTarihBas();
            OnPropertyChanged(nameof(tarihBas));
        }
    }
    private DateTime _tarihBas;

    [JsonProperty]
    public DateTime tarihSon
    {
        get => this._tarihSon; set
        {
            // Same year range as tarihBas; accepted values are stored through toTarihSon.
            if (value.Year < 2000 || value.Year > 8000)
                return;
            this._tarihSon = value.toTarihSon();
            OnPropertyChanged(nameof(tarihSon));
        }
    }
    private DateTime _tarihSon;

    [JsonProperty]
    public long fatKasaTipi { get => this._fatKasaTipi; set { this._fatKasaTipi = value; OnPropertyChanged(nameof(fatKasaTipi)); } }
    [JsonProperty]
    public string walyutaId { get => this._walyutaId; set { this._walyutaId = value; OnPropertyChanged(nameof(walyutaId)); } }
    /// <summary>
    /// Also announces sluj_isVisibleBuAralikdaYanlisIsharetlenenleriGoster, which is computed from
    /// gostYanl.
    /// </summary>
    [JsonProperty]
    public long gostYanl { get => this._gostYanl; set { this._gostYanl = value; OnPropertyChanged(nameof(gostYanl)); OnPropertyChanged(nameof(sluj_isVisibleBuAralikdaYanlisIsharetlenenleriGoster)); } }

    [JsonProperty]
    public string fatBelligi { get => this._fatBelligi; set { this._fatBelligi = value; OnPropertyChanged(nameof(fatBelligi)); } }
    private string _fatBelligi = OrtElz.BOSH;

    [JsonProperty]
    public bool isYanlishTarihlerAransin { get => this._isYanlishTarihlerAransin; set { this._isYanlishTarihlerAransin = value; OnPropertyChanged(nameof(isYanlishTarihlerAransin)); } }
    
    [JsonProperty]
    public List<string> lstSubtypes { get => this._lstSubtypes; set { this._lstSubtypes = value; OnPropertyChanged(nameof(lstSubtypes)); } }
    /// <summary>
    /// True only when gostYanl equals enYanlisDogru.sadeceYanlislar.Degeri().
    /// </summary>
    public bool sluj_isVisibleBuAralikdaYanlisIsharetlenenleriGoster => gostYanl == enYanlisDogru.sadeceYanlislar.Degeri();
    private bool _isYanlishTarihlerAransin = false;
    private List<string> _lstSubtypes = new();

    /// <summary>
    /// Sets the fields directly, so the constructor skips both the year check and the
    /// toTarihBas/toTarihSon step that the date setters apply.
    /// </summary>
    public _AraPar_OrtakFatKasa()
    {
        this._gostYanl = enYanlisDogru.sadeceDogrular.Degeri();

        // With OrtElz.sessionCur set, the start date moves back from today by the current
        // terminal's izin_baska_KacGunOnceyleAramaYapilsin days, e.g. 7 gives one week before
        // today; otherwise both ends are today.
        if (OrtElz.sessionCur != null)
            this._tarihBas = DateTime.Today.AddDays(-1 * OrtElz.terminalCur.izinler_Genel.izin_baska_KacGunOnceyleAramaYapilsin);
        else
            this._tarihBas = DateTime.Today;

        this._tarihSon = DateTime.Today;
    }


    /// <summary>
    /// Selection paired with lstMusteri_DEN; setting null also sets the list to null, and once the
    /// cache exists the getter returns it unchanged even if lstMusteri_DEN is later assigned
    /// directly.
    /// </summary>
    public Bulunanlar<AraPar_KAgent> tapylan_must_den
    {
        get => this._verTapylany<AraPar_KAgent>(ref this._tapylan_must_den, this.lstMusteri_DEN);
        set
        {
            this._tapylan_must_den = value;
            this.lstMusteri_DEN = value?.GenelSonucListesi;
            OnPropertyChanged(nameof(tapylan_must_den));
        }
    }
    private Bulunanlar<AraPar_KAgent> _tapylan_must_den;

    /// <summary>
    /// Same pattern, paired with lstTerminal.
    /// </summary>
    public Bulunanlar<AraPar_Terminal> tapylan_terminal
    {
        get => this._verTapylany<AraPar_Terminal>(ref this._tapylan_terminal, this.lstTerminal);
        set
        {
            this._tapylan_terminal = value;
            this.lstTerminal = value?.GenelSonucListesi;
            OnPropertyChanged(nameof(tapylan_terminal));
        }
    }
    private Bulunanlar<AraPar_Terminal> _tapylan_terminal;

    /// <summary>
    /// Same pattern, paired with lstHesap_DAN.
    /// </summary>
    public Bulunanlar<AraPar_Depder> tapylan_depder
    {
        get => this._verTapylany<AraPar_Depder>(ref this._tapylan_depder, this.lstHesap_DAN);
        set
        {
            this._tapylan_depder = value;
            this.lstHesap_DAN = value?.GenelSonucListesi;
            OnPropertyChanged(nameof(tapylan_depder));
        }
    }
    private Bulunanlar<AraPar_Depder> _tapylan_depder;

    /// <summary>
    /// Same pattern, paired with lstSubtypes.
    /// </summary>
    public Bulunanlar<AraPar_JenerikFromIkiliList> tapylan_subtypes
    {
        get => this._verTapylany<AraPar_JenerikFromIkiliList>(ref this._tapylan_subtypes, this.lstSubtypes);
        set
        {
            this._tapylan_subtypes = value;
            this.lstSubtypes = value?.GenelSonucListesi;
            OnPropertyChanged(nameof(tapylan_subtypes));
        }
    }
    private Bulunanlar<AraPar_JenerikFromIkiliList> _tapylan_subtypes;

    /// <summary>
    /// Fills the caller's cache field through the ref parameter only when it is null and
    /// listeden.isVarElemanBunda() holds, passing the ids to fnSetCokluSecim; otherwise it returns
    /// the cache as is, which can still be null.
    /// </summary>
    private Bulunanlar<T> _verTapylany<T>(ref Bulunanlar<T> bunu, List<string> listeden) where T:class,new()
    {
        if (bunu == null && listeden.isVarElemanBunda())
            bunu = new Bulunanlar<T>().fnSetCokluSecim(listeden);

        return bunu;
    }
    
    public void fnProcessIsMusteriIsExclusiveMode()
    {
        // Keeps the method from complementing a list that is already a complement.
        if (this.isMusteriExcludeMode)
            return;

        List<string> orj = this.lstMusteri_DEN;
        // Selections of 200 ids or fewer are left as they are, e.g. 150 selected customers return
        // here.
        if (!orj.isVarElemanBunda() || orj!.Count <= 200)
            return;

        // Every Kontragent id held in Islemler.Kesh.Core.
        List<string> tumlist = Islemler.Kesh.Core
                                        .ver_DIC_yi<Islemler.Kontragent>()
                                        .Keys
                                        .ToList();

        // Goes on only when the selection has more entries than that key set: 250 ids against 300
        // keys return here, 250 against 240 continue.
        if (orj.Count <= tumlist.Count)
            return;

        // Each cached key that is not in the selection.
        List<string> exclusivelist = tumlist.Where(uno => !orj.Contains(uno))
                                            .ToList();

        // OrtElz.IdSluj.Kontragent is kept out of the complement.
        if (exclusivelist.Contains(OrtElz.IdSluj.Kontragent))
            exclusivelist.Remove(OrtElz.IdSluj.Kontragent);

        // Only lstMusteri_DEN raises a change event; _tapylan_must_den is not reset, so a
        // tapylan_must_den built earlier still returns the old selection.
        this.lstMusteri_DEN      = exclusivelist;
        this.isMusteriExcludeMode    = true;
    }
}
