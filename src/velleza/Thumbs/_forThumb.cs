/*
 * Holds the state shared during a thumb-driven edit of one element: the host canvas, a getter that
 * yields the current element model, the thumb itself, the adorned control and a copy of the model
 * taken before the edit. fnCommitEdit compares that copy with the live model's position, size and
 * rotation, and passes the copy to the state manager's snapshot only when at least one of those
 * values differs.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Media;
using AvaCommon;
using Avalonia.Layout;
using velleza.Visual_Content;
using Is3;
using System;
using UtilsTorrizo;

namespace velleza.Thumbs
{
    internal class _forThumb
    {
        internal Avalonia.Controls.Canvas kanvaBaba = null!;
        /// <summary>
        /// Read through model on each access, so every use sees whatever element the getter returns
        /// at that moment.
        /// </summary>
        internal Func<vmSingleContent?> getterModel = null!;
        internal vmSingleContent? model => getterModel?.Invoke();
        internal vmSingleContent? preEdit;
        internal Thumb thumbOzi = null!;
        internal Control elementAdorned = null!;

        internal void fnCommitEdit()
        {
            if (preEdit != null)
            {
                var knt = model;
                if (knt != null)
                {
                    if (preEdit.coordinate_left_mm != knt.coordinate_left_mm ||
                        preEdit.coordinate_top_mm != knt.coordinate_top_mm ||
                        preEdit.size_width_mm != knt.size_width_mm ||
                        preEdit.size_height_mm != knt.size_height_mm ||
                        preEdit.rotation_angle != knt.rotation_angle)
                    {
                        knt.Baba.StateManager.SnapshotBeforeChange(preEdit);
                    }
                }
            }
            // Cleared on every path, so the next commit cannot reuse a stale copy.
            preEdit = null;
        }
    }
}
