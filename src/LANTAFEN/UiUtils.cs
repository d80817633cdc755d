/*
 * A static hub that the host window configures by setting its delegate properties and by passing
 * its root view to fnAddEssentialHandlers. The input handlers registered there reset the idle
 * timer on every pointer or key event and pass key-down events to the dialog on top. Key-up events
 * go to shortcut handling for the selected tab's viewmodel, but only when no dialog is open.
 * TopmostDlg and AktifVm are recomputed from the delegates on every read, so both are null until
 * the host assigns them. fnAfterUiFirstLoaded does one-time setup after the first load, guarded by
 * a flag.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using cyrivio;
using Avalonia.Controls.Notifications;
using Avalonia.Input; // PointerPressedEventArgs için
using Avalonia.Interactivity; // RoutingStrategies için
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;

namespace LANTAFEN;

public static class UiUtils
{
    /// <summary>
    /// Set only at the very end of fnAfterUiFirstLoaded, so if an awaited step throws, a later call
    /// runs the whole setup again.
    /// </summary>
    static bool _was_initialized_after_first_ui_load;

    /// <summary>
    /// The host window assigns these. While a delegate is null, the properties derived from it
    /// return null.
    /// </summary>
    public static Func<Avalonia.Controls.Grid>? fnGet_TopmostGrid { get; set; } = null;
    public static Func<Avalonia.Controls.TabControl>? fnGet_TopmostTabControl { get; set; } = null;
    public static Func<Grid>? fnGet_TopmostAppPartHolder { get; set; } = null;
    public static Func<Avalonia.Controls.Button>? fnGet_UnfocusTargetButton { get; set; } = null;

    public static Action<string>? DoSetMainWindowTitle { get; set; } = null;
    public static Action<string>? fnNotifyOnNarrowScreen { get; set; } = null;
    public static Action? DoCloseMainWindow { get; set; } = null;
    public static Action? DoReactToCloseAppRequest { get; set; } = null;
    public static Action? DoOpenMainMenu { get; set; } = null;
    public static System.Collections.ObjectModel.ObservableCollection<Object>? TabsOfTheApp {get;set;} = null;

    public static ContentControl TopMostView {
        get;
        private set;
    } = default!;

    /// <summary>
    /// Stores the view and adds four bubbling handlers to it. Because handledEventsToo is false,
    /// input that a child control already handled never reaches them. Calling this twice registers
    /// duplicate handlers.
    /// </summary>
    public static void fnAddEssentialHandlers(ContentControl tothis)
    {
		TopMostView = tothis;
		
        tothis.AddHandler(InputElement.PointerPressedEvent, (s, e) =>
            {
                // The point is taken relative to the root view, so the dialog presenter receives
                // root coordinates.
                var p = e.GetCurrentPoint(tothis);
                MyDialogPresenter.LastPointerReleasedCoordinates = p;
				
				MyIdleTimeDetector.fnResetIdleTime();
            },
            RoutingStrategies.Bubble,
            handledEventsToo: false);

        tothis.AddHandler(InputElement.PointerMovedEvent, (s, e) =>
					{
						MyIdleTimeDetector.fnResetIdleTime();
					},
					RoutingStrategies.Bubble,
					handledEventsToo: false);
					
		tothis.AddHandler(InputElement.KeyDownEvent, (s, e) =>
					{
						MyIdleTimeDetector.fnResetIdleTime();
						// If no dialog is on top, the null-conditional skips forwarding and only
						// the idle reset runs.
						TopmostDlg?.Oldu_PreviewEvent_KeyDown(Helper_Keyboard.toEvent(e));
					},
					RoutingStrategies.Bubble,
					handledEventsToo: false);
					
		// Shortcuts are handled on key-up and only while no dialog is open. The async lambda means
		// the handler returns before fnKisayoluIsle completes.
		tothis.AddHandler(InputElement.KeyUpEvent, async (s, e) =>
					{
						if (TopmostDlg == null)
						{						
							await Kisayollar.fnKisayoluIsle(AktifVm, e);
							// AktifVm is read again after the await, so this check sees the state
							// left behind by the shortcut. If tabs exist but no active viewmodel
							// is found, a diagnostic message is recorded.
							if (AktifVm == null)
							{
								if (Obnero.Ortak.Uzantilar_String.isVarElemanBunda(TabsOfTheApp))
									HataBelirsiz.fnMesajEkle("dokMenajer.ItemsCount <> 0 AND I_KomutIslet is NULL in WindowAna_PreviewKeyDown");
							}
						
							// The context-menu (Apps) key opens the main menu and is marked
							// handled.
							if (e.Key == Key.Apps)
							{
								e.Handled = true;
								DoOpenMainMenu?.Invoke();
							}
						}
					},
					RoutingStrategies.Bubble,
					handledEventsToo: false);
    }
	
	public static async System.Threading.Tasks.Task fnAfterUiFirstLoaded(ContentControl tothis){
			if (_was_initialized_after_first_ui_load==false){
				// A notifier is created only when the host has not already supplied
				// fnNotifyOnNarrowScreen. It shows at most one item at a time, in the bottom-right
				// corner of the view's top level.
				if (fnNotifyOnNarrowScreen==null) {
						var myNotifier = new WindowNotificationManager(TopLevel.GetTopLevel(tothis))
												{ 
													Position = NotificationPosition.BottomRight,
													MaxItems = 1
												};
						
						fnNotifyOnNarrowScreen = (msj) =>
						{
							// Messages are shown only while the narrow-screen flag is set;
							// otherwise they are dropped.
							if (OrtElzNonStatic.Instance.sluj_isNarrowScreen)
									myNotifier.Show(new Avalonia.Controls.Notifications.Notification(OrtElz.BOSH, msj));    
						};
					}


				await Obnero.Ortak.OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
				{
					var onemli = ResimIsle.BosSurat;
				});    
				
				await Obnero.Ortak.OrtElz.OnZalsafenPlatform.fnSetBackground();
				
				// Bilgisayarın Saat Diliminin (UTC) farkının dakika olarak alınması
				var utcOffsetAsTimeSpan = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
				// The local UTC offset in whole minutes: UTC+3 gives 180, UTC+5:30 gives 330.
				int utcOffsetDakikada = (int)utcOffsetAsTimeSpan.TotalMinutes;
				// When the offset differs from the stored one, the user must confirm the zone.
				// Answering No force-closes the app. Answering Yes stores the new offset and
				// serializes it, so the question is not asked again on the next start.
				if (OrtElzNonStatic.Instance.utcOffsetInMinutes != utcOffsetDakikada)
				{
					if(await Obnero.Ortak.OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.Anx_CLN(enYazilar.other_timeZone_bilgisayardakiBudur) + klYazi.Anx_NL(klYazi.Anx_NL(TimeZoneInfo.Local.DisplayName)) + klYazi.ToYazi(enYazilar.other_timeZone_buInfoDogrumu)) == false)
						await Obnero.Ortak.OrtElz.OnZalsafenPlatform.fnForceCloseTheApp();
					else{
							OrtElzNonStatic.Instance.utcOffsetInMinutes = utcOffsetDakikada;
							OrtElzNonStatic.fn_sluj_doSerialize();
					}
				}
				
				_was_initialized_after_first_ui_load = true;
			}
    }

    /// <summary>
    /// En üstteki katmandaki diyalog.
    /// </summary>
    public static MyDialogPresenter? TopmostDlg {
        // Only the last child of the topmost grid is checked. If that child is not a
        // MyDialogPresenter_Inner, the result is null even when a dialog sits lower in the grid.
        get {
            var topGrid = fnGet_TopmostGrid?.Invoke();
            
            var lastChild = topGrid?.Children.LastOrDefault() as MyDialogPresenter_Inner;
            return lastChild?.Content as MyDialogPresenter;
        }
    }

	/// <summary>
	/// Seçili sekmenin viewmodel'i; üstte diyalog varsa null.
	/// </summary>
    public static vmBase? AktifVm {
        get {
            if (TopmostDlg != null) return null;

            // The selected tab item must itself be a Control whose DataContext is a vmBase; any
            // other item yields null.
            var myTab = fnGet_TopmostTabControl?.Invoke();
			return (myTab?.SelectedItem as Control)?.DataContext as vmBase;
        }
    }
	
	/// <summary>
	/// Replaces the shared theme font-size resource at application level. If no Application exists,
	/// the indexer call throws a NullReferenceException.
	/// </summary>
	public static void fnSetGlobalFontSize(double size)
    {
		// Avalonia'da Application.Current.Resources bir ResourceDictionary'dir.
        Avalonia.Application.Current!.Resources["ControlContentThemeFontSize"] = size;
    }
}
