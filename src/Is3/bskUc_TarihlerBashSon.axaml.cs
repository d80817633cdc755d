/*
 * A user control that shows an optional label and two calendar pickers for a start and an end
 * date, plus a button that fills both from a list of named ranges. Each picker's SelectedDate is
 * bound two-way to TarihBas or TarihSon on the control itself, so setting either property in code
 * moves its picker, and picking a date updates the property. PredefinedTarihRange builds the
 * ranges relative to today and passes them to a search list. The picked entry's dates are then
 * copied into the two properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using enTorrizoWriting = Evletec.enTorrizoWriting;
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
    /// <summary>
    /// The setter also writes the text into tb_label and hides the label when the value equals
    /// OrtElz.BOSH.
    /// </summary>
    public static readonly DirectProperty<bskUc_TarihlerBashSon, string> GuiLabelProperty = AvaloniaProperty.RegisterDirect<bskUc_TarihlerBashSon, string>(
       nameof(GuiLabel),
       o => o.GuiLabel,
       (o, v) => o.GuiLabel = v,
       unsetValue: default(string),
       defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// OneWay is only the default for outside bindings; the constructor binds the picker to this
    /// property with an explicit TwoWay mode.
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
            // This runs on every assignment, even when SetAndRaise finds the value unchanged. It
            // touches tb_label, so it relies on InitializeComponent having already run.
            tb_label.Text = value;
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

        // Source = this ties the binding to the control itself rather than to whatever DataContext
        // it inherits.
        var tarih_bas_binding = new Binding { Path = nameof(TarihBas), Source = this, Mode = BindingMode.TwoWay };
        var tarih_son_binding = new Binding { Path = nameof(TarihSon), Source = this, Mode = BindingMode.TwoWay };

        picker_tarih_bas.Bind(CalendarDatePicker.SelectedDateProperty, tarih_bas_binding);
        picker_tarih_son.Bind(CalendarDatePicker.SelectedDateProperty, tarih_son_binding);
    }

    /// <summary>
    /// async void because it is an event handler. It waits until the range list is closed before
    /// changing anything.
    /// </summary>
    private async void Tiklandi_TarihlerMenusu(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        var gelen = await PredefinedTarihRange.fnPickDateRange();
        // A null result means nothing was picked, so both dates stay as they were. Otherwise start
        // and end are set one after the other, and each raises its own change.
        OrtElz.DoIfNotNull(gelen, (gelen) =>
        {
            TarihBas = gelen.TarihBas;
            TarihSon = gelen.TarihSon;
        });
    }
}

/// <summary>
/// A named date range (today, this week, last month, ...) offered in a list for a start/end date
/// pair; the end date is the last day of the range (callers widen it to the day's end).
/// </summary>
public class PredefinedTarihRange
{
    public string Adi { get; set; } = string.Empty;
    public DateTime TarihBas { get; set; }
    public DateTime TarihSon { get; set; }

    /// <summary>Null when the list is closed with nothing picked.</summary>
    public static Task<PredefinedTarihRange?> fnPickDateRange()
        => Islemler.Helper_Arama.fnBasitArama_ValsGeneric(verHepsi(DateTime.Today), bir => bir.Adi);

    /// <summary>Weeks start on Monday.</summary>
    static List<PredefinedTarihRange> verHepsi(DateTime bugun)
    {
        // The offset moves back to Monday. Sunday (0) gives (0+6)%7 = 6 days back, and Wednesday
        // (3) gives 2. So on Wednesday the 10th, haftaBas is Monday the 8th and the week ends on
        // Sunday the 14th.
        DateTime haftaBas = bugun.AddDays(-(((int)bugun.DayOfWeek + 6) % 7));
        // Month ends are computed as the next month's first day minus one. For example, 1 February
        // gives 1 March, minus one day gives 28 or 29 February, so month length and leap years
        // need no special case.
        DateTime ayBas = new DateTime(bugun.Year, bugun.Month, 1);
        DateTime yilBas = new DateTime(bugun.Year, 1, 1);
        // Names are translated with the current language each time the list is built, so a
        // language change shows up on the next open.
        PredefinedTarihRange yap(enTorrizoWriting adi, DateTime bas, DateTime son)
            => new PredefinedTarihRange { Adi = PriroTo.clWritingTorrizo.ToYazi(adi, Dil.klYazi.CurrentLang), TarihBas = bas, TarihSon = son };
        // Entries are passed in this order. The second half of the year runs from 1 July to 31
        // December, derived from yilBas.
        return new List<PredefinedTarihRange>
        {
            yap(enTorrizoWriting.date_between_day_today, bugun, bugun),
            yap(enTorrizoWriting.date_between_day_yesterday, bugun.AddDays(-1), bugun.AddDays(-1)),
            yap(enTorrizoWriting.date_between_day_dayBeforeYesterday, bugun.AddDays(-2), bugun.AddDays(-2)),
            yap(enTorrizoWriting.date_between_day_tomorrow, bugun.AddDays(1), bugun.AddDays(1)),
            yap(enTorrizoWriting.date_between_beginningYesterday, bugun.AddDays(-1), bugun),
            yap(enTorrizoWriting.date_between_beginningDayBeforeYesterday, bugun.AddDays(-2), bugun),
            yap(enTorrizoWriting.date_between_thisWeek, haftaBas, haftaBas.AddDays(6)),
            yap(enTorrizoWriting.date_between_lastWeek, haftaBas.AddDays(-7), haftaBas.AddDays(-1)),
            yap(enTorrizoWriting.date_between_beginningStartOfLastWeek, haftaBas.AddDays(-7), bugun),
            yap(enTorrizoWriting.date_between_thisMonth, ayBas, ayBas.AddMonths(1).AddDays(-1)),
            yap(enTorrizoWriting.date_between_lastMonth, ayBas.AddMonths(-1), ayBas.AddDays(-1)),
            yap(enTorrizoWriting.date_between_beginningStartOfLastMonth, ayBas.AddMonths(-1), bugun),
            yap(enTorrizoWriting.date_between_thisYear, yilBas, yilBas.AddYears(1).AddDays(-1)),
            yap(enTorrizoWriting.date_between_lastYear, yilBas.AddYears(-1), yilBas.AddDays(-1)),
            yap(enTorrizoWriting.date_between_ofTheYear_half1st, yilBas, yilBas.AddMonths(6).AddDays(-1)),
            yap(enTorrizoWriting.date_between_ofTheYear_half2nd, yilBas.AddMonths(6), yilBas.AddYears(1).AddDays(-1)),
        };
    }
}
