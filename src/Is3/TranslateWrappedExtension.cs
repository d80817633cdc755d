/*
 * Avalonia markup extension that turns its enYazilar key into text through klYazi.ToYazi and
 * breaks longer texts onto two lines.
 */
using Avalonia.Markup.Xaml;
using Is3.Dil;
using System;

namespace Is3
{
	public class TranslateWrappedExtension : MarkupExtension
	{
		public enYazilar Key { get; set; }

		public TranslateWrappedExtension(enYazilar key)
		{
			Key = key;
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			var obje = Is3.Dil.klYazi.ToYazi(Key, false);

			if (obje != null) {
				// A text longer than six characters has its first space replaced by a newline:
				// "Save all items" becomes "Save" above "all items". A space at index zero is left
				// as it is.
				if (obje.Length > 6)
				{
					if (obje.IndexOf(' ') > 0)
					{
						var xedd = obje.IndexOf(' ');
						if (xedd > -1)
						{
							obje = obje.Remove(xedd, 1);
							obje = obje.Insert(xedd, "\n");
						}
					}
				}
			}
			return (obje);
		}
	}
}
