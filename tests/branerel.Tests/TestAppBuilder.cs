using Avalonia;
using Avalonia.Headless;
using Avalonia.Themes.Fluent;

[assembly: AvaloniaTestApplication(typeof(branerel.Tests.TestAppBuilder))]

namespace branerel.Tests;

/// <summary>
/// The application the [AvaloniaFact] tests run in on the headless platform: a plain Application
/// with the Fluent theme, until the program's own App (Obnero.App) is in the build. It draws with Skia, as
/// the program does, so label printing can render to PDF.
/// </summary>
public class TestAppBuilder
{
    public class TestApp : Application
    {
        public override void Initialize()
        {
            Styles.Add(new FluentTheme());
        }
    }

    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<TestApp>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
}
