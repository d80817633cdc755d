/*
 * A report view that hosts one of two report view models, chosen by the report type passed in, and
 * builds its data grid in code. The constructor picks the model, sets it as DataContext, and hooks
 * Loaded so that the first load builds the grid and later loads only scroll back to the row
 * remembered when the control was detached. A totals button shows the collection's total text in a
 * message box. Size changes are handled only while the control is attached, and they rebuild the
 * grid when the single-column setting has changed since the last build.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Is3.Filtre;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;
using System;
using LANTAFEN;

namespace Is3;

public partial class ucRpr_ListOf : UserControl
{
    /// <summary>
    /// Set on the first Loaded, so later Loaded events (after re-attaching) restore the scroll
    /// position instead of rebuilding the grid.
    /// </summary>
    bool _wasUcInitalized = false;
    private vmBase modelBu;
    private object? secili_satir;
    private DataGrid? grdRapor;
    private Behaviors.BehaviorDataGridColumnsShowHide behMy;

    private enAppPart typeOfReport;
    /// <summary>
    /// The single-column setting that was in effect at the last grid build. It stays null until the
    /// first build, so size changes before then never trigger a rebuild.
    /// </summary>
    bool? wasCalculatedSingleColumnScreen;

    public ucRpr_ListOf()
    {
        InitializeComponent();

        AttachedToVisualTree += OnEvent_AttachedToVisualTree;
        DetachedFromVisualTree += OnEvent_OnDetachedFromVisualTree;
    }

    public ucRpr_ListOf(enAppPart reportType) : this()
    {
        typeOfReport = reportType;

        // For any other report type, modelBu keeps its default null, and DataContext becomes null.
        if (reportType == enAppPart.Hasabat_Haryt_FakturalarynSanawy)
        {
            modelBu = new vmRapor_Faturalar();
        }
        else if (reportType == enAppPart.Hasabat_PullarynHereketleri)
        {
            modelBu = new vmRapor_ParaAkishi();
        }

        DataContext = modelBu;

        Loaded += (s, e) =>
        {
            if (_wasUcInitalized)
            {
                if (grdRapor != null && secili_satir != null)
                {
                    grdRapor.TryScrollToTopLeftOfView(secili_satir);
                }
                return;
            }
            _wasUcInitalized = true;
            fnSetUpDataGrid();
        };


        // Desktop wires Click and other platforms wire Tapped. Both handlers run the same steps.
        if (OrtElz.isDesktopApp)
        {
            btnNetijeSetiri.Click += async (x, e) =>
            {

                FilterableCollection? cLst = null;

                if (modelBu is vmRapor_Faturalar f)
                {
                    cLst = f.vc_Islemler;
                }
                else if (modelBu is vmRapor_ParaAkishi h)
                {
                    cLst = h.vc_Islemler;
                }

                // Nothing happens when there is no collection or its source is empty. A non-empty
                // source with blank total text shows the nothing-to-show error instead.
                if (cLst == null || cLst.SourceCollection.hasNoElements())
                {
                    return;
                }

                string s = cLst.sluj_toplam.SafeString();
                if (s.isBosh (true))
                {
                    await OrtElz.OnZalsafenPlatform.MsgBox_Hata(enYazilar.common_error_nothingToShow, null);
                }
                else
                {
                    // Each newline is doubled so the lines of the totals text are spaced apart in
                    // the message box.
                    await OrtElz.OnZalsafenPlatform.MsgBox_Basit(s.Replace(OrtElz.NEWLINE, OrtElz.NEWLINE_DOUBLE), null);
                }
            };

        }
        else
        {
            btnNetijeSetiri.Tapped += async (x, e) =>
            {

                FilterableCollection? cLst = null;

                if (modelBu is vmRapor_Faturalar f)
                {
                    cLst = f.vc_Islemler;
                }
                else if (modelBu is vmRapor_ParaAkishi h)
                {
                    cLst = h.vc_Islemler;
                }

                if (cLst == null || cLst.SourceCollection.hasNoElements())
                {
                    return;
                }

                string s = cLst.sluj_toplam.SafeString();
                if (s.isBosh(true))
                {
                    await OrtElz.OnZalsafenPlatform.MsgBox_Hata(enYazilar.common_error_nothingToShow, null);
                }
                else
                {
                    await OrtElz.OnZalsafenPlatform.MsgBox_Basit(s.Replace(OrtElz.NEWLINE, OrtElz.NEWLINE_DOUBLE), null);
                }
            };
        }
    }

    private void fnSetUpDataGrid()
    {
        // On a rebuild, the old grid's columns are cleared and the host content is emptied before
        // a new grid replaces it.
        if (grdRapor != null)
        {
            grdRapor.Columns.Clear();
            parcaSetirlerDataGrid.Content = null;
        }

        grdRapor = HelperDataGrid.fnNewReportDataGrid("vc_Islemler", true);
        var cols = ReportColumn.fnConstruct(typeOfReport, null);
        HelperDataGrid.fnConstructColumns(grdRapor, cols, typeOfReport);


        // Recording the setting here lets the size-change handler detect that the layout mode has
        // flipped since this build.
        wasCalculatedSingleColumnScreen = OrtElzNonStatic.Instance.sluj_doUseSingleColumnReports;

        behMy = new Behaviors.BehaviorDataGridColumnsShowHide(grdRapor, typeOfReport.ToString());
        parcaSetirlerDataGrid.Content = grdRapor;

        // Column widths are restored only after the grid has been placed in the host content.
        behMy.fn_restoreColumnWidths();
    }

    private async void TiklandiSearch(object? sender, RoutedEventArgs e)
    {
        await modelBu.I_KomutIslet_Islet(Is3.Islemler.enKomutIslet._Ara_Generic);
    }

    private async void TiklandiRecalculate(object? sender, RoutedEventArgs e)
    {
        if (typeOfReport == enAppPart.Hasabat_Haryt_FakturalarynSanawy)
        {
            await (modelBu as vmRapor_Faturalar).fnRecalculate();
        }
        else if (typeOfReport == enAppPart.Hasabat_PullarynHereketleri)
        {
            await (modelBu as vmRapor_ParaAkishi).fnRecalculate();
        }
    }

    private async void TiklandiShowHideColumns(object? sender, RoutedEventArgs e)
    {
        // Ignored while the app reports itself busy.
        if (OrtElzNonStatic.Instance.IsAppBusy == true)
        {
            return;
        }

        // The callback rebuilds the whole grid so the newly chosen columns take effect. The list
        // it receives is not used here.
        await HelperDataGrid.fnPromptShowHideColumns(typeOfReport, (lst) =>
        {
            fnSetUpDataGrid();
        });
    }

    private void OnEvent_AttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
    {
        SizeChanged += UcRprTek_SizeChanged;
    }

    private void OnEvent_OnDetachedFromVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
    {
        // Saves the selection before detaching so the next Loaded can scroll back to it.
        secili_satir = grdRapor?.SelectedItem;

        SizeChanged -= UcRprTek_SizeChanged;
    }

    private void UcRprTek_SizeChanged(object? sender, SizeChangedEventArgs e)
    {
        // Rebuilds only when this control's model is the active one, a grid has been built, and
        // the setting now differs from the one recorded. For example, recorded false and now true
        // triggers a rebuild, which then records true.
        if (
            UiUtils.AktifVm != null &&
            modelBu != null &&
            UiUtils.AktifVm.Equals(modelBu) == true &&
            wasCalculatedSingleColumnScreen.HasValue &&
            wasCalculatedSingleColumnScreen != OrtElzNonStatic.Instance.sluj_doUseSingleColumnReports)
        {
            fnSetUpDataGrid();
        }
    }

}
