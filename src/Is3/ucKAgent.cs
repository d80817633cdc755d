/*
 * Shows one Kontragent as the control's data context and builds, for a single movement row, a
 * transparent grid holding one hyperlink cell whose click opens that row's transactions.
 */
using Avalonia.Controls;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Is3.Tipler;
using System.Collections.Generic;

namespace Is3;

public partial class ucKAgent : UserControl
{
#pragma warning disable CS8625
    public ucKAgent(Kontragent parsBound)
    {
        InitializeComponent(true);
        base.DataContext = parsBound;
    }


    private Control fnGetLayoutForHareketer(_rprMust_HareketTek bound_item, INameScope namescope)
    {
        Grid olinacak = new();
        olinacak.Background = Converters.RenkCevirici.BrTransparent;

        List<ReportColumn> cols = [];

        // The column's value source always returns Obnero.Ortak.OrtElz.BOSH, and its click handler
        // passes the clicked item to fnShowTransactions.
        ReportColumn.fnAddHyperlinkColumn(cols, () => Obnero.Ortak.OrtElz.BOSH, "sluj_forMustKartocka",
            (x, y) => { ucKAgent.fnShowTransactions(x); }, _enAlign.begin);
        // The column just added is cols[0].
        olinacak.Children.Add(HelperDataGrid._fnMakeContent_Hyperlink(cols[0], bound_item)); //sekil farkli ama sonucta datagriden aliyor.

        return olinacak;
    }

}
