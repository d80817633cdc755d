using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Is3.Desc;
using Is3.Dil;
using Is3.EkObjeler;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static LorvoZo.Cmds;

namespace Is3.VMler;

/// <summary>
/// The group invoice sheet: one column a product, one row a customer. The header (date, type,
/// payment type, ledger, store, rate, note) is held in one invoice and stamped onto every row's
/// invoice when the sheet is saved.
/// </summary>
public partial class vmPutevoyList : vmBase
{
    /// <summary>
    /// The envelope a save sent back, when the result carries one as an object or as JSON;
    /// otherwise null.
    /// </summary>
    public static y_Zarf tryToParseFromResponse(_IslemSonucu islemSonucu)
    {
        if (islemSonucu?.Tag is y_Zarf zrf) return zrf;
        if (islemSonucu?.Tag is string json && !json.isBosh()) return HelperJson.Deserialize<y_Zarf>(json);
        return null;
    }

    private readonly DataGrid _grdTopar;
    private Fatura gecerliObje;

    public Dictionary<string, vmPutevoyList_Sutun>      sSoz_Urunler { get; } = new Dictionary<string, vmPutevoyList_Sutun>();
    public ObservableCollection<vmPutevoyList_TekMust>  ocMustler    { get; } = new ObservableCollection<vmPutevoyList_TekMust>();
    public Action aksiyonAfterBulkFaturaLoading { get; set; }

    public vmPutevoyList(DataGrid grdTopar)
    {
        _grdTopar = grdTopar;
        _grdTopar.ItemsSource = ocMustler;
        fnTemizle();
    }

    public string   KoduTxt   { get => gecerliObje.KoduTxt;   set { gecerliObje.KoduTxt = value; OnPropertyChanged(nameof(KoduTxt)); } }
    public DateTime Tarihi    { get => gecerliObje.Tarihi;    set { gecerliObje.Tarihi = value; OnPropertyChanged(nameof(Tarihi)); } }
    public long     Tipi      { get => gecerliObje.Tipi;      set { gecerliObje.Tipi = value; OnPropertyChanged(nameof(Tipi)); } }
    public long     odemeTipi { get => gecerliObje.odemeTipi; set { gecerliObje.odemeTipi = value; OnPropertyChanged(nameof(odemeTipi)); OnPropertyChanged(nameof(GUI_OdemeTipi)); } }
    public string   GUI_OdemeTipi => gecerliObje.GUI_OdemeTipi;
    public string   IdDepo    { get => gecerliObje.id_depo1;  set { gecerliObje.id_depo1 = value; OnPropertyChanged(nameof(IdDepo)); } }
    public string   BellikNormal { get => gecerliObje.Bellik; set { gecerliObje.Bellik = value; OnPropertyChanged(nameof(BellikNormal)); } }
    public string   IdHesap
    {
        get => gecerliObje.id_defter;
        set
        {
            gecerliObje.id_defter = value;
            OnPropertyChanged(nameof(IdHesap));
            OnPropertyChanged(nameof(sluj_adi_walyuta_defter1));
        }
    }

    /// <summary>
    /// A new rate reaches every column template and every line already in the sheet.
    /// </summary>
    public decimal  conversionRateWalyuta
    {
        get => gecerliObje.conversionRateWalyuta;
        set
        {
            gecerliObje.conversionRateWalyuta = value;
            foreach (var sutun in sSoz_Urunler.Values) sutun.sampleUrn.fnSetNewConversionRateWalyuta(value);
            foreach (var must in ocMustler)
                foreach (var urunId in sSoz_Urunler.Keys)
                    if (must[urunId].IsVarUrun()) must[urunId].bu.fnSetNewConversionRateWalyuta(value);
            OnPropertyChanged(nameof(conversionRateWalyuta));
        }
    }
    public string sluj_adi_walyuta_defter1 => gecerliObje.sluj_adi_walyuta_defter1;
    public string sluj_adi_walyuta_defter2 => gecerliObje.sluj_adi_walyuta_defter2;
    public descFatura verDesc => GiveDescription.fnDescFat(Tipi);

    private decimal _JemiSummaUmumy;
    public decimal JemiSummaUmumy
    {
        get => _JemiSummaUmumy;
        private set { _JemiSummaUmumy = value; OnPropertyChanged(nameof(JemiSummaUmumy)); OnPropertyChanged(nameof(slujJemiSummaUmumy)); }
    }
    public string slujJemiSummaUmumy => JemiSummaUmumy.ParayiFormatla(IdHesap);

    public void fnRecalc_Summa_UmumyJem()
    {
        JemiSummaUmumy = ocMustler.Sum(bir => bir.JemiSumma);
    }

    public void fnRecalc_StukSan_BirHarydynJemi(string urunId)
    {
        if (!sSoz_Urunler.ContainsKey(urunId)) return;
        sSoz_Urunler[urunId].HarytJemiStukTemelOlcude = ocMustler.Where(bir => bir._fnIsVar_BuUrun(urunId))
                                                                 .Sum(bir => bir[urunId].verStukSany);
    }

    /// <summary>
    /// The column's template changed (a new secondary unit): every row copies it.
    /// </summary>
    public void _fnBaska_DegistiUrunSablonu(string urunId)
    {
        foreach (var must in ocMustler) must.fnDegistirUrunSablonunu(urunId);
        fnRecalc_StukSan_BirHarydynJemi(urunId);
    }

    private void fnTemizle()
    {
        foreach (var sutun in sSoz_Urunler.Values) _grdTopar.Columns.Remove(sutun.colDataGrid as DataGridColumn);
        sSoz_Urunler.Clear();
        ocMustler.Clear();
        // The grid is bound afresh, so it keeps no row made for the columns just removed: a kept
        // row would be reused for the next customer without the cells of the new columns.
        _grdTopar.ItemsSource = null;
        _grdTopar.ItemsSource = ocMustler;
        gecerliObje = Isl_Fatura._fnYeniFatura();
        JemiSummaUmumy = 0;
        OnPropertyChanged(string.Empty);
    }

    #region Columns and rows
    /// <summary>
    /// Adds a product column, from the product itself or from a line that came with a saved
    /// invoice. A product already in the sheet gets no second column.
    /// </summary>
    public vmPutevoyList_Sutun fnSutunEkle(string urunId, FaturaKalemi urn = null)
    {
        if (sSoz_Urunler.ContainsKey(urunId)) return sSoz_Urunler[urunId];
        if (!Kesh.Get.IsVar<Urun>(urunId)) return null;

        var sutun = urn == null ? new vmPutevoyList_Sutun(urunId, this) : new vmPutevoyList_Sutun(this, urn.DerinKopyaJson());
        sutun.sampleUrn.fnSetNewConversionRateWalyuta(conversionRateWalyuta);
        sSoz_Urunler.Add(urunId, sutun);
        sutun.siraNo = sSoz_Urunler.Count;

        var col = new DataGridTemplateColumn
        {
            Header = new bskUc_SutunPutevoyList { DataContext = sutun },
            // The shown text is read from the cell, which holds no line until it is edited; the
            // editor (count, unit, ratio, price) reads bu, which creates the line.
            CellTemplate = new FuncDataTemplate<vmPutevoyList_TekMust>((must, _) =>
            {
                var tb = new TextBlock();
                if (must != null) tb.Bind(TextBlock.TextProperty, new Binding(nameof(vmPutevoyList_Hucre.slujGrupFatura_UrunSayisi)) { Source = must[urunId], Mode = BindingMode.OneWay });
                return tb;
            }),
            CellEditingTemplate = new FuncDataTemplate<vmPutevoyList_TekMust>((must, _) => new bskUc_PutLis_Cell_EditIcin { DataContext = must?[urunId].bu }),
        };
        sutun.colDataGrid = col;
        _grdTopar.Columns.Add(col);
        return sutun;
    }

    public void fnSutun_Remove(string urunId)
    {
        if (!sSoz_Urunler.ContainsKey(urunId)) return;
        _grdTopar.Columns.Remove(sSoz_Urunler[urunId].colDataGrid as DataGridColumn);
        sSoz_Urunler.Remove(urunId);
        foreach (var must in ocMustler) must.fnAyirUrun(urunId);

        long sira = 1;
        foreach (var sutun in sSoz_Urunler.Values) sutun.siraNo = sira++;
        fnRecalc_Summa_UmumyJem();
    }

    /// <summary>
    /// Adds a customer row, optionally filled from an invoice; unknown customers add nothing.
    /// </summary>
    public vmPutevoyList_TekMust fnMustEkle(string idMust, Fatura buFat = null)
    {
        if (!Kesh.Get.IsVar<Kontragent>(idMust)) return null;
        if (buFat != null) buFat.sluj_kalems_normal.DoForEach(urn => fnSutunEkle(urn.Id_Urun, urn));

        var must = new vmPutevoyList_TekMust(idMust, this, buFat);
        must.SiraNo = ocMustler.Count + 1;
        ocMustler.Add(must);
        if (buFat != null)
        {
            foreach (var urunId in sSoz_Urunler.Keys) fnRecalc_StukSan_BirHarydynJemi(urunId);
            fnRecalc_Summa_UmumyJem();
        }
        return must;
    }

    private void fnMustAyir(vmPutevoyList_TekMust must)
    {
        ocMustler.Remove(must);
        int sira = 1;
        foreach (var bir in ocMustler) bir.SiraNo = sira++;
        foreach (var urunId in sSoz_Urunler.Keys) fnRecalc_StukSan_BirHarydynJemi(urunId);
        fnRecalc_Summa_UmumyJem();
    }
    #endregion

    #region Commands
    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            case enKomutIslet.EKD_Ekle: await fnEkle(); break;
            case enKomutIslet.Baska_Temizle: fnTemizle(); break;
            case enKomutIslet.Ara_Musteri:
                await Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, true)
                                  .NetijeyleDo(gzl => gzl.GenelSonucListesi.DoForEach(bir => fnMustEkle(bir)));
                break;
            case enKomutIslet.Ara_Urun:
                await Helper_Arama.fnBasitAramaYap(neAraniyor.Urun, true)
                                  .NetijeyleDo(gzl => gzl.GenelSonucListesi.DoForEach(bir => fnSutunEkle(bir)));
                break;
            case enKomutIslet.Ara_Fatura:
                await Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_Topar)
                                  .NetijeyleDo(async gzl => await onObjeSecilince(await YerliDb.GetBy.FaturaId_Zarfi(gzl.TekSonuc_Yen)));
                break;
            case enKomutIslet.EKD_YanlisOlaraIsaretle: await fnYanlisOlarakIsaretle(false); break;
            case enKomutIslet.EKD_YanlisOlaraIsaretleZorla: await fnYanlisOlarakIsaretle(true); break;
        }
    }

    /// <summary>
    /// A saved group invoice's envelope fills the sheet: its lead invoice is the header (code,
    /// date, book, rate and the envelope marking reads), each invoice a row.
    /// </summary>
    public override Task onObjeSecilince(_TemelObje_02_Id obj)
    {
        if (obj is not y_Zarf zrf || zrf.lst_fatura.isYokElemanBunda()) return Task.CompletedTask;
        fnTemizle();
        gecerliObje = zrf.lst_fatura[0];
        OnPropertyChanged(string.Empty);
        foreach (var fat in zrf.lst_fatura) fnMustEkle(fat.id_must1, Isl_Fatura._fnDbdenYukle(fat));
        aksiyonAfterBulkFaturaLoading?.Invoke();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Marks the whole group invalid, as the invoice screen marks one invoice: the group-level
    /// checks, the reason and the question, then the envelope from this screen; the group is
    /// then read again.
    /// </summary>
    private async Task fnYanlisOlarakIsaretle(bool forceMarkAsInvalid)
    {
        if (OrtElz.IsAppMode_Draft || isPreviewMode || !OrtElz.isGectiSaniyeler(neAraniyor.Fatura, enDbIslemi.Degistir, 2)) return;
        if (await vmFatura._OrtakYanlisOlarakIsaretle_Oncesi(gecerliObje, true).isHaltProcessingNeeded()) return;
        if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.invoice_areYouSureToMarkInvoiceAsInvalid))) return;

        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
        var hints = forceMarkAsInvalid ? new List<string> { Hint.Tx_ForceMarkAsInvalid } : new List<string>();
        var barlag = await Isl_Zrf.YanlisOlarakIsaretle(enAppPart.Faktura_PutevoyList, gecerliObje.sluj_babaZarfId, gecerliObje.ylnBellik, hints);
        if (await barlag.isHaltProcessingNeeded()) return;
        await _fnAzajykGarash_ForZarf();
        await Kesh.doRefreshCache(false);
        await onObjeSecilince(await YerliDb.GetBy.FaturaId_Zarfi(gecerliObje.Id));
        await OrtElz.AfterEkdFatKasa_UpdateVmKagent();
    }

    /// <summary>
    /// The invoices of the rows that hold a quantity, in row order.
    /// </summary>
    private List<Fatura> fnVerFaturalar()
    {
        return ocMustler.Where(bir => bir._isVarHrktBunda).Select(bir => bir._fnFatura()).ToList();
    }

    /// <summary>
    /// Saves every row with a quantity as one invoice for its customer, all in one envelope as a
    /// group; the first one leads the group and takes the sheet's code.
    /// </summary>
    private async Task fnEkle()
    {
        if (isPreviewMode) return;
        if (!OrtElz.isGectiSaniyeler(neAraniyor.Fatura, enDbIslemi.Ekle, 2)) return;

        var lstFat = fnVerFaturalar();
        if (lstFat.isYokElemanBunda())
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.common_error_noDataForCrud_adding).isHaltProcessingNeeded(true);
            return;
        }

        var barlag = await Kesh.doRefreshCache(true);
        if (await barlag.isHaltProcessingNeeded()) return;
        barlag = await clSessionControl.fnSessionCheck();
        if (await barlag.isHaltProcessingNeeded()) return;

        if (OrtElz.izFat.oto_Tarihi) Tarihi = Kesh.LastServerTimeRead;
        lstFat.ForEach(fat => { fat.Tarihi = Tarihi; fat.isGrupParcasi = true; fat.isGruptaIlk = false; });
        lstFat[0].isGruptaIlk = true;
        if (!KoduTxt.isBosh()) lstFat[0].KoduTxt = KoduTxt;

        var hints = new List<string>();
        barlag = await clsPreCheckZarf.fnConstructEnvelope(lstFat, true, false, hints);
        if (barlag.IsFailure) return;
        y_Zarf zarf = barlag.fnGetTag<y_Zarf>();

        if (OrtElz.terminalCur.izinler_Fatura.baska_fatEkledenOnceTasdikIstenilsin
            && !await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.UI_Frm_Fat_BuFaturaEklensinmiSorusu)))
            return;

        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
        barlag = await vmFatura.fnEkle_Inner(enAppPart.Faktura_PutevoyList, zarf, hints);
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        if (await barlag.isHaltProcessingNeeded(true)) return;

        await OrtElz.AfterEkdFatKasa_UpdateVmKagent();
        fnTemizle();
    }

    public async Task _fnBaska_YeniKod()
    {
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Start();
        await Kesh.doRefreshCache(false);
        KoduTxt = Isl_Fatura.OtoKoduTxt.fnGet_NextFaturaKoduOtomatikIcin();
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Stop();
    }

    public async Task Tiklandi_DefterSec()
    {
        I_Bulunanlar bulunan = await Helper_Arama.fnBasitAramaYap(neAraniyor.Hesap, cokluAramaYapilsin: false);
        if (bulunan == null || bulunan.TekSonuc_Yen == IdHesap) return;

        IdHesap = bulunan.TekSonuc_Yen;
        gecerliObje.sluj_isFarkliWalyutalar = true;
        // The rate converts from the base currency to the new ledger's currency.
        decimal conversionRate = Kesh.walyuta_baska.verConversionRate(OrtElz.IdSluj.Walyuta, gecerliObje.sluj_id_walyuta_defter);
        if (conversionRate != conversionRateWalyuta) conversionRateWalyuta = conversionRate;
    }

    /// <summary>
    /// Item counts of the whole sheet, by the secondary or the main measure, and the total weight.
    /// </summary>
    public async Task TiklandiHesaplaKalemAdetlerini(bool anaOlcuyeGore)
    {
        var lstFat = fnVerFaturalar();
        if (lstFat.isYokElemanBunda()) return;

        var (sLab, sRet) = vmFatura.fnKalemAdetleri(lstFat.SelectMany(bir => bir.lstKalems.Where(klm => !klm.IsPromo)), lstFat.SelectMany(bir => bir.lstKalems.Where(klm => klm.IsPromo)), anaOlcuyeGore);
        await OrtElz.OnAishPlatform.MsgBox_Basit(sRet, sLab);
    }

    /// <summary>
    /// The row menu: change the row's customer, or remove the row.
    /// </summary>
    public async Task fnTiklandiTekMustMenusu(vmPutevoyList_TekMust must)
    {
        if (must == null || isPreviewMode) return;
        var lstMenu = new List<UtilsTorrizo.IdToString<string>>
        {
            new UtilsTorrizo.IdToString<string>(nameof(vmPutevoyList_TekMust._ChangeKAgent), klYazi.ToYazi(enYazilar.common_customerSingular)),
            new UtilsTorrizo.IdToString<string>(nameof(fnMustAyir), klYazi.ToYazi(enYazilar.action_do_deleteGeneric)),
        };
        var secilen = await Helper_Arama.fnBasitArama_ValsGeneric(lstMenu, bir => bir.Yazi);
        if (secilen == null) return;

        if (secilen.Id == nameof(fnMustAyir))
        {
            fnMustAyir(must);
            return;
        }
        await Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri, false).NetijeyleDo(gzl => must._ChangeKAgent(gzl.TekSonuc_Yen));
    }

    /// <summary>
    /// Loads the picked invoice drafts: one row each, with a column for each of its products.
    /// Drafts of a customer already in the sheet are skipped.
    /// </summary>
    public async Task fnYukleFromGaralamalar()
    {
        List<string> _id_listesi_gelen = null;
        var ishment = await Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura_Garalama, true)
                                        .NetijeyleDo(gzl => _id_listesi_gelen = gzl.GenelSonucListesi);
        if (!ishment) return;

        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.toparFat_garalamalarBazadanOkalyar);
        var lstGaralamaGelen = new List<Fatura>();
        await Task.Run(async () =>
        {
            foreach (var idTek in _id_listesi_gelen)
            {
                var bu = await Isl_Garalama.verFromId<Fatura>(idTek, isSilinmedenAlinsin: true);
                if (bu == null || lstGaralamaGelen.Any(bir => bir.id_must1 == bu.id_must1) || ocMustler.Any(bir => bir.mustId == bu.id_must1)) continue;
                lstGaralamaGelen.Add(await Isl_Garalama.verFromId<Fatura>(idTek, isSilinmedenAlinsin: false));
            }
        });

        foreach (var fat in lstGaralamaGelen) fnMustEkle(fat.id_must1, fat);
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        aksiyonAfterBulkFaturaLoading?.Invoke();
    }

    /// <summary>
    /// The sheet's invoices grouped by store and by the district of their customer, for the
    /// combined print; null when no row holds a quantity.
    /// </summary>
    public async Task<List<_RayonaGoraToparFaktura>> fnRayonaGoraToparFaktura()
    {
        var lstFat = fnVerFaturalar();
        if (lstFat.isYokElemanBunda())
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.common_error_noDataForCrud_adding).isHaltProcessingNeeded(true);
            return null;
        }

        return lstFat.GroupBy(fat => (fat.id_depo1, Kesh.Get.Tek<Kontragent>(fat.id_must1)?.rayon_ozi.SafeString()))
                     .Select(grp => new _RayonaGoraToparFaktura { id_depo = grp.Key.Item1, rayon_must = grp.Key.Item2, lst_fatura = grp.ToList() })
                     .ToList();
    }
    #endregion

    /// <summary>
    /// Help for the group invoice's Excel template: every row of the group is printed as a single
    /// invoice, through the invoice template.
    /// </summary>
    public static string fnExceleSablonuHelp() => vmFatura.fnExceleSablonuHelp();

    /// <summary>
    /// The combined sheets of a group of invoices: the 2011 form (customers down, products
    /// across), by customer (each customer's lines with a subtotal) and by product (each product's
    /// customers with a subtotal). Products run in their group-invoice order, then by name.
    /// </summary>
    public class _ToparExcelEksport
    {
        private readonly List<Fatura> lstFat;
        private readonly string rayonMust;
        private readonly List<string> lstUrunId;

        private _ToparExcelEksport(List<Fatura> lstFat, string rayonMust)
        {
            this.lstFat = lstFat;
            this.rayonMust = rayonMust.SafeString();
            lstUrunId = lstFat.SelectMany(fat => fat.lstKalems)
                              .GroupBy(klm => klm.Id_Urun)
                              .Select(grp => grp.First())
                              .OrderBy(klm => klm.slujUrunBu.toparFakturaSiraNo)
                              .ThenBy(klm => klm.slujUrunBu.Adi)
                              .Select(klm => klm.Id_Urun)
                              .ToList();
        }

        /// <summary>
        /// Without a list of invoices, the sheet's own rows are taken.
        /// </summary>
        public static _ToparExcelEksport fnOlusturExcelleri(vmPutevoyList baba, List<Fatura> lstFat, string rayonMust)
        {
            return new _ToparExcelEksport(lstFat ?? baba.fnVerFaturalar(), rayonMust);
        }

        private static IEnumerable<FaturaKalemi> _kalemler(Fatura fat, string urunId)
        {
            return fat.lstKalems.Where(klm => klm.Id_Urun == urunId);
        }

        private static string _sayisi(IEnumerable<FaturaKalemi> klmler, string urunId)
        {
            decimal jemi = klmler.Sum(klm => klm.esasOlc_SayisiToplam);
            if (jemi == 0) return OrtElz.BOSH;
            var urn = Kesh.Get.Tek<Urun>(urunId);
            return _UrunSayisi.ver_bundan_enYakinDefOlcuyle(jemi, urn).fnFormatla_EskiUsulde(true);
        }

        private static string _para(decimal miktar, Fatura fat)
        {
            return OrtElzNonStatic.Instance.ToparFaktura_ParaAdiGorunsun ? miktar.ParayiFormatla(fat?.id_defter) : miktar.FormatlaGenel();
        }

        private ExcelPackage _yeni(string ad, bool fitH, bool fitV, out ExcelWorksheet ws, out int setir)
        {
            var pkg = new ExcelPackage();
            ws = pkg.Workbook.Worksheets.Add(ad);
            ws.PrinterSettings.FitToPage = fitH || fitV;
            ws.PrinterSettings.FitToWidth = fitH ? 1 : 0;
            ws.PrinterSettings.FitToHeight = fitV ? 1 : 0;
            ws.Cells[1, 1].Value = rayonMust;
            ws.Cells[1, 2].Value = lstFat.Count == 0 ? OrtElz.BOSH : lstFat[0].Tarihi.ToString("dd.MM.yyyy");
            ws.Cells[1, 1, 1, 2].Style.Font.Bold = true;
            setir = 3;
            return pkg;
        }

        public ExcelPackage fnHazirlaForPrint_Is2011(bool fitH, bool fitV)
        {
            var pkg = _yeni("2011", fitH, fitV, out var ws, out int setir);
            ws.Cells[setir, 1].Value = klYazi.ToYazi(enYazilar.common_rowNumber_generally);
            ws.Cells[setir, 2].Value = klYazi.ToYazi(enYazilar.common_customerSingular);
            for (int j = 0; j < lstUrunId.Count; j++) ws.Cells[setir, 3 + j].Value = Kesh.Get._iSlujAdi<Urun>(lstUrunId[j]);
            ws.Cells[setir, 3 + lstUrunId.Count].Value = klYazi.ToYazi(enYazilar.totalMoney_inMoneyTotal);
            ws.Row(setir).Style.Font.Bold = true;

            for (int i = 0; i < lstFat.Count; i++)
            {
                setir++;
                ws.Cells[setir, 1].Value = i + 1;
                ws.Cells[setir, 2].Value = Kesh.Get._iSlujAdi<Kontragent>(lstFat[i].id_must1);
                for (int j = 0; j < lstUrunId.Count; j++) ws.Cells[setir, 3 + j].Value = _sayisi(_kalemler(lstFat[i], lstUrunId[j]), lstUrunId[j]);
                ws.Cells[setir, 3 + lstUrunId.Count].Value = _para(lstFat[i].ToplamPara, lstFat[i]);
            }

            setir++;
            ws.Cells[setir, 2].Value = klYazi.ToYazi(enYazilar.total_generally);
            for (int j = 0; j < lstUrunId.Count; j++) ws.Cells[setir, 3 + j].Value = _sayisi(lstFat.SelectMany(fat => _kalemler(fat, lstUrunId[j])), lstUrunId[j]);
            ws.Cells[setir, 3 + lstUrunId.Count].Value = _para(lstFat.Sum(fat => fat.ToplamPara), lstFat.FirstOrDefault());
            ws.Row(setir).Style.Font.Bold = true;
            return pkg;
        }

        public ExcelPackage fnHazirlaForPrint_Topar_Must(bool fitH, bool fitV)
        {
            var pkg = _yeni(klYazi.ToYazi(enYazilar.common_customerSingular), fitH, fitV, out var ws, out int setir);
            foreach (var fat in lstFat)
            {
                ws.Cells[setir, 1].Value = Kesh.Get._iSlujAdi<Kontragent>(fat.id_must1);
                ws.Row(setir).Style.Font.Bold = true;
                foreach (var urunId in lstUrunId.Where(id => _kalemler(fat, id).Any()))
                {
                    setir++;
                    ws.Cells[setir, 1].Value = Kesh.Get._iSlujAdi<Urun>(urunId);
                    ws.Cells[setir, 2].Value = _sayisi(_kalemler(fat, urunId), urunId);
                    ws.Cells[setir, 3].Value = _para(_kalemler(fat, urunId).Sum(klm => klm.Fiyat_Toplam), fat);
                }
                setir++;
                ws.Cells[setir, 2].Value = klYazi.ToYazi(enYazilar.total_generally);
                ws.Cells[setir, 3].Value = _para(fat.ToplamPara, fat);
                setir += 2;
            }
            return pkg;
        }

        public ExcelPackage fnHazirlaForPrint_Topar_Haryt(bool fitH, bool fitV)
        {
            var pkg = _yeni(klYazi.ToYazi(enYazilar.common_skuProductSingular), fitH, fitV, out var ws, out int setir);
            foreach (var urunId in lstUrunId)
            {
                ws.Cells[setir, 1].Value = Kesh.Get._iSlujAdi<Urun>(urunId);
                ws.Row(setir).Style.Font.Bold = true;
                foreach (var fat in lstFat.Where(fat => _kalemler(fat, urunId).Any()))
                {
                    setir++;
                    ws.Cells[setir, 1].Value = Kesh.Get._iSlujAdi<Kontragent>(fat.id_must1);
                    ws.Cells[setir, 2].Value = _sayisi(_kalemler(fat, urunId), urunId);
                    ws.Cells[setir, 3].Value = _para(_kalemler(fat, urunId).Sum(klm => klm.Fiyat_Toplam), fat);
                }
                setir++;
                var hemmesi = lstFat.SelectMany(fat => _kalemler(fat, urunId)).ToList();
                ws.Cells[setir, 1].Value = klYazi.ToYazi(enYazilar.total_generally);
                ws.Cells[setir, 2].Value = _sayisi(hemmesi, urunId);
                ws.Cells[setir, 3].Value = _para(hemmesi.Sum(klm => klm.Fiyat_Toplam), lstFat.FirstOrDefault());
                setir += 2;
            }
            return pkg;
        }
    }
}
