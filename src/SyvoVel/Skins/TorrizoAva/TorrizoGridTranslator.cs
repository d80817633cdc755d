using SyvoVel.Core;
using Avalonia.Controls;

namespace SyvoVel.Skins.TorrizoAva
{
	// SyvoVel.Skins.TorrizoAva/TorrizoGridTranslator.cs
	public class TorrizoGridTranslator : TorrizoElement
	{
		public TorrizoGridTranslator(TorrizoGrid model, Grid skin, ISkinFactory factory, TorrizoGate gate)
			: base(gate)
		{
			// WireProperty now takes <Source, Target, PropertyType>
			WireProperty<TorrizoGrid, Grid, bool>(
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
		}

	}
}
