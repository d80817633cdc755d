using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Is3.Converters;
using Obnero;
using Obnero.Ortak;

namespace Is3;

public partial class bskUc_TarihlerBashSon : UserControl
{
    public static readonly DirectProperty<bskUc_TarihlerBashSon, string> GuiLabelProperty = AvaloniaProperty.RegisterDirect<bskUc_TarihlerBashSon, string>(
       nameof(GuiLabel),
       o => o.GuiLabel,
       (o, v) => o.GuiLabel = v,
       unsetValue: default(string),
       defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// The start and end dates are registered OneWay by default, so a caller's binding must ask for
    /// TwoWay to receive picked dates.
    /// </summary>
    public static readonly DirectProperty<bskUc_TarihlerBashSon, DateTime> TarihBasProperty = AvaloniaProperty.RegisterDirect<bskUc_TarihlerBashSon, DateTime>(
        nameof(TarihBas),
        o => o.TarihBas,
        (o, v) => o.TarihBas = v,
       unsetValue: default(DateTime),
       defaultBindingMode: BindingMode.OneWay);

    public static readonly DirectProperty<bskUc_TarihlerBashSon, DateTime> TarihSonProperty = AvaloniaProperty.RegisterDirect<bskUc_TarihlerBashSon, DateTime>(
        nameof(TarihSon),
        o => o.TarihSon,
        (o, v) => o.TarihSon = v,
       unsetValue: default(DateTime),
       defaultBindingMode: BindingMode.OneWay);

    private string _GuiLabel;
    public string GuiLabel
    {
        get => _GuiLabel;
        set
        {
            SetAndRaise(GuiLabelProperty, ref _GuiLabel, value);
            tb_label.Text = value;
            // The caption row is shown only when the text differs from OrtElz.BOSH.
            tb_label.IsVisible = (value != OrtElz.BOSH);
        }
    }

    private DateTime _TarihBas;
    public DateTime TarihBas
    {
        get => _TarihBas;
        set => SetAndRaise(TarihBasProperty, ref _TarihBas, value);
    }

    private DateTime _TarihSon;
    public DateTime TarihSon
    {
        get => _TarihSon;
        set => SetAndRaise(TarihSonProperty, ref _TarihSon, value);
    }

    public bskUc_TarihlerBashSon()
    {
        InitializeComponent();

        // Two-way bindings keep each picker and its property in step, so setting TarihBas or
        // TarihSon from code also moves the picker. SelectedDate is a nullable date while these
        // properties are not.
        var tarih_bas_binding = new Binding { Path = nameof(TarihBas), Source = this, Mode = BindingMode.TwoWay };
        var tarih_son_binding = new Binding { Path = nameof(TarihSon), Source = this, Mode = BindingMode.TwoWay };

        picker_tarih_bas.Bind(CalendarDatePicker.SelectedDateProperty, tarih_bas_binding);
        picker_tarih_son.Bind(CalendarDatePicker.SelectedDateProperty, tarih_son_binding);
    }

    private async void Tiklandi_TarihlerMenusu(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        // The handler is async void, so an exception thrown while awaiting the preset menu is not
        // returned to any caller.
        var gelen = await PredefinedTarihRange.fnPickDateRange();
        // When no range comes back from the menu, both dates stay as they were.
        OrtElz.DoIfNotNull(gelen, (gelen) =>
        {
            TarihBas = gelen.TarihBas;
            TarihSon = gelen.TarihSon;
        });
    }
}
