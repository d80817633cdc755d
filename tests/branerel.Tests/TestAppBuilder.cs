using System.IO;
using Avalonia;
using Avalonia.Headless;

[assembly: AvaloniaTestApplication(typeof(branerel.Tests.TestAppBuilder))]
// One application for the whole run, as the program has one: its start-up (App.Initialize) runs once,
// and a test's windows are not torn down under work they have queued.
[assembly: AvaloniaTestIsolation(AvaloniaTestIsolationLevel.PerAssembly)]

namespace branerel.Tests;

/// <summary>
/// The application the [AvaloniaFact] tests run in on the headless platform: the program's own App
/// (Obnero.App: its theme, styles and start-up, LANTAFEN.Startup.Initialize_TheApp), as Program.cs
/// configures it, with the program's data folder in a fresh temp folder. It draws with Skia, as the
/// program does, so label printing can render to PDF.
/// </summary>
public class TestAppBuilder
{
    public static AppBuilder BuildAvaloniaApp()
    {
        Obnero.Ortak.OrtElz.YolDataStorage = Path.Combine(Path.GetTempPath(), "branerel_tests_" + System.Guid.NewGuid().ToString("N"));
        return AppBuilder.Configure<Obnero.App>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
    }
}
