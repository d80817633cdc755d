/*
 * Passes a click on a menu item control to the vmContextMenu in DataContext, using the MenuEntry
 * stored in that control's Tag.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;

using cyrivio.Helpers;


namespace cyrivio;

public partial class ucContextMenu : UserControl
{
	public ucContextMenu()
	{
		this.InitializeComponent ();
	}

	private void
	Tiklandi_MenuTekItem (
		object	sender,
		RoutedEventArgs	e
		)
	{
		Control?	wc = sender as Control;
		// Any missing piece (a non-Control sender, a Tag that is not a MenuEntry, or another
		// DataContext) makes the click do nothing, without an error.
		if (wc != null)
		{
			MenuEntry?	me = wc.Tag as MenuEntry;
			if (me != null)
			{
				vmContextMenu?	vmm = this.DataContext as vmContextMenu;
				if (vmm != null)
				{
					vmm.OnItemClick (me);
				}
			}
		}
	}
}
