using SyvoVel.Core;
using Avalonia.Controls;
using System;
namespace SyvoVel.Skins.TorrizoAva
{
	// Editor/TorrizoAva/AvaloniaSkinFactory.cs
	public class AvaloniaSkinFactory : ISkinFactory
	{
		public object CreateNative(TorrizoElement model, TorrizoGate gate)
		{
			// Only labels, buttons and grids are mapped; any other model throws, including
			// TorrizoTextBox.
			return model switch
			{
				TorrizoLabel label => CreateLabel(label, gate),
				TorrizoButton btn => CreateButton(btn, gate),
				TorrizoGrid grid => CreateGrid(grid, gate),
				_ => throw new NotSupportedException($"No skin for {model.GetType().Name}")
			};
		}

		private TextBlock CreateLabel(TorrizoLabel model, TorrizoGate gate)
		{
			var nativeLabel = new TextBlock();
			var translator = new TorrizoLabelTranslator(model, nativeLabel, gate);
			// The translator is disposed with the model, detaching it from the native control.
			model.RegisterCleanup(translator);
			return nativeLabel;
		}
		private Button CreateButton(TorrizoButton model, TorrizoGate gate)
		{
			var nativeBtn = new Button();
			var translator = new TorrizoButtonTranslator(model, nativeBtn, gate);
			model.RegisterCleanup(translator);
			return nativeBtn;
		}
		private Grid CreateGrid(TorrizoGrid model, TorrizoGate gate)
		{
			var nativeGrid = new Grid();
			// We pass 'this' (the factory) to the translator so it can create children
			var translator = new TorrizoGridTranslator(model, nativeGrid, this, gate);
			model.RegisterCleanup(translator);
			return nativeGrid;
		}
	}
}
