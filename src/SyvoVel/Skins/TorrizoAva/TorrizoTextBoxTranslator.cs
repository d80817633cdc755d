/*
 * Binds a text box model to an Avalonia TextBox in both directions. The model's IsVisible and
 * Value flow to the skin, and text edits flow back into Value.
 */
using System;

using SyvoVel.Core;
using Avalonia.Controls;

namespace SyvoVel.Skins.TorrizoAva
{
	public class TorrizoTextBoxTranslator : TorrizoElement
	{
		public TorrizoTextBoxTranslator(TorrizoTextBox model, TextBox skin, TorrizoGate gate)
			: base(gate)
		{
			WireProperty(model, skin,
				"IsVisible", "IsVisible",
				m => m.IsVisible,
				(s, v) => s.IsVisible = v);

			WireProperty(model, skin,
				"Value", "Text", // <--- Note the different names!
				m => m.Value,
				(s, v) => s.Text = v);

			// Sharing the gate with the forward wiring means the TextChanged echo from setting
			// skin.Text is skipped while that update runs.
			EventHandler<TextChangedEventArgs> onText = (s, e) =>
				{
					SyncGate.Execute(() => model.Value = skin.Text);
				};
			skin.TextChanged += onText;

			// 4. Register the unsubscribe logic
			RegisterCleanup(new ActionDisposable(() => skin.TextChanged -= onText));
		}
	}
}
