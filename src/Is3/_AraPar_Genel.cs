/*
 * Holds serializable search parameters for agents and terminals that a UI can bind to. Each
 * property setter stores into a private backing field and raises OnPropertyChanged, sometimes also
 * for a property derived from it. With MemberSerialization.OptIn, only members marked
 * [JsonProperty] go into JSON, so agentTipiLong, IsBastanAraniyor and sluj_canChangeAgentType stay
 * out. AraPar_KAgent's constructor writes its defaults straight into the fields, and the two
 * computed properties convert to and from the stored enums through the serialized setters.
 */
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3;


/// <summary>
/// Agent search criteria built on AraPar_Temel; the _gostYanl field it sets in its constructor is
/// not declared here, so it comes from the base class.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class AraPar_KAgent : AraPar_Temel
{
    #region ilks

    /// <summary>
    /// Also announces IsBastanAraniyor, because that property is computed from aramaYonu; without
    /// this a bound control would keep showing the old match mode.
    /// </summary>
    [JsonProperty]
    public enYonArama aramaYonu { get => this._aramaYonu; set { this._aramaYonu = value; OnPropertyChanged(nameof(aramaYonu)); OnPropertyChanged(nameof(IsBastanAraniyor)); } }

    [JsonProperty]
    public string adresGenel { get => this._adresGenel; set { this._adresGenel = value; OnPropertyChanged(nameof(adresGenel)); } }
    [JsonProperty]
    public string ozBu { get => this._ozBu; set { this._ozBu = value; OnPropertyChanged(nameof(ozBu)); } }
    [JsonProperty]
    public string Rayon { get => this._Rayon; set { this._Rayon = value; OnPropertyChanged(nameof(Rayon)); } }
    [JsonProperty]
    public string Tel { get => this._Tel; set { this._Tel = value; OnPropertyChanged(nameof(Tel)); } }
    [JsonProperty]
    public string CepTel { get => this._CepTel; set { this._CepTel = value; OnPropertyChanged(nameof(CepTel)); } }

    /// <summary>
    /// Also announces agentTipiLong, which reads through this property.
    /// </summary>
    [JsonProperty]
    public enAgentTipi agentTipi { get => this._agentTipi; set { this._agentTipi = value; OnPropertyChanged(nameof(agentTipi)); OnPropertyChanged(nameof(agentTipiLong)); } }
    /// <summary>
    /// Numeric view of agentTipi: the getter returns agentTipi.Degeri(), and the setter casts the
    /// long back to enAgentTipi and goes through the agentTipi setter, so both change events fire.
    /// </summary>
    public long agentTipiLong { get => this.agentTipi.Degeri(); set => this.agentTipi = (enAgentTipi)value; }

    [JsonProperty]
    public string Adi { get => this._Adi; set { this._Adi = value; OnPropertyChanged(nameof(Adi)); } }
    [JsonProperty]
    public string KoduTxt { get => this._KoduTxt; set { this._KoduTxt = value; OnPropertyChanged(nameof(KoduTxt)); } }

    [JsonProperty]
    public bool ozelligiOlmayanlariGoster { get => this._ozelligiOlmayanlariGoster; set { this._ozelligiOlmayanlariGoster = value; OnPropertyChanged(nameof(ozelligiOlmayanlariGoster)); } }
    [JsonProperty]
    public bool sadeceNakitSatinAlabilenleriGoster { get => this._sadeceNakitSatinAlabilenleriGoster; set { this._sadeceNakitSatinAlabilenleriGoster = value; OnPropertyChanged(nameof(sadeceNakitSatinAlabilenleriGoster)); } }

    [JsonProperty]
    public bool yagdayyAlgyBergaGoshulmayanlaryGorkez { get => this._yagdayyAlgyBergaGoshulmayanlaryGorkez; set { this._yagdayyAlgyBergaGoshulmayanlaryGorkez = value; OnPropertyChanged(nameof(yagdayyAlgyBergaGoshulmayanlaryGorkez)); } }
    
    [JsonProperty]
    public string OzelKod1 { get => this._OzelKod1; set { this._OzelKod1 = value; OnPropertyChanged(nameof(OzelKod1)); } }
    [JsonProperty]
    public string OzelKod2 { get => this._OzelKod2; set { this._OzelKod2 = value; OnPropertyChanged(nameof(OzelKod2)); } }
    [JsonProperty]
    public string OzelKod3 { get => this._OzelKod3; set { this._OzelKod3 = value; OnPropertyChanged(nameof(OzelKod3)); } }
    [JsonProperty]
    public string OzelKod4 { get => this._OzelKod4; set { this._OzelKod4 = value; OnPropertyChanged(nameof(OzelKod4)); } }
    [JsonProperty]
    public string OzelKod5 { get => this._OzelKod5; set { this._OzelKod5 = value; OnPropertyChanged(nameof(OzelKod5)); } }

    /// <summary>
    /// Plain auto-property with no [JsonProperty] and no change event; it starts true and is not
    /// written to JSON.
    /// </summary>
    public bool sluj_canChangeAgentType { get; set; } = true;

    #region ctor
    /// <summary>
    /// Writes the backing fields directly, so no change events fire while the object is built;
    /// _gostYanl gets enYanlisDogruSoftDelete.aktifler.Degeri(), the match mode starts as contains
    /// and the agent type as Musteri.
    /// </summary>
    public AraPar_KAgent()
    {
        this._gostYanl = enYanlisDogruSoftDelete.aktifler.Degeri();
        this._aramaYonu = enYonArama.contains;
        // Chained assignment: every field in this chain gets OrtElz.BOSH.
        this._ozBu =
        this._OzelKod1 =
        this._OzelKod2 =
        this._OzelKod3 =
        this._OzelKod4 =
        this._OzelKod5 =
        this._Rayon =
        OrtElz.BOSH;
        this._agentTipi = enAgentTipi.Musteri;

        this._Adi =
        this._KoduTxt =
        this._Tel =
        this._CepTel =
        this._adresGenel =
        OrtElz.BOSH;

        // All three display flags start false.
        this._ozelligiOlmayanlariGoster =
        this._sadeceNakitSatinAlabilenleriGoster =
        this._yagdayyAlgyBergaGoshulmayanlaryGorkez =
        false;
    }

    /// <summary>
    /// Reads true only while aramaYonu is startsWith, so any other mode reads false; writing true
    /// selects startsWith and false selects contains, through the aramaYonu setter so both events
    /// fire.
    /// </summary>
    public bool IsBastanAraniyor { get => this.aramaYonu == enYonArama.startsWith; set => this.aramaYonu = value ? enYonArama.startsWith : enYonArama.contains; }

    #endregion
    private enYonArama _aramaYonu;
    private enAgentTipi _agentTipi;
    private string _Adi;
    private string _KoduTxt;
    private string _Tel;
    private string _CepTel;
    private string _adresGenel;

    private string _ozBu;
    private string _OzelKod1;
    private string _OzelKod2;
    private string _OzelKod3;
    private string _OzelKod4;
    private string _OzelKod5;
    private string _Rayon;

    private bool _ozelligiOlmayanlariGoster;
    private bool _sadeceNakitSatinAlabilenleriGoster;
    private bool _yagdayyAlgyBergaGoshulmayanlaryGorkez;
    #endregion
}


/// <summary>
/// Terminal search parameters that add one serialized flag to AraPar_JenerikStringAdi;
/// fAdminGorunsun starts false because its field has no initializer.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class AraPar_Terminal: AraPar_JenerikStringAdi
{
    #region st

    /// <summary>
    /// Eğer bu true ise, Admin'lerin arama yapılanda görünmesine müsaade edilir
    /// </summary>
    [JsonProperty]
    public bool fAdminGorunsun { get => this._fAdminGorunsun; set { this._fAdminGorunsun = value; OnPropertyChanged(nameof(fAdminGorunsun)); } }

    #endregion st
    private bool _fAdminGorunsun;
}
