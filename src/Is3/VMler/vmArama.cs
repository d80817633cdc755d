/*
 * View model behind a search window. It holds what is being searched (arananShey), the current
 * parameter object, the result rows, the checked entries and the grid columns, and it reaches the
 * view only through the Action/Func hooks the view assigns. Changing arananShey recomputes the
 * pane flags, opens or closes the parameter pane and drops the cached columns, so lstColumns
 * rebuilds them from slujGetDescription(). A parameter object that raises PropertyChanged reruns
 * the search through fnAramayiYenile. Rows come either from a provider wrapped in MyVirtColl or
 * from an ObservableCollection that fnLoadNextPage fills page by page. fnSelectionWasMade turns
 * the selected row and the checked entries into the result the caller receives.
 */
#nullable enable
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Obnero.Ortak.Arama;
using static Obnero.Ortak.OrtElz;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using DynamicData;


namespace Is3.VMler
{

    public class vmArama : _TemelObje
    {
        /// <summary>
        /// Backing field for parGecerli; the setter moves the PropertyChanged subscription when the
        /// object is replaced, so always assign through the property.
        /// </summary>
        private object _parGecerli;
        private bool _isParamsPaneOpen;
        private bool _isLoadingNewItems = false;


        public List<GridLength> sluj_lst_sutun_enleri
        {
            get { return _sluj_lst_sutun_enleri; }
            set
            {
                _sluj_lst_sutun_enleri = value;
                OnPropertyChanged(nameof(sluj_lst_sutun_enleri));
            }
        }

        /// <summary>
        /// Column widths for the results grid: ten entries of 120, one for the name column plus up
        /// to nine extra columns that lstColumns can create.
        /// </summary>
        List<GridLength> _sluj_lst_sutun_enleri = new List<GridLength>()
        {
           new GridLength(120), new GridLength(120), new GridLength(120), new GridLength(120), new GridLength(120),
           new GridLength(120), new GridLength(120), new GridLength(120), new GridLength(120), new GridLength(120)
        };


        public Action<vmArama>? OnCustomOk { get; set; }
        public Action<vmArama>? OnExtrasClick { get; set; }
        public I_Bulunanlar? NETIJE { get; set; } = null;
        public Action? fnAramayiYenile { get; set; }
        public Action? fnInitializeColumns { get; set; }
        public Action? fnInitializeSearchParams { get; set; }

        public Action? doToggleAfterOptionCanSelectAll { get; set; }
        public Action? doToggleAfterArananSheyChanged { get; set; }
        public Action? doCloseSearch_afterSelection { get; set; }
        public Func<AramaNetije_TekSatir?>? doVer_selectedItem { get; set; }
        public Func<string>? doVer_Title { get; set; }
        public Action? onTiklandiResult_Ok { get; set; }
        public Action? onTiklandiResult_All { get; set; }
        public Action? onCompleteYenileAramayi { get; set; } = null;
        /// <summary>
        /// Recomputed from arananShey on each read, so it always follows that property;
        /// slujGetDescription() prefers _original_desc when one is set.
        /// </summary>
        public BazDbInfo.neAraniyorDesc _desc { get { return BazDbInfo.verDescNeAraniyor(arananShey); } }
        public BazDbInfo.neAraniyorDesc? _original_desc { get; set; }
        public Func<string, object?>? fnTagGetter { get; set; }

        public bool IsSmartphoneMode { get; set; }

        string _BulunanItemYazisi = BOSH;
        public string BulunanItemYazisi
        {
            get { return _BulunanItemYazisi; }
            set { _BulunanItemYazisi = value; OnPropertyChanged(nameof(BulunanItemYazisi)); }
        }

        string _Title = BOSH;
        public string Title
        {
            get { return _Title; }
            set { _Title = value.SafeString(); OnPropertyChanged(nameof(Title)); }
        }

        /// <summary>
        /// False for the three arbitrary* kinds and the three localsluj_fat_* kinds, otherwise
        /// taken from _desc; it reads _desc, not _original_desc.
        /// </summary>
        public bool hasSearchParams
        {
            get
            {
                if (this.arananShey == neAraniyor.arbitraryIkili
                    || this.arananShey == neAraniyor.arbitraryProps || this.arananShey == neAraniyor.arbitraryPropsVals)
                {
                    return false;
                }

                if (this.arananShey == neAraniyor.localsluj_fat_ugradylan
                    || this.arananShey == neAraniyor.localsluj_fat_ugradylmadyk
                    || this.arananShey == neAraniyor.localsluj_fat_yatdaky)
                {
                    return false;
                }

                return this._desc.hasSearchParams;
            }
        }
        /// <summary>
        /// True only for the three arbitrary* kinds, which are exactly kinds for which
        /// hasSearchParams returns false, so for those kinds the two flags are opposite.
        /// </summary>
        public bool hasSearchParamsOnTop
        {
            get
            {
                if (this.arananShey == neAraniyor.arbitraryIkili
                    || this.arananShey == neAraniyor.arbitraryProps || this.arananShey == neAraniyor.arbitraryPropsVals)
                {
                    return true;
                }

                return false;
            }
        }

        public bool isParamsPaneOpen
        {
            get { return _isParamsPaneOpen; }
            set
            {
                _isParamsPaneOpen = value;
                OnPropertyChanged(nameof(isParamsPaneOpen));
            }
        }

        /// <summary>
        /// Hidden when the description shows only the name column. The setter ignores its value and
        /// only raises PropertyChanged, which arananShey uses to make bindings reread the getter.
        /// </summary>
        public bool isVisibleShowHideColumns
        {
            get
            {
                return !this.slujGetDescription().stnsInfo.isNameColumnOnly;
            }
            set
            {
                OnPropertyChanged(nameof(isVisibleShowHideColumns));
            }
        }

        /// <summary>
        /// Set to true before and false after each awaited page load in fnLoadNextPage.
        /// </summary>
        public bool isLoadingNewItems
        {
            get { return _isLoadingNewItems; }
            set
            {
                _isLoadingNewItems = value;
                OnPropertyChanged(nameof(isLoadingNewItems));
            }
        }


        /// <summary>
        /// Casts parGecerli with as, so the result is null when no parameters are set or they are
        /// of another type.
        /// </summary>
        public TParam? fnVerParTipli<TParam>() where TParam : class
        {
            return this.parGecerli as TParam;
        }

        public bool SECENEK_BoshNetijedeBileHepsiSecilebilsin { get; set; } = false;


        public object? parGecerli
        {
            get
            {
                return _parGecerli;

            }
            set
            {
                // Unhook the old object before hooking the new one, so a replaced parameter object
                // can no longer trigger searches and assigning the same object again leaves a
                // single handler.
                var eskiyen = _parGecerli;

                _parGecerli = value;

                if (eskiyen is System.ComponentModel.INotifyPropertyChanged eskiSearch)
                {
                    eskiSearch.PropertyChanged -= parSearch_PropertyChanged;
                }


                if (value is System.ComponentModel.INotifyPropertyChanged gelenSearch)
                {
                    gelenSearch.PropertyChanged += parSearch_PropertyChanged;
                }


                OnPropertyChanged(nameof(parGecerli));
            }
        }


        IList<AramaNetije_TekSatir>? _lstNetijeSetirler;
        public IList<AramaNetije_TekSatir>? lstNetijeSetirler
        {
            get { return _lstNetijeSetirler; }
            set
            {
                _lstNetijeSetirler = value;

                OnPropertyChanged(nameof(lstNetijeSetirler));

                // onCompleteYenileAramayi runs on every assignment, including null and the
                // temporary null that fnSetProvider(providerOrtak) sets.
                this.onCompleteYenileAramayi?.Invoke();


                // When isYokElemanBunda reports no elements the text shows 0, otherwise
                // value.Count; for paged providers fnLoadNextPage later replaces it with the
                // provider's TotalCount.
                if (value.isYokElemanBunda())
                {
                    fnUpdateBulunanItemYazisi(0);
                }
                else
                {
                    fnUpdateBulunanItemYazisi(value.Count);
                }
            }
        }

        /// <summary>
        /// Checked entries, passed to fnOlusturBulununlar_NormalSecildi when a selection is made.
        /// </summary>
        List<string> _lst_isaretliler = new List<string>();

        public List<string> lst_isaretliler
        {
            get { return _lst_isaretliler; }
            set
            {
                _lst_isaretliler = value;

                OnPropertyChanged(nameof(lst_isaretliler));
            }
        }

        public neAraniyor arananShey
        {
            get { return _arananShey; }
            set
            {
                _arananShey = value;
                OnPropertyChanged(nameof(hasSearchParams));
                OnPropertyChanged(nameof(hasSearchParamsOnTop));
                doToggleAfterArananSheyChanged?.Invoke();

                // The parameter pane starts open on wide screens and closed on Narrow ones; kinds
                // without search parameters always close it.
                if (this.hasSearchParams)
                {
                    if (OrtElzNonStatic.Instance.currentScreen == enScreenSize.Narrow)
                    {
                        isParamsPaneOpen = false;
                    }
                    else
                    {
                        isParamsPaneOpen = true;
                    }
                }
                else
                {
                    isParamsPaneOpen = false;
                }



                // Drop the cached columns so the next lstColumns read rebuilds them for the new
                // kind, then notify that the show/hide visibility may have changed.
                this._lstColumns = null;
                this.isVisibleShowHideColumns = false;

            }
        }

        public bool SECENEK_AllowHyperlink { get; set; } = true;

        private List<ReportColumn>? _lstColumns;
        private bool _SECENEK_isCokluSecilebilir;
        private neAraniyor _arananShey;

        public List<ReportColumn> lstColumns
        {
            get
            {
                // Built lazily and cached in _lstColumns until arananShey changes again.
                if (_lstColumns == null)
                {
                    _lstColumns = new List<ReportColumn>();


                    // The name column becomes a hyperlink when the description supplies
                    // fn_wndAramaClick; a click finds the row from the cell's data context, checks
                    // SECENEK_AllowHyperlink at click time and passes the row Id and this view
                    // model.
                    if (slujGetDescription().fn_wndAramaClick != null)
                    {
                        ReportColumn.fnAddHyperlinkColumn(_lstColumns, this.slujGetDescription().stnsInfo.adi.header, nameof(AramaNetije_TekSatir.Adi), (x, e) =>
                        {
                            var srcLine = AvaCommon.UtilsAvaTorrizo.FromDataContext<AramaNetije_TekSatir>(x);
                            if (srcLine != null)
                            {
                                if (!SECENEK_AllowHyperlink)
                                {
                                    return;
                                }
                                slujGetDescription().fn_wndAramaClick?.Invoke(srcLine.Id, this);
                            }


                        }, _enAlign.begin).set_attachedProps_columnId("search_name");
                    }
                    else
                    {
                        ReportColumn.fnAddTextColumn(_lstColumns, this.slujGetDescription().stnsInfo.adi.header, nameof(AramaNetije_TekSatir.Adi), _enAlign.begin)
                                    .set_attachedProps_columnId("search_name");
                    }

                    // Extra columns bind to Ek1..Ek9 and stop at the first missing or hidden
                    // stnsInfo entry, so a gap hides every later column; e.g. entries 1 and 2
                    // visible and 3 hidden gives the columns Adi, Ek1 and Ek2.
                    for (int aralik = 1; aralik < 10; aralik++)
                    {
                        _InfoTekSutun? infSatir = this.slujGetDescription().stnsInfo[aralik];

                        if (infSatir == null || !infSatir.isVisible)
                        {
                            break;
                        }

                        ReportColumn.fnAddTextColumn(_lstColumns,
                            this.slujGetDescription().stnsInfo[aralik].header, "Ek" + aralik, _enAlign.begin)
                            .set_attachedProps_columnId("search_extra" + aralik);
                    }
                }


                return _lstColumns;
            }
        }

        /// <summary>
        /// The setter invokes doToggleAfterOptionCanSelectAll so the view can react; it raises no
        /// PropertyChanged.
        /// </summary>
        public bool SECENEK_isCokluSecilebilir
        {
            get { return _SECENEK_isCokluSecilebilir; }
            set
            {
                _SECENEK_isCokluSecilebilir = value;
                doToggleAfterOptionCanSelectAll?.Invoke();

            }
        }

        /// <summary>
        /// Returns _original_desc when it is set, otherwise the description derived from
        /// arananShey; columns, hyperlink behaviour and the show/hide id all go through here.
        /// </summary>
        public BazDbInfo.neAraniyorDesc slujGetDescription()
        {
            if (this._original_desc == null)
            {
                return this._desc;
            }

            return this._original_desc;
        }


        /// <summary>
        /// Any property change on the parameter object reruns the search; fnAramayiYenile must be
        /// assigned before such a change, because it is invoked with the null-forgiving operator.
        /// </summary>
        void parSearch_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            fnAramayiYenile!.Invoke();
        }

        /// <summary>
        /// Builds the search result from the kind, the multi-select flag, the row from
        /// doVer_selectedItem (null when that hook is unset) and lst_isaretliler.
        /// </summary>
        public _IslemSonucu fnSelectionWasMade()
        {
            AramaNetije_TekSatir? plckTheOne = this.doVer_selectedItem?.Invoke();

            var haGzl = BazDbInfo.neAraniyorDesc.fnOlusturBulununlar_NormalSecildi(
                 this.arananShey, this.SECENEK_isCokluSecilebilir, plckTheOne, lst_isaretliler);

            // A null result becomes the failure from fnCiktiHata_OzelDurumDevamEdilmesin;
            // otherwise the result goes into the success tag through an as-cast to I_Bulunanlar.
            if (haGzl == null)
            {
                return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();
            }

            return _IslemSonucu.verOlumluCevap().fnSetTag(haGzl as I_Bulunanlar);
        }

        /// <summary>
        /// Formats the localized found-items text with count, e.g. 0 after an empty result or the
        /// provider total after a page load.
        /// </summary>
        public void fnUpdateBulunanItemYazisi(long count)
        {
            BulunanItemYazisi = klYazi.Anx(klYazi.Anx_CLN(enYazilar.search_common_foundItemsCount), count);
        }

        /// <summary>
        /// Key for saved column visibility: "search_" plus the kind name from slujGetDescription(),
        /// so an _original_desc that is set also decides the key.
        /// </summary>
        public string fnGetShowHideColumnsId()
        {
            return "search_" + this.slujGetDescription().ArananShey.ToString();
        }

        /// <summary>
        /// Virtual-list path: the list is set to null first, so the setter runs twice and listeners
        /// see an empty state with count 0 before the MyVirtColl built with 100 arrives.
        /// </summary>
        public void fnSetProvider(providerOrtak yen_provider)
        {
            this.Provider = yen_provider;
            this.lstNetijeSetirler = null;
            MyVirtColl mycl = new MyVirtColl(yen_provider, 100);
            this.lstNetijeSetirler = mycl;
        }


        /// <summary>
        /// Initialized with null! and assigned by every fnSetProvider overload; fnLoadNextPage acts
        /// on its runtime type.
        /// </summary>
        _SearchProviderInner Provider { get; set; } = null!;

        /// <summary>
        /// Only serverProvider and chunkedProvider are paged here; with any other provider type
        /// this method does nothing.
        /// </summary>
        public async Task fnLoadNextPage()
        {
            if (this.Provider is serverProvider yen_provider)
            {
                this.isLoadingNewItems = true;
                var gzl = await yen_provider.fnLoadNextPage();
                this.isLoadingNewItems = false;

                // On failure the error is shown in a message box and the rows and the count text
                // are left as they were.
                if (gzl.IsFailure)
                {
                    await OnZalsafenPlatform.MsgBox_Hata(gzl.fnVerHataMesajini());
                }
                else
                {
                    var setirler = gzl.fnGetTag<List<AramaNetije_TekSatir>>();

                    if (setirler.isVarElemanBunda())
                    {
                        // Rows are appended through InvokeOnMainThread, since the list is the
                        // ObservableCollection passed to fnSetProvider and its change events reach
                        // the UI; the count shows the provider's TotalCount, not the number of
                        // rows loaded so far.
                        await OnZalsafenPlatform.InvokeOnMainThread(delegate
                        {
                            this.lstNetijeSetirler.AddRange(setirler);
                        });
                    }

                    fnUpdateBulunanItemYazisi(yen_provider.TotalCount);
                }
            }
            else if (this.Provider is chunkedProvider chunk_provider)
            {
                this.isLoadingNewItems = true;
                var gzl = await chunk_provider.fnLoadNextPage();
                this.isLoadingNewItems = false;

                if (gzl.IsFailure)
                {
                    await OnZalsafenPlatform.MsgBox_Hata(gzl.fnVerHataMesajini());
                }
                else
                {
                    var setirler = gzl.fnGetTag<List<AramaNetije_TekSatir>>();

                    if (setirler.isVarElemanBunda())
                    {
                        await OnZalsafenPlatform.InvokeOnMainThread(delegate
                        {
                            this.lstNetijeSetirler.AddRange(setirler);
                        });
                    }

                    fnUpdateBulunanItemYazisi(chunk_provider.TotalCount);
                }
            }


        }

        /// <summary>
        /// Paged path: the caller's collection becomes lstNetijeSetirler and the first page is
        /// loaded into it before the task completes.
        /// </summary>
        public async Task fnSetProvider(serverProvider yen_provider, ObservableCollection< AramaNetije_TekSatir> rows)
        {
            this.Provider = yen_provider;
            this.lstNetijeSetirler = rows;
            await fnLoadNextPage();
         
        }

        public async Task fnSetProvider(chunkedProvider yen_provider, ObservableCollection<AramaNetije_TekSatir> rows)
        {
            this.Provider = yen_provider;
            this.lstNetijeSetirler = rows;
            await fnLoadNextPage();
        }

        public static bool isForChunkedAramaProvider(neAraniyor aranan_shey)
        {
            var desc = BazDbInfo.verDescNeAraniyor(aranan_shey);

            bool isMatch = desc.NetijeTipAramanin == typeof(Kontragent) || desc.NetijeTipAramanin == typeof(Urun);


            isMatch = false;

            if (isMatch)
            {
                isMatch = OperatingSystem.IsAndroid();
            }



            return isMatch;
        }
    }
}
