/*
 * Small records: a disposable that runs a supplied action, and grid child, row and column
 * descriptors.
 */
using Avalonia.Controls;
using Avalonia.Layout;
using System;

namespace SyvoVel.Core
{
    public record ActionDisposable(Action OnDispose) : IDisposable
    {
        /// <summary>
        /// Each Dispose call runs the action again.
        /// </summary>
        public void Dispose() => OnDispose();
    }

    public record TorrizoGridChild(object Element, int Row, int Col);
    public record TorrizoGridRow(string Height);
    public record TorrizoGridColumn(string Width);
}
