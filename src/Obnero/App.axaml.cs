using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Presenters;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.Media;
using Avalonia.Media.TextFormatting;
using Avalonia.Styling;
using Obnero.ExternalReporting.FlatFileExport;
using Obnero.Ortak;
using System;
using System.Threading.Tasks;
using LANTAFEN;

namespace Obnero;

    public partial class App : Application
    {

    public static Action fnForceCloseTheApp {  get; set; }

    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
        // The message box's background (MessageBox.axaml asks for it): the dialogs' own.
        Resources["KeyColorBackground"] = cyrivio.Helpers.DlgBrushes.Instance.DialogBackground;

        // Note: this is where the macOS startup happens:
        if (OperatingSystem.IsMacOS() || OperatingSystem.IsLinux())
        {
            this.Name = OrtElz.APP_NAME;  // Task Manager name in MacOs
            var nativeMenu = new NativeMenu();
            NativeMenu.SetMenu(this, nativeMenu);
        }

        OrtElz.isClientServerVersion = false;

#if  CLIENT_SERVER_APP
        OrtElz.isClientServerVersion = true;
#endif // CLIENT_SERVER_APP

        LANTAFEN.Startup.Initialize_TheApp();

        RequestedThemeVariant = Avalonia.Styling.ThemeVariant.Light;

        ParquetSanitizationValidator.VerifySanitizationLogic();
    }

    public override void OnFrameworkInitializationCompleted()
        {
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                // PLATFORM-SPECIFIC: macOS shutdown handling
                if (OperatingSystem.IsMacOS())
                {
                    desktop.ShutdownRequested += (s, e) =>
                    {
                        e.Cancel = false; // Allow normal Cmd+Q shutdown
                    };
                }

                var wnd = new MainWindow();
                UiUtils.fnAddEssentialHandlers(wnd);

                // Explicit theme class: 
                if (OperatingSystem.IsWindows() && Environment.OSVersion.Version.Major >= 10)
                {
                    wnd.Classes.Add("zalsafenMaterialWindow");
                    wnd.Classes.Add("windows-platform-fix");

                    if (OrtElz.isMobileApp)
                    {
                        wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        wnd.WindowState = WindowState.Normal;
                        wnd.Width = 392;
                        wnd.Height = 796;
                    }
                }
                else
                {
                    wnd.Classes.Add("zalsafenMaterialWindowLinux");
                }

                desktop.MainWindow = wnd;

                UiUtils.DoSetMainWindowTitle = (string title) =>
                {

                    Is3.Islemler.OrtElzNonStatic.Instance.appTitle = title;

                };

                UiUtils.DoCloseMainWindow = () =>
                {
                    wnd.Close(); // for desktop apps
                };

            }
            else if (ApplicationLifetime is ISingleViewApplicationLifetime singleViewPlatform)
            {
                var wnd = new MainView();

                UiUtils.fnAddEssentialHandlers(wnd);

                singleViewPlatform.MainView = wnd;

            }

            base.OnFrameworkInitializationCompleted();
        }

    }
