using SyvoVel.Core;
using Avalonia.Controls;

namespace SyvoVel.Skins.TorrizoAva
{
	// Backends/Avalonia/TorrizoLabelTranslator.cs
	public class TorrizoLabelTranslator : TorrizoElement
	{
		public TorrizoLabelTranslator(TorrizoLabel model, TextBlock skin, TorrizoGate gate)
			: base(gate)
		{
			// WireProperty now takes <Source, Target, PropertyType>
			WireProperty<TorrizoLabel, TextBlock, bool>(
				model, skin,

				// propertyName for Model is "IsVisible"
				"IsVisible",
				// propertyName for Skin is "IsVisible"
				"IsVisible",

				// type is bool and getter tells what to get from model
				m => m.IsVisible,

				// type is bool and setter tells what to set for skin
				(s, v) => s.IsVisible = v
			);

			// Both use the shared gate, so a skin echo cannot feed back into the model.
			WireProperty<TorrizoLabel, TextBlock, string>(
			model, skin,
			"Text", "Text",              // Both are named Text
			m => m.Text,
			(s, v) => s.Text = v
		   );
		}
	}
}
