/*
 * Runs user-triggered actions for the invoice held in gecerliObje: combining several stored
 * invoices into one printout, showing line counts and weights, picking invoice and payment types,
 * jumping to a line through a product search, regenerating the code, building expense invoices
 * from product compositions, repricing lines and building a per-line popup menu. Several handlers
 * return at once when isPreviewMode is set or the relevant list is empty, so they do nothing
 * rather than fail. Search results arrive as I_Bulunanlar ids and are loaded or parsed before use.
 * Failures go through _IslemSonucu and isHaltProcessingNeeded, which shows the error and stops the
 * handler. Long steps are bracketed by fnBeklePenceresi_Start and fnBeklePenceresi_Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero;
using static Obnero.Helper_AnaMenu;
using Obnero.Ortak;

namespace Is3.VMler;

public partial class vmFatura : vmBase
{
    /// <summary>
    /// Loads every invoice picked in a multi-select search and requires them all to share Tipi,
    /// odemeTipi, id_must1, id_depo1, id_depo2 and id_defter. It then passes them to
    /// CekIcin_Fatura.fnHesapla and prints the result; tryToJoinRows is passed straight through to
    /// that calculation.
    /// </summary>
    public async Task Tiklandi_JemlapCapEtFatlary(bool tryToJoinRows = true)
    {
        if (this.isPreviewMode) return;
        if (!OrtElz.izFat.izin_ArayabilirFaturalari) return;
        I_Bulunanlar gzl = await Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura, cokluAramaYapilsin: true, fnModifyParams: (jenPar) =>
        {
            // The search is narrowed to the current invoice's id_must1 only when _isSlujOrNoId
            // rejects it; otherwise the search runs without this filter.
            if (!OrtElz._isSlujOrNoId(this.gecerliObje.id_must1)) (jenPar as AraPar_Fatura).lstMusteri_DEN = this.gecerliObje.id_must1.fnTekObjeListeHalinde();
        });
        if (gzl == null) return;
        List<string> idLer = gzl.GenelSonucListesi;
        if (idLer.isYokElemanBunda()) return;
        List<Fatura> eler = new List<Fatura>();
        foreach (var bir in idLer)
        {
            // A single invoice that cannot be loaded aborts the whole action, so nothing is
            // printed from a partial set.
            Fatura fat = await Isl_Fatura._fnDbdenYukle(bir);
            if (fat == null)
            {
                await _IslemSonucu.fnCiktiHata(klYazi.dbDenOkunamadi(neAraniyor.Fatura)).isHaltProcessingNeeded(bGosterHataMesj: true);
                return;
            }
            eler.Add(fat);
        }

        // Because eler is non-empty here, Distinct().Count() is at least 1; types {A, A, B} give 2
        // and are rejected. The five checks below use the same rule, and the first field that
        // differs decides which message is shown.
        if (eler.Select(tek => tek.Tipi).Distinct().Count() != 1)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniTipOlacak).isHaltProcessingNeeded(bGosterHataMesj: true);
            return;
        }
        if (eler.Select(tek => tek.odemeTipi).Distinct().Count() != 1)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniOdemeTipOlacak).isHaltProcessingNeeded(bGosterHataMesj: true);
            return;
        }
        if (eler.Select(tek => tek.id_must1).Distinct().Count() != 1)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniMustOlacak).isHaltProcessingNeeded(bGosterHataMesj: true);
            return;
        }
        if (eler.Select(tek => tek.id_depo1).Distinct().Count() != 1)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniDepo1Olacak).isHaltProcessingNeeded(bGosterHataMesj: true);
            return;
        }
        if (eler.Select(tek => tek.id_depo2).Distinct().Count() != 1)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniDepo2Olacak).isHaltProcessingNeeded(bGosterHataMesj: true);
            return;
        }
        if (eler.Select(tek => tek.id_defter).Distinct().Count() != 1)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.zarf_fatHepsiAyniHesapOlacak).isHaltProcessingNeeded(bGosterHataMesj: true);
            return;
        }

        var gln = await myPosYrd.CekIcin_Fatura.fnHesapla(eler, tryToJoinRows);
        // Since every field checked above is equal across the list, the first invoice stands in
        // for all of them. Only its KoduTxt reaches the printout.
        var zrf = eler.First();
        fnPrint_Static_YeniFn(gln, (enFatTipi)zrf.Tipi, (enFatTipi_Odemenin)zrf.odemeTipi, zrf.KoduTxt);
    }

    public async Task Tiklandi_CokKullanilanUrunler()
    {
        // Takes the product ids stored in the cached settings; a missing or empty list makes this
        // a no-op.
        List<string> lstNetije = Kesh.AyarBu.sluj_lstCokKullanilanUrunler;
        if (lstNetije.isYokElemanBunda()) return;
        await _fnKomut_UrunAra(lstNetije);
    }
    public async Task Tiklandi_GozleMusderi()
    {
        await I_KomutIslet_Islet(enKomutIslet.Ara_Musteri);
    }
    public async Task TiklandiHesaplaKalemAdetlerini(bool anaOlcuyeGore)
    {
        // Returns only when both the normal and the promo lines are empty; promo lines alone are
        // still counted.
        if (gecerliObje.sluj_kalems_normal.isYokElemanBunda() && gecerliObje.sluj_kalems_promo.isYokElemanBunda()) return;

        var (sLab, sRet) = fnKalemAdetleri(gecerliObje.sluj_kalems_normal, gecerliObje.sluj_kalems_promo, anaOlcuyeGore);

        string pans = Isl_Fatura._fnCalcExpectedMonthlyPayment_Str(gecerliObje);
        // The expected monthly payment is appended after a blank line only when the helper returns
        // something other than OrtElz.BOSH.
        if (pans != OrtElz.BOSH) sRet = sRet.Anx_NL().Anx_NL() + enYazilar.generic_monthlyExpectedPaymentTitle.Anx_CLN() + pans;
        await OrtElz.OnAishPlatform.MsgBox_Basit(sRet, sLab);
    }
    /// <summary>
    /// The title and text of the item counts of these lines (by the secondary measure, or by the
    /// main one when anaOlcuyeGore is set), followed by their total weight.
    /// </summary>
    public static (string sLab, string sRet) fnKalemAdetleri(IEnumerable<FaturaKalemi> normaller, IEnumerable<FaturaKalemi> promolar, bool anaOlcuyeGore)
    {
        var weightAndCount = myPosYrd.CekIcin_Fatura_WeightAndCount.fnCalculate(normaller, promolar);
        string sLab = enYazilar.UI_Frm_Fat_tooltipHarytSanyJemi.ToYazi();
        string sRet = weightAndCount.sluj_countBy_SecondaryMeasure;
        // Choosing the main measure replaces both parts: the title gets the bracketed measure
        // label and the text switches to the main-measure counts.
        if (anaOlcuyeGore)
        {
            sLab = sLab.Anx_SPC() + enYazilar.UI_Frm_Urun_OlcuBirimi_EsasOlcuBirimi.inBrackets();
            sRet = weightAndCount.sluj_countBy_MainMeasure;
        }
        // The total weight is always appended after a blank line, whichever measure was chosen.
        sRet = sRet.Anx_NL().Anx_NL() + enYazilar.common_weight_totalWeight.Anx_CLN() + weightAndCount.sluj_totalWeight.inProbel().inSqBrackets();
        return (sLab, sRet);
    }
    public async Task Tiklandi_GozleDepder()
    {
        await Tiklandi_DefterSec();
    }
    public async Task Tiklandi_GozleGornushFaktura()
    {
        if (isPreviewMode) return;
        await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.xSluj_fatTipleri), gln =>
        {
            // long.Parse throws a FormatException if the selected value is not a whole number.
            this.gecerliObje.Tipi = long.Parse(gln.TekSonuc_Yen);
        });
    }
    public async Task Tiklandi_GozleTolegFatGornushini()
    {
        if (isPreviewMode) return;
        // A payment type can be chosen only for CIKAN_SATILAN invoices; for any other type the
        // handler returns without searching.
        if (this.gecerliObje.Tipi != enFatTipi.CIKAN_SATILAN.Degeri()) return;
        await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.xSluj_odemeTipleri), gln =>
        {
            this.gecerliObje.odemeTipi = long.Parse(gln.TekSonuc_Yen);
        });
    }

    public async Task Tiklandi_FaturaUrunleriIcindeAramaYap()
    {
        if (gecerliObje.sluj_kalems_normal.Count() == 0) return;
        // The search is restricted to the distinct products already on the invoice's normal lines,
        // so any hit is guaranteed to match a line below.
        List<string> listeUrunler = gecerliObje.sluj_kalems_normal.Select(bir => bir.Id_Urun).Distinct().ToList();
        I_Bulunanlar gzl = await Helper_Arama.fnBasitAramaYap(neAraniyor.Urun, false, fnModifyParams: objPar =>
        {
            (objPar as AraPar_Urun).buUrunlerIcindeAramaYap = listeUrunler;
        });
        if (gzl == null) return;

        // When a product appears on several lines, the earliest matching line is selected.
        FaturaKalemi satir = gecerliObje.sluj_kalems_normal.Where(bir => bir.Id_Urun == gzl.TekSonuc_Yen).FirstOrDefault();
        if (satir == null) return;

        // Both UI hooks are optional delegates, so with no view attached nothing happens.
        this.ui_fnBuSatiriCurrentYapmayaCalis?.Invoke(satir);
        this.ui_fnPut_UI_intoEditMode?.Invoke();
    }

    public async Task Tiklandi_YeniKoduTxt()
    {
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Start();
        // The cache is refreshed before the next code is computed, so that code comes from current
        // data.
        await Kesh.doRefreshCache(false);
        this.gecerliObje.KoduTxt = Isl_Fatura.OtoKoduTxt.fnGet_NextFaturaKoduOtomatikIcin();
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Stop();
    }

    /// <summary>
    /// Totals the main-measure quantity of each product across the selected invoices and expands
    /// each product through its lst_Duzumi composition into component quantities. It then builds
    /// CIKAN_MASRAF invoices holding those components and saves each one for the current terminal.
    /// </summary>
    public async Task Tiklandi_DuzumeGoraGaralamalar()
    {
        // The terminal id is read once, before any await, so every invoice saved below goes to the
        // same terminal.
        string dest_terminal = OrtElz.terminalCur.Id;
        I_Bulunanlar gzl = await Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura, true);
        if (gzl == null) return;
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Start(enYazilar.UI_Frm_Fat_duzumlereGoraGaralamlarEmeleGetirilyar);
        Dictionary<string, decimal> dicUrunSayilari = new Dictionary<string, decimal>();
        List<Fatura> lst_fatlar = new List<Fatura>();
        // Loading runs off the calling thread, and any exception is turned into a failed
        // _IslemSonucu carrying its message.
        _IslemSonucu ban = await Task.Run(async () =>
        {
            try
            {
                foreach (var bir in gzl.GenelSonucListesi) lst_fatlar.Add(await YerliDb.GetBy.Id_Zarfdan_Faturayi(bir));
                return _IslemSonucu.verOlumluCevap();
            }
            catch (Exception ex)
            {
                return _IslemSonucu.fnCiktiHata(ex.Message);
            }
        });
        if (await ban.isHaltProcessingNeeded()) return;
        // Any invoice the lookup could not resolve stops the action, rather than giving totals
        // that silently miss it.
        if (lst_fatlar.Any(bir => bir == null))
        {
            ban = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_duzumlereGoraGaralamlarKabirFakturalaryOkamakBashartmady);
            if (await ban.isHaltProcessingNeeded()) return;
        }
        lst_fatlar.ForEach(tekFat =>
        {
            tekFat.lstKalems.DoForEach(kalemBir =>
            {
                // Example: product P with 3 on one invoice and 2 on another ends with a total of
                // 5.
                if (!dicUrunSayilari.ContainsKey(kalemBir.Id_Urun)) dicUrunSayilari.Add(kalemBir.Id_Urun, 0m);
                dicUrunSayilari[kalemBir.Id_Urun] += kalemBir.esasOlc_SayisiToplam;
            });
        });
        // The list is reused to hold the new invoices built below.
        lst_fatlar.Clear();
        Dictionary<string, decimal> _duzumlerDic = new Dictionary<string, decimal>();
        // Iterating over a ToList copy of the keys is what lets Remove run on the dictionary
        // inside the loop.
        dicUrunSayilari.Keys.ToList().ForEach(urunId =>
        {
            Urun buUrun = Kesh.Get.Tek<Urun>(urunId);
            // Products whose total is zero or less, or that have no composition, contribute
            // nothing and are dropped.
            if (dicUrunSayilari[urunId] <= 0m || buUrun.lst_Duzumi == null || !buUrun.lst_Duzumi.Any())
            {
                dicUrunSayilari.Remove(urunId);
                return;
            }
            foreach (var birDuz in buUrun.lst_Duzumi)
            {
                if (!_duzumlerDic.ContainsKey(birDuz.Key)) _duzumlerDic.Add(birDuz.Key, 0m);
                // Example: P totals 5 with composition {C1: 2, C2: 0.5}, so C1 gains 10 and C2
                // gains 2.5. Contributions from different products to the same component add up.
                _duzumlerDic[birDuz.Key] += birDuz.Value * dicUrunSayilari[urunId];
            }
        });
        List<string> listeUrunler = Kesh._Sirala(_duzumlerDic.Keys, neAraniyor.Urun);
        if (listeUrunler.isYokElemanBunda())
        {
            ban = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_duzumlereGoraGaralamlarHarytDuzumleriBosh);
            if (await ban.isHaltProcessingNeeded()) return;
        }

        await Task.Run(() =>
        {
            // Each chunk that DoPartition returns for OrtElz._MaxFatUruns becomes one invoice,
            // which caps how many lines a single invoice receives.
            foreach (var birListe in listeUrunler.DoPartition(OrtElz._MaxFatUruns))
            {
                Fatura _yenFat = Isl_Fatura._fnYeniFatura();
                _yenFat.Tipi = enFatTipi.CIKAN_MASRAF.Degeri();
                _yenFat.id_must1 = OrtElz.IdSluj.Kontragent;
                _yenFat.Bellik = enYazilar.UI_Frm_Fat_duzumlereGoraGaralamlarFatBellik.ToYazi();
                birListe.ForEach(idUrunBir =>
                {
                    FaturaKalemi _tekFatK = Isl_Fatura.verUrunuBuOlcuyle(Kesh.Get.Tek<Urun>(idUrunBir));
                    // The line's main-measure quantity is forced to the summed component total
                    // rather than left at the default from verUrunuBuOlcuyle.
                    _tekFatK.sluj_Fn_EsasOlceGoreSayi_SET_Forcibly(_duzumlerDic[idUrunBir]);
                    _yenFat.lstKalems.Add(_tekFatK);
                });
                // Totals are computed before saving, so the stored invoice carries sums that match
                // its lines.
                clsCalcZarf.fnInvoiceSum(_yenFat);
                lst_fatlar.Add(_yenFat);
            }
        });

        var netijeler = new List<_IslemSonucu>();
        // Every invoice is saved even after one fails. Only the first failure is reported, with a
        // prefix saying not all were processed.
        foreach (var bir in lst_fatlar)
        {
            var ban1 = await Isl_Fatura.Ekle_GaralamaFaktura(enAppPart.Faktura_Normal, bir, dest_terminal);
            netijeler.Add(ban1);
        }
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Stop();
        ban = netijeler.FirstOrDefault(tek => tek.IsFailure);
        if (ban != null)
        {
            ban.ErrorMessage = enYazilar.UI_Frm_Fat_duzumlereGoraGaralamlarHemmesiniEmeleGetirmekBashartmady.ToYazi() + OrtElz.NEWLINE_DOUBLE + ban.ErrorMessage;
            await ban.isHaltProcessingNeeded();
            return;
        }
        await OrtElz.OnAishPlatform.MsgBox_Basit(enYazilar.common_wasProcessed.ToYazi());
    }




    public async Task Tiklandi_ConvertToThisPrice(enUrunHangiFiyati hangisine)
    {
        if (this.gecerliObje.sluj_kalems_normal.isYokElemanBunda()) return;
        // An unset choice falls back to temel_satis_fiyati.
        if (hangisine == default) hangisine = enUrunHangiFiyati.temel_satis_fiyati;
        bool izinDurumu = true;
        // If the terminal may change prices, converting to the minimum sale price or the base
        // purchase price also needs permission to see that price. Otherwise each of those two
        // targets needs its own override permission. Any other target stays allowed in both cases.
        if (OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_UrunFiyatini)
        {
            if (hangisine == enUrunHangiFiyati.minimum_satis_fiyati)
                izinDurumu = OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy;
            else if (hangisine == enUrunHangiFiyati.temel_alis_fiyati)
                izinDurumu = OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy;
        }
        else
        {
            if (hangisine == enUrunHangiFiyati.minimum_satis_fiyati)
                izinDurumu = OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToMinimumSatisFiyatina;
            else if (hangisine == enUrunHangiFiyati.temel_alis_fiyati)
                izinDurumu = OrtElz.terminalCur.izinler_Fatura.izin_Degistirebilir_UrunFiyatiniYasakIseBile_ToAnaAlisFiyatina;
        }
        if (!izinDurumu) return;

        string msgTitl = enYazilar.UI_Frm_Fat_fiyatlariCevirTemelSatisFiyatina.ToYazi();
        if (hangisine == enUrunHangiFiyati.minimum_satis_fiyati) msgTitl = enYazilar.UI_Frm_Fat_fiyatlariCevirMinimumSatisFiyatina.ToYazi();
        else if (hangisine == enUrunHangiFiyati.temel_alis_fiyati) msgTitl = enYazilar.UI_Frm_Fat_fiyatlariCevirTemelAlisFiyatina.ToYazi();
        // Nothing changes unless the user confirms in the dialog titled for the chosen price.
        if (!await OrtElz.OnAishPlatform.MsgBox_WasYesClicked(msgTitl)) return;
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Start();

        foreach (var tekK in this.gecerliObje.sluj_kalems_normal)
        {
            // The price is taken in the main currency and converted with the invoice's
            // conversionRateWalyuta; both the converted and the main-currency values are written
            // to the line.
            var anaNetije = Isl_Urunler.verTemelFiyati_anaDovuzde(hangisine, tekK.Id_Urun);
            var duvNetije = Isl_Urunler.verWalyutadakyBahasyny(anaNetije, this.gecerliObje.conversionRateWalyuta);
            tekK.esasOlc_FiyatBiri_Iskosuz = duvNetije;
            tekK.anaOlcuAnaDovizFiyatBiriIskosuz = anaNetije;
        }
        await OrtElz.OnAishPlatform.fnBeklePenceresi_Stop();
    }

    public async Task Tiklandi_TekKalemMenusu(FaturaKalemi kalem)
    {
        if (isPreviewMode) return;
        if (kalem == null) return;
        List<ItemTek> toolsTxt = new List<ItemTek>();

        // The view model is captured once so that the menu callbacks act on this invoice.
        var buModel = this;
        if (!buModel.isPreviewMode)
        {
            toolsTxt.Add(new ItemTek
            {
                hat = enYazilar.UI_Frm_Fat_kalemIshlemi_silKalemi.ToYazi(),
                OnClick = grk => { buModel.Tiklandi_SilTeKalemi(kalem); }
            });
        }

        if (OrtElz.IsAppMode_Full)
        {
            toolsTxt.Add(new ItemTek
            {
                hat = enYazilar.UI_Frm_Fat_kalemIshlemi_achUrunKartini.ToYazi(),
                OnClick = async grk => { await Helper_Wpf.fnOpenUrunKartini(kalem.Id_Urun); },
            });
        }
        // Product-related entries appear only when the product is not marked yasak for the current
        // terminal.
        if (!OrtElz.terminalCur.sluj_isYasak(kalem.Id_Urun, neAraniyor.Urun))
        {
            toolsTxt.Add(new ItemTek
            {
                hat = enYazilar.UI_Frm_Fat_kalemIshlemi_gosterOzlerini.ToYazi(),
                OnClick = async grk => { await Tiklandi_GosterUrunOzlerini(kalem); }
            });
            if (OrtElz.IsAppMode_Full)
            {
                // The stock-status and receipts entries need full app mode, either the product
                // hyperlink or card permission, and then their own specific permission.
                if (OrtElz.izAna.izin_Hyperlink_Gorebilir_Urun || OrtElz.izAna.Kart_Urunler)
                {
                    if (OrtElz.izAna.izin_Gorebilir_DepoDurumlarini)
                    {
                        toolsTxt.Add(new ItemTek
                        {
                            hat = enYazilar.UI_Frm_Urun_UrununDepoDurumlari.ToYazi(),
                            OnClick = async i => { await vmUrun.fnGosterDepoDurumlarini(kalem.Id_Urun); }
                        });
                    }

                    if (OrtElz.izAna.izin_Gorebilir_UrunGirisleriniKartta)
                    {
                        toolsTxt.Add(new ItemTek
                        {
                            hat = enYazilar.UI_Frm_Urun_prihodSonkylaryGorkez.ToYazi(),
                            OnClick = async grk => { await vmUrun.fnTiklandiGosterPrihodlary(kalem.Id_Urun); }
                        });
                    }
                }
            }
        }
        if (!buModel.isPreviewMode)
        {
            toolsTxt.Add(new ItemTek
            {
                hat = enYazilar.UI_Frm_Fat_duplicateTheItem.ToYazi(),
                OnClick = grk => { buModel.Tiklandi_DuplicateBirini(kalem); }
            });

            if (OrtElz.terminalCur.izinler_Fatura.izin_kalemlerinSirasiniDegistirebilir)
            {
                toolsTxt.Add(new ItemTek
                {
                    hat = enYazilar.UI_Frm_Fat_kalemSirasiniDegistir.ToYazi(),
                    OnClick = async grk =>
                    {
                        // The items are rebound and the moved line reselected only when the
                        // reordering succeeds.
                        _IslemSonucu ban = await buModel.Tiklandi_DegistirKalemSirasini(kalem);
                        if (ban.IsSuccess)
                        {
                            buModel?.ui_fnRebindInvoiceItems?.Invoke();
                            buModel?.ui_fnBuSatiriCurrentYapmayaCalis?.Invoke(kalem);
                        }
                    }
                });
            }

            // Extended editing is offered only in the mobile app running in smartphone mode.
            if (OrtElz.isMobileApp)
            {
                if (IsSmartphoneMode)
                {
                    ItemTek tek3 = new ItemTek
                    {
                        hat = enYazilar.other_label_extendedEditing.ToYazi(),
                        OnClick = async gelen => { await fnCustomUi_ExtendedKalemInfo(kalem); },
                    };
                    toolsTxt.Add(tek3);
                }
            }
        }
        // Entries show in the order they were added above.
        await Helper_AnaMenu.fnPopup_ContextMenu(toolsTxt);
    }
}
