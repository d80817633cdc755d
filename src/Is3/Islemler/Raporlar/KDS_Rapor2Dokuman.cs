/*
 * Builds report rows for three reports: one stored document change, cash movements of selected
 * defter ids with running balances, and products whose stock has fallen to their minimum.
 * TekDokuman.fromKaytiliObje turns one stored record into display text and flags its date when it
 * falls outside the dates of the nearest waka records around its sequence number.
 * _rpr1DepderinPulHereketleri.fnHesapla loads movements, seeds opening balances, and walks the
 * movements oldest-first. For each movement it calls fnEtkileDefteri, which updates a shared
 * balance dictionary and writes the after-movement state onto the row. fnVerJemSetiri then totals
 * the rows. _rprUrun_AzalanUrunler.fnHesapla filters products by current against minimum stock,
 * and its display properties convert quantities into an extra unit.
 */
using Is3.Desc;
using Is3.Dil;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Is3.Islemler.Raporlar {
  /// <summary>
  /// Display row for one stored record; the sluj_ properties hold preformatted text.
  /// </summary>
  public class TekDokuman {
    public bool _canBringBackTheOriginal { get; set; }
    public bool _canLoadAllTheHistory { get; set; }
    public string IdInCouchDb { get; set; } = OrtElz.BOSH;
    public long _dbSekansi { get; set; }
    public long siraNo { get; set; }
    public string winningRev { get; set; } = OrtElz.BOSH;
    public string terminal_id { get; set; } = OrtElz.BOSH;
    public neAraniyor aramasiNeyin { get; set; }
    public DateTime uytgemeTarihi { get; set; }
    public string sluj_bellikNameBolupdyr { get; set; } = OrtElz.BOSH;
    public string sluj_buNe { get; set; }
    public string sluj_tarih { get; set; }
    public string sluj_ozet { get; set; }
    public string sluj_farklarBellik { get; set; } = OrtElz.BOSH;
    public string sluj_ozetBolmalysy { get; set; }
    public y_Zarf sluj_zarf { get; set; }
    public y_Zarf sluj_zarfBolmalysy { get; set; }
    public Waka_Parsed sluj_wakasy { get; set; }
    public enSuspiciousTx typeOfSuspicion { get; set; }

    /// <summary>
    /// sluj_zarf is set only when the change-feed parse succeeds, otherwise it stays null.
    /// sluj_buNe stays empty for an aramasiNeyin value that is undefined, Belirsiz or waka.
    /// </summary>
    public static TekDokuman fromKaytiliObje(YerliDb.CouchdbObjeKayitli x, enSuspiciousTx tipShuphenin, List<Ikili<long, DateTime>> lstTarihlerWakalaryn, List<Ikili<long, DateTime>> lstTarihlerWakalarynTersine) {
      TekDokuman yen = new() { IdInCouchDb = x.IdInCouchDb, _dbSekansi = x.Id };
      yen.uytgemeTarihi = x.uytgeme_tarih;
      yen.terminal_id = x.uytgeme_terminal;
      yen.winningRev = x.doc_rev;
      yen.typeOfSuspicion = tipShuphenin;
      yen.sluj_tarih = UzantilarOrtak.FormatlaTarihi(yen.uytgemeTarihi, true);
      _YekeChangeFeed zarfCha = _YekeChangeFeed.from_CouchdbObjeKayitli(x, true);
      if (zarfCha.isSuccess.IsSuccess) {
        yen.sluj_zarf = zarfCha.slujReel_Zarf;
      }
      yen.sluj_buNe = OrtElz.BOSH;
      if (Enum.IsDefined(typeof(neAraniyor), x.aramasiNeyin)) {
        neAraniyor tip = (neAraniyor)x.aramasiNeyin;
        yen.aramasiNeyin = tip;
        if (tip != neAraniyor.Belirsiz && tip != neAraniyor.waka) {
          yen.sluj_buNe = BazDbInfo.verDescNeAraniyor(yen.aramasiNeyin).FriendlyTypeName();
        }
      }
      // FirstOrDefault takes the first match, so the nearest neighbours are found only if
      // lstTarihlerWakalaryn is ascending by Key and the reversed list is descending. Example:
      // waka entries at sequence 10 (day 1) and 20 (day 5), and this record is sequence 15 dated
      // day 9. Then iml is 20 and oml is 10, day 9 lies outside day 1 to day 5, and a
      // question-marked range is appended to sluj_tarih.
      Ikili<long, DateTime> iml = lstTarihlerWakalaryn.FirstOrDefault((wk) => { return wk.Key > yen._dbSekansi; });
      Ikili<long, DateTime> oml = lstTarihlerWakalarynTersine.FirstOrDefault((wk) => { return wk.Key < yen._dbSekansi; });
      if (iml != null && oml != null) {
        if (!((yen.uytgemeTarihi.Date >= oml.Value.Date) && (yen.uytgemeTarihi.Date <= iml.Value.Date))) {
          // When both neighbours fall on the same day, a single equal-sign date is shown instead
          // of a range.
          if ((oml.Value.Date) != (iml.Value.Date)) {
            yen.sluj_tarih += OrtElz.PROBEL + klYazi.Anx_SPC(OrtElz.SORAG) + OrtElz.inBrackets(
              OrtElz.inProbel(UzantilarOrtak.FormatlaTarihi(oml.Value.Date, false)) + OrtElz.MINUS + OrtElz.inProbel(UzantilarOrtak.FormatlaTarihi(iml.Value.Date, false))
              );
          } else {
            yen.sluj_tarih += OrtElz.PROBEL + klYazi.Anx_SPC(OrtElz.SORAG) + OrtElz.inBrackets(
              OrtElz.EQUAL + UzantilarOrtak.FormatlaTarihi(oml.Value.Date, false)
              );
          }
        };
      } else if (oml != null) {
        // Only an earlier neighbour exists, so the date is flagged only when it is before that
        // neighbour's day.
        if (!(yen.uytgemeTarihi.Date >= oml.Value.Date)) {
          yen.sluj_tarih += OrtElz.PROBEL + klYazi.Anx_SPC(OrtElz.SORAG) + OrtElz.inBrackets(
            OrtElz.inProbel(OrtElz.BUYUKTUR) + UzantilarOrtak.FormatlaTarihi(oml.Value.Date, false)
              );
        }
      } else if (iml != null) {
        // Only a later neighbour exists, so the date is flagged only when it is after that
        // neighbour's day.
        if (!(yen.uytgemeTarihi.Date <= iml.Value.Date)) {
          yen.sluj_tarih += OrtElz.PROBEL + klYazi.Anx_SPC(OrtElz.SORAG) + OrtElz.inBrackets(
            OrtElz.inProbel(OrtElz.KUCUKTUR) + UzantilarOrtak.FormatlaTarihi(iml.Value.Date, false)
              );
        }
      }
      return yen;
    }
  }

  /// <summary>
  /// One movement row for the movement report. HareketDefterDurumunuNasilEtkiliyor and
  /// sluj_DurumHarekettenSonra keep their initial values until fnEtkileDefteri sets them.
  /// </summary>
  public class _rpr1DepderinPulHereketleri {
    private descKasaIslemi _desc;
    private readonly enKasIslTipi _tipReel;
    public KassaHerekedi IslemBu { get; private set; }
    public string IdHesap { get; private set; }
    public enEtki HareketDefterDurumunuNasilEtkiliyor { get; private set; }
    public DateTime sluj_Tarihi { get; private set; }
    public string sluj_Tipi { get; private set; }
    public string sluj_Musteri { get; private set; }
    public string sluj_Bellik { get; private set; }
    public string sluj_Subtype { get; private set; }
    public string sluj_DurumHarekettenSonra { get; set; }

    /// <summary>
    /// For hesaplarArasi and musterilerArasi types, the text from Kesh.From_To_Defter is appended
    /// to sluj_Bellik on a new line, or replaces it when sluj_Bellik is empty. When
    /// sluj_isFarkliWalyutalar is set, a from-to pair of both formatted amounts follows on another
    /// line.
    /// </summary>
    public _rpr1DepderinPulHereketleri(string defterId, KassaHerekedi islm) {
      IdHesap = defterId;
      IslemBu = islm;
      _desc = GiveDescription.fnDescKasa(IslemBu.Tipi);
      _tipReel = _desc.IslemTipi;
      sluj_Tarihi = IslemBu.Tarihi;
      sluj_Tipi = klYazi.KasaIslTipi(IslemBu.Tipi);
      sluj_Musteri = Kesh.Get._iSlujKAg(IslemBu.id_must1);
      sluj_Bellik = IslemBu.Bellik.SafeString();
      sluj_Subtype = IslemBu.subType.SafeString();
      sluj_DurumHarekettenSonra = OrtElz.BOSH;
      if ((_tipReel == enKasIslTipi.hesaplarArasi) || (_tipReel == enKasIslTipi.musterilerArasi)) {
        string oteki = Kesh.From_To_Defter(IslemBu);
        string strFrom_To_Walyuta = OrtElz.BOSH;
        if (IslemBu.sluj_isFarkliWalyutalar) {
          strFrom_To_Walyuta = klYazi.from_to_strelka(YrdStrFormat.ParayiFormatla(IslemBu.Miktari, IslemBu.id_defter1)
            , (YrdStrFormat.ParayiFormatla(IslemBu.Miktar_VaranHesabA, IslemBu.id_defter2)));
        }
        if (sluj_Bellik != OrtElz.BOSH) {
          sluj_Bellik = klYazi.Anx_NL(sluj_Bellik) + oteki;
        } else {
          sluj_Bellik = oteki;
        }
        if (strFrom_To_Walyuta != OrtElz.BOSH) {
          sluj_Bellik = klYazi.Anx_NL(sluj_Bellik) + strFrom_To_Walyuta;
        }
      };
    }
    /// <summary>
    /// For an Add row of hesaplarArasi type, the amount shown is the one received on id_defter2
    /// (Miktar_VaranHesabA). This matches the side fnHesapla adds to. Subtract rows return empty
    /// here.
    /// </summary>
    public string sluj_Uytgan_Kopeldi {
      get {
        if (HareketDefterDurumunuNasilEtkiliyor == enEtki.Add) {
          if (_tipReel == enKasIslTipi.hesaplarArasi) {
            return YrdStrFormat.ParayiFormatla(IslemBu.Miktar_VaranHesabA, IslemBu.id_defter2);
          }
          return YrdStrFormat.ParayiFormatla(IslemBu.Miktari, IslemBu.id_defter1);
        } else if (HareketDefterDurumunuNasilEtkiliyor == enEtki.NoChange) {
          return klYazi.ToYazi(enYazilar.changetype_didNotChange);
        }
        return OrtElz.BOSH;
      }
    }
    /// <summary>
    /// Subtract always shows Miktari on id_defter1, because fnHesapla subtracts only from the
    /// sending side.
    /// </summary>
    public string sluj_Uytgan_Azaldy {
      get {
        if (HareketDefterDurumunuNasilEtkiliyor == enEtki.Subtract) {
          return YrdStrFormat.ParayiFormatla(IslemBu.Miktari, IslemBu.id_defter1);
        } else if (HareketDefterDurumunuNasilEtkiliyor == enEtki.NoChange) {
          return klYazi.ToYazi(enYazilar.changetype_didNotChange);
        }
        return OrtElz.BOSH;
      }
    }
    /// <summary>
    /// Sums Add and Subtract amounts separately per key from Isl_Hesap.ver_id_defterWalyutasinin,
    /// using the same amount and defter choice as the two display properties. Rows with NoChange or
    /// with no effect set add nothing. Example: two Add rows of 100 and one Subtract row of 30, all
    /// under one key, give an increased line with 200 and a decreased line with 30 for that key.
    /// </summary>
    public static string fnVerJemSetiri(IEnumerable<_rpr1DepderinPulHereketleri> bundan) {
      void _ekle_miktar(Dictionary<string, decimal> _dic, string defter, decimal miktar) {
        string hesapinWalyutasi = Isl_Hesap.ver_id_defterWalyutasinin(defter);
        _dic.YoksaEkle(hesapinWalyutasi, decimal.Zero);
        _dic[hesapinWalyutasi] += miktar;
      };
      Dictionary<string, decimal> dic_SubCur = new();
      Dictionary<string, decimal> dic_AddCur = new();
      Dictionary<string, Ikili<decimal, decimal>> _dic_walyuta = new();
      foreach (_rpr1DepderinPulHereketleri rpr in bundan) {
        if (rpr.HareketDefterDurumunuNasilEtkiliyor == enEtki.Subtract) {
          _ekle_miktar(dic_SubCur, rpr.IslemBu.id_defter1, rpr.IslemBu.Miktari);
        }
        if (rpr.HareketDefterDurumunuNasilEtkiliyor == enEtki.Add) {
          if (rpr._tipReel == enKasIslTipi.hesaplarArasi) {
            _ekle_miktar(dic_AddCur, rpr.IslemBu.id_defter2, rpr.IslemBu.Miktar_VaranHesabA);
          } else {
            _ekle_miktar(dic_AddCur, rpr.IslemBu.id_defter1, rpr.IslemBu.Miktari);
          }
        }
      }
      dic_AddCur.DoForEach(kvp => {
        string w = kvp.Key;
        // In the merged pair, Key accumulates additions and Value accumulates subtractions for the
        // same key.
        _dic_walyuta.YoksaEkle(w).Key += kvp.Value;
      });
      dic_SubCur.DoForEach(kvp => {
        string w = kvp.Key;
        _dic_walyuta.YoksaEkle(w).Value += kvp.Value;
      });
      string strAdd = OrtElz.BOSH;
      string strSubtract = OrtElz.BOSH;
      // Every key appears on both lines in the same sorted order, even when it only had movement
      // in one direction.
      foreach (string dovuz in Kesh._Sirala(_dic_walyuta.Keys, neAraniyor.Walyuta)) {
        Ikili<decimal, decimal> bu = _dic_walyuta[dovuz];
        strAdd += YrdStrFormat.WalyutanyFormatla(bu.Key, dovuz) + klYazi.Anx_SPC(OrtElz.NOKTA);
        strSubtract += YrdStrFormat.WalyutanyFormatla(bu.Value, dovuz) + klYazi.Anx_SPC(OrtElz.NOKTA);
      }
      {if (strAdd == OrtElz.BOSH) strAdd = 0.ToString(); };
      {if (strSubtract == OrtElz.BOSH) strSubtract = 0.ToString(); };
      // An empty side is shown as "0" rather than left blank.
      return klYazi.Anx_CLN(enYazilar.common_increased) + klYazi.Anx_NL(strAdd) + klYazi.Anx_CLN(enYazilar.common_decreased) + strSubtract;
    }
    /// <summary>
    /// Returns rows newest-first with running balances. Opening balances come from
    /// _rpr_DepderinYagdayy for the day before the range start, and stay empty when the date
    /// parameter is ignored, so balances then start from zero.
    /// </summary>
    public static List<_rpr1DepderinPulHereketleri> fnHesapla(vmRapor_TEK_Par_Para_1DepderinHereketleri par) {
      List<_rpr1DepderinPulHereketleri> lst = new();
      List<KassaHerekedi> hareketler = new();
      List<string> defters = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.parDepder);
      Dictionary<string, decimal> dicDrmDefterlerinBeforeHareket = new();
      YerliDb.DoDatabaseJob(dCon => {
        long statusDogru = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
        var sorgu = dCon.Table<KassaHerekedi>().Where(bir => bir.isYanlis == statusDogru);
        if (par.par_TarihlerBasSon.doNotRespectParameter == false) {
          var (tarihBas, tarihSonGun) = OrtElz.TarihleriSirala(par.par_TarihlerBasSon.Par_1, par.par_TarihlerBasSon.Par_2, true);
          // The end bound is the start of the day after the last day, used with '<'. A range of
          // day 3 to day 5 therefore includes everything up to the end of day 5.
          DateTime tarihSon = UzantilarOrtak.toTarihBas(tarihSonGun.AddDays(1));
          sorgu = sorgu.Where(
                            bir => bir.Tarihi >= tarihBas && bir.Tarihi < tarihSon
                          );
          dicDrmDefterlerinBeforeHareket = _rpr_DepderinYagdayy.fnHesapla(tarihBas.AddDays(-1), OrtElz.CouchNoId).fnGetTag<Dictionary<string, decimal>>();
        };
        // A hesaplarArasi movement also matches when the selected defter is only its receiving
        // side, id_defter2.
        if (defters.isVarElemanBunda()) {
          long tipDefterArasi = YrdStrFormat.Degeri(enKasIslTipi.hesaplarArasi);
          sorgu = sorgu.Where(
              bir => defters.Contains(bir.id_defter1) || (bir.Tipi == tipDefterArasi && defters.Contains(bir.id_defter2))
            );
        };
        hareketler = sorgu.OrderBy(bir => bir.Tarihi).ToList();
      });
      // With no selection, the query above stayed unfiltered, and the permitted defter list is
      // used afterwards for balances.
      if (defters.isYokElemanBunda()) {
        defters = Terminal.sluj_lst_izinli_hesaplar();
      }
      // Restricts the balance dictionary to exactly the chosen defters, with zero for any that
      // have no opening balance.
      if (defters.isVarElemanBunda()) {
        Dictionary<string, decimal> yen_dic = new();
        defters.ForEach(hsp => {
          if (dicDrmDefterlerinBeforeHareket.ContainsKey(hsp)) {
            yen_dic.Add(hsp, dicDrmDefterlerinBeforeHareket[hsp]);
          } else {
            yen_dic.Add(hsp, decimal.Zero);
          };
        });
        dicDrmDefterlerinBeforeHareket = yen_dic;
      }
      foreach (KassaHerekedi bir in hareketler) {
        descKasaIslemi desc = GiveDescription.fnDescKasa((enKasIslTipi)bir.Tipi);
        _rpr1DepderinPulHereketleri snc = new(bir.id_defter1, bir);
        // A transfer between two chosen defters, or with no list at all, changes no combined total
        // and is marked NoChange. Otherwise only the side inside the list is subtracted from or
        // added to.
        if (bir.Tipi == YrdStrFormat.Degeri(enKasIslTipi.hesaplarArasi)) {
          if (defters.isYokElemanBunda() || (defters.Contains(bir.id_defter1) && defters.Contains(bir.id_defter2))) {
            fnEtkileDefteri(bir.id_defter1, snc, decimal.Zero, enEtki.NoChange, dicDrmDefterlerinBeforeHareket, defters);
          } else {
            if (defters.Contains(bir.id_defter1)) {
              fnEtkileDefteri(bir.id_defter1, snc, snc.IslemBu.Miktari, enEtki.Subtract, dicDrmDefterlerinBeforeHareket, defters);
            } else if (defters.Contains(bir.id_defter2)) {
              fnEtkileDefteri(bir.id_defter2, snc, snc.IslemBu.Miktar_VaranHesabA, enEtki.Add, dicDrmDefterlerinBeforeHareket, defters);
            }
          }
        } else {
          // Other types take their effect from the description. When hesapDan is null, the row
          // keeps its initial effect and empty after-state.
          if (desc.hesapDan != null) {
            fnEtkileDefteri(bir.id_defter1, snc, snc.IslemBu.Miktari, desc.hesapDan.NasilEtkileniyor, dicDrmDefterlerinBeforeHareket, defters);
          }
        }
        lst.Add(snc);
      }
      // Balances must be accumulated oldest-first, so reversal happens only after the loop.
      lst.Reverse();
      return lst;
    }

    /// <summary>
    /// Applies miktar to id_defter's running balance according to etki; NoChange leaves the value
    /// as is. It then sums the balances of all requested defters per key into
    /// sluj_DurumHarekettenSonra. Example: A is 50 and B is 20 under one key; subtracting 10 from A
    /// gives A 40 and an after-state of 60 for that key.
    /// </summary>
    private static void fnEtkileDefteri(string id_defter, _rpr1DepderinPulHereketleri snc, decimal miktar, enEtki etki, Dictionary<string, decimal> dicDefterlerdeBeforeHareket, List<string> lst_istenenDefterler) {
      decimal before;
      before = default;
      if (dicDefterlerdeBeforeHareket.ContainsKey(id_defter)) {
        before = dicDefterlerdeBeforeHareket[id_defter];
      }
      if (etki == enEtki.Add) {
        before += miktar;
      } else if (etki == enEtki.Subtract) {
        before -= miktar;
      }
      if (!dicDefterlerdeBeforeHareket.ContainsKey(id_defter)) {
        dicDefterlerdeBeforeHareket.Add(id_defter, decimal.Zero);
      }
      dicDefterlerdeBeforeHareket.YoksaEkle(id_defter, decimal.Zero);
      dicDefterlerdeBeforeHareket[id_defter] = before;
      snc.HareketDefterDurumunuNasilEtkiliyor = etki;
      // The touched defter's key is seeded so it is listed even when every balance under it is
      // zero. Defters with a zero balance are skipped in the sum.
      Dictionary<string, decimal> dic_walyutada = new();
      dic_walyutada.Add(Isl_Hesap.ver_id_defterWalyutasinin(id_defter), decimal.Zero);
      foreach (string defter in lst_istenenDefterler) {
        if (dicDefterlerdeBeforeHareket.ContainsKey(defter)
            && (dicDefterlerdeBeforeHareket[defter] != decimal.Zero)
          ) {
          decimal bu_miktarr = dicDefterlerdeBeforeHareket[defter];
          string dovz = Isl_Hesap.ver_id_defterWalyutasinin(defter);
          dic_walyutada.YoksaEkle(dovz, decimal.Zero);
          dic_walyutada[dovz] += bu_miktarr;
        }
      }
      if (dicDefterlerdeBeforeHareket.isYokElemanBunda()) {
        snc.sluj_DurumHarekettenSonra = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
        return;
      }
      // Keys are sorted by Kesh._Sirala and each formatted total goes on its own line.
      snc.sluj_DurumHarekettenSonra = Kesh._Sirala(dic_walyutada.Keys, neAraniyor.Walyuta).Select((dovuz) => {
        return YrdStrFormat.WalyutanyFormatla(dic_walyutada[dovuz], dovuz);
      }).BirlestirToString(OrtElz.NEWLINE);
    }
  }

  /// <summary>
  /// Low-stock report row. current_stock and minimum_stock are stored in the product's base unit.
  /// </summary>
  public class _rprUrun_AzalanUrunler : _rprBase {
    private Urun _urnBu;
    public string Id_Urun { get; set; }
    public long Id_Olcu { get; set; }
    public string Id_Depo { get; set; }
    public decimal current_stock { get; set; }
    public decimal minimum_stock { get; set; }

    public _rprUrun_AzalanUrunler() : base() {
      Id_Urun = OrtElz.CouchNoId;
      Id_Olcu = OrtElz.LongNoId;
      current_stock = decimal.Zero;
      minimum_stock = decimal.Zero;
    }
    /// <summary>
    /// The product is resolved from Id_Urun through Kesh.Get.FreshObjeTek, with _urnBu passed by
    /// ref as its holder.
    /// </summary>
    private Urun urnBu { get => Kesh.Get.FreshObjeTek(ref _urnBu, Id_Urun); }
    public string sluj_UrunAdi {
      get => urnBu.I_sluj_Adi;
    }
    /// <summary>
    /// With an extra unit, the base quantity is divided by its temeleOrani. Example: 24 with a
    /// temeleOrani of 12 shows as 2 in that unit's name. Without one, the raw value is shown with
    /// the product's own OlcuBirimi.
    /// </summary>
    public string sluj_Sayisi {
      get {
        EkOlcu olc = _verOlcEk();
        if (olc == null) {
          return klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(current_stock, YrdStrFormat.FMTS.olanKadarBirak))
            + Kesh.Get._name<Olcu_Birimi>(urnBu.OlcuBirimi);
        }
        return klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel(current_stock / olc.temeleOrani, YrdStrFormat.FMTS.olanKadarBirak))
            + Kesh.Get._name<Olcu_Birimi>(olc.olcuId);
      }
    }
    /// <summary>
    /// Shows "current ≤ minimum = difference" followed by the unit name. For rows produced by
    /// fnHesapla the difference is zero or negative.
    /// </summary>
    public string sluj_fark {
      get {
        EkOlcu olc = _verOlcEk();
        if (olc == null) {
          return YrdStrFormat.FormatlaGenel(current_stock, YrdStrFormat.FMTS.olanKadarBirak) +
            OrtElz.inProbel(OrtElz.LESS_OR_EQUAL) + YrdStrFormat.FormatlaGenel(minimum_stock, YrdStrFormat.FMTS.olanKadarBirak) +
            OrtElz.EQUAL + klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel((current_stock - minimum_stock), YrdStrFormat.FMTS.olanKadarBirak)) +
            Kesh.Get._name<Olcu_Birimi>(urnBu.OlcuBirimi);
        }
        return YrdStrFormat.FormatlaGenel(current_stock / olc.temeleOrani, YrdStrFormat.FMTS.olanKadarBirak) +
            OrtElz.inProbel(OrtElz.LESS_OR_EQUAL) + YrdStrFormat.FormatlaGenel(minimum_stock / olc.temeleOrani, YrdStrFormat.FMTS.olanKadarBirak) +
            OrtElz.EQUAL + klYazi.Anx_SPC(YrdStrFormat.FormatlaGenel((current_stock - minimum_stock) / olc.temeleOrani, YrdStrFormat.FMTS.olanKadarBirak)) +
            Kesh.Get._name<Olcu_Birimi>(olc.olcuId);
      }
    }
    /// <summary>
    /// Returns no rows when par.Urunler is null or yields no ids.
    /// </summary>
    public static List<_rprUrun_AzalanUrunler> fnHesapla(vmRapor_TEK_Par_Urun_Azalanlar par) {
      List<_rprUrun_AzalanUrunler> bak = new();
      if (par.Urunler == null) return bak;
      List<string> Urunler = HelperJson.DerinKopyaJson_PagedListMethod(par.Urunler.GenelSonucListesi, 300);
      if (Urunler.isYokElemanBunda()) return bak;
      OrtElz.terminalCur.ayrIzin_Depo.isHepsineIzinVar();
      string aramasi_DepoId = OrtElz.CouchNoId;
      List<string> depolarIzinliIlkSifir = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.Depolar);
      // Stock is taken for a single depo only when exactly one permitted depo results. Otherwise
      // aramasi_DepoId stays CouchNoId and goes to sluj_fnVerStokDurumunu as is.
      if (depolarIzinliIlkSifir.isVarElemanBunda() && depolarIzinliIlkSifir.Count == 1) {
        aramasi_DepoId = depolarIzinliIlkSifir[0];
      }
      // DateTime.MaxValue as the cut-off makes the stock figures include every movement.
      Dictionary<string, _rprUrun_OstatokStukda> dicanaKitProd = _rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(DateTime.MaxValue, true, Urunler, depolarIzinliIlkSifir);
      foreach (string xUrun in Urunler) {
        Urun btUrn = Kesh.Get.Tek<Urun>(xUrun);
        decimal cur_Sayisi = decimal.Zero;
        // Products whose minimum is zero or below are skipped unless
        // stokdaEnAzGosterilmemishOlanlarHemRapordaOlsun is set.
        if (btUrn.Stokda_EnAz <= decimal.Zero) {
          if (par.stokdaEnAzGosterilmemishOlanlarHemRapordaOlsun == false) {
            continue;
          }
        }
        if (dicanaKitProd.ContainsKey(xUrun)) {
          cur_Sayisi = dicanaKitProd[xUrun].sluj_fnVerStokDurumunu(aramasi_DepoId);
        }
        // A product with no stock entry counts as 0. It is kept when its stock is at or below the
        // minimum, so equality is reported.
        if (cur_Sayisi > btUrn.Stokda_EnAz) {
          continue;
        }
        _rprUrun_AzalanUrunler bu = new() { Id_Depo = aramasi_DepoId, Id_Urun = xUrun, current_stock = cur_Sayisi, minimum_stock = btUrn.Stokda_EnAz };
        bak.Add(bu);
      }
      return bak;
    }
    private EkOlcu ekOlc;
    /// <summary>
    /// Looks up the extra unit for Id_Olcu, and if none exists, tries each lower id down to 0. A
    /// found unit is cached in ekOlc. A null result is not cached, so it is searched again on the
    /// next call.
    /// </summary>
    private EkOlcu _verOlcEk() {
      if (ekOlc == null) {
        EkOlcu olc = Isl_Urun.sluj_EkOlcuyuVer(urnBu, Id_Olcu);
        if (olc == null) {
          for (long dongu = Id_Olcu; dongu >= 0; dongu--) {
            olc = Isl_Urun.sluj_EkOlcuyuVer(urnBu, dongu);
            if (olc != null) {
              break;
            };
          };
        }
        ekOlc = olc;
      }
      return ekOlc;
    }
  }
}
