using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Is3.Behaviors;
using Is3.Filtre;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using Obnero.Ortak.Arama;
using cyrivio;

namespace Is3
{
    /// <summary>
    /// The search window: the parameter panel of what is searched, the found rows, and OK / all.
    /// The search itself is the description's; this window only shows it and hands back the choice.
    /// </summary>
    public partial class wndArama : MyDialogPresenter
    {
        /// <summary>
        /// Set only by the constructor that takes parameters.
        /// </summary>
        vmArama buModel;
        /// <summary>
        /// The earlier search's result; it supplies the parameters and, in several-choice mode, the
        /// initial marks.
        /// </summary>
        I_Bulunanlar? _eskiAramaSonucu;
        /// <summary>
        /// Set by uz_ModifyParamsSinType and run in uz_Gozle on the parameters before their panel
        /// is built.
        /// </summary>
        Action<object>? _fnModifyParams;

        public wndArama()
        {
            InitializeComponent();
        }

        public wndArama(neAraniyor gozlenyanZat, I_Bulunanlar? eskiAramaSonucu, Func<string, object?>? fnGetterForTag, bool? isSmartphoneMode,
            Action<vmArama>? onCustomOk, Action<vmArama>? onExtrasClick, BazDbInfo.neAraniyorDesc original_desc)
        {
            InitializeComponent();
            DoCloseOnEscape = true;
            _eskiAramaSonucu = eskiAramaSonucu;

            buModel = new vmArama
            {
                fnTagGetter = fnGetterForTag,
                IsSmartphoneMode = isSmartphoneMode ?? false,
                OnCustomOk = onCustomOk,
                OnExtrasClick = onExtrasClick,
                _original_desc = original_desc,
            };
            buModel.fnAramayiYenile = fnAramayiYenile;
            buModel.fnInitializeColumns = fnInitializeColumns;
            // A change of what is searched rebuilds the columns, because they come from
            // lstColumns.
            buModel.doToggleAfterArananSheyChanged = fnInitializeColumns;
            // The All button and the tick column both follow the several-choice option, so the
            // columns are rebuilt when it changes.
            buModel.doToggleAfterOptionCanSelectAll = () => { btnHepsi.IsVisible = buModel.SECENEK_isCokluSecilebilir; fnInitializeColumns(); };
            buModel.doVer_selectedItem = () => grdNetije.SelectedItem as AramaNetije_TekSatir;
            buModel.doCloseSearch_afterSelection = Close;
            buModel.onTiklandiResult_Ok = fnSecildi;
            buModel.onTiklandiResult_All = fnHepsiSecildi;
            // Assigned after the callbacks are wired, so a setter that calls one of them finds it
            // already set.
            buModel.arananShey = gozlenyanZat;
            DataContext = buModel;
            MinHeight = buModel._desc.MinHeight;

            // Double tap, Enter and the OK button all go through onTiklandiResult_Ok, so an
            // OnCustomOk handler applies to each of them.
            grdNetije.DoubleTapped += (s, e) => buModel.onTiklandiResult_Ok?.Invoke();
            grdNetije.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter) buModel.onTiklandiResult_Ok?.Invoke();
            };

            // The instance is not kept; it is built only for its effect on this window.
            new BehaviorDlgPresenterSize_AraPenceresi(gozlenyanZat, this);
        }

        /// <summary>
        /// Returns this so the calls can be chained; it has an effect only when called before
        /// uz_Gozle.
        /// </summary>
        public wndArama uz_ModifyParamsSinType(Action<object>? fnModifyParams)
        {
            _fnModifyParams = fnModifyParams;
            return this;
        }

        /// <summary>
        /// Runs at once on the model, unlike the parameter modifier, which waits for uz_Gozle.
        /// </summary>
        public wndArama uz_ModifySecenekleri(Action<vmArama>? fnModifySecenekleri)
        {
            fnModifySecenekleri?.Invoke(buModel);
            return this;
        }

        /// <summary>
        /// Shows the window until a choice is made or it is closed; null means nothing was chosen.
        /// </summary>
        public async Task<I_Bulunanlar?> uz_Gozle(bool cokluAramaYapilsin)
        {
            buModel.SECENEK_isCokluSecilebilir = cokluAramaYapilsin;
            // The earlier marks are restored only while the marked list is empty, so marks that
            // were already set are kept.
            if (cokluAramaYapilsin && _eskiAramaSonucu != null && buModel.lst_isaretliler.isYokElemanBunda())
            {
                buModel.lst_isaretliler = _eskiAramaSonucu.GenelSonucListesi.ToList();
            }

            // Reuses the earlier search's parameters, else the description's defaults. The
            // modifier sees them before the panel and the DataContext get them.
            object par = _eskiAramaSonucu?.verParamsArama() ?? buModel._desc.fn_default_params_for_search();
            _fnModifyParams?.Invoke(par);
            ccParams.Content = fnVerParamsGorunusu(par);
            ccParams.DataContext = par;
            // The status chooser: over the list that fits the parameters, where the description has a status.
            cmbGostYanl.IsVisible = buModel.slujGetDescription().hasAktifStatus;
            // The first matching case wins; a parameter type that fits several cases gets the
            // first list.
            cmbGostYanl.ItemsSource = par switch
            {
                _AraPar_OrtakFatKasa => TiplerCols.lst_FatKasaStatuslariAramaIcin,
                AraPar_GaralamaFaktura => TiplerCols.lst_GaralamaYygnalanStatuslary,
                _ => TiplerCols.lst_ObjeStatuslariAramaIcin,
            };
            // Must be set before fnAramayiYenile, which does nothing while this is null.
            buModel.parGecerli = par;
            buModel.Title = buModel.doVer_Title?.Invoke() ?? buModel.slujGetDescription().FriendlyTypeName?.Invoke();

            // The search runs before the window opens, and NETIJE is read only after it closes.
            fnAramayiYenile();
            await ShowDialog();
            return buModel.NETIJE;
        }

        /// <summary>
        /// The parameter panel that belongs to the type of the search parameters; none for the
        /// kinds without a panel.
        /// </summary>
        Control? fnVerParamsGorunusu(object par)
        {
            // Without either flag there is no panel, whatever the parameter type.
            if (!buModel.hasSearchParams && !buModel.hasSearchParamsOnTop) return null;
            // The guarded AraPar_Urun and AraPar_GaralamaFaktura cases must stay above their
            // unguarded cases, or they would never be reached.
            return par switch
            {
                AraPar_Fatura => new wndArama_par_Fatura(),
                AraPar_Kasa => new wndArama_par_Kasa(),
                AraPar_Urun when buModel.IsSmartphoneMode && OrtElzNonStatic.Instance.isUrunAramaDokunmatikOzlerInMobile => new wndArama_par_UrunSadeceOzler(),
                AraPar_Urun => new wndArama_par_Urun(),
                AraPar_KAgent => new wndArama_par_KAgent(),
                AraPar_GaralamaFaktura garPar when garPar.tipGaralama == YrdStrFormat.Degeri(enTipGaralamanyn.Faktura_Bekleyen)
                                               || garPar.tipGaralama == YrdStrFormat.Degeri(enTipGaralamanyn.Kassa_Bekleyen) => new wndArama_par_GaramaBekleyen(),
                AraPar_GaralamaFaktura => new wndArama_par_Garalama(),
                AraPar_UmumySkidka => new wndArama_par_IskoGenel(),
                AraPar_Promo => new wndArama_par_Promo(),
                AraPar_Waka => new wndArama_par_Waka(),
                AraPar_Depder => new Evletec.wndArama_par_Defter(),
                AraPar_JenerikStringAdi => new wndArama_par_JenerikAdi(),
                _ => null,
            };
        }

        void fnAramayiYenile()
        {
            // Before uz_Gozle sets the parameters there is nothing to search with, so no provider
            // is set.
            if (buModel.parGecerli == null) return;
            buModel.fnSetProvider(new providerOrtak(buModel.arananShey, buModel.lst_isaretliler, buModel.parGecerli) { fnTagGetter = buModel.fnTagGetter });
        }

        /// <summary>
        /// Clears the grid first, so repeated calls rebuild the columns instead of adding to them.
        /// </summary>
        void fnInitializeColumns()
        {
            grdNetije.Columns.Clear();
            foreach (var stn in buModel.lstColumns)
            {
                if (stn.IsHyperlinkColumn)
                {
                    var stnBu = stn;
                    grdNetije.Columns.Add(new DataGridTemplateColumn
                    {
                        Header = stnBu.ColumnHeader?.Invoke(),
                        CellTemplate = new Avalonia.Controls.Templates.FuncDataTemplate<object>((item, _) => HelperDataGrid._fnMakeContent_Hyperlink(stnBu, item)),
                    });
                }
                else
                {
                    grdNetije.Columns.Add(new DataGridTextColumn
                    {
                        Header = stn.ColumnHeader?.Invoke(),
                        Binding = new Binding(stn.BindToProperty),
                    });
                }
                // Last() is the column just added in this loop.
                AttachedOzellikler.SetIdOzel(grdNetije.Columns.Last(), stn.AttachedProp_columnId);
            }

            // The ticks of the several-choice mode: a click toggles the row's IsMarked through the provider.
            // Shown first, it stands last in Columns, so the widths stored by index (fnSetColumnSizes) keep their columns.
            var stnIsaretli = new DataGridTemplateColumn
            {
                IsVisible = buModel.SECENEK_isCokluSecilebilir,
                CellTemplate = new Avalonia.Controls.Templates.FuncDataTemplate<object>((_, _) =>
                    new CheckBox { [!CheckBox.IsCheckedProperty] = new Binding(nameof(AramaNetije_TekSatir.IsMarked), BindingMode.TwoWay) }),
            };
            // Kept out of the show/hide menu; its visibility follows the several-choice option
            // only when the columns are rebuilt.
            AttachedOzellikler.SetAllowHideShow(stnIsaretli, false);
            grdNetije.Columns.Add(stnIsaretli);
            stnIsaretli.DisplayIndex = 0;

            // The columns shown or hidden (Tiklandi_ShowHideColumns) are kept for each kind of search.
            new BehaviorDataGridColumnsShowHide(grdNetije, buModel.fnGetShowHideColumnsId());
        }

        /// <summary>
        /// On failure the window stays open and NETIJE keeps its value. With OnCustomOk the handler
        /// decides about closing.
        /// </summary>
        void fnSecildi()
        {
            var sonuc = buModel.fnSelectionWasMade();
            if (sonuc.IsFailure) return;
            buModel.NETIJE = sonuc.fnGetTag<I_Bulunanlar>();
            if (buModel.OnCustomOk != null)
            {
                buModel.OnCustomOk(buModel);
                return;
            }
            Close();
        }

        void fnHepsiSecildi()
        {
            if (!buModel.SECENEK_isCokluSecilebilir) return;
            // An empty result is refused unless the option allows choosing all of it anyway.
            if (!buModel.SECENEK_BoshNetijedeBileHepsiSecilebilsin && buModel.lstNetijeSetirler.isYokElemanBunda()) return;
            // The cast with as makes a result of another type null, and the window still closes.
            buModel.NETIJE = BazDbInfo.neAraniyorDesc.fnOlusturBulunanlar_HepsiSecildi(buModel.arananShey, buModel.parGecerli,
                buModel.SECENEK_BoshNetijedeBileHepsiSecilebilsin, buModel.lstNetijeSetirler, buModel.lst_isaretliler) as I_Bulunanlar;
            Close();
        }

        void Tiklandi_Ok(object? sender, RoutedEventArgs e) => buModel.onTiklandiResult_Ok?.Invoke();

        void Tiklandi_Hepsi(object? sender, RoutedEventArgs e) => buModel.onTiklandiResult_All?.Invoke();

        /// <summary>
        /// Offers the columns that may be hidden, each ticked while shown; a choice turns its column over.
        /// </summary>
        async void Tiklandi_ShowHideColumns(object? sender, RoutedEventArgs e) =>
            await Obnero.Helper_AnaMenu.fnPopup_ContextMenu(grdNetije.Columns.Where(AttachedOzellikler.GetAllowHideShow)
                .Select(stn => Obnero.Helper_AnaMenu.ItemTek.fromShowHide(stn.Header.SafeString(), stn.IsVisible, gorunsun => stn.IsVisible = gorunsun)).ToList());

        void Tiklandi_Params(object? sender, RoutedEventArgs e) => buModel.isParamsPaneOpen = !buModel.isParamsPaneOpen;

        /// <summary>
        /// Widths are applied by position in Columns, and entries beyond either list's end are
        /// ignored. A width of zero or less keeps the current one. For example, [120, 0, 80] with
        /// two columns sets column 0 to 120 and leaves column 1.
        /// </summary>
        public void fnSetColumnSizes(List<double>? enler)
        {
            if (enler == null) return;
            for (int i = 0; i < enler.Count && i < grdNetije.Columns.Count; i++)
            {
                if (enler[i] > 0) grdNetije.Columns[i].Width = new DataGridLength(enler[i]);
            }
        }

        public List<double> fnGetColumnSizes()
        {
            // Widths are listed in Columns order, not display order, so the tick column comes
            // last, matching fnSetColumnSizes.
            return grdNetije.Columns.Select(bir => bir.ActualWidth).ToList();
        }
    }
}
