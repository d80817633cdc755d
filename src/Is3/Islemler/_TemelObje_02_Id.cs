/*
 * Defines a base entity for stored documents: an id, an active status, document type, schema
 * version and revision, last-change terminal, device, time and database id, and a list of free
 * key/value pairs. Only [JsonProperty] members are serialized because of
 * MemberSerialization.OptIn, and [Column] members map to SQLite columns. Typed getters and setters
 * store dates, decimals, booleans and strings as text in lst_arbitraryPros through the
 * utils_arbitraryProps extensions. Helper_Zip writes and reads text entries of a ZipArchive.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Is3.Islemler;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using SQLite;

namespace Is3.Islemler;

/// <summary>
/// OptIn means an unattributed property, such as sluj_id_hash, never reaches the JSON.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class _TemelObje_02_Id : _TemelObje, _I_Id<string>
{
    private string _Id;
    /// <summary>
    /// Serialized under the name "_id"; the revision below uses "_rev".
    /// </summary>
    [JsonProperty("_id")]
    [Column]
    [Indexed]
    [_attrib_ObjeParcasi(_enParca_Objenin.ortak_id, enYazilar.propertyname_id, true, false)]
    public string Id
    {
        get
        {
            return this._Id;
        }
        set
        {
            this._Id = value;
            base.OnPropertyChanged("Id");
        }
    }


    private long _StatusIsAktif;
    [JsonProperty]
    [Column]
    [_attrib_ObjeParcasi(_enParca_Objenin.ortak_aktifStatus, enYazilar.propertyname_status, true, false)]
    public long StatusIsAktif
    {
        get
        {
            return this._StatusIsAktif;
        }
        set
        {
            this._StatusIsAktif = value;
            base.OnPropertyChanged("StatusIsAktif");
        }
    }

    /// <summary>
    /// The dokuman_tipi and schema_versiyonu names in JSON begin with '$'.
    /// </summary>
    [JsonProperty("$dokuman_tipi")]
    [Column]
    public string dokuman_tipi
    { get; set; }

    [JsonProperty("$dokuman_versiyonu")]
    [Column]
    public long schema_versiyonu
    { get; set; }


    [JsonProperty("_rev")]
    [Column]
    public string dokuman_rev
    { get; set; }



    [JsonProperty]
    [Column]
    [_attrib_ObjeParcasi(_enParca_Objenin.ortak_uytgeme_terminal, enYazilar.uytgeme_terminal, false, false)]
    public string uytgeme_terminal
    { get; set; }

    [JsonProperty]
    [Column]
    [_attrib_ObjeParcasi(_enParca_Objenin.ortak_uytgeme_device, enYazilar.uytgeme_device, false, true)]
    public string uytgeme_device
    { get; set; }

    private DateTimeOffset _uytgeme_tarih;
    /// <summary>
    /// The JSON name "uytgeme_tarih_yen" keeps this value apart from the older DateTime stored as
    /// "uytgeme_tarih".
    /// </summary>
    [JsonProperty("uytgeme_tarih_yen")]
    [Column]
    [Indexed]
    [_attrib_ObjeParcasi(_enParca_Objenin.ortak_uytgeme_tarih, enYazilar.uytgeme_tarih, false, true)]
    public DateTimeOffset uytgeme_tarih
    {

        get
        {
            // When this value is at the minimum or maximum but the legacy value is not, the legacy
            // value is adopted, so documents carrying only the old field still yield a change
            // time.
            if (_uytgeme_tarih.isMaxOrMinDateTime() && !_legacy_uytgeme_tarih.isMaxOrMinDateTime())
            { this._uytgeme_tarih = _legacy_uytgeme_tarih; }

            return this._uytgeme_tarih;
        }
        set
        {
            this._uytgeme_tarih = value;

            // The setter keeps the legacy field in step as the same instant in local time.
            this._legacy_uytgeme_tarih = value.UtcDateTime.ToLocalTime();
        }
    }
    [JsonProperty("uytgeme_tarih")]
    public DateTime _legacy_uytgeme_tarih
    {
        get;
        set;
    }

    [JsonProperty("uytgetme_db_uniqueid")]
    [Column("uytgetme_db_uniqueid")]
    [_attrib_ObjeParcasi(_enParca_Objenin.ortak_uytgeme_baza, enYazilar.uytgeme_db_uniqueid, false, true)]
    public string uytgeme_db_uniqueid
    { get; set; }

    #region AUX 

    /// <summary>
    /// Backing list for the free key/value properties; the _fn_arbitrary methods read and write it
    /// through varsaVer, setDegeri and ayirVarsa.
    /// </summary>
    private ObservableCollection<Ikili<string, string>> _lst_arbitraryPros;
    [JsonProperty]
    [_attrib_ObjeParcasi(_enParca_Objenin.ortak_arbitrary_props, enYazilar.common_arbitrary_props, true, true)]
    public ObservableCollection<Ikili<string, string>> lst_arbitraryPros
    {
        get
        {
            return this._lst_arbitraryPros;
        }
        set
        {
            this._lst_arbitraryPros = value;
            base.OnPropertyChanged("lst_arbitraryPros");
        }
    }




    private string _aux_1;
    [JsonProperty]
    public string aux_1
    {
        get
        {
            return this._aux_1;
        }
        set
        {
            this._aux_1 = value;
            base.OnPropertyChanged("aux_1");
        }
    }


    private string _aux_2;
    [JsonProperty]
    public string aux_2
    {
        get
        {
            return this._aux_2;
        }
        set
        {
            this._aux_2 = value;
            base.OnPropertyChanged("aux_2");
        }
    }


    private string _aux_3;
    [JsonProperty]
    public string aux_3
    {
        get
        {
            return this._aux_3;
        }
        set
        {
            this._aux_3 = value;
            base.OnPropertyChanged("aux_3");
        }
    }


    private string _aux_4;
    [JsonProperty]
    public string aux_4
    {
        get
        {
            return this._aux_4;
        }
        set
        {
            this._aux_4 = value;
            base.OnPropertyChanged("aux_4");
        }
    }


    private string _aux_5;
    [JsonProperty]
    public string aux_5
    {
        get
        {
            return this._aux_5;
        }
        set
        {
            this._aux_5 = value;
            base.OnPropertyChanged("aux_5");
        }
    }



    private ObservableCollection<Ikili<string, string>> _lst_props;
    [JsonProperty]
    public ObservableCollection<Ikili<string, string>> lst_props
    {
        get
        {
            return this._lst_props;
        }
        set
        {
            this._lst_props = value;
            base.OnPropertyChanged("lst_props");
        }
    }




    /// <summary>
    /// Filled lazily by sluj_dic_arbitraryProps and not serialized.
    /// </summary>
    private Dictionary<string, string> _sluj_dic_arbitraryProps;

    #endregion

    /// <summary>
    /// OrtElz.BOSH marks that sluj_id_hash has not been computed yet.
    /// </summary>
    string _sluj_id_hash = OrtElz.BOSH;


    public _TemelObje_02_Id()
    {

        // The backing field is set directly, so construction raises no change notice for Id.
        _Id = OrtElz.BOSH;

        this.dokuman_tipi = OrtElz.BOSH;
        this.schema_versiyonu = 1;
        // A new object starts active; the bool constructor repeats this after its own setup.
        this.fnStatus_MakeActive();


        uytgeme_device = OrtElz.BOSH;
        uytgeme_tarih = DateTimeOffset.MinValue;
        _legacy_uytgeme_tarih = DateTimeOffset.MinValue.UtcDateTime;
        uytgeme_terminal = OrtElz.CouchNoId;
        this.uytgeme_db_uniqueid = OrtElz.BOSH;

        // Both lists start empty, so the getters and setters below find a list on new objects.
        lst_arbitraryPros = new ObservableCollection<Ikili<string, string>>();
        lst_props = new ObservableCollection<Ikili<string, string>>();
        aux_1 = OrtElz.BOSH;
        aux_2 = OrtElz.BOSH;
        aux_3 = OrtElz.BOSH;
        aux_4 = OrtElz.BOSH;
        aux_5 = OrtElz.BOSH;

    }


    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public string sluj_uytgeme_terminal => Kesh.Get._iSlujAdi<Terminal>(uytgeme_terminal);



    /// <summary>
    /// this() runs first, then the document type comes from the entity info of the runtime type, so
    /// subclasses get their own CloudType.
    /// </summary>
    public _TemelObje_02_Id(bool doInitialize) : this()
    {
        BazDbInfo.EntityInfo infoAttrib = BazDbInfo.verEntityInfo(this.GetType());

        dokuman_tipi = infoAttrib.CloudType;

        fnStatus_MakeActive();
    }

    public void fnStatus_MakeActive()
    {
        // Status is stored as the number that YrdStrFormat.Degeri gives for enObjeStatusu.Aktif;
        // fnStatus_IsActive compares against that same number.
        StatusIsAktif = YrdStrFormat.Degeri(enObjeStatusu.Aktif);
    }

    public bool fnStatus_IsActive()
    {
        return StatusIsAktif == YrdStrFormat.Degeri(enObjeStatusu.Aktif);
    }

    #region SLUJ NAME OP'S


    /// <summary>
    /// Builds the name text: onEkBunun, when not empty, goes in front of ilkParca through Anx_SPC,
    /// and any parcalar are joined with OrtElz.PROBEL and added after it the same way.
    /// </summary>
    public string _fnISlujAdi(string ilkParca, params string[] parcalar)
    {
        string sonuc = ilkParca;



        String onEk = onEkBunun;
        if (onEk.notBosh())
        {
            sonuc = onEk.Anx_SPC() + sonuc;
        }

        if (parcalar.isVarElemanBunda())
        {
            sonuc = sonuc.Anx_SPC() + parcalar.BirlestirToString<string>(OrtElz.PROBEL);
        }



        return sonuc;

    }

    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public string onEkBunun
    {
        get
        {
            return Isl_Ortak.verOnEk(this);
        }
    }

    #endregion



    #region GENEL ERİŞİMLERE KULLANIYORUZ (OFFLINE OR INTERNET OK )

    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public string sluj_id_hash
    {
        get
        {
            // Computed once, from the first non-empty Id; changing Id later does not recompute it.
            if (_sluj_id_hash == OrtElz.BOSH && this.Id.notBosh())
                _sluj_id_hash = UzantilarOrtak.toHttpId(Id);

            return _sluj_id_hash;
        }
    }

    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public Dictionary<string, string> sluj_dic_arbitraryProps
    {
        get
        {
            // Built from lst_arbitraryPros on the first read and then kept, so later changes made
            // through the _fn_arbitrary setters do not show in this dictionary.
            if (_sluj_dic_arbitraryProps == null)
            {
                _sluj_dic_arbitraryProps = new Dictionary<string, string>();

                if (lst_arbitraryPros.isVarElemanBunda())
                {
                    foreach (var tek in lst_arbitraryPros)
                        _sluj_dic_arbitraryProps.YoksaEkle(tek.Key, tek.Value);
                }


            }
            return _sluj_dic_arbitraryProps;
        }
    }

    /// <summary>
    /// ISO date string (e.g. "2026-05-20") to DateTime(2026,5,20,12,0,0). Null on malformed input.
    /// </summary>
    public static DateTime? _fnTryParseDateFromArbitraryKeys(string value)
    {
        const int NOON = 12;
        if (value == null) return null;
        string s = value.SafeString();
        // Only the three number groups are checked, not the characters at positions 4 and 7, so
        // "2026/05/20" parses as well.
        if (s.Length != 10) return null;
        if (!int.TryParse(s.Substring(0, 4), out int year)) return null;
        if (!int.TryParse(s.Substring(5, 2), out int month)) return null;
        if (!int.TryParse(s.Substring(8, 2), out int day)) return null;
        // Out-of-range parts such as month 13 make the DateTime constructor throw, and the catch
        // turns that into null.
        try { return new DateTime(year, month, day, NOON, 0, 0); }
        catch (Exception) { return null; }
    }

    /// <summary>
    /// Typed getter: arbitrary property as DateTime. Null when key missing or unparseable.
    /// </summary>
    public DateTime? _fn_arbitrary_date_get(string keyInArbitraryProps)
    {
        var kvp = this.lst_arbitraryPros.varsaVer(keyInArbitraryProps);
        // A key whose text does not parse also yields null, the same as a missing key.
        return kvp == null ? null : _fnTryParseDateFromArbitraryKeys(kvp.Value);
    }

    /// <summary>
    /// Typed setter: null clears key; non-null canonicalizes via seriToZalsafenDate.
    /// </summary>
    public void _fn_arbitrary_date_set(string keyInArbitraryProps, DateTime? value)
    {
        if (value == null) { this.lst_arbitraryPros.ayirVarsa(keyInArbitraryProps); return; }
        // The date goes through seriToZalsafenDate before storage, and reading it back depends on
        // that text parsing with _fnTryParseDateFromArbitraryKeys.
        this.lst_arbitraryPros.setDegeri(keyInArbitraryProps, value.Value.seriToZalsafenDate());
    }


    /// <summary>
    /// Typed accessor for decimal-valued arbitrary props (e.g. cprec quantity).
    /// Returns null when the key is absent or value unparseable. Uses InvariantCulture
    /// to round-trip cleanly with the setter, independent of the device's locale.
    /// </summary>
    public decimal? _fn_arbitrary_decimal_get(string keyInArbitraryProps)
    {
        var kvp = this.lst_arbitraryPros.varsaVer(keyInArbitraryProps);
        if (kvp != null
            && decimal.TryParse(kvp.Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out var degeri))
        {
            return degeri;
        }

        return null;
    }

    /// <summary>
    /// Typed setter for decimal-valued arbitrary props. Passing null removes the
    /// key; a non-null value overwrites or creates the entry via <c>setDegeri</c>.
    /// Uses InvariantCulture so the stored string parses back consistently.
    /// </summary>
    public void _fn_arbitrary_decimal_set(string keyInArbitraryProps, decimal? value)
    {
        if (value == null)
        {
            this.lst_arbitraryPros.ayirVarsa(keyInArbitraryProps);
            return;
        }

        this.lst_arbitraryPros.setDegeri(keyInArbitraryProps, value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
    }


    /// <summary>
    /// Typed getter for boolean arbitrary props. Returns false when the key is
    /// absent or the stored value cannot be parsed as a boolean — mirroring the
    /// "blind" getter contract so callers can treat a missing flag as "not set".
    /// </summary>
    public bool _fn_arbitrary_bool_get(string keyInArbitraryProps)
    {
        var kvp = this.lst_arbitraryPros.varsaVer(keyInArbitraryProps);
        // bool.TryParse ignores case, so "true" and the "True" written by the setter both read as
        // true.
        if (kvp != null && bool.TryParse(kvp.Value, out var degeri))
            return degeri;

        return false;
    }

    /// <summary>
    /// Typed setter for boolean arbitrary props. Passing null removes the key
    /// (signalling "flag not set"); a non-null value overwrites or creates the
    /// entry, serialized via <c>bool.ToString()</c> so that <see cref="_fn_arbitrary_bool_get"/>
    /// can round-trip it cleanly.
    /// </summary>
    public void _fn_arbitrary_bool_set(string keyInArbitraryProps, bool? value)
    {
        if (value == null)
        {
            this.lst_arbitraryPros.ayirVarsa(keyInArbitraryProps);
            return;
        }

        // bool.ToString writes "True" or "False".
        this.lst_arbitraryPros.setDegeri(keyInArbitraryProps, value.Value.ToString());
    }

    /// <summary>
    /// Typed getter for string-valued arbitrary props. Returns null when the key is
    /// absent — mirroring the "blind" getter contract used by _fn_arbitrary_bool_get
    /// so callers can treat a missing entry uniformly (distinct from an empty string
    /// that was explicitly stored).
    /// </summary>
    public string _fn_arbitrary_string_get(string keyInArbitraryProps)
    {
        var kvp = this.lst_arbitraryPros.varsaVer(keyInArbitraryProps);
        if (kvp != null)
            return kvp.Value;

        return null;
    }

    /// <summary>
    /// Typed setter for string-valued arbitrary props. Passing null removes the key
    /// (signalling "not set"); a non-null value — including an empty string — overwrites
    /// or creates the entry via <c>setDegeri</c>, preserving the explicit-empty intent
    /// (e.g. a user deliberately clearing a memo).
    /// </summary>
    public void _fn_arbitrary_string_set(string keyInArbitraryProps, string value)
    {
        if (value == null)
        {
            this.lst_arbitraryPros.ayirVarsa(keyInArbitraryProps);
            return;
        }

        this.lst_arbitraryPros.setDegeri(keyInArbitraryProps, value);
    }

    #endregion

}

/// <summary>
/// Extensions that treat a list of Ikili pairs as a small map, where the first pair with a matching
/// key wins.
/// </summary>
public static class utils_arbitraryProps
{
    public static Ikili<string, string> varsaVer(this ObservableCollection<Ikili<string, string>> liste, string key)
    {
        // isYokElemanBunda decides the empty case, and that case returns null without a search.
        if (liste.isYokElemanBunda()) return null;

        return liste.FirstOrDefault(kvp => kvp.Key == key);
    }

    public static Ikili<string, string> varsaVer(this List<Ikili<string, string>> liste, string key)
    {
        if (liste.isYokElemanBunda()) return null;

        return liste.FirstOrDefault(kvp => kvp.Key == key);
    }


    /// <summary>
    /// Only the first pair with the key is changed, and only when its value differs; with no match,
    /// a new pair is added at the end. The list itself must not be null.
    /// </summary>
    public static void setDegeri(this ObservableCollection<Ikili<string, string>> liste, string key, string value)
    {
        Ikili<string, string> kvp = liste.FirstOrDefault(kvp => kvp.Key == key);
        if (kvp != null)
        {
            if (kvp.Value != value)
                kvp.Value = value;
        }
        else
        {
            Ikili<string, string> eklenecek = new Ikili<string, string>(key, value);
            liste.Add(eklenecek);
        }
    }

    public static void setDegeri(this List<Ikili<string, string>> liste, string key, string value)
    {
        Ikili<string, string> kvp = liste.FirstOrDefault(kvp => kvp.Key == key);
        if (kvp != null)
        {
            if (kvp.Value != value)
                kvp.Value = value;
        }
        else
        {
            Ikili<string, string> eklenecek = new Ikili<string, string>(key, value);
            liste.Add(eklenecek);
        }
    }

    /// <summary>
    /// Removes only the first pair with the key; duplicates after it remain.
    /// </summary>
    public static void ayirVarsa(this ObservableCollection<Ikili<string, string>> liste, string key)
    {
        Ikili<string, string> removed = liste.varsaVer(key);
        if (removed != null)
            liste.Remove(removed);
    }

    public static void ayirVarsa(this List<Ikili<string, string>> liste, string key)
    {
        Ikili<string, string> removed = liste.varsaVer(key);
        if (removed != null)
            liste.Remove(removed);
    }

}

/// <summary>
/// Helpers that write a string as a new ZipArchive entry and read an entry's text back.
/// </summary>
public static class Helper_Zip
{
    public static void Ekle_Arhiwe(string adiDosyaninZipte, System.IO.Compression.ZipArchive arhiw, string jsonObjenin)
    {

        // CreateEntry needs an archive opened for creating or updating.
        var dosyaninStreami = arhiw.CreateEntry(adiDosyaninZipte).Open();
        using (dosyaninStreami)
        using (StreamWriter writer = new StreamWriter(dosyaninStreami))
        {
            writer.Write(jsonObjenin);
        }

    }

    /// <summary>
    /// The text an entry of the archive holds (as Ekle_Arhiwe wrote it).
    /// </summary>
    public static string verZipArchiveEntryIcerigini(this System.IO.Compression.ZipArchiveEntry entry)
    {
        // StreamReader reads UTF-8 by default, which matches the default encoding of the
        // StreamWriter in Ekle_Arhiwe.
        using (StreamReader reader = new StreamReader(entry.Open()))
        {
            return reader.ReadToEnd();
        }
    }
}
