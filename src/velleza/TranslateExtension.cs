using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3;
using UtilsTorrizo;
using Evletec;


namespace velleza {
	/// <summary>
	/// XAML markup extension that resolves a caption from its enTorrizoWriting key when the markup
	/// is loaded.
	/// </summary>
	public class TranslateExtension : MarkupExtension {
		public enTorrizoWriting Key { get; set; }
		public TranslateExtension(enTorrizoWriting key) {
			Key = key;
		}

		public override object ProvideValue(IServiceProvider serviceProvider) {
			// The text is resolved once at load; a later language change does not update it.
			return HelperUi.ToYazi(Key);
		}
	}
}
