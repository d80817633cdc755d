/*
 * Builds the controls placed in grid cells: a right-aligned check box and a copy/paste cell, each
 * bound two-way to the property path yol on the row's data context. The copy/paste cell stacks two
 * icon buttons above a text box, and each button carries its row item in Tag.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Threading;
using Is3.Converters;

namespace Is3;

public partial class ucUrun_ToptanDegistir : UserControl
{
	private static Control SecimHucresiOlustur(string yol)
	{
		var kutu = new CheckBox { HorizontalAlignment = HorizontalAlignment.Right };
		kutu.Bind(ToggleButton.IsCheckedProperty, new Binding(yol) { Mode = BindingMode.TwoWay });
		return kutu;
	}

	private Control KopyalaYapistirHucresiOlustur(string ipucu, string yol)
	{
		var izgara = new TorrizoVerticalGrid { Margin = new Thickness(3, 0, 3, 0) };

		var dugmeler = new UniformGrid { Columns = 2, Margin = new Thickness(0, 0, 0, 3) };
		// Both buttons get the same tooltip text.
		dugmeler.Children.Add(DugmeOlustur(IkonFont.fas_copy, ipucu, RenkCevirici.BrBlack, Tiklandi_CopyPaste_Copy));
		dugmeler.Children.Add(DugmeOlustur(IkonFont.fas_paste, ipucu, RenkCevirici.BrBlue, Tiklandi_CopyPaste_Paste));
		izgara.Children.Add(dugmeler);

		var metin = new TextBox();
		metin.Bind(TextBox.TextProperty, new Binding(yol) { Mode = BindingMode.TwoWay });
		metin.Classes.Add("clearButton");
		izgara.Children.Add(metin);

		return izgara;
	}

	private Button DugmeOlustur(object ikon, string ipucu, object renk, EventHandler<RoutedEventArgs> tiklama)
	{
		var dugme = new Button();
		dugme.Classes.Add("stilButtonSearch");
		// The icon glyph uses the FontAwesome font only when that resource exists and is a
		// FontFamily; otherwise the default font stays.
		if (this.TryFindResource("FontAwesome", out var kaynak) && kaynak is FontFamily yaziTipi)
			dugme.FontFamily = yaziTipi;
		dugme.Content = ikon;
		dugme.VerticalAlignment = VerticalAlignment.Center;
		dugme.HorizontalAlignment = HorizontalAlignment.Left;
		ToolTip.SetTip(dugme, ipucu);
		// Setting Source makes the foreground follow the given colour object instead of the data
		// context.
		dugme.Bind(TemplatedControl.ForegroundProperty, new Binding { Source = renk });
		// A binding with no path resolves to the DataContext itself, so Tag holds the row item
		// this button sits in.
		dugme.Bind(Control.TagProperty, new Binding());
		dugme.Click += tiklama;
		return dugme;
	}
}
