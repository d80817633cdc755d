/*
 * Label model whose Text setter raises a change event only when the new value differs.
 */
namespace SyvoVel.Core
{
	// SyvoVel.Core/TorrizoLabel.cs
	public class TorrizoLabel : TorrizoElement
	{
		private string _text;
		public TorrizoLabel(TorrizoGate syncGate) : base(syncGate)
		{
		}

		public string Text
		{
			get { return _text; }
			set { if (_text == value) return; _text = value; OnPropertyChanged(nameof(Text)); }
		}
	}
}
