/*
 * Handles clicks on context-menu items: FromTag takes an ItemTek from the sender, and it is passed
 * to the control's vmContextMenu; a null result or any other DataContext type is ignored.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using static Obnero.Helper_AnaMenu;
using Obnero.Ortak;

namespace Is3;

public partial class bskUc_ContextMenu : UserControl
{
    public bskUc_ContextMenu()
    {
        InitializeComponent();
    }

    private void Tiklandi_MenuTekItem(object sender, RoutedEventArgs e)
    {
        var menuMh = OrtElz.FromTag<ItemTek>(sender);

        if (menuMh is not null)
        {
            // DataContext is read on each click rather than cached, so a view model assigned after
            // construction still receives clicks.
            if (this.DataContext is vmContextMenu vmContextMenu)
            {
                vmContextMenu.fnTiklandiItem(menuMh);
            };
        }
    }
}
