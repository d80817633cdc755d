/*
 * Shows an HTML string in a modal dialog that hosts a native web view sized to the main screen,
 * and lets callers react to page messages and to finished navigations. The static fnWebDlg builds
 * the dialog, stores the caller's callbacks, can add a button that saves the same HTML to a file,
 * then navigates and awaits the dialog. The instance methods pass web view events on to those
 * stored callbacks and keep the dialog's size in step with the main screen until it closes.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using UtilsTorrizo.Serialization;
using UtilsTorrizo;
using System.Threading.Tasks;
using Avalonia.Platform.Storage;
using Avalonia.Controls.Primitives;

using UtilsMisc;
using AvaCommon;
using Is3.Islemler;
using velleza;
using Serilog;
using Avalonia.Threading;
using Avalonia;
using cyrivio;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Platform;
using Avalonia.Styling;

namespace Is3
{
    public class TorrizoWebViewDlg : MyDialogPresenter
    {
        private NativeWebView _webView;
        /// <summary>
        /// Set by fnWebDlg through an object initializer, so it is still null while the constructor
        /// runs; the forwarding handlers allow for null.
        /// </summary>
        private Action<WebMessageReceivedEventArgs> _onWebMessageReceived;
        private Action<WebViewNavigationCompletedEventArgs> _onWebViewNavigationCompleted;

        public TorrizoWebViewDlg()
        {
            Title = string.Empty;
            DoCloseOnEscape = true;
            InitializeWebView();
        }

        private void InitializeWebView()
        {
            _webView = new NativeWebView
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                UserAgent = "Mozilla/5.0 (Avalonia App)"
            };

            Content = _webView;
            // This subscription to the long-lived screen-size event is undone in Closing; without
            // that, the closed dialog would stay referenced and keep being resized.
            OrtElzNonStatic.Instance.MainScreenSizeChanged += ChangedMainScreenSize;
            fnSetNativeSizes();

            Closing += (x, y) =>
            {
                OrtElzNonStatic.Instance.MainScreenSizeChanged -= ChangedMainScreenSize;
                _webView.WebMessageReceived -= _webView_WebMessageReceived;
                _webView.NavigationCompleted -= _webView_NavigationCompleted;
            };

            _webView.WebMessageReceived += _webView_WebMessageReceived;
            _webView.NavigationCompleted += _webView_NavigationCompleted;
        }

        private void ChangedMainScreenSize(object sender, EventArgs e) => fnSetNativeSizes();
        private void fnSetNativeSizes()
        {
            // Example: a 1920 by 1080 screen gives w 1914 and h 1074, so the dialog becomes 1854
            // by 1014, which is 66 smaller each way.
            double w = OrtElzNonStatic.Instance.currentScreenWidth - 6;
            double h = OrtElzNonStatic.Instance.currentScreenHeight - 6;

            this.Width = w - 60;
            this.Height = h - 60;
        }

        private void _webView_NavigationCompleted(object sender, WebViewNavigationCompletedEventArgs e) => _onWebViewNavigationCompleted?.Invoke(e);
        private void _webView_WebMessageReceived(object sender, WebMessageReceivedEventArgs e) => _onWebMessageReceived?.Invoke(e);

        public static async Task fnWebDlg(
            string html_payload,
            Action<WebMessageReceivedEventArgs> on_message_received = null,
            Action<WebViewNavigationCompletedEventArgs> on_navigation_completed = null,
            bool add_download_option = false,
            Action<TorrizoWebViewDlg> fn_modify = null
        )
        {
            try
            {
                TorrizoWebViewDlg wnd = new TorrizoWebViewDlg
                {
                    _onWebMessageReceived = on_message_received,
                    _onWebViewNavigationCompleted = on_navigation_completed
                };

                Button btnDownload;

                if (add_download_option)
                {
                    btnDownload = fnMakeDownloadButtonForDlgTitle();
                    btnDownload.Click += async (x, y) =>
                    {
                        var ret = await Helper_Excel.VerDosyaAdini_SaveIcin_HTML();
                        // A null result from the save prompt skips the write and shows no message.
                        if (ret != null)
                        {
                            if (await ExtnFile.fnWriteAllText(ret, html_payload))
                                HataBelirsiz.fnMesajEkle(enTorrizoWriting.DOSYA_YAZILDI);
                            else
                                HataBelirsiz.fnMesajEkle(enTorrizoWriting.DOSYA_YAZILAMADI);
                        }
                    };

                    // The button is added on TemplateApplied because gridRightCommandButtons is a
                    // template part, and it is only there after the template is applied.
                    wnd.TemplateApplied += (x, y) => { wnd.gridRightCommandButtons.Children.Add(btnDownload); };
                }


                // fn_modify runs before navigation and display, so a caller can still change
                // settings such as size or title.
                fn_modify?.Invoke(wnd);
                wnd._webView.NavigateToString(html_payload);
                await wnd.ShowDialog();
            }
            catch (Exception exc)
            {
                // Any failure while building, navigating or awaiting the dialog is reported as a
                // message and is not thrown to the caller.
                HataBelirsiz.fnMesajEkle(exc.Message);
            }
        }
    }
}
