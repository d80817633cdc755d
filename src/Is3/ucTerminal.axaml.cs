using System;
using System.ComponentModel;
using System.Reflection;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using Is3.Islemler;
using Is3.VMler;
using RalleLio.WPF.Controls;

namespace Is3;

/// <summary>
/// The terminal card (AppParts: Kart_Terminal): edits one terminal through vmTerminal.
/// </summary>
public partial class ucTerminal : UserControl
{
    public vmTerminal? modelBu => DataContext as vmTerminal;
    public ucTerminal()
    {
        InitializeComponent();
        fnIzinleriGoster(pnlIzinGenel, typeof(Izin_Ana));
        fnIzinleriGoster(pnlIzinFatura, typeof(Izin_Fatura));
        fnIzinleriGoster(pnlIzinKasa, typeof(Izin_Kasa));
        this.DataContext = new vmTerminal();
    }

    /// <summary>
    /// Each permission of the set's type that carries its label (LocalizedDisplayName): a tick for a
    /// yes/no, a number box for a number, a text box for a text, bound to that property of the panel's
    /// DataContext, the terminal's set (so a set rebuilt by a type change is shown as it comes). The
    /// general settings show their receipt options (SablonMustCekIcin) the same way.
    /// </summary>
    internal static void fnIzinleriGoster(StackPanel pnl, Type tipSetin)
    {
        foreach (var pi in tipSetin.GetProperties())
        {
            var adi = pi.GetCustomAttribute<DisplayNameAttribute>(true)?.DisplayName;
            if (adi == null || !pi.CanWrite) continue;
            if (pi.PropertyType == typeof(bool))
            {
                pnl.Children.Add(new CheckBox { Margin = new Thickness(3), Content = adi, [!CheckBox.IsCheckedProperty] = new Binding(pi.Name, BindingMode.TwoWay) });
            }
            else if (pi.PropertyType == typeof(long) || pi.PropertyType == typeof(int) || pi.PropertyType == typeof(decimal))
            {
                var sayi = new NumberEditor { DecimalPlaces = pi.PropertyType == typeof(decimal) ? 2 : 0, MinWidth = 120, [!NumberEditor.ValueProperty] = new Binding(pi.Name, BindingMode.TwoWay) };
                var setir = new DockPanel { Margin = new Thickness(3) };
                DockPanel.SetDock(sayi, Avalonia.Controls.Dock.Right);
                setir.Children.Add(sayi);
                setir.Children.Add(new TextBlock { Text = adi, TextWrapping = Avalonia.Media.TextWrapping.Wrap, VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center });
                pnl.Children.Add(setir);
            }
            else if (pi.PropertyType == typeof(string))
            {
                pnl.Children.Add(new TextBox { Margin = new Thickness(3), Watermark = adi, UseFloatingWatermark = true, [!TextBox.TextProperty] = new Binding(pi.Name, BindingMode.TwoWay) });
            }
        }
    }

    private async void Tiklandi_GozleTerminal(object? sender, RoutedEventArgs e)
    {
        if (modelBu != null) await modelBu.I_KomutIslet_Islet(enKomutIslet.Ara_Terminal);
    }
}
