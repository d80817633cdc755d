using Obnero.Ortak;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Is3;
/// <summary>
/// Warehouse search: by name and by group. Opt-in, so only gruppa and Adi are serialized, never
/// the group list.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class AraPar_Ambar : AraPar_Temel
{
    private List<string> _sluj_lst_gruplar;

    [JsonProperty]
    public string gruppa
    {
        get { return _gruppa; }
        set { _gruppa = value; OnPropertyChanged(); }
    } private string _gruppa = OrtElz.BOSH;

    [JsonProperty]
    public string Adi
    {
        get { return _Adi; }
        set { _Adi = value; OnPropertyChanged(); }
    } private string _Adi = OrtElz.BOSH;

    public List<string> sluj_lst_gruplar
    {
        get
        {
            if (_sluj_lst_gruplar == null) _sluj_lst_gruplar = Islemler.Kesh.Get.fnGetGroupsOf_Ambar();
            return _sluj_lst_gruplar;
        }
    }

    public bool sluj_isvisible_gruplar => sluj_lst_gruplar.isVarElemanBunda() && sluj_lst_gruplar.Count > 1;
}
