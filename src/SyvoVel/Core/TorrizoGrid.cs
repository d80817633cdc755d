/*
 * Holds a grid's row, column and child lists. AddChild records each element with its row and
 * column, without checking ranges or duplicates.
 */
using System.Collections.Generic;

namespace SyvoVel.Core
{
	// SyvoVel.Core/TorrizoGrid.cs
	public class TorrizoGrid : TorrizoElement
	{
		public List<TorrizoGridRow> Rows { get; } = new();
		public List<TorrizoGridColumn> Columns { get; } = new();
		public List<TorrizoGridChild> Children { get; } = new();

		public TorrizoGrid(TorrizoGate syncGate) : base(syncGate) { }

		public void AddChild(object element, int row, int col)
		{
			Children.Add(new TorrizoGridChild(element, row, col));
		}
	}
}
