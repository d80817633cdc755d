/*
 * Defines the rows, query and result shapes and paging providers used by search. chunkedProvider
 * wraps a providerOrtak in a MyVirtColl with a page size of 100. Each fnLoadNextPage call returns,
 * as the tag of a success result, the next 100 or fewer items after those already held in the
 * bound rows collection. serverProvider reports a total of zero and returns a success result with
 * a null tag. AramaNetije_TekSatir holds Id, Adi and nine extra columns and builds display strings
 * from them. It delegates mark state and lazy Tag lookup to the object in fnAramaIsMarked.
 */
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Ord = Obnero.Ortak.OrtElz;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;


namespace Obnero.Ortak.Arama
{
  public class serverProvider : _SearchProviderInner
  {
    #region _search method

    public long TotalCount => 0;

    public serverProvider()
    {
    }

    public serverProvider(
      ObservableCollection<AramaNetije_TekSatir> results,
      Is3.Islemler.neAraniyor arananShey,
      List<string> lstIsaretli,
      object aramaIcinParlar,
      Func<string, object> my_tag_getter
      ) : this()
    {
    }

    public async Task<_IslemSonucu> fnLoadNextPage()
    {
      return _IslemSonucu.verOlumluCevap().fnSetTag(null);
    }

    #endregion

  }

  public class serverSearch_qry
  {

    public string search_par_json { get; set; } = null;

    public long aranan_shey { get; set; } = Is3.YrdStrFormat.Degeri(Is3.Islemler.neAraniyor.Belirsiz);
    /// <summary>
    /// By default the window starts at the first row and spans up to 100 rows.
    /// </summary>
    public long skip_count { get; set; } = 0;
    public long take_count { get; set; } = 100;
  }

  public class serverSearch_result
  {
    public long total_count { get; set; }
    public long returned_count { get; set; }
    public List<AramaNetije_TekSatir> lst_results { get; set; }
  }

  public class AramaNetije_TekSatir : _TemelObje
  {
    public long sequenceForSqlite { get; set; }


    public string Id { get; set; }

    public string Adi { get; set; }
    public string Ek1 { get; set; }
    public string Ek2 { get; set; }
    public string Ek3 { get; set; }
    public string Ek4 { get; set; }

    public string Ek5 { get; set; }
    public string Ek6 { get; set; }
    public string Ek7 { get; set; }
    public string Ek8 { get; set; }
    public string Ek9 { get; set; }

    /// <summary>
    /// Must be assigned before IsMarked or IsUnMarked is read, because the IsMarked getter calls it
    /// without a null check.
    /// </summary>
    public _IArama_IsMarked fnAramaIsMarked { get; set; } = null;

    public bool IsMarked
    {
      get { return fnAramaIsMarked.fnGet_IsMarked(this.Id); }
      // Any assignment toggles the mark through fnAramaIsMarked instead of storing the given
      // value; if fnAramaIsMarked is null, only the two change notifications fire, so bindings to
      // IsUnMarked refresh too.
      set
      {
        fnAramaIsMarked?.fnToggle_IsMarked(this);
        OnPropertyChanged("IsMarked");
        OnPropertyChanged("IsUnMarked");
      }// set
    }

    public bool IsUnMarked
    {
      get { return !this.IsMarked; }
    }


    /// <summary>
    /// Produces Adi on its own when sluj_ek_sutunlar equals Ord.BOSH; otherwise it joins Adi and
    /// the bracketed extras with Ord.NOKTA through klYazi.Anx_SPC.
    /// </summary>
    public string sluj_ozet_satirin
    {
      get
      {
        var sonuc = Adi;

        var ek = this.sluj_ek_sutunlar;

        if (ek == Ord.BOSH)
          return sonuc;

        return sonuc + klYazi.Anx_SPC(Ord.NOKTA) + ek;
      }
    }

    /// <summary>
    /// Same rule as sluj_ozet_satirin, but the extras go after a newline and a tab instead of after
    /// Ord.NOKTA.
    /// </summary>
    public string sluj_ozet_satirin_newline_and_tab
    {
      get
      {
        var sonuc = Adi;

        var ek = this.sluj_ek_sutunlar;

        if (ek == Ord.BOSH)
          return sonuc;

        return klYazi.Anx(klYazi.Anx_SPC(klYazi.Anx(klYazi.Anx_NL(sonuc), Ord.TAB)), ek);
      }
    }

    /// <summary>
    /// Each of Ek1 to Ek9 goes through _fnEkle_SentetikAdina in order, so blank columns add
    /// Ord.BOSH and filled ones add a bracketed segment.
    /// </summary>
    public string sluj_ek_sutunlar
    {
      get
      {
        return Ord.BOSH +
          _fnEkle_SentetikAdina(this.Ek1) +
          _fnEkle_SentetikAdina(this.Ek2) +
          _fnEkle_SentetikAdina(this.Ek3) +
          _fnEkle_SentetikAdina(this.Ek4) +
          _fnEkle_SentetikAdina(this.Ek5) +
          _fnEkle_SentetikAdina(this.Ek6) +
          _fnEkle_SentetikAdina(this.Ek7) +
          _fnEkle_SentetikAdina(this.Ek8) +
          _fnEkle_SentetikAdina(this.Ek9);
      }
    }

    private object _Tag { get; set; }
    /// <summary>
    /// On first read the value is fetched by Id from fnAramaIsMarked.fnTagGetter and cached; if the
    /// getter returns null, it is asked again on the next read; the setter replaces the cached
    /// value directly.
    /// </summary>
    public object Tag
    {
      get
      {
        if (this._Tag == null)
        {
          if (this.fnAramaIsMarked?.fnTagGetter != null)
            this._Tag = this.fnAramaIsMarked?.fnTagGetter(this.Id);
        }//if (this._Tag == null)
        return this._Tag;
      }
      set
      {
        this._Tag = value;
        OnPropertyChanged("Tag");
      }
    }

    /// <summary>
    /// Blank input, as judged by isBosh(true), yields Ord.BOSH; otherwise the value becomes
    /// Ord.PROBEL, then the value wrapped by inProbel and inSqBrackets, then
    /// Ord.Baska.BolucuSoftYen.
    /// </summary>
    private string _fnEkle_SentetikAdina(string bunu)
    {
      if (bunu.isBosh(true))
        return Ord.BOSH;
      else
        return Ord.PROBEL + Ord.inSqBrackets(Ord.inProbel(bunu.SafeString())) + Ord.Baska.BolucuSoftYen;
    }

    public Is3.Islemler.Waka_Parsed slujParsedWaka { get; set; }

    /// <summary>
    /// Always holds Adi, Ek1 and Ek2; Ek5 is added only in full app mode after a successful login,
    /// and only when the terminal's permission object has a non-empty CachedGenelSonucListesi.
    /// </summary>
    public string sentetik_urun_adi
    {
      get
      {
        var sonuc = Adi + Ord.Baska.BolucuSoftYen;

        sonuc += _fnEkle_SentetikAdina(this.Ek1);
        sonuc += _fnEkle_SentetikAdina(this.Ek2);

        if (Ord.IsAppMode_Full && Ord.wasLoggedInSuccessfully)
        {
          var dctest = Ord.terminalCur.izinler_Genel.izinHarytGozlenendeHaysyAmbarlarUcinOstatokGorkezilsin;
          if (dctest != null && dctest.CachedGenelSonucListesi.isVarElemanBunda())
            sonuc += _fnEkle_SentetikAdina(this.Ek5);
        }

        return sonuc;
      }
    }

    /// <summary>
    /// Loads the Urun with this Id from Kesh and converts it to its default measure through
    /// Isl_Fatura. It sets the extra measure count to one before reading slujGrupFatura_UrunSayisi.
    /// </summary>
    public string sluj_fat_kalemi_fiyati
    {
      get
      {
        var urn = Isl_Fatura.verUrunuDefOlcuyle(Kesh.Get.Tek<Urun>(Id));
        urn.ekOlcu_Sayisi = decimal.One;

        return urn.slujGrupFatura_UrunSayisi;
      }// get
    }


  }

  public class MyVirtColl : VirtualizingCollection<AramaNetije_TekSatir>
  {
    public MyVirtColl(providerOrtak _provider, int pageSize) : base(_provider, pageSize)
    {
    }
    /// <summary>
    /// Uses the same page size of 100 that chunkedProvider uses for its chunks.
    /// </summary>
    public MyVirtColl(providerOrtak _provider) : this(_provider, 100)
    {
    }
  }

  public class chunkedProvider : _SearchProviderInner
  {

    #region _search method

    protected ObservableCollection<AramaNetije_TekSatir> rows;
    protected serverSearch_qry _qry;

    MyVirtColl inner_provider{  get; set; }

    /// <summary>
    /// Stays at 0 until the parameterised constructor has built inner_provider.
    /// </summary>
    public long TotalCount
    {
      get
      {
        if (inner_provider == null)
          return 0;

        return inner_provider.Count;
      }
    }
    public chunkedProvider()
    {
      this.rows = null;
     }

    public chunkedProvider(
      ObservableCollection<AramaNetije_TekSatir> results,
      Is3.Islemler.neAraniyor arananShey,
      List<string> lstIsaretli,
      object aramaIcinParlar,
      Func<string,object> my_tag_getter
      ) : this()
    {
      this.searchParameters = aramaIcinParlar;
      this.rows = results;
      this._lstIsaretli = lstIsaretli;
      this.gozlenyanZat = arananShey;
      this.fnTagGetter = my_tag_getter;
      // The inner provider receives the same search target, marked ids, parameters and tag getter
      // as this wrapper.
      var inner = new providerOrtak(arananShey,lstIsaretli,aramaIcinParlar) { fnTagGetter = my_tag_getter };
      this.inner_provider = new MyVirtColl(inner,100);

      this._qry = new serverSearch_qry() { take_count = 100, skip_count = 0 };
    }

    public async Task<_IslemSonucu> fnLoadNextPage()
    {
      var chunk = new List<AramaNetije_TekSatir>();
      // rows.Count is the only position marker; for example, with 250 items inside and 200 in
      // rows, it skips 200 and takes 50. When rows already holds at least as many items, the chunk
      // is empty. rows must come from the parameterised constructor.
      if (this.inner_provider.Count > this.rows.Count)
      {
        chunk = this.inner_provider.Skip(rows.Count).Take(100).ToList();
      }

      this.fnPrepareForIsMarked(chunk);
      return _IslemSonucu.verOlumluCevap().fnSetTag(chunk);
    }//public async Task<_IslemSonucu> fnLoadNextPage()

  

    #endregion


  }

}
