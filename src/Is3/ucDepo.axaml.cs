/*
 * Code-behind that gives the control its own vmDepo model and handles two clicks: one picks a
 * group from a cached list into the current object, the other runs the model's generic search
 * command.
 */
using System;
using System.Reactive;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Is3.Islemler;
using Is3.VMler;
using Obnero.Ortak;

namespace Is3;

public partial class ucDepo : UserControl
{
    /// <summary>
    /// Is null whenever DataContext is replaced by something other than a vmDepo, so both handlers
    /// check it.
    /// </summary>
    public vmDepo? modelBu => DataContext as vmDepo;
    public ucDepo()
    {
        InitializeComponent();
        this.DataContext = new vmDepo();
    }
    private async void Tiklandi_SecGrup(object? sender, RoutedEventArgs e)
    {
        await Obnero.Ortak.OrtElz.NetijeyleDo(Islemler.Helper_Arama.fnBasitArama_ValsString(Kesh.Get.fnGetGroupsOf_Ambar()), (gelen) =>
        {
            // If there is no model or current object, the chosen group is discarded.
            if (modelBu != null && modelBu.gecerliObje != null)
            {
                modelBu.gecerliObje.Group = gelen.TekSonuc_Yen.SafeString();
            }
        });
    }
    private async void Tiklandi_GozleDepo(object? sender, RoutedEventArgs e)
    {
        if (modelBu is { } model) await model.I_KomutIslet_Islet(enKomutIslet._Ara_Generic);
    }
}
