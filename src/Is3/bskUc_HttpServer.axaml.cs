/*
 * Binds the control to a new vmHttpServer view model and passes button clicks to it: start or stop
 * the server, clear the log on the main thread, and show the API info. It also keeps the log list
 * scrolled to the bottom as it grows.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;

namespace Is3;

public partial class bskUc_HttpServer : UserControl
{
    Is3.VMler.vmHttpServer modelBu;
    public bskUc_HttpServer()
    {
        InitializeComponent();
        modelBu = new Is3.VMler.vmHttpServer();
        this.DataContext = modelBu;
    }

    void TiklandiStartOrStopServer(object sender, RoutedEventArgs e)
    {
        modelBu.StarOrStopSever();
    }

    async void TiklandiClearTheLog(object sender, RoutedEventArgs e)
    {
        // The bound log collection is cleared on the main thread.
        await Obnero.Ortak.OrtElz.OnAishPlatform.InvokeOnMainThread(() =>
        {
            modelBu.lstLogMessages.Clear();
        });
    }

    async void TiklandiShowApiInfo(object sender, RoutedEventArgs e)
    {
        await bskWnd_ChangeLogProgramin.fnShowHttpServerApiInfo();
    }

    private void ListBox_ScrollChanged(object? sender, ScrollChangedEventArgs e)
    {
        if (e.Source is ScrollViewer scrollViewer)
        {
            var verticalChange = Math.Abs(e.ExtentDelta.Length);

            // Only a change in content extent triggers the scroll. A new log line that grows the
            // extent scrolls to the end, while the user dragging the scrollbar changes the offset
            // but not the extent.
            if (verticalChange > 0)
            {
                scrollViewer.ScrollToEnd();
            }
        }
    }
}
