/*
 * Extension methods that scroll a DataGrid to an item or a ListBox to an index, and do nothing
 * when there is nowhere to scroll.
 */
using Avalonia.Controls;
using Obnero.Ortak;

namespace Is3.Islemler;

public static class Uzantilar
{
    public static void TryScrollToTopLeftOfView(this DataGrid itemsControl, object item)
    {
        if (item == null)
            return;


        // DataGrid.ScrollIntoView needs a column, so the first column is used, and the call is
        // skipped when Uzantilar_String.isVarElemanBunda finds no columns.
        if (Uzantilar_String.isVarElemanBunda(itemsControl.Columns))
            itemsControl.ScrollIntoView(item, itemsControl.Columns[0]);
    }

    public static void TryScrollToTopLeftOfView(this ListBox itemsControl, int indeks)
    {
        // -1 means no selection in a ListBox, so it and lower values are ignored.
        if (indeks <= -1)
            return;


        itemsControl.ScrollIntoView(indeks);
    }


}
