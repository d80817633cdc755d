/*
 * Supports bulk editing of Kontragent (customer) records through one observable list, oc_Mustler,
 * which the bound view edits. The list is filled by a search command or by reading a file, and
 * both paths keep only cached records whose isIsgar flag is false. fnDegistir then finds the rows
 * that differ from the cached record with the same Id and saves them one at a time, reporting
 * progress as it goes. When saving ends, the list holds only the rows that failed.
 * I_KomutIslet_Islet routes the search, save and clear commands, and the list must be empty before
 * a file import starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obnero.Ortak;
using Is3.Islemler;
using Is3.Dil;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using static Obnero.Ortak.Uzantilar_String;
using static Is3.Islemler.Isl_Ortak;
using static Obnero.Ortak.HelperJson;
using static Obnero.Ortak.OrtElz;
using static Is3.Islemler.HataBelirsiz;
using static Is3.Islemler.Helper_Arama;
using static Obnero.Ortak.UzantilarOrtak;


namespace Is3.VMler
    {
    public class vmMust_ToptanDegistir:vmBase
        {
        #region Observable Business Objects

        private ObservableCollection<Kontragent> _oc_Mustler;

        /// <summary>
        /// Each assignment raises OnPropertyChanged, so the methods below assign a new collection
        /// instead of clearing the old one, which keeps the bound view informed.
        /// </summary>
        public ObservableCollection<Kontragent> oc_Mustler
            {
            get
                {
                return _oc_Mustler;
                }
            set
                {
                _oc_Mustler=value;
                OnPropertyChanged(nameof(oc_Mustler));
                }
            }

        #endregion Observable Business Objects

        #region Methods


        /// <summary>
        /// Starting with an empty collection means the isYokElemanBunda and isVarElemanBunda checks
        /// below always have a list to test.
        /// </summary>
        public vmMust_ToptanDegistir()
            {
            fnTemizle();
            }

        private void fnTemizle()
            {
            oc_Mustler=new ObservableCollection<Kontragent>();
            }

        /// <summary>
        /// Normalizes each row and keeps the ones that differ from the cache. It refreshes the
        /// cache, then saves each kept row, recording its error text on sluj_impexp.HataMesaji.
        /// Failed rows stay in the list for another try, and the names of saved rows are shown at
        /// the end.
        /// </summary>
        private async Task fnDegistir()
            {
            // An empty list returns quietly, with no message.
            if(oc_Mustler.isYokElemanBunda()) { return; }

            var lstDegisen = new List<Kontragent>();
            var lst_uytgedilenler = new List<Kontragent>();
            // Normalizing the strings first means the comparison below sees the same form as the
            // cached values it is compared with.
            oc_Mustler.DoForEach((gelen) =>
            {
                gelen.KoduTxt=gelen.KoduTxt.SafeString();
                // A negative invoice sequence number is clamped, for example -5 becomes 0, so it
                // can never be saved below zero.
                if(gelen.toparFakturaSiraNo<0L) gelen.toparFakturaSiraNo=0L;
                gelen.Tel=gelen.Tel.SafeString();
                gelen.CepTel=gelen.CepTel.SafeString();
                gelen.EMail=gelen.EMail.SafeString();
                gelen.rayon_ozi=gelen.rayon_ozi.SafeString();
                gelen.Adres=gelen.Adres.SafeString();
                gelen.Adres_Koce=gelen.Adres_Koce.SafeString();
                gelen.Adres_Jay=gelen.Adres_Jay.SafeString();
                gelen.Adres_Korpus=gelen.Adres_Korpus.SafeString();
                gelen.Adres_Kwartira=gelen.Adres_Kwartira.SafeString();
                gelen.OzelKod1=gelen.OzelKod1;
                gelen.OzelKod2=gelen.OzelKod2;
                gelen.OzelKod3=gelen.OzelKod3;
                gelen.OzelKod4=gelen.OzelKod4;
                gelen.OzelKod5=gelen.OzelKod5;

                // A row with a blank KoduTxt is skipped here, so it is never saved and never
                // reported.
                if(gelen.KoduTxt.isBosh(true)) { return; }

                // A row counts as changed when any field listed here differs from the cached
                // record with the same Id. An edit to a field not in this list does not cause a
                // save by itself.
                if(gelen.OzelKod1!=Kesh.Get.Tek<Kontragent>(gelen.Id).OzelKod1.SafeString() ||
                    gelen.OzelKod2!=Kesh.Get.Tek<Kontragent>(gelen.Id).OzelKod2.SafeString() ||
                    gelen.OzelKod3!=Kesh.Get.Tek<Kontragent>(gelen.Id).OzelKod3.SafeString() ||
                    gelen.OzelKod4!=Kesh.Get.Tek<Kontragent>(gelen.Id).OzelKod4.SafeString() ||
                    gelen.OzelKod5!=Kesh.Get.Tek<Kontragent>(gelen.Id).OzelKod5.SafeString() ||
                    gelen.KoduTxt!=Kesh.Get.Tek<Kontragent>(gelen.Id).KoduTxt ||
                    gelen.toparFakturaSiraNo!=Kesh.Get.Tek<Kontragent>(gelen.Id).toparFakturaSiraNo ||
                    gelen.isGenelHesabiEtkiliyor!=Kesh.Get.Tek<Kontragent>(gelen.Id).isGenelHesabiEtkiliyor ||
                    gelen.isSadeceNakitSatinAlabilir!=Kesh.Get.Tek<Kontragent>(gelen.Id).isSadeceNakitSatinAlabilir ||
                    gelen.Tel!=Kesh.Get.Tek<Kontragent>(gelen.Id).Tel ||
                    gelen.CepTel!=Kesh.Get.Tek<Kontragent>(gelen.Id).CepTel ||
                    gelen.EMail!=Kesh.Get.Tek<Kontragent>(gelen.Id).EMail ||
                    gelen.rayon_ozi!=Kesh.Get.Tek<Kontragent>(gelen.Id).rayon_ozi ||
                    gelen.Adres!=Kesh.Get.Tek<Kontragent>(gelen.Id).Adres ||
                    gelen.Adres_Koce!=Kesh.Get.Tek<Kontragent>(gelen.Id).Adres_Koce ||
                    gelen.Adres_Jay!=Kesh.Get.Tek<Kontragent>(gelen.Id).Adres_Jay ||
                    gelen.Adres_Korpus!=Kesh.Get.Tek<Kontragent>(gelen.Id).Adres_Korpus ||
                    gelen.Adres_Kwartira!=Kesh.Get.Tek<Kontragent>(gelen.Id).Adres_Kwartira ||
                    gelen.sluj_BarkodlarHepsiGostermelik!=Kesh.Get.Tek<Kontragent>(gelen.Id).sluj_BarkodlarHepsiGostermelik)
                    {
                    lstDegisen.Add(gelen);
                    }
            });
            // When nothing changed, an error message is shown, and processing stops if
            // isHaltProcessingNeeded says so.
            if(lstDegisen.Count==0)
                {
                if(await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_MustleriToptanDeg_modifyAtLeast1must),true))
                    { return; }
                }

            // From here on the copies returned by the HelperJson call are what get saved. The list
            // itself is reconciled later by Id, not by reference.
            lstDegisen=HelperJson.DerinKopyaJson_PagedListMethod(lstDegisen);


            // The cache is refreshed before any save. If the refresh calls for a halt, the method
            // returns before the wait window opens.
            if(await UzantilarOrtak.isHaltProcessingNeeded(await Kesh.doRefreshCache(true),true))
                { return; }

            // The wait window opened here is closed after the loop, at fnBeklePenceresi_Stop.
            await OnAishPlatform.fnBeklePenceresi_Start();

            var lstHatali = new List<Kontragent>();

            // Progress is reported as a count over the total. For example, the third of 10 rows
            // reports "3" followed by SLASH and "10".
            IProgress<string> _progressReporter = verIProgressReporter;
            for(int i = 0 ; i<lstDegisen.Count ; i++)
                {
                Kontragent tek = lstDegisen[i];


                _IslemSonucu ssn;
                // In the standalone version, every save is preceded by _After_Upsert and a cache
                // refresh. The save runs only if that refresh succeeds; otherwise the refresh's
                // failing result becomes this row's result.
                if(isStandaloneVersion)
                    {
                    await _After_Upsert<Kontragent>();
                    ssn=await Kesh.doRefreshCache(false); if(ssn.IsSuccess) ssn=await Isl_Ortak.Degistir(enAppPart.Basga_MustleriBirbadaUytgetmek,tek);
                    }
                else
                    ssn=await Isl_Ortak.Degistir(enAppPart.Basga_MustleriBirbadaUytgetmek,tek);

                // On success the row's error text is cleared, and on failure it holds the message
                // from the save result, which the user sees when the row stays in the list.
                if(ssn.IsSuccess)
                    {
                    tek.sluj_impexp.HataMesaji=BOSH;
                    lst_uytgedilenler.Add(tek);
                    }
                else
                    {
                    tek.sluj_impexp.HataMesaji=ssn.fnVerHataMesajini();
                    lstHatali.Add(tek);
                    }


                _progressReporter.Report((i+1).ToString()+SLASH+lstDegisen.Count.ToString());
                }

            // In the standalone version, one more refresh after the loop brings the cache up to
            // date with the last save.
            if(isStandaloneVersion)
                { await Kesh.doRefreshCache(false); }

            await OnAishPlatform.fnBeklePenceresi_Stop();



            // The list is reduced to the failed rows, each carrying its error message, and a
            // summary with the failure count is shown.
            if(lstHatali.Count>0)
                {
                foreach(var birAdet in lstHatali)
                    {
                    oc_Mustler.Remove(oc_Mustler.First(hm =>hm.Id==birAdet.Id));
                    }
                oc_Mustler=new ObservableCollection<Kontragent>(lstHatali);
                await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_MustleriToptanDeg_jobName.Anx_CLN().Anx(enYazilar.action_error_failedToSaveModifications).Anx_SPC().Anx(lstHatali.Count.SafeString()).Anx_SPC().Anx(enYazilar.common_customerSingular)),true);
                }
            else
                {
                // When every save succeeded, the list is emptied and a success message is added.
                oc_Mustler=new ObservableCollection<Kontragent>();
                fnMesajEkle(enYazilar.UI_Frm_MustleriToptanDeg_jobName.Anx_CLN().Anx(enYazilar.action_msg_modificationsSavedSuccessfully));
                }

            // The names of saved rows, one per line, are shown even when some other rows failed.
            if(lst_uytgedilenler.isVarElemanBunda())
                {
                var s = lst_uytgedilenler.Select(bir=>bir.I_sluj_Adi).BirlestirToString(NEWLINE);
                await OnAishPlatform.MsgBox_Basit(s,enYazilar.UI_Frm_MustleriToptanDeg_buMustlerEditEdildi.ToYazi());
                }
            }

        /// <summary>
        /// Lets the user choose mark all, unmark all or invert, and applies that choice to every
        /// row through the caller's getter and setter. The caller therefore decides which boolean
        /// property is changed.
        /// </summary>
        public async Task DoMarkAll(Func<Kontragent,bool> getter,Action<Kontragent,bool> setter)
            {
            var liste = new List<string>()
            {
                enYazilar.other_markall_markAll.ToYazi(),

                enYazilar.other_markall_unmarkAll.ToYazi(),

                enYazilar.other_markall_invertMarks.ToYazi(),
                };


            await OrtElz.NetijeyleDo(fnBasitArama_ValsString(liste),(gzl) =>
            {
                // The chosen text is mapped back to its position in liste: 0 sets true, 1 sets
                // false and 2 inverts. Any other result leaves the rows unchanged.
                int indeks = liste.IndexOf(gzl.TekSonuc_Yen);
                if(indeks==0)
                    {
                    oc_Mustler.DoForEach((urn) =>
                    {
                        setter(urn,true);
                    });
                    }
                else if(indeks==1)
                    {
                    oc_Mustler.DoForEach((urn) =>
                    {
                        setter(urn,false);
                    });
                    }
                else if(indeks==2)
                    {
                    oc_Mustler.DoForEach((urn) =>
                    {
                        setter(urn,getter(urn)==false);
                    });
                    }
            });
            }


        /// <summary>
        /// Routes view commands: customer search, save (fnDegistir) and clear. Any other command is
        /// ignored.
        /// </summary>
        public async override Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
            {
            switch(hangiKomut)
                {
                case enKomutIslet.Ara_Musteri:


                    // Each search result is looked up in the cache by Id, rows with isIsgar true
                    // are dropped, and the rest are copied with their error texts cleared. That
                    // work runs inside Task.Run, and the list is replaced only after it finishes.
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri),async (gzl) =>
                        {
                        await OnAishPlatform.fnBeklePenceresi_Start();

                        var netije = new List<Kontragent>();
                        await Task.Run(() =>
                        {
                            var ocGelen=new List<Kontragent>();
                            foreach(var gltObj in gzl.GenelSonucListesi)
                                {
                                var c=Kesh.Get.Tek<Kontragent>(gltObj);
                                if(c.isIsgar==false) ocGelen.Add(c);
                                }

                            netije=HelperJson.DerinKopyaJson_PagedListMethod(ocGelen);

                            netije.ForEach(bir=> { bir.sluj_impexp.HataMesaji=BOSH; });
                        });

                        oc_Mustler=new ObservableCollection<Kontragent>(netije);

                        await OnAishPlatform.fnBeklePenceresi_Stop();
                        });


                    break;
                case enKomutIslet.EKD_Degistir:
                    await fnDegistir();
                    break;
                case enKomutIslet.Baska_Temizle:
                    fnTemizle();
                    break;
                default:
                    break;
                }
            }


        #endregion Methods





        #region Classes







        #region Excel IO Anlar

        /// <summary>
        /// Reads rows from a file, matches each row to a cached record by Adi and overwrites only
        /// the editable fields. The matched rows go into the list for review and saving with
        /// fnDegistir.
        /// </summary>
        public async Task fnDo_ReadFromFile()
            {
            // The import refuses to run while the list has rows, so imported rows never mix with
            // rows already loaded.
            if(oc_Mustler.isVarElemanBunda())
                {
                await UzantilarOrtak.isHaltProcessingNeeded(_IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_MustleriToptanDeg_import_listEmptyOlacakBeforeImport),true); return;
                }

            List<Kontragent> okunanListe = null;

            var barlag=await vmImpExp_KAg.fnDo_ReadFromFile_Inner();
            await UzantilarOrtak.isHaltProcessingNeeded(barlag,true);
            // The rows read from the file arrive in the result's Tag.
            okunanListe=barlag.Tag as List<Kontragent>;

            if(okunanListe.isYokElemanBunda()) return;





            // Cached records with isIsgar false are indexed by Adi. When two records share a name,
            // only the first one found can be matched by the import.
            var dic_orj=new Dictionary<string,Kontragent>();
            foreach(var bir in Kesh.Core.ver_LST_yi<Kontragent>().Where(bir=>bir.isIsgar==false).ToList())
                {
                if(!dic_orj.ContainsKey(bir.Adi)) dic_orj.Add(bir.Adi,bir);
                }

            var tapylanlar = new List<Kontragent>();
            var hs_tapylanlar = new List<string>();


            var problemliler = new List<string>();
            await OnAishPlatform.fnBeklePenceresi_Start();


            await Task.Run(() =>
            {
                foreach(var gelen in okunanListe)
                    {
                    // A file row whose name matches no indexed record is reported as a problem and
                    // not imported.
                    if(!dic_orj.ContainsKey(gelen.Adi))
                        {
                        problemliler.Add(gelen.Adi.Anx_CLN()+enYazilar.UI_Frm_MustleriToptanDeg_import_couldntRecognizeMustuAdinaGore.ToYazi());
                        continue;
                        }

                    // A copy of the matched record is edited, so fields not set below keep their
                    // cached values.
                    var tap = HelperJson.DerinKopyaJson(dic_orj[gelen.Adi]);

                    // When an earlier row has already matched the same record, a duplicate problem
                    // is reported, but this row is still added. The list can then hold two rows
                    // with the same Id.
                    if(hs_tapylanlar.Contains(tap.Id))
                        problemliler.Add(gelen.Adi.Anx_CLN()+enYazilar.UI_Frm_MustleriToptanDeg_import_adinaGoreDuplicateMust.ToYazi());



                    // KoduTxt and the sequence number are taken as read; fnDegistir normalizes
                    // them before saving.
                    tap.KoduTxt=gelen.KoduTxt;
                    tap.toparFakturaSiraNo=gelen.toparFakturaSiraNo;

                    tap.Tel=gelen.Tel.SafeString();
                    tap.CepTel=gelen.CepTel.SafeString();
                    tap.EMail=gelen.EMail.SafeString();
                    tap.rayon_ozi=gelen.rayon_ozi.SafeString();
                    tap.Adres=gelen.Adres.SafeString();
                    tap.Adres_Koce=gelen.Adres_Koce.SafeString();
                    tap.Adres_Jay=gelen.Adres_Jay.SafeString();
                    tap.Adres_Korpus=gelen.Adres_Korpus.SafeString();
                    tap.Adres_Kwartira=gelen.Adres_Kwartira.SafeString();



                    tap.OzelKod1=gelen.OzelKod1;
                    tap.OzelKod2=gelen.OzelKod2;
                    tap.OzelKod3=gelen.OzelKod3;
                    tap.OzelKod4=gelen.OzelKod4;
                    tap.OzelKod5=gelen.OzelKod5;


                    tapylanlar.Add(tap);
                    hs_tapylanlar.Add(tap.Id);
                    }
                });


            // The list is replaced only when at least one row matched; otherwise it stays empty.
            if(tapylanlar.isVarElemanBunda())
                {
                oc_Mustler=new ObservableCollection<Kontragent>(tapylanlar);
                }

            await OnAishPlatform.fnBeklePenceresi_Stop();

            if(tapylanlar.isVarElemanBunda()) fnMesajEkle(enYazilar.UI_Frm_MustleriToptanDeg_import_okunanMustSayisi.Anx_CLN().Anx( oc_Mustler.Count.SafeString()));

            // Every unmatched or duplicate name is shown together in a single error box, one line
            // per problem.
            if(problemliler.isVarElemanBunda())
                {
                var s = problemliler.BirlestirToString(NEWLINE);
                await OnAishPlatform.MsgBox_Hata(s,enYazilar.UI_Frm_MustleriToptanDeg_import_okumadaProblemCikanMustler.ToYazi());
                }
            }

        #endregion Excel IO Anlar


        #endregion Classes
        }
    }
