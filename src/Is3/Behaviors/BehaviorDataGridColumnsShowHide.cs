using System.Linq;
using Avalonia.Controls;
using Is3.Filtre;
using Is3.Islemler;

namespace Is3.Behaviors;

/// <summary>
/// Keeps a grid's column widths and shown/hidden columns under one key: the saved visibility is
/// applied when the behaviour is made, and every later change of a column's visibility is saved.
/// </summary>
public class BehaviorDataGridColumnsShowHide
{
    public DataGrid AssociatedObject { get; private set; }
    public string Kod { get; private set; }

    public BehaviorDataGridColumnsShowHide(DataGrid grd, string kod)
    {
        AssociatedObject = grd;
        Kod = kod;

        var gorunyanler = Helper_File.fnRead_ShowHide(Kod);
        foreach (var sutun in grd.Columns.Where(AttachedOzellikler.GetAllowHideShow))
        {
            if (gorunyanler != null)
            {
                sutun.IsVisible = gorunyanler.Contains(_fnAdy(sutun));
            }
            sutun.PropertyChanged += (s, e) =>
            {
                if (e.Property == DataGridColumn.IsVisibleProperty)
                {
                    Helper_File.fnWrite_ShowHide(Kod, AssociatedObject.Columns.Where(bir => bir.IsVisible).Select(_fnAdy).ToList());
                }
            };
        }
    }

    static string _fnAdy(DataGridColumn sutun)
    {
        var ady = AttachedOzellikler.GetIdOzel(sutun);
        if (string.IsNullOrEmpty(ady)) ady = AttachedOzellikler.GetBindingPath(sutun);
        if (string.IsNullOrEmpty(ady)) ady = sutun.Header?.ToString() ?? string.Empty;
        return ady;
    }

    public void fn_saveColumnWidths()
    {
        CustomColumnWidths.fnSaveColumnWidths(Kod, AssociatedObject);
    }

    public void fn_restoreColumnWidths()
    {
        CustomColumnWidths.fnRestoreColumnWidths(Kod, AssociatedObject);
    }
}
