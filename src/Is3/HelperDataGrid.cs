using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using Is3.Dil;
using Is3.Filtre;
using Is3.Islemler;
using Is3.Tipler;
using Is3.JenerikExcelExport;
using Obnero;
using Obnero.Ortak;
using static Obnero.Helper_AnaMenu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evletec.JenerikExcelExport;

namespace Is3;

/// <summary>
/// Builds the report grids from their ReportColumn lists, and asks the few report settings:
/// which columns are shown, and the page orientation before printing.
/// </summary>
public static class HelperDataGrid
{
    public class ReportPrintSettings
    {
        public bool IsVerticalPrint { get; set; } = true;
    }

    /// <summary>
    /// A read-only report grid whose rows are the filtered rows (ResultView) of the
    /// FilterableCollection at filterablePath of its data context; that collection is its Tag,
    /// the ITipi its header buttons filter and sort through.
    /// </summary>
    public static DataGrid fnNewReportDataGrid(string filterablePath = "NETIJE.NetijeSetirlerFilterable", bool isComesFromCreatingNewUC = false)
    {
        var grd = new DataGrid
        {
            AutoGenerateColumns = false,
            IsReadOnly = true,
            CanUserResizeColumns = true,
            CanUserReorderColumns = true,
            SelectionMode = DataGridSelectionMode.Single,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Stretch
        };
        grd.Bind(DataGrid.ItemsSourceProperty, new Binding(filterablePath + "." + nameof(FilterableCollection.ResultView)) { Mode = BindingMode.OneWay });
        grd.Bind(Control.TagProperty, new Binding(filterablePath) { Mode = BindingMode.OneWay });
        AttachedOzellikler.SetAllowSaveLayout(grd, isComesFromCreatingNewUC);
        return grd;
    }

    public static void fnConstructColumns(DataGrid grd, List<ReportColumn> cols, enAppPart tipRaporun)
    {
        foreach (var col in cols)
        {
            var sutun = new DataGridTemplateColumn
            {
                Header = col.ColumnHeader?.Invoke(),
                CellTemplate = new FuncDataTemplate<object>((item, _) => col.IsHyperlinkColumn ? _fnMakeContent_Hyperlink(col, item) : _fnMakeContent_Text(col, item)),
                IsVisible = true
            };
            if (col.InitialWidth > 0) sutun.Width = new DataGridLength(col.InitialWidth);
            if (col.DisplayIndex != null) sutun.DisplayIndex = col.DisplayIndex.Value;
            AttachedOzellikler.SetAllowHideShow(sutun, col.AllowShowHide);
            AttachedOzellikler.SetIdOzel(sutun, col.AttachedProp_columnId);
            AttachedOzellikler.SetBindingPath(sutun, col.AttachedProp_bindingPath.isBosh() ? col.BindToProperty : col.AttachedProp_bindingPath);
            AttachedOzellikler.SetAllowFilter(sutun, col.AttachedProp_allowFilter);
            AttachedOzellikler.SetAllowSort(sutun, col.AttachedProp_allowSort);
            // A column that may be filtered or sorted shows its header text with the header button beside it.
            if (col.AttachedProp_allowFilter || col.AttachedProp_allowSort)
                sutun.HeaderTemplate = new FuncDataTemplate<object>((baslik, _) => new StackPanel { Orientation = Orientation.Horizontal,
                    Children = { new TextBlock { Text = baslik?.ToString(), VerticalAlignment = VerticalAlignment.Center }, new bskUcExcelFilterHeaderButton() } });
            grd.Columns.Add(sutun);
        }
    }

    static HorizontalAlignment _fnHiza(ReportColumn col) => col.Align switch
    {
        _enAlign.center => HorizontalAlignment.Center,
        _enAlign.end => HorizontalAlignment.Right,
        _ => HorizontalAlignment.Left
    };

    static Binding _fnBinding(ReportColumn col) => new Binding(col.BindToProperty)
    {
        Mode = BindingMode.OneWay,
        Converter = col.Converter as IValueConverter
    };

    static Control _fnCerceve(ReportColumn col, object item, Control icerik)
    {
        if (col.fnToolTip != null) ToolTip.SetTip(icerik, col.fnToolTip());
        if (col.BackgroundHexColorProperty.isBosh()) return icerik;
        var cerceve = new Border { Child = icerik };
        cerceve.Bind(Border.BackgroundProperty, new Binding(col.BackgroundHexColorProperty)
        {
            Converter = new FuncValueConverter<string, IBrush>(hex => hex.isBosh() ? null : Brush.Parse(hex))
        });
        return cerceve;
    }

    static Control _fnMakeContent_Text(ReportColumn col, object item)
    {
        if (col.CustomContent != null)
            return _fnCerceve(col, item, new ContentControl { Content = col.CustomContent(item), HorizontalAlignment = _fnHiza(col) });
        var yazi = new TextBlock { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = _fnHiza(col), Margin = new Thickness(3, 0, 3, 0) };
        yazi.Bind(TextBlock.TextProperty, _fnBinding(col));
        return _fnCerceve(col, item, yazi);
    }

    /// <summary>
    /// A link button for one row: its tag carries the row for the click handler, and it is
    /// disabled where the column says the row's link cannot be clicked.
    /// </summary>
    public static Control _fnMakeContent_Hyperlink(ReportColumn col, object bound_item)
    {
        var btn = new Button
        {
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = col.DoesHyperlinkFillColumn ? HorizontalAlignment.Stretch : _fnHiza(col)
        };
        btn.Classes.Add("aishhyperlink");
        btn.Tag = bound_item;
        if (col.CustomContent != null) btn.Content = col.CustomContent(bound_item);
        else btn.Bind(ContentControl.ContentProperty, _fnBinding(col));
        if (col.CanHyperlinkBeClicked != null) btn.IsEnabled = col.CanHyperlinkBeClicked(bound_item);
        // The handlers read the row from the sender (its data context or tag), so the button is passed.
        btn.Click += (s, e) => col.OnHyperlinkClick?.Invoke(s, e);
        return _fnCerceve(col, bound_item, btn);
    }

    /// <summary>
    /// Offers the report's columns that may be hidden, each with its shown state; a choice turns
    /// that column over, stores the shown columns under the report's name (the key the grid's
    /// show/hide behaviour reads) and hands them to the caller.
    /// </summary>
    public static async Task fnPromptShowHideColumns(enAppPart tipRaporun, Action<List<string>> sonra)
    {
        string kod = tipRaporun.ToString();
        var cols = ReportColumn.fnConstruct(tipRaporun, null).Where(bir => bir.AllowShowHide).ToList();
        string _fnAdy(ReportColumn c) => !c.AttachedProp_columnId.isBosh() ? c.AttachedProp_columnId : !c.AttachedProp_bindingPath.isBosh() ? c.AttachedProp_bindingPath : c.BindToProperty;
        var gorunyanler = Helper_File.fnRead_ShowHide(kod) ?? cols.Select(_fnAdy).ToList();

        var items = cols.Select(c => ItemTek.fromShowHide(c.ColumnHeader?.Invoke(), gorunyanler.Contains(_fnAdy(c)), gorunsun =>
        {
            if (gorunsun) gorunyanler.Add(_fnAdy(c)); else gorunyanler.Remove(_fnAdy(c));
            Helper_File.fnWrite_ShowHide(kod, gorunyanler);
            sonra?.Invoke(gorunyanler);
        })).ToList();
        await Helper_AnaMenu.fnPopup_ContextMenu(items);
    }

    /// <summary>
    /// Offers a list of show/hide entries; the chosen entry's own action (run by the menu) does the change.
    /// </summary>
    public static async Task fnPromptShowHide(List<ItemTek> items) => await Helper_AnaMenu.fnPopup_ContextMenu(items);

    /// <summary>
    /// Before printing asks whether the page is upright (yes) or sideways (no); the answer comes
    /// back as the tag. An export needs no settings.
    /// </summary>
    public static async Task<_IslemSonucu> fnPromptReport_PrintAndExcelSettings(TekExcelRaporu_Temel rpr, string raporKodu, bool isForDirectPrinting = true)
    {
        var ayar = new ReportPrintSettings();
        if (isForDirectPrinting)
            ayar.IsVerticalPrint = await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.other_print_vertically) + OrtElz.SORAG, klYazi.ToYazi(enYazilar.action_do_print));
        return _IslemSonucu.verOlumluCevap().fnSetTag(ayar);
    }
}
