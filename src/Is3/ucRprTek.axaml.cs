/*
 * Hosts one report screen, whose kind is held in vmRapor_TEK.TipRaporun. It shows a parameter
 * control chosen per report type inside parUcBabasi and, for every type except
 * Hasabat_SuWagtkyYagday, a DataGrid of results. A change to TipRaporun raises PropertyChanged,
 * which runs fnSetUpParamsUI and then fnOlusturNetijePanelini, so the controls follow the type.
 * ButtonHesapla_Click awaits fnHesapla and then updates the extra-info button. Column rebuilds
 * save and restore widths through one shared BehaviorDataGridColumnsShowHide. The static fnOpen…
 * helpers open a report part as a tab, fill its parameter view model and can calculate at once.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Threading;
using Is3.Behaviors;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LANTAFEN;
using Evletec;

namespace Is3
{
    public partial class ucRprTek : BaseUserControl
    {
        /// <summary>
        /// Created by fnSetUpParamsUI the first time a type other than Hasabat_SuWagtkyYagday is
        /// set. While only that type has been shown it stays null, and fnOlusturNetijePanelini then
        /// returns without doing anything.
        /// </summary>
        private DataGrid grdRapor;
        /// <summary>
        /// Created in the parameterless constructor and used as DataContext. Every callback below
        /// reads it, so it must be set before they are assigned.
        /// </summary>
        private readonly vmRapor_TEK buModel;
        /// <summary>
        /// Holds the grid's selected row, saved when the control leaves the visual tree, so a later
        /// Loaded can scroll back to it.
        /// </summary>
        private object secili_satir = null;

        /// <summary>
        /// False until the first Loaded. After that, each Loaded is treated as a reattach that
        /// restores the scroll position instead of a first load.
        /// </summary>
        private bool _wasUcInitalized = false;

        /// <summary>
        /// Built once, on the first column build, keyed by the name of TipRaporun at that moment.
        /// Later builds reuse it even if TipRaporun has since changed.
        /// </summary>
        private BehaviorDataGridColumnsShowHide behMy;
        /// <summary>
        /// False only for Hasabat_SuWagtkyYagday, which shows containerShuwagtkyYagday instead of
        /// the grid. Column widths are restored only when this is true.
        /// </summary>
        public bool isGorunuyorGrid => !(this.buModel.TipRaporun == enAppPart.Hasabat_SuWagtkyYagday);

        public ucRprTek()
        {
            InitializeComponent();
            // The first Loaded only sets the flag. Each later one scrolls grdRapor to secili_satir
            // with TryScrollToTopLeftOfView, but only if both exist.
            this.Loaded += (s, e) =>
            {
                if (this._wasUcInitalized)
                {
                    if (this.secili_satir != null && this.grdRapor != null)
                        Islemler.Uzantilar.TryScrollToTopLeftOfView(this.grdRapor, this.secili_satir);

                    return;
                }
                this._wasUcInitalized = true;
            };

            this.buModel = new vmRapor_TEK();
            // Switches between the two result areas and sets the parameter control. The grid is
            // created only when parcaSetirlerDataGrid has no children, so switching types back and
            // forth keeps a single grid instance.
            this.buModel.fnSetUpParamsUI = () =>
            {
                if (this.buModel.TipRaporun == enAppPart.Hasabat_SuWagtkyYagday)
                {
                    // The show/hide-columns button is hidden here, which also makes
                    // TiklandiShowHideColumns do nothing for this type.
                    this.btn_showHide.IsVisible = false;
                    this.containerShuwagtkyYagday.IsVisible = true;
                    this.parcaSetirlerDataGrid.IsVisible = false;
                }
                else
                {
                    this.btn_showHide.IsVisible = true;

                    if (this.parcaSetirlerDataGrid.Children.isYokElemanBunda())
                    {
                        // The new grid is stored in grdRapor before it is added, so the next
                        // fnOlusturNetijePanelini call can build its columns.
                        this.grdRapor = HelperDataGrid.fnNewReportDataGrid(isComesFromCreatingNewUC: true);
                        this.parcaSetirlerDataGrid.Children.Add(this.grdRapor);
                    }

                    this.containerShuwagtkyYagday.IsVisible = false;
                    this.parcaSetirlerDataGrid.IsVisible = true;
                }

                // Each listed type gets a new parameter control, replacing the previous Child. A
                // type not listed here leaves the old control in place.
                switch (this.buModel.TipRaporun)
                {
                    case enAppPart.Hasabat_GirdejiCykdajy_FakturaGora:
                        this.parUcBabasi.Child = new ucRprTekPar_GelirGider_FaturaBazinda();
                        break;
                    case enAppPart.Hasabat_GirdejiCykdajy_HarydaGora:
                        this.parUcBabasi.Child = new ucRprTekPar_GelirGider_UrunBazinda();
                        break;
                    case enAppPart.Hasabat_GirdejiCykdajy_GaytarylanSatyslar:
                        this.parUcBabasi.Child = new ucRprTek_Par_GelirGider_GaytarylanSatyslar();
                        break;
                    case enAppPart.Hasabat_GirdejiCykdajy_SatyssyzWozwratlar:
                        this.parUcBabasi.Child = new ucRprTek_Par_GelirGider_WozwratlarSatyssyz();
                        break;
                    case enAppPart.Hasabat_BirGununNetijesi:
                        this.parUcBabasi.Child = new ucRprTekPar_GunSonucu();
                        break;
                    case enAppPart.Hasabat_Musderi_BirMusderininHereketleri:
                        this.parUcBabasi.Child = new ucRprTekPar_Must_BirininDurumu();
                        break;
                    case enAppPart.Hasabat_Musderi_KopMusderininYagdaylary:
                        this.parUcBabasi.Child = new ucRprTekPar_Must_CoklarinDurumu();
                        break;
                    case enAppPart.Hasabat_Musderi_DoglanGunler:
                        this.parUcBabasi.Child = new ucRprTekPar_Must_DogumGunler();
                        break;
                    case enAppPart.Hasabat_Musderi_MusderidenGelenHarytlarynGalany:
                        this.parUcBabasi.Child = new ucRprTekPar_Must_PrihodyndanGalanOstatok();
                        break;
                    case enAppPart.Hasabat_Musderi_WagtyGecenTolegler:
                        this.parUcBabasi.Child = new ucRprTekPar_Must_WagtyGecenTolegler();
                        break;
                    case enAppPart.Hasabat_PulBirDepderinHereketleri:
                        this.parUcBabasi.Child = new ucRprTekPar_Para_1DepderinHereketleri();
                        break;
                    case enAppPart.Hasabat_Pul_WalyutaKurslarynUytgemegi:
                        this.parUcBabasi.Child = new ucRprTekPar_Pul_WalyutuKursTarihi();
                        break;
                    case enAppPart.Hasabat_Haryt_AzalanHarytlar:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_Azalanlar();
                        break;
                    case enAppPart.Hasabat_Haryt_GaralamaFakturalarynSanawy:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_GaralamaFaturaListesi();
                        break;
                    case enAppPart.Hasabat_Haryt_HarytlarynHereketi:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_MalAkisi();
                        break;
                    case enAppPart.Hasabat_Haryt_Ostatok:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_Ostatok();
                        break;
                    case enAppPart.Hasabat_Haryt_OstatokDenesdir:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_OstatokKarsilastir();
                        break;
                    case enAppPart.Hasabat_Haryt_PraysList:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_PriceList();
                        break;
                    case enAppPart.Hasabat_Haryt_PraysListTsennik:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_PriceTag();
                        break;
                    case enAppPart.Hasabat_Haryt_YaramlylykMohletleri:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_SonKT();
                        break;
                    case enAppPart.Hasabat_Haryt_1HarydynHereketleri:
                        this.parUcBabasi.Child = new ucRprTekPar_Urun_TekUrunMalAkisi();
                        break;
                    case enAppPart.Hasabat_Audit:
                        this.parUcBabasi.Child = new ucRprTekPar_WakaAudit();
                        break;
                    case enAppPart.Hasabat_Yalnyslar:
                        this.parUcBabasi.Child = new ucRprTekPar_Yanlislar();
                        break;
                    case enAppPart.Hasabat_SuWagtkyYagday:
                        this.parUcBabasi.Child = new ucRprTekPar_SonDurum();
                        break;

                }
            };

            // Rebuilds the grid columns for the current TipRaporun from ReportColumn.fnConstruct
            // and the calculation parameters passed in, which are null when the call comes from a
            // type change. The grid is hidden during the rebuild and shown again at the end.
            this.buModel.fnOlusturNetijePanelini = (vmRapor_Base parBununlaHesaplandi) =>
            {
                DataGrid myRaporGrid = this.grdRapor;

                if (myRaporGrid == null)
                {
                    return;
                }

                myRaporGrid.IsVisible = false;

                // Widths are saved before Columns.Clear so they can be applied again to the new
                // columns. On the first build behMy is still null and nothing is saved.
                if (this.behMy != null)
                    this.behMy.fn_saveColumnWidths();

                myRaporGrid.Columns.Clear();

                List<ReportColumn> lstYeniDataGridColumns = ReportColumn.
                   fnConstruct(this.buModel.TipRaporun, parBununlaHesaplandi);

                HelperDataGrid.fnConstructColumns
                    (myRaporGrid, lstYeniDataGridColumns, this.buModel.TipRaporun);

                if (this.behMy == null)
                    this.behMy = new BehaviorDataGridColumnsShowHide
                        (myRaporGrid, this.buModel.TipRaporun.ToString());

                // Skipped for Hasabat_SuWagtkyYagday, even though grdRapor may still exist from an
                // earlier type.
                if (this.isGorunuyorGrid)
                    this.behMy.fn_restoreColumnWidths();

                myRaporGrid.IsVisible = true;

                // Records the single-column setting this build used. AfterSizeChanged compares
                // against it to decide whether to rebuild.
                this.wasCalculatedSingleColumnScreen = OrtElzNonStatic.Instance.sluj_doUseSingleColumnReports;
            };

            this.buModel.PropertyChanged += (gonderen, parlar) =>
            {
                // The order matters. Parameter setup may create grdRapor, which the column build
                // needs. If the build ran first with no grid, it would return and leave no
                // columns.
                if (parlar.PropertyName == nameof(vmRapor_TEK.TipRaporun))
                {
                    this.buModel.fnSetUpParamsUI?.Invoke();
                    this.buModel.fnOlusturNetijePanelini?.Invoke(null);
                }
            };
            // Desktop wires Click and other platforms wire Tapped. Both handlers do the same
            // thing: show sluj_toplam from the current result with each NEWLINE doubled, or an
            // error message when isBosh reports it empty. Nothing happens when there is no result
            // yet.
            if (OrtElz.isDesktopApp)
                this.btnNetijeSetiri.Click += async (x, e) =>
                {
                    if (this.buModel.NETIJE == null)
                        return;

                    string toplam = Uzantilar_String.SafeString(this.buModel.NETIJE.NetijeSetirlerFilterable?.sluj_toplam);
                    if (Uzantilar_String.isBosh(toplam, true))
                    {
                        await OrtElz.OnAishPlatform.MsgBox_Hata(enYazilar.common_error_nothingToShow);
                        return;
                    }

                    await OrtElz.OnAishPlatform.MsgBox_Basit(toplam.
                       Replace(OrtElz.NEWLINE, OrtElz.NEWLINE_DOUBLE));
                };
            else
                this.btnNetijeSetiri.Tapped += async (x, e) =>
                {
                    if (this.buModel.NETIJE == null)
                        return;

                    string toplam = Uzantilar_String.SafeString(this.buModel.NETIJE.NetijeSetirlerFilterable?.sluj_toplam);
                    if (Uzantilar_String.isBosh(toplam, true))
                    {
                        await OrtElz.OnAishPlatform.MsgBox_Hata(enYazilar.common_error_nothingToShow);
                        return;
                    }

                    await OrtElz.OnAishPlatform.MsgBox_Basit(toplam.
                       Replace(OrtElz.NEWLINE, OrtElz.NEWLINE_DOUBLE));
                };

            this.DataContext = this.buModel;

            // Saves the selection before the control is detached, so the reattach branch of Loaded
            // can scroll back to the same row.
            this.AfterDetachedFromVisualTree = () =>
            {
                this.secili_satir = this.grdRapor?.SelectedItem;
            };

            this.AfterSizeChanged = (e) =>
            {
                // Rebuilds only when this control's model is the active one and the single-column
                // setting differs from the one used at the last build. HasValue stays false until
                // the first build, so no rebuild happens before one.
                if (UiUtils.AktifVm != null && this.buModel != null && 
                    UiUtils.AktifVm.Equals(this.buModel) &&
                    this.wasCalculatedSingleColumnScreen.HasValue &&
                     this.wasCalculatedSingleColumnScreen.Value != OrtElzNonStatic.Instance.sluj_doUseSingleColumnReports)
                {
                    // Passes the parameters of the last calculation, so the new columns match the
                    // result already shown rather than a blank layout.
                    this.buModel.fnOlusturNetijePanelini?.Invoke(this.buModel.NETIJE?.parHesaplama);
                }
            };
        }

        /// <summary>
        /// Sets TipRaporun after this() has wired the PropertyChanged handler. When the setter
        /// raises that event, the parameter control and columns are built for parcaBu.
        /// </summary>
        public ucRprTek(enAppPart parcaBu) : this()
        {
            this.buModel.TipRaporun = parcaBu;
        }

        /// <summary>
        /// Runs the calculation, then shows btn_AdditionalInfo only when NETIJE exists and its
        /// OzetNetije_Additional passes isNotBoshOrMinus; otherwise the button is hidden. For
        /// Hasabat_SuWagtkyYagday, the separate view builds its own columns after the calculation.
        /// </summary>
        private async void ButtonHesapla_Click(object sender, RoutedEventArgs e)
        {
            await this.buModel.fnHesapla();
            if (this.buModel.NETIJE != null && this.buModel.NETIJE.OzetNetije_Additional.isNotBoshOrMinus())
            {
                this.btn_AdditionalInfo.IsVisible = true;
            }
            else
            {
                this.btn_AdditionalInfo.IsVisible = false;
            }
            if (this.buModel.TipRaporun == enAppPart.Hasabat_SuWagtkyYagday)
            {
                this.myShuwagtkyYagday.fnConstructColumns();
            }
        }

        /// <summary>
        /// The text comes from the button's Tag, which is bound to
        /// NETIJE.OzetNetije_Additional. Nothing is shown when it equals OrtElz.BOSH.
        /// </summary>
        private async void TiklandiAdditionalNetijeInfo(object sender, RoutedEventArgs e)
        {
            string moreInfo = Uzantilar_String.SafeString(OrtElz.FromTag<string>(sender));
            // Equal to OrtElz.BOSH means nothing was bound, and no message box is shown.
            if (moreInfo != OrtElz.BOSH)
            {
                await OrtElz.OnAishPlatform
                    .MsgBox_Basit(moreInfo, Is3.Dil.klYazi.ToYazi(enYazilar.other_additional_info, false));
            }
        }

        private void TiklandiShowHideParams(object sender, RoutedEventArgs e)
        {
            // Opens or closes the parameter pane by flipping its current state.
            this.mySplitView.IsPaneOpen = !this.mySplitView.IsPaneOpen;
        }

        private async void TiklandiShowHideColumns(object sender, RoutedEventArgs e)
        {
            // Ignored while the button is hidden, which is the case for Hasabat_SuWagtkyYagday,
            // and while the app is busy. The callback ignores the list it receives and rebuilds
            // the columns with the last calculation's parameters.
            if (this.btn_showHide.IsVisible && OrtElzNonStatic.Instance.IsAppBusy == false)
            {
                await HelperDataGrid.fnPromptShowHideColumns(this.buModel.TipRaporun, (List<string> lst) =>
                {
                    this.buModel.fnOlusturNetijePanelini?.Invoke(this.buModel.NETIJE?.parHesaplama);
                });

            }
        }

        /// <summary>
        /// Opens the report with one account and all customers selected. Returns without opening
        /// anything when id_defter is missing from Kesh or sluj_isYasakGecerliTerminalde flags it
        /// for the current terminal.
        /// </summary>
        public static async Task fnOpenMustCoklarinDurumu(string id_defter, bool doCalculateAfterOpening = true,
            Action<vmRapor_TEK_Par_Must_Cok> fnModifyParams = null)
        {
            if (Kesh.Get.IsYok<Hesap>(id_defter) || Islemler.Terminal.sluj_isYasakGecerliTerminalde<Hesap>(id_defter))
                return;

            // The parameters are filled in afterTabItemLoaded, once the tab and its model exist.
            // If the tab is null, every step is skipped.
            await AppParts.fnOpenThisPart(enAppPart.Hasabat_Musderi_KopMusderininYagdaylary, afterTabItemLoaded: async (TabItem dok) =>
            {
                if (dok != null)
                {
                    vmRapor_TEK model = OrtElz.VerDataContextAsVM<vmRapor_TEK>(dok);
                    var neyseCek = model.GecerliKomutHedefi as vmRapor_TEK_Par_Must_Cok;
                    neyseCek.fSonDurumuGoster = true;
                    // fnTekObjeListeHalinde turns the one id into the result list, and tekSecildi
                    // marks it as a single choice.
                    neyseCek.Depderler = new Bulunanlar<AraPar_Depder>()
                    {
                        lstSonuc = Obnero.Ortak.Uzantilar_String
                        .fnTekObjeListeHalinde(id_defter),
                        sonucTipi = enAramaSonucu.tekSecildi
                    };

                    // Selects every customer, with search filter gostYanl set from
                    // beraber_aktif_inaktif_yanlis.
                    neyseCek.Musderiler = new Bulunanlar<AraPar_KAgent>()
                    {
                        sonucTipi = enAramaSonucu.hepsiSecildi,
                        ParamsArama = new AraPar_KAgent()
                        {
                            gostYanl = YrdStrFormat.Degeri(enYanlisDogruSoftDelete.beraber_aktif_inaktif_yanlis),
                        }
                    };
                    // Runs after the defaults, so it can override any of them, and before
                    // fnHesapla, so its changes are part of the calculation.
                    fnModifyParams?.Invoke(neyseCek);
                    if (doCalculateAfterOpening)
                        await model.fnHesapla();
                }
            });
        }

        /// <summary>
        /// Opens one customer's movement report with a fixed date window. Returns without opening
        /// when id_must is missing from Kesh or blocked on this terminal.
        /// </summary>
        public static async Task fnOpenTekMustHarekets(string id_must, string id_hesap,
            bool doCalculateAfterOpening = true)
        {
            if (Kesh.Get.IsYok<Kontragent>(id_must) || Islemler.Terminal.sluj_isYasakGecerliTerminalde<Kontragent>(id_must))
                return;

            await AppParts.fnOpenThisPart(enAppPart.Hasabat_Musderi_BirMusderininHereketleri, afterTabItemLoaded: async (TabItem dok) =>
            {
                if (dok != null)
                {
                    vmRapor_TEK model = OrtElz.VerDataContextAsVM<vmRapor_TEK>(dok);
                    var neyseCek = model.GecerliKomutHedefi as vmRapor_TEK_Par_Must_Tek;
                    neyseCek.Id_Must = id_must;
                    neyseCek.fnSetHesapId(id_hesap);
                    // The window runs from four months before now to two months after. For
                    // example, opening in month 5 covers month 1 through month 7, at the current
                    // time of day.
                    neyseCek.TarihBas = DateTime.Now.AddMonths(-4);
                    neyseCek.TarihSon = DateTime.Now.AddMonths(+2);
                    if (doCalculateAfterOpening)
                        await model.fnHesapla();
                }
            });
        }

        /// <summary>
        /// Uses the same account checks and single-account selection as fnOpenMustCoklarinDurumu,
        /// but takes no hook to change the parameters.
        /// </summary>
        public static async Task fnOpenTekDefterAkislari(string id_defter, bool doCalculateAfterOpening = true)
        {
            if (Kesh.Get.IsYok<Hesap>(id_defter) || Islemler.Terminal.sluj_isYasakGecerliTerminalde<Hesap>(id_defter))
                return;

            await AppParts.fnOpenThisPart(enAppPart.Hasabat_PulBirDepderinHereketleri, afterTabItemLoaded: async (TabItem dok) =>
            {
                if (dok != null)
                {
                    vmRapor_TEK model = OrtElz.VerDataContextAsVM<vmRapor_TEK>(dok);
                    (model.GecerliKomutHedefi as vmRapor_TEK_Par_Para_1DepderinHereketleri).parDepder = new Bulunanlar<AraPar_Depder>()
                    {
                        lstSonuc = Obnero.Ortak.Uzantilar_String
                        .fnTekObjeListeHalinde(id_defter),
                        sonucTipi = enAramaSonucu.tekSecildi
                    };
                    if (doCalculateAfterOpening)
                        await model.fnHesapla();
                }
            });
        }
        public static async Task fnOpenOstatokHaryt(string id_ambar,
            bool doCalculateAfterOpening = true, Action<vmRapor_TEK_Par_Urun_Ostatok> modifyPar = null)
        {
            // The warehouse is checked only when id_ambar passes notNoId. Otherwise the report
            // opens without the cache or terminal check, and Depolar is still built from id_ambar.
            if (id_ambar.notNoId())
            {
                if (Kesh.Get.IsYok<Depo>(id_ambar) || Islemler.Terminal.sluj_isYasakGecerliTerminalde<Depo>(id_ambar))
                    return;
            }

            await AppParts.fnOpenThisPart(enAppPart.Hasabat_Haryt_Ostatok, afterTabItemLoaded: async (TabItem dok) =>
            {
                if (dok != null)
                {
                    vmRapor_TEK model = OrtElz.VerDataContextAsVM<vmRapor_TEK>(dok);
                    var pParams = (model.GecerliKomutHedefi as vmRapor_TEK_Par_Urun_Ostatok);
                    pParams.Depolar = new Bulunanlar<AraPar_Ambar>()
                    {
                        lstSonuc = Obnero.Ortak.Uzantilar_String.fnTekObjeListeHalinde(id_ambar),
                        sonucTipi = enAramaSonucu.tekSecildi
                    };

                    // Selects all products, with filter gostYanl set from
                    // beraber_aktif_inaktif_yanlis, as the customer list is in
                    // fnOpenMustCoklarinDurumu.
                    pParams.Urunler = new Bulunanlar<AraPar_Urun>()
                    {
                        sonucTipi = enAramaSonucu.hepsiSecildi,
                        ParamsArama = new AraPar_Urun()
                        {
                            gostYanl = YrdStrFormat.Degeri(enYanlisDogruSoftDelete.beraber_aktif_inaktif_yanlis),
                        }
                    };
                    // Applied after the default warehouse and product selections, so the caller
                    // can override either one before the optional calculation.
                    modifyPar?.Invoke(pParams);
                    if (doCalculateAfterOpening)
                        await model.fnHesapla();
                }
            });
        }

        /// <summary>
        /// Only Id_Urun is set. All other parameters keep the values the new tab's model starts
        /// with. Returns early when id_urun is missing from Kesh or blocked on this terminal.
        /// </summary>
        public static async Task fnOpenTekUrunHarekets(string id_urun, bool doCalculateAfterOpening = true)
        {
            if (Kesh.Get.IsYok<Urun>(id_urun) || Islemler.Terminal.sluj_isYasakGecerliTerminalde<Urun>(id_urun))
                return;

            await AppParts.fnOpenThisPart(enAppPart.Hasabat_Haryt_1HarydynHereketleri, afterTabItemLoaded: async (TabItem dok) =>
            {
                if (dok != null)
                {
                    vmRapor_TEK model = OrtElz.VerDataContextAsVM<vmRapor_TEK>(dok);
                    (model.GecerliKomutHedefi as vmRapor_TEK_Par_Urun_1HarydynHereketleri).Id_Urun = id_urun;
                    if (doCalculateAfterOpening)
                        await model.fnHesapla();
                }
            });
        }
    }
}
