/*
 * Keeps a stack of pages and shows the top one in a root container, rebuilding that page's UI on
 * each push or pop.
 */
using System.Collections.Generic;

namespace SyvoVel.Core
{
	public class TorrizoNavigator
	{
		private readonly ISkinFactory _factory;
		private readonly IContainerControl _rootContainer; // The native Grid/StackPanel
		private readonly Stack<TorrizoPage> _history = new();

		public TorrizoNavigator(ISkinFactory factory, IContainerControl root)
		{
			_factory = factory;
			_rootContainer = root;
		}

		public void Push(TorrizoPage page)
		{
			_history.Push(page);
			var container = page.BuildUI();
			_rootContainer.SetView(container);
		}

		public void Pop()
		{
			// Pop does nothing when one or no page remains, so the bottom page stays shown.
			if (_history.Count > 1)
			{
				var page = _history.Pop();      // Take it out
				page.Dispose();                 // Unhook events, free memory
				var previous = _history.Peek();
				_rootContainer.SetView(previous.BuildUI());
			}
		}
	}
}
