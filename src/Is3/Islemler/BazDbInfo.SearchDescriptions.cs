/*
 * Builds the per-kind search descriptions in BazDbInfo once. For every neAraniyor value except
 * Belirsiz, _Initialize creates a neAraniyorDesc, picks a branch by that value, fills in its
 * delegates and flags, and passes it to ekle_dic_e. The delegates are called later as a pipeline:
 * fn_default_params_for_search and fn_ver_i_bulunanlar create the parameter and result holders;
 * fn_arama_idlerFromAraPar or fn_arama_SearchQueryFromAraPar produce matches; fn_sort_by_id orders
 * id lists; fnAramaNetije_fromId/fromObje build display rows whose Ek fields line up with the
 * stnsInfo column headers; and fn_wndAramaClick reacts to a clicked row. Entity branches read
 * cached lists through Kesh, and several of them mask fields that terminalCur.sluj_isYasak bars. A
 * kind with no branch throws, so each new neAraniyor member needs a branch here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler
{

    public static partial class BazDbInfo
    {

        public partial class neAraniyorDesc
        {

            /// <summary>
            /// Each lambda assigned in this method runs only when a search window or other caller
            /// invokes it. Anything those lambdas read, such as Kesh contents, terminalCur, login
            /// state or permission lists, is therefore read at call time and not while the
            /// descriptions are being built.
            /// </summary>
            public static void _Initialize()
            {
                // This null check is the only guard against rebuilding. Once the dictionary
                // exists, every later call returns here, even if an earlier call stopped partway
                // through the loop.
                if ((BazDbInfo._dicNeAraniyor is not null))
                {
                    return;
                }
                // Control only reaches this line when the dictionary was null. IfNull_New supplies
                // the instance that the guard above then sees on every later call.
                Obnero.Ortak.OrtElz.IfNull_New<Dictionary<neAraniyor, BazDbInfo.neAraniyorDesc>>(ref BazDbInfo._dicNeAraniyor);
                // Each declared neAraniyor value except Belirsiz gets exactly one new description.
                // A foreach loop variable is a fresh variable on each pass, so every lambda below
                // that reads _gornusBir sees its own kind and not the last value of the loop.
                foreach (var _gornusBir in Enum.GetValues<neAraniyor>())
                {
                    // Belirsiz is skipped completely, so it never gets a description and never
                    // reaches the throw at the end of the chain.
                    if (_gornusBir is not neAraniyor.Belirsiz)
                    {
                        // ArananShey records which kind this description serves. Each branch then
                        // sets only the members its kind uses, and members it leaves unset keep
                        // whatever neAraniyorDesc starts with.
                        BazDbInfo.neAraniyorDesc tek = new BazDbInfo.neAraniyorDesc()
                        {
                            ArananShey = _gornusBir
                        };
                        // The entity branches share a pattern. fn_ilk_ayar binds the description
                        // to a stored type and a title text, the chained set_ calls switch on
                        // flags, and the delegates below supply the default parameters, the result
                        // holder, sorting, naming, row building, searching and clicking.
                        if ((_gornusBir is neAraniyor.Depo))
                        {
                            tek.fn_ilk_ayar<Depo>(enYazilar.common_warehouseSingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            // Each call returns a new AraPar_Ambar, so a search window never
                            // shares a parameter object with a previous search.
                            tek.fn_default_params_for_search = () => { return new AraPar_Ambar(); };
                            // The result holder is generic over the same parameter type as
                            // fn_default_params_for_search. The two must stay paired when either
                            // one changes.
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Ambar>();
                            // Sorts a list of ids by the cached Depo records. Missing input yields
                            // a new empty list. Otherwise duplicates are removed with Distinct,
                            // which keeps first occurrences, and the cached records whose Id is in
                            // that set are ordered by Adi and then by Id.
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                if ((Obnero.Ortak.Uzantilar_String.isYokElemanBunda(girdi)))
                                {
                                    return new List<string>();
                                }
                                // Worked example: cache d1 "B", d2 "A" and input [d1, d2, d1] give
                                // tmp [d1, d2], and the sorted cached ids are [d2, d1]. An input
                                // id that is not in the cache, such as d9, does not appear in the
                                // sorted list. Only bundaOlmayanlariEkle, which receives both
                                // lists, decides what happens to it.
                                List<string> tmp = girdi.Distinct().ToList();
                                return Obnero.Ortak.Uzantilar_String.bundaOlmayanlariEkle(Kesh.Core.ver_LST_yi<Depo>().Where(bir => tmp.Contains(bir.Id)).OrderBy(bir => bir.Adi).ThenBy(bir => bir.Id).Select(bir => bir.Id).ToList(), tmp);
                            };
                            // Returns the name Kesh gives for the id, passed through SafeString,
                            // so callers get a string even when Kesh has nothing for that id.
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Depo>(idBu));
                            };
                            // This lambda reads tek.fnAramaNetije_fromObje when it is invoked, not
                            // when it is assigned. Setting fromObje on the next statement is
                            // therefore enough for this delegate to use it.
                            tek.fnAramaNetije_fromId = (idBu) =>
                            {
                                return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<Depo>(idBu));
                            };
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {
                                // The same fallback appears in every typed row builder here. Input
                                // that is not the expected type, null included, yields a row with
                                // Id CouchNoId and the localized unknown text instead of throwing.
                                if (!(obj is Depo bu))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                // For Depo and Hesap rows the name comes from _iSlujAdi_IzinBazli,
                                // looked up by Id. The Edara, Walyuta and similar branches call
                                // _iSlujAdi with the object itself.
                                string sluj_adi_depo_izinli = Kesh.Get._iSlujAdi_IzinBazli<Depo>(bu.Id);
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = bu.Id,
                                    Adi = sluj_adi_depo_izinli
                                };
                            };
                            // fnSrg_searchDepo receives the caller's parameters after verParams
                            // converts them to AraPar_Ambar, and only the Id of each match is
                            // kept. Row contents are built later from those ids.
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSrg_searchDepo(verParams<AraPar_Ambar>(parBu)).Select(bir => bir.Id).ToList();
                            };
                            // The modelBu argument is not used here. Opening the record is left
                            // entirely to JenerikTiklama, which receives the entity type and the
                            // clicked id.
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Depo), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.ozelRapor))
                        {
                            // The title is a delegate, so the localized text is joined with
                            // OzelRapor001yazisi each time it is asked for. This kind sets no
                            // search, row or click delegates of its own.
                            tek.fn_ilk_ayar<OzelRapor>(() => Is3.Dil.klYazi.ToYazi(enYazilar.serviceObjectTitle_specialReport) + Obnero.Ortak.OrtElz.Baska.OzelRapor001yazisi).set_hasAktifStatus().set_hasSearchParams();
                        }
                        else if ((_gornusBir is neAraniyor.ayar_Genel))
                        {
                            // The title comes from from_to_strelka, built from two UI texts. Only
                            // the base setup is done for this kind.
                            tek.fn_ilk_ayar<AyarUmum>(() => Is3.Dil.klYazi.from_to_strelka(enYazilar.UI_EnUst_Ayarlar, enYazilar.UI_EnUst_Ayarlar_Genel));
                        }
                        else if ((_gornusBir is neAraniyor.swerka_Genel))
                        {
                            // Only type and title are set. The swerka_Must branch below reuses the
                            // same Swerka_Gulp type with a different title and its own row
                            // builder.
                            tek.fn_ilk_ayar<Swerka_Gulp>(enYazilar.reviseLock_globalLockOfTheDb);
                        }
                        else if ((_gornusBir is neAraniyor.swerka_Must))
                        {
                            tek.fn_ilk_ayar<Swerka_Gulp>(enYazilar.reviseLock_ofTheCounteragent);
                            // A Swerka_Gulp row shows the name of the Kontragent that
                            // Id_KAgent_From_SwerkaGulp derives from the lock's Id, while the row
                            // keeps the lock's own Id.
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {
                                if (!(obj is Swerka_Gulp sml))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                string iSlujAdiKag = Kesh.Get._iSlujAdi<Kontragent>(BazDbInfo.Id_KAgent_From_SwerkaGulp(sml.Id));
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = sml.Id,
                                    Adi = iSlujAdiKag
                                };
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Edara))
                        {
                            // This has the same flags and delegate set as Depo, with AraPar_Edara
                            // as the parameter type. Names come from _iSlujAdi (by id and by
                            // object) rather than the permission-based lookup.
                            tek.fn_ilk_ayar<Edara>(enYazilar.common_companyDivisionSingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_Edara();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Edara>();
                            // This follows the same sorting rule as the Depo branch: null or empty
                            // input yields a new empty list, and otherwise cached Edara records
                            // are ordered by Adi and then Id.
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                if ((Obnero.Ortak.Uzantilar_String.isYokElemanBunda(girdi)))
                                {
                                    return new List<string>();
                                }
                                List<string> tmp = girdi.Distinct().ToList();
                                return Obnero.Ortak.Uzantilar_String.bundaOlmayanlariEkle(Kesh.Core.ver_LST_yi<Edara>().Where(bir => tmp.Contains(bir.Id)).OrderBy(bir => bir.Adi).ThenBy(bir => bir.Id).Select(bir => bir.Id).ToList(), tmp);
                            };
                            tek.fn_arama_adi_from_id = (idBu) => Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Edara>(idBu));
                            tek.fnAramaNetije_fromId = (idBu) =>
                            {
                                return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<Edara>(idBu));
                            };
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {
                                if (!(obj is Edara e))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                // The name is looked up with the Edara object itself rather than
                                // its Id. No permission-based variant is used here.
                                string iSlujAdiEdara = Kesh.Get._iSlujAdi<Edara>(e);
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = e.Id,
                                    Adi = iSlujAdiEdara
                                };
                            };
                            // This branch uses _fnSorguOlustur_EdaraArama as its search and
                            // projects each match to its Id.
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar._fnSorguOlustur_EdaraArama(verParams<AraPar_Edara>(parBu)).Select(bir => bir.Id).ToList();
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Edara), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Walyuta))
                        {
                            // Currency descriptions follow the same entity pattern, with
                            // AraPar_Walyuta as the parameter and result-holder type.
                            tek.fn_ilk_ayar<Walyuta>(enYazilar.common_currencySingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_Walyuta();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Walyuta>();
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                if ((Obnero.Ortak.Uzantilar_String.isYokElemanBunda(girdi)))
                                {
                                    return new List<string>();
                                }
                                List<string> tmp = girdi.Distinct().ToList();
                                return Obnero.Ortak.Uzantilar_String.bundaOlmayanlariEkle(Kesh.Core.ver_LST_yi<Walyuta>().Where(bir => tmp.Contains(bir.Id)).OrderBy(bir => bir.Adi).ThenBy(bir => bir.Id).Select(bir => bir.Id).ToList(), tmp);
                            };
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Walyuta>(idBu));
                            };
                            // fromId fetches the cached Walyuta by id and delegates to fromObje. A
                            // missing record therefore ends in the type-check fallback row.
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<Walyuta>(idBu)); };
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {
                                if (!(obj is Walyuta w))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                // The display name comes from Kesh by object. No permission
                                // masking applies to currency rows.
                                string iSlujAdiWal = Kesh.Get._iSlujAdi<Walyuta>(w);
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = w.Id,
                                    Adi = iSlujAdiWal
                                };
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSorguOlustur_WalyutaArama(verParams<AraPar_Walyuta>(parBu)).Select(bir => bir.Id).ToList();
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Walyuta), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Kurs_Walyuta))
                        {
                            // Exchange-rate records only get set_canMarkAll. Without
                            // set_hasAktifStatus or set_hasSearchParams, these flags stay as
                            // neAraniyorDesc sets them by default.
                            tek.fn_ilk_ayar<Kurs_Walyuta>(enYazilar.common_currency_exchangeRateSingular).set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_KursWalyuta();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_KursWalyuta>();
                            // This sort differs from the other entity sorts. After the empty check
                            // and Distinct, cached records are ordered first by
                            // fnStatus_IsActive() and StatusIsAktif, then by the Adi of the
                            // from-currency and then of the to-currency. For bool keys false sorts
                            // before true, so records whose status calls return false come first.
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                if ((Obnero.Ortak.Uzantilar_String.isYokElemanBunda(girdi)))
                                {
                                    return new List<string>();
                                }
                                List<string> tmp = girdi.Distinct().ToList();
                                // Worked example: rates r1 (active, from A to B) and r2 (inactive)
                                // give [r2, r1] when both status keys differ. Two active rates
                                // with from-currency names "EUR" and "USD" sort "EUR" first. The
                                // to-currency name only matters when the from-currency names tie.
                                return Obnero.Ortak.Uzantilar_String.bundaOlmayanlariEkle((from bir in Kesh.Core.ver_LST_yi<Kurs_Walyuta>()
                                                                                        where tmp.Contains(bir.Id)
                                                                                        orderby bir.fnStatus_IsActive() ascending, bir.StatusIsAktif, Kesh.Get.Tek<Walyuta>(bir.IdWalyuta_From).Adi, Kesh.Get.Tek<Walyuta>(bir.IdWalyuta_To).Adi
                                                                                        select bir.Id).ToList(), tmp);
                            };
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Kurs_Walyuta>(idBu));
                            };
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<Kurs_Walyuta>(idBu)); };
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {
                                if (!(obj is Kurs_Walyuta d))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                // The name is resolved through Kesh only after Kesh reports its
                                // cache as initialized. Before that, the row keeps the id and
                                // shows BOSH as its name.
                                if (Kesh.sluj_WasCacheInitialized)
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = d.Id,
                                        Adi = Kesh.Get._iSlujAdi<Kurs_Walyuta>(d)
                                    };
                                }
                                else
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = d.Id,
                                        Adi = Obnero.Ortak.OrtElz.BOSH
                                    };
                                }
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSorguOlushtur_KursWalyutaArama(verParams<AraPar_KursWalyuta>(parBu)).Select(bir => bir.Id).ToList();
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Kurs_Walyuta), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Hesap))
                        {
                            // Account search uses AraPar_Depder for both the default parameters
                            // and the result holder. The row adds the account code in Ek1.
                            tek.fn_ilk_ayar<Hesap>(enYazilar.common_bookSingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => { return new AraPar_Depder(); };
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Depder>();
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                if ((Obnero.Ortak.Uzantilar_String.isYokElemanBunda(girdi)))
                                {
                                    return new List<string>();
                                }
                                List<string> tmp = girdi.Distinct().ToList();
                                // This applies the same Adi-then-Id ordering over cached Hesap
                                // records as the other entity sorts.
                                return Obnero.Ortak.Uzantilar_String.bundaOlmayanlariEkle(Kesh.Core.ver_LST_yi<Hesap>().Where(bir => tmp.Contains(bir.Id)).OrderBy(bir => bir.Adi).ThenBy(bir => bir.Id).Select(bir => bir.Id).ToList(), tmp);
                            };
                            tek.fn_arama_adi_from_id = (idBu) => { return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Hesap>(idBu)); };
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<Hesap>(idBu)); };
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {
                                if (!(obj is Hesap h))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                // The name is looked up by Id through the permission-based helper,
                                // as for Depo. Ek1 carries KoduTxt.
                                string iSlujAdiHesabin = Kesh.Get._iSlujAdi_IzinBazli<Hesap>(h.Id);
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = h.Id,
                                    Adi = iSlujAdiHesabin,
                                    Ek1 = h.KoduTxt
                                };
                            };
                            // fnSrg_searchHesap receives the parameters converted to
                            // AraPar_Depder, and only ids are kept.
                            tek.fn_arama_idlerFromAraPar = (parBu) => { return Is3.AramaIslemleri.Aramalar.fnSrg_searchHesap(verParams<AraPar_Depder>(parBu)).Select(bir => bir.Id).ToList(); };
                            // Column 1 is headed with the code text so that it lines up with Ek1
                            // in the row built above.
                            tek.stnsInfo.fnSetSutun(1, enYazilar.common_label_codeOf, true, _enAlign._belirsiz);
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Hesap), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Isci || _gornusBir is neAraniyor.Musteri || _gornusBir is neAraniyor.Musteri_SadeceMusteri))
                        {
                            if ((_gornusBir is neAraniyor.Isci))
                            {
                                tek.fn_ilk_ayar<Kontragent>(enYazilar.common_employeeSingular).set_minHeight(320);
                            }
                            else
                            {
                                tek.fn_ilk_ayar<Kontragent>(enYazilar.common_customerSingular).set_minHeight(500);
                            }
                            tek.set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            // Both arms assign the same AraPar_KAgent factory, so the default
                            // parameters do not depend on which of the three kinds this is.
                            if ((_gornusBir is neAraniyor.Isci))
                            {
                                tek.fn_default_params_for_search = () => new AraPar_KAgent();
                            }
                            else
                            {
                                tek.fn_default_params_for_search = () => new AraPar_KAgent();
                            }
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_KAgent>();
                            // Kontragent ids are sorted by their position in Kesh's own list
                            // rather than by name. Null input is passed straight back as null and
                            // empty input gives a new empty list.
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                if ((girdi is null))
                                {
                                    return null; // dikkat => not error, load everything
                                }
                                if (!(girdi.Any()))
                                {
                                    return new List<string>();
                                }
                                List<string> tmp_lstElemanlar = girdi.Distinct().ToList();
                                // The cached list is sorted before the position index is built.
                                // Positions therefore reflect the order doSortListeyi gives, not
                                // whatever order the cache had before.
                                Kesh.Basga.doSortListeyi<Kontragent>();
                                // Maps each cached Id to its index in the sorted list.
                                // ToDictionary needs every cached Id to be unique.
                                var dic_ = Kesh.Core.ver_LST_yi<Kontragent>().Select((uno) => uno.Id).Select((value, index) => (value, index)).ToDictionary(pair => pair.value, pair => pair.index);
                                // Ids missing from the cache get -1, so they come first. OrderBy
                                // is stable, so ties keep their input order. Example: a cache
                                // order of [A, B, C] and input [C, X, A] give [X, A, C].
                                return tmp_lstElemanlar.OrderBy(uno => Obnero.Ortak.UzantilarOrtak.fnGetVal(dic_, uno, -1)).ToList();
                            };
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                // The id goes through _iSlujKAg after ToString, and SafeString
                                // guards the result.
                                return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujKAg(idBu.ToString()));
                            };
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<Kontragent>(idBu)); };
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {

                                // Fallback rows for wrong-typed input look the same as in the
                                // other branches. The prohibited check below comes next and
                                // returns before any real field is read.
                                if (!(obj is Kontragent selUn))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                // The barred check always uses neAraniyor.Musteri, whichever of
                                // the three kinds this description serves. A barred record still
                                // keeps its Id so it can be selected, but its name, code and
                                // special codes are replaced by the mask text, and its balance
                                // shows the unknown text.
                                if ((Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(selUn.Id, neAraniyor.Musteri)))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = selUn.Id,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI),
                                        Ek1 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI),
                                        Ek2 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI),
                                        Ek3 = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                // Ek2 concatenates the five special codes OzelKod1 to OzelKod5.
                                // Each is wrapped by inProbel and then inSqBrackets, and
                                // neighbouring codes are separated by three PROBEL repeats. Ek3
                                // starts as the unknown text and is replaced only if the balance
                                // block below runs.
                                Obnero.Ortak.Arama.AramaNetije_TekSatir Netije = new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = selUn.Id,
                                    Adi = Kesh.Get._iSlujAdi<Kontragent>(selUn),
                                    Ek1 = selUn.KoduTxt,
                                    Ek2 = Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(selUn.OzelKod1)) + Obnero.Ortak.OrtElz.PROBEL.fnRepeat(3) + Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(selUn.OzelKod2)) + Obnero.Ortak.OrtElz.PROBEL.fnRepeat(3) + Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(selUn.OzelKod3)) + Obnero.Ortak.OrtElz.PROBEL.fnRepeat(3) + Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(selUn.OzelKod4)) + Obnero.Ortak.OrtElz.PROBEL.fnRepeat(3) + Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(selUn.OzelKod5)),
                                    Ek3 = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                };
                                // If _isSlujOrNoId is true for this Id, the row keeps the Kesh
                                // name and skips the balance calculation entirely. Otherwise Adi
                                // becomes the record's own Adi.
                                if (!(Obnero.Ortak.OrtElz._isSlujOrNoId(selUn.Id)))
                                {
                                    Netije.Adi = Obnero.Ortak.Uzantilar_String.SafeString(selUn.Adi);
                                    // The balance is only calculated after a successful login, and
                                    // only when the permission's cached result list has elements.
                                    // In every other case Ek3 keeps the unknown text.
                                    if ((Obnero.Ortak.OrtElz.wasLoggedInSuccessfully))
                                    {
                                        Bulunanlar<AraPar_Depder> izinMust_Depder = Obnero.Ortak.OrtElz.terminalCur.izinler_Genel.izinMusdGozlenendeHaysyDepderlerUcinYagdayGorkezilsin;
                                        if (izinMust_Depder is not null && izinMust_Depder.CachedGenelSonucListesi.isVarElemanBunda())
                                        {
                                            Dictionary<string, decimal> dicGozlenen = new Dictionary<string, decimal>();
                                            foreach (string idHesap in izinMust_Depder.CachedGenelSonucListesi)
                                            {
                                                // An account contributes only if its id is a real
                                                // id, the terminal is not barred from it, and Kesh
                                                // still has it. Its balance for this customer is
                                                // read from dicDurumMustEnSon, and zero balances are
                                                // left out of the dictionary.
                                                if ((Obnero.Ortak.OrtElz.isNoId(idHesap) is false && Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak<Hesap>(idHesap) is false && Kesh.Get.IsYok<Hesap>(idHesap) is false))
                                                {
                                                    if ((Kesh.Ostatok.dicDurumMustEnSon is not null && Kesh.Ostatok.dicDurumMustEnSon.ContainsKey(selUn.Id)))
                                                    {
                                                        decimal netije_VerDurumu = Kesh.Ostatok.dicDurumMustEnSon[selUn.Id].fnVerDurumu(idHesap);
                                                        if ((netije_VerDurumu != decimal.Zero))
                                                        {
                                                            dicGozlenen.Add(idHesap, netije_VerDurumu);
                                                        }
                                                    }
                                                }
                                            }
                                            // If no account gave a non-zero balance, the column
                                            // shows a formatted zero rather than the unknown text.
                                            // This tells the user the balance was checked.
                                            if ((dicGozlenen.isVarElemanBunda()))
                                            {
                                                // fnJemleWalyutaGora combines the per-account
                                                // balances. When it returns exactly two entries, the
                                                // CouchNoId entry is removed and the remaining value
                                                // is formatted with its key as the currency. Any
                                                // other count shows the amount stored under the
                                                // CouchNoId key. Example: {CouchNoId: 40, K: 15}
                                                // shows 15 formatted for currency K.
                                                var dictJemlenen = Isl_Hesap.fnJemleWalyutaGora(dicGozlenen, true);
                                                if (dictJemlenen.Count is 2)
                                                {
                                                    dictJemlenen.Remove(Obnero.Ortak.OrtElz.CouchNoId);
                                                    Netije.Ek3 = YrdStrFormat.WalyutanyFormatla(dictJemlenen.First().Value, dictJemlenen.First().Key);
                                                }
                                                else
                                                {
                                                    Netije.Ek3 = YrdStrFormat.ParayiFormatla(dictJemlenen[Obnero.Ortak.OrtElz.CouchNoId]);
                                                }
                                            }
                                            else
                                            {
                                                Netije.Ek3 = YrdStrFormat.ParayiFormatla(0);
                                            }
                                        }
                                    }
                                }
                                return Netije;
                            };
                            // Unlike most branches, the result of fnSrg_searchMust is returned as
                            // is, with no Select(Id) projection. Whatever it returns must already
                            // be the id list this delegate is expected to give.
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSrg_searchMust(verParams<AraPar_KAgent>(parBu));
                            };
                            // Three extra columns are set: code (Ek1), the special codes (Ek2) and
                            // a centred balance column (Ek3). Their indexes must stay in step with
                            // the Ek fields filled in above.
                            tek.stnsInfo.fnSetSutun(1, enYazilar.common_label_codeOf, true, _enAlign._belirsiz).fnSetSutun(2, enYazilar.UI_Frm_Urun_OzelKodlar_Genel, true, _enAlign._belirsiz).fnSetSutun(3, enYazilar.common_balance_generally, true, _enAlign.center);
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Kontragent), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.IskontoGenel))
                        {
                            // Discount definitions show their Priority in Ek1. The column 1 header
                            // below is right-aligned with _enAlign.end.
                            tek.fn_ilk_ayar<UmumySkidka>(enYazilar.common_discount_discountDefinitionCardTitle).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_UmumySkidka();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_UmumySkidka>();
                            tek.fn_arama_adi_from_id = (idBu) => { return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<UmumySkidka>(idBu)); };
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<UmumySkidka>(idBu)); };
                            tek.stnsInfo.fnSetSutun(1, enYazilar.common_priority_generally, true, _enAlign.end);
                            tek.fnAramaNetije_fromObje = obj =>
                            {
                                // The fallback row also sets Ek1 to "0", so the priority column
                                // never shows an empty cell for an unreadable record.
                                if (!(obj is UmumySkidka is1))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown),
                                        Ek1 = 0.ToString()
                                    };
                                }
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = is1.Id,
                                    Adi = Kesh.Get._iSlujAdi<UmumySkidka>(is1),
                                    Ek1 = is1.Priority.ToString()
                                };
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSrg_searchIskoGenel(verParams<AraPar_UmumySkidka>(parBu)).Select(bir => bir.Id).ToList();
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(UmumySkidka), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.KimlikSablonUrun))
                        {
                            // Price-label templates have no sort delegate of their own. Their
                            // search applies a name filter after the query instead.
                            tek.fn_ilk_ayar<BarkodSablon>(enYazilar.common_priceLabel_generally).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_KimlikSablonUrun();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_KimlikSablonUrun>();
                            tek.fn_arama_adi_from_id = (idBu) => { return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<BarkodSablon>(idBu)); };
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<BarkodSablon>(idBu)); };
                            tek.fnAramaNetije_fromObje = obj =>
                            {
                                if (!(obj is BarkodSablon bz))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = bz.Id,
                                    Adi = Kesh.Get._iSlujAdi<BarkodSablon>(bz)
                                };
                            };
                            // The query comes from _fnSorguOlustur_KimlikSablonUrun. If the
                            // SafeString-ed Adi parameter is not BOSH, results are kept only where
                            // VarmiIcinde matches it against the record's Adi, and the final list
                            // is ordered by Adi.
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                AraPar_KimlikSablonUrun adipar = verParams<AraPar_KimlikSablonUrun>(parBu);
                                string adiPar = Obnero.Ortak.Uzantilar_String.SafeString(adipar.Adi);
                                var daStart = Is3.AramaIslemleri.Aramalar._fnSorguOlustur_KimlikSablonUrun(verParams<AraPar_KimlikSablonUrun>(parBu));
                                if (adiPar != Obnero.Ortak.OrtElz.BOSH)
                                {
                                    daStart = daStart.Where(bir => Obnero.Ortak.UzantilarOrtak.VarmiIcinde(bir.Adi, adiPar));
                                }
                                return daStart.OrderBy(bir => bir.Adi).Select(bir => bir.Id).ToList();
                            };
                        }
                        else if ((_gornusBir is neAraniyor.OlcuBirimi))
                        {
                            // Measurement units search the whole cached list rather than a
                            // dedicated query. The visibility filter comes first and the name
                            // filter after it.
                            tek.fn_ilk_ayar<Olcu_Birimi>(enYazilar.common_measureUnitSingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_OlcuBirimi();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_OlcuBirimi>();
                            tek.fn_arama_adi_from_id = (idBu) => { return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Olcu_Birimi>(idBu)); };
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<Olcu_Birimi>(idBu)); };
                            tek.fnAramaNetije_fromObje = obj =>
                            {
                                if (!(obj is Olcu_Birimi olcu))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = olcu.Id,
                                    Adi = Kesh.Get._iSlujAdi<Olcu_Birimi>(olcu)
                                };
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                AraPar_OlcuBirimi adipar = verParams<AraPar_OlcuBirimi>(parBu);
                                string adiPar = Obnero.Ortak.Uzantilar_String.SafeString(adipar.Adi);
                                // ApplyGorunmeDurumuFiltresi receives the full cached Olcu_Birimi
                                // list and gostYanl from the parameters. The name filter and the
                                // Adi ordering are then applied to what it returns.
                                var daStart = Is3.AramaIslemleri.Aramalar.ApplyGorunmeDurumuFiltresi(Kesh.Core.ver_LST_yi<Olcu_Birimi>(), adipar.gostYanl);
                                if (adiPar != Obnero.Ortak.OrtElz.BOSH)
                                {
                                    daStart = daStart.Where(bir => Obnero.Ortak.UzantilarOrtak.VarmiIcinde(bir.Adi, adiPar));
                                }
                                return daStart.OrderBy(bir => bir.Adi).Select(bir => bir.Id).ToList();
                            };
                            // Null is returned as null, following the same convention as the
                            // Kontragent sort. Otherwise this uses the Adi-then-Id ordering over
                            // cached units.
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                if ((girdi is null))
                                {
                                    return null; // dikkat => not error, load everything
                                }
                                if (!(girdi.Any()))
                                {
                                    return new List<string>();
                                }
                                List<string> tmp = girdi.Distinct().ToList();
                                return Obnero.Ortak.Uzantilar_String.bundaOlmayanlariEkle(Kesh.Core.ver_LST_yi<Olcu_Birimi>().Where(bir => tmp.Contains(bir.Id)).OrderBy(bir => bir.Adi).ThenBy(bir => bir.Id).Select(bir => bir.Id).ToList(), tmp);
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Olcu_Birimi), id);
                            };
                        }
                        else if (_gornusBir is neAraniyor.Printer)
                        {
                            // Printers only get the visibility filter. The Adi parameter is not
                            // applied, and results are ordered by sluj_Adi rather than Adi.
                            tek.fn_ilk_ayar<UmumyPrinter>(enYazilar.common_printerSingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_UmumyPrinter();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_UmumyPrinter>();
                            tek.fn_arama_adi_from_id = (idBu) => { return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<UmumyPrinter>(idBu)); };
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<UmumyPrinter>(idBu)); };
                            tek.fnAramaNetije_fromObje = obj =>
                            {
                                if (!(obj is UmumyPrinter uPrintr))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = uPrintr.Id,
                                    Adi = Kesh.Get._iSlujAdi<UmumyPrinter>(uPrintr)
                                };
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                AraPar_UmumyPrinter adipar = verParams<AraPar_UmumyPrinter>(parBu);
                                IEnumerable<UmumyPrinter> daStart;
                                daStart = Is3.AramaIslemleri.Aramalar.ApplyGorunmeDurumuFiltresi(Kesh.Core.ver_LST_yi<UmumyPrinter>(), adipar.gostYanl);
                                return daStart.OrderBy(bir => bir.sluj_Adi).Select(bir => bir.Id).ToList();
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(UmumyPrinter), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.PromoAksiya))
                        {
                            // Promo records show their Priority in Ek1, set up like the discount
                            // branch, including the "0" fallback.
                            tek.fn_ilk_ayar<PromoUrunun>(enYazilar.common_promoSingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_Promo();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Promo>();
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<PromoUrunun>(idBu));
                            };
                            tek.fnAramaNetije_fromId = (idBu) =>
                            {
                                return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<PromoUrunun>(idBu));
                            };
                            // Column 1 is set before fnAramaNetije_fromObje is assigned. This
                            // order has no effect, because the header is only read when the window
                            // draws.
                            tek.stnsInfo.fnSetSutun(1, enYazilar.common_priority_generally, true, _enAlign.end);
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {
                                if (!(obj is PromoUrunun promo))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown),
                                        Ek1 = 0.ToString()
                                    };
                                }
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = promo.Id,
                                    Adi = Kesh.Get._iSlujAdi<PromoUrunun>(promo),
                                    Ek1 = promo.Priority.ToString()
                                };
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar._fnSorguOlustur_PromoArama(verParams<AraPar_Promo>(parBu)).Select(bir => bir.Id).ToList();
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(PromoUrunun), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Terminal))
                        {
                            // User terminals set a 320 minimum height and default parameters with
                            // fAdminGorunsun true, so a new search starts with that flag already
                            // on.
                            tek.fn_ilk_ayar<Terminal>(enYazilar.common_userSingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll().set_minHeight(320);
                            tek.fn_default_params_for_search = () => new AraPar_Terminal()
                            {
                                fAdminGorunsun = true
                            };
                            tek.fn_ver_i_bulunanlar = () => { return new Bulunanlar<AraPar_Terminal>(); };
                            // This renames column 0 to the user title instead of keeping whatever
                            // header neAraniyorDesc gives it.
                            tek.stnsInfo.fnSetSutun(0, enYazilar.common_userSingular, true, _enAlign._belirsiz);
                            tek.fn_arama_adi_from_id = (idBu) => { return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Terminal>(idBu.ToString())); };
                            // This is the only fromId here that fetches the record with
                            // Kesh.Get.Kopyasi rather than Tek. The row reads trml.I_sluj_Adi
                            // directly instead of a Kesh name lookup.
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Kopyasi<Terminal>(idBu)); };
                            tek.fnAramaNetije_fromObje = obj =>
                            {
                                if (!(obj is Terminal trml))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = trml.Id,
                                    Adi = trml.I_sluj_Adi
                                };
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSrg_searchTerminal(verParams<AraPar_Terminal>(parBu)).Select(bir => bir.Id).ToList();
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Terminal), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Urun))
                        {
                            // Products get the tallest minimum height of the entity branches, 670.
                            // Their row has the most columns, five Ek fields after the name.
                            tek.fn_ilk_ayar<Urun>(enYazilar.common_skuProductSingular).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll().set_minHeight(670);
                            tek.fn_default_params_for_search = () => { return new AraPar_Urun(); };
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Urun>();
                            // When isYokElemanBunda reports no elements, null input returns null
                            // and any other input is copied with ToList. Otherwise the ids are
                            // sorted by cache position, as for Kontragent, after Distinct.
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                if ((Obnero.Ortak.Uzantilar_String.isYokElemanBunda(girdi)))
                                {
                                    if ((girdi is null))
                                    {
                                        return null;
                                    }                           // dikkat => special meaning
                                    return girdi.ToList();

                                }
                                List<string> tmp = girdi.Distinct().ToList();
                                Kesh.Basga.doSortListeyi<Urun>();
                                // Positions come from the cached Urun list after doSortListeyi.
                                // Ids that are not cached map to -1 and sort ahead of all cached
                                // ones, keeping their input order.
                                var dic_ = Kesh.Core.ver_LST_yi<Urun>().Select((uno) => uno.Id).Select((value, index) => (value, index)).ToDictionary(pair => pair.value, pair => pair.index);
                                return tmp.OrderBy(uno => Obnero.Ortak.UzantilarOrtak.fnGetVal(dic_, uno, -1)).ToList();
                            };
                            tek.fn_arama_adi_from_id = (idBu) => { return Obnero.Ortak.Uzantilar_String.SafeString(Kesh.Get._iSlujAdi<Urun>(idBu)); };
                            tek.fnAramaNetije_fromId = (idBu) => { return tek.fnAramaNetije_fromObje(Kesh.Get.Tek<Urun>(idBu)); };
                            tek.fnAramaNetije_fromObje = (obj) =>
                            {
                                if (!(obj is Urun u))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                // The row is built in full before the barred check. Ek2 joins the
                                // barcodes with SEMICOLON, Ek3 is the base sale price in its own
                                // currency, and Ek4 holds the five bracketed special codes. Ek5
                                // starts as the unknown text.
                                Obnero.Ortak.Arama.AramaNetije_TekSatir Netije = new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = u.Id,
                                    Adi = u.Adi,
                                    Ek1 = u.KoduTxt,
                                    Ek2 = Obnero.Ortak.Uzantilar_String.BirlestirToString(u.lst_Barkodlar, Obnero.Ortak.Uzantilar_String.SafeString(Obnero.Ortak.OrtElz.SEMICOLON)),
                                    Ek3 = YrdStrFormat.WalyutanyFormatla(u.temelSatisFiyati, u.idFiyatWalyutasy),
                                    Ek4 = Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(u.OzelKod1)) + Obnero.Ortak.OrtElz.PROBEL.fnRepeat(3) + Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(u.OzelKod2)) + Obnero.Ortak.OrtElz.PROBEL.fnRepeat(3) + Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(u.OzelKod3)) + Obnero.Ortak.OrtElz.PROBEL.fnRepeat(3) + Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(u.OzelKod4)) + Obnero.Ortak.OrtElz.PROBEL.fnRepeat(3) + Obnero.Ortak.OrtElz.inSqBrackets(Obnero.Ortak.OrtElz.inProbel(u.OzelKod5)),
                                    Ek5 = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                };
                                // A barred product keeps its Id but has name, code, barcodes,
                                // price and special codes replaced by the mask text. The stock and
                                // price-conversion blocks are skipped, so Ek5 stays unknown.
                                if ((Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(u.Id, neAraniyor.Urun)))
                                {
                                    Netije.Adi = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                    Netije.Ek1 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                    Netije.Ek2 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                    Netije.Ek3 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                    Netije.Ek4 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                }
                                else
                                {
                                    if ((Obnero.Ortak.OrtElz.wasLoggedInSuccessfully))
                                    {
                                        // Stock is summed only over warehouses in the permission's
                                        // cached result list. Each must have a real id, must not
                                        // be barred for this terminal, and must still be in Kesh.
                                        // A product missing from dicOstatokUrunEnSon adds nothing,
                                        // so the sum stays 0.
                                        Bulunanlar<AraPar_Ambar> izin_Ambar = Obnero.Ortak.OrtElz.terminalCur.izinler_Genel.izinHarytGozlenendeHaysyAmbarlarUcinOstatokGorkezilsin;
                                        if (izin_Ambar is not null && izin_Ambar.CachedGenelSonucListesi.isVarElemanBunda())
                                        {
                                            decimal sonSonuc = 0;
                                            foreach (string idAmbar in izin_Ambar.CachedGenelSonucListesi)
                                            {
                                                if ((Obnero.Ortak.OrtElz.isNoId(idAmbar) is false && Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak<Depo>(idAmbar) is false && Kesh.Get.IsYok<Depo>(idAmbar) is false))
                                                {
                                                    if ((Kesh.Ostatok.dicOstatokUrunEnSon is not null && Kesh.Ostatok.dicOstatokUrunEnSon.ContainsKey(u.Id)))
                                                    {
                                                        sonSonuc = sonSonuc + Kesh.Ostatok.dicOstatokUrunEnSon[u.Id].sluj_fnVerStokDurumunu(idAmbar);
                                                    }
                                                }
                                            }
                                            // The summed quantity is converted to the nearest
                                            // default unit of this product and formatted. Example:
                                            // warehouses holding 3 and 5 give 8 before the unit
                                            // conversion.
                                            Netije.Ek5 = Is3.EkObjeler._UrunSayisi.ver_bundan_enYakinDefOlcuyle(sonSonuc, u).fnFormatla_EskiUsulde();
                                        }
                                        // When the permission is on and the price currency is not
                                        // the base currency, the base-currency equivalent is added
                                        // after an equals sign. That amount is computed from
                                        // temelSatisFiyati, the sale price shown.
                                        if ((Obnero.Ortak.OrtElz.terminalCur.izinler_Genel.izinHarytGozlenendeGosmacaWalyutadakylarynEsasyWalyutadakyBahasyHemGorkezilsin && !Obnero.Ortak.OrtElz.isSlujId(u.idFiyatWalyutasy)))
                                        {
                                            decimal conversionRate = Kesh.walyuta_baska.verConversionRate(Obnero.Ortak.OrtElz.IdSluj.Walyuta, u.idFiyatWalyutasy);
                                            decimal ekFiyat = Obnero.Ortak.UzantilarOrtak.toDovuzAna(u.temelSatisFiyati, conversionRate);
                                            Netije.Ek3 = Netije.Ek3 + Obnero.Ortak.OrtElz.EQUAL + YrdStrFormat.ParayiFormatla(ekFiyat);
                                        }
                                    }
                                }
                                return Netije;
                            };
                            // As with customers, fnSrg_searchUrun's result is returned without
                            // projecting to ids.
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSrg_searchUrun(verParams<AraPar_Urun>(parBu));
                            };
                            // The five headers map one to one to Ek1 to Ek5 above: code, barcode,
                            // main sale price, special codes and stock. Price and stock are
                            // centred.
                            tek.stnsInfo.fnSetSutun(1, enYazilar.common_label_codeOf, true, _enAlign._belirsiz)
                                    .fnSetSutun(2, enYazilar.common_barcode_barcodeOfSelf, true, _enAlign._belirsiz)
                                    .fnSetSutun(3, enYazilar.price_skuCard_type_mainSalePrice, true, _enAlign.center)
                                    .fnSetSutun(4, enYazilar.UI_Frm_Urun_OzelKodlar_Genel, true, _enAlign._belirsiz)
                                    .fnSetSutun(5, enYazilar.common_qtyOfProductInStock_generally, true, _enAlign.center);
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(Urun), id);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Kasa))
                        {
                            // Cash transactions are flagged with set_isZarfParcasi. The row
                            // builder below therefore accepts either a cash record or an envelope
                            // holding one.
                            tek.fn_ilk_ayar<KassaHerekedi>(enYazilar.common_cashtxSingular_generally).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll().set_isZarfParcasi().set_minHeight(470);
                            tek.fn_default_params_for_search = () => { return new AraPar_Kasa(); };
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Kasa>();
                            // For a y_Zarf, the row uses the first record in lst_kasa. Any other
                            // input is cast directly to KassaHerekedi. sequenceForSqlite carries
                            // OtomatikId, while Id carries the record Id.
                            tek.fnAramaNetije_fromObje = (bundan) =>
                            {
                                KassaHerekedi selUno;
                                if ((bundan is y_Zarf zrf))
                                {
                                    selUno = zrf.lst_kasa.FirstOrDefault();
                                }
                                else
                                {
                                    selUno = (KassaHerekedi)bundan;
                                }
                                string iSlujAdiMust = Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(selUno.id_must1);
                                Obnero.Ortak.Arama.AramaNetije_TekSatir Netije = new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    sequenceForSqlite = selUno.OtomatikId,
                                    Id = selUno.Id,
                                    Adi = fnSlujVerFatKasaAdini(selUno),
                                    Ek1 = iSlujAdiMust,
                                    Ek2 = Obnero.Ortak.OrtElz.MINUS
                                };
                                // The amount in Ek2 replaces the MINUS placeholder only when the
                                // customer is not barred and the cash permission allows amounts in
                                // search. Otherwise the column shows MINUS.
                                if (Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(selUno.id_must1, neAraniyor.Musteri) is false && Obnero.Ortak.OrtElz.terminalCur.izinler_Kasa.izin_aramadaMiktarGorunsun)
                                {
                                    Netije.Ek2 = YrdStrFormat.ParayiFormatla(selUno.Miktari, selUno.id_defter1);
                                }
                                Netije.Ek3 = Kesh.From_To_Defter(selUno);
                                // The change details (date, terminal, and source database with
                                // device in brackets) fill Ek4 to Ek6 only when isYanlis differs
                                // from the Dogry status value. They stay empty for records with
                                // that status.
                                if ((selUno.isYanlis != YrdStrFormat.Degeri(enStatusFatKasa.Dogry)))
                                {
                                    Netije.Ek4 = selUno.uytgeme_tarih.FormatlaTarihi(true);
                                    Netije.Ek5 = Kesh.Get._iSlujAdi<Terminal>(selUno.uytgeme_terminal);
                                    Netije.Ek6 = Is3.Dil.klYazi.Anx_SPC(selUno.uytgeme_db_uniqueid.SafeString()) + Obnero.Ortak.OrtElz.inBrackets(selUno.uytgeme_device.SafeString());
                                }
                                Netije.Ek7 = selUno.Bellik.SafeString();
                                return Netije;
                            };
                            // Column 0's header is a delegate that joins the type and event-date
                            // texts with SLASH. Columns 1 to 7 line up with Ek1 to Ek7 of the cash
                            // row.
                            tek.stnsInfo.fnSetSutun(0, () => Is3.Dil.klYazi.ToYazi(enYazilar.common_type_generally) + Obnero.Ortak.OrtElz.SLASH + Is3.Dil.klYazi.ToYazi(enYazilar.date_dateOfEvent_generally), true, _enAlign._belirsiz)
                                .fnSetSutun(1, enYazilar.common_customerSingular, true, _enAlign._belirsiz)
                                .fnSetSutun(2, enYazilar.totalMoney_generallyTotalMoney, true, _enAlign.end).fnSetSutun(3, enYazilar.common_bookSingular, true, _enAlign.center).fnSetSutun(4, enYazilar.yalnysBellemek_senesi, true, _enAlign._belirsiz).fnSetSutun(5, enYazilar.yalnysBellan_terminal, true, _enAlign._belirsiz)
                                .fnSetSutun(6, enYazilar.yalnysBellemek_dbFrom, true, _enAlign._belirsiz)
                                .fnSetSutun(7, enYazilar.common_noteSingular_generally, true, _enAlign._belirsiz);
                            // The search runs on the object DerinKopyaJson returns, not on parBu
                            // itself. That is the object fnProcessIsMusteriIsExclusiveMode adjusts
                            // before it goes to fnSrg_search_tx_kasa.
                            tek.fn_arama_SearchQueryFromAraPar = (parBu) =>
                            {
                                AraPar_Kasa parKopya = Obnero.Ortak.HelperJson.DerinKopyaJson<AraPar_Kasa>(verParams<AraPar_Kasa>(parBu));
                                parKopya.fnProcessIsMusteriIsExclusiveMode();
                                return Is3.AramaIslemleri.Aramalar.fnSrg_search_tx_kasa(parKopya);
                            };
                            // The loading flag is raised before the record opens and cleared once
                            // JenerikTiklama completes.
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                modelBu.isLoadingNewItems = true;
                                await _HyperlinkTiklandi.JenerikTiklama(typeof(KassaHerekedi), id);
                                modelBu.isLoadingNewItems = false;
                            };
                        }
                        else if ((_gornusBir is neAraniyor.Fatura || _gornusBir is neAraniyor.Fatura_Topar))
                        {
                            // Plain and group invoices share one branch and one stored type. Their
                            // differences are the default isGrupFaturaAraniyor, the
                            // FriendlyTypeName override, the forced flag in the search, and the
                            // click behaviour.
                            tek.fn_ilk_ayar<Fatura>(enYazilar.common_invoiceSingular_generally).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll().set_isZarfParcasi().set_minHeight(500);
                            tek.fn_default_params_for_search = () =>
                            {
                                AraPar_Fatura pr = new AraPar_Fatura();
                                // Each description keeps its own _gornusBir value, so only the
                                // Fatura_Topar factory sets isGrupFaturaAraniyor on new
                                // parameters.
                                if ((_gornusBir is neAraniyor.Fatura_Topar))
                                {
                                    pr.isGrupFaturaAraniyor = true;
                                }
                                return pr;
                            };
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Fatura>();
                            tek.fnAramaNetije_fromObje = (bundan) =>
                            {
                                Fatura selUn;
                                // As with cash, an envelope yields its first invoice and anything
                                // else is cast to Fatura. Ek1 and Ek2 hold the permission-based
                                // names of both customers.
                                if ((bundan is y_Zarf zrf))
                                {
                                    selUn = zrf.lst_fatura.FirstOrDefault();
                                }
                                else
                                {
                                    selUn = (Fatura)bundan;
                                }
                                Obnero.Ortak.Arama.AramaNetije_TekSatir Netije = new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    sequenceForSqlite = selUn.OtomatikId,
                                    Id = selUn.Id,
                                    Adi = fnSlujVerFatKasaAdini(selUn),
                                    Ek1 = Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(selUn.id_must1),
                                    Ek2 = Kesh.Get._iSlujAdi_IzinBazli<Kontragent>(selUn.id_must2)
                                };
                                // The total in Ek3 is filled only when the first customer is not
                                // barred and the invoice permission allows totals in search.
                                // Otherwise Ek3 is left unset.
                                if ((Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(selUn.id_must1, neAraniyor.Musteri) is false && Obnero.Ortak.OrtElz.terminalCur.izinler_Fatura.izin_aramadaToplamParaGorunsun))
                                {
                                    Netije.Ek3 = YrdStrFormat.ParayiFormatla(selUn.ToplamPara, selUn.id_defter);
                                }
                                Netije.Ek4 = Kesh.From_To_Ambar(selUn);
                                if ((selUn.isYanlis != YrdStrFormat.Degeri(enStatusFatKasa.Dogry)))
                                {
                                    Netije.Ek5 = selUn.uytgeme_tarih.FormatlaTarihi(true);
                                    Netije.Ek6 = Kesh.Get._iSlujAdi<Terminal>(selUn.uytgeme_terminal);
                                    Netije.Ek7 = Is3.Dil.klYazi.Anx_SPC(selUn.uytgeme_db_uniqueid.SafeString()) + Obnero.Ortak.OrtElz.inBrackets(selUn.uytgeme_device.SafeString());
                                }
                                Netije.Ek8 = selUn.Bellik.SafeString();
                                // An invoice that is part of a group gets the group label, in
                                // square brackets, placed in front of its name.
                                if ((selUn.isGrupParcasi))
                                {
                                    Netije.Adi = Is3.Dil.klYazi.Anx_SPC(Obnero.Ortak.OrtElz.inSqBrackets(Is3.Dil.klYazi.ToYazi(enYazilar.common_group_generally).SafeString())) + Netije.Adi;
                                }
                                return Netije;
                            };
                            // The name for an id is the KoduTxt of the invoice that
                            // Id_Zarfdan_Faturayi finds for it. If nothing is found, the unknown
                            // text is returned.
                            tek.fn_arama_adi_from_id = (fromBuId) =>
                            {
                                Fatura selUno = YerliDb.GetBy.Id_Zarfdan_Faturayi(fromBuId).Result;
                                if (selUno is not null)
                                {
                                    return selUno.KoduTxt;
                                }
                                return Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                            };
                            // Invoice headers add the code text to column 0. Columns 1 to 8 mirror
                            // Ek1 to Ek8, with the warehouse column (Ek4) centred.
                            tek.stnsInfo.fnSetSutun(0, () => Is3.Dil.klYazi.ToYazi(enYazilar.common_type_generally) + Obnero.Ortak.OrtElz.SLASH + Is3.Dil.klYazi.ToYazi(enYazilar.date_dateOfEvent_generally) + Obnero.Ortak.OrtElz.SLASH + Is3.Dil.klYazi.ToYazi(enYazilar.common_label_codeOf), true, _enAlign._belirsiz)
                                .fnSetSutun(1, enYazilar.common_customerSingular, true, _enAlign._belirsiz)
                                .fnSetSutun(2, enYazilar.common_customerSecondSingular, true, _enAlign._belirsiz)
                                .fnSetSutun(3, enYazilar.totalMoney_generallyTotalMoney, true, _enAlign.end).fnSetSutun(4, enYazilar.common_warehouseSingular, true, _enAlign.center).fnSetSutun(5, enYazilar.yalnysBellemek_senesi, true, _enAlign._belirsiz).fnSetSutun(6, enYazilar.yalnysBellan_terminal, true, _enAlign._belirsiz)
                                .fnSetSutun(7, enYazilar.yalnysBellemek_dbFrom, true, _enAlign._belirsiz)
                                .fnSetSutun(8, enYazilar.common_noteSingular_generally, true, _enAlign._belirsiz);
                            if ((_gornusBir is neAraniyor.Fatura))
                            {
                                tek.fn_arama_SearchQueryFromAraPar = (parBu) =>
                                {
                                    // The copy's isGrupFaturaAraniyor is forced to false here, and
                                    // to true in the Fatura_Topar version. Whatever the caller's
                                    // parameters hold, each kind only searches its own invoices.
                                    AraPar_Fatura parKopya = Obnero.Ortak.HelperJson.DerinKopyaJson<AraPar_Fatura>(verParams<AraPar_Fatura>(parBu));
                                    parKopya.isGrupFaturaAraniyor = false;
                                    parKopya.fnProcessIsMusteriIsExclusiveMode();
                                    return Is3.AramaIslemleri.Aramalar.fnSrg_search_tx_fatura(parKopya);
                                };
                            }
                            else if ((_gornusBir is neAraniyor.Fatura_Topar))
                            {
                                tek.FriendlyTypeName = () => Is3.Dil.klYazi.ToYazi(enYazilar.common_groupInvoice_generally);
                                tek.fn_arama_SearchQueryFromAraPar = (parBu) =>
                                {
                                    AraPar_Fatura parKopya = Obnero.Ortak.HelperJson.DerinKopyaJson<AraPar_Fatura>(verParams<AraPar_Fatura>(parBu));
                                    parKopya.isGrupFaturaAraniyor = true;
                                    parKopya.fnProcessIsMusteriIsExclusiveMode();
                                    return Is3.AramaIslemleri.Aramalar.fnSrg_search_tx_fatura(parKopya);
                                };
                            }
                            if ((_gornusBir is neAraniyor.Fatura))
                            {
                                tek.fn_wndAramaClick = async (id, modelBu) =>
                                {
                                    modelBu.isLoadingNewItems = true;
                                    await _HyperlinkTiklandi.JenerikTiklama(typeof(Fatura), id);
                                    modelBu.isLoadingNewItems = false;
                                };
                            }
                            else if ((_gornusBir is neAraniyor.Fatura_Topar))
                            {
                                tek.fn_wndAramaClick = async (id, modelBu) =>
                                {
                                    modelBu.isLoadingNewItems = true;
                                    // A group invoice click loads the envelope that holds the
                                    // clicked invoice id. If one is found it is opened as a y_Zarf
                                    // object; if not, nothing opens, but the loading flag is still
                                    // cleared.
                                    y_Zarf zrf = await YerliDb.GetBy.FaturaId_Zarfi(id.ToString());
                                    if ((zrf is not null))
                                    {
                                        await _HyperlinkTiklandi.JenerikObjeTiklama(typeof(y_Zarf), zrf);
                                    }
                                    modelBu.isLoadingNewItems = false;
                                };
                            }
                        }
                        else if ((_gornusBir is neAraniyor.Fatura_BekleyenFatura || _gornusBir is neAraniyor.Fatura_Garalama || _gornusBir is neAraniyor.Kasa_BekleyenKasa || _gornusBir is neAraniyor.Kasa_Garalama))
                        {
                            // is_fatura separates the two invoice-side kinds from the two
                            // cash-side kinds. It chooses both the header layout and which Ek
                            // field holds the warehouse in the row builder.
                            bool is_fatura = false;
                            if ((_gornusBir is neAraniyor.Fatura_BekleyenFatura || _gornusBir is neAraniyor.Fatura_Garalama))
                            {
                                is_fatura = true;
                            }
                            // All four kinds store YerliDb.KayitliGaralama and start with the
                            // unknown text as title. Each then receives its own FriendlyTypeName.
                            tek.fn_ilk_ayar<YerliDb.KayitliGaralama>(() => Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll().set_minHeight(500);
                            if ((_gornusBir is neAraniyor.Fatura_Garalama))
                            {
                                tek.FriendlyTypeName = () => Is3.Dil.klYazi.ToYazi(enYazilar.common_draft_invoice_generally);
                            }
                            else if ((_gornusBir is neAraniyor.Fatura_BekleyenFatura))
                            {
                                tek.FriendlyTypeName = () => Is3.Dil.klYazi.ToYazi(enYazilar.common_tuckedaway_invoice_generally);
                            }
                            else if ((_gornusBir is neAraniyor.Kasa_Garalama))
                            {
                                tek.FriendlyTypeName = () => Is3.Dil.klYazi.ToYazi(enYazilar.common_draft_cashtx_generally);
                            }
                            else if ((_gornusBir is neAraniyor.Kasa_BekleyenKasa))
                            {
                                tek.FriendlyTypeName = () => Is3.Dil.klYazi.ToYazi(enYazilar.common_tuckedaway_cashtx_generally);
                            }
                            // All four kinds share fnSrg_searchGaralama. What separates them is
                            // the enTipGaralamanyn value placed in their default parameters
                            // further down.
                            tek.fn_arama_SearchQueryFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSrg_searchGaralama(verParams<AraPar_GaralamaFaktura>(parBu));
                            };
                            // The invoice layout has a warehouse column at 6, so note, receiver
                            // and GPS move to 7 to 9. The cash layout stops at 8. Header indexes
                            // must match the Ek fields set in the row builder.
                            if ((is_fatura))
                            {
                                tek.stnsInfo.fnSetSutun(1, enYazilar.common_type_generally, true, _enAlign._belirsiz)
                                    .fnSetSutun(2, enYazilar.totalMoney_generallyTotalMoney, true, _enAlign._belirsiz)
                                    .fnSetSutun(3, enYazilar.common_bookSingular, true, _enAlign._belirsiz)
                                    .fnSetSutun(4, enYazilar.common_wasSentByUser, true, _enAlign._belirsiz)
                                    .fnSetSutun(5, enYazilar.date_dateOfEvent_generally, true, _enAlign._belirsiz)
                                    .fnSetSutun(6, enYazilar.common_warehouseSingular, true, _enAlign._belirsiz)
                                    .fnSetSutun(7, enYazilar.common_noteSingular_generally, true, _enAlign._belirsiz)
                                    .fnSetSutun(8, enYazilar.common_wasSentToWhomUser, true, _enAlign._belirsiz)
                                    .fnSetSutun(9, enYazilar.gps_coordinateSingular, true, _enAlign._belirsiz);
                            }
                            else
                            {
                                tek.stnsInfo.fnSetSutun(1, enYazilar.common_type_generally, true, _enAlign._belirsiz)
                                    .fnSetSutun(2, enYazilar.totalMoney_generallyTotalMoney, true, _enAlign._belirsiz)
                                    .fnSetSutun(3, enYazilar.common_bookSingular, true, _enAlign._belirsiz)
                                    .fnSetSutun(4, enYazilar.common_wasSentByUser, true, _enAlign._belirsiz)
                                    .fnSetSutun(5, enYazilar.date_dateOfEvent_generally, true, _enAlign._belirsiz)
                                    .fnSetSutun(6, enYazilar.common_noteSingular_generally, true, _enAlign._belirsiz)
                                    .fnSetSutun(7, enYazilar.common_wasSentToWhomUser, true, _enAlign._belirsiz)
                                    .fnSetSutun(8, enYazilar.gps_coordinateSingular, true, _enAlign._belirsiz);
                            }
                            // The name of a draft or tucked-away record is its formatted Tarihi,
                            // read through verFromId for the type that matches this kind. If
                            // nothing is found, the name stays the unknown text.
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                string netTekAdi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                                if ((_gornusBir is neAraniyor.Fatura_Garalama || _gornusBir is neAraniyor.Fatura_BekleyenFatura))
                                {
                                    Obnero.Ortak.OrtElz.DoIfNotNull(Isl_Garalama.verFromId<Fatura>(idBu, true).Result, (fat) =>
                                    { netTekAdi = fat.Tarihi.FormatlaTarihi(true); });
                                }
                                else if ((_gornusBir is neAraniyor.Kasa_Garalama || _gornusBir is neAraniyor.Kasa_BekleyenKasa))
                                {
                                    Obnero.Ortak.OrtElz.DoIfNotNull(Isl_Garalama.verFromId<KassaHerekedi>(idBu, true).Result, (kasa) =>
                                    { netTekAdi = kasa.Tarihi.FormatlaTarihi(true); });
                                }
                                return netTekAdi;
                            };
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_GaralamaFaktura>();
                            if ((_gornusBir is neAraniyor.Fatura_Garalama))
                            {
                                tek.fn_default_params_for_search = () =>
                                {
                                    return new AraPar_GaralamaFaktura(enTipGaralamanyn.Faktura_Garalama);
                                };
                            }
                            else if ((_gornusBir is neAraniyor.Fatura_BekleyenFatura))
                            {
                                tek.fn_default_params_for_search = () =>
                                {
                                    return new AraPar_GaralamaFaktura(enTipGaralamanyn.Faktura_Bekleyen);
                                };
                            }
                            else if ((_gornusBir is neAraniyor.Kasa_Garalama))
                            {
                                tek.fn_default_params_for_search = () =>
                                {
                                    return new AraPar_GaralamaFaktura(enTipGaralamanyn.Kassa_Garalama);
                                };
                            }
                            else if ((_gornusBir is neAraniyor.Kasa_BekleyenKasa))
                            {
                                tek.fn_default_params_for_search = () =>
                                {
                                    return new AraPar_GaralamaFaktura(enTipGaralamanyn.Kassa_Bekleyen);
                                };
                            }
                            // sequenceForSqlite takes the local row Id and Id takes IdInCouchdb,
                            // so the id a click receives is the CouchDB one. Adi is the name of
                            // the first customer.
                            tek.fnAramaNetije_fromObje = (bundan) =>
                            {
                                YerliDb.KayitliGaralama register = (YerliDb.KayitliGaralama)bundan;
                                Obnero.Ortak.Arama.AramaNetije_TekSatir Netije = new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    sequenceForSqlite = register.Id,
                                    Id = register.IdInCouchdb,
                                    Adi = Kesh.Get._iSlujKAg(register.id_must_1)
                                };
                                Netije.Ek1 = register.sluj_fat_kasa_tipi;
                                // A missing toplamPara shows the unknown text. A barred customer
                                // then overrides both the name and this amount, with the mask text
                                // and MINUS.
                                if ((register.toplamPara.HasValue))
                                {
                                    Netije.Ek2 = YrdStrFormat.ParayiFormatla(register.toplamPara.Value, register.IdHesabin);
                                }
                                else
                                {
                                    Netije.Ek2 = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                                }
                                if ((Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(register.id_must_1, neAraniyor.Musteri)))
                                {// silences
                                    Netije.Adi = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                    Netije.Ek2 = Obnero.Ortak.OrtElz.MINUS;
                                }
                                // Ek3 holds the account name and Ek4 the originating terminal. Ek5
                                // is the date, and only when tarihi has a value.
                                Netije.Ek3 = Kesh.Get._iSlujAdi<Hesap>(register.IdHesabin);
                                if ((Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(register.IdHesabin, neAraniyor.Hesap)))
                                {// silences
                                    Netije.Ek3 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                }
                                Netije.Ek4 = Kesh.Get._iSlujAdi<Terminal>(register.originatingTerminal);
                                if ((register.tarihi.HasValue))
                                {
                                    Netije.Ek5 = register.tarihi.Value.FormatlaTarihi(true);
                                }
                                // Invoice rows add the warehouse name in Ek6 and shift note,
                                // receiver and GPS to Ek7 to Ek9. Cash rows put them in Ek6 to
                                // Ek8.
                                if ((is_fatura))
                                {
                                    Netije.Ek6 = Kesh.Get._name<Depo>(register.id_depo.SafeString());
                                    Netije.Ek7 = register.bellik.SafeString();
                                    Netije.Ek8 = Kesh.Get._iSlujAdi<Terminal>(register.destTerminal);
                                    Netije.Ek9 = Is3.Dil.klYazi.ToYazi(enYazilar.exists_sth_no);
                                    // GPS shows "yes" only when hasGpsLocation is true. Null and
                                    // false both leave the "no" text.
                                    if ((register.hasGpsLocation.HasValue))
                                    {
                                        if ((register.hasGpsLocation.Value))
                                        {
                                            Netije.Ek9 = Is3.Dil.klYazi.ToYazi(enYazilar.exists_sth_yes);
                                        }
                                    }
                                }
                                else
                                {
                                    Netije.Ek6 = register.bellik.SafeString();
                                    Netije.Ek7 = Kesh.Get._iSlujAdi<Terminal>(register.destTerminal);
                                    Netije.Ek8 = Is3.Dil.klYazi.ToYazi(enYazilar.exists_sth_no);
                                    if ((register.hasGpsLocation.HasValue))
                                    {
                                        if ((register.hasGpsLocation.Value))
                                        {
                                            Netije.Ek8 = Is3.Dil.klYazi.ToYazi(enYazilar.exists_sth_yes);
                                        }
                                    }
                                }
                                return Netije;
                            };
                            tek.fn_wndAramaClick = async (id, modelBu) =>
                            {
                                List<Obnero.Helper_AnaMenu.ItemTek> menu = new List<Obnero.Helper_AnaMenu.ItemTek>();
                                // The selected row is read once when the click happens. The
                                // deactivate entry is offered only when that row's Id equals the
                                // clicked id.
                                var selRow = modelBu.doVer_selectedItem?.Invoke();
                                menu.Add(new Obnero.Helper_AnaMenu.ItemTek()
                                {
                                    hat = Is3.Dil.klYazi.ToYazi(enYazilar.action_do_preview),
                                    OnClick = async (thisItem) =>
                                    {
                                        modelBu.isLoadingNewItems = true;
                                        await _HyperlinkTiklandi.JenerikTiklama(typeof(YerliDb.KayitliGaralama), id);
                                        modelBu.isLoadingNewItems = false;
                                    }
                                });
                                // Example: clicking a row that is also the selected one gives two
                                // entries, so a context menu pops up. Clicking any other row gives
                                // only the preview entry, which runs at once without a menu.
                                if ((selRow is not null && selRow.Id == id))
                                {
                                    menu.Add(new Obnero.Helper_AnaMenu.ItemTek()
                                    {
                                        hat = Is3.Dil.klYazi.ToYazi(enYazilar.search_wnd_commandOther_qst_deactivateSelectedDraftOrTuckedAwayTransaction) + Obnero.Ortak.OrtElz.NEWLINE + selRow.Adi,
                                        OnClick = async (thisItem) =>
                                        {
                                            modelBu.isLoadingNewItems = true;
                                            // A null result from Id_Garalamany counts as failure.
                                            // The loading flag is cleared before the error is
                                            // shown, and the row is left untouched.
                                            if ((await YerliDb.GetBy.Id_Garalamany(selRow.Id, false)) is null)
                                            {
                                                modelBu.isLoadingNewItems = false;
                                                await Obnero.Ortak._IslemSonucu.fnCiktiHata(enYazilar.search_wnd_commandOther_couldnotDeactivateSelectedDraftOrTuckedAwayTransaction).isHaltProcessingNeeded(true);
                                            }
                                            else
                                            {
                                                // satirdaki durumu guncelleme yuzunden kapali sistem gibi duygu uyandirmaz
                                                string deleted = Is3.Dil.klYazi.inCurlyBrackets(enYazilar.objectStatus_type_prefixFor_deleted);
                                                // Every visible field of the row gets the
                                                // deleted-prefix text in curly brackets, so the row
                                                // shows its new state before fnAramayiYenile
                                                // refreshes the list.
                                                selRow.Adi = deleted;
                                                selRow.Ek1 = deleted;
                                                selRow.Ek2 = deleted;
                                                selRow.Ek3 = deleted;
                                                selRow.Ek4 = deleted;
                                                selRow.Ek5 = deleted;
                                                selRow.Ek6 = deleted;
                                                selRow.Ek7 = deleted;
                                                selRow.Ek8 = deleted;
                                                selRow.Ek9 = deleted;
                                                modelBu.fnAramayiYenile?.Invoke();
                                                modelBu.isLoadingNewItems = false;
                                                await Obnero.Ortak.OrtElz.OnZalsafenPlatform.MsgBox_Basit(Is3.Dil.klYazi.ToYazi(enYazilar.generic_deactivatedSuccessfully));
                                            }
                                        }
                                    });
                                }
                                if ((menu.Count > 1))
                                {
                                    await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(menu);
                                }
                                else
                                {
                                    menu[0].OnClick?.Invoke(menu[0]); // ilkini sec
                                }
                            };
                        }
                        else if ((_gornusBir is neAraniyor.localsluj_fat_ugradylan || _gornusBir is neAraniyor.localsluj_fat_ugradylmadyk || _gornusBir is neAraniyor.localsluj_fat_yatdaky || _gornusBir is neAraniyor.localsluj_kasa_ugradylan || _gornusBir is neAraniyor.localsluj_kasa_ugradylmadyk || _gornusBir is neAraniyor.localsluj_kasa_yatdaky))
                        {
                            // The six local offline kinds share one stored type and one search.
                            // Their default parameters differ only by isFaturaAraniyor and by the
                            // enLocalFatKasaTipi value.
                            tek.fn_ilk_ayar<YerliDb.sluj_LocalTempFatura>(enYazilar.common_localTransactionsInOfflineMode).set_hasAktifStatus().set_hasSearchParams().set_canMarkAll();
                            // IsLongIdType is set because these records carry numeric ids, which
                            // the row builder turns into strings for Id.
                            tek.IsLongIdType = true;
                            tek.fn_arama_SearchQueryFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSrg_search_localFatKasaDraft(verParams<AraPar_LocalSlujFatKasa>(parBu));
                            };
                            if ((_gornusBir is neAraniyor.localsluj_fat_ugradylan))
                            {
                                tek.FriendlyTypeName = () => Is3.Dil.klYazi.ToYazi(enYazilar.slujLocalGaralama_fatlarUgradylan);
                                tek.fn_default_params_for_search = () => { return new AraPar_LocalSlujFatKasa()
                                {
                                    isFaturaAraniyor = true,
                                    tipLocalSlujFatKasa = YrdStrFormat.Degeri(enLocalFatKasaTipi.ugradylan)
                                }; };
                            }
                            else if ((_gornusBir is neAraniyor.localsluj_fat_ugradylmadyk))
                            {
                                tek.FriendlyTypeName = () => Is3.Dil.klYazi.ToYazi(enYazilar.slujLocalGaralama_fatlarUgradylmadyk);
                                tek.fn_default_params_for_search = () => { return new AraPar_LocalSlujFatKasa()
                                {
                                    isFaturaAraniyor = true,
                                    tipLocalSlujFatKasa = YrdStrFormat.Degeri(enLocalFatKasaTipi.ugradylmadyk)
                                }; };
                            }
                            else if ((_gornusBir is neAraniyor.localsluj_fat_yatdaky))
                            {
                                tek.FriendlyTypeName = () => Is3.Dil.klYazi.ToYazi(enYazilar.slujLocalGaralama_fatlarYatdaky);
                                tek.fn_default_params_for_search = () => { return new AraPar_LocalSlujFatKasa()
                                {
                                    isFaturaAraniyor = true,
                                    tipLocalSlujFatKasa = YrdStrFormat.Degeri(enLocalFatKasaTipi.yatdaky)
                                }; };
                            }
                            else if ((_gornusBir is neAraniyor.localsluj_kasa_ugradylan))
                            {
                                // The three cash kinds set no FriendlyTypeName, so they keep what
                                // fn_ilk_ayar gave them.
                                tek.fn_default_params_for_search = () => { return new AraPar_LocalSlujFatKasa()
                                {
                                    isFaturaAraniyor = false,
                                    tipLocalSlujFatKasa = YrdStrFormat.Degeri(enLocalFatKasaTipi.ugradylan)
                                }; };
                            }
                            else if ((_gornusBir is neAraniyor.localsluj_kasa_ugradylmadyk))
                            {
                                tek.fn_default_params_for_search = () => { return new AraPar_LocalSlujFatKasa()
                                {
                                    isFaturaAraniyor = false,
                                    tipLocalSlujFatKasa = YrdStrFormat.Degeri(enLocalFatKasaTipi.ugradylmadyk)
                                }; };
                            }
                            else if ((_gornusBir is neAraniyor.localsluj_kasa_yatdaky))
                            {
                                tek.fn_default_params_for_search = () => { return new AraPar_LocalSlujFatKasa()
                                {
                                    isFaturaAraniyor = false,
                                    tipLocalSlujFatKasa = YrdStrFormat.Degeri(enLocalFatKasaTipi.yatdaky)
                                }; };
                            }
                            // The input is cast directly to sluj_LocalTempFatura. Id is the
                            // numeric Id as a string, and the same number goes into
                            // sequenceForSqlite.
                            tek.fnAramaNetije_fromObje = (bundan) =>
                            {
                                YerliDb.sluj_LocalTempFatura bu = (YerliDb.sluj_LocalTempFatura)bundan;
                                Obnero.Ortak.Arama.AramaNetije_TekSatir Netije = new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = bu.Id.ToString(),
                                    sequenceForSqlite = bu.Id
                                };
                                Netije.Adi = bu.Tarih_FatKasa.FormatlaTarihi_OkunakliGun();
                                Netije.Ek1 = Kesh.Get._iSlujKAg(bu.must_1);
                                // TipFatKasa is read as enFatTipi for invoice drafts and as
                                // enKasIslTipi otherwise, so the same field is named through a
                                // different type table in each case.
                                if ((bu.isFaturaCernovigi))
                                {
                                    Netije.Ek2 = Is3.Dil.klYazi.FatTipi((Is3.Tipler.enFatTipi)bu.TipFatKasa, false);
                                }
                                else
                                {
                                    Netije.Ek2 = Is3.Dil.klYazi.KasaIslTipi((Is3.Tipler.enKasIslTipi)bu.TipFatKasa);
                                }
                                Netije.Ek3 = YrdStrFormat.ParayiFormatla(bu.ToplamPara, bu.defter_1);
                                // A barred customer hides the customer name and replaces the
                                // amount with MINUS. A barred account hides only the account name
                                // in Ek4.
                                if ((Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(bu.must_1, neAraniyor.Musteri)))
                                {// silences
                                    Netije.Ek1 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                    Netije.Ek3 = Obnero.Ortak.OrtElz.MINUS;
                                }
                                Netije.Ek4 = Kesh.Get._iSlujAdi<Hesap>(bu.defter_1);
                                if ((Obnero.Ortak.OrtElz.terminalCur.sluj_isYasak(bu.defter_1, neAraniyor.Hesap)))
                                {// silences
                                    Netije.Ek4 = Is3.Dil.klYazi.ToYazi(enYazilar.common_nameOfProhibitedObjectMaskHideInUI);
                                }
                                return Netije;
                            };
                        }
                        else if ((_gornusBir is neAraniyor.waka))
                        {
                            // Event records have no set_hasAktifStatus. Rows are built in batches
                            // by fnAramaNetije_fromListe, and fromObje reuses that batch path.
                            tek.fn_ilk_ayar<YerliDb.KayitliWaka>(enYazilar.common_eventSingular).set_hasSearchParams().set_canMarkAll().set_minHeight(670);
                            tek.fn_default_params_for_search = () => new AraPar_Waka();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Waka>();
                            tek.fn_arama_SearchQueryFromAraPar = (parBu) =>
                            {
                                return Is3.AramaIslemleri.Aramalar.fnSrg_searchEventWaka(verParams<AraPar_Waka>(parBu));
                            };
                            // Converts a whole page of KayitliWaka records at once. It loads the
                            // matching CouchdbObjeKayitli rows in one database job and then builds
                            // one row per event in input order. The input must be a
                            // List<KayitliWaka> for the cast to give a list.
                            tek.fnAramaNetije_fromListe = (gelenListe) =>
                            {
                                List<Obnero.Ortak.Arama.AramaNetije_TekSatir> Netije = new List<Obnero.Ortak.Arama.AramaNetije_TekSatir>();
                                List<YerliDb.KayitliWaka> casted = gelenListe as List<YerliDb.KayitliWaka>;
                                Dictionary<string, YerliDb.CouchdbObjeKayitli> _dicKayitliObjeler = new Dictionary<string, YerliDb.CouchdbObjeKayitli>();
                                List<string> _idler = casted.Select(bir => bir.IdInCouchDb).ToList();
                                YerliDb.DoDatabaseJob((dcon) =>
                                {
                                    // The ids are queried in chunks of 300, each chunk one
                                    // Where/Contains query. sqlite-net sends each id as a separate
                                    // parameter, and SQLite limits how many parameters one
                                    // statement may have.
                                    List<string>[] _parcalar = _idler.DoPartition(300);
                                    for (int Si = 0; Si < _parcalar.Length; Si++)
                                    {
                                        var tekParca = _parcalar[Si];
                                        foreach (var satr in dcon.Table<YerliDb.CouchdbObjeKayitli>().Where(bir => tekParca.Contains(bir.IdInCouchDb)).ToList())
                                        {
                                            // Dictionary.Add throws on a repeated key, so each
                                            // IdInCouchDb must occur in only one stored row.
                                            _dicKayitliObjeler.Add(satr.IdInCouchDb, satr);
                                        }
                                    }
                                });
                                Obnero.Ortak.OrtElz.IfNull_New(ref _dicKayitliObjeler);
                                foreach (var item in casted)
                                {
                                    // Standalone layout: Ek1 is the local row number, Ek3 the
                                    // object summary, Ek4 the note, Ek5 and Ek6 the source
                                    // database and device, Ek7 the terminal, and Ek8 the change
                                    // date. Tag keeps the original record for later use.
                                    Obnero.Ortak.Arama.AramaNetije_TekSatir Item = new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        sequenceForSqlite = item.Id,
                                        Id = item.IdInCouchDb,
                                        Adi = fnFriendlyWakaOlayTipi(item.olay_tipi),
                                        Ek1 = item.Id.SafeString(),
                                        Ek3 = item.ozet_objenin.SafeString(),
                                        Ek4 = item.bellik.SafeString(),
                                        Ek5 = item.uytgeme_db_uniqueid.SafeString(),
                                        Ek6 = item.uytgeme_device.SafeString(),
                                        Ek7 = Kesh.Get._iSlujAdi<Terminal>(item.uytgeme_terminal),
                                        Ek8 = item.uytgeme_tarih.FormatlaTarihi(true),
                                        Tag = item
                                    };
                                    // In client-server mode the source-database column is dropped,
                                    // and device, terminal and date move left into Ek5 to Ek7,
                                    // with Ek8 emptied. This mirrors the header layout chosen in
                                    // the non-standalone branch below.
                                    if (Obnero.Ortak.OrtElz.isClientServerVersion)
                                    {
                                        Item.Ek5 = item.uytgeme_device.SafeString();
                                        Item.Ek6 = Kesh.Get._iSlujAdi<Terminal>(item.uytgeme_terminal);
                                        Item.Ek7 = item.uytgeme_tarih.FormatlaTarihi(true);
                                        Item.Ek8 = Obnero.Ortak.OrtElz.BOSH;
                                    }
                                    Netije.Add(Item);
                                    // A missing stored object leaves slujParsedWaka null. So does
                                    // a failed from_CouchdbObjeKayitli parse, which the summary
                                    // step below checks before use.
                                    YerliDb.CouchdbObjeKayitli objeCh = Obnero.Ortak.UzantilarOrtak.fnGetVal(_dicKayitliObjeler, item.IdInCouchDb, null);
                                    if ((objeCh is not null))
                                    {
                                        _YekeChangeFeed cplIc = _YekeChangeFeed.from_CouchdbObjeKayitli(objeCh, true);
                                        if ((cplIc.isSuccess.IsSuccess))
                                        {
                                            Item.slujParsedWaka = cplIc.slujReel_WakaParsed;
                                        }
                                    }
                                    // For report events, wakaIdObjenin is treated as the name of
                                    // an enAppPart member. When Enum.IsDefined confirms the name,
                                    // Ek3 becomes that part's Title.
                                    if ((item.olay_tipi == YrdStrFormat.Degeri(enWakaTipi.raporHesaplandi)))
                                    {
                                        if ((Enum.IsDefined(typeof(Obnero.Ortak.enAppPart), item.wakaIdObjenin)))
                                        {
                                            Obnero.Ortak.enAppPart paskonRapor = (Obnero.Ortak.enAppPart)Enum.Parse(typeof(Obnero.Ortak.enAppPart), item.wakaIdObjenin);
                                            Item.Ek3 = descParcaProgramin.verDesc(paskonRapor).Title;
                                        }
                                    }
                                    // When aramasi_neyin is a defined neAraniyor other than
                                    // Belirsiz, Ek2 gets that kind's friendly name. Ek3 is then
                                    // replaced by the parsed event summary if one exists. This
                                    // runs after the report-title step, so the summary wins.
                                    if ((Enum.IsDefined(typeof(neAraniyor), item.aramasi_neyin)))
                                    {
                                        neAraniyor wkNe = (neAraniyor)item.aramasi_neyin;
                                        if ((wkNe is not neAraniyor.Belirsiz))
                                        {
                                            Item.Ek2 = BazDbInfo.verDescNeAraniyor(wkNe).FriendlyTypeName();
                                            if ((Item.slujParsedWaka is not null))
                                            {
                                                Item.Ek3 = Isl_Waka.fnOzetWakanyn(Item.slujParsedWaka);
                                            }
                                        }
                                    }
                                }
                                return Netije;
                            };
                            tek.fnAramaNetije_fromObje = (bundan) =>
                            {
                                // A single object is wrapped in a one-element list and passed
                                // through the batch builder, whose first row is returned.
                                return tek.fnAramaNetije_fromListe(Obnero.Ortak.Uzantilar_String.fnTekObjeListeHalinde(bundan)).First();
                            };
                            tek.fn_arama_adi_from_id = (fromBuId) =>
                            {
                                return Is3.Dil.klYazi.ToYazi(enYazilar.common_eventSingular);
                            };
                            tek.stnsInfo.fnSetSutun(0, enYazilar.waka_haysyWaka, true, _enAlign._belirsiz);
                            tek.stnsInfo.fnSetSutun(1, enYazilar.common_rowNumber_generally, true, _enAlign._belirsiz);
                            tek.stnsInfo.fnSetSutun(2, enYazilar.waka_namaninWakasy, true, _enAlign._belirsiz);
                            tek.stnsInfo.fnSetSutun(3, enYazilar.common_label_name, true, _enAlign._belirsiz);
                            tek.stnsInfo.fnSetSutun(4, enYazilar.common_noteSingular_generally, true, _enAlign._belirsiz);
                            // Headers 5 to 8 cover four change columns in standalone mode. The
                            // other layout has three, matching the row shift made in client-server
                            // mode.
                            if ((Obnero.Ortak.OrtElz.isStandaloneVersion))
                            {
                                tek.stnsInfo.fnSetSutun(5, enYazilar.uytgeme_db_uniqueid, true, _enAlign._belirsiz);
                                tek.stnsInfo.fnSetSutun(6, enYazilar.uytgeme_device, true, _enAlign._belirsiz);
                                tek.stnsInfo.fnSetSutun(7, enYazilar.uytgeme_terminal, true, _enAlign._belirsiz);
                                tek.stnsInfo.fnSetSutun(8, enYazilar.uytgeme_tarih, true, _enAlign._belirsiz);
                            }
                            else
                            {
                                tek.stnsInfo.fnSetSutun(5, enYazilar.uytgeme_device, true, _enAlign._belirsiz);
                                tek.stnsInfo.fnSetSutun(6, enYazilar.uytgeme_terminal, true, _enAlign._belirsiz);
                                tek.stnsInfo.fnSetSutun(7, enYazilar.uytgeme_tarih, true, _enAlign._belirsiz);
                            }
                            // This handler is synchronous. The loading flag is set and cleared
                            // around the fnTiklandiWakaMenusu call without an await.
                            tek.fn_wndAramaClick = (id, modelBu) =>
                            {

                                modelBu.isLoadingNewItems = true;
                                fnTiklandiWakaMenusu(id);
                                modelBu.isLoadingNewItems = false;
                            };
                        }
                        else if ((_gornusBir is neAraniyor.arbitraryProps))
                        {
                            // Free-form property kinds are listed straight from the cache.
                            // doRefreshCacheBeforeArama is turned off, and the stored type is
                            // plain string.
                            tek.IsSelectFromListCanBeUsed = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_ilk_ayar<string>(enYazilar.common_arbitrary_props).set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_ArbitraryProps();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_ArbitraryProps>();
                            tek.fn_arama_adi_from_id = (idBu) => idBu;
                            // fromId passes the id string itself as the object, so fromObje echoes
                            // it as both Id and Adi.
                            tek.fnAramaNetije_fromId = (idBu) => tek.fnAramaNetije_fromObje(idBu);
                            tek.fnAramaNetije_fromObje = (obje) =>
                            {
                                if (!(obje is string str))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = str,
                                    Adi = str
                                };
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                AraPar_ArbitraryProps parametreler = verParams<AraPar_ArbitraryProps>(parBu);
                                // The property keys come from the cache dictionary of the result
                                // type of whichever kind PropsOfWhat names, through
                                // verDescNeAraniyor. The Adi filter is applied after that.
                                var dctProps = Kesh.Core.ver_DIC_ArbitraryPropsNonJenerik(verDescNeAraniyor(parametreler.PropsOfWhat).NetijeTipAramanin);
                                IEnumerable<string> netije = dctProps.Select(kvp => kvp.Key);
                                // For the three Kontragent kinds, key_subclass and key_subsubclass
                                // are always offered, added only when the cached keys lack them.
                                // Example: cached keys [color] become [color, key_subclass,
                                // key_subsubclass] before filtering and ordering.
                                if ((parametreler.PropsOfWhat is neAraniyor.Musteri || parametreler.PropsOfWhat is neAraniyor.Isci || parametreler.PropsOfWhat is neAraniyor.Musteri_SadeceMusteri))
                                {
                                    var jsonClone = Obnero.Ortak.HelperJson.DerinKopyaJson<List<string>>(netije.ToList());
                                    if ((jsonClone.Contains(Kesh.Basga.key_subclass) is false))
                                    {
                                        jsonClone.Add(Kesh.Basga.key_subclass);
                                    }
                                    if ((jsonClone.Contains(Kesh.Basga.key_subsubclass) is false))
                                    {
                                        jsonClone.Add(Kesh.Basga.key_subsubclass);
                                    }
                                    netije = jsonClone;
                                }
                                string adiPar = Obnero.Ortak.Uzantilar_String.SafeString(parametreler.Adi);
                                if (adiPar != Obnero.Ortak.OrtElz.BOSH)
                                {
                                    netije = netije.Where(acar => Obnero.Ortak.UzantilarOrtak.VarmiIcinde(acar, adiPar));
                                }
                                return netije.OrderBy(acar => acar).ToList();
                            };
                        }
                        else if ((_gornusBir is neAraniyor.arbitraryPropsVals))
                        {
                            tek.IsSelectFromListCanBeUsed = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_ilk_ayar<string>(enYazilar.common_arbitrary_props).set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_ArbitraryProps();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_ArbitraryProps>();
                            tek.fn_arama_adi_from_id = (idBu) => idBu;
                            tek.fnAramaNetije_fromId = (idBu) => tek.fnAramaNetije_fromObje(idBu);
                            tek.fnAramaNetije_fromObje = (objBu) =>
                            {
                                if (!(objBu is string str))
                                {
                                    return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                    {
                                        Id = Obnero.Ortak.OrtElz.CouchNoId,
                                        Adi = Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown)
                                    };
                                }
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = str,
                                    Adi = str
                                };
                            };
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                // Here Adi is not a filter. It is used as an exact property key,
                                // and the values stored under that key are returned in sorted
                                // order. An unknown key gives an empty list.
                                AraPar_ArbitraryProps parametreler = verParams<AraPar_ArbitraryProps>(parBu);
                                string adiPar = Obnero.Ortak.Uzantilar_String.SafeString(parametreler.Adi);
                                var dctProps = Kesh.Core.ver_DIC_ArbitraryPropsNonJenerik(verDescNeAraniyor(parametreler.PropsOfWhat).NetijeTipAramanin);
                                List<string> netije = new List<string>();
                                if (dctProps.ContainsKey(adiPar))
                                {
                                    netije = dctProps[adiPar].OrderBy(deger => deger).ToList();
                                }
                                return netije;
                            };
                        }
                        else if ((_gornusBir is neAraniyor.arbitraryIkili))
                        {
                            tek.IsSelectFromListCanBeUsed = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_ilk_ayar<string>(enYazilar.common_arbitrary_values).set_hasSearchParams().set_canMarkAll();
                            tek.fn_default_params_for_search = () => new AraPar_JenerikFromIkiliList();
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_JenerikFromIkiliList>();
                            // Names are resolved from the parameters' lstPossibleVals by matching
                            // Key to the id. Without parameters, with an empty list, or with no
                            // matching key, the unknown text is returned.
                            tek.fn_arama_adi_from_id_WithSearchParams = (idBu, parBu) =>
                            {
                                if ((parBu is null))
                                {
                                    return Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                                }
                                AraPar_JenerikFromIkiliList parametreler = verParams<AraPar_JenerikFromIkiliList>(parBu);
                                if ((parametreler is null || parametreler.lstPossibleVals.isYokElemanBunda()))
                                {
                                    return Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                                }
                                var netije = parametreler.lstPossibleVals.FirstOrDefault(varOlan => varOlan.Key == idBu);
                                if ((netije is not null))
                                {
                                    return netije.Value;
                                }
                                return Is3.Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
                            };
                            // This always passes null for the parameters, so outside a search with
                            // parameters every id is named with the unknown text.
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return tek.fn_arama_adi_from_id_WithSearchParams(idBu, null);
                            };
                            tek.fnAramaNetije_fromId = (idBu) =>
                            {
                                return new Obnero.Ortak.Arama.AramaNetije_TekSatir()
                                {
                                    Id = idBu,
                                    Adi = tek.fn_arama_adi_from_id(idBu)
                                };
                            };
                            // Returns the keys of lstPossibleVals. When Adi is not BOSH, only keys
                            // whose Value contains it per VarmiIcinde are kept. A null list is
                            // treated as empty.
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                AraPar_JenerikFromIkiliList parametreler = verParams<AraPar_JenerikFromIkiliList>(parBu);
                                string adiPar = Obnero.Ortak.Uzantilar_String.SafeString(parametreler.Adi);
                                IEnumerable<Obnero.Ortak.Ikili<string, string>> vals = parametreler.lstPossibleVals;
                                if (vals is null)
                                {
                                    vals = new List<Obnero.Ortak.Ikili<string, string>>();
                                }
                                if (adiPar != Obnero.Ortak.OrtElz.BOSH)
                                {
                                    return vals.Where(bir => Obnero.Ortak.UzantilarOrtak.VarmiIcinde(bir.Value, adiPar)).Select(bir => bir.Key);
                                }
                                return vals.Select(bir => bir.Key);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.uytgemeDbIdFrom))
                        {

                            // This kind, and the device kind after it, list the distinct values of
                            // one KayitliWaka column from the local database. Both set
                            // fn_arama_adi_from_id before calling set_aramaNetije_AdiFromId, which
                            // is the order every branch here uses.
                            tek.fn_ilk_ayar<string>(enYazilar.uytgeme_db_uniqueid).set_canMarkAll();
                            tek.fn_arama_adi_from_id = (idBu) => idBu;
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                List<string> liste = new List<string>();
                                YerliDb.DoDatabaseJob((dCon) =>
                                {
                                    // Each value goes through SafeString before Distinct, so a
                                    // missing value and an empty text may end up as the same
                                    // entry. The list is then ordered.
                                    liste = dCon.Query<Obnero.Ortak.Tekli<string>>(Obnero.Ortak.Helper_Sqlite.QueryString_ForDistinctStringFromKayitliWaka(dCon, nameof(YerliDb.KayitliWaka.uytgeme_db_uniqueid)))
                                        .Select(bir => bir.Deger.SafeString()).Distinct().OrderBy(bir => bir).ToList();
                                });
                                return liste;
                            };
                        }
                        else if ((_gornusBir is neAraniyor.uytgemeCihazFrom))
                        {

                            tek.fn_ilk_ayar<string>(enYazilar.uytgeme_device).set_canMarkAll();
                            tek.fn_arama_adi_from_id = (idBu) => idBu;
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                List<string> liste = new List<string>();
                                YerliDb.DoDatabaseJob((dCon) =>
                                {
                                    liste = dCon.Query<Obnero.Ortak.Tekli<string>>(Obnero.Ortak.Helper_Sqlite.QueryString_ForDistinctStringFromKayitliWaka(dCon, nameof(YerliDb.KayitliWaka.uytgeme_device)))
                                        .Select(bir => bir.Deger.SafeString()).Distinct().OrderBy(bir => bir).ToList();
                                });
                                return liste;
                            };
                        }
                        else if ((_gornusBir is neAraniyor.xSluj_fatTipleri))
                        {
                            // Fixed enum-backed kinds share settings: long ids, a constant row
                            // count, no cache refresh before searching, and names built by casting
                            // verLongIdyi of the id to the enum. Sirala_Enum handles their
                            // sorting.
                            tek.fn_ilk_ayar<enFatTipi>(enYazilar.common_invoiceTypeTitle).set_canMarkAll().set_isHepsiYasaklanabilir().set_noCacheRefreshBeforeArama();
                            tek.IsLongIdType = true;
                            tek.IsAlwaysConstantRowCount = true;
                            tek.doRefreshCacheBeforeArama = false;
                            // fn_lbl_for_rugsat gives the label used when this list appears among
                            // user permissions. It is set only on the kinds flagged
                            // set_isHepsiYasaklanabilir here.
                            tek.fn_lbl_for_rugsat = () => Is3.Dil.klYazi.ToYazi(enYazilar.userPermissions_invoice_permission_allowedInvoiceTypesTitle);
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return Is3.Dil.klYazi.FatTipi((enFatTipi)verLongIdyi(idBu), false);
                            };
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                return Obnero.Ortak.OrtElz.Sirala_Enum(girdi, typeof(enFatTipi));
                            };
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                // Selectable ids come from
                                // TiplerCols.oc_Fatura_Tipleri_Olusturulabilen.
                                // fn_getAllPossibleValues pairs each Id string with its Yazi text.
                                return TiplerCols._fnIdlerAsString(TiplerCols.oc_Fatura_Tipleri_Olusturulabilen);
                            };
                            tek.fn_getAllPossibleValues = () =>
                            {
                                return TiplerCols.oc_Fatura_Tipleri_Olusturulabilen.Select(pk => new Obnero.Ortak.Ikili<string, string>(pk.Id.ToString(), pk.Yazi)).ToList();
                            };
                            // A click parses the id with long.Parse, so the id must be numeric. It
                            // then shows the invoice type's help text in a message box titled with
                            // the type's NAME.
                            tek.fn_wndAramaClick = async (id, modelArama) =>
                            {
                                Is3.Desc.descFatura fatTipi = Is3.Desc.GiveDescription.fnDescFat(long.Parse(id));
                                string sonYardim = Is3.Desc.descFatura.sluj_getHelp(fatTipi);
                                // A sample text is placed first inside "** " and " **" markers,
                                // and a note is appended after the attention label. Each is added
                                // only when it is not the unknown placeholder. Example: with both
                                // present, the text reads sample, blank line, help, blank line,
                                // attention plus note.
                                if (fatTipi.Tutorial_Sample_Itself != enYazilar.other_category_qstMarksUnknown)
                                {
                                    sonYardim = "** " + Is3.Dil.klYazi.ToYazi(fatTipi.Tutorial_Sample_Itself) + " **" + Obnero.Ortak.OrtElz.NEWLINE_DOUBLE + sonYardim;
                                }
                                if (fatTipi.Tutorial_Sample_Note != enYazilar.other_category_qstMarksUnknown)
                                {
                                    sonYardim = sonYardim + Obnero.Ortak.OrtElz.NEWLINE_DOUBLE + Is3.Dil.klYazi.Anx_CLN(enYazilar.common_attentionTitle) + Is3.Dil.klYazi.ToYazi(fatTipi.Tutorial_Sample_Note);
                                }
                                await Obnero.Ortak.OrtElz.OnZalsafenPlatform.MsgBox_Basit(sonYardim, Is3.Dil.klYazi.ToYazi(fatTipi.NAME));
                            };
                        }
                        else if ((_gornusBir is neAraniyor.xSLuj_kasaTipleri))
                        {
                            // This mirrors the invoice-type branch for cash transaction types. Ids
                            // and possible values come from descKasaIslemi.tipler_Olusturulabilen,
                            // and names from KasaIslTipi.
                            tek.fn_ilk_ayar<enKasIslTipi>(enYazilar.common_cashtxTypeTitle).set_canMarkAll().set_isHepsiYasaklanabilir().set_noCacheRefreshBeforeArama();
                            tek.IsLongIdType = true;
                            tek.IsAlwaysConstantRowCount = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_lbl_for_rugsat = () => Is3.Dil.klYazi.ToYazi(enYazilar.userPermissions_cashtx_permission_allowedTypesForCashTx);
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return Is3.Dil.klYazi.KasaIslTipi((enKasIslTipi)verLongIdyi(idBu));
                            };
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                return Obnero.Ortak.OrtElz.Sirala_Enum(girdi, typeof(enKasIslTipi));
                            };
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Is3.Desc.descKasaIslemi.tipler_Olusturulabilen.Select(bir => bir.ToString()).ToList();
                            };
                            tek.fn_getAllPossibleValues = () =>
                            {
                                return Is3.Desc.descKasaIslemi.tipler_Olusturulabilen.Select(bir => new Obnero.Ortak.Ikili<string, string>(bir.ToString(), Is3.Dil.klYazi.KasaIslTipi(bir))).ToList();
                            };
                            tek.fn_wndAramaClick = async (id, modelArama) =>
                            {
                                // This uses the same help assembly as the invoice-type click, here
                                // built from the cash type's description.
                                Is3.Desc.descKasaIslemi kasaIslem = Is3.Desc.GiveDescription.fnDescKasa(long.Parse(id));
                                string sonYardim = Is3.Desc.descKasaIslemi.sluj_getHelp(kasaIslem);
                                if (kasaIslem.Tutorial_Sample_Itself != enYazilar.other_category_qstMarksUnknown)
                                {
                                    sonYardim = "** " + Is3.Dil.klYazi.ToYazi(kasaIslem.Tutorial_Sample_Itself) + " **" + Obnero.Ortak.OrtElz.NEWLINE_DOUBLE + sonYardim;
                                }
                                if (kasaIslem.Tutorial_Sample_Note != enYazilar.other_category_qstMarksUnknown)
                                {
                                    sonYardim = sonYardim + Obnero.Ortak.OrtElz.NEWLINE_DOUBLE + Is3.Dil.klYazi.Anx_CLN(enYazilar.common_attentionTitle) + Is3.Dil.klYazi.ToYazi(kasaIslem.Tutorial_Sample_Note);
                                }
                                await Obnero.Ortak.OrtElz.OnZalsafenPlatform.MsgBox_Basit(sonYardim, Is3.Dil.klYazi.ToYazi(kasaIslem.NAME));
                            };
                        }
                        else if ((_gornusBir is neAraniyor.xSluj_odemeTipleri))
                        {
                            // Payment types have ids and names but no click handler and no
                            // possible-values delegate.
                            tek.fn_ilk_ayar<enFatTipi_Odemenin>(enYazilar.common_invoicePaymentTypeTitle).set_canMarkAll().set_isHepsiYasaklanabilir().set_noCacheRefreshBeforeArama();
                            tek.IsLongIdType = true;
                            tek.IsAlwaysConstantRowCount = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_lbl_for_rugsat = () => Is3.Dil.klYazi.ToYazi(enYazilar.userPermissions_invoice_permission_allowedPaymentTypesTitle);
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return Is3.Dil.klYazi.FatOdemeTipi((enFatTipi_Odemenin)verLongIdyi(idBu));
                            };
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                return Obnero.Ortak.OrtElz.Sirala_Enum(girdi, typeof(enFatTipi_Odemenin));
                            };
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return TiplerCols._fnIdlerAsString(TiplerCols.oc_OdemeTipleri_Olusturulabilen);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.xSluj_olcuSiraNo))
                        {
                            // Measurement-unit order kinds are not flagged
                            // set_isHepsiYasaklanabilir. Their ids come from
                            // TiplerCols.lst_siranolu_olcu.
                            tek.fn_ilk_ayar<enOlcuTipleri>(enYazilar.common_measureUnitOf).set_canMarkAll().set_noCacheRefreshBeforeArama();
                            tek.IsLongIdType = true;
                            tek.IsAlwaysConstantRowCount = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return Is3.Dil.klYazi.OlcuTipi((enOlcuTipleri)verLongIdyi(idBu));
                            };
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                return Obnero.Ortak.OrtElz.Sirala_Enum(girdi, typeof(enOlcuTipleri));
                            };
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return TiplerCols._fnIdlerAsString(TiplerCols.lst_siranolu_olcu);
                            };
                        }
                        else if ((_gornusBir is neAraniyor.xSluj_terminalNerelerdeAcilabilir))
                        {
                            tek.fn_ilk_ayar<_enAcilabilenYerler>(enYazilar.common_qstFromWhereCanLogIntoApp).set_canMarkAll().set_isHepsiYasaklanabilir().set_noCacheRefreshBeforeArama();
                            tek.IsLongIdType = true;
                            tek.IsAlwaysConstantRowCount = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                // The display name here is the enum member's ToString, not a
                                // localized text.
                                return ((_enAcilabilenYerler)verLongIdyi(idBu)).ToString();
                            };
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                return Obnero.Ortak.OrtElz.Sirala_Enum(girdi, typeof(_enAcilabilenYerler));
                            };
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                // Cast<long> unboxes each enum value to long, which only succeeds
                                // if _enAcilabilenYerler has long as its underlying type. The same
                                // holds for enWakaTipi further down.
                                return Enum.GetValues(typeof(_enAcilabilenYerler)).Cast<long>().Select(bir => bir.ToString()).ToList();
                            };
                        }
                        else if ((_gornusBir is neAraniyor.xSluj_bindAddress))
                        {
                            // The bind address list is fixed at two entries, local and global.
                            // Sorting is a plain ordering of the strings.
                            tek.fn_ilk_ayar<string>(enYazilar.common_label_httpBindAddress).set_noCacheRefreshBeforeArama();
                            tek.IsAlwaysConstantRowCount = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_arama_adi_from_id = (idBu) =>
                            {
                                return idBu;
                            };
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                return girdi.OrderBy(bir => bir).ToList();
                            };
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return new List<string> { Obnero.Ortak.OrtElz.Baska.bindaddress_local, Obnero.Ortak.OrtElz.Baska.bindaddress_global };
                            };
                        }
                        else if ((_gornusBir is neAraniyor.xSluj_waka_tipleri))
                        {
                            tek.fn_ilk_ayar<enWakaTipi>(enYazilar.waka_haysyWaka).set_canMarkAll().set_isHepsiYasaklanabilir().set_noCacheRefreshBeforeArama();
                            tek.IsLongIdType = true;
                            tek.IsAlwaysConstantRowCount = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_default_params_for_search = () => { return new AraPar_Temel(); };
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Temel>();
                            // Event-type names come from fnFriendlyWakaOlayTipi, called with the
                            // id string.
                            tek.fn_arama_adi_from_id = (idBu) => { return fnFriendlyWakaOlayTipi(idBu); };
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                return Obnero.Ortak.OrtElz.Sirala_Enum(girdi, typeof(enWakaTipi));
                            };
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                return Enum.GetValues(typeof(enWakaTipi)).Cast<long>().Select(bir => bir.ToString()).ToList();
                            };
                            tek.fn_getAllPossibleValues = () =>
                            {
                                return Enum.GetValues(typeof(enWakaTipi)).Cast<long>().Select(bir => new Obnero.Ortak.Ikili<string, string>(bir.ToString(), Is3.Dil.klYazi.fnWakaTipi2Str((enWakaTipi)bir))).ToList();
                            };
                        }
                        else if ((_gornusBir is neAraniyor.xSluj_waka_obje_tipleri || _gornusBir is neAraniyor.xSluj_waka_obje_tipleri_gyzykly))
                        {
                            // Object kinds that can raise events. The gyzykly variant hides some
                            // of them in its search list.
                            tek.fn_ilk_ayar<neAraniyor>(enYazilar.waka_namaninWakasy).set_canMarkAll().set_isHepsiYasaklanabilir().set_noCacheRefreshBeforeArama();
                            tek.IsLongIdType = true;
                            tek.IsAlwaysConstantRowCount = true;
                            tek.doRefreshCacheBeforeArama = false;
                            tek.fn_default_params_for_search = () => { return new AraPar_Temel(); };
                            tek.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Temel>();
                            // The id is turned back into a neAraniyor, and that kind's own
                            // description supplies the friendly name. This relies on the target
                            // kind's description being registered by the time the name is asked
                            // for.
                            tek.fn_arama_adi_from_id = (idBu) => { return verDescNeAraniyor((neAraniyor)verLongIdyi(idBu)).FriendlyTypeName(); };
                            tek.fn_sort_by_id = (girdi) =>
                            {
                                return Obnero.Ortak.OrtElz.Sirala_Enum(girdi, typeof(neAraniyor));
                            };
                            tek.set_aramaNetije_AdiFromId();
                            tek.fn_arama_idlerFromAraPar = (parBu) =>
                            {
                                List<Obnero.Ortak.Ikili<neAraniyor, string>> Netije = new List<Obnero.Ortak.Ikili<neAraniyor, string>>();
                                foreach (var item in BazDbInfo.lstRaiseWakaYapanTipler)
                                {
                                    // Each kind's sort key is a numeric prefix, chosen from the
                                    // RealType of the type it belongs to, followed by ALTCIZGI and
                                    // the friendly name. Ordering by this string groups kinds by
                                    // prefix first. Example: "1" plus ALTCIZGI plus any name sorts
                                    // before "9" plus ALTCIZGI plus any name.
                                    string obType = 9.ToString();
                                    if ((item.RealType == typeof(Urun)))
                                    {
                                        obType = 0.ToString();
                                    }
                                    if ((item.RealType == typeof(Kontragent)))
                                    {
                                        obType = 1.ToString();
                                    }
                                    if ((item.RealType == typeof(y_Zarf)))
                                    {
                                        obType = 2.ToString();
                                    }
                                    foreach (var n in item.lstWakaNelerAranabilir)
                                    {
                                        Netije.Add(new Obnero.Ortak.Ikili<neAraniyor, string>(n, obType + Obnero.Ortak.OrtElz.ALTCIZGI + BazDbInfo.verDescNeAraniyor(n).FriendlyTypeName?.Invoke()));
                                    }
                                }
                                // The gyzykly variant leaves out Fatura_Topar and Isci before
                                // ordering. Both variants return the numeric values of the kinds
                                // as strings.
                                HashSet<neAraniyor> esgec = new HashSet<neAraniyor>() { neAraniyor.Fatura_Topar, neAraniyor.Isci };
                                var lst = Netije.OrderBy(bir => bir.Value).Select(bir => bir.Key);
                                if ((_gornusBir == neAraniyor.xSluj_waka_obje_tipleri_gyzykly))
                                {
                                    lst = Netije.Where(bir => esgec.Contains(bir.Key) == false).OrderBy(bir => bir.Value).Select(bir => bir.Key);
                                }
                                return lst.Select(bir => YrdStrFormat.Degeri(bir).ToString()).ToList();
                            };
                            // Every Isci entry is skipped here, in both variants. Prefixes come
                            // only from the Kontragent and y_Zarf checks, with all other types
                            // getting the default prefix.
                            tek.fn_getAllPossibleValues = () =>
                            {
                                List<Obnero.Ortak.Ikili<string, string>> Netije = new List<Obnero.Ortak.Ikili<string, string>>();
                                foreach (var item in BazDbInfo.lstRaiseWakaYapanTipler)
                                {
                                    string obType = 9.ToString();
                                    if ((item.RealType == typeof(Kontragent)))
                                    {
                                        obType = 1.ToString();
                                    }
                                    if ((item.RealType == typeof(y_Zarf)))
                                    {
                                        obType = 2.ToString();
                                    }
                                    foreach (var n in item.lstWakaNelerAranabilir)
                                    {
                                        if ((n is not neAraniyor.Isci))
                                        {
                                            Netije.Add(new Obnero.Ortak.Ikili<string, string>(YrdStrFormat.Degeri(n).ToString(), obType + Obnero.Ortak.OrtElz.ALTCIZGI + BazDbInfo.verDescNeAraniyor(n).FriendlyTypeName?.Invoke()));
                                        }
                                    }
                                }
                                return Netije.OrderBy(bir => bir.Value).ToList();
                            };
                        }
                        else
                        {
                            // Reached by any neAraniyor value other than Belirsiz that has no
                            // branch above. Initialization stops at this point, with the
                            // dictionary already created.
                            throw new Exception(Is3.Dil.klYazi.ToYazi(enYazilar.other_neAraniyorDesc_innerHata_ishlenmedikTip));
                        }
                        // A description is registered only after its branch has finished
                        // configuring it. A branch that throws leaves its kind unregistered.
                        ekle_dic_e(tek);
                    }
                }
            }
        }
    }
}
