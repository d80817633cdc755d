/*
 * Holds one pairing of an outgoing movement with an incoming one for a product in the profit/loss
 * report, sharing a quantity ortakMiktar in base units. Either movement may be null, in which case
 * the display properties fall back to OrtElz.SORAG or CouchNoId and the unit is taken from the
 * product's extra unit closest to olcuSiraNo. Totals are filled by
 * fnHesapla_toplamFiyat_GelenCikan, or set directly when a movement is missing. Unit prices are
 * computed once on first read and then cached. Stock text is available only after
 * fnSetStokGostermelik has run.
 */
using System;
using System.Collections.Generic;
using Is3.EkObjeler;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler.Raporlar;

public class _rprKarZarar_CikisTek
{
    /// <summary>
    /// -1 means "not yet computed". The first read of birimFiyat_Gelen or birimFiyat_Cikan stores
    /// the value here, so later changes to totals or movements are not reflected.
    /// </summary>
    private decimal _birimFiyat_Gelen = -1m;
    private decimal _birimFiyat_Cikan = -1m;

    public string UrunId { get; set; }
    public vwHarytHereketi MalAkisi_Cikis { get; set; }
    public vwHarytHereketi MalAkisi_Giris { get; set; }
    public decimal ortakMiktar { get; set; }
    public decimal toplamFiyat_Gelen { get; set; }
    public decimal toplamFiyat_Cikan { get; set; }
    /// <summary>
    /// Defaults to the sequence value of AnaOlcu. It selects which extra unit quantities and prices
    /// are shown in when a movement is missing.
    /// </summary>
    public long olcuSiraNo { get; set; }
    public bool IsUrunSayisiEkside { get; set; }
    public bool IsCikisiOlmayip0olarakEklenen { get; set; }
    public _UrunSayisi StokGostermelik { get; set; }

    public _rprKarZarar_CikisTek(string idUrun)
    {
        UrunId = idUrun;
        MalAkisi_Cikis = null;
        MalAkisi_Giris = null;
        ortakMiktar = 0;
        toplamFiyat_Cikan = 0;
        toplamFiyat_Gelen = 0;
        olcuSiraNo = YrdStrFormat.Degeri(enOlcuTipleri.AnaOlcu);
        StokGostermelik = null;
    }

    /// <summary>
    /// A product missing from dic gets a stock of 0 rather than staying null. The amount is wrapped
    /// in the extra unit closest to olcuSiraNo.
    /// </summary>
    public void fnSetStokGostermelik(Dictionary<string, _rprUrun_OstatokStukda> dic)
    {
        decimal alinan = 0;
		if(dic.ContainsKey(UrunId))
		{
           alinan = dic[UrunId].sluj_fnVerStokDurumunu(OrtElz.CouchNoId);
        }
        StokGostermelik = _UrunSayisi.ver_bundan(alinan, UrunId, sluj_urnBu.sluj_EkOlcuyuVer_BunaEnYakinOlani(olcuSiraNo));
    }

    public string sluj_UrunAdi
    {
        get
        {
            // The negative-stock flag is checked before the no-exit flag, so when both are set
            // only the first prefix appears.
            if (IsUrunSayisiEkside) return enYazilar.UI_Rpr_GelirGider_status_ostatokMinusda.inCurlyBrackets().Anx_SPC() + sluj_urnBu.Adi;
            else if (IsCikisiOlmayip0olarakEklenen) return enYazilar.UI_Rpr_GelirGider_status_cikisYok.inCurlyBrackets().Anx_SPC() + sluj_urnBu.Adi;
            else return sluj_urnBu.Adi;
        }
    }

    /// <summary>
    /// Looks the product up from the cache on every read, with no local copy.
    /// </summary>
    private Urun sluj_urnBu { get { return Kesh.Get.Tek<Urun>(UrunId); } }

    public string sluj_oz1 { get { return sluj_urnBu.OzelKod1; } }
    public string sluj_oz2 { get { return sluj_urnBu.OzelKod2; } }
    public string sluj_oz3 { get { return sluj_urnBu.OzelKod3; } }
    public string sluj_oz4 { get { return sluj_urnBu.OzelKod4; } }
    public string sluj_oz5 { get { return sluj_urnBu.OzelKod5; } }


    public string sluj_depo_giden { get { return Kesh.Get._iSlujAdi<Depo>(MalAkisi_Cikis?.depoDAN); } }
    public string sluj_depo_gelen { get { return Kesh.Get._iSlujAdi<Depo>(MalAkisi_Giris?.depoDAN); } }
    public string sluj_ostatok_yazi
    {
        get
        {
            if (StokGostermelik == null) return enYazilar.other_category_qstMarksUnknown.ToYazi();
            return StokGostermelik.fnFormatla_EskiUsulde();
        }
    }
    public decimal sluj_ostatok_sayi
    {
        get
        {
            if (StokGostermelik == null) return 0m;
            return StokGostermelik.ToplamSayiAnaOlcde;
        }
    }

    public string sluj_FatCikan
    {
        get
        {
            if (MalAkisi_Cikis == null) return OrtElz.SORAG;
            return MalAkisi_Cikis.FaturaKoduTxt;
        }
    }

    public string sluj_FatGiren
    {
        get
        {
            if (MalAkisi_Giris == null) return OrtElz.SORAG;
            return MalAkisi_Giris.FaturaKoduTxt;
        }
    }

    /// <summary>
    /// With no outgoing movement the customer, second customer and terminal ids fall back to
    /// CouchNoId before the name lookup.
    /// </summary>
    public string sluj_must_id { get { return MalAkisi_Cikis == null ? OrtElz.CouchNoId : MalAkisi_Cikis.MustId; } }
    public string sluj_must2_id { get { return MalAkisi_Cikis == null ? OrtElz.CouchNoId : MalAkisi_Cikis.id_must2; } }
    public string sluj_must_adi { get { return Kesh.Get._iSlujKAg(sluj_must_id); } }
    public string sluj_must2_adi { get { return Kesh.Get._iSlujKAg(sluj_must2_id); } }
    public string sluj_terminal_adi { get { string trml = OrtElz.CouchNoId; if (MalAkisi_Cikis != null) trml = MalAkisi_Cikis.TerminalId; return Kesh.Get._iSlujAdi<Terminal>(trml); } }

    /// <summary>
    /// ortakMiktar is in base units, so it is divided by the chosen unit's ratio. That is the
    /// outgoing movement's extra unit when present, otherwise the product unit closest to
    /// olcuSiraNo. Example: 24 base with ratio 12 is shown as 2 followed by that unit's name,
    /// formatted with FormatlaGenel(0).
    /// </summary>
    public string sluj_Miktar
    {
        get
        {
            string sonu = OrtElz.SORAG;
            decimal daish = ortakMiktar;
            if (MalAkisi_Cikis != null)
            {
                daish /= MalAkisi_Cikis.ekOlcu_TemeleOrani;
                sonu = daish.FormatlaGenel(0).Anx_SPC() + Kesh.Get._name<Olcu_Birimi>(MalAkisi_Cikis.ekOlcu_Id);
            }
            else
            {
                var olcu = sluj_urnBu.sluj_EkOlcuyuVer_BunaEnYakinOlani(olcuSiraNo);
                daish /= olcu.temeleOrani;
                sonu = daish.FormatlaGenel(0).Anx_SPC() + Kesh.Get._name<Olcu_Birimi>(olcu.olcuId);
            }
            return sonu;
        }
    }

    public string sluj_Tarihi
    {
        get
        {
            if (MalAkisi_Cikis == null) return OrtElz.SORAG;
            return UzantilarOrtak.FormatlaTarihi(MalAkisi_Cikis.FaturaTarihi, true);
        }
    }

    public DateTime? sluj_realTarihi
    {
        get
        {
            return MalAkisi_Cikis?.FaturaTarihi;
        }
    }

    public string sluj_FiyatGelen { get { return toplamFiyat_Gelen.ParayiFormatla(); } }
    /// <summary>
    /// With an incoming movement this is its base unit price times its extra-unit ratio. Without
    /// one, toplamFiyat_Gelen is divided by ortakMiktar expressed in the closest unit and rounded
    /// to 4 places, and a zero quantity gives 0. Example: total 120, 24 base, ratio 12 gives 120 /
    /// 2 = 60. The total must already be set before the first read, because the result is cached.
    /// </summary>
    public decimal birimFiyat_Gelen
    {
        get
        {
            if (_birimFiyat_Gelen == -1m)
            {
                if (MalAkisi_Giris == null)
                {
                    decimal bolunecek = toplamFiyat_Gelen;
                    var olcu = sluj_urnBu.sluj_EkOlcuyuVer_BunaEnYakinOlani(olcuSiraNo);
                    decimal bolici = ortakMiktar;
                    bolici /= olcu.temeleOrani;
                    if (bolici != 0) _birimFiyat_Gelen = Math.Round(bolunecek / bolici, 4);
                    else _birimFiyat_Gelen = 0m;
                }
                else _birimFiyat_Gelen = MalAkisi_Giris.esasOlcu_FiyatBiri * MalAkisi_Giris.ekOlcu_TemeleOrani;
            }
            return _birimFiyat_Gelen;
        }
    }
	/// <summary>
	/// Same calculation as birimFiyat_Gelen, but on the outgoing side, using toplamFiyat_Cikan and
	/// MalAkisi_Cikis, with the same caching and zero-quantity rule.
	/// </summary>
	public decimal birimFiyat_Cikan
	{
		get
		{
			if(_birimFiyat_Cikan == -1m)
			{
				if(MalAkisi_Cikis == null)
				{
					decimal bolunecek = toplamFiyat_Cikan;
					var olcu = sluj_urnBu.sluj_EkOlcuyuVer_BunaEnYakinOlani(olcuSiraNo);
					decimal bolici = ortakMiktar;
					bolici /= olcu.temeleOrani;
                    if (bolici != 0) _birimFiyat_Cikan = Math.Round(bolunecek / bolici, 4);
					else _birimFiyat_Cikan = 0m;
				}
				else _birimFiyat_Cikan = MalAkisi_Cikis.esasOlcu_FiyatBiri * MalAkisi_Cikis.ekOlcu_TemeleOrani;
			}
			return _birimFiyat_Cikan;
		}
	}
    public string sluj_FiyatGelen_Biri { get { return birimFiyat_Gelen.ParayiFormatla(); } }
    public string sluj_FiyatCikan_Biri { get { return birimFiyat_Cikan.ParayiFormatla(); } }

    public string sluj_FiyatCikan { get { return toplamFiyat_Cikan.ParayiFormatla(); } }
    /// <summary>
    /// The text form shows only the size of the difference. The decimal form below keeps the sign,
    /// so outgoing minus incoming is positive for a profit.
    /// </summary>
    public string sluj_Tapawut { get { return Math.Abs(toplamFiyat_Cikan - toplamFiyat_Gelen).ParayiFormatla(); } }
    public decimal sluj_TapawutDecimal { get { return (toplamFiyat_Cikan - toplamFiyat_Gelen); } }
    /// <summary>
    /// The flags take precedence over the price comparison: negative stock, then missing exit, and
    /// only then equal, higher or lower outgoing total.
    /// </summary>
    public string sluj_GirdejiCykdajy
    {
        get
        {
            if (IsUrunSayisiEkside) return enYazilar.UI_Rpr_GelirGider_urunSayisiMinusda.ToYazi();
            else if (IsCikisiOlmayip0olarakEklenen) return enYazilar.UI_Rpr_GelirGider_cikisYok.ToYazi();
            else if (toplamFiyat_Cikan == toplamFiyat_Gelen) return enYazilar.profitloss_noLossOrProfit.ToYazi();
            else if (toplamFiyat_Cikan > toplamFiyat_Gelen) return enYazilar.profitloss_profit.ToYazi();
            return enYazilar.profitloss_loss.ToYazi();
        }
    }

    /// <summary>
    /// A negative net is shown as its absolute amount with the loss text, and a positive net with
    /// the profit text. Example: -15 is shown as 15 formatted as money plus the loss label.
    /// </summary>
    public static string verGirdejiCykdajyString(decimal netije)
    {
        if (netije == 0) return enYazilar.profitloss_noLossOrProfit.ToYazi();
        if (netije < 0)
            return Math.Abs(netije).ParayiFormatla().Anx_SPC() + enYazilar.profitloss_loss.ToYazi();
        return netije.ParayiFormatla().Anx_SPC() + enYazilar.profitloss_profit.ToYazi();
    }

    /// <summary>
    /// Each total is the shared base quantity times that movement's base unit price. A side whose
    /// movement is null keeps whatever total it already had, so callers can preset it. Call this
    /// before the first read of a unit price, because unit prices are cached.
    /// </summary>
    public static void fnHesapla_toplamFiyat_GelenCikan(_rprKarZarar_CikisTek bu)
    {
        if (bu.MalAkisi_Giris != null) bu.toplamFiyat_Gelen = bu.ortakMiktar * bu.MalAkisi_Giris.esasOlcu_FiyatBiri;
        if (bu.MalAkisi_Cikis != null) bu.toplamFiyat_Cikan = bu.ortakMiktar * bu.MalAkisi_Cikis.esasOlcu_FiyatBiri;
    }
}
