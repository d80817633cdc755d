/*
 * Two grid panels that lay their children out in one row or one column. Whenever the child
 * collection changes, the definitions are rebuilt so that child i sits in track i. Each track is
 * sized star or auto from an attached flag on its child.
 */
using Avalonia;
using Avalonia.Controls;
using Is3.Filtre;

namespace Is3
{
    public class TorrizoHorizontalGrid : Grid
    {
        public TorrizoHorizontalGrid()
        {
            // Every add, remove or move triggers a full rebuild. Setting the Column attached
            // property inside the rebuild does not change Children, so the handler does not
            // re-enter.
            Children.CollectionChanged += (s, e) => RebuildColumns();
        }

        public void RebuildColumns()
        {
            // Clearing first keeps exactly one column per child. For example, three children with
            // only the middle one flagged give Auto, Star, Auto.
            ColumnDefinitions.Clear();

            for (int i = 0; i < Children.Count; i++)
            {
                var child = Children[i];

                bool useStar = false;

                if (child != null)
                {
                    // A flag changed after the child was added takes effect only on the next
                    // RebuildColumns call.
                    useStar = AttachedOzellikler.GetUseStarLength(child);
                }

                if (useStar)
                    ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
                else
                    ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

                if (child != null)
                {
                    SetColumn(child, i);
                }
            }
        }
    }

    public class TorrizoVerticalGrid : Grid
    {
        public TorrizoVerticalGrid()
        {
            // Same per-child rebuild as the horizontal grid, applied to rows instead of columns.
            Children.CollectionChanged += (s, e) => RebuildRows();
        }

        public void RebuildRows()
        {
            RowDefinitions.Clear();

            for (int i = 0; i < Children.Count; i++)
            {
                var child = Children[i];

                bool useStar = false;

                if (child != null)
                {
                    useStar = AttachedOzellikler.GetUseStarLength(child);
                }

                if (useStar)
                    RowDefinitions.Add(new RowDefinition(GridLength.Star));
                else
                    RowDefinitions.Add(new RowDefinition(GridLength.Auto));

                if (child != null)
                {
                    SetRow(child, i);
                }
            }
        }
    }
}
