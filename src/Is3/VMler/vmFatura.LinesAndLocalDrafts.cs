/*
 * Handles line actions on an open invoice and keeps invoice drafts in a local database. The line
 * actions show a product's attributes, duplicate and remove lines, and confirm automatic
 * promotions. A draft is stored as two JSON texts, one for the invoice header and one for its
 * lines. Reading a draft joins the two, then filters and re-sums the invoice before it is sent or
 * shown. UgratGaralama checks the invoice and finds a destination terminal. It can write a local
 * row before posting the invoice and writes or updates one after. fnSearch lets the user pick a
 * draft and adds context actions over the search results.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero;
using Obnero.Ortak;
using Obnero.Ortak.Arama;
using static Obnero.Ortak.SqlMap;
using static Is3.myPosYrd;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;


namespace Is3.VMler
{
    using UtilsTorrizo;
    /// <summary>
    /// To be used on local computers --
    /// to calculate menuItem things, and to do calculations when user makes changes in a invoice. 
    ///
    /// The "Faktura Drafts" garalama system are under LocalSlujFat class below. 
    /// </summary>
    public partial class vmFatura : vmBase
    {
        /// <summary>
        /// Does nothing unless izin_kalemdeGorebilirOzleriniUrunun is set. Otherwise it builds one
        /// message from the product's I_sluj_Adi and its attribute slots, and shows it in a simple
        /// message box.
        /// </summary>
        public static async Task Tiklandi_GosterUrunOzlerini(FaturaKalemi kalem)
        {
            if (!OrtElz.izFat.izin_kalemdeGorebilirOzleriniUrunun)
            {
                return;
            }

            Urun buUr = Kesh.Get.Kopyasi<Urun>(kalem.Id_Urun);
            string txtGerekli = klYazi.Anx_NL(klYazi.Anx_NL(buUr.I_sluj_Adi.SafeString()));

            // Slots 1 to 5 inclusive are read through slujFn_verOz. Each entry starts with its
            // slot number via Anx_CLN, so the message always has five numbered entries, even when
            // a value comes back empty after SafeString.
            for (int ozc_sayac = 1; ozc_sayac <= 5; ozc_sayac++)
            {
                txtGerekli += klYazi.Anx_CLN(ozc_sayac.ToString()) + klYazi.Anx_NL(Isl_Urun.slujFn_verOz(buUr, ozc_sayac, true).SafeString());
            }

            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(txtGerekli);
        }

        /// <summary>
        /// Needs izin_DuplicateYapabilirUrunu and must not be in preview mode; either check failing
        /// returns silently. The copy goes directly below the line it was made from.
        /// </summary>
        public void Tiklandi_DuplicateBirini(FaturaKalemi bu)
        {
            if (!OrtElz.izFat.izin_DuplicateYapabilirUrunu)
            {
                return;
            }

            if (isPreviewMode)
            {
                return;
            }

            // If the line is not in sluj_kalems_normal, IndexOf returns -1 and the copy is
            // inserted at position 0.
            int idx_buda = gecerliObje.sluj_kalems_normal.IndexOf(bu);
            var yany = Obnero.Ortak.HelperJson.DerinKopyaJson(bu);
            // The flag is set to false on the copy whatever value the original held.
            yany.sluj_fSuppressCascadingChanges = false;
            gecerliObje.sluj_kalems_normal.Insert(idx_buda + 1, yany);

            // Every line after the insertion point moves down one index, so the displayed row
            // numbers are refreshed.
            ui_fnRefreshSiraNoBinding?.Invoke();
        }

        /// <summary>
        /// Works only on the promo list and has no preview or permission check, unlike removal of
        /// normal lines.
        /// </summary>
        public void Tiklandi_SilTekPromo(FaturaKalemi bu)
        {
            gecerliObje.sluj_kalems_promo.Remove(bu);
        }

        /// <summary>
        /// Removes a normal line only outside preview mode and only when
        /// izin_kalemSatiriniAyirabilir is set; otherwise the call does nothing.
        /// </summary>
        public void Tiklandi_SilTeKalemi(FaturaKalemi bu)
        {
            if (isPreviewMode)
            {
                return;
            }

            if (_izFat.izin_kalemSatiriniAyirabilir)
            {
                gecerliObje.sluj_kalems_normal.Remove(bu);
                ui_fnRefreshSiraNoBinding?.Invoke();

                // Row numbering is always refreshed. The whole item list is also rebound when it
                // becomes empty or drops below four lines, for example from 4 lines down to 3.
                if (gecerliObje.sluj_kalems_normal.isYokElemanBunda() || gecerliObje.sluj_kalems_normal.Count < 4)
                {
                    ui_fnRebindInvoiceItems?.Invoke();
                }
            }
        }

        /// <summary>
        /// Returns false only when all of these hold: a terminal is set,
        /// izin_kalemSatiriniAyirabilir is off, there is at least one normal line, and some line
        /// has an Id for which isBoshOrMinus is true. In every other case it returns true.
        /// </summary>
        public bool sluj_isUrunsTemizlenebilir()
        {
            if (OrtElz.terminalCur != null && !_izFat.izin_kalemSatiriniAyirabilir && gecerliObje.sluj_kalems_normal.isVarElemanBunda())
            {
                if (gecerliObje.sluj_kalems_normal.Any(bir =>
                {
                    return bir.Id.isBoshOrMinus();
                }))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With no options, it returns a positive result without showing a dialog. If the
        /// confirmation dialog returns null, the result is fnCiktiHata_OzelDurumDevamEdilmesin.
        /// Otherwise each chosen option gets its promo lines built and appended to its own buFat,
        /// so one dialog can add lines to several invoices.
        /// </summary>
        private static async Task<_IslemSonucu> fnCustomUi_PromoAppliableSelect(vmFatura_PromoAppliableSelect innerVm)
        {
            if (innerVm.lstSecenekler.isVarElemanBunda())
            {
                if (await bskWnd_FaturaPromoAppliableSelect.fnConfirmAutoPromos(innerVm) == null)
                {
                    return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
                }

                foreach (vmFatura_PromoAppliableSelect.SecenekBiri sonucBir in innerVm.verNetijeyi())
                {
                    var _gelenKalemsPromo = _fnPromo_03_olushturSecilenOtoPromolari(sonucBir.lstAppliablePromos);
                    sonucBir.buFat.lstKalems.fnAddList(_gelenKalemsPromo);
                }
            }

            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// Opens the extended line dialog for the given line and returns once the dialog closes.
        /// </summary>
        private static async Task fnCustomUi_ExtendedKalemInfo(FaturaKalemi kalem)
        {
            bskWnd_FaturaKalemi_Extended frm = new bskWnd_FaturaKalemi_Extended(kalem);
            await frm.ShowDialog();
        }

        /// <summary>
        /// Static, so one set is shared by every vmFatura instance for the life of the process.
        /// </summary>
        public static HashSet<string> hs_fat_bizimEkledigimiz_koduTxt = new HashSet<string>();

        /// <summary>
        /// Static helpers for the locally stored draft invoices: reading them, posting them, and
        /// searching them.
        /// </summary>
        public static class LocalSlujFat
        {
            /// <summary>
            /// The id is parsed with long.Parse, so text that is not a number throws instead of
            /// returning null. A missing row returns null. Otherwise the header JSON gives the
            /// invoice, and the lines JSON replaces its lstKalems. The method then awaits
            /// _fnAzajykGarash(100) before returning.
            /// </summary>
            public static async Task<Fatura> fnVerFromLocalGaralam(string id)
            {
                var lclFat = YerliDb.GetBy.LocalDraft(long.Parse(id));
                if (lclFat == null)
                {
                    return null;
                }
                var grkFat = HelperJson.Deserialize<Fatura>(lclFat.json_Faktura, false);
                var gelenKalems = HelperJson.Deserialize<List<FaturaKalemi>>(lclFat.json_Harytlar, false);
                grkFat.lstKalems = [.. gelenKalems];
                await vmBase._fnAzajykGarash(100);
                return grkFat;
            }

            /// <summary>
            /// Reads the row directly first, because its LocalTip_Garalamanyn decides the flags
            /// below. It then loads the invoice through fnVerFromLocalGaralam, which reads the same
            /// row again.
            /// </summary>
            public static async Task UgratGaralama_FromLocalSave(string _idOfLocalSave)
            {
                var _localSaveId = long.Parse(_idOfLocalSave);

                var gelenSatir = YerliDb.GetBy.LocalDraft(_localSaveId);
                if (gelenSatir == null)
                {
                    await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.slujLocalGaralama_yatdakyFakturanyOkamakBashartmady));
                    return;
                }

                var _fatFromLocal = await fnVerFromLocalGaralam(_idOfLocalSave);
                if (_fatFromLocal == null)
                {
                    await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.slujLocalGaralama_yatdakyFakturanyOkamakBashartmady));
                    return;
                }

                // Lines are filtered and totals recomputed before sending, the same steps fnSearch
                // applies to a draft the user picks.
                Isl_Fatura._fnKalemUrunleriYukledenSonraFiltrele(_fatFromLocal);
                clsCalcZarf.fnInvoiceSum(_fatFromLocal);

                var _wanted = _fatFromLocal;
                // Posting always records a row afterwards. The row written before posting is
                // skipped when the row already has type ugradylmadyk or ugradylan; any other type
                // keeps both steps.
                bool oncekileriGrkmi = true;
                bool sonrakileriGrkmi = true;

                if (gelenSatir.LocalTip_Garalamanyn == enLocalFatKasaTipi.ugradylmadyk.Degeri())
                    oncekileriGrkmi = false;

                if (gelenSatir.LocalTip_Garalamanyn == enLocalFatKasaTipi.ugradylan.Degeri())
                    oncekileriGrkmi = false;

                await UgratGaralama(_wanted, oncekileriGrkmi, sonrakileriGrkmi);
            }

            /// <summary>
            /// Order matters here. A wait window opens, the cache is refreshed, and the invoice is
            /// pre-checked as a one-item list. Then a destination terminal is resolved, an optional
            /// local row is written before posting, the invoice is posted, and a local row is added
            /// or updated afterwards.
            /// </summary>
            public static async Task<_IslemSonucu> UgratGaralama(Fatura toEkle, bool isOnceUgradylmadyklaraGosulsun = true, bool isSonraUgradylanlaraGosulsun = true)
            {
                YerliDb.sluj_LocalTempFatura _localFat = null;

                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start(enYazilar.slujLocalGaralama_ugradylyar);
                await Kesh.doRefreshCache();

                // When the pre-check reports a halt, its result is returned as is and posting
                // never starts.
                var _netije_ilk = await clsPreCheckZarf.fnConstructEnvelope(toEkle.fnTekObjeListeHalinde(), false, true, new List<string>());
                if (await UzantilarOrtak.isHaltProcessingNeeded(_netije_ilk))
                {
                    return _netije_ilk;
                }

                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

                // The destination comes from GaralamaShert for this invoice. Without an id, the
                // error is shown and also returned.
                var _idTerminalGaralalar = GaralamaShert.verDestinationTerminal(toEkle);
                if (OrtElz.isNoId(_idTerminalGaralalar))
                {
                    await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.slujLocalGaralama_garalamanyKimeUgradylmadygyNastroykaEdilmandir));
                    return _IslemSonucu.fnCiktiHata(enYazilar.slujLocalGaralama_garalamanyKimeUgradylmadygyNastroykaEdilmandir);
                }

                _IslemSonucu _barlag;

                // The row saved here has type ugradylmadyk and is kept from the result's Tag, so
                // the step after posting can update it instead of adding a second row.
                if (isOnceUgradylmadyklaraGosulsun)
                {
                    _barlag = await YerliDb.fnSluj_LocalTempFatura_Ekle(toEkle, enLocalFatKasaTipi.ugradylmadyk);
                    if (await UzantilarOrtak.isHaltProcessingNeeded(_barlag))
                    {
                        return _barlag;
                    }

                    _localFat = _barlag.Tag as YerliDb.sluj_LocalTempFatura;
                }

                // If posting halts, any row saved above stays with type ugradylmadyk.
                _barlag = await Isl_Fatura.Ekle_GaralamaFaktura(enAppPart.__ENUST, toEkle, _idTerminalGaralalar);
                if (await UzantilarOrtak.isHaltProcessingNeeded(_barlag))
                {
                    return _barlag;
                }

                // With no earlier row, a new ugradylan row is added. Otherwise the saved row is
                // updated, so one send leaves one local row.
                if (isSonraUgradylanlaraGosulsun)
                {
                    if (_localFat == null)
                    {
                        _barlag = await YerliDb.fnSluj_LocalTempFatura_Ekle(toEkle, enLocalFatKasaTipi.ugradylan);
                    }
                    else
                    {
                        _barlag = YerliDb.fnSluj_LocalTempFatura_UpdateAfterUgradyldyGaralama(_localFat);
                    }
                }

                await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

                // The success message depends on the last _barlag. When
                // isSonraUgradylanlaraGosulsun is false, that is the posting result.
                if (!await UzantilarOrtak.isHaltProcessingNeeded(_barlag))
                {
                    HataBelirsiz.fnMesajEkle(enYazilar.slujLocalGaralama_ugradyldy);
                }

                // Once posting has succeeded the result is positive. A failure in the local step
                // after posting is shown by isHaltProcessingNeeded but is not returned.
                return _IslemSonucu.verOlumluCevap();
            }

            public static async Task fnSearch(vmFatura modelBu, neAraniyor tipGaralama)
            {
                // Only the three local draft search types are accepted. Any other type adds a
                // message and returns without searching.
                if (tipGaralama != neAraniyor.localsluj_fat_ugradylan && tipGaralama != neAraniyor.localsluj_fat_ugradylmadyk && tipGaralama != neAraniyor.localsluj_fat_yatdaky)
                {
                    HataBelirsiz.fnMesajEkle("VERY Unexpected. Type of the queried draft invoice is: " + tipGaralama.ToString());
                    return;
                }
                // The callback builds the extra context menu from the live search model, so its
                // actions work on the current results and parameters.
                I_Bulunanlar arama0 = await Helper_Arama.fnBasitAramaYap(tipGaralama, false, null, null, isSmartphoneMode: modelBu.IsSmartphoneMode, onExtrasClick: async (vmArama aramaModeli) =>
                {
                    var lst = new List<Helper_AnaMenu.ItemTek>();

                    // TO CLEAR ALL!
                    var it_Create = new Helper_AnaMenu.ItemTek()
                    {
                        hat = enYazilar.slujLocalGaralama_deleteAll.ToYazi(),
                        FontIkonAilesi = IkonFont.FONT_ENTYPO,
                        FontIkonValue = IkonFont.ep_circle_with_cross,
                        FontIkonSize = 72,
                    }.fnSetIconColor(enRenk.Red);
                    // Does nothing when there are no results or the user does not confirm. Result
                    // ids are de-duplicated before deletion.
                    it_Create.OnClick = async (it) =>
                    {
                        if (aramaModeli.lstNetijeSetirler.isYokElemanBunda())
                        {
                            return;
                        }

                        if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(enYazilar.slujLocalGaralama_deleteAllQst))
                        {
                            return;
                        }

                        var _idler_gerekli = aramaModeli.lstNetijeSetirler.Cast<Obnero.Ortak.Arama.AramaNetije_TekSatir>().Select(bir => bir.Id).Distinct().ToList();

                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                        // Deletion runs off the UI thread, with the wait window shown around it.
                        await Task.Run(() =>
                        {
                            foreach (var bir in _idler_gerekli)
                            {
                                try
                                {
                                    // Each id is parsed and looked up on its own. Rows that are
                                    // missing are skipped, and any exception is caught for that id
                                    // alone, so the other ids are still deleted.
                                    var lclFat = YerliDb.GetBy.LocalDraft(long.Parse(bir));

                                    if (lclFat == null)
                                    {
                                        continue;
                                    }

                                    YerliDb.fnSluj_LocalTempFatura_Sil(lclFat);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        });
                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

                        // And, pop up again...
                        aramaModeli.fnAramayiYenile?.Invoke();
                    };
                    lst.Add(it_Create);

                    var it_duzenlerSilinlerAyar = new Helper_AnaMenu.ItemTek()
                    {
                        hat = enYazilar.propertyname_status.ToYazi(),
                        FontIkonAilesi = IkonFont.FONT_ENTYPO,
                        FontIkonValue = IkonFont.ep_swap,
                        FontIkonSize = 72,
                    }.fnSetIconColor(enRenk.Blue);
                    // Flips isSilinenlerAraniyor on the current parameters when they are
                    // AraPar_LocalSlujFatKasa and does nothing otherwise. The search is not re-run
                    // here.
                    it_duzenlerSilinlerAyar.OnClick = (it) =>
                    {
                        var par = aramaModeli.parGecerli as AraPar_LocalSlujFatKasa;
                        if (par != null)
                        {
                            par.isSilinenlerAraniyor = !par.isSilinenlerAraniyor;
                        }
                    };
                    lst.Add(it_duzenlerSilinlerAyar);

                    // The sum and weight actions are added only when the parameters are
                    // AraPar_LocalSlujFatKasa, because their queries reuse those parameters.
                    if (aramaModeli.parGecerli is AraPar_LocalSlujFatKasa lclPar)
                    {
                        {
                            var it_Create2 = new Helper_AnaMenu.ItemTek()
                            {
                                hat = enYazilar.common_sum.ToYazi(),
                                FontIkonAilesi = IkonFont.FONT_ENTYPO,
                                FontIkonValue = IkonFont.ep_calculator,
                                FontIkonSize = 72,
                            };
                            it_Create2.OnClick = async (it) =>
                            {
                                // Runs the same search filter but selects only defter_1 and
                                // ToplamPara for each matching row.
                                var lstQuery = AramaIslemleri.Aramalar.fnSrg_search_localFatKasaDraft(lclPar).GenerateCommand($"{FatLocal.defter_1} as Key, {FatLocal.ToplamPara} as Value").ExecuteQuery<Ikili<string, decimal>>();

                                var dctNetice = new Dictionary<string, decimal>();

                                // Amounts are added up per key. For example, rows (A,10), (A,5)
                                // and (B,2) give A=15 and B=2.
                                foreach (var bir in lstQuery)
                                {
                                    dctNetice.YoksaEkle(bir.Key, 0m);
                                    dctNetice[bir.Key] = dctNetice[bir.Key] + bir.Value;
                                }
                                // With no rows, a single IdSluj.Defter entry with 0 is added so
                                // the per-currency totals still get one entry.
                                if (dctNetice.isYokElemanBunda())
                                {
                                    dctNetice.YoksaEkle(OrtElz.IdSluj.Defter, 0m);
                                }

                                var dctNetije = Isl_Hesap.fnJemleWalyutaGora(dctNetice, false);
                                var bas_text = OrtElz.BOSH;
                                // Output follows Walyuta ordered by Adi. Ids missing from the
                                // totals are skipped, and each total is formatted with its Walyuta
                                // and separated by NEWLINE_DOUBLE.
                                foreach (var nasi in Kesh.Core.ver_LST_yi<Walyuta>().OrderBy(bir => bir.Adi).Select(bir => bir.Id).ToList())
                                {
                                    if (dctNetije.ContainsKey(nasi))
                                    {
                                        bas_text += YrdStrFormat.WalyutanyFormatla(dctNetije[nasi], nasi) + OrtElz.NEWLINE_DOUBLE;
                                    }
                                }

                                await OrtElz.OnZalsafenPlatform.MsgBox_Basit(bas_text, enYazilar.common_sum.ToYazi());
                            };

                            lst.Add(it_Create2);
                        }

                        {
                            {
                                var it_Create2 = new Helper_AnaMenu.ItemTek()
                                {
                                    hat = enYazilar.common_weight_totalWeight.ToYazi(),
                                    FontIkonAilesi = IkonFont.FONT_ENTYPO,
                                    FontIkonValue = IkonFont.ep_calculator,
                                    FontIkonSize = 72,
                                };
                                it_Create2.OnClick = async (it) =>
                                {
                                    await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                                    try
                                    {
                                        // Loads only the json_Harytlar text of each matching
                                        // draft.
                                        var lstQuery = AramaIslemleri.Aramalar.fnSrg_search_localFatKasaDraft(lclPar).GenerateCommand(FatLocal.json_Harytlar + " as Yazi").ExecuteQuery<IdToString<long>>();

                                        var dctNetice = new Dictionary<string, Dictionary<string, FaturaKalemi>>();
                                        var lstGerekli = new List<FaturaKalemi>();

                                        foreach (var nasi in lstQuery)
                                        {
                                            string yaziNasi = nasi.Yazi;

                                            var lstJson = HelperJson.Deserialize<List<FaturaKalemi>>(yaziNasi, false);

                                            // Lines are merged by Id_Urun, then by Id_ekOlcu. The
                                            // first line of each pair is kept and listed. Later
                                            // matches add their ekOlcu_Sayisi to it, and
                                            // esasOlc_SayisiToplam is recomputed with the kept
                                            // line's ratio. For example, counts 2 and 3 with ratio
                                            // 12 become 5 and 60.
                                            foreach (var kalem in lstJson)
                                            {
                                                if (!dctNetice.ContainsKey(kalem.Id_Urun))
                                                {
                                                    dctNetice.Add(kalem.Id_Urun, new Dictionary<string, FaturaKalemi>());
                                                }

                                                var dctKalemsByOlcu = dctNetice[kalem.Id_Urun];
                                                if (!dctKalemsByOlcu.ContainsKey(kalem.Id_ekOlcu))
                                                {
                                                    dctKalemsByOlcu.Add(kalem.Id_ekOlcu, kalem);
                                                    lstGerekli.Add(kalem);
                                                }
                                                else
                                                {
                                                    // Only freshly deserialized objects change here, not
                                                    // the stored drafts.
                                                    var kalemBuda = dctKalemsByOlcu[kalem.Id_ekOlcu];
                                                    kalemBuda.ekOlcu_Sayisi += kalem.ekOlcu_Sayisi;
                                                    kalemBuda.esasOlc_SayisiToplam = kalemBuda.ekOlcu_Sayisi * kalemBuda.ekOlcu_TemeleOrani;
                                                }
                                            }
                                        }

                                        // The merged lines give a total weight and two counts, one
                                        // by main measure and one by secondary measure.
                                        var _netice = CekIcin_Fatura_WeightAndCount.fnCalculate(lstGerekli);
                                        var result_count_mainmeasure = enYazilar.UI_Frm_Fat_tooltipHarytSanyJemi.ToYazi().Anx_SPC() + klYazi.inBrackets(enYazilar.UI_Frm_Urun_OlcuBirimi_EsasOlcuBirimi) + OrtElz.NEWLINE + _netice.sluj_countBy_MainMeasure_noWeight;
                                        var result_count_normal = enYazilar.UI_Frm_Fat_tooltipHarytSanyJemi.ToYazi() + OrtElz.NEWLINE + _netice.sluj_countBy_SecondaryMeasure_noWeight;
                                        var result_weight = enYazilar.common_weight_totalWeight.ToYazi().Anx_CLN() + OrtElz.inSqBrackets(OrtElz.inProbel(_netice.sluj_totalWeight));

                                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                                        // The message shows the weight first, then the normal
                                        // count, then the main measure count.
                                        await OrtElz.OnZalsafenPlatform.MsgBox_Basit(
                                            result_weight.Anx_NL().Anx_NL()
                                            + result_count_normal.Anx_NL().Anx_NL()
                                            + result_count_mainmeasure);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure while querying, deserializing or calculating
                                        // is shown as an error result.
                                        await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(ex));
                                    }
                                };
                                lst.Add(it_Create2);
                            }
                        }
                    }

                    // The menu is built anew on each click, so it reflects the parameters current
                    // at that moment.
                    await Helper_AnaMenu.fnPopup_ContextMenu(lst);
                });

                // A null result means nothing was picked, and the method ends without changes.
                if (arama0 != null)
                {
                    // The picked row's TekSonuc_Yen is used as the local draft id.
                    var _fattygaraly = await fnVerFromLocalGaralam(arama0.TekSonuc_Yen);
                    if (_fattygaraly == null)
                    {
                        await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.slujLocalGaralama_yatdakyFakturanyOkamakBashartmady));
                        return;
                    }

                    // Filtered and re-summed as when sending, then handed to the view model as the
                    // selected object.
                    Isl_Fatura._fnKalemUrunleriYukledenSonraFiltrele(_fattygaraly);
                    clsCalcZarf.fnInvoiceSum(_fattygaraly);

                    await modelBu.onObjeSecilince(_fattygaraly);
                }
            }
        }
    }
}
