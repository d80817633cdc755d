/*
 * Avalonia user control that creates its own export view model, binds it as the DataContext, and
 * forwards the host's closing call and the button clicks to that model, while the help button
 * opens help through a static call.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Obnero;
using Obnero.ExternalReporting;

namespace Is3;

public partial class ucExternalReportsDbExport : UserControl
{
    public vmExportExternalReporting modelBu { get; private set; } = null!;


    public ucExternalReportsDbExport()
    {
        InitializeComponent();
        // The view model is created after InitializeComponent and then set as DataContext, so the
        // markup bindings resolve against this instance.
        modelBu = new vmExportExternalReporting();
        DataContext = modelBu;
    }

    public void Closing()
    {
        // The control does not call this itself; the hosting code must call Closing to pass it on
        // to the view model.
        modelBu.Closing();
    }

    private async void SelectDbPath_Clicked(object? sender, RoutedEventArgs e)
    {
        await modelBu.fnSelectDbPath();
    }

    private async void StartExport_Click(object? sender, RoutedEventArgs e)
    {
        await modelBu.fnDoExportToFile();
    }

    private async void TiklandiShowApiInfo(object? sender, RoutedEventArgs e)
    {
        await bskWnd_ChangeLogProgramin.fnShowExternalReportingHelp();
    }
}
