/*
 * Base class for models and translators. It shares a TorrizoGate, raises property-change events,
 * and keeps a list of disposables that Dispose releases in reverse order. WireProperty connects
 * one model property to a skin setter and registers the unsubscription, so Dispose detaches the
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SyvoVel.Core
{
	public abstract class TorrizoElement : IDisposable, INotifyPropertyChanged
	{
		protected readonly TorrizoGate SyncGate;

		private bool _isVisible = true;
		public bool IsVisible
		{
			get => _isVisible;
			set { _isVisible = value; OnPropertyChanged(nameof(IsVisible)); }
		}

		private readonly List<IDisposable> _teardown = new();

		protected TorrizoElement(TorrizoGate gate) { SyncGate = gate; }

		protected void WireProperty<TModel, TSkin, TProp>(TModel model, TSkin skin, string modelPropName, string skinPropName, Func<TModel, TProp> getter, Action<TSkin, TProp> setter) where TModel : INotifyPropertyChanged
		{
			PropertyChangedEventHandler handler = (s, e) =>
			{
				if (e.PropertyName == modelPropName)
				{
					// Each update runs through the gate, which skips it if the gate is already
					// busy running any action.
					SyncGate.Execute(() => setter(skin, getter(model)));
				}
			};
			model.PropertyChanged += handler;
			_teardown.Add(new ActionDisposable(() => model.PropertyChanged -= handler));
			// Pushes the current value once at wiring time, directly rather than through the gate.
			setter(skin, getter(model)); // initial sync
		}
		public void RegisterCleanup(IDisposable resource)
		{
			_teardown.Add(resource);
		}
		public virtual void Dispose()
		{
			// Reverse order releases the most recently registered resources first.
			for (int i = _teardown.Count - 1; i >= 0; i--)
				_teardown[i].Dispose();
			_teardown.Clear();
		}


		// INotifyPropertyChanged implementation...
		public event PropertyChangedEventHandler? PropertyChanged;
		protected

		void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
