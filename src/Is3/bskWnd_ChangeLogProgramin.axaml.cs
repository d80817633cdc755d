/*
 * Shows changelog and help texts either in the system's default handler for HTML files or in a
 * dialog that hosts a native web view. Each public entry point supplies a title, a text and a size
 * id to _fnDisplay. _fnDisplay turns Markdown into a full HTML page when asked, then branches:
 * desktop apps write the page to a temporary .html file and open it through the shell, while other
 * apps build this dialog with a myNativeWebView as its content. The dialog path awaits ShowDialog,
 * so callers resume only after it closes.
 */
using Avalonia.Controls;
using Avalonia.Platform;
using Is3.Behaviors;
using Is3.Islemler;
using Obnero.AutoUpdate;
using Obnero.Ortak;
using cyrivio;

namespace Is3;

public partial class bskWnd_ChangeLogProgramin : MyDialogPresenter
{
    public bskWnd_ChangeLogProgramin()
    {
        InitializeComponent();

        DoCloseOnEscape = true;

    }

    bskWnd_ChangeLogProgramin(string markdown, string title) : this()
    {
        this.Title = title;
    }

    static string fnMarkdown2Html(string markdown, string title)
    {
        // Markdig renders only the body fragment; the wrapper adds a UTF-8 meta tag and puts the
        // title, passed through SafeString, into the head.
        var body = Markdig.Markdown.ToHtml(markdown);
        body = $"<html><head><meta http-equiv='Content-Type' content='text/html;charset=UTF-8'><title>{title.SafeString()}</title></head><body>{body}</body></html>";

        return body;
    }

    ///<summary>Grid alanına HTML gösterir</summary>
    /// <param name="convertFromMarkdown">false ise içeride verilmiş olan string'i HTML olarak göstereceklidir.</param>
    static async Task _fnDisplay(string title,
                                                string markdown,
                                                string windowsSizeId,
                                                bool convertFromMarkdown = true)
    {
        var bodyToDisplay = markdown;

        // When convertFromMarkdown is false the string is shown unchanged, so it must already be
        // HTML, as with the changelog and the Excel template help.
        if (convertFromMarkdown)
            bodyToDisplay = fnMarkdown2Html(markdown, title);

        // The desktop branch returns before any window exists, so windowsSizeId is not used there.
        if (OrtElz.isDesktopApp)
        {
            var filepath = Helper_File.fnGetTempFileNameAndPath(".html");
            Helper_File.fnWriteAllText(filepath, bodyToDisplay);

            new System.Diagnostics.Process()
            {
                // UseShellExecute must be true so the operating system opens the .html file with
                // its associated program instead of trying to run it.
                StartInfo = new System.Diagnostics.ProcessStartInfo(filepath) { UseShellExecute = true }
            }.Start();
            return;
        }


        var wnd = new bskWnd_ChangeLogProgramin()
        {
            Title = title
        };

        // The size id is passed together with the window; both Excel template helps pass the same
        // id "markdown_exceltemplate".
        new BehaviorDlgPresenterSize_HyperlinkTiklandi(windowsSizeId, wnd: wnd);
        wnd.Content = new myNativeWebView(bodyToDisplay);
        
        MyDialogPresenter.LastPointerReleasedCoordinates = null;

        await wnd.ShowDialog();
    }

    public static async Task fnShowChangeLog()
    {
        await _fnDisplay("Changelog", History.fnChangeLogInHtml(), windowsSizeId: "markdow_changelog", convertFromMarkdown: false);
    }

    public static async Task fnShowHttpServerApiInfo()
    {
        var body = IcinCouchDb.verDocFromResource("http_api.md");
        await _fnDisplay("HTTP API", body, windowsSizeId: "markdown_httpapihelp");
    }

    public static async Task fnShowExternalReportingHelp()
    {
        var body = IcinCouchDb.verDocFromResource("external_reports_db.md");
        await _fnDisplay("External Reporting Database", body, windowsSizeId: "extrnl_rprt_db");
    }

    public static async Task fnShowExcelFaturaExportHelp()
    {
        await _fnDisplay("Invoice Excel template", VMler.vmFatura.fnExceleSablonuHelp(), windowsSizeId: "markdown_exceltemplate", convertFromMarkdown: false);
    }
    public static async Task fnShowToparFaturaExcelExportHelp()
    {
        await _fnDisplay("Group Invoice Excel template", VMler.vmPutevoyList.fnExceleSablonuHelp(), windowsSizeId: "markdown_exceltemplate", convertFromMarkdown: false);
    }

    public static async Task fnShowFileUploadHelp()
    {
        await _fnDisplay("File attachments", VMler.vmAyarlar_Genel.fnGetMarkupHelpAboutFileUpload(), windowsSizeId: "markdown_fileuploadhelp", convertFromMarkdown: true);
    }


    class myNativeWebView : NativeControlHost
    {
        readonly string html;

        public myNativeWebView()
        {
        }

        public myNativeWebView(string HTML)
        {
            this.html = HTML;
        }

        /// <summary>
        /// Uses the handle from fnCreateWebView only when html was given and the result is an
        /// IPlatformHandle.
        /// </summary>
        protected override IPlatformHandle CreateNativeControlCore(IPlatformHandle parent)
        {
            if (html != null)
            {
                var resultObj = OrtElz.GlobalFns.fnCreateWebView(html);
                if (resultObj != null)
                {
                    if (resultObj is IPlatformHandle retValIPlatformHandle)
                        return retValIPlatformHandle;
                }
            }

            // The parameterless constructor leaves html null, so such an instance always reaches
            // this base fallback.
            return base.CreateNativeControlCore(parent);
        }

        protected override void DestroyNativeControlCore(IPlatformHandle control)
        {
            base.DestroyNativeControlCore(control);
        }
    }
}
