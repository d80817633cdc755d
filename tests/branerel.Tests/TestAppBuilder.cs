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
            // The dialogs' look, which the program's theme includes too.
            Styles.Add(new Avalonia.Markup.Xaml.Styling.StyleInclude(new System.Uri("avares://branerel/"))
            {
                Source = new System.Uri("avares://branerel/004_cyrivio/src/MyDialogPresenter.axaml")
            });
        }
    }

    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<TestApp>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
}
