/*
 * Avalonia markup extension that turns its enYazilar key into text through klYazi.ToYazi when XAML
 * asks for the value.
 */
using Avalonia.Markup.Xaml;
using Is3.Dil;
using System;

namespace Is3
{
	public class TranslateExtension : MarkupExtension
	{
		public enYazilar Key { get; set; }

		public TranslateExtension(enYazilar key)
		{
			Key = key;
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return (Is3.Dil.klYazi.ToYazi(Key, false));
		}
	}
}
