/*
 * Shows a dialog listing one group's content options; clicking an option closes the dialog and
 * then hands the chosen item to a callback supplied by the caller.
 */
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using AvaCommon;
using Is3.Input;
using System.Collections.Generic;
using System.Linq;

namespace velleza
{
    public partial class wndContentGroup : cyrivio.MyDialogPresenter
    {
        System.Action<Visual_Content._ContentCommon_Base> OnClick;

        public wndContentGroup()
        {
            InitializeComponent();
            DoCloseOnEscape = true;
        }

        public wndContentGroup(List<Visual_Content._ContentCommon_Base> lst_options, System.Action<Visual_Content._ContentCommon_Base> on_click) : this()
        {
            // The title comes from the first option's group description, so an empty list makes
            // First() throw.
            Title = lst_options.First().ContentDescription_Group;
            lb_options.ItemsSource = lst_options;
            this.OnClick = on_click;
        }

        private void Tiklandi_EkleContent(object? sender, RoutedEventArgs e)
        {
            Visual_Content._ContentCommon_Base secilen = sender.FromTag<Visual_Content._ContentCommon_Base>();
            // Closing comes before the callback, so the callback runs after the dialog is
            // dismissed.
            Close();
            OnClick?.Invoke(secilen);
        }

    }
}
