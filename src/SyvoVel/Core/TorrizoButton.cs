using SyvoVel.Core;
using System;

namespace SyvoVel.Core
{
	// SyvoVel.Core/TorrizoButton.cs
	public class TorrizoButton : TorrizoElement
	{
		private string _text;       // Backing field for Text
		private bool _isEnabled = true; // Backing field for IsEnabled
		public TorrizoButton(TorrizoGate syncGate) : base(syncGate)
		{
		}

		public string Text
		{
			get { return _text; }
			// Raises PropertyChanged on every set, even when the text is unchanged, so bound skins
			// are rewritten each time.
			set { _text = value; OnPropertyChanged(nameof(Text)); }
		}

		public bool IsEnabled
		{
			get { return _isEnabled; }
			set { _isEnabled = value; OnPropertyChanged(nameof(IsEnabled)); }
		}

		public Action Command { get; set; }

		// Called by the translator when the native button is clicked
		public void Execute()
		{
			// A null Command makes a click do nothing.
			Command?.Invoke();
		}
	}
}
