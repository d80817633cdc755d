/*
 * Builds display labels for Fatura and KassaHerekedi records and shows a context menu for a stored
 * change-feed record. It also holds the neAraniyorDesc search descriptor, which is filled with
 * defaults by its constructor and then adjusted through private fluent setters. It turns a user's
 * selection, or their "all" choice, into a Bulunanlar result object. PreDML_ControlObject checks a
 * record's registered unique fields against the runtime cache before a DML step.
 */
using Is3.Islemler;
using Is3.VMler;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using Obnero.Ortak.Arama;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Is3.Islemler
{
    public static partial class BazDbInfo
    {
        public partial class neAraniyorDesc
        {
            /// <summary>
            /// Builds a one-line label for a Fatura or a KassaHerekedi and throws for any other
            /// subtype. A Fatura gives its FatTipi text, the date and KoduTxt, each pair joined by
            /// the four-repeat separator. A KassaHerekedi gives its KasaIslTipi text, a
            /// three-repeat separator and the date. Either kind then gets subType when that value
            /// passes the check, and the amount in square brackets when doEkleParayi is true.
            /// </summary>
            private static string fnSlujVerFatKasaAdini(_OrtakFatKasa bundan, bool doEkleParayi = false)
            {
                string _adi = enYazilar.other_category_qstMarksUnknown.ToYazi(false);
                decimal miktr = 0;

                // Four repetitions of OrtElz.PROBEL, used between every part of the label except
                // between the cash type and its date.
                string _tabsPreText = OrtElz.PROBEL.fnRepeat(4);
                string _tarihYaziSahiBasit = bundan.Tarihi.FormatlaTarihi_OkunakliGun();

                Fatura _fat = bundan as Fatura;
                if (_fat != null)
                {
                    _adi = _fat.Tipi.FatTipi( true) + _tabsPreText + _tarihYaziSahiBasit + _tabsPreText + _fat.KoduTxt;
                    miktr = _fat.ToplamPara;
                }
                else
                {
                    KassaHerekedi _kasKet = bundan as KassaHerekedi;
                    if (_kasKet != null)
                    {
                        // Tipi is cast to enKasIslTipi before its text is taken, and only three
                        // repetitions separate it from the date.
                        _adi = ((enKasIslTipi)_kasKet.Tipi).KasaIslTipi( true) + OrtElz.PROBEL.fnRepeat(3) + _tarihYaziSahiBasit;
                        // subType is appended only when isNotBoshOrMinus accepts it, so empty or
                        // minus values leave the label as it is.
                        if (bundan.subType.isNotBoshOrMinus())
                        {
                            _adi += _tabsPreText + bundan.subType.SafeString();
                        }
                        // The amount comes from Miktari here, while the Fatura branch uses
                        // ToplamPara.
                        miktr = _kasKet.Miktari;
                    }
                    else
                    {
                        // Any _OrtakFatKasa that is neither a Fatura nor a KassaHerekedi ends
                        // here, so callers must pass only these two kinds.
                        throw new Exception("unexpected type. should be fat || kasa");
                    }
                }

                if (doEkleParayi)
                {
                    // The amount, whichever branch set it, is formatted by MiktariFormatla and
                    // wrapped by inSqBrackets after every other part.
                    _adi += _tabsPreText + OrtElz.inSqBrackets( UzantilarOrtak.MiktariFormatla(miktr));
                }

                return _adi;
            }

            /// <summary>
            /// Because this is async void, the caller cannot await it or catch its exceptions. It
            /// loads the record by id and quietly returns when the load fails or no parsed tag
            /// exists. For an imherenow event it first shows the location. It then offers up to
            /// three menu items: the state before, the state after, and the differences.
            /// </summary>
            public static async void fnTiklandiWakaMenusu(string idWakaInCouchdb)
            {
                var oWakaCouch = await YerliDb.GetBy.Id_KayitliObjeyi(idWakaInCouchdb);
                if (oWakaCouch.IsFailure)
                {
                    return;
                }

                // fnGetTag may give null, and the ?. turns that into a null _parsedWaka, which the
                // next check handles.
                var _parsedWaka = oWakaCouch.fnGetTag<_YekeChangeFeed>()?.slujReel_WakaParsed;

                if (_parsedWaka == null)
                {
                    return;
                }

                List<Obnero.Helper_AnaMenu.ItemTek> mnu = new List<Obnero.Helper_AnaMenu.ItemTek>();

                // string stays the object type only when aramasi_neyin is Belirsiz.
                Type _yenTip = typeof(string);

                // Called on _parsedWaka before any of its fields are read below.
                Isl_Waka.fnWakaParsed_HesaplaUytganZatlary(_parsedWaka);

                if (_parsedWaka.tip_olayin == enWakaTipi.imherenow)
                {
                    // Awaited, so the location message is closed before any menu appears.
                    await OrtElz.OnZalsafenPlatform.MsgBox_Basit(GpsLocationObnero.ToGostermekIcin(_parsedWaka.oziWakanin));
                }

                if (_parsedWaka.aramasi_neyin != neAraniyor.Belirsiz)
                {
                    _yenTip = _parsedWaka.sluj_desc.NetijeTipAramanin;
                    // Fatura_Topar overrides the descriptor's result type with y_Zarf.
                    if (_parsedWaka.aramasi_neyin == neAraniyor.Fatura_Topar)
                    {
                        _yenTip = typeof(y_Zarf);
                    }
                }

                if (_parsedWaka.obje_before != null)
                {
                    var _tkObjeOnceki = new Obnero.Helper_AnaMenu.ItemTek()
                    {
                        hat = enYazilar.search_eventObject_itemMenu_showUnmodifiedState.ToYazi(),
                    };
                    // The handler captures _yenTip, which is not changed after this point, so
                    // every click opens the object with the type chosen above.
                    _tkObjeOnceki.OnClick = async parametre =>
                    {
                        await _HyperlinkTiklandi.JenerikObjeTiklama(_yenTip, _parsedWaka.obje_before);
                    };

                    mnu.Add(_tkObjeOnceki);
                }

                if (_parsedWaka.obje_after != null)
                {
                    var _tkObjeSonraki = new Obnero.Helper_AnaMenu.ItemTek()
                    {
                        hat = enYazilar.search_eventObject_itemMenu_showModifiedState.ToYazi(),
                    };
                    _tkObjeSonraki.OnClick = async parametre =>
                    {
                        await _HyperlinkTiklandi.JenerikObjeTiklama(_yenTip, _parsedWaka.obje_after);
                    };
                    mnu.Add(_tkObjeSonraki);
                }

                // A null list adds no item, but an empty list still adds one, whose click reports
                // that no difference was found.
                if (_parsedWaka.sluj_lst_farklar != null)
                {
                    var _tkObjeFarki = new Obnero.Helper_AnaMenu.ItemTek()
                    {
                        hat = enYazilar.search_eventObject_itemMenu_showDiff.ToYazi(),
                    };

                    _tkObjeFarki.OnClick = async parametre =>
                    {
                        if (_parsedWaka.sluj_lst_farklar.isYokElemanBunda())
                        {
                            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(enYazilar.search_eventObject_itemMenu_noDifferenceWasFound.ToYazi());
                        }
                        else
                        {
                            // Each difference is rendered with its children by
                            // sluj_fnVerFarklariCocuklariyla, the results are joined by
                            // BirlestirToString, and the second argument is passed as the message
                            // title.
                            await OrtElz.OnZalsafenPlatform.MsgBox_Basit( _parsedWaka.sluj_lst_farklar.Select(birFark => birFark.sluj_fnVerFarklariCocuklariyla()).BirlestirToString(), enYazilar.search_eventObject_itemMenu_foundDifferences.ToYazi());
                        }

                    };
                    mnu.Add(_tkObjeFarki);

                }

                // The popup is shown only when at least one of the three items was added.
                if (mnu.isVarElemanBunda())
                {
                    await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(mnu);
                }
            }

            public Type NetijeTipAramanin { get; private set; }

            public bool IsLongIdType { get; private set; }

            public bool IsZarfParcasi { get; private set; }

            public neAraniyor ArananShey { get; private set; }

            public bool IsAlwaysConstantRowCount { get; private set; }

            public bool IsSelectFromListCanBeUsed { get; private set; }

            /// <summary>
            /// Optional click handler for the search window; the constructor does not set it, so it
            /// stays null until assigned.
            /// </summary>
            public Action<string, vmArama> fn_wndAramaClick { get; private set; }

            public bool IsYasaklanabilirHepsi { get; private set; }

            public Func<object> fn_default_params_for_search { get; private set; }

            public Func<string, AramaNetije_TekSatir> fnAramaNetije_fromId { get; private set; }
            public Func<object, AramaNetije_TekSatir> fnAramaNetije_fromObje { get; private set; }

            public Func<IList, List<AramaNetije_TekSatir>> fnAramaNetije_fromListe { get; private set; }


            public Func<object, IEnumerable<string>> fn_arama_idlerFromAraPar { get; private set; }
            public Func<object, SQLite.BaseTableQuery> fn_arama_SearchQueryFromAraPar { get; private set; }

            public Func<I_Bulunanlar> fn_ver_i_bulunanlar { get; private set; }

            public Func<string> fn_lbl_for_rugsat { get; private set; }
            public Func<string, string> fn_arama_adi_from_id { get; private set; }

            public Func<string, object , string> fn_arama_adi_from_id_WithSearchParams { get; private set; }


            /// <summary>
            /// Optional hook; null by default, so callers must check it before invoking it.
            /// </summary>
            public Action fn_afterCacheRefresh_beforeShowSearchWindow { get; private set; } = null;


            /// <summary>
            /// True by default; set_noCacheRefreshBeforeArama is the only shown way to turn it off.
            /// </summary>
            public bool doRefreshCacheBeforeArama { get; private set; }

            public Func<List<Obnero.Ortak.Ikili<string, string>>> fn_getAllPossibleValues { get; private set; } = null;

            /// <summary>
            /// Looked up each time from the entity info of NetijeTipAramanin; false when that
            /// lookup yields null.
            /// </summary>
            public bool IsRuntimeCachedType => tryVerEntityInfo(this.NetijeTipAramanin)?.IsRuntimeCachedType ?? false;

            public Func<IEnumerable<string>, List<string>> fn_sort_by_id { get; private set; }
            public int MinHeight { get; private set; }
            public int MinWidth { get; private set; }

            public _InfoSutunsAll stnsInfo { get; private set; }
            public Func<string> FriendlyTypeName { get; private set; }
            public bool hasAktifStatus { get; private set; }
            public bool hasSearchParams { get; private set; }

            /// <summary>
            /// Fills every setting with a neutral default, so a descriptor is usable before
            /// fn_ilk_ayar and the set_ methods adjust it.
            /// </summary>
            public neAraniyorDesc()
            {
                this.MinHeight = 0;
                this.MinWidth = 0;
                this.IsLongIdType = false;
                this.doRefreshCacheBeforeArama = true;
                this.NetijeTipAramanin = null;
                this.fn_default_params_for_search = () => new AraPar_Temel_OnlyName();
                this.fn_ver_i_bulunanlar = () => new Bulunanlar<AraPar_Temel_OnlyName>();
                this.IsYasaklanabilirHepsi = false;
                // FriendlyTypeName is called inside the lambda, so the label reflects whatever
                // name fn_ilk_ayar sets later, not the default.
                this.fn_lbl_for_rugsat = () => string.Format(enYazilar.common_template_permissionsFor.ToYazi(), this.FriendlyTypeName());
                this.fn_arama_adi_from_id = (string idBu) => enYazilar.other_category_qstMarksUnknown.ToYazi();
                // The default sort keeps the input order as a list and passes null through as
                // null.
                this.fn_sort_by_id = (IEnumerable<string> girdi) =>
                {
                    if (girdi == null)
                    {
                        return null;
                    }

                    return girdi.ToList();
                };
                this.stnsInfo = new _InfoSutunsAll();
                this.FriendlyTypeName = () => enYazilar.other_category_qstMarksUnknown.ToYazi();
                this.IsZarfParcasi = false;
                this.hasAktifStatus = false;
                this.hasSearchParams = false;
                this.IsAlwaysConstantRowCount = false;
                this.IsSelectFromListCanBeUsed = false;
                this.fn_afterCacheRefresh_beforeShowSearchWindow = null;
                this.fn_getAllPossibleValues = null;
            }

            public static T verParams<T>(object parBu) where T : class
            {
                // Gives a deep copy of parBu as T, so the caller's search parameters are not
                // shared with the result.
                return parBu.DerinKopyaFromJObject<T>(true);
            }

            public static void ekle_dic_e(neAraniyorDesc tek)
            {
                // Registers the descriptor under its ArananShey value, one entry per kind of
                // search.
                _dicNeAraniyor.Add(tek.ArananShey, tek);
            }

            public static long verLongIdyi(object idGelen)
            {
                // Goes through ToString, so a null idGelen throws NullReferenceException, and
                // long.Parse throws on non-numeric or out-of-range text.
                return long.Parse(idGelen.ToString());
            }

            private neAraniyorDesc set_aramaNetije_AdiFromId()
            {
                // The lambda calls fn_arama_adi_from_id at the time of each lookup, so replacing
                // that delegate later still affects this result.
                this.fnAramaNetije_fromId = (string idBu) => {
                    string _adi = this.fn_arama_adi_from_id(idBu);
                    return new AramaNetije_TekSatir()
                    {
                        Id = idBu,
                        Adi = _adi
                    };
                };
                // Every set_ method returns this so that settings can be chained on one
                // descriptor.
                return this;
            }

            private neAraniyorDesc set_minHeight(int _minHeight)
            {
                this.MinHeight = _minHeight;
                return this;
            }

            private neAraniyorDesc set_isZarfParcasi()
            {
                this.IsZarfParcasi = true;
                return this;
            }

            private neAraniyorDesc set_noCacheRefreshBeforeArama()
            {
                this.doRefreshCacheBeforeArama = false;
                return this;
            }

            private neAraniyorDesc set_isHepsiYasaklanabilir()
            {
                this.IsYasaklanabilirHepsi = true;
                return this;
            }

            private neAraniyorDesc set_canMarkAll()
            {
                return this;
            }

            private neAraniyorDesc set_hasAktifStatus()
            {
                this.hasAktifStatus = true;
                return this;
            }
            private neAraniyorDesc set_hasSearchParams()
            {
                this.hasSearchParams = true;
                return this;
            }

            private neAraniyorDesc fn_ilk_ayar<T>(enYazilar typeNameFriendly)
            {
                // Wraps the enYazilar value in a lambda, so ToYazi is evaluated on every
                // FriendlyTypeName call instead of once.
                var ansss = this.fn_ilk_ayar<T>(() => { return typeNameFriendly.ToYazi(); });
                return ansss;
            }

            private neAraniyorDesc fn_ilk_ayar<T>(Func<string> typeNameFriendly)
            {
                // T becomes the result type, which IsRuntimeCachedType and the menu code rely on.
                this.NetijeTipAramanin = typeof(T);
                this.FriendlyTypeName = typeNameFriendly;

                return this;
            }

            /// <summary>
            /// Seçim işaretlemelerine veya seçili satıra bakarak neAraniyor'a ait bulunanlar objesini oluşturur.
            /// </summary>
            public static object fnOlusturBulununlar_NormalSecildi(neAraniyor arananShey, bool SECENEK_isCokluSecilebilir, AramaNetije_TekSatir selected_item, List<string> lst_Isharetli)
            {
                // Throws if arananShey has no descriptor, since _desc is used without a null
                // check.
                var _desc = verDescNeAraniyor(arananShey);

                var _bulunanlar = _desc.fn_ver_i_bulunanlar();

                List<string> _lstSonuc = new List<string>();

                // In multi-select mode the marked ids win. Duplicates are removed, so marks 5, 5,
                // 7 give 5 and 7. The selected row is used only when nothing is marked.
                if (SECENEK_isCokluSecilebilir)
                {
                    _lstSonuc = lst_Isharetli.Distinct().ToList();
                    if (selected_item != null && _lstSonuc.Count == 0)
                    {
                        _lstSonuc.Add(selected_item.Id);
                    }

                    if (_lstSonuc.Count == 0)
                    {
                        // Returning null, rather than an empty result, tells the caller nothing
                        // was chosen.
                        return null;
                    }
                    _bulunanlar.sonucTipi = Tipler.enAramaSonucu.cokluSecildi;
                    _bulunanlar.lstSonuc = _lstSonuc;
                }
                else
                {
                    // In single-select mode lst_Isharetli is ignored; only the selected row
                    // counts.
                    if (selected_item == null)
                    {
                        return null;
                    }
                    _lstSonuc.Add(selected_item.Id);
                    _bulunanlar.sonucTipi = Tipler.enAramaSonucu.tekSecildi;
                    _bulunanlar.lstSonuc = _lstSonuc;
                }

                return _bulunanlar;
            }


            public static object fnOlusturBulunanlar_HepsiSecildi(
                neAraniyor arananShey,
                object ParamsArama,
                bool SECENEK_BoshNetijedeBileHepsiSecilebilsin,
                IList<AramaNetije_TekSatir> lst_NetijeSetirler,
             List<string> lst_Isharetli
                )
            {
                // With null parameters, string is used as the type argument because a null object
                // has no runtime type.
                Type _parType = typeof(string);
                if (ParamsArama != null)
                {
                    _parType = ParamsArama.GetType();
                }
                // _parType goes to MyRefl.Islet_GenStatMtd_CokPar together with the generic
                // method's name, and the argument array must keep that method's parameter order.
                return MyRefl.Islet_GenStatMtd_CokPar(typeof(neAraniyorDesc), _parType, nameof(_fnOlusturBulunanlar_HepsiSecildi), new object[] {
                    arananShey,
                    ParamsArama,
                    SECENEK_BoshNetijedeBileHepsiSecilebilsin,
                    lst_NetijeSetirler,
                    lst_Isharetli
                });
            }

            /// <summary>
            /// Kullanıcı "Hepsi" seçtiğinde bulunanlar objesini oluşturur.
            /// Arama parametreleri TParam tipine kopyalanır.
            /// </summary>
            private static Bulunanlar<TParam> _fnOlusturBulunanlar_HepsiSecildi<TParam>(neAraniyor arananShey, object ParamsArama, bool SECENEK_BoshNetijedeBileHepsiSecilebilsin, IList<AramaNetije_TekSatir> lst_NetijeSetirler, List<string> lst_Isharetli)
                where TParam : class
            {
                // There are three outcomes. Parameters carrying possible values select every shown
                // row. Null parameters, or a fixed row count, select shown row ids and need at
                // least one row. Any other parameters keep a deep copy of the search parameters.
                var _desc = BazDbInfo.verDescNeAraniyor(arananShey);

                var _bulunanlar = new Bulunanlar<TParam>()
                {
                    sonucTipi = enAramaSonucu.hepsiSecildi,
                };

                // True when at least one result row is shown. Both null checks and the
                // empty-result option below depend on it.
                bool _seriHepsiBiSeyBulundu = lst_NetijeSetirler.Cast<AramaNetije_TekSatir>().isVarElemanBunda();

                if (ParamsArama is AraPar_JenerikFromIkiliList _kovAram
                    && _kovAram.lstPossibleVals.isVarElemanBunda()
                    )
                {
                    // The returned value is not used, and control falls through to copy the
                    // parameters and apply the row check below.
                    _bulunanlar.fnSetCokluSecim(lst_NetijeSetirler.Cast<AramaNetije_TekSatir>().Select(bir=> bir.Id).ToList());
                }
                else
                if (ParamsArama == null || _desc.IsAlwaysConstantRowCount)
                {
                    // Here an empty result always gives null, and
                    // SECENEK_BoshNetijedeBileHepsiSecilebilsin is not consulted.
                    if (_seriHepsiBiSeyBulundu == false)
                    {
                        return null;
                    }

                    return _bulunanlar.fnSetCokluSecim(lst_NetijeSetirler.Cast<AramaNetije_TekSatir>().Select(bir => bir.Id.ToString()));
                }

                // The parameters are copied as TParam, which is their own runtime type because of
                // the reflective dispatch above.
                _bulunanlar.ParamsArama = verParams<TParam>(ParamsArama);

                // An empty result is still accepted when the option allows "all" on no rows, for
                // example when the parameters alone define the set.
                if (_seriHepsiBiSeyBulundu || SECENEK_BoshNetijedeBileHepsiSecilebilsin)
                {
                    return _bulunanlar;
                }

                return null;
            }
        }



        /// <summary>
        /// One uniqueness rule: how to read the field value, which text to report on conflict, and
        /// whether an empty value skips the check.
        /// </summary>
        public class UniqueFieldOne<T>
        {
            public Func<T, string> valueGetter { get; set; }
            public enYazilar errorLabel { get; set; } = enYazilar.other_category_qstMarksUnknown;
            public bool emptyFieldAllowed { get; set; }

            public UniqueFieldOne()
            { }

            public UniqueFieldOne(enYazilar uilabel, Func<T, string> getterForValue)
            {
                this.errorLabel = uilabel;
                this.valueGetter = getterForValue;
            }
        }

        /// <summary>
        /// Per-type hooks run before insert or update. lstUniqs is the part checked by
        /// _fnKontrolEtUniqueConflicts.
        /// </summary>
        public class PreDML_ControlObject<T>
            where T : _TemelObje_02_Id
        {
            public List<UniqueFieldOne<T>> lstUniqs { get; private set; }
            public EntityInfo Babasi { get; set; }
            public Action<enDbIslemi, T> Pre_Dml_01_Process { get; set; }
            public Func<T, string> ADI_ForDml_HataBelirsizde { get; set; }
            public Func<T, string> FriendlyTypeName { get; set; }
            public Func<string, string> ADI_For_Search { get; set; }
            public Func<string, string> ADI_For_Hyperlink { get; set; }
            public Func<enDbIslemi, T, Obnero.Ortak._IslemSonucu> Pre_Dml_02_Check { get; set; }


            public PreDML_ControlObject()
            {
                this.lstUniqs = new List<UniqueFieldOne<T>>();
            }

            public void fnEkleUniq(enYazilar hataSonucu, Func<T, string> _alici_getter, bool canFieldBeEmpty = false)
            {
                // Rules are checked in the order they are added, and the first one that conflicts
                // decides the error message.
                UniqueFieldOne<T> _uniqKosul = new UniqueFieldOne<T>(hataSonucu, _alici_getter);
                _uniqKosul.emptyFieldAllowed = canFieldBeEmpty;

                lstUniqs.Add(_uniqKosul);
            }

            public Obnero.Ortak._IslemSonucu _fnKontrolEtUniqueConflicts(enDbIslemi tipIslemin, T dml_icin_obje)
            {
                // Checks run only for runtime-cached types that have rules, and Babasi must be
                // set, or this line throws. Otherwise the result is always positive.
                if (this.Babasi.IsRuntimeCachedType && lstUniqs.isVarElemanBunda())
                {
                    T eskiObje = default(T);
                    if (tipIslemin == enDbIslemi.Degistir)
                    {
                        // On update the stored version is read from the cache by Id, so an
                        // unchanged value can be told apart from a new one.
                        eskiObje = Kesh.Get.Tek<T>(dml_icin_obje.Id);
                    }
                    foreach (var uniq in lstUniqs)
                    {
                        string yeniDeger_fieldin = uniq.valueGetter(dml_icin_obje);
                        // An empty value is skipped only when the rule allows it; otherwise it is
                        // checked like any other value.
                        if (uniq.emptyFieldAllowed && yeniDeger_fieldin == OrtElz.BOSH)
                        {
                            continue;
                        }
                        if (tipIslemin == enDbIslemi.Degistir)
                        {
                            // Case-insensitive: on update, renaming "abc" to "ABC" counts as
                            // unchanged and is not checked against the cache.
                            if (yeniDeger_fieldin.Equals(uniq.valueGetter(eskiObje), StringComparison.InvariantCultureIgnoreCase))
                            {
                                // equal old so continue loop
                                continue;
                            }
                        }

                        // Scans the whole cached list for the type. Stored "Abc" conflicts with a
                        // new "aBC" because the comparison ignores case.
                        var _conflictedByCache = Kesh.Core.ver_LST_yi<T>().Where(birTane => {
                            return yeniDeger_fieldin.Equals(uniq.valueGetter(birTane), StringComparison.InvariantCultureIgnoreCase);
                        }).FirstOrDefault();

                        if (_conflictedByCache != null)
                        {
                            return _IslemSonucu.fnCiktiHata(uniq.errorLabel.ToYazi());
                        }

                    }
                }

                return _IslemSonucu.verOlumluCevap();
            }
        }
    }
}
