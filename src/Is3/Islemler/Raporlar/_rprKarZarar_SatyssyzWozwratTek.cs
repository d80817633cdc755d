/*
 * Builds report rows for product returns that still have a positive effective quantity. fnHesapla
 * first asks _rprKarZarar_Kendisi which returns were set against which sales. It loads those sale
 * rows and regroups them by return movement id. It then queries the matching return movements and
 * wraps each one in a row. Every row property reads AkisBu on each access, so AkisBu must be set
 * before any of them is used, and the product object is cached in _urnBu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Is3.Tipler;
using Is3.EkObjeler;
using Is3.Dil;
using Is3.VMler;
using Obnero.Ortak;
using YAXLib;
using SQLite;
using System.Linq.Expressions;

namespace Is3.Islemler.Raporlar
  {
  public class _rprKarZarar_SatyssyzWozwratTek
    {

    /// <summary>
    /// Filled through the ref passed to Kesh.Get.FreshObjeTek from urunId when urnBu is read.
    /// </summary>
    private Urun _urnBu;

    //////////////iPropYapBasla

    public vwHarytHereketi AkisBu { get; set; }

    //////////////iPropYapBitti
    public bool isDolyWozwrat { get => AkisBu.esasOlcu_SayisiToplam == sayisiWozwratEdilen; }

    public DateTime Tarihi { get => AkisBu.FaturaTarihi; }
    public string fatId { get => AkisBu.FaturaId; }
    public string urunId { get => AkisBu.UrunId; }
    public long fatTipi { get => AkisBu.FaturaTipi; }
    public string depoDAN { get => AkisBu.depoDAN; }
    public string depoYA { get => AkisBu.depoYA; }
    public string mustId { get => AkisBu.MustId; }
    public string must2Id { get => AkisBu.id_must2; }
    public string terminalId { get => AkisBu.TerminalId; }
    public string hesapId { get => AkisBu.hesapId; }

    public decimal sayisi { get => AkisBu.ekOlcu_Sayisi; }

    /// <summary>
    /// Quantity already set against sales, e.g. a total of 10 with 4 still effective gives 6;
    /// isDolyWozwrat is true only when this equals the total, which happens when the effective
    /// quantity is zero.
    /// </summary>
    public decimal sayisiWozwratEdilen { get => AkisBu.esasOlcu_SayisiToplam - AkisBu.x_effectiveSany.Value; }

    /// <summary>
    /// The part of the return not set against any sale; reading .Value throws if x_effectiveSany is
    /// null.
    /// </summary>
    public decimal sayisiFark { get => AkisBu.x_effectiveSany.Value; }

    /// <summary>
    /// Base-unit price scaled to the extra unit, e.g. 2.5 per piece with a ratio of 12 gives 30.
    /// </summary>
    public decimal fiyat_Biri { get => AkisBu.orj_fyt_biri_anaolc * AkisBu.ekOlcu_TemeleOrani; }
    /// <summary>
    /// Uses the base-unit price with the base-unit total, so no ratio is needed.
    /// </summary>
    public decimal fiyat_Toplam { get => AkisBu.orj_fyt_biri_anaolc * AkisBu.esasOlcu_SayisiToplam; }

    public string Bellik { get => AkisBu.Bellik.SafeString(); }
    public string BellikFat { get => AkisBu.FaturaBellik.SafeString(); }

    /// <summary>
    /// Filled only by fnHesapla, with the sale invoice id and a display text for each sale this
    /// return was set against.
    /// </summary>
    public List<Ikili<string, string>> lstDetaylarAyiran { get; set; }

    public _rprKarZarar_SatyssyzWozwratTek()
      {
      lstDetaylarAyiran = new List<Ikili<string, string>>();
      }

    /// <summary>
    /// Chains to the parameterless constructor so the detail list is never null.
    /// </summary>
    public _rprKarZarar_SatyssyzWozwratTek(vwHarytHereketi buAkis) : this()
      {
      AkisBu = buAkis;
      }

    public Urun urnBu
      {
      get
        {
        return Kesh.Get.FreshObjeTek(ref _urnBu, urunId);
        }
      }

    public string sluj_isPromo
      {
      get
        {
        return Helper_Excel.Bool_To_Excel(AkisBu.IsPromo);
        }
      }

    public string sluj_isDolyWozwrat
      {
      get
        {
        return Helper_Excel.Bool_To_Excel(isDolyWozwrat);
        }
      }

    public string sluj_UrunAdi
      {
      get
        {
        return urnBu.I_sluj_Adi.SafeString();
        }
      }

    public string sluj_Fatura
      {
      get
        {
        return AkisBu.FaturaKoduTxt;
        }
      }

    public string sluj_FaturaTipi
      {
      get
        {
        return klYazi.FatTipi((enFatTipi)fatTipi, false);
        }
      }

    public string sluj_Depo
      {
      get
        {
        return Kesh.From_To_Ambar(fatTipi, depoDAN, depoYA);
        }
      }

    public string sluj_Hesap
      {
      get
        {
        return Kesh.Get._iSlujAdi<Hesap>(hesapId);
        }
      }

    public string sluj_Musteri
      {
      get
        {
        return Kesh.Get._iSlujKAg(mustId);
        }
      }

    public string sluj_Musteri_2
      {
      get
        {
        return Kesh.Get._iSlujKAg(must2Id);
        }
      }

    public string sluj_Terminal
      {
      get
        {
        return Kesh.Get._iSlujAdi<Terminal>(terminalId);
        }
      }

    public string sluj_Sayisi
      {
      get
        {
        return _UrunSayisi.ver_bundan(AkisBu).fnFormatla_EskiUsulde(false);
        }
      }

    public string sluj_SayisiWozwratEdilen
      {
      get
        {
        // Formats with the product's base unit but the movement's own extra unit and ratio.
        return _UrunSayisi.ver_bundan(sayisiWozwratEdilen, urnBu.OlcuBirimi, AkisBu.ekOlcu_Id, AkisBu.ekOlcu_TemeleOrani).fnFormatla_EskiUsulde(false);
        }
      }

    public string sluj_SayisiFark
      {
      get
        {
        return _UrunSayisi.ver_bundan(sayisiFark, urnBu.OlcuBirimi, AkisBu.ekOlcu_Id, AkisBu.ekOlcu_TemeleOrani).fnFormatla_EskiUsulde(false);
        }
      }

    public string sluj_Fiyat_Biri
      {
      get
        {
        // Text of the form 1, unit name, the EQUAL sign and the money-formatted unit price, passed
        // through inProbel and then inBrackets.
        return OrtElz.inBrackets(OrtElz.inProbel(1.ToString() + Kesh.Get._name<Olcu_Birimi>(AkisBu.ekOlcu_Id) + OrtElz.EQUAL + YrdStrFormat.ParayiFormatla(fiyat_Biri, AkisBu.hesapId)));
        }
      }

    public string sluj_Fiyat_Toplam
      {
      get
        {
        return YrdStrFormat.ParayiFormatla(fiyat_Toplam, AkisBu.hesapId);
        }
      }

    public string sluj_fon_rengi
      {
      get
        {
        // Green when fully set against sales, red when nothing was set against them (effective
        // equals total), yellow otherwise; e.g. total 10 with 4 effective gives yellow.
        if (isDolyWozwrat) return OrtElz.renk_yeshil; else
        if (AkisBu.x_effectiveSany.Value == AkisBu.esasOlcu_SayisiToplam) return OrtElz.renk_kirmizi;
        return OrtElz.renk_sari;
        }
      }

    public string sluj_oz1 { get => urnBu.OzelKod1; }
    public string sluj_oz2 { get => urnBu.OzelKod2; }
    public string sluj_oz3 { get => urnBu.OzelKod3; }
    public string sluj_oz4 { get => urnBu.OzelKod4; }
    public string sluj_oz5 { get => urnBu.OzelKod5; }

    /// <summary>
    /// Returns one row per valid return movement that passes the filters, newest first, with
    /// matched sales attached as detail texts.
    /// </summary>
    public static List<_rprKarZarar_SatyssyzWozwratTek> fnHesapla(vmRapor_TEK_Par_GelirGider_WozwratlarSatyssyz par)
      {
      List<_rprKarZarar_SatyssyzWozwratTek> lstRapor = new List<_rprKarZarar_SatyssyzWozwratTek>();
      List<vwHarytHereketi> iadeler = new List<vwHarytHereketi>();

      // A list with no elements leaves that filter off in the query below.
      var lst_uruns = Terminal.fnVer_izinliListeyi(neAraniyor.Urun, par.Urunler);
      var lst_defters = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.Defterler);
      var lst_ambars = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.Ambarlar);

      // Return movement id to the sale rows it was set against, each paired with the quantity
      // taken from that sale.
      Dictionary<string, List<Ikili<vwHarytHereketi, decimal>>> dic_elimine_allSatislar = [];

      // Keyed by sale reference id; each value pairs a return movement with the quantity set
      // against that sale.
      var dic_elimine = _rprKarZarar_Kendisi.fnTryToAyyrSatyslardanWozwratlary(lst_uruns, true);
      if (dic_elimine.isVarElemanBunda())
        {

        Dictionary<string, vwHarytHereketi> dic_satislar = new Dictionary<string, vwHarytHereketi>();
        // Loads only the referenced sale rows and keys them by MalAkisiId for the lookups below.
        YerliDb.DoDatabaseJob(dCon =>
        {
          var query = dCon.Table<vwHarytHereketi>().OrderBy(bir => bir.FaturaTarihi)
                      ._fnCustomWhere(dCon, dic_elimine.Keys.ToList(), SqlMap.MalAkisi.MalAkisiId);
          dic_satislar = query.ToList().ToDictionary(bir => bir.MalAkisiId);
        });

        foreach (var tekElim in dic_elimine)
          {
          var SenaSatisRefferansId = tekElim.Key;
          foreach (var tekEkdModX in tekElim.Value)
            {
            string tekId = tekEkdModX.Key.MalAkisiId;
            // The entry is added before the sale lookup, so a return whose sale row is missing
            // still gets an empty list.
            if (!dic_elimine_allSatislar.ContainsKey(tekId)) dic_elimine_allSatislar.Add(tekId, []);

            // Sale references not found among the loaded rows are skipped.
            if (!dic_satislar.ContainsKey(SenaSatisRefferansId)) continue;
            vwHarytHereketi huRefSatir = dic_satislar[SenaSatisRefferansId];
            var sayElim = tekEkdModX.Value;
            dic_elimine_allSatislar[tekId]
            .Add(new Ikili<vwHarytHereketi, decimal>(huRefSatir, sayElim));
            }
          }
        }
      YerliDb.DoDatabaseJob(dCon =>
      {
        // Keeps only movements with the Dogry status and the incoming-return invoice type.
        long status_dogry = enStatusFatKasa.Dogry.Degeri();
        long tip_wozwrat = enFatTipi.GIREN_IADEEDILEN.Degeri();

        var query = dCon.Table<vwHarytHereketi>().Where(bir => bir.isYanlis == status_dogry && bir.FaturaTipi == tip_wozwrat);

        // Returns fully set against sales have no effective quantity left and are excluded.
        query = query.Where(bir => bir.x_effectiveSany > 0);

        // With fSenaGaramazdan set, no date filter applies; otherwise the pair from
        // TarihleriSirala bounds the invoice date, with both ends included.
        if (!par.fSenaGaramazdan)
          {
          var qTarihleri = OrtElz.TarihleriSirala(par.TarihBas, par.TarihSon, true);
          var bas = qTarihleri.Item1;
          var son = qTarihleri.Item2;
          query = query.Where(bir => bir.FaturaTarihi >= bas && bir.FaturaTarihi <= son);
          }
        if (lst_uruns.isVarElemanBunda()) query = query._fnCustomWhere(dCon, lst_uruns, SqlMap.MalAkisi.UrunId);
        if (lst_defters.isVarElemanBunda()) query = query._fnCustomWhere(dCon, lst_defters, SqlMap.MalAkisi.hesapId);
        // The warehouse filter is matched against the source warehouse depoDAN.
        if (lst_ambars.isVarElemanBunda()) query = query._fnCustomWhere(dCon, lst_ambars, SqlMap.MalAkisi.depoDAN);
        iadeler = query.OrderByDescending(bir => bir.FaturaTarihi).ToList();
      });

      foreach (var tekAkis in iadeler)
        {
        _rprKarZarar_SatyssyzWozwratTek tek = new _rprKarZarar_SatyssyzWozwratTek(tekAkis);
        // Returns with no entry keep an empty detail list.
        if (dic_elimine_allSatislar.ContainsKey(tekAkis.MalAkisiId))
          {
          var qDicElim = dic_elimine_allSatislar[tekAkis.MalAkisiId];
          foreach (var tekElim in qDicElim)
            {
            // The matched quantity uses the sale row's extra unit and ratio with the return
            // product's base unit.
            var sln_SAYELIM = _UrunSayisi.ver_bundan(tekElim.Value, tek.urnBu.OlcuBirimi
                  , tekElim.Key.ekOlcu_Id, tekElim.Key.ekOlcu_TemeleOrani).fnFormatla_EskiUsulde(false);

            // Invoice code, then the date in square brackets, then the quantity in brackets.
            var slujStr = klYazi.Anx_SPC(tekElim.Key.FaturaKoduTxt.SafeString())
                          + klYazi.Anx_SPC(OrtElz.inSqBrackets(tekElim.Key.FaturaTarihi.FormatlaTarihi()))
                          + OrtElz.inBrackets(sln_SAYELIM);

            tek.lstDetaylarAyiran.Add(new Ikili<string, string>(tekElim.Key.FaturaId, slujStr));
            }
          }
        lstRapor.Add(tek);
        }

      return lstRapor;
      }
    }
  }
