/*
 * A unit-of-measure record with a name, short code and note, each raising a change notification
 * when set; the constructor fills all three with one shared default, and two interface members
 * expose the base Id and a processed name.
 */
using Is3;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler;

/// <summary>
/// Under opt-in serialization only members marked JsonProperty are written, so the two interface
/// members at the end are not.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
[OptInSerialize]
public class Olcu_Birimi : _TemelObje_02_Id, _I_IdAdi<string>, _I_IdVeAdiVeKoduTxt, _I_AdiVeKoduTxt
{
    private string _Adi;
    /// <summary>
    /// metre, gram, adet, paket ve ficidir gibi...
    /// </summary>
    [JsonProperty, _attrib_ObjeParcasi(_enParca_Objenin.common_label_name, enYazilar.common_label_name, true, true)]
    public string Adi
    {
        get => _Adi;
        set
        {
            // The value is stored before notifying so listeners read the new text; the
            // notification fires even when the value is unchanged.
            _Adi = value;
            OnPropertyChanged(nameof(Adi));
        }
    }
    
    private string _KoduTxt;
    /// <summary>
    /// 'm', 'g', 'adet', 'pk', 'fc' ve dur gibi.
    /// </summary>
    [JsonProperty, _attrib_ObjeParcasi(_enParca_Objenin.common_label_codeOf, enYazilar.common_label_codeOf, true, true)]
    public string KoduTxt
    {
        get => _KoduTxt;
        set
        {
            _KoduTxt = value;
            OnPropertyChanged(nameof(KoduTxt));
        }
    }

    private string _Bellik;
    [JsonProperty, _attrib_ObjeParcasi(_enParca_Objenin.common_noteSingular_generally, enYazilar.common_noteSingular_generally, false, true)]
    public string Bellik
    {
        get => _Bellik;
        set
        {
            _Bellik = value;
            OnPropertyChanged(nameof(Bellik));
        }
    }





    public Olcu_Birimi() : base(true)
    {
        Bellik = OrtElz.BOSH;
        Adi = OrtElz.BOSH;
        KoduTxt = OrtElz.BOSH;
    }







#region --- Arayüzlerin Gerçeklemeleri ---

public string I_sluj_Id => Id;



/// <summary>
/// Unlike I_sluj_Id, the name is passed through _fnISlujAdi rather than returned as stored.
/// </summary>
public string I_sluj_Adi => _fnISlujAdi(Adi);


#endregion
}
