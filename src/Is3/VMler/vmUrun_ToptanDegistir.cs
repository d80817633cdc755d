/*
 * Lets a user edit many products at once and save them in one batch. Products enter oc_Urunler
 * from a search or from an imported file matched by name, and each item is a copy made with
 * DerinKopyaJson rather than the cached object itself. TiklandiDegistirFiyatlari can then shift
 * one price by a percentage across the list. fnDegistir compares each item with the cached product
 * of the same Id and saves only those that differ. Items that fail to save stay in the list with
 * their error text, and the list is cleared when all of them succeed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.VMler;

public class vmUrun_ToptanDegistir:vmBase
{
    /// <summary>
    /// Backing field for the editable product list. The list is replaced rather than cleared in
    /// most places, so the setter's OnPropertyChanged tells bindings about the new collection.
    /// </summary>
    private ObservableCollection<Urun> _oc_Urunler;
    public ObservableCollection<Urun> oc_Urunler
    {
        get { return _oc_Urunler; }
        set { _oc_Urunler = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// Holds the percentage, rounding digits and target-price choices that
    /// TiklandiDegistirFiyatlari reads.
    /// </summary>
    private vmUrun_FiyatdanAyirEkle _fiyatdanAyirEkle;
    public vmUrun_FiyatdanAyirEkle fiyatdanAyirEkle
    {
        get { return _fiyatdanAyirEkle; }
        set { _fiyatdanAyirEkle = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// Calls fnTemizle so both properties are non-null before any command runs.
    /// </summary>
    public vmUrun_ToptanDegistir()
    {
        fnTemizle();
    }

    /// <summary>
    /// Replaces both instances instead of clearing them, so the percentage settings are reset to a
    /// fresh object's defaults.
    /// </summary>
    void fnTemizle()
    {
        oc_Urunler = new ObservableCollection<Urun>();
        fiyatdanAyirEkle = new vmUrun_FiyatdanAyirEkle();
    }



    /// <summary>
    /// Normalises the list in place, picks the changed items, refreshes the cache, saves each one,
    /// then rebuilds the list from the failures.
    /// </summary>
    async Task fnDegistir()
    {
        // An empty list returns without any message.
        if (oc_Urunler.isYokElemanBunda())
        {
            return;
        }

        List<Urun> lstDegisen = new List<Urun>();
        //
        List<Urun> lst_uytgedilenler = new List<Urun>();
        //
        oc_Urunler.DoForEach((birAdet) =>
        {
            // Negative values are clamped to zero on the list items themselves, so the UI shows
            // the corrected values even for items that are later skipped.
            if (birAdet.temelAlisFiyati < 0)
            {
                birAdet.temelAlisFiyati = 0;
            }
            if (birAdet.temelSatisFiyati < 0)
            {
                birAdet.temelSatisFiyati = 0;
            }
            if (birAdet.minimumSatisFiyati < 0)
            {
                birAdet.minimumSatisFiyati = 0;
            }

            if (birAdet.Stokda_EnAz < 0)
            {
                birAdet.Stokda_EnAz = 0;
            }
            // Anything outside 0..99 is reset to 0 rather than to the nearest bound, so 120
            // becomes 0, not 99.
            if (birAdet.dostawkaProsent < 0 || birAdet.dostawkaProsent > 99)
            {
                birAdet.dostawkaProsent = 0;
            }
            if (birAdet.toparFakturaSiraNo < 0)
            {
                birAdet.toparFakturaSiraNo = 0;
            }

            //
            birAdet.OzelKod1 = birAdet.OzelKod1.SafeString();
            birAdet.OzelKod2 = birAdet.OzelKod2.SafeString();
            birAdet.OzelKod3 = birAdet.OzelKod3.SafeString();
            birAdet.OzelKod4 = birAdet.OzelKod4.SafeString();
            birAdet.OzelKod5 = birAdet.OzelKod5.SafeString();
            // The special codes are compared against SafeString of the cached values. KoduTxt,
            // however, is compared against the cached value as it is, so normalising it here
            // matters for that comparison.
            birAdet.KoduTxt = birAdet.KoduTxt.SafeString();

            // A product whose KoduTxt is empty after normalising is skipped and never saved, even
            // if its other fields changed.
            if (birAdet.KoduTxt.isBosh()) //goder gitsin
            {
                return;
            }


            Urun arr_srfBirjikda = birAdet;
            // The cached product with the same Id is the baseline. Only the fields listed below
            // count as a change.
            Urun arr_orjinal = Is3.Islemler.Kesh.Get.Tek<Urun>(arr_srfBirjikda.Id);

            //iki objetki deldazmaklyk barlajarys
            if (arr_srfBirjikda.OzelKod1 != arr_orjinal.OzelKod1.SafeString() ||
                arr_srfBirjikda.OzelKod2 != arr_orjinal.OzelKod2.SafeString() ||
                arr_srfBirjikda.OzelKod3 != arr_orjinal.OzelKod3.SafeString() ||
                arr_srfBirjikda.OzelKod4 != arr_orjinal.OzelKod4.SafeString() ||
                arr_srfBirjikda.OzelKod5 != arr_orjinal.OzelKod5.SafeString() ||
                arr_srfBirjikda.KoduTxt != arr_orjinal.KoduTxt ||
                //
                arr_srfBirjikda.temelSatisFiyati != arr_orjinal.temelSatisFiyati ||
                arr_srfBirjikda.temelAlisFiyati != arr_orjinal.temelAlisFiyati ||
                arr_srfBirjikda.minimumSatisFiyati != arr_orjinal.minimumSatisFiyati ||
                //
                arr_srfBirjikda.dostawkaProsent != arr_orjinal.dostawkaProsent ||
                arr_srfBirjikda.toparFakturaSiraNo != arr_orjinal.toparFakturaSiraNo ||
                arr_srfBirjikda.isEksiyeGidebilir != arr_orjinal.isEksiyeGidebilir ||
                arr_srfBirjikda.isGiristenUcuzSatilabilir != arr_orjinal.isGiristenUcuzSatilabilir ||
                arr_srfBirjikda.isYaramlylykBar != arr_orjinal.isYaramlylykBar ||
                //
                arr_srfBirjikda.Stokda_EnAz != arr_orjinal.Stokda_EnAz ||
                arr_srfBirjikda.idFiyatWalyutasy != arr_orjinal.idFiyatWalyutasy ||
                //
                arr_srfBirjikda.sluj_BarkodlarHepsiGostermelik != arr_orjinal.sluj_BarkodlarHepsiGostermelik
                //
               )
            {
                lstDegisen.Add(arr_srfBirjikda);
            }

            ;
        });

        // With nothing changed, an error is shown. If its result does not ask to halt, the method
        // carries on with an empty list.
        if (lstDegisen.Count == 0)
        {
            if ((await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_UrunleriToptanDeg_modifyAtLeast1haryt).isHaltProcessingNeeded()))
            {
                return;
            }
        }

        
        //
        lstDegisen = lstDegisen.DerinKopyaJson_PagedListMethod();
        // The cache is refreshed before saving. If the refresh result asks to halt, nothing is
        // saved.
        if ((await (await Kesh.doRefreshCache(true)).isHaltProcessingNeeded()))
        {
            return;
        }

        //
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
        //
        List<Urun> lstHatali = new();
        //
        var _progressReporter = OrtElz.verIProgressReporter;
        // Saves run one at a time in list order, so the progress count matches the item index.
        for (int i = 0; i < lstDegisen.Count; i++)
        {
            var tek = lstDegisen[i];
            _IslemSonucu iser;
            // In standalone mode, _After_Upsert runs and the cache is refreshed before every
            // single update. Degistir is only called when that refresh succeeds, and otherwise the
            // refresh error becomes the item's failure.
            if (OrtElz.isStandaloneVersion)
            {
                await Is3.Islemler.Isl_Ortak._After_Upsert<Urun>();
                iser = await Kesh.doRefreshCache(false);
                if (iser.IsSuccess)
                {
                    iser = await Is3.Islemler.Isl_Ortak.Degistir(enAppPart.Basga_HarytlaryBirbadaUytgetmek, tek);
                }
            }
            else
            {
                iser = await Is3.Islemler.Isl_Ortak.Degistir(enAppPart.Basga_HarytlaryBirbadaUytgetmek, tek);
            }

            // Each item's HataMesaji is set either way, so a retried item never keeps an old
            // error.
            if (iser.IsSuccess)
            {
                tek.sluj_impexp.HataMesaji = OrtElz.BOSH;
                lst_uytgedilenler.Add(tek);
            }
            else
            {
                tek.sluj_impexp.HataMesaji = iser.fnVerHataMesajini();
                lstHatali.Add(tek);
            }
            // Reports one-based progress. For example, i = 2 of 10 items gives "3" + SLASH + "10".
            _progressReporter.Report((i + 1).ToString() + OrtElz.SLASH + lstDegisen.Count.ToString());
        }

        // Standalone mode refreshes the cache once more so it reflects the last save.
        if (OrtElz.isStandaloneVersion)
        {
            await Kesh.doRefreshCache(false);
        }
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();


        if (lstHatali.Count > 0)
        {
            // Items are matched by Id because the saved items are copies made after the selection,
            // not the instances held in oc_Urunler.
            foreach (var birAdet in lstHatali)
            {
                var silinjek = oc_Urunler.First(hm => hm.Id == birAdet.Id);
                oc_Urunler.Remove(silinjek);
            }

            // Only the failed items remain for another attempt, each showing its error text.
            oc_Urunler = new ObservableCollection<Urun>(lstHatali);
            await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_UrunleriToptanDeg_jobName.Anx_CLN() + enYazilar.action_error_failedToSaveModifications.Anx_SPC() + lstHatali.Count.SafeString().Anx_SPC() + enYazilar.common_skuProductSingular.ToYazi()).isHaltProcessingNeeded();
        }
        else
        {
            // When every save succeeds, the list is emptied.
            oc_Urunler = new ObservableCollection<Urun>();
            HataBelirsiz.fnMesajEkle(enYazilar.UI_Frm_UrunleriToptanDeg_jobName.Anx_CLN() + enYazilar.action_msg_modificationsSavedSuccessfully.ToYazi());
        }

        // The names of all saved products are shown, even when some others failed.
        if (lst_uytgedilenler.isVarElemanBunda())
        {
            string ss = string.Join(OrtElz.NEWLINE, lst_uytgedilenler.Select(bir => bir.I_sluj_Adi));
            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(ss, enYazilar.UI_Frm_UrunleriToptanDeg_buUrunlerEditEdildi.ToYazi());
        }


    }

    /// <summary>
    /// Routes the search, save and clear commands. Any other command is ignored.
    /// </summary>
    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            case enKomutIslet.Ara_Urun:
                {
                    // The search returns product Ids. Allowing hints lets the search suggest
                    // matches.
                    var normal_ids = await Islemler.Helper_Wpf.fnSearchForSku_Concrete(true, par =>
                    {
                        par.allowHints = true; //assuming a specific product is searched
                    });

                    if (normal_ids.isVarElemanBunda())
                    {
                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                        // Keeps the search order: for Ids [B, A], product B comes first. Ids not
                        // found in the cache are dropped.
                        var lgfasd = Kesh.Core.ver_LST_yi<Urun>().Where(uno => normal_ids.Contains(uno.Id)).OrderBy(uno => normal_ids.IndexOf(uno.Id)).ToList();
                        lgfasd = lgfasd.DerinKopyaJson_PagedListMethod();
                        // Old error messages are cleared so fresh results show no failure text.
                        lgfasd.ForEach(bir => bir.sluj_impexp.HataMesaji = OrtElz.BOSH);
                        oc_Urunler = new ObservableCollection<Urun>(lgfasd);
                        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                    }
                }
                break;
            case enKomutIslet.EKD_Degistir:
                {
                    await fnDegistir();
                }
                break;
            case enKomutIslet.Baska_Temizle:
                {
                    fnTemizle();
                }
                break;
        }
    }

    /// <summary>
    /// Changes one price field of every listed product by a percentage. The change stays in memory
    /// until fnDegistir saves it.
    /// </summary>
    public async Task TiklandiDegistirFiyatlari()
    {
        // Only a terminal of type Admin may run this. Others get an error and no price changes.
        if (OrtElz.terminalCur.Tipi != YrdStrFormat.Degeri(enTerminalTipi.Admin))
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.common_error_onlyUserOfTypeAdminCanDoThis).isHaltProcessingNeeded();
            return;
        }


        if (oc_Urunler.isYokElemanBunda())
        {
            await _IslemSonucu.fnCiktiHata(klYazi.ilkBilenSaylan(neAraniyor.Urun)).isHaltProcessingNeeded();
            return;
        }

        // The number of decimal places used when rounding each new price.
        int digits = (int)fiyatdanAyirEkle.roundToDecimalPlaces;

        decimal bahalashmak = fiyatdanAyirEkle.yuzde;
        // Accepts a percentage in (0, 100]: 0 or 150 is rejected, while 100 is accepted.
        if (bahalashmak <= 0 || bahalashmak > 100)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_UrunleriToptanDeg_goterimProsent0danUlyBolmaly).isHaltProcessingNeeded();
            return;
        }

        foreach (var uu in oc_Urunler)
        {
            //fpcode_change_produkt_fiyatlarynda_yuzde
            if (fiyatdanAyirEkle.isSatisFiyati) //satis
            {
                if (fiyatdanAyirEkle.isAyirmaYapilsin)
                {
                    if (fiyatdanAyirEkle.hangiTemelFiyat == YrdStrFormat.Degeri(enUrunHangiFiyati.minimum_satis_fiyati))
                    {
                        uu.minimumSatisFiyati = UzantilarOrtak.fnPercent_Subtract(uu.minimumSatisFiyati, bahalashmak, digits);
                    }
                    else
                    {
                        uu.temelSatisFiyati = UzantilarOrtak.fnPercent_Subtract(uu.temelSatisFiyati, bahalashmak, digits);
                    }
                }
                else
                {
                    if (fiyatdanAyirEkle.hangiTemelFiyat == YrdStrFormat.Degeri(enUrunHangiFiyati.minimum_satis_fiyati))
                    {
                        uu.minimumSatisFiyati = UzantilarOrtak.fnPercent_Add(uu.minimumSatisFiyati, bahalashmak, digits);
                    }
                    else
                    {
                        uu.temelSatisFiyati = UzantilarOrtak.fnPercent_Add(uu.temelSatisFiyati, bahalashmak, digits);
                    }
                }
            }
            else //alis
            {
                if (fiyatdanAyirEkle.isAyirmaYapilsin)
                {
                    uu.temelAlisFiyati = UzantilarOrtak.fnPercent_Subtract(uu.temelAlisFiyati, bahalashmak, digits);
                }
                else
                {
                    uu.temelAlisFiyati = UzantilarOrtak.fnPercent_Add(uu.temelAlisFiyati, bahalashmak, digits);
                }
            }
        }
    }

    /// <summary>
    /// Offers mark all, unmark all and invert. The caller supplies which flag is read and written,
    /// so one method serves any boolean column.
    /// </summary>
    public async Task DoMarkAll(System.Func<Urun, bool> getter, System.Action<Urun, bool> setter)
    {
        List<string> liste = new List<string>()
        {
            klYazi.ToYazi(enYazilar.other_markall_markAll),
            klYazi.ToYazi(enYazilar.other_markall_unmarkAll),
            klYazi.ToYazi(enYazilar.other_markall_invertMarks)
        };

        await OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitArama_ValsString(liste), (gzl) =>
        {
            // The chosen text is mapped back to its index in the option list. A result not found
            // in the list gives -1 and falls to default, doing nothing.
            var ind = liste.IndexOf(gzl.TekSonuc_Yen);
            switch (ind)
            {
                case 0:
                    {
                        oc_Urunler.DoForEach(urn =>
                        {
                            setter(urn, true);
                        });
                    }
                    break;
                case 1:
                    {
                        oc_Urunler.DoForEach(urn =>
                        {
                            setter(urn, false);
                        });
                    }
                    break;
                case 2:
                    {
                        oc_Urunler.DoForEach(urn =>
                        {
                            // Invert reads each item's current flag through getter and writes its
                            // opposite.
                            setter(urn, !getter(urn));
                        });
                    }
                    break;
                default:
                    break;
            }
        });
    }

    /// <summary>
    /// Imports products from a file and matches them to cached products by name. Matched values are
    /// copied onto copies of the cached products, and the result becomes the new list.
    /// </summary>
    public async Task fnDo_ReadFromFile()
    {
        // Import is only allowed into an empty list, so it never mixes with unsaved edits.
        if (oc_Urunler.isVarElemanBunda())        {
            await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_UrunleriToptanDeg_import_listEmptyOlacakBeforeImport).isHaltProcessingNeeded();
            return;
        }


        _IslemSonucu iser = await vmImpExp_Urun.fnDo_ReadFromFile_Inner(false, false);
        if (await iser.isHaltProcessingNeeded())
        {
            return;
        }
        //
        List<Urun> okunanListe = iser.fnGetTag<List<Urun>>();
        // A file with no products ends the import without a message.
        if (okunanListe.isYokElemanBunda())
        {
            return;
        }
        //
        Dictionary<string,Urun> dic_orj = new();
        // Builds a name lookup. When cached products share a name, the first one seen wins and the
        // rest are never matched.
        foreach (Urun bir in Kesh.Core.ver_LST_yi<Urun>())
        {
            if (!dic_orj.ContainsKey(bir.Adi))
            {
                dic_orj.Add(bir.Adi,bir);
            }
        }

        List<Urun> tapylanlar = new();
        List<string> hs_tapylanlar = new();
        List<string> problemliler = new();

        //
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
        // Matching runs off the UI thread. Only local lists are touched inside it, and oc_Urunler
        // is assigned after it completes.
        await Task.Run(() =>
        {
            foreach (Urun ur in okunanListe)
            {
                // A row whose name matches no cached product is reported and skipped.
                if (!dic_orj.ContainsKey(ur.Adi))
                {
                    problemliler.Add(ur.Adi.Anx_CLN() + enYazilar.UI_Frm_UrunleriToptanDeg_import_couldntRecognizeUrunuAdinaGore.ToYazi());
                    continue;
                }

                var tapylan = dic_orj[ur.Adi].DerinKopyaJson();

                // A second row resolving to the same product is reported, but it is still added,
                // so the list can hold two copies with one Id.
                if (hs_tapylanlar.Contains(tapylan.Id))
                {
                    problemliler.Add(ur.Adi.Anx_CLN() + enYazilar.UI_Frm_UrunleriToptanDeg_import_adinaGoreDuplicateUrun.ToYazi());
                }

                tapylan.KoduTxt = ur.KoduTxt;
                tapylan.toparFakturaSiraNo = ur.toparFakturaSiraNo;

                tapylan.temelAlisFiyati = ur.temelAlisFiyati;
                tapylan.temelSatisFiyati = ur.temelSatisFiyati;
                tapylan.minimumSatisFiyati = ur.minimumSatisFiyati;

                // Barcodes are copied into a new list, so the copy does not share the imported
                // row's collection. An empty or missing list gives an empty one.
                if (ur.lst_Barkodlar.isYokElemanBunda())
                {
                    tapylan.lst_Barkodlar = new();
                }
                else
                {
                    tapylan.lst_Barkodlar = new(ur.lst_Barkodlar.ToList());
                }
                tapylan.dostawkaProsent = ur.dostawkaProsent;
                tapylan.Stokda_EnAz = ur.Stokda_EnAz;

                tapylan.isEksiyeGidebilir = ur.isEksiyeGidebilir;
                tapylan.isGiristenUcuzSatilabilir = ur.isGiristenUcuzSatilabilir;
                tapylan.isYaramlylykBar = ur.isYaramlylykBar;

                tapylan.OzelKod1 = ur.OzelKod1;
                tapylan.OzelKod2 = ur.OzelKod2;
                tapylan.OzelKod3 = ur.OzelKod3;
                tapylan.OzelKod4 = ur.OzelKod4;
                tapylan.OzelKod5 = ur.OzelKod5;

                // The price currency is taken only when it is non-empty and exists in the cache.
                // Otherwise the cached product's currency is kept.
                if (!ur.idFiyatWalyutasy.isBosh() && Kesh.Get.IsVar<Walyuta>(ur.idFiyatWalyutasy))
                {
                    tapylan.idFiyatWalyutasy = ur.idFiyatWalyutasy;
                }


                tapylanlar.Add(tapylan);
                hs_tapylanlar.Add(tapylan.Id);
            }
        });

        // If nothing matched, the list is left as it was.
        if (tapylanlar.isVarElemanBunda())
        {
            oc_Urunler = new ObservableCollection<Urun>(tapylanlar);
        }

        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
        //
        if (tapylanlar.isVarElemanBunda())
        {
            HataBelirsiz.fnMesajEkle(enYazilar.UI_Frm_UrunleriToptanDeg_import_okunanUrunSayisi.Anx_CLN() + oc_Urunler.Count.SafeString());
        }

        // All unmatched and duplicate rows are shown together in one error box.
        if (problemliler.isVarElemanBunda())
        {
            string s_problemliler = string.Join(OrtElz.NEWLINE, problemliler);
            await OrtElz.OnZalsafenPlatform.MsgBox_Hata(s_problemliler, enYazilar.UI_Frm_UrunleriToptanDeg_import_okumadaProblemCikanUrunler.ToYazi());
        }
    }
}
