/*
 * Main window that enforces a single running instance on first load through a named mutex kept in
 * OrtElz.mutex. On close it asks the open tabs and then the user before ending the session,
 * serializing service data, releasing that same mutex and forcing the app to exit.
 */
using Avalonia.Controls;
using System;
using LANTAFEN;

namespace Obnero;

public partial class MainWindow : Window
{
    /// <summary>
    /// Guards the Loaded handler so the instance check runs once, even if Loaded fires again.
    /// </summary>
    bool _wasUcInitalized = false;
    public MainWindow()
    {
        InitializeComponent();

        this.Loaded += async (s, e) =>
        {
            if (_wasUcInitalized) return;
            _wasUcInitalized = true;

            if (Ortak.OrtElz.mutex == null)
            {
                // initiallyOwned is true, but the constructor grants ownership only if this call
                // creates the named mutex. If another instance created it first, this process does
                // not own it, which the check below detects.
                Ortak.OrtElz.mutex = new System.Threading.Mutex(true, Ortak.OrtElz._AppLocalMutexName);
            }

            // A zero timeout makes this a non-blocking test. It returns true when this process
            // already holds the mutex and false when another instance holds it, which leads to the
            // error message and a forced close.
            if (!Ortak.OrtElz.mutex.WaitOne(TimeSpan.Zero, true))
            {
                await Ortak.OrtElz.OnAishPlatform.MsgBox_Hata(Is3.enYazilar.onlySingleInstanceOfAppIsAllowed, Ortak.OrtElz.APP_NAME);
                await Ortak.OrtElz.OnAishPlatform.fnForceCloseTheApp();
            }

        };

        // The menu's Exit app closes the window, so it goes through the same close path below.
        UiUtils.DoReactToCloseAppRequest = Close;

        // Because the handler is async, the window reads e.Cancel when the handler reaches its
        // first await. Every path that must keep the window open therefore sets Cancel before
        // awaiting.
        this.Closing += async (s, e) =>
        {
            if (UiUtils.TopmostDlg != null)
            {
                e.Cancel = true;
                await Ortak.OrtElz.OnAishPlatform.fnOynatSetModalError();
                return;
            }

            // Without a session, Cancel stays false and the code goes straight to the shutdown
            // block at the end.
            if (Ortak.OrtElz.sessionCur != null)
            {
                e.Cancel = true;
                foreach (var _tb in UiUtils.TabsOfTheApp)
                {
                    // The first tab whose view model refuses to close stops the loop and leaves
                    // the close cancelled; tabs after it are not asked.
                    if (await Ortak.UzantilarOrtak.isHaltProcessingNeeded(Ortak.OrtElz.OnAishPlatform.CanThisVmBeClosed((_tb as Avalonia.Controls.Control)?.DataContext), true))
                    {
                        return;
                    }
                }


                if (await Ortak.OrtElz.OnAishPlatform.MsgBox_WasYesClicked(Is3.Dil.klYazi.ToYazi(Is3.enYazilar.wpf_doCloseTheAppQuestion)))
                {
                    await Ortak.OrtElz.OnAishPlatform.fnBeklePenceresi_Start(Is3.enYazilar.wpf_programIsClosing);
                    await Is3.clSessionControl.fnSessionClose(Ortak.OrtElz.terminalCur);
                    await Ortak.OrtElz.OnAishPlatform.fnBeklePenceresi_Stop();
                    // The window has already taken the cancelled result by now. Clearing Cancel
                    // here only lets the block below run and force the exit itself.
                    e.Cancel = false;
                }

            }

            // Reached on a close without a session, or after the user confirmed. A declined
            // confirmation keeps Cancel true and skips all of this.
            if (!e.Cancel)
            {
                try
                {
                    // Serializing before the mutex is released means the save finishes before
                    // another instance can acquire the mutex.
                    Is3.Islemler.OrtElzNonStatic.fn_sluj_doSerialize();


                    Ortak.OrtElz.mutex?.ReleaseMutex();
                    await Ortak.OrtElz.OnAishPlatform.fnForceCloseTheApp();
                }
                catch (Exception ex)
                {


                }
                
            }
        };


    }
}
