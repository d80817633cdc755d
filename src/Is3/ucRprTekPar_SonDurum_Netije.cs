using Avalonia.Controls;
using Avalonia.Data;
using Is3.Dil;
using Is3.Islemler;
using Is3.Islemler.Raporlar;
using Obnero.Ortak;

namespace Is3;

/// <summary>
/// The result panel of the current-state report, which has no result grid of its own: one grid
/// for each list of its result (books, warehouses with money, receivables and debts by book,
/// notes), each row its text and sum, then the suspicious documents, each with its change date,
/// type, summary and reason. The lists are read from the calculated parameters,
/// NETIJE.parHesaplama.sluj_Netije, of the report's view model.
/// </summary>
public class ucRprTekPar_SonDurum_Netije : UserControl
{
    static readonly string[] Listeler =
    {
        nameof(_rprSonDurum.lcv_hesapDurumlari), nameof(_rprSonDurum.lcv_depolardaParayla),
        nameof(_rprSonDurum.lcv_alacaklar_defterBazli), nameof(_rprSonDurum.lcv_borclar_defterBazli),
        nameof(_rprSonDurum.lcv_bellikler), nameof(_rprSonDurum.lcv_bellikler_extra),
    };
    readonly StackPanel panel = new();

    public ucRprTekPar_SonDurum_Netije()
    {
        Content = new ScrollViewer { Content = panel };
    }

    public void fnConstructColumns()
    {
        panel.Children.Clear();
        foreach (var liste in Listeler)
        {
            var grd = _fnGrid(liste + "." + nameof(FilterableCollection.ResultView), nameof(RowInfo.Sum));
            grd.Columns.Insert(0, new DataGridTextColumn { Binding = new Binding(nameof(RowInfo.ForShowing)), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
        }
        panel.Children.Add(new TextBlock { Text = klYazi.ToYazi(enYazilar.common_suspiciousTransactions_generally), Margin = new Avalonia.Thickness(3) });
        _fnGrid(nameof(_rprSonDurum.forWakaSuspicious) + "." + nameof(_rprSonDurum.TutucuWakaSuspicious.lstWakasSuspicious),
            nameof(TekDokuman.sluj_tarih), nameof(TekDokuman.sluj_buNe), nameof(TekDokuman.sluj_ozet), nameof(TekDokuman.sluj_bellikNameBolupdyr));
    }

    /// <summary>A grid of the result's list at yol, one text column a member, added to the panel.</summary>
    DataGrid _fnGrid(string yol, params string[] zatlar)
    {
        var grd = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true, Margin = new Avalonia.Thickness(3) };
        grd.Bind(DataGrid.ItemsSourceProperty, new Binding("NETIJE.parHesaplama.sluj_Netije." + yol));
        foreach (var zat in zatlar) grd.Columns.Add(new DataGridTextColumn { Binding = new Binding(zat) });
        panel.Children.Add(grd);
        return grd;
    }
}
