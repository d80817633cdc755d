/*
 * Builds report rows for confirmed sales whose effective quantity differs from the quantity sold,
 * and attaches to each row the documents that separated part of it. fnHesapla first narrows the
 * product, account and depot lists to the ones the terminal may see. It then reads matching
 * movements from the local SQLite view, newest first, and wraps each one. It also collects detail
 * strings for the copies returned by _rprKarZarar_Kendisi under the movement's id. All other
 * members are read-only views computed on demand from AkisBu and from cached product, unit and
 * name lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Obnero.Ortak;
using Is3.EkObjeler;
using Is3.VMler;
using Is3.Dil;
using Is3.Tipler;

namespace Is3.Islemler.Raporlar;

public class _rprKarZarar_AyrilanSatisTek
{
    /// <summary>
    /// Backing field for urnBu. It is passed by ref to the cache helper, so the product is fetched
    /// only when urnBu is first read.
    /// </summary>
    private Urun _urnBu = null;

    public vwHarytHereketi AkisBu { get; private set; }

    /// <summary>
    /// The returned quantity is total minus effective, so this is true exactly when the effective
    /// quantity is zero. Example: total 10 and effective 0 give 10 returned, which is a full
    /// return; effective 4 gives a partial one.
    /// </summary>
    public bool isDolyWozwrat { get { return AkisBu.esasOlcu_SayisiToplam == sayisiWozwratEdilen; } }

    /// <summary>
    /// The detail list starts empty, so rows without separating documents still have a list to
    /// show.
    /// </summary>
    public _rprKarZarar_AyrilanSatisTek()
    {
        lstDetaylarAyiran = new List<Ikili<string, string>>();
    }

    /// <summary>
    /// The permitted lists and the copy dictionary are prepared before the database job. The second
    /// argument to fnTryToAyyrSatyslardanWozwratlary is true.
    /// </summary>
    public static List<_rprKarZarar_AyrilanSatisTek> fnHesapla(vmRapor_TEK_Par_GelirGider_GaytarylanSatyslar par)
    {
        List<_rprKarZarar_AyrilanSatisTek> fretdessin = new List<_rprKarZarar_AyrilanSatisTek>();
        List<vwHarytHereketi> satislar = new List<vwHarytHereketi>();
        var lst_uruns = Terminal.fnVer_izinliListeyi(neAraniyor.Urun, par.Urunler);
        var lst_defters = Terminal.fnVer_izinliListeyi(neAraniyor.Hesap, par.Defterler);
        var lst_ambars = Terminal.fnVer_izinliListeyi(neAraniyor.Depo, par.Ambarlar);
        var dicKopyalar = _rprKarZarar_Kendisi.fnTryToAyyrSatyslardanWozwratlary(lst_uruns, true);
        YerliDb.DoDatabaseJob((dCon) =>
        {
            var status_dogry = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);
            var tip_satis = YrdStrFormat.Degeri(enFatTipi.CIKAN_SATILAN);
            // Keeps only rows marked Dogry whose invoice type is CIKAN_SATILAN and whose total
            // base quantity differs from x_effectiveSany. Rows with nothing separated are left
            // out.
            var yorgum = dCon.Table<vwHarytHereketi>().Where(bir => (bir.isYanlis == status_dogry) && (bir.FaturaTipi == tip_satis) && (bir.esasOlcu_SayisiToplam != bir.x_effectiveSany));
            // When fSenaGaramazdan is set, the date range is ignored and every date is included.
            if (!par.fSenaGaramazdan)
            {
                // TarihleriSirala returns the pair whose first item is used as the lower bound and
                // second as the upper bound. Both bounds are inclusive.
                var tarihs = par.TarihBas.TarihleriSirala(par.TarihSon, true);
                var bas = tarihs.Item1;
                var son = tarihs.Item2;
                yorgum = yorgum.Where(bir => (bir.FaturaTarihi >= bas) && (bir.FaturaTarihi <= son));


            }
            // Each of these filters is applied only when its list has elements. An empty list
            // leaves that dimension unfiltered.
            if (lst_uruns.isVarElemanBunda<string>()) yorgum = Helper_Sqlite._fnCustomWhere(yorgum, dCon, lst_uruns, SqlMap.MalAkisi.UrunId);
            if (lst_defters.isVarElemanBunda<string>()) yorgum = Helper_Sqlite._fnCustomWhere(yorgum, dCon, lst_defters, SqlMap.MalAkisi.hesapId);
            if (lst_ambars.isVarElemanBunda<string>()) yorgum = Helper_Sqlite._fnCustomWhere(yorgum, dCon, lst_ambars, SqlMap.MalAkisi.depoDAN);

            satislar = yorgum.OrderByDescending(bir => bir.FaturaTarihi).ToList();
        });
        foreach (var bu in satislar)
        {
            _rprKarZarar_AyrilanSatisTek yeni = new _rprKarZarar_AyrilanSatisTek(bu);
            // Only movements that have entries under their MalAkisiId get detail lines. The rest
            // are still added to the result with an empty detail list.
            if (dicKopyalar.ContainsKey(bu.MalAkisiId))
            {
                foreach (var akis_copy in dicKopyalar[bu.MalAkisiId])
                {
                    // The separated quantity in akis_copy.Value is formatted using this row's
                    // product base unit and the copy's extra unit and ratio.
                    var strz = _UrunSayisi.ver_bundan(akis_copy.Value,yeni.urnBu.OlcuBirimi, akis_copy.Key.ekOlcu_Id, akis_copy.Key.ekOlcu_TemeleOrani).fnFormatla_EskiUsulde(false);
                    // The detail text is the copy's invoice code, its invoice date in square
                    // brackets, and the quantity in brackets, joined by Anx_SPC.
                    var detay = klYazi.Anx_SPC(akis_copy.Key.FaturaKoduTxt.SafeString()) + klYazi.Anx_SPC(OrtElz.inSqBrackets(UzantilarOrtak.FormatlaTarihi(akis_copy.Key.FaturaTarihi, false))) + OrtElz.inBrackets(strz);
                    // The pair is keyed by the copy's FaturaId, so the UI can tell which document
                    // each line belongs to.
                    yeni.lstDetaylarAyiran.Add(new Ikili<string, string>(akis_copy.Key.FaturaId, detay));
                }
            }
            fretdessin.Add(yeni);
        }
        return fretdessin;
    }

    public _rprKarZarar_AyrilanSatisTek(vwHarytHereketi buAkis) : this()
    {
        AkisBu = buAkis;
    }

    public DateTime Tarihi { get { return AkisBu.FaturaTarihi; } }
    public string fatId { get { return AkisBu.FaturaId; } }
    public string urunId { get { return AkisBu.UrunId; } }
    public long fatTipi { get { return AkisBu.FaturaTipi; } }
    public string depoDAN { get { return AkisBu.depoDAN; } }
    public string depoYA { get { return AkisBu.depoYA; } }
    public string mustId { get { return AkisBu.MustId; } }
    public string must2Id { get { return AkisBu.id_must2; } }
    public string terminalId { get { return AkisBu.TerminalId; } }
    public string hesapId { get { return AkisBu.hesapId; } }
    public decimal sayisi { get { return AkisBu.ekOlcu_Sayisi; } }
    /// <summary>
    /// Both this and sayisiFark read x_effectiveSany with .Value, so they need that nullable field
    /// to hold a value. Example: total 12 and effective 5 give 7 returned.
    /// </summary>
    public decimal sayisiWozwratEdilen { get { return AkisBu.esasOlcu_SayisiToplam - AkisBu.x_effectiveSany.Value; } }
    public decimal sayisiFark { get { return AkisBu.x_effectiveSany.Value; } }
    /// <summary>
    /// The original price per base unit times the extra unit's base ratio gives the price of one
    /// extra unit. Example: 2.5 × 12 = 30 per unit of 12.
    /// </summary>
    public decimal fiyat_Biri { get { return AkisBu.orj_fyt_biri_anaolc * AkisBu.ekOlcu_TemeleOrani; } }
    /// <summary>
    /// Uses the total base quantity, including any returned part, so this is the original invoice
    /// amount for the line.
    /// </summary>
    public decimal fiyat_Toplam { get { return AkisBu.orj_fyt_biri_anaolc * AkisBu.esasOlcu_SayisiToplam; } }
    public string Bellik { get { return AkisBu.Bellik.SafeString(); } }
    public string BellikFat { get { return AkisBu.FaturaBellik.SafeString(); } }
    public List<Ikili<string, string>> lstDetaylarAyiran { get; private set; }

    /// <summary>
    /// The Urun is resolved from urunId through the cache and stored in _urnBu. Later reads let
    /// Kesh decide whether to reuse it.
    /// </summary>
    public Urun urnBu { get { return Kesh.Get.FreshObjeTek<Urun>(ref _urnBu, urunId); } }
    public string sluj_isPromo { get { return Helper_Excel.Bool_To_Excel(AkisBu.IsPromo); } }
    public string sluj_isDolyWozwrat { get { return Helper_Excel.Bool_To_Excel(isDolyWozwrat); } }
    public string sluj_UrunAdi { get { return urnBu.I_sluj_Adi.SafeString(); } }
    public string sluj_Fatura { get { return AkisBu.FaturaKoduTxt; } }
    public string sluj_FaturaTipi { get { return klYazi.FatTipi((enFatTipi)fatTipi, false); } }
    public string sluj_Depo { get { return Kesh.From_To_Ambar(fatTipi, depoDAN, depoYA); } }
    public string sluj_Hesap { get { return Kesh.Get._iSlujAdi<Hesap>(hesapId); } }
    public string sluj_Musteri { get { return Kesh.Get._iSlujKAg(mustId); } }
    public string sluj_Musteri_2 { get { return Kesh.Get._iSlujKAg(must2Id); } }
    public string sluj_Terminal { get { return Kesh.Get._iSlujAdi<Terminal>(terminalId); } }
    public string sluj_Sayisi { get { return _UrunSayisi.ver_bundan(AkisBu).fnFormatla_EskiUsulde(false); } }
    public string sluj_SayisiWozwratEdilen { get { return _UrunSayisi.ver_bundan(sayisiWozwratEdilen, urnBu.OlcuBirimi, AkisBu.ekOlcu_Id, AkisBu.ekOlcu_TemeleOrani).fnFormatla_EskiUsulde(false); } }
    public string sluj_SayisiFark { get { return _UrunSayisi.ver_bundan(sayisiFark, urnBu.OlcuBirimi, AkisBu.ekOlcu_Id, AkisBu.ekOlcu_TemeleOrani).fnFormatla_EskiUsulde(false); } }
    /// <summary>
    /// Builds text of the form "1", the extra unit's name, the separator and the money-formatted
    /// fiyat_Biri, wrapped by inProbel and inBrackets. The money format follows the row's account.
    /// </summary>
    public string sluj_Fiyat_Biri { get { return OrtElz.inBrackets(OrtElz.inProbel("1" + Kesh.Get._name<Olcu_Birimi>(AkisBu.ekOlcu_Id) + OrtElz.EQUAL + YrdStrFormat.ParayiFormatla(fiyat_Biri, AkisBu.hesapId))); } }
    public string sluj_Fiyat_Toplam { get { return YrdStrFormat.ParayiFormatla(fiyat_Toplam, AkisBu.hesapId); } }
    /// <summary>
    /// Full returns get renk_kirmizi and partial ones renk_sari. This follows isDolyWozwrat.
    /// </summary>
    public string sluj_fon_rengi { get { return isDolyWozwrat ? OrtElz.renk_kirmizi : OrtElz.renk_sari; } }
    public string sluj_oz1 { get { return urnBu.OzelKod1; } }
    public string sluj_oz2 { get { return urnBu.OzelKod2; } }
    public string sluj_oz3 { get { return urnBu.OzelKod3; } }
    public string sluj_oz4 { get { return urnBu.OzelKod4; } }
    public string sluj_oz5 { get { return urnBu.OzelKod5; } }
}
