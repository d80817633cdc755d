/*
 * Builds the program's parts (screens, reports, dialogs) and manages them as tabs. fnOpenThisPart
 * is the entry point: it checks permission, runs the parts that open a dialog or start an action
 * instead of a tab, reuses an open tab whose view model type matches, and otherwise builds the
 * content with fnMakeContent and adds it with fnPart_Add. Each tab carries only the view model as
 * DataContext, while the real UserControl is kept in _dic_parts_real under that view model's
 * UniqueId. When the selection changes, fnReactToCurrentItemChanging moves the selected part's
 * control into the topmost holder panel, and fnPart_Close removes a part from both the dictionary
 * and UiUtils.TabsOfTheApp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Is3;
using Is3.Converters;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tabalonia.Controls;
using Is3.VMler;
using cyrivio;
using Obnero.Ortak;
using VMler = Is3.VMler;

namespace LANTAFEN
{
    public static class AppParts
    {
        /// <summary>
        /// Maps vmBase.UniqueId of a part's DataContext to its UserControl. fnPart_Add fills it,
        /// fnPart_Close removes entries, and fnReactToCurrentItemChanging reads it by indexer, so
        /// the selected tab's id has to be present or the lookup throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<Guid, UserControl> _dic_parts_real = new Dictionary<Guid, UserControl>();

        /// <summary>
        /// Tries fnMakeContent_Inner first; only when that yields null does it fall back to the
        /// three Basga parts below, and any other part yields null, which fnOpenThisPart treats as
        /// nothing to open.
        /// </summary>
        public static async Task<UserControl> fnMakeContent(enAppPart app_part)
        {
            return await fnMakeContent_Inner(app_part) ?? (app_part switch
            {
                enAppPart.Basga_KodyUytgetmek => new ucSifreDegistir(),
                enAppPart.Basga_BuyrukUrunHazirla => new ucBuyrukUrunHazirla(),
                enAppPart.Basga_HttpServer => new bskUc_HttpServer(),
                _ => null
            }); ;
        }

        /// <summary>
        /// Creates a new control for the given part, or returns null when the part is not matched.
        /// For most report parts the control is created first and then
        /// vmRapor_Base.fnBeforeHesapla(app_part, true) is awaited before the control is returned.
        /// </summary>
        public static async Task<UserControl> fnMakeContent_Inner(enAppPart app_part)
        {
            UserControl result = null;
            switch (app_part)
            {
                case enAppPart.TerminalBasgaGec:
                    result = new ucBagSec(true);
                    break;
                case enAppPart.Basga_HarytlaryBirbadaUytgetmek:
                    result = new ucUrun_ToptanDegistir();
                    break;
                case enAppPart.Basga_MustleriBirbadaUytgetmek:
                    result = new ucMust_ToptanDegistir();
                    break;
                case enAppPart.Basga_Import_Haryt:
                    result = new ucUrunler_ImpExp();
                    break;
                case enAppPart.Basga_Import_Musderi:
                    result = new ucMusteriler_ImportExport();
                    break;
                case enAppPart.Basga_Gulplar:
                    result = new ucKilitler();
                    break;
                case enAppPart.Kart_Ambar:
                    result = new ucDepo();
                    break;
                case enAppPart.Kart_Edara:
                    result = new ucEdara();
                    break;
                case enAppPart.Kart_Defter:
                    result = new ucHesapGenel();
                    break;
                case enAppPart.Kart_IskoGenel:
                    result = new ucIskoGenel();
                    break;
                case enAppPart.Kart_Musderi:
                    result = new ucKAgent();
                    break;
                case enAppPart.Kart_OlcuGenel:
                    result = new ucOlcuGenel();
                    break;
                case enAppPart.Kart_PrinterGenel:
                    result = new ucPrinterGenel();
                    break;
                case enAppPart.Kart_PromoGenel:
                    result = new ucPromoGenel();
                    break;
                case enAppPart.Kart_Terminal:
                    result = new ucTerminal();
                    break;
                case enAppPart.Kart_Haryt:
                    result = new ucUrun();
                    break;
                case enAppPart.Kart_Walyuta:
                    result = new ucWalyuta();
                    break;
                case enAppPart.KassaHereketi_Normal:
                    result = new ucKasa();
                    break;
                case enAppPart.KassaHereketi_Topar:
                    result = new ucKasa_Topar();
                    break;
                case enAppPart.Faktura_Normal:
                    // The invoice view models live in OrtElz.VmlerGecerli and are created only
                    // when still null, so opening the same invoice kind again wraps the existing
                    // view model in a new ucFatura.
                    if (OrtElz.VmlerGecerli.fatNormalVm == null)
                        OrtElz.VmlerGecerli.fatNormalVm = new vmFatura_Dummy_Normal { isPreviewMode = false };
                    result = new ucFatura((vmFatura)OrtElz.VmlerGecerli.fatNormalVm);
                    break;
                case enAppPart.Faktura_Smartphone:
                    if (OrtElz.VmlerGecerli.fatPhoneVm == null)
                        OrtElz.VmlerGecerli.fatPhoneVm = new vmFatura_Dummy_Smartphone { isPreviewMode = false };
                    result = new ucFatura((vmFatura)OrtElz.VmlerGecerli.fatPhoneVm);
                    break;
                case enAppPart.Faktura_Dokunmatik:
                    if (OrtElz.VmlerGecerli.fatTouchVm == null)
                        OrtElz.VmlerGecerli.fatTouchVm = new vmFatura_Dummy_Dokunmatik { isPreviewMode = false };
                    var ucTouch = new ucFatura((vmFatura)OrtElz.VmlerGecerli.fatTouchVm);
                    // The touch-screen invoice is the only variant that hides its info panels.
                    ucTouch.fnInfoPanelleriGorunsun(false);
                    result = ucTouch;
                    break;
                case enAppPart.Faktura_PutevoyList:
                    result = new ucFatura_PutevoyList();
                    break;
                case enAppPart.Sazlayys_Global:
                    result = new ucAyar_Genel();
                    break;
                case enAppPart.Sazlayys_Local:
                    result = new ucAyar_Yerel();
                    break;
                case enAppPart.Hasabat_Yalnyslar:
                    result = new ucRprTek(app_part);
                    await vmRapor_Base.fnBeforeHesapla(app_part, true);
                    break;
                case enAppPart.Hasabat_Haryt_PraysListTsennik_Osen:
                    result = new ucKimlik();
                    break;
                case enAppPart.Hasabat_ImHereOnMap:
                    result = new ucRpr_ImHereMap(new vmRapor_TEK_Par_ImHereMap());
                    await vmRapor_Base.fnBeforeHesapla(app_part, true);
                    break;
                case enAppPart.Hasabat_Urun_Top10satislar:
                case enAppPart.Hasabat_Musderi_Top10satislar:
                case enAppPart.Hasabat_GirdejiCykdajy_Top10:
                case enAppPart.Hasabat_Pul_Top10hereketler:
                case enAppPart.Hasabat_SalesAndExpenses:
                    result = new ucRpr_PivotTable(app_part);
                    await vmRapor_Base.fnBeforeHesapla(app_part, true);
                    break;
                // These list reports return without the fnBeforeHesapla call the other reports
                // get.
                case enAppPart.Hasabat_Haryt_FakturalarynSanawy:
                case enAppPart.Hasabat_PullarynHereketleri:
                    result = new ucRpr_ListOf(app_part);
                    break;
                default:
                    // The other reports of this version are the generic ones: their entry names
                    // their default parameters.
                    if (BazDbInfo.descParcaProgramin.verDesc(app_part)?.RaporJenerik_fnDefaultParams != null)
                    {
                        result = new ucRprTek(app_part);
                        await vmRapor_Base.fnBeforeHesapla(app_part, true);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Order matters: idBu becomes a non-null string, permission is checked, then three parts
        /// that only show a dialog or export a file return early, and the HTTP server check, app
        /// exit and the error exports follow. Only what is left reaches tab handling. For example,
        /// Kart_Walyuta_Kurs opens the exchange rate dialog and never creates a tab.
        /// </summary>
        public static async Task fnOpenThisPart(enAppPart hangiParca, string idBu = null, Action<TabItem> afterTabItemLoaded = null)
        {
            var _desc = BazDbInfo.descParcaProgramin.verDesc(hangiParca);
            idBu = idBu.SafeString();
            // A failed permission check returns silently.
            if (OrtElz._IsVarIzinBuParcaya(_desc).IsFailure)
                return;

            if (hangiParca == enAppPart.Basga_ExternalReportsDbExport)
            {
                await _inner_show_dlg_externalreports_dbexport();
                return;
            }
            if (hangiParca == enAppPart.Kart_Walyuta_Kurs)
            {
                await _inner_show_dlg_currencyexchangerate();
                return;
            }

            if (hangiParca == enAppPart.Basga_Export_Haryt)
            {
                await VMler.vmImpExp_Urun.fnDoExportToFile();
                return;
            }

            // Stops when the check of this part against the HTTP server state asks for processing
            // to halt.
            if (await UzantilarOrtak.isHaltProcessingNeeded(Helper_Wpf.fnAnaMenu_IsAcilabilirBuParca_HttpServereGore(hangiParca), true))
            {
                return;
            }

            if (hangiParca == enAppPart.CikProgramdan)
            {
                UiUtils.DoReactToCloseAppRequest?.Invoke();
                return;
            }
            if (hangiParca is enAppPart.Hasabat_Yalnyslar_Excele_Faktura)
            {
                await vmRapor_TEK.fnYanlislariExcele(neAraniyor.Fatura);
                return;
            }
            if (hangiParca is enAppPart.Hasabat_Yalnyslar_Excele_Kassa)
            {
                await vmRapor_TEK.fnYanlislariExcele(neAraniyor.Kasa);
                return;
            }

            // Looks for an open tab whose DataContext type equals the descriptor's
            // vmTypeToUniquelyIdentify; when one is found it is only reselected below and no new
            // content is built.
            TabItem dokEklenen = UzantilarOrtak.fnConvertTo<TabItem>(fnWithThisVM_Get(_desc.vmTypeToUniquelyIdentify));
            // Switching terminal is allowed only when no tab is open; otherwise an error text is
            // shown. Before the new selector tab is added, the current terminal session is closed
            // behind a wait window and sessionCur is cleared. The tab is added with a null
            // descriptor, so it gets no title and the __ENUST part.
            if (dokEklenen == null && hangiParca == enAppPart.TerminalBasgaGec)
            {
                if (UiUtils.TabsOfTheApp.isVarElemanBunda())
                {
                    await _IslemSonucu.fnCiktiHata(enYazilar.UI_EnUst_ilkiBilenPrograminHemmeParcalariniKapatin).isHaltProcessingNeeded(true);
                    return;
                }
                else
                {
                    await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
                    await clSessionControl.fnSessionClose(OrtElz.terminalCur);
                    await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
                    OrtElz.sessionCur = null;
                    dokEklenen = await fnPart_Add(await fnMakeContent(hangiParca), null);
                }
            }
            if (dokEklenen == null)
            {
                // Regular path: a part whose content builder returns null adds no tab and ends
                // here with nothing opened.
                UserControl ucBu = await fnMakeContent(hangiParca);
                if (ucBu != null)
                    dokEklenen = await fnPart_Add(ucBu, _desc);
            }

            if (dokEklenen != null)
            {
                // The id goes to the view model only when notNoId accepts it; the ??
                // Task.CompletedTask keeps the await valid when the DataContext is not a vmBase.
                if (OrtElz.notNoId(idBu))
                    await (OrtElz.VerDataContextAsVM<vmBase>(dokEklenen)?.onIdSecilince(idBu) ?? Task.CompletedTask);

                if (dokEklenen != fnCurrentPart_Get())
                    fnCurrentPart_Set(dokEklenen);

                // The callback runs only when a tab was found or added.
                afterTabItemLoaded?.Invoke(dokEklenen);
            }
        }

        /// <summary>
        /// Closes the tab given as babasi. Both holder getters must be set and return non-null,
        /// otherwise nothing happens. The selector tab (vmBagSec) is removed without asking its
        /// view model and, if no login has succeeded, the whole app is force-closed. Any other part
        /// first asks the platform whether its view model may close, stops an HTTP server view
        /// model, removes itself from the dictionary and tab list, and then notifies VmlerGecerli.
        /// </summary>
        public static async Task fnPart_Close(Control babasi)
        {
            if (UiUtils.fnGet_TopmostAppPartHolder == null || UiUtils.fnGet_TopmostTabControl == null)
                return;

            var dokIcerikHakiki = UiUtils.fnGet_TopmostAppPartHolder.Invoke();
            var dokMenajer = UiUtils.fnGet_TopmostTabControl.Invoke();
            if (dokIcerikHakiki == null || dokMenajer == null) return;

            if (babasi.DataContext is vmBagSec)
            {
                dokIcerikHakiki.Children.Clear();
                _dic_parts_real.Remove((babasi.DataContext as vmBase).UniqueId);
                UiUtils.TabsOfTheApp.Remove(babasi);
                if (!OrtElz.wasLoggedInSuccessfully)
                {
                    await OrtElz.OnZalsafenPlatform.fnForceCloseTheApp();
                    return;
                }
            }
            else
            {
                if (await UzantilarOrtak.isHaltProcessingNeeded(OrtElz.OnZalsafenPlatform.CanThisVmBeClosed(babasi.DataContext), true))
                    return;

                (babasi.DataContext as vmHttpServer)?.StopServer();

                // The holder is cleared only when its first child is the selected item.
                if (dokIcerikHakiki.Children.isVarElemanBunda())
                {
                    Control kim = dokIcerikHakiki.Children.Cast<Control>().First();
                    if (dokMenajer.SelectedItem != null && dokMenajer.SelectedItem == kim)
                        dokIcerikHakiki.Children.Clear();
                }
                _dic_parts_real.Remove((babasi.DataContext as vmBase).UniqueId);
                UiUtils.TabsOfTheApp.Remove(babasi);
                // With no tabs left, the holder is cleared whatever it shows.
                if (UiUtils.TabsOfTheApp.Count == 0)
                    dokIcerikHakiki.Children.Clear();
                OrtElz.VmlerGecerli.AfterAppParcasi_Ayirma(babasi.DataContext);
            }
            // The language menu is shown only when there is no active view model or the active one
            // is the selector (vmBagSec).
            OrtElzNonStatic.Instance.isVisibleLanguageMenu = UiUtils.AktifVm == null || UiUtils.AktifVm.GetType() == typeof(vmBagSec);

            OrtElz.fnGcCollect(1);
        }

        /// <summary>
        /// Requires a vmBase DataContext and throws otherwise. If the UniqueId is already stored,
        /// the first control stays in the dictionary. The tab gets its DataContext from the control
        /// and takes its title and part from the descriptor, or none and __ENUST when _desc is
        /// null.
        /// </summary>
        public static async Task<DragTabItem> fnPart_Add(UserControl ucBu, BazDbInfo.descParcaProgramin _desc)
        {
            if (!(ucBu.DataContext is vmBase))
                throw new Exception("DataContext of the AppPart is NULL");

            var userControlID = (ucBu.DataContext as vmBase).UniqueId;
            if (!_dic_parts_real.ContainsKey(userControlID))
                _dic_parts_real.Add(userControlID, ucBu);

            DragTabItem tab = new DragTabItem();
            OrtElz.fnOlustur_DataContextBaglantisini(tab, ucBu);
            var hangiParca = enAppPart.__ENUST;
            if (_desc != null)
                hangiParca = _desc.ReelParca;
            OrtElz.fnSetIsPreviewModeAndTitle(tab.DataContext, false, _desc?.Title, hangiParca);

            // Adding, selecting and the VmlerGecerli notification run together on the main thread,
            // in this order.
            await OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
            {
                UiUtils.TabsOfTheApp.Add(tab);
                AppParts.fnCurrentPart_Set(tab);
                OrtElz.VmlerGecerli.AfterAppParcasi_Ekleme(tab.DataContext);
            });

            OrtElzNonStatic.Instance.isVisibleLanguageMenu = UiUtils.AktifVm == null || UiUtils.AktifVm.GetType() == typeof(vmBagSec);
            return tab;
        }

        #region [def: yardimci fn's]

        /// <summary>
        /// Returns null when the getter is not set or gives no tab control.
        /// </summary>
        public static object fnCurrentPart_Get()
        {
            return UiUtils.fnGet_TopmostTabControl?.Invoke()?.SelectedItem;
        }

        /// <summary>
        /// A null argument is ignored; otherwise fnGet_TopmostTabControl must be set, since it is
        /// invoked without a null check.
        /// </summary>
        public static void fnCurrentPart_Set(object bunu)
        {
            if (bunu != null)
                UiUtils.fnGet_TopmostTabControl.Invoke().SelectedItem = bunu;
        }

        /// <summary>
        /// First lets the view model of the control now in the holder run
        /// ui_onBeforeDetachingFromUI, then swaps in the selected part's stored control. Every
        /// stored control gets IsVisible set: with parts A, B and C and B selected, A and C become
        /// hidden, B visible, and the holder holds only B.
        /// </summary>
        public static void fnReactToCurrentItemChanging()
        {
            if (UiUtils.fnGet_TopmostAppPartHolder == null || UiUtils.fnGet_TopmostTabControl == null) return;

            var dokIcerikHakiki = UiUtils.fnGet_TopmostAppPartHolder.Invoke();
            var dokMenajer = UiUtils.fnGet_TopmostTabControl.Invoke();
            if (dokIcerikHakiki == null || dokMenajer == null) return;

            if (dokIcerikHakiki.Children.isVarElemanBunda())
            {
                Control kim = dokIcerikHakiki.Children.FirstOrDefault();
                if (kim != null)
                {
                    vmBase kimDC = kim.DataContext as vmBase;
                    kimDC?.ui_onBeforeDetachingFromUI?.Invoke();
                }
            }

            var wasSelectedTabItem = fnCurrentPart_Get() as Control;
            if (wasSelectedTabItem != null)
            {
                var vmSelectedPart = wasSelectedTabItem.DataContext as vmBase;
                // A selected tab without a vmBase DataContext leaves the holder as it is.
                if (vmSelectedPart != null)
                {
                    dokIcerikHakiki.Children.Clear();

                    UserControl my_part = _dic_parts_real[vmSelectedPart.UniqueId];

                    OrtElz.DoForEach(_dic_parts_real.Values, uno =>
                    {
                        if (my_part.Equals(uno))
                            uno.IsVisible = true;
                        else
                            uno.IsVisible = false;
                    });

                    dokIcerikHakiki.Children.Add(my_part);
                }
            }

            OrtElz.fnGcCollect(1);
        }

        /// <summary>
        /// Matches on the exact runtime type, so a view model of a derived type is not found; a
        /// null type returns null, and the first matching tab is returned.
        /// </summary>
        public static object fnWithThisVM_Get(Type tip)
        {
            object onceVarmy = null;
            if (tip != null)
            {
                onceVarmy = UiUtils.TabsOfTheApp.Cast<Control>()
                                        .FirstOrDefault(bir => bir.DataContext.GetType() == tip);
            }
            return onceVarmy;
        }

        /// <summary>
        /// Closing goes through fnPart_Close, so the same can-close check and cleanup apply;
        /// nothing happens when no tab has a view model of type T.
        /// </summary>
        public static async Task fnWithThisVM_Close<T>()
        {
            var onceVarmy = fnWithThisVM_Get(typeof(T));
            if (onceVarmy != null)
            {
                if (onceVarmy is Control yas)
                {
                    await fnPart_Close(yas);
                }
            }
        }

        /// <summary>
        /// Shows the exchange rate editor in a modal dialog that closes on Escape, or by itself
        /// once an edit succeeds through fnKapatAfterSuccessfulEdit.
        /// </summary>
        private static async Task _inner_show_dlg_currencyexchangerate()
        {
            var ucKurs = new ucWalyuta_Kurs();
            ucKurs.modelBu.isPreviewMode = false;
            var wnd = new MyDialogPresenter
            {
                Title = klYazi.ToYazi(enYazilar.common_currency_exchangeRateSingular, false),
                DoCloseOnEscape = true,
                Background = RenkCevirici.BrCornsilk
            };
            wnd.Content = new MyBusyIndicator { Content = ucKurs };
            ucKurs.modelBu.fnKapatAfterSuccessfulEdit = () => wnd.Close();
            MyDialogPresenter.LastPointerReleasedCoordinates = null;
            await wnd.ShowDialog();
        }

        /// <summary>
        /// Shows the external reports database export in a modal dialog; the Closing handler calls
        /// uc.Closing on every close, Escape included.
        /// </summary>
        private static async Task _inner_show_dlg_externalreports_dbexport()
        {
            var uc = new ucExternalReportsDbExport();
            uc.modelBu.isPreviewMode = false;
            var wnd = new MyDialogPresenter
            {
                Title = klYazi.ToYazi(enYazilar.UI_EnUst_Baska_ExternalReportsDbExport, false),
                DoCloseOnEscape = true,
                Background = RenkCevirici.BrCornsilk
            };
            wnd.Content = new MyBusyIndicator { Content = uc };
            wnd.Closing += (sender, args) => uc.Closing();
            MyDialogPresenter.LastPointerReleasedCoordinates = null;
            await wnd.ShowDialog();
        }

        #endregion
    }
}
