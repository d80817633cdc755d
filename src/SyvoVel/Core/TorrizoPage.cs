/*
 * Abstract page that creates its own gate and shares it with subclasses as LocalGate. Models added
 * through AddModel are disposed together with the page. Subclasses build and supply the native
 * layout.
 */
using System.Collections.Generic;

namespace SyvoVel.Core
{
	public abstract class TorrizoPage : TorrizoElement
	{
		private readonly List<TorrizoElement> _models = new();
		protected TorrizoGate LocalGate { get; }
		// TorrizoPage.cs
		protected TorrizoPage(ISkinFactory factory) : base(new TorrizoGate())
		{
			LocalGate = this.SyncGate;
			SkinFactory = factory;
		}

		public void AddModel(TorrizoElement model)
		{
			_models.Add(model);
			RegisterCleanup(model);
		}

		private readonly ISkinFactory SkinFactory;
		protected object RootLayout;

		public abstract object BuildUI();
		public abstract object GetNativeView(); // Like a getter for Avalonia 'Content'
		protected abstract void AddNativeToLayout(object nativeControl);
	}
}
