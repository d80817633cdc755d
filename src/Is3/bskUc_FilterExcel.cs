/*
 * Button handlers pass sort and OK actions to the TekFiltreModeli held in DataContext, then close
 * the hosting presenter. Each handler runs the model command before closing, and either step is
 * skipped when its target is null.
 */
using cyrivio;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.Converters;
using Is3.Filtre;
using Is3.Islemler;

namespace Is3;

public partial class bskUc_FilterExcel : UserControl
{
    /// <summary>
    /// Set by the host, and the handlers close only this presenter; if it is left null, the dialog
    /// stays open.
    /// </summary>
    public MyDialogPresenter? presenter { get; set; }
    /// <summary>
    /// Read again on each access, so it is null whenever DataContext is not a TekFiltreModeli.
    /// </summary>
    private TekFiltreModeli? modelBu => DataContext as TekFiltreModeli;

    public bskUc_FilterExcel()
    {
        InitializeComponent();
    }

    private void fnSort_ASC(object? sender, RoutedEventArgs e)
    {
        modelBu?.komut_Sirala_AdanZye();
        presenter?.Close();
    }

    private void fnSort_DESC(object? sender, RoutedEventArgs e)
    {
        modelBu?.komut_Sirala_ZdenAya();
        presenter?.Close();
    }

    private void fnSort_NoSort(object? sender, RoutedEventArgs e)
    {
        modelBu?.komut_Sirala_NoSort();
        presenter?.Close();
    }

    private void fnOK(object? sender, RoutedEventArgs e)
    {
        modelBu?.komut_OK();
        presenter?.Close();
    }
}
