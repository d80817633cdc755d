/*
 * Text box model whose Value setter raises a change event on every assignment, even an unchanged
 * one.
 */
namespace SyvoVel.Core
{
	public class TorrizoTextBox : TorrizoElement
	{
		private string _text;
		public string Value
		{
			get { return _text; }
			set { _text = value; OnPropertyChanged(nameof(Value)); }
		}
		public TorrizoTextBox(TorrizoGate syncGate) : base(syncGate)
		{
		}
	}
}
