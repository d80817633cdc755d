/*
 * Gives an Avalonia desktop UI the platform services the shared code asks for: message boxes, text
 * prompts, clipboard, file pickers, the window title, the background image, the busy overlay,
 * sounds, switching the UI language and running commands. Several methods call back through
 * OrtElz.OnAishPlatform rather than calling this instance directly, so nested calls go through
 * whichever platform object is registered there. State is mostly kept in shared holders (OrtElz,
 * OrtElzNonStatic.Instance, Kesh, AyarlarBaska); the class itself keeps only the cached default
 * background brush and the optional after-cache callback. Busy-overlay start and stop calls come
 * in pairs: both set IsAppBusy and AppBusyContent, and the text is always written on the UI
 * thread.
 */
using Avalonia.Controls;
using Avalonia.Input.Platform;
using Is3;
using Is3.Dil;
using Is3.Islemler;
using static Is3.Islemler.YerliAyar;
using Is3.Lisans;
using Is3.Tipler;
using Is3.VMler;
using cyrivio;
using static Is3.Lisans.Utils;
using AvaCommon;

namespace Obnero.Ortak;

public class Platform_Aish : I_PlatformZalsafen
{
    /// <summary>
    /// Passes the HDD key check to the license object and returns its result unchanged.
    /// </summary>
    public async Task<_IslemSonucu> AnahtarKontrolu_HDD2016()
    {
        return await OrtElz.Lisans._CheckInner_Anahtari_HDD();
    }

    /// <summary>
    /// Off Windows it returns the empty value and does not prompt. On Windows the prompt is
    /// prefilled with ForCouchDb's proposed location, and the user's edit is returned; a cancelled
    /// prompt gives null, which SafeString turns into a string.
    /// </summary>
    public async Task<string> fn_GetProposedCouchdbDabaseLocation()
    {
        if (OperatingSystem.IsWindows() == false)
            return OrtElz.BOSH;

        string proposedLocation = ForCouchDb.proposedDbAndViewLocation;
        proposedLocation = await OrtElz.OnAishPlatform.fn_PromptInput(klYazi.ToYazi(enYazilar.couchdb_serverConfig_directoryForDatabases), proposedLocation);

        return proposedLocation.SafeString();
    }

    public async Task AfterCacheInitiliaze()
    {
        // Id_Sentetik is stored before the custom hook runs, so the hook can already read it.
        OrtElz.Id_Sentetik = (await OrtElz.fnGetInstanceId()).Id_Sintetik.SafeString();
        AfterCacheInitiliazeCustom?.Invoke();
    }

    public async Task fnAboutProgram()
    {
        // Shows nothing while the app is busy, so the about box never appears over a running
        // operation.
        if (OrtElzNonStatic.Instance.IsAppBusy)
            return;

        string _slogan = "Solid & Simple. What else?";
        string s = await OrtElz.Lisans.fnGetTitle();
        // The text is built as the license title, a blank line, the slogan, a blank line, then the
        // name, contact lines and the build date appended in that order.
        s = s.Anx_NL().Anx_NL() + _slogan.Anx_NL().Anx_NL() + "SyvoVel".Anx_NL();
        s += "Web address: www.shop-portal.example".Anx_NL();
        s += "Contact info: info@shop-portal.example".Anx_NL();
        s += OrtElz.DerlenmeTarihi;

        // The caption reads as APP_NAME, the MINUS separator, then "v" followed by the version
        // number.
        await OrtElz.OnAishPlatform.MsgBox_Basit(s, OrtElz.APP_NAME + OrtElz.inProbel(OrtElz.MINUS) + "v" + OrtElz._ProgramVersionNo.ToString());
    }

    public async Task fnRefreshTitle()
    {
        // The title is built from the license title, then the open database name if there is a
        // connection, then the terminal name after login. Each extra part is joined with
        // inProbel(DIKCYZYK).
        string title = await OrtElz.Lisans.fnGetTitle();

        if (Helper_Couch.bagBu is not null)
            title += OrtElz.inProbel(OrtElz.DIKCYZYK) + Helper_Couch.bagBu.DbName;

        if (OrtElz.wasLoggedInSuccessfully)
        {
            Terminal term = OrtElz.terminalCur;
            string termName = klYazi.ToYazi(enYazilar.terminal_TipAdmin);
            // A terminal whose id is not a system id shows its cached name followed by its type in
            // brackets. A system id keeps the admin label.
            if (OrtElz.notSlujId(term.Id))
                termName = Kesh.Get._iSlujAdi<Terminal>(term.Id).Anx_SPC() + OrtElz.inBrackets(klYazi.fnTerminalTipi2Str((enTerminalTipi)term.Tipi));

            title += OrtElz.inProbel(OrtElz.DIKCYZYK) + termName;
        }

        // If no main-window title setter is registered, the title is built but never applied.
        LANTAFEN.UiUtils.DoSetMainWindowTitle?.Invoke(title);

    }

    /// <summary>
    /// Optional extra step run at the end of AfterCacheInitiliaze; when it is null, nothing more
    /// happens.
    /// </summary>
    public Action? AfterCacheInitiliazeCustom { get; set; }
    public async Task fnForceCloseTheApp()
    {
        OrtElz.GlobalFns.fnForceCloseTheApp();

    }

    /// <summary>
    /// Both overloads queue the work on the Avalonia UI thread at Input priority and return only
    /// after it has run, so callers on other threads can await UI changes.
    /// </summary>
    public async Task InvokeOnMainThread(Func<Task> bunu)
    {
        await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(bunu, Avalonia.Threading.DispatcherPriority.Input);
    }
    public async Task InvokeOnMainThread(Action bunu)
    {
        await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(bunu, Avalonia.Threading.DispatcherPriority.Input);
    }

    /// <summary>
    /// The topmost grid's own background, captured before any image replaces it. It is restored
    /// when the setting has no image or the image brush cannot be applied.
    /// </summary>
    private Avalonia.Media.IBrush? defaultBackground;
    public async Task fnSetBackground()
    {
        // The ??= captures the brush only on the first call. Later calls keep the original brush
        // even after an image brush has replaced it on the grid.
        defaultBackground ??= LANTAFEN.UiUtils.fnGet_TopmostGrid().Background;

        // A null bitmap from the stored setting means there is no image, and the default brush is
        // put back.
        var gmMetinImg = ResimIsle.ver_BimImg(AyarlarBaska.get_AyarBaska().fonSuraty);

        if (gmMetinImg == null)
            LANTAFEN.UiUtils.fnGet_TopmostGrid().Background = defaultBackground;
        else
        {
            try
            {
                // The tile rectangle is set in absolute units equal to the bitmap's pixel size, so
                // the image repeats at that size. For example, a 64×64 image is drawn again every
                // 64 units across and down.
                int largeWidth = gmMetinImg.PixelSize.Width;
                int largeHeight = gmMetinImg.PixelSize.Height;

                LANTAFEN.UiUtils.fnGet_TopmostGrid().Background = new Avalonia.Media.ImageBrush
                {
                    Source = gmMetinImg,
                    TileMode = Avalonia.Media.TileMode.Tile,
                    DestinationRect = new Avalonia.RelativeRect(0, 0, largeWidth, largeHeight, Avalonia.RelativeUnit.Absolute)
                };
            }
            catch (Exception ihata)
            {
                // Any failure while building or applying the brush puts the captured default
                // background back.
                LANTAFEN.UiUtils.fnGet_TopmostGrid().Background = defaultBackground;
            }
        }

    }

    /// <summary>
    /// A null or empty caption becomes APP_NAME. MsgBox_Basit uses the localized attention title in
    /// the same case.
    /// </summary>
    public async Task MsgBox_Hata(string mesaj, string? baslik = null)
    {
        baslik = baslik.SafeString();
        if (baslik == OrtElz.BOSH)
            baslik = OrtElz.APP_NAME;

        await cyrivio.MessageBox.ShowError(mesaj, baslik);

    }

    public async Task MsgBox_Basit(string msj, string? baslik = null)
    {
        baslik = baslik.SafeString();
        if (baslik == OrtElz.BOSH) baslik = klYazi.ToYazi(enYazilar.common_attentionTitle);

        await cyrivio.MessageBox.Show(msj, baslik);

    }

    /// <summary>
    /// A Yes/No box made by relabelling the OK and Cancel buttons of cyrivio.MessageBox. It returns
    /// true only when the result is OK, so closing the box any other way counts as No.
    /// </summary>
    public async Task<bool> MsgBox_WasYesClicked(string msj, string? baslik = null)
    {
        var window = new cyrivio.MessageBox()
        {
            TxtMessage =
            {
                Text = msj,
            },
            Title = klYazi.ToYazi(enYazilar.common_attentionTitle),

        };
        window.BtnOk.Content = klYazi.ToYazi(enYazilar.common_yesno_yes);
        window.BtnCancel.Content = klYazi.ToYazi(enYazilar.common_yesno_no);

        // The window title is always the attention text, so a given caption is put at the top of
        // the message body instead, followed by a blank line.
        if (baslik.SafeString() != OrtElz.BOSH)
            window.TxtMessage.Text = baslik.Anx_NL().Anx_NL().Anx(msj);

        // No is both the default button and the focused one, so pressing Enter answers No.
        window.BtnCancel.IsDefault = true;
        window.BtnCancel.Focus();

        var _ok = window.BtnOk;
        var _cancel = window.BtnCancel;

        // Left, Right and Tab swap focus between the two buttons. If no focused element can be
        // found, _cancel is assumed, so the first key press moves focus to Yes. Marking the event
        // handled keeps the keys from being processed further.
        window.OnKeyboardPreview = (olay) =>
        {
            if (_ok.IsDefault || _cancel.IsDefault)
            {
                if (olay.Key == Is3.Input.Key.Left || olay.Key == Is3.Input.Key.Right || olay.Key == Is3.Input.Key.Tab)
                {
                    // The focused element is looked up through the main grid's TopLevel, not
                    // through the dialog itself.
                    var other = TopLevel.GetTopLevel(LANTAFEN.UiUtils.fnGet_TopmostGrid())?.FocusManager?.GetFocusedElement() ?? _cancel;

                    if (other == _cancel)
                        _ok.Focus();
                    else
                        _cancel.Focus();

                    olay.SetWasHandled(true);
                }
            }
        };

        // Focus is set again once the window has loaded, because the earlier Focus call runs
        // before the window is shown.
        window.Loaded += (s, e) =>
        {
            _cancel.Focus();
        };

        // Awaits until the dialog closes; only then is Result read.
        await window.ShowDialog();

        return window.Result == cyrivio.MessageBoxResult.OK;
    }

    /// <summary>
    /// This overload and the next one differ only in whether the field starts with a default value.
    /// </summary>
    public async Task<string?> fn_PromptInput(string title)
    {
        return await _fnprompt_input_inner(title);
    }

    public async Task<string?> fn_PromptInput(string title, string data_default)
    {
        return await _fnprompt_input_inner(title, data_default);
    }

    /// <summary>
    /// Uses the same input window in password mode, with no default value.
    /// </summary>
    public async Task<string?> fn_PromptPassword(string title)
    {
        return await _fnprompt_input_inner(title, isPasswordPrompt: true);
    }

    /// <summary>
    /// Shared by the text, password and multiline prompts. It returns null when the window's result
    /// is null, otherwise the entered text, so callers can tell a cancel apart from an empty
    /// answer.
    /// </summary>
    private async Task<string?> _fnprompt_input_inner(string title, string? data_default = null, bool isPasswordPrompt = false)
    {

        var yen = new bskWndSingleLineInputWithValidation(data_default, isPasswordPrompt)
        {
            Title = title.SafeString(),
        };

        await yen.ShowDialog();

        if (yen.my_Netije == null)
            return null;

        return yen.my_Netije.SafeString();
    }

    /// <summary>
    /// Returns null when no grid getter is registered, the TopLevel has no clipboard, or the read
    /// throws. Exceptions are caught and not reported.
    /// </summary>
    public async Task<string?> Clipboard_GetText()
    {
        string? gelen = null;

        try
        {
            // Checks that the delegate is assigned before calling it to find the grid.
            if (LANTAFEN.UiUtils.fnGet_TopmostGrid != null)
            {
                if (TopLevel.GetTopLevel(LANTAFEN.UiUtils.fnGet_TopmostGrid())?.Clipboard is IClipboard clipboard)
                {
                    gelen = await clipboard.TryGetTextAsync();

                }
            }

        }
        catch (Exception h)
        {

        }

        return gelen;

    }

    /// <summary>
    /// Mirrors Clipboard_GetText: with no grid getter or no clipboard it does nothing, and failures
    /// are swallowed.
    /// </summary>
    public async Task Clipboard_SetText(string? text)
    {

        try
        {
            if (LANTAFEN.UiUtils.fnGet_TopmostGrid != null)
            {
                if (TopLevel.GetTopLevel(LANTAFEN.UiUtils.fnGet_TopmostGrid())?.Clipboard is IClipboard clipboard)
                {
                    await clipboard.SetTextAsync(text);

                }
            }

        }
        catch (Exception i)
        {

        }
    }

    /// <summary>
    /// Returns an Avalonia Color as object. Values outside the seven listed start from, and stay,
    /// Black.
    /// </summary>
    public object? ToPlatformColor(enRenk myColor)
    {
        Avalonia.Media.Color retCor = Avalonia.Media.Colors.Black;
        if (myColor == enRenk.Red)
            retCor = Avalonia.Media.Colors.Red;
        else if (myColor == enRenk.Black)
            retCor = Avalonia.Media.Colors.Black;
        else if (myColor == enRenk.Blue)
            retCor = Avalonia.Media.Colors.Blue;
        else if (myColor == enRenk.Green)
            retCor = Avalonia.Media.Colors.Green;
        else if (myColor == enRenk.Yellow)
            retCor = Avalonia.Media.Colors.Yellow;
        else if (myColor == enRenk.White)
            retCor = Avalonia.Media.Colors.White;
        else if (myColor == enRenk.Gold)
            retCor = Avalonia.Media.Colors.Gold;

        return retCor;
    }

    /// <summary>
    /// A non-empty argument is encoded directly. An empty one opens a prompt prefilled with the
    /// clipboard text, and an empty or cancelled answer returns without showing anything.
    /// </summary>
    public async Task fnShowQrCodeFromInput(string withThisData)
    {
        string? tmp = withThisData.SafeString();
        if (tmp.isBosh())
        {
            tmp = (await OrtElz.OnAishPlatform.Clipboard_GetText()).SafeString();

            tmp = (await OrtElz.OnAishPlatform.fn_PromptInput(klYazi.ToYazi(enYazilar.action_do_qrCodeFromInput), tmp.SafeString())).SafeString();
            if (tmp == OrtElz.BOSH)
                return;
        }

        // The code is rendered at 300×300 pixels and placed in a 320×320 control with a 20-unit
        // margin. The dialog title shows the encoded text, and Escape closes it.
        var barcode = Helper_ZXing.fnRenderBarcodeQrCode(ZXing.BarcodeFormat.QR_CODE, enPixel: 300, boyPixel: 300, tmp);
        barcode.Margin = new Avalonia.Thickness(20);
        barcode.Width = 320;
        barcode.Height = 320;

        await new MyDialogPresenter() { Title = tmp, DoCloseOnEscape = true, Content = barcode }.ShowDialog();
    }

    /// <summary>
    /// If some element has focus, focus is moved to the unfocus target button and, on desktop, back
    /// to that element. The focused control therefore loses focus before the command runs. On
    /// mobile the element is left unfocused.
    /// </summary>
    public void fnBeforeEkdKomutlari(enKomutIslet komut)
    {
        var _hangi_element = Helper_Avalonia.fnGetFocusManager(LANTAFEN.UiUtils.fnGet_TopmostGrid())?.GetFocusedElement();

        if (_hangi_element is null)
            return;

        LANTAFEN.UiUtils.fnGet_UnfocusTargetButton?.Invoke()?.Focus();

        if (OrtElz.isMobileApp == false)
            _hangi_element.Focus();
    }

    public async Task fnShowChangeLog()
    {
        await bskWnd_ChangeLogProgramin.fnShowChangeLog();
    }

    /// <summary>
    /// Checks only the direct children of the topmost grid, returning true for the first dialog
    /// presenter whose content is a wndArama. It returns false if the grid getter is missing or the
    /// grid is not a Grid.
    /// </summary>
    public async Task<bool> fnHasOpenWndArama()
    {
        if (LANTAFEN.UiUtils.fnGet_TopmostGrid != null)
        {
            if (LANTAFEN.UiUtils.fnGet_TopmostGrid() is Avalonia.Controls.Grid g)
            {
                foreach (var cur in g.Children)
                {
                    if (cur is MyDialogPresenter_Inner && ((MyDialogPresenter_Inner)cur).Content is wndArama)
                        return true;
                }
            }

        }

        return false;

    }

    /// <summary>
    /// Single-file open picker. It returns null when there is no TopLevel, the storage provider
    /// cannot open files, or nothing is picked; otherwise it wraps the first chosen file. The
    /// name/extension filter pairs are converted by Helper_Excel.
    /// </summary>
    public async Task<lantafenStorageItem?> VerDosyaAdini_OpenIcin_Generic(List<Ikili<string, List<string>>>? lstFilters = null)
    {
        var topLevel = TopLevel.GetTopLevel(LANTAFEN.UiUtils.fnGet_TopmostGrid());

        // Start async operation to open the dialog.
        if (topLevel is not null && topLevel.StorageProvider.CanOpen)
        {
            var file = await topLevel.StorageProvider.OpenFilePickerAsync(new Avalonia.Platform.Storage.FilePickerOpenOptions
            {
                AllowMultiple = false,
                FileTypeFilter = Helper_Excel.fnToFilePickerTypes(lstFilters)
            });

            if (file.isYokElemanBunda())
                return null;

            return new lantafenStorageItem(file[0]);
        }

        return null;
    }

    /// <summary>
    /// Save picker, with an optional suggested file name and an optional "name, separator,
    /// extension" filter. It returns null when there is no TopLevel, saving is not supported, or
    /// the dialog is cancelled.
    /// </summary>
    public async Task<lantafenStorageItem?> VerDosyaAdini_SaveIcin_Generic(string? filtre = null, string? defaultFileName = null)
    {
        var topLevel = TopLevel.GetTopLevel(LANTAFEN.UiUtils.fnGet_TopmostGrid());

        // Start async operation to open the dialog.
        if (topLevel is not null && topLevel.StorageProvider.CanSave)
        {
            var opt = new Avalonia.Platform.Storage.FilePickerSaveOptions();
            if (defaultFileName != null)
                opt.SuggestedFileName = defaultFileName;

            if (!filtre.isBosh())
            {
                // The filter is split on the first character of DIKCYZYK, so it must contain that
                // separator and yield at least two parts.
                List<string> ayiracli = Uzantilar_String.ParcalayarakVer(filtre.SafeString(), OrtElz.DIKCYZYK.SafeString().First()).ToList();

                string name = ayiracli[0].SafeString();
                // The extension part loses its first character. For example, ".xlsx" becomes
                // "xlsx", which is used both as the single file type choice and as the default
                // extension.
                string extension = ayiracli[1].SafeString().Substring(1);
                opt.FileTypeChoices = Helper_Excel.fnToFilePickerTypes([new Ikili<string, List<string>>() { Key = name, Value = new List<string>() { extension } }]);

                opt.DefaultExtension = extension;
            }

            var dosya = await topLevel.StorageProvider.SaveFilePickerAsync(opt);
            if (dosya == null)
                return null;


            return new lantafenStorageItem(dosya);
        }

        return null;
    }

    /// <summary>
    /// Runs synchronously in Utils and passes the serial-number flag through unchanged.
    /// </summary>
    public async Task<List<HardDrive>> fnGetHddDrives(bool withSerialNumbersOnly = true)
    {
        return Utils.fnGetHddDrives(withSerialNumbersOnly);
    }

    /// <summary>
    /// Asks for every drive, including those without serial numbers, and picks the first one with a
    /// non-empty SystemDrive. It returns that drive and its serial, or a pair of empty values when
    /// none qualifies.
    /// </summary>
    public async Task<Ikili<string, string>> fnGetIdForSystemDisk()
    {
        List<HardDrive> gelen = await OrtElz.OnAishPlatform.fnGetHddDrives(false);
        HardDrive? _drv = null;
        if (gelen.isVarElemanBunda())
            _drv = gelen.Where(bir => bir.SystemDrive.SafeString() != OrtElz.BOSH).FirstOrDefault();

        if (_drv == null)
            return new Ikili<string, string>(OrtElz.BOSH, OrtElz.BOSH);

        return new Ikili<string, string>(_drv.SystemDrive, _drv.SerialNo);

    }

    /// <summary>
    /// The current app part as reported by the view model of the active part control. It falls back
    /// to __ENUST when there is no part, the part is not a Control, or its DataContext is not a
    /// vmBase.
    /// </summary>
    public enAppPart CurrentAppPart
    {
        get
        {
            enAppPart enme = enAppPart.__ENUST;

            if (LANTAFEN.AppParts.fnCurrentPart_Get() is Avalonia.Controls.Control myse)
            {
                if (myse.DataContext is vmBase myvm)
                    enme = myvm.AppPartGecerli;
            }

            return enme;
        }
    }

    /// <summary>
    /// Ignored while the app is busy. Otherwise it offers the available languages in a popup with
    /// the current one checked. A choice is saved to the settings and made current, and only then
    /// are titles, type and app-part descriptions, system entity names and tooltips refreshed, so
    /// that they are rebuilt in the new language.
    /// </summary>
    public async Task fnChangeLanguageOfUI()
    {
        if (OrtElzNonStatic.Instance.IsAppBusy)
            return;

        List<Helper_AnaMenu.ItemTek> menuler = new();

        Helper_AnaMenu.ItemTek tepsi;
        foreach (Ikili<string, string> cur in _klYazi_Inner.fnGetAvailableLangs())
        {
            bool varMi = cur.Key == OrtElzNonStatic.Instance.slujUIlanguage;
            // The show/hide callback does nothing; only the item's Tag, the language key, is read
            // after the popup returns.
            tepsi = Helper_AnaMenu.ItemTek.fromShowHide(cur.Value, varMi, (deger) => { });
            tepsi.Tag = cur.Key;

            menuler.Add(tepsi);
        }

        var gelen = await Helper_AnaMenu.fnPopup_ContextMenu(menuler);
        if (gelen != null)
        {
            AyarlarBaska.set_AyarBaska((grk) =>
            {
                grk.uiLanguage = gelen.Tag.SafeString();
            });

            OrtElzNonStatic.Instance.slujUIlanguage = gelen.Tag.SafeString();
            klYazi.fnSetCurrentLanguage();

            await OrtElz.OnAishPlatform.fnRefreshTitle();

            if (LANTAFEN.UiUtils.AktifVm != null)
                LANTAFEN.UiUtils.AktifVm.TitleGecerli = LANTAFEN.UiUtils.AktifVm.TitleGecerli;

            TiplerCols.fnReInitializeTypes();
            BazDbInfo.descParcaProgramin.fnReInitializeAppParts();

            // The cached system account, warehouse, unit and printer records are renamed only when
            // the cache exists, since Kesh.Get would otherwise have nothing to return.
            if (Kesh.sluj_WasCacheInitialized)
            {
                BazDbInfo.EntityInfo._Atamalar_SlujObjeAdi(Kesh.Get.Tek<Hesap>(OrtElz.IdSluj.Defter));
                BazDbInfo.EntityInfo._Atamalar_SlujObjeAdi(Kesh.Get.Tek<Depo>(OrtElz.IdSluj.Depo));
                BazDbInfo.EntityInfo._Atamalar_SlujObjeAdi(Kesh.Get.Tek<Olcu_Birimi>(OrtElz.IdSluj.Olcu));
                BazDbInfo.EntityInfo._Atamalar_SlujObjeAdi(Kesh.Get.Tek<UmumyPrinter>(OrtElz.IdSluj.UmumyPrinter));
            }

            OrtElzNonStatic.Instance.printTo = OrtElzNonStatic.Instance.printTo;
            // These tooltips are cleared so none of them keeps text from the previous language.
            OrtElzNonStatic.Instance.ToolTip_Other = null;
            OrtElzNonStatic.Instance.ToolTip_Search = null;
            OrtElzNonStatic.Instance.ToolTip_Commands = null;
            OrtElzNonStatic.Instance.ToolTip_Terminal = null;
            OrtElzNonStatic.Instance.ToolTip_Password = null;
            OrtElzNonStatic.Instance.ToolTip_NewConnectionString = null;
        }
    }

    /// <summary>
    /// On first use each sound is extracted from embedded resources into the data storage folder,
    /// and from then on it is played from that file. Any failure, whether in extraction or
    /// playback, is silently ignored.
    /// </summary>
    public async Task fnPlaySound(string sound_name)
    {
        try
        {
            string dosPath = Path.Combine(OrtElz.YolDataStorage, sound_name);
            if (File.Exists(dosPath) == false)
            {
                MemoryStream bir_ms = Helper_Resurs.fnVer_Sesi(sound_name);
                File.WriteAllBytes(dosPath, bir_ms.ToArray());
            }

            await OrtElz.GlobalFns.fnPlayAudio(dosPath);
        }
        catch (Exception i)
        {
        }
    }

    /// <summary>
    /// Translates the enum text and passes it to the string overload.
    /// </summary>
    public async Task fnBeklePenceresi_Start(enYazilar yazi)
    {
        await fnBeklePenceresi_Start(klYazi.ToYazi(yazi));
    }

    /// <summary>
    /// Only a vmFatura can refuse to close, and only when its products may not be cleared. Every
    /// other data context gets a positive result.
    /// </summary>
    public _IslemSonucu CanThisVmBeClosed(object datacontext)
    {
        vmFatura fatVm = datacontext as vmFatura;
        if (fatVm is not null)
        {
            if (fatVm.sluj_isUrunsTemizlenebilir() == false)
                return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Fat_fatUrunleriTemizlenemezIzinYok);
        }


        return _IslemSonucu.verOlumluCevap();
    }

    /// <summary>
    /// A menu item that shows IDs through OrtElz.fnShowIDs when clicked.
    /// </summary>
    public object fnMenuItem_ShowIds()
    {
        return new Helper_AnaMenu.ItemTek()
        {
            hat = klYazi.ToYazi(enYazilar.action_do_showIDs),
            OnClick = async (y) =>
            {
                await OrtElz.fnShowIDs();
            }
        };
    }

    /// <summary>
    /// A null or empty list becomes empty and duplicates are removed. An item is returned only if
    /// at least one id remains, and clicking it stores that list as the copied products in Kesh.
    /// </summary>
    public object? fnMenuItem_KopyalaUrunleri(List<string> urunIdleri)
    {
        if (urunIdleri.isYokElemanBunda())
            urunIdleri = new List<string>();

        urunIdleri = urunIdleri.Distinct().ToList();
        if (urunIdleri.isVarElemanBunda())
        {
            return new Helper_AnaMenu.ItemTek()
            {
                hat = klYazi.ToYazi(enYazilar.clipboard_copySkuProductIds),
                OnClick = (y) =>
                {
                    Kesh.izinliUrunMust.lstCopiedUruns = urunIdleri;
                }

            };
        }

        return null;
    }


    /// <summary>
    /// DoNothing returns at once. ForceRefreshCache is handled here, refreshing only an initialized
    /// cache, and skips both the focus round-trip and the target. Every other command first does
    /// the focus round-trip and is then passed to the target view model if one exists.
    /// </summary>
    public async Task fnRunGlobalCommand(vmBase komutHedefi, enKomutIslet _hangi_komut)
    {
        if (_hangi_komut == enKomutIslet.xSluj_DoNothing)
            return;

        if (_hangi_komut == enKomutIslet.Baska_ForceRefreshCache)
        {
            if (Kesh.sluj_WasCacheInitialized)
                await Kesh.doRefreshCache(true);
            return;
        }

        OrtElz.OnAishPlatform.fnBeforeEkdKomutlari(_hangi_komut);

        // With no part open the command has no target, as a shortcut key has none (Kisayollar).
        if (komutHedefi != null)
            await komutHedefi.I_KomutIslet_Islet(_hangi_komut);
    }

    /// <summary>
    /// Passes null, so fnShowQrCodeFromInput always goes through the clipboard and the prompt.
    /// </summary>
    public object? fnMenuItem_QrCodeFromInput()
    {
        return new Helper_AnaMenu.ItemTek()
        {
            hat = klYazi.ToYazi(enYazilar.action_do_qrCodeFromInput),
            OnClick = async (y) =>
            {
                await OrtElz.OnAishPlatform.fnShowQrCodeFromInput(null);
            }

        };
    }

    /// <summary>
    /// This overload and the next two translate the enum text and forward to the string versions,
    /// keeping the same caption rules.
    /// </summary>
    public async Task MsgBox_Hata(enYazilar mesaj, string? baslik = null)
    {
        await MsgBox_Hata(klYazi.ToYazi(mesaj), baslik);

    }

    public async Task MsgBox_Basit(enYazilar msj, string? baslik = null)
    {
        await MsgBox_Basit(klYazi.ToYazi(msj), baslik);
    }

    public async Task<bool> MsgBox_WasYesClicked(enYazilar msj, string? baslik = null)
    {
        return await MsgBox_WasYesClicked(klYazi.ToYazi(msj), baslik);
    }

    // The label designer's (I_InnerPlatform) forms of the same boxes and prompts.
    public async Task MsgBox_Warning(string mesaj, string? baslik = null) => await MsgBox_Basit(mesaj, baslik);

    /// <summary>
    /// When no message is given, the localized save-to-Excel question is asked instead.
    /// </summary>
    public async Task<bool> MsgBox_Confirm_SaveToExcel(string? msg = null) => await MsgBox_WasYesClicked(msg ?? klYazi.ToYazi(enYazilar.common_qst_saveToExcelFile));

    /// <summary>
    /// When no message is given, the generic clear question is asked instead.
    /// </summary>
    public async Task<bool> MsgBox_Confirm_Clear(string? msg = null) => await MsgBox_WasYesClicked(msg ?? klYazi.ToYazi(enYazilar.action_do_clearGeneric));

    /// <summary>
    /// Uses the same input window as the other prompts.
    /// </summary>
    public async Task<string?> fn_PromptMultiline(string title, string? data_default = null) => await _fnprompt_input_inner(title, data_default);

    /// <summary>
    /// Each sound method below plays its own fixed file name through fnPlaySound on the UI thread.
    /// </summary>
    public async Task fnOynatSesBarkodTapylmady()
    {
        await InvokeOnMainThread(async () =>
        {
            await fnPlaySound("ses_barkodTapylmady.wav");

        });
    }

    public async Task fnOynatSesBarkodBulundu()
    {
        await InvokeOnMainThread(async () =>
        {
            await fnPlaySound("ses_barcodeWasFound.wav");

        });
    }

    public async Task fnOynatSesShipBell()
    {
        await InvokeOnMainThread(async () =>
        {
            await fnPlaySound("ses_shipBell.wav");

        });
    }

    public async Task fnOynatSesGaralamaGeldi()
    {
        await InvokeOnMainThread(async () =>
        {
            await fnPlaySound("ses_garalamaGeldi.wav");
        });
    }

    public async Task fnOynatSetModalError()
    {
        await InvokeOnMainThread(async () =>
        {
            await fnPlaySound("ses_modalError.wav");
        });
    }

    /// <summary>
    /// With no text given, the default please-wait text is shown. The busy flag is set first on the
    /// calling thread, and set again on the UI thread only if that first attempt threw. The content
    /// text is always written on the UI thread.
    /// </summary>
    public async Task fnBeklePenceresi_Start(string? yazi = null)
    {

        if (yazi.SafeString() == OrtElz.BOSH)
            yazi = klYazi.ToYazi(enYazilar.common_pleaseWaitProcessingIsDone);

        bool isOk = true;
        try
        {
            if (OrtElzNonStatic.Instance.IsAppBusy == false)
                OrtElzNonStatic.Instance.IsAppBusy = true;
        }
        catch (Exception hh)
        {
            isOk = false;
            // App maybe is not visible but some business continue, so warning yok, burada duruyoruz:
        }

        await OrtElz.OnAishPlatform.InvokeOnMainThread(() =>
        {
            if (isOk == false)
            {
                // App maybe is not visible but some business continue, so warning yok, burada duruyoruz:
                if (OrtElzNonStatic.Instance.IsAppBusy == false)
                    OrtElzNonStatic.Instance.IsAppBusy = true;
            }

            OrtElzNonStatic.Instance.AppBusyContent = yazi;

        });

    }

    /// <summary>
    /// Returns early when the app is not busy, so in that case the content text is not reset
    /// either.
    /// </summary>
    public async Task fnBeklePenceresi_Stop()
    {

        bool isOk = true;
        try
        {
            if (OrtElzNonStatic.Instance.IsAppBusy == false)
                return;

            OrtElzNonStatic.Instance.IsAppBusy = false;
        }
        catch (Exception hh)
        {
            isOk = false;
            // App maybe is not visible but some business continue, so warning yok, burada duruyoruz:
        }

        await OrtElz.OnAishPlatform.InvokeOnMainThread(() =>
        {

            // The flag is cleared again on the main thread only if the first attempt threw; if
            // that attempt succeeded, the flag is not written again.
            if (isOk == false)
                OrtElzNonStatic.Instance.IsAppBusy = false;

            // After stopping, the content is reset to the default please-wait text.
            OrtElzNonStatic.Instance.AppBusyContent = klYazi.ToYazi(enYazilar.common_pleaseWaitProcessingIsDone);

        });

    }
    /// <summary>
    /// An exception from sending is turned into an error result carrying its message, so callers
    /// always get a result.
    /// </summary>
    public async Task<_IslemSonucu> fnSendSms(string mesaj, string recipient)
    {
        try
        {
            return await OrtElz.GlobalFns.fnSendSms(mesaj, recipient);
        }
        catch (Exception ihata)
        {
            return _IslemSonucu.fnCiktiHata(ihata.Message);
        }

    }

    /// <summary>
    /// The local machine name, passed through SafeString.
    /// </summary>
    public string fnGetDeviceName()
    {
        return System.Environment.MachineName.SafeString();
    }

    public async Task fnRunExternalApp(string appPath)
    {
        try
        {
            // Only Windows, Linux and macOS start the process; on any other OS the method does
            // nothing.
            if (OperatingSystem.IsWindows() || OperatingSystem.IsLinux() || OperatingSystem.IsMacOS())
            {
                var process = new System.Diagnostics.Process()
                {
                    StartInfo = new()
                    {
                        FileName = appPath,
                        RedirectStandardError = true,
                        RedirectStandardOutput = true,
                        UseShellExecute = false
                    }
                };

                process.Start();
                // The call blocks until the external program exits; its output is redirected, read
                // and discarded, and any start failure is ignored.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
            }
        }
        catch { }
    }


    /// <summary>
    /// A fixed list of drive identifier strings, created once per instance; the getter returns that
    /// same list each time.
    /// </summary>
    public List<string> lstHddKeysLegit { get; } = new List<string>()
    {
        "150302JD100ACC2SY9WK",
        "8SVXJZ5STD8458QEF2YQ",
        "0000_0000_0000_0010_0008_0D02_005C_AD19.",
        "0000_0000_0000_0010_0008_0D02_005C_9779.",
        "WD-WX21E91MXF83",
        "50026B77831AE70D",
        "0000_0000_0000_0000_0026_B768_4C0D_A3E5.",
        
    };

}
